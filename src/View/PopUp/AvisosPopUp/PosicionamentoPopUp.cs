using Xamarin.Forms;

namespace Solribex.Maquina.Controladores.Guide.View.PopUp.AvisosPopUp
{
    /// <summary>
    /// Places a pop-up's content at its reference element, or in the pop-up's centre when it has
    /// none. The content stands at the top left of the pop-up and is moved by translation.
    /// </summary>
    public static class PosicionamentoPopUp
    {
        public static void Posicionar(ContentPage popUp, VisualElement elementoReferencia)
        {
            var conteudo = popUp.Content;
            if (conteudo == null)
            {
                return;
            }
            if (elementoReferencia == null)
            {
                conteudo.TranslationX = (popUp.Width - conteudo.Width) / 2;
                conteudo.TranslationY = (popUp.Height - conteudo.Height) / 2;
                return;
            }
            double x = 0, y = 0;
            for (Element elemento = elementoReferencia; elemento is VisualElement visual && !(elemento is Page); elemento = elemento.Parent)
            {
                x += visual.X + visual.TranslationX;
                y += visual.Y + visual.TranslationY;
            }
            conteudo.TranslationX = x;
            conteudo.TranslationY = y;
        }
    }
}
