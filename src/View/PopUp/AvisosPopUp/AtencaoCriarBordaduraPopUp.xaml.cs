/*
 * A Xamarin.Forms popup presents a warning through its view model. The constructor makes that view
 * model the binding context, and the run, finish and error calls are all passed straight to it, so
 * the page itself holds no flow state.
 */
using Rg.Plugins.Popup.Extensions;
using System;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Maquina.Controladores.Guide.Core.ViewModel.PopUp.AvisosPopUp;
using Solribex.Presentation.View;
using Solribex.Presentation.View.UseCase;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Solribex.Maquina.Controladores.Guide.View.PopUp.AvisosPopUp {
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class AtencaoCriarBordaduraPopUp : PopUpPosicionavel, PresenterBase<AtencaoCriarBordaduraPopUpViewModel, Void, Void>, LifecycleStep<Void, Void>, IDisposable, PresenterHandle {

		public AtencaoCriarBordaduraPopUp (AtencaoCriarBordaduraPopUpViewModel viewModel) {
			// One instance is both the XAML binding source and the target of every forwarded call.
			BindingContext = ModeloApresentacao = viewModel;
			InitializeComponent ();
		}

		public AtencaoCriarBordaduraPopUpViewModel ModeloApresentacao { get; }

		public void Dispose () {
		}

		public Task<bool> Finish (Void result) {
			return ModeloApresentacao.Finish (result);
		}

		public Task<bool> FinishWithError (Exception exception) {
			return ModeloApresentacao.FinishWithError (exception);
		}

		/// <summary>
		/// Input, context and token reach the view model unchanged, and its task is returned.
		/// </summary>
		public Task<Void> RunAsync (Void input, PresentationExecutionContext context, CancellationToken cancellationToken = default) {
			return ModeloApresentacao.RunAsync (input, context, cancellationToken);
		}

		#region PresenterHandle

		/// <summary>
		/// Exposes the page's own Title through the interface.
		/// </summary>
		string PresenterHandle.Title => base.Title;

		#endregion

	}
}
