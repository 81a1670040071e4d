/*
 * Builds the guide's main navigation. The apps screen leads to one of two vehicle selectors, and
 * each selector holds four contents in the order Configuração, Navegação, Operação, Relatório. The
 * guide selector's contents all work over the shared ConfiguracaoVeiculo. Its configuration
 * content adds commands for the GPS screens, the receiver's live values and a GPS alarm flag kept
 * in step with the receiver's status events. The Nenhum selector uses bare contents, except for
 * its Navegação content, which sees the same vehicle configuration.
 */
using System.Globalization;
using System.Windows.Input;
using Solribex.Maquina.Controladores.Guide.Core.Modelo;
using Solribex.Maquina.Controladores.Guide.Core.ViewModel.Configuracao;
using Solribex.Maquina.Controladores.Guide.Core.ViewModel.Informacao;
using Solribex.Maquina.Controladores.Guide.Core.ViewModel.Principal.ModuloVeiculoGuia;
using Solribex.Maquina.Controladores.Guide.Core.ViewModel.Principal.ModuloVeiculoNenhum;
using Solribex.Maquina.Dispositivos;
using Solribex.Presentation.View;
using Xamarin.Forms;

namespace Solribex.Maquina.Controladores.Guide.Core.ViewModel.Principal
{
    /// <summary>
    /// The apps screen: each tile opens its vehicle's selector.
    /// </summary>
    public class TelaAplicativosViewModel : ModeloApresentacaoTela
    {
        public TelaAplicativosViewModel(NavigationController navegacao)
        {
            // ComandoConfiguracao0 opens the Nenhum selector and ComandoConfiguracao1 opens the
            // guide selector.
            ComandoConfiguracao0 = new SynchronizedCommand(() => navegacao.NavigateAsync<SeletorVeiculoNenhum>());
            ComandoConfiguracao1 = new SynchronizedCommand(() => navegacao.NavigateAsync<SeletorVeiculoGuia>());
        }

        public SynchronizedCommand ComandoConfiguracao0 { get; }
        public SynchronizedCommand ComandoConfiguracao1 { get; }
    }
}

namespace Solribex.Maquina.Controladores.Guide.Core.ViewModel.Principal.ModuloVeiculoGuia
{
    public class SeletorVeiculoGuia : SeletorVeiculo
    {
        /// <summary>
        /// The parameter order sets the order of Conteudos, and the base makes the first one,
        /// Configuração, the current content.
        /// </summary>
        public SeletorVeiculoGuia(ConteudoCentralConfiguracaoVeiculoGuiaViewModel configuracao, ConteudoCentralNavegacaoVeiculoGuiaViewModel navegacao,
            ConteudoCentralOperacaoVeiculoGuiaViewModel operacao, ConteudoCentralRelatorioVeiculoGuiaViewModel relatorio)
            : base(configuracao, navegacao, operacao, relatorio)
        {
            // Taken from the configuration content's ConfiguracaoVeiculo, so the selector and its
            // contents see one monitor.
            MonitorDispositivos = configuracao.ConfiguracaoVeiculo.MonitorDispositivos;
        }

        public MonitorDispositivos MonitorDispositivos { get; }
    }

    /// <summary>
    /// The guide vehicle's configuration: its menus' commands, the GPS receiver's current values
    /// and the vehicle's parameters.
    /// </summary>
    public class ConteudoCentralConfiguracaoVeiculoGuiaViewModel : ConteudoCentralVeiculo
    {
        public ConteudoCentralConfiguracaoVeiculoGuiaViewModel(NavigationController navegacao, ConfiguracaoVeiculo configuracaoVeiculo)
            : base("Configuração", configuracaoVeiculo)
        {
            ComandoInformacaoDoDispositivo = new SynchronizedCommand(() => navegacao.NavigateAsync<InformacaoDoSistemaViewModel>());
            ComandoConfiguracaoDoGps = new SynchronizedCommand(() => navegacao.NavigateAsync<ConfiguracaoVeiculoGpsViewModel>());
            ComandoInformacaoGps = new SynchronizedCommand(() => navegacao.NavigateAsync<InformacaoDoGpsViewModel>());
            // The flag holds the negation of PossuiFix, so a status whose PossuiFix equals the
            // flag marks a change. For example, flag true (no fix) and a status with a fix: the
            // flag becomes false and a notification is raised. Further statuses with a fix find
            // the values different and raise nothing.
            configuracaoVeiculo.MonitorDispositivos.ReceptorGps.StatusAlterado += (s, status) =>
            {
                if (status.PossuiFix == visualizarAlarmeGps)
                {
                    visualizarAlarmeGps = !status.PossuiFix;
                    OnPropertyChanged(nameof(VisualizarAlarmeGps));
                }
            };
            // Starts from the receiver's current status; from then on, only changes reported by
            // the handler above move it.
            visualizarAlarmeGps = !Status.PossuiFix;
        }

        private bool visualizarAlarmeGps;

        public ICommand ComandoInformacaoDoDispositivo { get; }
        public ICommand ComandoConfiguracaoDoGps { get; }
        public ICommand ComandoInformacaoGps { get; }

        /// <summary>
        /// The vehicle's own screens are not part of this module: their items can't run.
        /// </summary>
        public ICommand ComandoVeiculoConfiguracaoDoVeiculo { get; } = new Command(() => { }, () => false);
        public ICommand ComandoVeiculoConfiguracaoImplemento { get; } = new Command(() => { }, () => false);
        public ICommand ComandoVeiculoConfiguracaoDaSecao { get; } = new Command(() => { }, () => false);
        public ICommand ComandoVeiculoConfiguracaoBarraDeLuz { get; } = new Command(() => { }, () => false);

        /// <summary>True while the GPS receiver has no valid fix.</summary>
        public bool VisualizarAlarmeGps => visualizarAlarmeGps;

        public string VelocidadeGps => Status.Velocidade.ToString();
        /// <summary>
        /// Precision in centimetres with no decimals, in invariant culture; for example, 12.6 shows
        /// as "13".
        /// </summary>
        public string PrecisaoGps => Status.PrecisaoCm.ToString("0", CultureInfo.InvariantCulture);
        public int QuantidadeSatelitesGps => Status.NumSatelites;

        /// <summary>
        /// Each read goes through ConfiguracaoVeiculo.StatusGps to the monitor receiver's current
        /// Status.
        /// </summary>
        private StatusSensorPosicao Status => ConfiguracaoVeiculo.StatusGps;
    }

    /// <summary>
    /// Holds only its name over the shared vehicle configuration, as do the Operação and Relatório
    /// contents below.
    /// </summary>
    public class ConteudoCentralNavegacaoVeiculoGuiaViewModel : ConteudoCentralVeiculo
    {
        public ConteudoCentralNavegacaoVeiculoGuiaViewModel(ConfiguracaoVeiculo configuracaoVeiculo)
            : base("Navegação", configuracaoVeiculo)
        {
        }
    }

    public class ConteudoCentralOperacaoVeiculoGuiaViewModel : ConteudoCentralVeiculo
    {
        public ConteudoCentralOperacaoVeiculoGuiaViewModel(ConfiguracaoVeiculo configuracaoVeiculo)
            : base("Operação", configuracaoVeiculo)
        {
        }
    }

    public class ConteudoCentralRelatorioVeiculoGuiaViewModel : ConteudoCentralVeiculo
    {
        public ConteudoCentralRelatorioVeiculoGuiaViewModel(ConfiguracaoVeiculo configuracaoVeiculo)
            : base("Relatório", configuracaoVeiculo)
        {
        }
    }
}

namespace Solribex.Maquina.Controladores.Guide.Core.ViewModel.Principal.ModuloVeiculoNenhum
{
    public class SeletorVeiculoNenhum : SeletorVeiculo
    {
        public SeletorVeiculoNenhum(ConteudoCentralConfiguracaoVeiculoNenhumViewModel configuracao, ConteudoCentralNavegacaoVeiculoNenhumViewModel navegacao,
            ConteudoCentralOperacaoVeiculoNenhumViewModel operacao, ConteudoCentralRelatorioVeiculoNenhumViewModel relatorio)
            : base(configuracao, navegacao, operacao, relatorio)
        {
        }
    }

    /// <summary>
    /// A bare content with only its name and no vehicle configuration, as are the Operação and
    /// Relatório contents of this selector.
    /// </summary>
    public class ConteudoCentralConfiguracaoVeiculoNenhumViewModel : ConteudoCentral
    {
        public ConteudoCentralConfiguracaoVeiculoNenhumViewModel()
            : base("Configuração")
        {
        }
    }

    /// <summary>
    /// Unlike its siblings, this content takes the vehicle configuration, so it relays the guide
    /// model's operating-time chart.
    /// </summary>
    public class ConteudoCentralNavegacaoVeiculoNenhumViewModel : ConteudoCentralVeiculo
    {
        public ConteudoCentralNavegacaoVeiculoNenhumViewModel(ConfiguracaoVeiculo configuracaoVeiculo)
            : base("Navegação", configuracaoVeiculo)
        {
        }
    }

    public class ConteudoCentralOperacaoVeiculoNenhumViewModel : ConteudoCentral
    {
        public ConteudoCentralOperacaoVeiculoNenhumViewModel()
            : base("Operação")
        {
        }
    }

    public class ConteudoCentralRelatorioVeiculoNenhumViewModel : ConteudoCentral
    {
        public ConteudoCentralRelatorioVeiculoNenhumViewModel()
            : base("Relatório")
        {
        }
    }
}
