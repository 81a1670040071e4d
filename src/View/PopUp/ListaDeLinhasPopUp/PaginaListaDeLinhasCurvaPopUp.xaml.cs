/*
 * Hosts the curve-line list popup and hands everything to its view model. The lifecycle calls
 * (run, finish, finish with error) are passed straight through. Each tap handler takes the tapped
 * element's BindingContext as a string and sends it to the view model to select a line, delete
 * one, or close the popup.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Solribex.Maquina.Controladores.Guide.Core.ViewModel.PopUp.ListaDeLinhasPopUp;
using Solribex.Presentation.View;
using Solribex.Presentation.View.Layout.XamarinForms.Controls;
using Solribex.Presentation.View.UseCase;
using Xamarin.Forms.Xaml;

namespace Solribex.Maquina.Controladores.Guide.View.PopUp.ListaDeLinhasPopUp
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PaginaListaDeLinhasCurvaPopUp : PopupPage, PresenterBase<PaginaListaDeLinhasCurvaPopUpViewModel, Void, Void>, LifecycleStep<Void, Void>, IDisposable, PresenterHandle
	{
		public PaginaListaDeLinhasCurvaPopUp(PaginaListaDeLinhasCurvaPopUpViewModel viewModel, NavigationController navigationController)
		{
			// One instance serves as both the binding context and the target of every forwarded
			// call; it is assigned before InitializeComponent so the XAML bindings find it when
			// they first resolve.
			BindingContext = ModeloApresentacao = viewModel;
			NavigationController = navigationController;
			InitializeComponent();
		}

		public NavigationController NavigationController { get; private set; }

		public PaginaListaDeLinhasCurvaPopUpViewModel ModeloApresentacao { get; }

		/// <summary>
		/// Explicit interface member that reports the page's own Title through PresenterHandle.
		/// </summary>
		string PresenterHandle.Title => base.Title;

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

		public Task<Void> RunAsync(Void input, PresentationExecutionContext context, CancellationToken cancellationToken = default)
		{
			return ModeloApresentacao.RunAsync(input, context, cancellationToken);
		}

		private void LinhaSelecionada_OnTapped(object sender, EventArgs e)
		{
			// Taps from any other sender type are ignored; ToString on a null BindingContext would
			// throw.
			if (sender is ProportionalGrid referencia)
			{
				string idLinha = referencia.BindingContext.ToString();
				ModeloApresentacao.LinhaSelecionadaCurvaPopUp(idLinha);
			}
		}

		private void BtnLixeira_OnTapped(object sender, EventArgs e)
		{
			// The trash frame's BindingContext supplies the id of the line to delete.
			if (sender is ProportionalFrame referencia)
			{
				string idLinha = referencia.BindingContext.ToString();
				ModeloApresentacao.ApagarLinhaCurvaSelecionadaGerenciarAb(idLinha);
			}
		}

		private void FecharLista_OnTapped(object sender, EventArgs e)
		{
			// The grid's context string goes to the close call, not a line selection.
			if (sender is ProportionalGrid grade)
			{
				string referencia = grade.BindingContext.ToString();
				ModeloApresentacao.FecharPopUpGerenciarAB(referencia);
			}
		}
	}
}
