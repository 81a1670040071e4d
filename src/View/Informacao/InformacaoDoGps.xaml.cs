/*
 * A Xamarin.Forms page that shows GPS information, bound to a view model passed to its
 * constructor. Presenter calls to run, finish or fail are forwarded to that view model, and the
 * page asks it to reload target data each time the page appears.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Validation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Solribex.Presentation.View;
using Solribex.Presentation.View.UseCase;
using Solribex.Maquina.Controladores.Guide.Core.ViewModel.Informacao;

namespace Solribex.Maquina.Controladores.Guide.View.Informacao
{
	using ViewModel = InformacaoDoGpsViewModel;

	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class InformacaoDoGps : ContentPage, PresenterBase<ViewModel, Void, Void>
	{
		public ViewModel ModeloApresentacao { get; }

		string PresenterHandle.Title => base.Title;

		public InformacaoDoGps(ViewModel viewModel)
		{
			Requires.NotNull( viewModel, nameof( viewModel ) );

			// One instance serves as both binding source and presenter model, and is set before
			// InitializeComponent so the XAML bindings resolve against it.
			this.BindingContext = this.ModeloApresentacao = viewModel;

			// Turns on the experimental Shapes API before the XAML is loaded.
			Device.SetFlags( new string[] { "Shapes_Experimental" } );
			InitializeComponent();
			this.Appearing += OnAppearing;
		}

		public void Dispose()
		{
		}

		public Task<bool> Finish( Void result ) => ModeloApresentacao.Finish( result );
		public Task<bool> FinishWithError( Exception exception ) => ModeloApresentacao.FinishWithError( exception );

		public Task<Void> RunAsync( Void input, PresentationExecutionContext context, CancellationToken cancellationToken = default ) => ModeloApresentacao.RunAsync( input, context, cancellationToken );

		protected override bool OnBackButtonPressed()
		{
			// The task is discarded, so its result and any exception are not observed here.
			_ = ModeloApresentacao.VoltarComBackButtonPressAsync( Void.Value );
			// Returning true cancels the platform's default back navigation, leaving it to the
			// view model.
			return true;
		}

		/// <summary>
		/// OnAppearing e um metodo dos "eventos de pagina"
		/// </summary>
		private void OnAppearing( object sender, EventArgs e )
		{
			// Runs on every appearance, not only the first, so the data is refreshed when the user
			// returns to the page.
			this.ModeloApresentacao.PopulateTargetData();
		}
	}
}
