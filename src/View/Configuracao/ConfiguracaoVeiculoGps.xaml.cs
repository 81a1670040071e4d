/*
 * Xamarin.Forms page that serves as the presenter for the view model it receives, using that same
 * object as its binding context. Every lifecycle call (run, finish, finish with error) is handed
 * straight to the view model, which produces the result.
 */
using System.Threading;
using System.Threading.Tasks;
using Solribex.Maquina.Controladores.Guide.Core.ViewModel.Configuracao;
using Solribex.Presentation.View;
using Solribex.Presentation.View.UseCase;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Solribex.Maquina.Controladores.Guide.View.Configuracao;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ConfiguracaoVeiculoGps : ContentPage, PresenterBase<ConfiguracaoVeiculoGpsViewModel, Void, Void>, LifecycleStep<Void, Void>, System.IDisposable, PresenterHandle
{
    public ConfiguracaoVeiculoGps(ConfiguracaoVeiculoGpsViewModel modeloApresentacao)
    {
        // The view model is assigned before InitializeComponent so the bindings created there
        // already see it.
        BindingContext = ModeloApresentacao = modeloApresentacao;
        InitializeComponent();
    }

    public ConfiguracaoVeiculoGpsViewModel ModeloApresentacao { get; }

    /// <summary>
    /// Presenter handles read the page's own Title property.
    /// </summary>
    string PresenterHandle.Title => base.Title;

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
    /// Input, context and cancellation token pass through unchanged.
    /// </summary>
    public Task<Void> RunAsync(Void input, PresentationExecutionContext context, CancellationToken cancellationToken = default)
    {
        return ModeloApresentacao.RunAsync(input, context, cancellationToken);
    }
}
