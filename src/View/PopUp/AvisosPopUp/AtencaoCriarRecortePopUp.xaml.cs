/*
 * A Xamarin.Forms pop-up that binds itself to its view model and forwards the presenter lifecycle
 * calls (run, finish, finish with error) to it, so the view model holds all behaviour and state.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Maquina.Controladores.Guide.Core.ViewModel.PopUp.AvisosPopUp;
using Solribex.Presentation.View;
using Solribex.Presentation.View.UseCase;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Solribex.Maquina.Controladores.Guide.View.PopUp.AvisosPopUp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AtencaoCriarRecortePopUp : PopUpPosicionavel, PresenterBase<AtencaoCriarRecortePopUpViewModel, Void, Void>,
        LifecycleStep<Void, Void>
    {
        public AtencaoCriarRecortePopUp(AtencaoCriarRecortePopUpViewModel viewModel)
        {
            // One instance serves as both the binding source and the forwarding target, and it is
            // assigned before InitializeComponent so the XAML bindings have their context when
            // they are created.
            BindingContext = ModeloApresentacao = viewModel;
            
            InitializeComponent();
        }

        public AtencaoCriarRecortePopUpViewModel ModeloApresentacao { get; }

        public void Dispose()
        {
        }

        #region encaminhamento_operacoes_camada_de_aplicação

        public Task<bool> Finish(Void result)
            => ModeloApresentacao.Finish(result);

        public Task<bool> FinishWithError(Exception exception)
            => ModeloApresentacao.FinishWithError(exception);

        /// <summary>
        /// The view model's task is returned as is, so its result, cancellation and exceptions
        /// reach the caller unchanged.
        /// </summary>
        public Task<Void> RunAsync(Void input, PresentationExecutionContext context,
            CancellationToken cancellationToken = new CancellationToken())
            => ModeloApresentacao.RunAsync(input, context, cancellationToken);

        #endregion
    }
}
