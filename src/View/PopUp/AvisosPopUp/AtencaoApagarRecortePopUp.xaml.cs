/*
 * Shows a popup whose presenter behaviour lives entirely in its view model. The constructor makes
 * one view model both the XAML binding context and ModeloApresentacao, and RunAsync, Finish and
 * FinishWithError pass their arguments straight to it and return its tasks.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Animations;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Solribex.Maquina.Controladores.Guide.Core.ViewModel.PopUp.AvisosPopUp;
using Solribex.Presentation.View;
using Solribex.Presentation.View.UseCase;

namespace Solribex.Maquina.Controladores.Guide.View.PopUp.AvisosPopUp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AtencaoApagarRecortePopUp :
        PopUpPosicionavel,
        PresenterBase<AtencaoApagarRecortePopUpViewModel, Void, Void>
    {
        #region Constructors

        public AtencaoApagarRecortePopUp (AtencaoApagarRecortePopUpViewModel viewModel)
        {
            // Set before InitializeComponent so the bindings it creates resolve against the view
            // model from the start.
            BindingContext = ModeloApresentacao = viewModel;
            InitializeComponent ();
        }

        #endregion

        #region Properties

        public AtencaoApagarRecortePopUpViewModel ModeloApresentacao { get; }

        #endregion

        #region Operations

        public void Dispose ()
        {
        }

        /// <summary>
        /// Returns the view model's bool task unchanged; what true or false means is decided there.
        /// </summary>
        public Task<bool> Finish (Void result)
        {
            return ModeloApresentacao.Finish (result);
        }

        public Task<bool> FinishWithError (Exception exception)
        {
            return ModeloApresentacao.FinishWithError (exception);
        }

        /// <summary>
        /// Input and result are Void, so no data flows either way; the token defaults to none and
        /// is forwarded as given.
        /// </summary>
        public Task<Void> RunAsync (Void input, PresentationExecutionContext context, CancellationToken cancellationToken = default)
        {
            return ModeloApresentacao.RunAsync (input, context, cancellationToken);
        }

        #endregion
    }
}
