// Stand-in for the device side of the machine platform: the GPS receiver and the monitor of the
// working devices that the screens bind. The receiver reads NMEA text (GGA, RMC and GSA
// sentences) from a serial port, or from a plain file for trying it, and publishes each status.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Threading;
using Solribex.Mathematics.Model.Dimensions.Speed;

namespace Solribex.Maquina.Dispositivos
{
    /// <summary>
    /// A position in degrees, north and east positive.
    /// </summary>
    public record Posicao(double LatitudeArcMeasurement, double LongitudeArcMeasurement)
    {
        public override string ToString() => $"{LatitudeArcMeasurement.ToString("0.000000", CultureInfo.InvariantCulture)}, {LongitudeArcMeasurement.ToString("0.000000", CultureInfo.InvariantCulture)}";
    }

    /// <summary>
    /// What the receiver knows after a sentence: the last values that the sentences gave.
    /// </summary>
    public record StatusSensorPosicao
    {
        public bool PossuiFix { get; init; }

        /// <summary>The type of the last sentence applied: GGA, RMC or GSA.</summary>
        public string Sentenca { get; init; }
        public Posicao Posicao { get; init; }
        public double Altitude { get; init; }
        public double Heading { get; init; }
        public int NumSatelites { get; init; }
        public double PDop { get; init; }
        public double HDop { get; init; }
        public int Qualidade { get; init; }
        public DateTime DataHora { get; init; }
        public KilometrePerHour Velocidade { get; init; }

        /// <summary>
        /// Estimated horizontal precision in centimetres: HDOP times the typical error of the fix
        /// quality (GPS 250 cm, DGPS 50 cm, RTK float 20 cm, RTK fixed 2 cm).
        /// </summary>
        public double PrecisaoCm => HDop * (Qualidade switch { 4 => 2, 5 => 20, 2 => 50, _ => 250 });
    }

    public class StatusDispositivo : INotifyPropertyChanged
    {
        private StatusSensorPosicao statusSensorPosicao = new StatusSensorPosicao();

        public event PropertyChangedEventHandler PropertyChanged;

        public StatusSensorPosicao StatusSensorPosicao
        {
            get => statusSensorPosicao;
            set
            {
                statusSensorPosicao = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(StatusSensorPosicao)));
            }
        }
    }

    public class Dispositivo
    {
        public StatusDispositivo Status { get; } = new StatusDispositivo();
    }

    public static class Nmea
    {
        /// <summary>
        /// The fields of a sentence whose checksum holds, from its type on; null for any other
        /// line.
        /// </summary>
        public static string[] Campos(string linha)
        {
            linha = linha?.Trim();
            var asterisco = linha?.LastIndexOf('*') ?? -1;
            if (linha == null || !linha.StartsWith("$") || asterisco < 0 || asterisco + 3 != linha.Length)
            {
                return null;
            }
            var soma = 0;
            for (var i = 1; i < asterisco; i++)
            {
                soma ^= linha[i];
            }
            if (!int.TryParse(linha.Substring(asterisco + 1), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var esperada) || esperada != soma)
            {
                return null;
            }
            return linha.Substring(1, asterisco - 1).Split(',');
        }

        /// <summary>
        /// The status after one line: a sentence that fails its checksum, or of another type,
        /// leaves it as it was.
        /// </summary>
        public static StatusSensorPosicao Aplicar(StatusSensorPosicao atual, string linha)
        {
            var campos = Campos(linha);
            var tipo = campos?[0].Length >= 5 ? campos[0].Substring(campos[0].Length - 3) : null;
            var original = atual;
            atual = atual with { Sentenca = tipo };
            switch (tipo)
            {
                case "GGA" when campos.Length >= 10:
                    var qualidade = Inteiro(campos[6]);
                    return atual with
                    {
                        PossuiFix = qualidade > 0,
                        Posicao = Coordenadas(campos, 2) ?? atual.Posicao,
                        DataHora = Hora(atual.DataHora, campos[1], null),
                        Qualidade = qualidade,
                        NumSatelites = Inteiro(campos[7]),
                        HDop = Numero(campos[8]),
                        Altitude = Numero(campos[9]),
                    };
                case "RMC" when campos.Length >= 10:
                    return atual with
                    {
                        PossuiFix = campos[2] == "A",
                        Posicao = Coordenadas(campos, 3) ?? atual.Posicao,
                        DataHora = Hora(atual.DataHora, campos[1], campos[9]),
                        Velocidade = new KilometrePerHour((float)(Numero(campos[7]) * 1.852)),
                        Heading = Numero(campos[8]),
                    };
                case "GSA" when campos.Length >= 16:
                    return atual with { PossuiFix = campos[2] != "1" && atual.PossuiFix, PDop = Numero(campos[15]) };
                default:
                    return original;
            }
        }

        /// <summary>
        /// ddmm.mmmm,N,dddmm.mmmm,E from the given field on, in degrees.
        /// </summary>
        private static Posicao Coordenadas(string[] campos, int inicio)
        {
            if (campos[inicio].Length < 4 || campos[inicio + 2].Length < 5)
            {
                return null;
            }
            double Graus(string valor, int digitosGraus, string hemisferio, string negativo)
            {
                var graus = Numero(valor.Substring(0, digitosGraus)) + Numero(valor.Substring(digitosGraus)) / 60;
                return hemisferio == negativo ? -graus : graus;
            }
            return new Posicao(Graus(campos[inicio], 2, campos[inicio + 1], "S"), Graus(campos[inicio + 2], 3, campos[inicio + 3], "W"));
        }

        /// <summary>
        /// The time hhmmss(.ss) on the date ddmmyy, or on the date already known.
        /// </summary>
        private static DateTime Hora(DateTime atual, string hora, string data)
        {
            var dia = atual.Date;
            if (data?.Length == 6)
            {
                dia = new DateTime(2000 + Inteiro(data.Substring(4, 2)), Inteiro(data.Substring(2, 2)), Inteiro(data.Substring(0, 2)));
            }
            if (hora.Length < 6)
            {
                return dia;
            }
            return dia.AddHours(Inteiro(hora.Substring(0, 2))).AddMinutes(Inteiro(hora.Substring(2, 2))).AddSeconds(Numero(hora.Substring(4)));
        }

        private static double Numero(string valor) => double.TryParse(valor, NumberStyles.Float, CultureInfo.InvariantCulture, out var numero) ? numero : 0;

        private static int Inteiro(string valor) => (int)Numero(valor);
    }

    /// <summary>
    /// The GPS receiver: reads NMEA lines from the port it is opened on (a serial device, or a
    /// plain file, read whole when opened) and publishes each status on the given context.
    /// </summary>
    public class ReceptorGps
    {
        private readonly SynchronizationContext contexto;
        private SerialPort porta;

        public ReceptorGps(SynchronizationContext contexto)
        {
            this.contexto = contexto;
        }

        public StatusSensorPosicao Status { get; private set; } = new StatusSensorPosicao();

        public event EventHandler<StatusSensorPosicao> StatusAlterado;

        public void Abrir(string nomePorta, int baudrate)
        {
            Fechar();
            Publicar(new StatusSensorPosicao());
            if (string.IsNullOrEmpty(nomePorta))
            {
                return;
            }
            if (File.Exists(nomePorta) && !nomePorta.StartsWith("/dev/"))
            {
                foreach (var linha in File.ReadLines(nomePorta))
                {
                    Processar(linha);
                }
                return;
            }
            try
            {
                var serial = new SerialPort(nomePorta, baudrate) { NewLine = "\n" };
                serial.DataReceived += (s, e) =>
                {
                    while (serial.IsOpen && serial.BytesToRead > 0)
                    {
                        var linha = serial.ReadLine();
                        contexto.Post(_ => Processar(linha), null);
                    }
                };
                serial.Open();
                porta = serial;
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is ArgumentException || ex is InvalidOperationException)
            {
                // A port that can't be opened gives no fix.
            }
        }

        public void Fechar()
        {
            porta?.Close();
            porta = null;
        }

        private void Processar(string linha)
        {
            var novo = Nmea.Aplicar(Status, linha);
            if (novo != Status)
            {
                Publicar(novo);
            }
        }

        private void Publicar(StatusSensorPosicao status)
        {
            Status = status;
            StatusAlterado?.Invoke(this, status);
        }
    }

    public class MonitorDispositivosTrabalhando
    {
        public MonitorDispositivosTrabalhando(Dispositivo selecionado)
        {
            Selecionado = selecionado;
            DispositivosTrabalhando = new ObservableCollection<Dispositivo> { selecionado };
        }

        public Dispositivo Selecionado { get; }
        public ObservableCollection<Dispositivo> DispositivosTrabalhando { get; }
    }

    public class MonitorControladores
    {
        /// <summary>
        /// The implement controllers connected to the machine: none in this stand-in.
        /// </summary>
        public ObservableCollection<object> Controladores { get; } = new ObservableCollection<object>();
    }
}

namespace Solribex.Maquina.Dispositivos
{
    using System.Collections.ObjectModel;

    /// <summary>
    /// An alarm that the fixes showed: its kind, and when.
    /// </summary>
    public record ApontamentoAlarme(string Tipo, DateTime DataHora);

    /// <summary>
    /// The machine's working devices, fed by the GPS receiver: the selected device's status, the
    /// trail of its fixes (one stretch per run of fixes without a loss of signal) and the alarms.
    /// </summary>
    public class MonitorDispositivos
    {
        public const string AlarmeSemSinal = "Sem Sinal GPS";
        public const string AlarmeBaixaDeSatelites = "Baixa de Satélites";
        public const int MinimoDeSatelites = 4;
        private const int PassoResumo = 10;
        private StatusSensorPosicao anterior = new StatusSensorPosicao();

        public MonitorDispositivos(ReceptorGps receptorGps)
        {
            ReceptorGps = receptorGps;
            MonitorDispositivosTrabalhando = new MonitorDispositivosTrabalhando(new Dispositivo());
            receptorGps.StatusAlterado += (s, status) => Registrar(status);
        }

        public ReceptorGps ReceptorGps { get; }
        public MonitorDispositivosTrabalhando MonitorDispositivosTrabalhando { get; }
        public MonitorControladores MonitorControladores { get; } = new MonitorControladores();
        public ObservableCollection<ApontamentoAlarme> ColecaoDeColecaoApontamentoAlarme { get; } = new ObservableCollection<ApontamentoAlarme>();
        public ObservableCollection<ObservableCollection<Posicao>> ColecaoDeColecaoTelemetriaContinua { get; } = new ObservableCollection<ObservableCollection<Posicao>>();
        public ObservableCollection<ObservableCollection<Posicao>> ColecaoDeColecaoTelemetriaContinuaResumida { get; } = new ObservableCollection<ObservableCollection<Posicao>>();

        /// <summary>
        /// Intermittent and punctual telemetry come from implement sensors, which this machine
        /// does not have: these stay empty.
        /// </summary>
        public ObservableCollection<ObservableCollection<Posicao>> ColecaoDeColecaoTelemetriaIntermitente { get; } = new ObservableCollection<ObservableCollection<Posicao>>();
        public ObservableCollection<ObservableCollection<Posicao>> ColecaoDeColecaoTelemetriaIntermitenteResumida { get; } = new ObservableCollection<ObservableCollection<Posicao>>();
        public ObservableCollection<ObservableCollection<Posicao>> ColecaoDeColecaoTelemetriaPontual { get; } = new ObservableCollection<ObservableCollection<Posicao>>();
        public ObservableCollection<ObservableCollection<Posicao>> ColecaoDeColecaoTelemetriaPontualResumida { get; } = new ObservableCollection<ObservableCollection<Posicao>>();

        private void Registrar(StatusSensorPosicao status)
        {
            MonitorDispositivosTrabalhando.Selecionado.Status.StatusSensorPosicao = status;
            if (status.PossuiFix && status.Posicao != null && status.Posicao != anterior.Posicao)
            {
                if (!anterior.PossuiFix || ColecaoDeColecaoTelemetriaContinua.Count == 0)
                {
                    ColecaoDeColecaoTelemetriaContinua.Add(new ObservableCollection<Posicao>());
                    ColecaoDeColecaoTelemetriaContinuaResumida.Add(new ObservableCollection<Posicao>());
                }
                var trecho = ColecaoDeColecaoTelemetriaContinua[ColecaoDeColecaoTelemetriaContinua.Count - 1];
                if (trecho.Count % PassoResumo == 0)
                {
                    ColecaoDeColecaoTelemetriaContinuaResumida[ColecaoDeColecaoTelemetriaContinuaResumida.Count - 1].Add(status.Posicao);
                }
                trecho.Add(status.Posicao);
            }
            if (anterior.PossuiFix && !status.PossuiFix)
            {
                ColecaoDeColecaoApontamentoAlarme.Add(new ApontamentoAlarme(AlarmeSemSinal, status.DataHora));
            }
            if (status.PossuiFix && status.NumSatelites < MinimoDeSatelites && (anterior.NumSatelites >= MinimoDeSatelites || !anterior.PossuiFix))
            {
                ColecaoDeColecaoApontamentoAlarme.Add(new ApontamentoAlarme(AlarmeBaixaDeSatelites, status.DataHora));
            }
            anterior = status;
        }
    }
}
