/*
 * A positionable pop-up that acts as a presenter with no input or result value, passing its run
 * and finish calls to the view model that is also its binding context.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Solribex.Maquina.Controladores.Guide.Core.ViewModel.PopUp.AvisosPopUp;
using System.Threading;
using Solribex.Presentation.View;
using Solribex.Presentation.View.UseCase;

namespace Solribex.Maquina.Controladores.Guide.View.PopUp.AvisosPopUp
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class AtencaoCriarContornoPopUp : 
		PopUpPosicionavel, 
		PresenterBase<
			AtencaoCriarContornoPopUpViewModel,
			Void,
			Void
		>
	{
		public AtencaoCriarContornoPopUp(
			AtencaoCriarContornoPopUpViewModel viewModel
		)
		{
			// The view model is set before InitializeComponent, so bindings built from the XAML
			// already have it as their source.
			this.BindingContext =
				this.ModeloApresentacao = viewModel;

			this.InitializeComponent();
		}

		public AtencaoCriarContornoPopUpViewModel ModeloApresentacao
		{
			get;
		}

		/// <summary>
		/// Holds no resources of its own, and the view model is not disposed here.
		/// </summary>
		public void Dispose()
		{ }

		public Task<Boolean> Finish( Void result )
			=> this.ModeloApresentacao.Finish( result );

		public Task<Boolean> FinishWithError( Exception exception )
			=> this.ModeloApresentacao.FinishWithError( exception );

        public Task<Void> RunAsync(
			Void input,
			PresentationExecutionContext context,
			CancellationToken cancellationToken = default
		)
		    => this.ModeloApresentacao.RunAsync( input, context, cancellationToken );

	    /// <summary>
	    /// Gives the presenter handle the page's own Title.
	    /// </summary>
	    string PresenterHandle.Title => base.Title;        
    }
}
