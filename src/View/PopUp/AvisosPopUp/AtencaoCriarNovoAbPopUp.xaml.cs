/*
 * Popup view that binds itself to the view model it is given and passes every presenter call
 * (RunAsync, Finish, FinishWithError) straight to it, so the view model holds all of the popup's
 * state and outcome.
 */
using System.Threading;
using System.Threading.Tasks;
using Solribex.Maquina.Controladores.Guide.Core.ViewModel.PopUp.AvisosPopUp;
using Solribex.Presentation.View;
using Solribex.Presentation.View.UseCase;
using Xamarin.Forms.Xaml;

namespace Solribex.Maquina.Controladores.Guide.View.PopUp.AvisosPopUp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AtencaoCriarNovoAbPopUp : PopUpPosicionavel, PresenterBase<AtencaoCriarNovoAbPopUpViewModel, Void, Void>
    {
        public AtencaoCriarNovoAbPopUp(AtencaoCriarNovoAbPopUpViewModel viewModel)
        {
            // The binding context is set before InitializeComponent, so the compiled XAML bindings
            // resolve against this view model from the start.
            BindingContext = ModeloApresentacao = viewModel;
            InitializeComponent();
        }

        public AtencaoCriarNovoAbPopUpViewModel ModeloApresentacao { get; }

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
        /// The returned task is the view model's own, so callers wait on whatever completes the
        /// view model's run, typically Finish or FinishWithError.
        /// </summary>
        public Task<Void> RunAsync(Void input, PresentationExecutionContext context,
            CancellationToken cancellationToken = new CancellationToken())
        {
            return ModeloApresentacao.RunAsync(input, context, cancellationToken);
        }
    }
}
