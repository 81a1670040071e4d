/*
 * Declares two private fields of the partial ConteudoCentralRelatorioVeiculoGuia content view: a
 * reference typed as that same view, and a MapaShapeMaquinaUI map component.
 */
namespace Solribex.Maquina.Controladores.Guide.View.Principal.ModuloVeiculoGuia
{
    using Solribex.Presentation.View.Components.XamarinForms.Maquina.Components;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    public partial class ConteudoCentralRelatorioVeiculoGuia : ContentView
    {
        private ConteudoCentralRelatorioVeiculoGuia conteudoCentralRelatorioRoot;

        private MapaShapeMaquinaUI MapaShapeMaquinaUiComponent;
    }
}
