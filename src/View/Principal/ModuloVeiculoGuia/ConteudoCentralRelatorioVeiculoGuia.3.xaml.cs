namespace Solribex.Maquina.Controladores.Guide.View.Principal.ModuloVeiculoGuia
{
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    public partial class ConteudoCentralRelatorioVeiculoGuia : ContentView
    {
    }
}
