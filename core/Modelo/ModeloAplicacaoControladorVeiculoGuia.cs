/*
 * Keeps the guide controller's running state: the line lists and work contour loaded from
 * guia.json, the vehicle parameters from configuracao.json, and totals built up from the GPS
 * receiver's status events. Each accepted sample updates the totals, and Calcular then rebuilds
 * the Indicadores record and the moving/stopped chart and raises PropertyChanged for both.
 * Selecting a line refills the map's line collection, and deleting one writes all three lists back
 * to guia.json. ConfiguracaoVeiculo bundles this model with the device monitor and opens the GPS
 * receiver on the saved settings.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Solribex.Maquina.Dispositivos;
using Solribex.Mathematics.Model.Dimensions.Length;
using Solribex.Mathematics.Model.Dimensions.Speed;
using Solribex.Presentation.View.Components.XamarinForms;
using Solribex.Presentation.View.Components.XamarinForms.Maquina.Components;

namespace Solribex.Maquina.Controladores.Guide.Core.Modelo
{
    /// <summary>
    /// Keys Linhas and LinhasSelecionadas; each kind matches one list in guia.json.
    /// </summary>
    public enum TipoLinha
    {
        AB,
        Curva,
        Reta
    }

    /// <summary>
    /// The guide's indicators, computed from the GPS fixes and the selected work.
    /// </summary>
    public record Indicadores(Kilometre DistanciaPercorrida, Kilometre DistanciaAplicada, KilometrePerHour VelocidadeMedia,
        KilometrePerHour VelocidadeMaxima, double AreaContorno, double PerimetroContorno);

    /// <summary>
    /// The guide controller's model: its parameters, the selected work and lines from the data
    /// folder, and the indicators of the drive. Each RMC sentence with a fix, later than the last
    /// one, is one sample: its distance from the previous sample, its speed and the time since the
    /// previous sample.
    /// </summary>
    public class ModeloAplicacaoControladorVeiculoGuia : INotifyPropertyChanged
    {
        /// <summary>Below this speed the vehicle counts as stopped.</summary>
        public const double VelocidadeMinimaTrabalhoKmh = 1;

        private readonly ArmazenamentoGuia armazenamento;
        private readonly ArquivoGuia dados;
        /// <summary>
        /// Last accepted sample. It is null until the first one arrives, and that first sample adds
        /// only its speed, since there is no earlier position or time to compare.
        /// </summary>
        private StatusSensorPosicao ultimaAmostra;
        /// <summary>
        /// Totals in metres: percorrida counts every segment, aplicada counts only segments ending
        /// at working speed.
        /// </summary>
        private double percorridaMetros;
        private double aplicadaMetros;
        /// <summary>
        /// Sum and count of sample speeds in km/h, used for the mean speed.
        /// </summary>
        private double somaVelocidades;
        private int amostras;
        private double velocidadeMaxima;
        private TimeSpan tempoEmMovimento;
        private TimeSpan tempoParado;

        public ModeloAplicacaoControladorVeiculoGuia(ArmazenamentoGuia armazenamento, ReceptorGps receptorGps)
        {
            this.armazenamento = armazenamento;
            // When guia.json is missing, Ler returns an empty ArquivoGuia, so the lists and the
            // contour start empty.
            dados = armazenamento.Ler<ArquivoGuia>(ArmazenamentoGuia.ArquivoGuia);
            Parametros = armazenamento.Ler<ArquivoConfiguracao>(ArmazenamentoGuia.ArquivoConfiguracao).Veiculo;
            // Each list is copied into an ObservableCollection that the popups bind to; dados
            // keeps its own lists until ApagarLinha copies the collections back.
            Linhas = new Dictionary<TipoLinha, ObservableCollection<string>>
            {
                [TipoLinha.AB] = new ObservableCollection<string>(dados.LinhasAB),
                [TipoLinha.Curva] = new ObservableCollection<string>(dados.LinhasCurva),
                [TipoLinha.Reta] = new ObservableCollection<string>(dados.LinhasReta),
            };
            // Each stored [latitude, longitude] pair becomes one map point, and the area and
            // perimeter are computed from this collection.
            foreach (var ponto in dados.Trabalho.Contorno)
            {
                ColecaoDeInformacaoShapePontoMutable.Add(new Posicao(ponto[0], ponto[1]));
            }
            // Every status event from this receiver passes through Amostrar's filter for as long
            // as the model lives.
            receptorGps.StatusAlterado += (s, status) => Amostrar(status);
            // Gives Indicadores and the chart values before any fix arrives: zero distances and
            // speeds, plus the area and perimeter of any loaded contour.
            Calcular();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public ParametrosVeiculo Parametros { get; }
        public Trabalho TrabalhoSelecionado => dados.Trabalho;
        public Indicadores Indicadores { get; private set; }
        public IReadOnlyDictionary<TipoLinha, ObservableCollection<string>> Linhas { get; }
        public Dictionary<TipoLinha, string> LinhasSelecionadas { get; } = new Dictionary<TipoLinha, string>();

        /// <summary>The selected lines, for the map.</summary>
        public ObservableCollection<string> ColecaoDeInformacaoShapeLinhaMutable { get; } = new ObservableCollection<string>();

        /// <summary>The points of the selected work's contour, for the map.</summary>
        public ObservableCollection<Posicao> ColecaoDeInformacaoShapePontoMutable { get; } = new ObservableCollection<Posicao>();
        public NavigationMode NavigationMode { get; } = NavigationMode.SeguirVeiculo;
        public PerspectiveMode PerspectiveMode { get; } = PerspectiveMode.DoisD;

        /// <summary>Time moving and time stopped, in minutes.</summary>
        public IReadOnlyList<StackedChartElement> TempoOperacionalVeiculo { get; private set; }

        public void SelecionarLinha(TipoLinha tipo, string nome)
        {
            // The indexer replaces any earlier selection of the same kind, so at most one line per
            // kind is selected.
            LinhasSelecionadas[tipo] = nome;
            // The map collection is rebuilt from every kind's selection; for example, one AB line
            // and one Reta line selected give two entries.
            ColecaoDeInformacaoShapeLinhaMutable.Clear();
            foreach (var linha in LinhasSelecionadas.Values)
            {
                ColecaoDeInformacaoShapeLinhaMutable.Add(linha);
            }
        }

        /// <summary>
        /// Removes the line from its list and from the data file; a name not in the list changes
        /// nothing.
        /// </summary>
        public void ApagarLinha(TipoLinha tipo, string nome)
        {
            if (!Linhas[tipo].Remove(nome))
            {
                return;
            }
            // All three lists are copied back, not only the changed one, so the file written
            // matches the collections exactly.
            dados.LinhasAB = Linhas[TipoLinha.AB].ToList();
            dados.LinhasCurva = Linhas[TipoLinha.Curva].ToList();
            dados.LinhasReta = Linhas[TipoLinha.Reta].ToList();
            armazenamento.Gravar(ArmazenamentoGuia.ArquivoGuia, dados);
        }

        private void Amostrar(StatusSensorPosicao status)
        {
            // Only RMC sentences with a fix and a position count, and only when later than the
            // last sample. On the first sample ultimaAmostra is null, and the lifted comparison
            // with null is false, so that sample passes.
            if (status.Sentenca != "RMC" || !status.PossuiFix || status.Posicao == null || status.DataHora <= ultimaAmostra?.DataHora)
            {
                return;
            }
            var velocidade = status.Velocidade.Value;
            if (ultimaAmostra != null)
            {
                // Example: two samples 50 m and 10 s apart. At 5 km/h, both distances grow by 50 m
                // and moving time by 10 s; at 0.5 km/h, only the travelled distance grows and
                // stopped time takes the 10 s.
                var distancia = CalculosGuia.DistanciaMetros(ultimaAmostra.Posicao, status.Posicao);
                var intervalo = status.DataHora - ultimaAmostra.DataHora;
                percorridaMetros += distancia;
                // The new sample's speed classifies the whole interval since the previous sample.
                if (velocidade >= VelocidadeMinimaTrabalhoKmh)
                {
                    aplicadaMetros += distancia;
                    tempoEmMovimento += intervalo;
                }
                else
                {
                    tempoParado += intervalo;
                }
            }
            // Speed statistics include every accepted sample, the first one too; for example,
            // speeds of 4, 6 and 8 km/h give a mean of 6.
            somaVelocidades += velocidade;
            amostras++;
            velocidadeMaxima = Math.Max(velocidadeMaxima, velocidade);
            ultimaAmostra = status;
            Calcular();
        }

        private void Calcular()
        {
            // A snapshot of the contour, so the area and perimeter are computed from the same
            // list.
            var contorno = ColecaoDeInformacaoShapePontoMutable.ToList();
            // Distances become kilometres with three decimals (12345.6 m gives 12.346). Area
            // becomes hectares with two decimals (25000 m² gives 2.5). Perimeter stays in metres
            // with one decimal.
            Indicadores = new Indicadores(
                new Kilometre(Math.Round(percorridaMetros / 1000, 3)),
                new Kilometre(Math.Round(aplicadaMetros / 1000, 3)),
                new KilometrePerHour((float)(amostras == 0 ? 0 : somaVelocidades / amostras)),
                new KilometrePerHour((float)velocidadeMaxima),
                Math.Round(CalculosGuia.AreaMetrosQuadrados(contorno) / 10000, 2),
                Math.Round(CalculosGuia.PerimetroMetros(contorno), 1));
            // Chart values are in minutes; for example, 90 s moving gives 1.5.
            TempoOperacionalVeiculo = new[]
            {
                new StackedChartElement("Em movimento (min)", tempoEmMovimento.TotalMinutes),
                new StackedChartElement("Parado (min)", tempoParado.TotalMinutes),
            };
            // ConteudoCentralVeiculo listens for the TempoOperacionalVeiculo name and relays it to
            // its own bindings.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Indicadores)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(TempoOperacionalVeiculo)));
        }
    }

    /// <summary>
    /// The guide vehicle's configuration as the screens reach it: the controller's model and the
    /// monitor of the devices. Opens the GPS receiver on the saved settings.
    /// </summary>
    public class ConfiguracaoVeiculo
    {
        private readonly ArmazenamentoGuia armazenamento;

        public ConfiguracaoVeiculo(ArmazenamentoGuia armazenamento, ModeloAplicacaoControladorVeiculoGuia modelo, MonitorDispositivos monitorDispositivos)
        {
            this.armazenamento = armazenamento;
            ModeloAplicacaoControladorVeiculoGuia = modelo;
            MonitorDispositivos = monitorDispositivos;
            // Opening happens in the constructor, so resolving this class is enough to open the
            // receiver.
            AbrirReceptorGps();
        }

        public ModeloAplicacaoControladorVeiculoGuia ModeloAplicacaoControladorVeiculoGuia { get; }
        /// <summary>
        /// A second name for the same model instance.
        /// </summary>
        public ModeloAplicacaoControladorVeiculoGuia ModeloAplicacaoControladorVeiculo => ModeloAplicacaoControladorVeiculoGuia;
        public MonitorDispositivos MonitorDispositivos { get; }
        /// <summary>
        /// Read from the monitor's receiver on every get; nothing is cached here.
        /// </summary>
        public StatusSensorPosicao StatusGps => MonitorDispositivos.ReceptorGps.Status;

        public void AbrirReceptorGps()
        {
            // The settings are read from the file on every call, so a save followed by this call
            // applies the new port and baud rate.
            var gps = armazenamento.Ler<ArquivoConfiguracao>(ArmazenamentoGuia.ArquivoConfiguracao).Gps;
            // A relative port name that matches an existing file in the data folder opens that
            // file's full path; any other name passes through unchanged.
            MonitorDispositivos.ReceptorGps.Abrir(armazenamento.CaminhoPorta(gps.PortaSerial), gps.Baudrate);
        }
    }
}
