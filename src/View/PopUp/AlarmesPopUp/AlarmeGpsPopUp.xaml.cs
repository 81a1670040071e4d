/*
 * Popup page that shows a GPS alarm and hands its running and finishing to the view model it
 * receives. The same view model serves as the XAML binding source, so the page's bindings and
 * these calls act on one object.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Solribex.Maquina.Controladores.Guide.Core.ViewModel.PopUp.AlarmesPopUp;
using Solribex.Presentation.View;
using Solribex.Presentation.View.UseCase;
using Xamarin.Forms.Xaml;

namespace Solribex.Maquina.Controladores.Guide.View.PopUp.AlarmesPopUp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AlarmeGpsPopUp : PopupPage, PresenterBase<
        AlarmeGpsPopUpViewModel, Void, Void>,
        PresenterHandle
    {
        private readonly NavigationController navigationController;

        public AlarmeGpsPopUp(
            AlarmeGpsPopUpViewModel viewModel,
            NavigationController navigationController)
        {
            // The binding context is set before InitializeComponent, so the XAML bindings resolve
            // against this view model as the page loads.
            BindingContext = ModeloApresentacao = viewModel;
            this.navigationController = navigationController;
            
            InitializeComponent();
        }

        public AlarmeGpsPopUpViewModel ModeloApresentacao { get; }

        /// <summary>
        /// Gives the presenter interface the page's own Title.
        /// </summary>
        string PresenterHandle.Title => Title;

        /// <summary>
        /// Disposes nothing, not even the view model.
        /// </summary>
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
        /// Input, context and cancellation token pass through to the view model unchanged.
        /// </summary>
        public Task<Void> RunAsync(Void input, PresentationExecutionContext context, CancellationToken cancellationToken = default)
        {
            return ModeloApresentacao.RunAsync(input, context, cancellationToken);
        }
    }
}
