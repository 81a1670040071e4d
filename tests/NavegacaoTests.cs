/*
 * Covers moving between screens. "Guia" opens the selector with four content tabs, and a command
 * opens the Nenhum vehicle selector. Switching tabs shows one content view at a time and reuses
 * the earlier view instance. "Voltar" completes the applications screen's task, and
 * FinishWithError faults the opener's task with the given exception.
 */
using System;
using System.Linq;
using Plataforma.XamarinForms;
using Solribex.Maquina.Controladores.Guide.Core.ViewModel.Informacao;
using Solribex.Maquina.Controladores.Guide.Core.ViewModel.Principal;
using Solribex.Maquina.Controladores.Guide.Core.ViewModel.Principal.ModuloVeiculoGuia;
using Solribex.Maquina.Controladores.Guide.View.Informacao;
using Solribex.Maquina.Controladores.Guide.View.Principal;
using Solribex.Maquina.Controladores.Guide.View.Principal.ModuloVeiculoGuia;
using Solribex.Maquina.Controladores.Guide.View.Principal.ModuloVeiculoNenhum;
using Solribex.Presentation.View;
using Xamarin.Forms;
using Xunit;

namespace Solribex.Maquina.Controladores.Guide.Testes
{
    public class NavegacaoTests
    {
        [Fact]
        public void GuiaAbreOSeletorDoVeiculoGuiaComSeusQuatroConteudos()
        {
            using var ambiente = new Ambiente();
            ambiente.Abrir<TelaAplicativosViewModel>();

            ambiente.Tocar("Guia");

            Assert.IsType<SeletorVeiculoGuiaApresentacao>(Tela.Topo);
            // The four tab labels are printed first, in order, and only the configuration content
            // is shown at the start.
            Assert.StartsWith("== SeletorVeiculoGuiaApresentacao\n    Label: Configuração\n    Label: Navegação\n    Label: Operação\n    Label: Relatório\n", ambiente.TelaAtual);
            Assert.Single(Tela.Elementos(Tela.Topo).OfType<ConteudoCentralConfiguracaoVeiculoGuia>());
        }

        [Fact]
        public void VeiculoNenhumAbreOSeletorDoVeiculoNenhum()
        {
            using var ambiente = new Ambiente();
            ambiente.Abrir<TelaAplicativosViewModel>();

            // The button's command is run directly rather than found by visible text.
            ambiente.Obter<TelaAplicativosApresentacao>().BotaoComandoConfiguracao0.Comando.Execute(null);
            ambiente.Contexto.Processar();

            Assert.IsType<SeletorVeiculoNenhumApresentacao>(Tela.Topo);
            Assert.Contains("Label: Veículo", ambiente.TelaAtual);
        }

        [Fact]
        public void TrocarDeConteudoMostraSuaViewEVoltarMostraAMesmaInstancia()
        {
            using var ambiente = new Ambiente();
            ambiente.Abrir<TelaAplicativosViewModel>();
            ambiente.Tocar("Guia");
            var configuracao = Tela.Elementos(Tela.Topo).OfType<ConteudoCentralConfiguracaoVeiculoGuia>().Single();

            ambiente.Tocar("Operação");
            Assert.Empty(Tela.Elementos(Tela.Topo).OfType<ConteudoCentralConfiguracaoVeiculoGuia>());
            Assert.Single(Tela.Elementos(Tela.Topo).OfType<ConteudoCentralOperacaoVeiculoGuia>());
            // The selector's current content follows the tapped tab.
            Assert.IsType<ConteudoCentralOperacaoVeiculoGuiaViewModel>(ambiente.Obter<SeletorVeiculoGuia>().ConteudoAtual);

            ambiente.Tocar("Configuração");
            // Returning to Configuração shows the same view object captured before the switch.
            Assert.Same(configuracao, Tela.Elementos(Tela.Topo).OfType<ConteudoCentralConfiguracaoVeiculoGuia>().Single());
        }

        [Fact]
        public void VoltarTerminaATelaDeAplicativos()
        {
            using var ambiente = new Ambiente();
            var execucao = ambiente.Abrir<TelaAplicativosViewModel>();

            ambiente.Tocar("Voltar");

            Assert.True(execucao.IsCompletedSuccessfully);
            // After "Voltar" the navigation task has completed, and the applications page is no
            // longer on the navigation stack.
            Assert.DoesNotContain(ambiente.Obter<TelaAplicativosApresentacao>(), Application.Current.MainPage.Navigation.NavigationStack);
        }

        [Fact]
        public void FinishWithErrorTiraATelaEEntregaOErroAQuemAbriu()
        {
            using var ambiente = new Ambiente();
            var execucao = ambiente.Abrir<InformacaoDoSistemaViewModel>();
            Assert.IsType<InformacaoDoSistema>(Tela.Topo);

            ambiente.Obter<InformacaoDoSistemaViewModel>().FinishWithError(new InvalidOperationException("falha"));
            ambiente.Contexto.Processar();

            // The exception passed to FinishWithError faults the task returned by Abrir. Wait
            // wraps it in an AggregateException, and the screen is removed from the top.
            Assert.Equal("falha", Assert.Throws<AggregateException>(() => execucao.Wait()).InnerException.Message);
            Assert.IsNotType<InformacaoDoSistema>(Tela.Topo);
        }
    }
}
