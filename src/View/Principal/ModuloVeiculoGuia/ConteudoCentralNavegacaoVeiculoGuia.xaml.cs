/*
 * Code-behind of a XAML view that shows the guide vehicle's navigation content; it takes its view
 * model through the constructor and exposes it as the read-only Conteudo property.
 */
using Solribex.Maquina.Controladores.Guide.Core.ViewModel.Principal.ModuloVeiculoGuia;
using Solribex.Validation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Solribex.Maquina.Controladores.Guide.View.Principal.ModuloVeiculoGuia
{
    /// <summary>
    /// The guide vehicle's navigation: the map of its view model's vehicle, trail, lines and modes.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConteudoCentralNavegacaoVeiculoGuia : ContentView
    {
        public ConteudoCentralNavegacaoVeiculoGuia(ConteudoCentralNavegacaoVeiculoGuiaViewModel conteudoCentralNavegacaoVeiculoGuiaViewModel)
        {
            Requires.NotNull(conteudoCentralNavegacaoVeiculoGuiaViewModel, nameof(conteudoCentralNavegacaoVeiculoGuiaViewModel));
            // Conteudo has no setter and raises no change notice, so it is assigned here, before
            // InitializeComponent loads the XAML.
            Conteudo = conteudoCentralNavegacaoVeiculoGuiaViewModel;
            InitializeComponent();
        }

        public ConteudoCentralNavegacaoVeiculoGuiaViewModel Conteudo { get; }
    }
}
