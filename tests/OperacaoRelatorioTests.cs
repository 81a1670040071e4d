/*
 * Tests for the Guia operation and report screens, driven by a fixed NMEA track. The track is
 * replayed through an Ambiente, and the checks then cover the pure geometry helpers, the
 * indicators and alarms the track produces, and the text of the rendered screens. Each test owns
 * its own disposable Ambiente, so no state carries over between tests.
 */
using System;
using System.Linq;
using Plataforma.XamarinForms;
using Solribex.Maquina.Controladores.Guide.Core.Modelo;
using Solribex.Maquina.Controladores.Guide.Core.ViewModel.Principal;
using Solribex.Maquina.Controladores.Guide.Core.ViewModel.Principal.ModuloVeiculoGuia;
using Solribex.Maquina.Dispositivos;
using Solribex.Presentation.View.Components.XamarinForms.Maquina.Components;
using Solribex.Maquina.Controladores.Guide.View.Principal.ModuloVeiculoGuia;
using Xunit;

namespace Solribex.Maquina.Controladores.Guide.Testes
{
    public class OperacaoRelatorioTests
    {
        /// <summary>
        /// Three fixes 0.0001° of latitude apart at 20 knots, two stopped at the same place (one
        /// with three satellites), then the signal lost.
        /// </summary>
        private static readonly string[] Percurso = new[]
        {
            "GPGGA,120000.00,2324.0000,S,04630.0000,W,4,10,0.9,750.0,M,-5.0,M,,", "GPRMC,120000.00,A,2324.0000,S,04630.0000,W,20.0,0.0,140121,,,A",
            "GPGGA,120001.00,2323.9940,S,04630.0000,W,4,10,0.9,750.0,M,-5.0,M,,", "GPRMC,120001.00,A,2323.9940,S,04630.0000,W,20.0,0.0,140121,,,A",
            "GPGGA,120002.00,2323.9880,S,04630.0000,W,4,03,0.9,750.0,M,-5.0,M,,", "GPRMC,120002.00,A,2323.9880,S,04630.0000,W,20.0,0.0,140121,,,A",
            "GPGGA,120003.00,2323.9820,S,04630.0000,W,4,10,0.9,750.0,M,-5.0,M,,", "GPRMC,120003.00,A,2323.9820,S,04630.0000,W,0.0,0.0,140121,,,A",
            "GPGGA,120004.00,2323.9820,S,04630.0000,W,4,10,0.9,750.0,M,-5.0,M,,", "GPRMC,120004.00,A,2323.9820,S,04630.0000,W,0.0,0.0,140121,,,A",
            "GPGGA,120005.00,,,,,0,00,99.9,,M,,M,,",
        }.Select(Ambiente.Sentenca).ToArray();

        [Fact]
        public void DistanciaEntreFixesEAreaEPerimetroDeUmQuadrado()
        {
            // One side of the square: 0.001° of arc times the Earth radius, converted from degrees
            // to radians.
            var lado = CalculosGuia.RaioTerraMetros * 0.001 * Math.PI / 180;
            var quadrado = new[] { new Posicao(0, 0), new Posicao(0, 0.001), new Posicao(0.001, 0.001), new Posicao(0.001, 0) };

            // The tolerances loosen as the values grow: 6 decimals for one side, 3 for the
            // perimeter and 0 for the area, which is in square metres.
            Assert.Equal(lado, CalculosGuia.DistanciaMetros(quadrado[0], quadrado[1]), 6);
            Assert.Equal(4 * lado, CalculosGuia.PerimetroMetros(quadrado), 3);
            Assert.Equal(lado * lado, CalculosGuia.AreaMetrosQuadrados(quadrado), 0);
            // Two points enclose nothing, so the area of a degenerate polygon must be exactly
            // zero.
            Assert.Equal(0, CalculosGuia.AreaMetrosQuadrados(quadrado.Take(2).ToList()));
        }

        [Fact]
        public void IndicadoresETemposVemDosFixes()
        {
            using var ambiente = new Ambiente(Percurso);
            var modelo = ambiente.Obter<ConfiguracaoVeiculo>().ModeloAplicacaoControladorVeiculoGuia;

            // One 0.0001° step in kilometres. Three steps are travelled and the applied distance
            // counts one fewer; both are rounded to three decimals, as the indicators store them.
            var passo = CalculosGuia.RaioTerraMetros * 0.0001 * Math.PI / 180 / 1000;
            Assert.Equal(Math.Round(3 * passo, 3), modelo.Indicadores.DistanciaPercorrida.Value);
            Assert.Equal(Math.Round(2 * passo, 3), modelo.Indicadores.DistanciaAplicada.Value);
            // The five GPRMC speeds are 20, 20, 20, 0 and 0 knots, which is 37.04 km/h each while
            // moving. Their mean is 37.04 × 3 / 5 = 22.224 km/h, and the maximum is 37.04.
            Assert.Equal(37.04f * 3 / 5, modelo.Indicadores.VelocidadeMedia.Value, 3);
            Assert.Equal(37.04f, modelo.Indicadores.VelocidadeMaxima.Value, 3);
            // Two entries, each of two seconds expressed in minutes; on screen they round to 0.03.
            Assert.Equal(new[] { 2 / 60.0, 2 / 60.0 }, modelo.TempoOperacionalVeiculo.Select(e => e.Valor));
            // The order matters: the three-satellite fix raises its alarm before the final empty
            // GPGGA raises the no-signal alarm.
            Assert.Equal(new[] { MonitorDispositivos.AlarmeBaixaDeSatelites, MonitorDispositivos.AlarmeSemSinal },
                ambiente.Obter<ConfiguracaoVeiculo>().MonitorDispositivos.ColecaoDeColecaoApontamentoAlarme.Select(a => a.Tipo));
        }

        [Fact]
        public void OperacaoMostraOsIndicadoresDoArquivoNmea()
        {
            using var ambiente = new Ambiente(Percurso);
            ambiente.Abrir<TelaAplicativosViewModel>();

            ambiente.Tocar("Guia", "Operação");

            var tela = ambiente.TelaAtual;
            // The distances are the same three-step and two-step values, shown to three decimals
            // (0.033 and 0.022 km).
            Assert.Contains("ProportionalLabel: Aplicada\n         ProportionalLabel: 0.022 km\n         ProportionalLabel: Percorrida\n         ProportionalLabel: 0.033 km\n", tela);
            Assert.Contains("Label: Em movimento (min): 0.03\n          Label: Parado (min): 0.03\n", tela);
            Assert.Contains("ProportionalLabel: Média\n         ProportionalLabel: 22 km\n", tela);
            Assert.Contains("ProportionalLabel: Máxima\n         ProportionalLabel: 37 km\n", tela);
            Assert.Contains("ProportionalLabel: Safra 2024\n        ProportionalLabel: Trabalho\n        ProportionalLabel: Talhão 1\n", tela);
            Assert.Contains("Área Total: 1.13\n", tela);
            // Split yields one more piece than there are matches, so this asserts the
            // average-speed label is rendered exactly twice.
            Assert.Equal(2, tela.Split("Label: 22.224 km/h").Length - 1);
        }

        [Fact]
        public void RelatorioAmpliaEReduzOMapaEAlternaOMenuVista()
        {
            using var ambiente = new Ambiente(Percurso);
            ambiente.Abrir<TelaAplicativosViewModel>();
            ambiente.Tocar("Guia", "Relatório");
            var mapa = Tela.Elementos(Tela.Topo).OfType<MapaShapeMaquinaUI>().Single();
            // Four telemetry points come from the four GPRMC fixes with a valid position.
            Assert.Contains("Mapa zoom 1: 0 linhas, 4 pontos, 4 telemetrias", ambiente.TelaAtual);

            // The map starts at zoom 1; two zoom-ins and one zoom-out leave it at 2.
            ambiente.Tocar("icone_zoom_in_novo", "icone_zoom_in_novo", "icone_zoom_out_novo");
            Assert.Equal(2, mapa.Zoom);
            Assert.Contains("Mapa zoom 2:", ambiente.TelaAtual);

            var relatorio = Tela.Elementos(Tela.Topo).OfType<ConteudoCentralRelatorioVeiculoGuia>().Single();
            var mudancas = 0;
            relatorio.Conteudo.PropertyChanged += (s, e) => mudancas++;
            // Opening the view menu flips both flags at once and raises exactly two
            // PropertyChanged events, one per flag.
            relatorio.BtnVistaGuide.Execute(null);
            Assert.Equal((false, true, 2), (relatorio.Conteudo.MenuVistaAbre, relatorio.Conteudo.MenuVistaFecha, mudancas));
            relatorio.BtnFecharMenuVista.Execute(null);
            Assert.Equal((true, false), (relatorio.Conteudo.MenuVistaAbre, relatorio.Conteudo.MenuVistaFecha));
        }

        [Fact]
        public void NavegacaoDoVeiculoNenhumAbreEFechaOsBotoesDeVista()
        {
            using var ambiente = new Ambiente();
            ambiente.Abrir<TelaAplicativosViewModel>();
            // Executing this command and then draining the context's queue switches the screen to
            // the vehicle selector before any tap.
            ambiente.Obter<View.Principal.TelaAplicativosApresentacao>().ModeloApresentacao.ComandoConfiguracao0.Execute(null);
            ambiente.Contexto.Processar();

            // The view buttons replace the "Vista" entry while open, and closing restores it, so
            // the two are never shown together.
            ambiente.Tocar("Navegação", "Vista");
            Assert.Contains("Label: Zoom +", ambiente.TelaAtual);
            Assert.DoesNotContain("Label: Vista", ambiente.TelaAtual);

            ambiente.Tocar("Fechar");
            Assert.Contains("Label: Vista", ambiente.TelaAtual);
            Assert.DoesNotContain("Label: Zoom +", ambiente.TelaAtual);
        }

        [Fact]
        public void ConteudosDoVeiculoNenhumAbremNoSeuSeletor()
        {
            using var ambiente = new Ambiente();
            ambiente.Abrir<TelaAplicativosViewModel>();
            ambiente.Obter<View.Principal.TelaAplicativosApresentacao>().ModeloApresentacao.ComandoConfiguracao0.Execute(null);
            ambiente.Contexto.Processar();
            Assert.Contains("Label: Veículo", ambiente.TelaAtual);

            ambiente.Tocar("Operação");
            Assert.Contains("ProportionalLabel: HDOP:", ambiente.TelaAtual);

            ambiente.Tocar("Relatório");
            Assert.Contains("Label: Relatorio", ambiente.TelaAtual);
        }
    }
}
