/*
 * Checks that resolving the applications presentation from the container and opening its view
 * model puts that same page on top, with the Guia tile shown.
 */
using Plataforma.XamarinForms;
using Solribex.Maquina.Controladores.Guide.Core.ViewModel.Principal;
using Solribex.Maquina.Controladores.Guide.View.Principal;
using Xunit;

namespace Solribex.Maquina.Controladores.Guide.Testes
{
    public class TelaAplicativosTests
    {
        [Fact]
        public void ContainerAbreTelaDeAplicativosComOTileGuia()
        {
            using var ambiente = new Ambiente();
            var tela = ambiente.Obter<TelaAplicativosApresentacao>();

            ambiente.Abrir<TelaAplicativosViewModel>();

            // Assert.Same shows the container hands back one shared instance, not a new page.
            Assert.Same(tela, Tela.Topo);
            Assert.Contains("Escolha um controlador para iniciar:", ambiente.TelaAtual);
            Assert.Contains("ProportionalLabel: Guia\n", ambiente.TelaAtual);
        }
    }
}
