namespace Solribex.Maquina.Controladores.Guide.View.PopUp.AvisosPopUp
{
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AtencaoApagarContornoPopUp
    {
    }
}
