/*
 * Drives the Guia configuration content that opens after tapping "Guia" on the applications
 * screen. Each tile opens a context-menu popup whose items lead to screens, and the tile stays in
 * its pressed colour while the menu is open. Tiles show values from the GPS receiver and the
 * vehicle parameters, vehicle items cannot run, and the GPS alarm shows without a fix and hides
 * with one.
 */
using System.IO;
using System.Linq;
using Plataforma.XamarinForms;
using Rg.Plugins.Popup.Pages;
using Solribex.Maquina.Controladores.Guide.Core.Modelo;
using Solribex.Maquina.Controladores.Guide.Core.ViewModel.Principal;
using Solribex.Maquina.Controladores.Guide.Core.ViewModel.Principal.ModuloVeiculoGuia;
using Solribex.Maquina.Controladores.Guide.View.Configuracao;
using Solribex.Maquina.Controladores.Guide.View.Informacao;
using Solribex.Presentation.View.Layout.XamarinForms.Seletor;
using Xamarin.Forms;
using Xunit;

namespace Solribex.Maquina.Controladores.Guide.Testes
{
    public class ConfiguracaoVeiculoGuiaTests
    {
        /// <summary>
        /// The caller owns and disposes the returned host. It is left on the Guia selector, with
        /// its configuration content showing.
        /// </summary>
        private static Ambiente AbrirConfiguracao(params string[] nmea)
        {
            var ambiente = new Ambiente(nmea);
            ambiente.Abrir<TelaAplicativosViewModel>();
            ambiente.Tocar("Guia");
            return ambiente;
        }

        [Theory]
        [InlineData("Aplicativo", "Informação do Dispositivo", typeof(InformacaoDoSistema))]
        [InlineData("GPS", "Configuração do GPS", typeof(ConfiguracaoVeiculoGps))]
        [InlineData("GPS", "Informação", typeof(InformacaoDoGps))]
        public void ItemDoMenuDoTileAbreSuaTela(string tile, string item, System.Type tela)
        {
            using var ambiente = AbrirConfiguracao();

            ambiente.Tocar(tile);
            Assert.IsType<MenuContexto>(Tela.Topo);
            // The menu popup prints the tapped tile's name as its first label, which ties the
            // popup to that tile.
            Assert.StartsWith($"== MenuContexto\n  Label: {tile}\n", ambiente.TelaAtual);

            ambiente.Tocar(item);
            Assert.IsType(tela, Tela.Topo);
        }

        [Fact]
        public void TileFicaPressionadoEnquantoSeuMenuEstaAberto()
        {
            using var ambiente = AbrirConfiguracao();
            var tileAplicativo = Tela.Elementos(Tela.Topo).OfType<BotaoInterativoModulo>().First();

            ambiente.Tocar("Aplicativo");
            // While the menu is open the tile uses the pressed colour. A background click closes
            // the popup, and after processing the tile returns to its normal colour.
            Assert.Equal(Color.FromHex("#F6A500"), tileAplicativo.CorFundoBotao);

            ((PopupPage)Tela.Topo).SendBackgroundClick();
            ambiente.Contexto.Processar();
            Assert.Equal(Color.FromHex("#789720"), tileAplicativo.CorFundoBotao);
        }

        [Fact]
        public void TocarNoTileMostraSeusValoresAtuais()
        {
            using var ambiente = AbrirConfiguracao(Ambiente.EpocaComFix);
            var configuracao = ambiente.Obter<ConfiguracaoVeiculo>();
            // The file now holds a single GGA with 7 satellites. Reopening the receiver makes it
            // read this new content, and the line spacing of 4.5 is set directly on the model.
            File.WriteAllLines(ambiente.Arquivo("gps.nmea"), new[] { Ambiente.Sentenca("GPGGA,123520.00,2324.0000,S,04630.0000,W,4,07,0.8,748.0,M,-5.0,M,,") });
            configuracao.AbrirReceptorGps();
            configuracao.ModeloAplicacaoControladorVeiculo.Parametros.DistanciaEntreLinhas = 4.5;
            ambiente.Contexto.Processar();

            // Each tile is tapped and its menu closed by a background click. After both tiles, the
            // screen must show 7 satellites and "4.5 M".
            foreach (var tile in new[] { "GPS", "Veiculo" })
            {
                ambiente.Tocar(tile);
                ((PopupPage)Tela.Topo).SendBackgroundClick();
                ambiente.Contexto.Processar();
            }

            Assert.Contains("Label: 7\n", ambiente.TelaAtual);
            Assert.Contains("Label: 4.5 M\n", ambiente.TelaAtual);
        }

        [Fact]
        public void ItensDoVeiculoNaoPodemExecutar()
        {
            using var ambiente = AbrirConfiguracao();

            ambiente.Tocar("Veiculo");

            // The disabled item still appears, with "(desabilitado)" in its label, but Tela.Tocar
            // finds nothing tappable by its name. Both vehicle commands report that they cannot
            // execute.
            Assert.Contains("  Label: Configuracao Veiculo (desabilitado)\n", ambiente.TelaAtual);
            Assert.False(Tela.Tocar(Tela.Topo, "Configuracao Veiculo"));
            var conteudo = ambiente.Obter<ConteudoCentralConfiguracaoVeiculoGuiaViewModel>();
            Assert.False(conteudo.ComandoVeiculoConfiguracaoDoVeiculo.CanExecute(null));
            Assert.False(conteudo.ComandoVeiculoConfiguracaoBarraDeLuz.CanExecute(null));
        }

        [Fact]
        public void SemFixMostraOAlarmeGps()
        {
            using var ambiente = AbrirConfiguracao();

            // Without NMEA lines the port keeps the device path, so there is no fix and the alarm
            // label is visible.
            Assert.True(ambiente.Obter<ConteudoCentralConfiguracaoVeiculoGuiaViewModel>().VisualizarAlarmeGps);
            Assert.Contains("ProportionalLabel: Sem Sinal GPS", ambiente.TelaAtual);
        }

        [Fact]
        public void ComFixEscondeOAlarmeGpsEMostraOsValoresDoGps()
        {
            using var ambiente = AbrirConfiguracao(Ambiente.EpocaComFix);
            var conteudo = ambiente.Obter<ConteudoCentralConfiguracaoVeiculoGuiaViewModel>();

            Assert.False(conteudo.VisualizarAlarmeGps);
            Assert.DoesNotContain("Sem Sinal GPS", ambiente.TelaAtual);
            // 4.5 knots from RMC shows as 8.33 km/h, and the 10 satellites come from GGA.
            Assert.Contains("Label: 8.33 km/h\n", ambiente.TelaAtual);
            Assert.Contains("Label: 2 cm\n", ambiente.TelaAtual);
            Assert.Contains("Label: 10\n", ambiente.TelaAtual);

            var mudancas = 0;
            // Counts only notifications for VisualizarAlarmeGps. Losing the fix must raise exactly
            // one of them.
            conteudo.PropertyChanged += (s, e) => mudancas += e.PropertyName == nameof(conteudo.VisualizarAlarmeGps) ? 1 : 0;
            // A GGA with quality 0, 00 satellites and an empty position stands for losing the fix.
            File.WriteAllLines(ambiente.Arquivo("gps.nmea"), new[] { Ambiente.Sentenca("GPGGA,123520.00,,,,,0,00,99.9,,M,,M,,") });
            ambiente.Obter<ConfiguracaoVeiculo>().AbrirReceptorGps();
            ambiente.Contexto.Processar();
            Assert.True(conteudo.VisualizarAlarmeGps);
            Assert.Equal(1, mudancas);
            Assert.Contains("ProportionalLabel: Sem Sinal GPS", ambiente.TelaAtual);
        }
    }
}
