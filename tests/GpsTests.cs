/*
 * Checks GPS data read from the NMEA file used as the serial port. The information screen must
 * show each field parsed from the fix epoch, and a sentence with a wrong checksum must be ignored.
 * Confirm on the GPS configuration screen writes the choices to the configuration file, Cancel
 * leaves the file untouched, and Fechar ends the GPS alarm popup.
 */
using System.IO;
using System.Linq;
using Plataforma.XamarinForms;
using Rg.Plugins.Popup.Services;
using Solribex.Maquina.Controladores.Guide.Core.Modelo;
using Solribex.Maquina.Controladores.Guide.Core.ViewModel.Configuracao;
using Solribex.Maquina.Controladores.Guide.Core.ViewModel.Informacao;
using Solribex.Maquina.Controladores.Guide.Core.ViewModel.PopUp.AlarmesPopUp;
using Solribex.Maquina.Controladores.Guide.View.Configuracao;
using Solribex.Maquina.Controladores.Guide.View.PopUp.AlarmesPopUp;
using Xunit;

namespace Solribex.Maquina.Controladores.Guide.Testes
{
    public class GpsTests
    {
        [Fact]
        public void InformacaoDoGpsMostraOsValoresDoArquivoNmea()
        {
            using var ambiente = new Ambiente(Ambiente.EpocaComFix);

            ambiente.Abrir<InformacaoDoGpsViewModel>();

            var linhas = ambiente.TelaAtual.Split('\n').Select(l => l.Trim()).ToList();
            // Each value is printed on the line after its caption, so Valor returns the line that
            // follows the caption's label line.
            string Valor(string rotulo) => linhas[linhas.IndexOf("ProportionalLabel: " + rotulo) + 1];
            // RMC date 090121 shows as 09/01/2021 and time 123519.00 as 12:35:19. GGA gives
            // altitude, satellites and quality, RMC gives speed and heading, and GSA gives PDOP.
            Assert.Equal("ProportionalLabel: 09/01/2021", Valor("Data:"));
            Assert.Equal("ProportionalLabel: 12:35:19", Valor("Hora:"));
            Assert.Equal("ProportionalLabel: -23.4", Valor("Latitude:"));
            Assert.Equal("ProportionalLabel: -46.5", Valor("Longitude:"));
            Assert.Equal("ProportionalLabel: 748", Valor("Altitude:"));
            Assert.Equal("ProportionalLabel: 8.33 km/h", Valor("Velocidade:"));
            Assert.Equal("ProportionalLabel: 178", Valor("Heading:"));
            Assert.Equal("ProportionalLabel: 10", Valor("Satelites:"));
            Assert.Equal("ProportionalLabel: 1.6", Valor("PDOP:"));
            Assert.Equal("ProportionalLabel: 4", Valor("Qualidade:"));
        }

        [Fact]
        public void SentencaComChecksumErradoEIgnorada()
        {
            // The checksum is computed before the altitude is edited, so the sentence no longer
            // matches it. The status keeps the earlier epoch: 748 m at 12:35:19, not 900 m at
            // 12:35:20.
            var adulterada = Ambiente.Sentenca("GPGGA,123520.00,2324.0000,S,04630.0000,W,4,10,0.8,748.0,M,-5.0,M,,").Replace("748.0", "900.0");
            using var ambiente = new Ambiente(Ambiente.EpocaComFix.Append(adulterada).ToArray());

            var status = ambiente.Obter<ConfiguracaoVeiculo>().StatusGps;

            Assert.Equal(748, status.Altitude);
            Assert.Equal(new System.DateTime(2021, 1, 9, 12, 35, 19), status.DataHora);
        }

        [Fact]
        public void ConfirmarGravaAsEscolhasNoArquivoDeConfiguracao()
        {
            using var ambiente = new Ambiente(Ambiente.EpocaComFix);
            var execucao = ambiente.Abrir<ConfiguracaoVeiculoGpsViewModel>();

            ambiente.Tocar("GPS", "RTK", "9600", "115200", "Confirmar");

            Assert.True(execucao.IsCompletedSuccessfully);
            // The file is read back through a new storage object, which finds the same folder
            // through the environment variable. The port stays gps.nmea while baud rate and
            // antenna take the tapped values, and the receiver still has a fix afterwards.
            var gps = new ArmazenamentoGuia().Ler<ArquivoConfiguracao>(ArmazenamentoGuia.ArquivoConfiguracao).Gps;
            Assert.Equal(("gps.nmea", 115200, "RTK"), (gps.PortaSerial, gps.Baudrate, gps.TipoAntena));
            Assert.True(ambiente.Obter<ConfiguracaoVeiculo>().StatusGps.PossuiFix);
        }

        [Fact]
        public void CancelarNaoGravaAsEscolhas()
        {
            using var ambiente = new Ambiente();
            // The file text is saved before the screen opens, so Cancel can be checked byte for
            // byte.
            var antes = File.ReadAllText(ambiente.Arquivo(ArmazenamentoGuia.ArquivoConfiguracao));
            var execucao = ambiente.Abrir<ConfiguracaoVeiculoGpsViewModel>();

            ambiente.Tocar("GPS", "DGPS", "Cancelar");

            Assert.True(execucao.IsCompletedSuccessfully);
            Assert.Equal(antes, File.ReadAllText(ambiente.Arquivo(ArmazenamentoGuia.ArquivoConfiguracao)));
            ambiente.Abrir<ConfiguracaoVeiculoGpsViewModel>();
            // Reopening the screen shows the antenna as "GPS" again, not the cancelled "DGPS".
            Assert.Equal("GPS", ambiente.Obter<ConfiguracaoVeiculoGpsViewModel>().TipoAntenaSelecionado);
        }

        [Fact]
        public void FecharTerminaOAlarmeGps()
        {
            using var ambiente = new Ambiente();
            // With no NMEA lines there is no fix. Tapping Fechar must complete the navigation task
            // and leave no popups on the stack.
            var execucao = ambiente.Abrir<AlarmeGpsPopUpViewModel>();
            Assert.IsType<AlarmeGpsPopUp>(Tela.Topo);
            Assert.Contains("Sem Sinal GPS.", ambiente.TelaAtual);

            ambiente.Tocar("Fechar");

            Assert.True(execucao.IsCompletedSuccessfully);
            Assert.Empty(PopupNavigation.Instance.PopupStack);
        }
    }
}
