/*
 * A warning popup that positions itself through its base class and acts as a presenter by handing
 * every presenter call to its view model. The same view model instance is both the XAML binding
 * context and the `ModeloApresentacao` target, so running, finishing or failing the popup is
 * decided entirely by that view model.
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
    public partial class AvisoInverterLeituraDoSensorPopUp : PopUpPosicionavel, PresenterBase<AvisoInverterLeituraDoSensorPopUpViewModel, Void, Void>
    {
        public AvisoInverterLeituraDoSensorPopUp(AvisoInverterLeituraDoSensorPopUpViewModel viewModel)
        {
            // The binding context is assigned before `InitializeComponent` so that bindings built
            // from the XAML find the view model as soon as they are created.
            this.BindingContext = this.ModeloApresentacao = viewModel;
            
            this.InitializeComponent();
        }

        /// <inheritdoc />
        public AvisoInverterLeituraDoSensorPopUpViewModel ModeloApresentacao { get; }
        public void Dispose()
        {
            
        }

        /// <inheritdoc />
        public Task<bool> Finish(Void result)
        {
            return ModeloApresentacao.Finish(result);
        }

        /// <inheritdoc />
        public Task<bool> FinishWithError(Exception exception)
        {
            return ModeloApresentacao.FinishWithError(exception);
        }

        /// <inheritdoc />
        public Task<Void> RunAsync(Void input, PresentationExecutionContext context, CancellationToken cancellationToken = new CancellationToken())
        {
            // The returned task comes straight from the view model, so cancellation and completion
            // follow that view model's logic, not this page's.
            return ModeloApresentacao.RunAsync(input, context, cancellationToken);
        }

        /// <inheritdoc cref="PresenterHandle" />
        string PresenterHandle.Title => base.Title;
    }
}
