/*
 * A Xamarin.Forms content view that holds its view model in a bindable property. The view model
 * arrives either through the injected constructor or later through a binding, and each change
 * raises a property-changed notification under the view model's type name.
 */
namespace Solribex.Maquina.Controladores.Guide.View.Principal.ModuloVeiculoNenhum
{
    using global::Xamarin.Forms;
    using global::Xamarin.Forms.Xaml;
    using Solribex.Infraestrutura.Dependency;
    using Solribex.Maquina.Controladores.Guide.Core.ViewModel.Principal.ModuloVeiculoNenhum;
    using Solribex.Presentation.View.Components.Application;
    using Solribex.Validation;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConteudoCentralOperacaoVeiculoNenhum
         : ContentView
    {
        /// <summary>
        /// Registered OneWay, so values flow from a binding source into the view only, and
        /// OnModeloApresentacaoChanged runs when a new value is assigned.
        /// </summary>
        public static readonly BindableProperty ModeloApresentacaoProperty = 
            BindableProperty.Create(
                nameof(ModeloApresentacao), 
                typeof(ConteudoCentralOperacaoVeiculoNenhumViewModel),
                typeof(ConteudoCentralOperacaoVeiculoNenhum), 
                propertyChanged : OnModeloApresentacaoChanged,
                defaultBindingMode: BindingMode.OneWay);

        [Injectable]
        public ConteudoCentralOperacaoVeiculoNenhum(ConteudoCentralOperacaoVeiculoNenhumViewModel modeloApresentacao)
        {
            Requires.NotNull(modeloApresentacao, nameof(modeloApresentacao));        
            this.ModeloApresentacao = modeloApresentacao;
            
            
            // The flag is set before InitializeComponent builds the XAML, and only on this
            // injected path.
            Device.SetFlags(new[] { "Shapes_Experimental" });
            InitializeComponent();

        }
		
		/// <summary>
		/// This path sets no flag, and ModeloApresentacao stays null until a binding or the setter
		/// assigns it.
		/// </summary>
		public ConteudoCentralOperacaoVeiculoNenhum()
		{
			InitializeComponent();
		}
        
        
        public ConteudoCentralOperacaoVeiculoNenhumViewModel ModeloApresentacao
        {
            get => (ConteudoCentralOperacaoVeiculoNenhumViewModel)this.GetValue(ModeloApresentacaoProperty);
            set => this.SetValue(ModeloApresentacaoProperty, value);
        }
        
        public ModeloApresentacaoBotaoInterativoMenu ModeloApresentacaoGpsMenu { get; private set; }
        
        private static void OnModeloApresentacaoChanged(BindableObject bindable, object oldValue, object newValue)
        {   
            var view = bindable as ConteudoCentralOperacaoVeiculoNenhum;

            if (view != null)
            {
                // This is a reference comparison of the two objects.
                if(oldValue != newValue)
                {
                    // The notified name is the view model's type name rather than
                    // "ModeloApresentacao", so only listeners watching that string react.
                    view.OnPropertyChanged("ConteudoCentralOperacaoVeiculoNenhumViewModel");
                }
            }
        }
    }
}
