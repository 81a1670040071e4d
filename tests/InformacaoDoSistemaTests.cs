/*
 * Both ways of leaving the device information screen, the header's "Voltar" and the device back
 * button, end that screen and return to the Guia selector.
 */
using Plataforma.XamarinForms;
using Solribex.Maquina.Controladores.Guide.Core.ViewModel.Principal;
using Solribex.Maquina.Controladores.Guide.View.Principal.ModuloVeiculoGuia;
using Xunit;

namespace Solribex.Maquina.Controladores.Guide.Testes
{
    public class InformacaoDoSistemaTests
    {
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void VoltarDoCabecalhoOuDoAparelhoTerminaATela(bool voltarDoAparelho)
        {
            using var ambiente = new Ambiente();
            ambiente.Abrir<TelaAplicativosViewModel>();
            ambiente.Tocar("Guia", "Aplicativo", "Informação do Dispositivo");
            // The version value is printed as an indented label right after its caption.
            Assert.Contains("ProportionalLabel: Versao do Software\n     ProportionalLabel: 16.0.5", ambiente.TelaAtual);

            if (voltarDoAparelho)
            {
                // SendBackButtonPressed returns true when the page handles the back press itself.
                // Processing then lets it finish.
                Assert.True(Tela.Topo.SendBackButtonPressed());
                ambiente.Contexto.Processar();
            }
            else
            {
                ambiente.Tocar("Voltar");
            }

            Assert.IsType<SeletorVeiculoGuiaApresentacao>(Tela.Topo);
        }
    }
}
