/*
 * Hosts a ConteudoCentralRelatorioVeiculoNenhumViewModel in a Xamarin.Forms content view through a
 * bindable property. The injectable constructor checks that the view model is not null and stores
 * it before loading the XAML. The parameterless constructor loads the XAML and leaves the property
 * at its null default. When the stored reference changes, a static callback raises a change
 * notification on the view.
 */
using Solribex.Infraestrutura.Dependency;
using Solribex.Maquina.Controladores.Guide.Core.ViewModel.Principal.ModuloVeiculoNenhum;
using Solribex.Validation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Solribex.Maquina.Controladores.Guide.View.Principal.ModuloVeiculoNenhum
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConteudoCentralRelatorioVeiculoNenhum : ContentView
    {
        /// <summary>
        /// Defaults to null and binds one way, so every change to it goes through
        /// OnModeloApresentacaoChanged.
        /// </summary>
        public static readonly BindableProperty ModeloApresentacaoProperty = BindableProperty.Create("ModeloApresentacao", typeof(ConteudoCentralRelatorioVeiculoNenhumViewModel), typeof(ConteudoCentralRelatorioVeiculoNenhum), null, BindingMode.OneWay, null, OnModeloApresentacaoChanged, null, null, null);

        [Injectable]
        public ConteudoCentralRelatorioVeiculoNenhum(ConteudoCentralRelatorioVeiculoNenhumViewModel modeloApresentacao)
        {
            Requires.NotNull(modeloApresentacao, nameof(modeloApresentacao));

            ModeloApresentacao = modeloApresentacao;
            InitializeComponent();
        }

        public ConteudoCentralRelatorioVeiculoNenhum()
        {
            InitializeComponent();
        }

        public ConteudoCentralRelatorioVeiculoNenhumViewModel ModeloApresentacao
        {
            get { return (ConteudoCentralRelatorioVeiculoNenhumViewModel) GetValue(ModeloApresentacaoProperty); }
            set { SetValue(ModeloApresentacaoProperty, value); }
        }

        private static void OnModeloApresentacaoChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = bindable as ConteudoCentralRelatorioVeiculoNenhum;
            if (view != null)
            {
                // Compares object references, so setting the same instance again raises no
                // notification.
                if (oldValue != newValue)
                {
                    view.OnPropertyChanged("ConteudoCentralRelatorioVeiculoNenhumViewModel");
                }
            }
        }
    }
}
