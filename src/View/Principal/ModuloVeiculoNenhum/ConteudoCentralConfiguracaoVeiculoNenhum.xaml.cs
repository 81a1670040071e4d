/*
 * Builds a Xamarin.Forms content view for vehicle configuration that exposes its view model
 * through a one-way bindable property. The injectable constructor rejects a null view model,
 * stores it, creates an interactive button model with a vehicle icon and label, and only then
 * loads the XAML. The parameterless constructor only loads the XAML, leaving both the view model
 * and button model null.
 */
using Solribex.Maquina.Controladores.Guide.Core.ViewModel.Principal.ModuloVeiculoNenhum;
using Solribex.Presentation.View.Components;
using Solribex.Infraestrutura.Dependency;
using Solribex.Validation;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Solribex.Maquina.Controladores.Guide.View.Principal.ModuloVeiculoNenhum
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConteudoCentralConfiguracaoVeiculoNenhum : ContentView
    {
        [Injectable]
        public ConteudoCentralConfiguracaoVeiculoNenhum(ConteudoCentralConfiguracaoVeiculoNenhumViewModel modeloApresentacao)
        {
            Requires.NotNull<ConteudoCentralConfiguracaoVeiculoNenhumViewModel>(modeloApresentacao, nameof(modeloApresentacao));

            ModeloApresentacao = modeloApresentacao;
            // Runs before InitializeComponent, so the button model already exists when the XAML is
            // loaded.
            CriarModuloTanque();
            InitializeComponent();
        }

        /// <summary>
        /// Leaves ModeloApresentacao and ModeloBotaoInterativoControlador null.
        /// </summary>
        public ConteudoCentralConfiguracaoVeiculoNenhum()
        {
            InitializeComponent();
        }

        public ConteudoCentralConfiguracaoVeiculoNenhumViewModel ModeloApresentacao
        {
            get { return (ConteudoCentralConfiguracaoVeiculoNenhumViewModel)GetValue(ModeloApresentacaoProperty); }
            set { SetValue(ModeloApresentacaoProperty, value); }
        }

        public static readonly BindableProperty ModeloApresentacaoProperty =
            BindableProperty.Create(nameof(ModeloApresentacao), typeof(ConteudoCentralConfiguracaoVeiculoNenhumViewModel), typeof(ConteudoCentralConfiguracaoVeiculoNenhum), null, BindingMode.OneWay, null, OnModeloApresentacaoChanged);
        /// <summary>
        /// A plain auto-property with no change notification of its own, so CriarModuloTanque
        /// raises it by hand.
        /// </summary>
        public ModeloApresentacaoBotaoInterativo ModeloBotaoInterativoControlador  { get; set; }

        private static void OnModeloApresentacaoChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var child = bindable as ConteudoCentralConfiguracaoVeiculoNenhum;
            // Both values are typed as object, so this is a reference comparison.
            if (child != null && oldValue != newValue)
            {
                child.OnPropertyChanged(nameof(ConteudoCentralConfiguracaoVeiculoNenhumViewModel));
            }
        }

        private void CriarModuloTanque()
        {
          
               // Arguments are a null first value, an embedded image resource path, the label
               // "Veículo", a null fourth value and true.
               ModeloBotaoInterativoControlador = new ModeloApresentacaoBotaoInterativo(null, "Solribex.Maquina.Controladores.Guide.Imagens.icone_veiculo.png", "Veículo", null, true);
                OnPropertyChanged(nameof(ModeloBotaoInterativoControlador));
        }
    }
}
