/*
 * Holds the secondary screens and popups. The GPS settings screen loads the saved settings and the
 * detected serial ports each time it runs; on confirm it writes them back and reopens the
 * receiver. The GPS information screen reads a speed through the guide selector's device monitor.
 * The line-list popups share the guide model: selecting passes the line to the model and closes
 * the popup, while deleting removes the line from the model's list and the data file.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Maquina.Controladores.Guide.Core.Modelo;
using Solribex.Maquina.Controladores.Guide.Core.ViewModel.Principal.ModuloVeiculoGuia;
using Solribex.Presentation.View;
using Solribex.Presentation.View.UseCase;

namespace Solribex.Maquina.Controladores.Guide.Core.ViewModel.Configuracao
{
    /// <summary>
    /// The GPS settings: confirm saves them to the settings file and reopens the receiver on them;
    /// back leaves them as they were.
    /// </summary>
    public class ConfiguracaoVeiculoGpsViewModel : ModeloApresentacaoTela
    {
        private readonly ArmazenamentoGuia armazenamento;
        private string parametroNomeDaPortaSerial;
        private int baundrateSelecionado;
        private string tipoAntenaSelecionado;

        public ConfiguracaoVeiculoGpsViewModel(ArmazenamentoGuia armazenamento, ConfiguracaoVeiculo configuracaoVeiculo)
        {
            this.armazenamento = armazenamento;
            // Rereads the file so the vehicle parameters saved in it are kept, replaces only the
            // Gps section, and writes it back. The receiver is reopened only after the write,
            // because AbrirReceptorGps reads its settings from the file. Only then does the screen
            // finish.
            BtnConfirmar = new SynchronizedCommand(() =>
            {
                var arquivo = armazenamento.Ler<ArquivoConfiguracao>(ArmazenamentoGuia.ArquivoConfiguracao);
                arquivo.Gps = new ConfiguracaoGps { PortaSerial = ParametroNomeDaPortaSerial, Baudrate = BaundrateSelecionado, TipoAntena = TipoAntenaSelecionado };
                armazenamento.Gravar(ArmazenamentoGuia.ArquivoConfiguracao, arquivo);
                configuracaoVeiculo.AbrirReceptorGps();
                return Finish(Void.Value);
            });
        }

        public SynchronizedCommand BtnConfirmar { get; }
        public ObservableCollection<string> PortasSeriaisDetectadas { get; } = new ObservableCollection<string>();
        /// <summary>
        /// Baud rates offered for BaundrateSelecionado.
        /// </summary>
        public IReadOnlyList<int> ListaBaudratePadrao { get; } = new[] { 4800, 9600, 19200, 38400, 57600, 115200 };
        /// <summary>
        /// Antenna types offered for TipoAntenaSelecionado, which is saved as TipoAntena.
        /// </summary>
        public IReadOnlyList<string> ListaTipoSimulacao { get; } = new[] { "GPS", "DGPS", "RTK" };
        public string ParametroNomeDaPortaSerial { get => parametroNomeDaPortaSerial; set => SetProperty(ref parametroNomeDaPortaSerial, value); }
        public int BaundrateSelecionado { get => baundrateSelecionado; set => SetProperty(ref baundrateSelecionado, value); }
        public string TipoAntenaSelecionado { get => tipoAntenaSelecionado; set => SetProperty(ref tipoAntenaSelecionado, value); }

        public override Task<Void> RunAsync(Void input, PresentationExecutionContext context, CancellationToken cancellationToken = default)
        {
            // Loading before the base runs means each showing starts from the saved file, so edits
            // made without confirming are dropped.
            Carregar();
            return base.RunAsync(input, context, cancellationToken);
        }

        /// <summary>
        /// The saved settings, and the ports detected now with the saved one.
        /// </summary>
        private void Carregar()
        {
            var gps = armazenamento.Ler<ArquivoConfiguracao>(ArmazenamentoGuia.ArquivoConfiguracao).Gps;
            PortasSeriaisDetectadas.Clear();
            // Detected ports plus the saved one, with null or empty names and duplicates removed.
            // For example, detected COM1 and COM3 with COM3 saved gives COM1, COM3. A saved port
            // not present now is still listed, so the picker can show it.
            foreach (var porta in SerialPort.GetPortNames().Append(gps.PortaSerial).Where(p => !string.IsNullOrEmpty(p)).Distinct())
            {
                PortasSeriaisDetectadas.Add(porta);
            }
            // Set after the list is filled, so the selected port is already among the choices.
            ParametroNomeDaPortaSerial = gps.PortaSerial;
            BaundrateSelecionado = gps.Baudrate;
            TipoAntenaSelecionado = gps.TipoAntena;
        }
    }
}

namespace Solribex.Maquina.Controladores.Guide.Core.ViewModel.Informacao
{
    /// <summary>
    /// No members of its own: it offers only the back handling of ModeloApresentacaoTela.
    /// </summary>
    public class InformacaoDoSistemaViewModel : ModeloApresentacaoTela
    {
    }

    /// <summary>
    /// The GPS information: the selected device's status, read again each time the screen appears.
    /// </summary>
    public class InformacaoDoGpsViewModel : ModeloApresentacaoTela
    {
        public InformacaoDoGpsViewModel(SeletorVeiculoGuia seletorVeiculoGuia)
        {
            SeletorVeiculoGuia = seletorVeiculoGuia;
        }

        public SeletorVeiculoGuia SeletorVeiculoGuia { get; }

        /// <summary>
        /// Walks the selector's monitor to the working device marked as selected and takes its
        /// position status; this is a different path from ConfiguracaoVeiculo.StatusGps.
        /// </summary>
        public string VelocidadeVisivel => SeletorVeiculoGuia.MonitorDispositivos.MonitorDispositivosTrabalhando.Selecionado.Status.StatusSensorPosicao.Velocidade.ToString();

        /// <summary>
        /// VelocidadeVisivel is computed on each get, and raising these two names is what makes a
        /// bound view fetch it again.
        /// </summary>
        public void PopulateTargetData()
        {
            OnPropertyChanged(nameof(SeletorVeiculoGuia));
            OnPropertyChanged(nameof(VelocidadeVisivel));
        }
    }
}

namespace Solribex.Maquina.Controladores.Guide.Core.ViewModel.PopUp.AlarmesPopUp
{
    public class AlarmeGpsPopUpViewModel : PresentationModelBase<Void, Void>
    {
        public AlarmeGpsPopUpViewModel()
        {
            // Closing finishes the popup with no result.
            ComandoFecharPopUpGps = new SynchronizedCommand(() => Finish(Void.Value));
        }

        public SynchronizedCommand ComandoFecharPopUpGps { get; }
    }
}

namespace Solribex.Maquina.Controladores.Guide.Core.ViewModel.PopUp.AvisosPopUp
{
    /// <summary>
    /// These warning popups have no members; their behaviour is only the base's.
    /// </summary>
    public class AtencaoApagarContornoPopUpViewModel : PresentationModelBase<Void, Void>
    {
    }

    public class AtencaoApagarRecortePopUpViewModel : PresentationModelBase<Void, Void>
    {
    }

    public class AtencaoCriarBordaduraPopUpViewModel : PresentationModelBase<Void, Void>
    {
    }

    public class AtencaoCriarContornoPopUpViewModel : PresentationModelBase<Void, Void>
    {
    }

    public class AtencaoCriarNovoAbPopUpViewModel : PresentationModelBase<Void, Void>
    {
    }

    public class AtencaoCriarRecortePopUpViewModel : PresentationModelBase<Void, Void>
    {
    }

    public class AtencaoRedefinirBordaduraPopUpViewModel : PresentationModelBase<Void, Void>
    {
    }

    public class AvisoInverterLeituraDoSensorPopUpViewModel : PresentationModelBase<Void, Void>
    {
    }
}

namespace Solribex.Maquina.Controladores.Guide.Core.ViewModel.PopUp.ListaDeLinhasPopUp
{
    /// <summary>
    /// A list of the guide's lines of one kind: a tap on a line selects it, its trash deletes it,
    /// and a tap around the list closes it.
    /// </summary>
    public abstract class PaginaListaDeLinhasPopUpViewModel : PresentationModelBase<Void, Void>
    {
        private readonly ModeloAplicacaoControladorVeiculoGuia modelo;
        private readonly TipoLinha tipo;

        protected PaginaListaDeLinhasPopUpViewModel(ConfiguracaoVeiculo configuracaoVeiculo, TipoLinha tipo)
        {
            // The shared model, whose collection for this kind is the same one bound in every
            // popup of that kind.
            modelo = configuracaoVeiculo.ModeloAplicacaoControladorVeiculoGuia;
            this.tipo = tipo;
        }

        /// <summary>
        /// The model's live collection, not a copy, so a deletion shows in the list at once.
        /// </summary>
        protected ObservableCollection<string> Linhas => modelo.Linhas[tipo];

        protected void Selecionar(string linha)
        {
            // The model records the selection and refreshes the map's lines before the popup
            // closes.
            modelo.SelecionarLinha(tipo, linha);
            Finish(Void.Value);
        }

        protected void Apagar(string linha)
        {
            // Deleting leaves the popup open, and removal from the shared collection updates the
            // bound list.
            modelo.ApagarLinha(tipo, linha);
        }

        public void FecharPopUpGerenciarAB(string referencia)
        {
            // Closes with no selection and no deletion; the argument is not read.
            Finish(Void.Value);
        }
    }

    public class PaginaListaDeLinhasABPopUpViewModel : PaginaListaDeLinhasPopUpViewModel
    {
        public PaginaListaDeLinhasABPopUpViewModel(ConfiguracaoVeiculo configuracaoVeiculo)
            : base(configuracaoVeiculo, TipoLinha.AB)
        {
        }

        /// <summary>
        /// Each subclass exposes the list under its own binding name.
        /// </summary>
        public ObservableCollection<string> TipoDeLinhasAB => Linhas;

        public void LinhaSelecionadaABPopUp(string linha) => Selecionar(linha);

        /// <summary>
        /// Deletes from the AB list, because this subclass's kind is AB.
        /// </summary>
        public void ApagarLinhaCurvaSelecionadaGerenciarAb(string linha) => Apagar(linha);
    }

    public class PaginaListaDeLinhasCurvaPopUpViewModel : PaginaListaDeLinhasPopUpViewModel
    {
        public PaginaListaDeLinhasCurvaPopUpViewModel(ConfiguracaoVeiculo configuracaoVeiculo)
            : base(configuracaoVeiculo, TipoLinha.Curva)
        {
        }

        public ObservableCollection<string> TipoDeLinhaCurva => Linhas;

        public void LinhaSelecionadaCurvaPopUp(string linha) => Selecionar(linha);

        /// <summary>
        /// Deletes from the Curva list, because this subclass's kind is Curva.
        /// </summary>
        public void ApagarLinhaCurvaSelecionadaGerenciarAb(string linha) => Apagar(linha);
    }

    public class PaginaListaDeLinhasRetaPopUpViewModel : PaginaListaDeLinhasPopUpViewModel
    {
        public PaginaListaDeLinhasRetaPopUpViewModel(ConfiguracaoVeiculo configuracaoVeiculo)
            : base(configuracaoVeiculo, TipoLinha.Reta)
        {
        }

        public ObservableCollection<string> TipoDeLinhaReta => Linhas;

        public void LinhaSelecionadaPopUp(string linha) => Selecionar(linha);

        /// <summary>
        /// Deletes from the Reta list, because this subclass's kind is Reta.
        /// </summary>
        public void ApagarLinhaRetaSelecionadaGerenciarAb(string linha) => Apagar(linha);
    }
}
