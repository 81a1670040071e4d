/*
 * A Xamarin.Forms page that shows the system information view model and hands all presenter work
 * to it. The constructor makes the view model both the binding context and the presenter model.
 * Finish, FinishWithError and RunAsync forward straight to it, and the hardware back button is
 * sent to it instead of default navigation.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Solribex.Presentation.View.UseCase;
using Solribex.Validation;
using Solribex.Maquina.Controladores.Guide.Core.ViewModel.Informacao;





namespace Solribex.Maquina.Controladores.Guide.View.Informacao
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InformacaoDoSistema : ContentPage, PresenterBase<InformacaoDoSistemaViewModel, Void, Void>
    {


        public InformacaoDoSistema(InformacaoDoSistemaViewModel viewModel)
        {
            Requires.NotNull(viewModel, nameof(viewModel));

            // Set before InitializeComponent, so the XAML elements are created with the view model
            // already as their context.
            BindingContext = ModeloApresentacao = viewModel;
            InitializeComponent();
        }

        public InformacaoDoSistemaViewModel ModeloApresentacao { get; }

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

        public Task<Void> RunAsync(Void input, Solribex.Presentation.View.PresentationExecutionContext context, CancellationToken cancellationToken = default(CancellationToken))
        {
            return ModeloApresentacao.RunAsync(input, context, cancellationToken);
        }

        /// <summary>
        /// Explicit interface member: the presenter handle's title is the page's own Title
        /// property.
        /// </summary>
        string Solribex.Presentation.View.PresenterHandle.Title => Title;

        protected override bool OnBackButtonPressed()
        {
            // The returned task is not awaited, so the method returns at once while the view model
            // handles going back.
            ModeloApresentacao.VoltarComBackButtonPressAsync(Void.Value);

            // True marks the press as handled, so Xamarin.Forms does not pop the page itself.
            return true;
        }
    }
}
