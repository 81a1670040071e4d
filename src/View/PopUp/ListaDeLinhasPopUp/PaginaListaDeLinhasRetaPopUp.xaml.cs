/*
 * A popup page that shows a list of lines and acts as the presenter for its view model. The
 * presenter calls Finish, FinishWithError and RunAsync are passed straight to the view model, so
 * the page keeps no result state of its own. Taps on a row, a trash icon or the close area each
 * take the tapped control's bound value as a string and hand it to a matching view model method.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Solribex.Maquina.Controladores.Guide.Core.ViewModel.PopUp.ListaDeLinhasPopUp;
using Solribex.Presentation.View;
using Solribex.Presentation.View.Layout.XamarinForms.Controls;
using Solribex.Presentation.View.UseCase;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Solribex.Maquina.Controladores.Guide.View.PopUp.ListaDeLinhasPopUp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PaginaListaDeLinhasRetaPopUp : PopupPage, PresenterBase<PaginaListaDeLinhasRetaPopUpViewModel, Void, Void>, PresenterHandle
    {
        public PaginaListaDeLinhasRetaPopUp(PaginaListaDeLinhasRetaPopUpViewModel viewModel, NavigationController navigationController)
        {
            // The view model becomes the binding context before InitializeComponent, so the XAML
            // bindings resolve against it as soon as the controls are built.
            BindingContext = ModeloApresentacao = viewModel;
            InitializeComponent();

            NavigationController = navigationController;
        }


        public NavigationController NavigationController { get; private set; }

        public PaginaListaDeLinhasRetaPopUpViewModel ModeloApresentacao { get; }
        
        public void Dispose()
        {
        }

        public Task<bool> Finish(Void result)
        {
            return ModeloApresentacao.Finish(result);
        }

        public Task<bool> FinishWithError(Exception exception)
        {
            return ModeloApresentacao.FinishWithError(exception);
        }

        /// <summary>
        /// The page's run completes when the view model's task completes, and the cancellation
        /// token goes on to the view model unchanged.
        /// </summary>
        public Task<Void> RunAsync(Void input, PresentationExecutionContext context, CancellationToken cancellationToken = default)
        {
            return ModeloApresentacao.RunAsync(input, context, cancellationToken);
        }

        private void LinhaSelecionada_OnTapped(object sender, EventArgs e)
        {
            // A tap from any other control type is ignored. The row's bound item, turned into a
            // string, identifies the selected line.
            if (!(sender is ProportionalGrid proportionalGrid)) return;

            var linhaSelecionada = proportionalGrid.BindingContext.ToString();
            ModeloApresentacao.LinhaSelecionadaPopUp(linhaSelecionada);
        }

        private void BtnLixeiraLinha_OnTapped(object sender, EventArgs e)
        {
            // The trash icon is a frame, not a grid, so this handler checks for a different sender
            // type than the row and close handlers.
            if (!(sender is ProportionalFrame proportionalFrame)) return;

            var linhaSelecionada = proportionalFrame.BindingContext.ToString();
            ModeloApresentacao.ApagarLinhaRetaSelecionadaGerenciarAb(linhaSelecionada);
        }

        private void FecharLista_OnTapped(object sender, EventArgs e)
        {
            if (!(sender is ProportionalGrid proportionalGrid)) return;

            var referencia = proportionalGrid.BindingContext.ToString();
            ModeloApresentacao.FecharPopUpGerenciarAB(referencia);
        }
        /// <summary>
        /// This explicit implementation lets PresenterHandle read the page's own Title.
        /// </summary>
        string PresenterHandle.Title => base.Title;
    }
}
