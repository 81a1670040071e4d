/*
 * A popup page that shows a list of lines and forwards user actions to its view model. The
 * lifecycle calls Finish, FinishWithError and RunAsync are passed straight to the view model. Each
 * tap handler reads the tapped control's BindingContext as text and hands it to the matching view
 * model method: select a line, delete a line, or close the popup.
 */
using System;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms.Xaml;
using Solribex.Maquina.Controladores.Guide.Core.ViewModel.PopUp.ListaDeLinhasPopUp;
using System.Threading.Tasks;
using System.Threading;

namespace Solribex.Maquina.Controladores.Guide.View.PopUp.ListaDeLinhasPopUp
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PaginaListaDeLinhasABPopUp : PopupPage, Solribex.Presentation.View.UseCase.PresenterBase<PaginaListaDeLinhasABPopUpViewModel, Void, Void>, Solribex.Presentation.View.PresenterHandle
	{


		public PaginaListaDeLinhasABPopUp(
		    PaginaListaDeLinhasABPopUpViewModel viewModel,
		    Solribex.Presentation.View.NavigationController navigationController)
		{
			// BindingContext is set before InitializeComponent, so the XAML bindings resolve
			// against the view model as soon as they are created.
			BindingContext = ModeloApresentacao = viewModel;
			this.NavigationController = navigationController;
			InitializeComponent();
		}

		public PaginaListaDeLinhasABPopUpViewModel ModeloApresentacao { get; }

		public Solribex.Presentation.View.NavigationController NavigationController { get; private set; }

		public void Dispose()
		{
		}


		/// <summary>
		/// This explicit interface member exposes the page's own Title to presenter code.
		/// </summary>
		string Solribex.Presentation.View.PresenterHandle.Title => this.Title;

		public Task<bool> Finish(Void result) => ModeloApresentacao.Finish(result);

		public Task<bool> FinishWithError(Exception exception) => ModeloApresentacao.FinishWithError(exception);

		public Task<Void> RunAsync(Void input, Solribex.Presentation.View.PresentationExecutionContext context, CancellationToken cancellationToken = default) => ModeloApresentacao.RunAsync(input, context, cancellationToken);

		private void LinhaSelecionada_OnTapped(object sender, EventArgs e)
		{
			// Taps from any element other than a ProportionalGrid are ignored.
			if (!(sender is Solribex.Presentation.View.Layout.XamarinForms.Controls.ProportionalGrid proportionalGrid))
				return;
			// The row's bound item, turned into a string, identifies the selected line.
			var linhaSelecionada = proportionalGrid.BindingContext.ToString();
			ModeloApresentacao.LinhaSelecionadaABPopUp(linhaSelecionada);
		}

		private void BtnLixeira_OnTapped(object sender, EventArgs e)
		{
			if (!(sender is Solribex.Presentation.View.Layout.XamarinForms.Controls.ProportionalFrame proportionalFrame))
				return;
			// The trash icon's frame shares its row's binding context, so the same line text
			// identifies what to delete.
			var linhaSelecionada = proportionalFrame.BindingContext.ToString();
			ModeloApresentacao.ApagarLinhaCurvaSelecionadaGerenciarAb(linhaSelecionada);

		}

		private void FecharLista_OnTapped(object sender, EventArgs e)
		{
			if (!(sender is Solribex.Presentation.View.Layout.XamarinForms.Controls.ProportionalGrid proportionalGrid))
				return;
			// The close control passes its bound value as text, which the view model receives as a
			// reference.
			var referencia = proportionalGrid.BindingContext.ToString();
			ModeloApresentacao.FecharPopUpGerenciarAB(referencia);
		}
	}
}
