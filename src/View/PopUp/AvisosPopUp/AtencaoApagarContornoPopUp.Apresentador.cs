/*
 * Makes a positionable popup act as a presenter by handing every run and finish call to the view
 * model it was built with, which is also its binding context.
 */
namespace Solribex.Maquina.Controladores.Guide.View.PopUp.AvisosPopUp
{
    using System.Threading;
    using System.Threading.Tasks;

    using Solribex.Maquina.Controladores.Guide.Core.ViewModel.PopUp.AvisosPopUp;
    using Solribex.Presentation.View;
    using Solribex.Presentation.View.UseCase;

    public partial class AtencaoApagarContornoPopUp : PopUpPosicionavel, PresenterBase<AtencaoApagarContornoPopUpViewModel, Void, Void>
    {
        public AtencaoApagarContornoPopUp(AtencaoApagarContornoPopUpViewModel viewModel)
        {
            // One instance serves as both binding context and ModeloApresentacao, so the XAML
            // bindings and the presenter calls work on the same state; it is assigned before
            // InitializeComponent builds the bound controls.
            this.BindingContext = this.ModeloApresentacao = viewModel;
            this.InitializeComponent();
        }

        public AtencaoApagarContornoPopUpViewModel ModeloApresentacao { get; }

        /// <summary>
        /// Nothing is released here, and the view model is not disposed.
        /// </summary>
        public void Dispose()
        {
        }

        public Task<bool> Finish(Void result)
        {
            return this.ModeloApresentacao.Finish(result);
        }

        public Task<bool> FinishWithError(System.Exception exception)
        {
            return this.ModeloApresentacao.FinishWithError(exception);
        }

        public Task<Void> RunAsync(Void input, PresentationExecutionContext context, CancellationToken cancellationToken = default(CancellationToken))
        {
            return this.ModeloApresentacao.RunAsync(input, context, cancellationToken);
        }

        /// <summary>
        /// The presenter title is the page's own Title.
        /// </summary>
        string PresenterHandle.Title => this.Title;
    }
}
