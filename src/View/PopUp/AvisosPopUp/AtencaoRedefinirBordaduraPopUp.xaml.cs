/*
 * Shows a pop-up whose presenter contract is met entirely by its view model: the constructor makes
 * one instance both the XAML binding source and the presentation model, and each run and finish
 * call is passed to it unchanged.
 */
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Solribex.Maquina.Controladores.Guide.Core.ViewModel.PopUp.AvisosPopUp;
using Solribex.Presentation.View;
using Solribex.Presentation.View.Layout.XamarinForms.Controls;
using Solribex.Presentation.View.UseCase;

namespace Solribex.Maquina.Controladores.Guide.View.PopUp.AvisosPopUp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AtencaoRedefinirBordaduraPopUp : PopUpPosicionavel, PresenterBase<AtencaoRedefinirBordaduraPopUpViewModel, Void, Void>, PresenterHandle
    {
        public AtencaoRedefinirBordaduraPopUp(AtencaoRedefinirBordaduraPopUpViewModel viewModel)
        {
            // Set before InitializeComponent so bindings built while the XAML loads already
            // resolve against the view model.
            BindingContext = ModeloApresentacao = viewModel;
            InitializeComponent();
        }

        public AtencaoRedefinirBordaduraPopUpViewModel ModeloApresentacao { get; }

        /// <summary>
        /// Explicit implementation, so the presenter handle reports the page's own Title.
        /// </summary>
        string PresenterHandle.Title => base.Title;

        public void Dispose()
        {
        }

        public Task<bool> Finish(Void result)
        {
            return ModeloApresentacao.Finish(result);
        }

        public Task<bool> FinishWithError(System.Exception exception)
        {
            return ModeloApresentacao.FinishWithError(exception);
        }

        /// <summary>
        /// The returned task is the view model's own, so the pop-up completes when it does.
        /// </summary>
        public Task<Void> RunAsync(Void input, PresentationExecutionContext context, CancellationToken cancellationToken = default)
        {
            return ModeloApresentacao.RunAsync(input, context, cancellationToken);
        }
    }
}
