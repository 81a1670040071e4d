/*
 * Xamarin.Forms page for the applications screen that uses the injected view model both as its
 * binding context and as the target of every presenter call. The constructor builds two
 * interactive button models around the view model's configuration commands, each with an embedded
 * image resource. Dispose, Finish, FinishWithError and RunAsync only forward to the view model.
 */
using System;

using Solribex.Maquina.Controladores.Guide.Core.ViewModel.Principal;
using Solribex.Presentation.View;
using Solribex.Presentation.View.Components;
using Solribex.Presentation.View.Layout.XamarinForms;
using Solribex.Presentation.View.UseCase;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Threading.Tasks;
using System.Threading;
using Solribex.Presentation.View.Layout.XamarinForms.Seletor;

namespace Solribex.Maquina.Controladores.Guide.View.Principal
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TelaAplicativosApresentacao :
        ContentPage,
        PresenterHandle,
        PresenterBase<TelaAplicativosViewModel, Void, Void>
    { 
        public TelaAplicativosApresentacao(TelaAplicativosViewModel telaAplicativosViewModel)
        {
            // The view model must be assigned first, because the two button models below read
            // their commands from ModeloApresentacao.
            BindingContext = ModeloApresentacao = telaAplicativosViewModel;

            BotaoComandoConfiguracao1 = new ModeloApresentacaoBotaoInterativo(
                comando: ModeloApresentacao.ComandoConfiguracao1,
                imagem: "Solribex.Maquina.Controladores.Guide.Imagens.icone_guia.png",
                titulo: string.Empty,
                isEnabled: null,
                visivel: true);

            // Unlike the button above, this one has a non-empty title.
            BotaoComandoConfiguracao0 = new ModeloApresentacaoBotaoInterativo(
                comando: ModeloApresentacao.ComandoConfiguracao0,
                imagem: "Solribex.Maquina.Controladores.Guide.Imagens.icone_guia_piloto_hidraulico.png",
                titulo: "Veiculo Nenhum",
                isEnabled: null,
                visivel: true);

            // Both button properties are set before this call, so they already hold values when
            // the XAML is loaded.
            InitializeComponent();
        }

        public TelaAplicativosViewModel ModeloApresentacao { get; }
        public ModeloApresentacaoBotaoInterativo BotaoComandoConfiguracao0 { get; private set; }
        public ModeloApresentacaoBotaoInterativo BotaoComandoConfiguracao1 { get; private set; }

        /// <summary>
        /// Explicit interface implementation that exposes the page's own Title to presenter
        /// callers.
        /// </summary>
        string PresenterHandle.Title => base.Title;

        public void Dispose()
        {
            // The page ends the view model's lifetime, so the view model should not be reused
            // after this call.
            ModeloApresentacao.Dispose();
        }

        public Task<bool> Finish(Void result)
        {
            return ModeloApresentacao.Finish(result);
        }

        public Task<bool> FinishWithError(Exception exception)
        {
            return ModeloApresentacao.FinishWithError(exception);
        }

        public async Task<Void> RunAsync(Void input, PresentationExecutionContext context, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Awaits the view model's run and returns its result unchanged.
            return await ModeloApresentacao.RunAsync(input, context, cancellationToken).WithSync();
        }
    }
}
