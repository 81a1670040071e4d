/*
 * A popup page base that stores a reference element and re-positions itself against it every time
 * layout assigns it a size.
 */
using Rg.Plugins.Popup.Pages;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Solribex.Maquina.Controladores.Guide.View.PopUp.AvisosPopUp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public class PopUpPosicionavel : PopupPage
    {
        private VisualElement elementoReferencia;

        /// <summary>
        /// Only records the element; the new position is applied on the next size allocation.
        /// </summary>
        public void AtualizarPosicao(VisualElement elementoReferencia)
        {
            this.elementoReferencia = elementoReferencia;
        }
        
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            // Runs after the base layout so positioning uses the newly allocated size.
            PosicionamentoPopUp.Posicionar(this, elementoReferencia);
        }
        
    }
}
