/*
 * Builds a fresh host for each test. It copies the data files from the build output's "Dados"
 * folder into a new temporary folder. It can also write NMEA lines to gps.nmea there and point the
 * configured serial port at that file. It then starts the platform context, clears popups,
 * installs an Application with a navigation page and builds the container. Tests open screens with
 * Abrir, tap visible text with Tocar and check the printed top page, calling Contexto.Processar
 * after each action so pending work runs first. Parallel runs are off because the environment
 * variable, Application.Current, the popup stack and the synchronization context are shared by the
 * whole process.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Plataforma.XamarinForms;
using Rg.Plugins.Popup.Services;
using Solribex.Maquina.Controladores.Guide.Core.Modelo;
using Solribex.Maquina.Controladores.Guide.InversaoDependencia;
using Solribex.Presentation.View;
using Xamarin.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Solribex.Maquina.Controladores.Guide.Testes
{
    /// <summary>
    /// What the host gives, as the start does it: the platform stand-in, an application with a
    /// navigation page, and the container from GuideContainerBuilder, over a data folder of its own
    /// with the program's data files and, if given, an NMEA file as the GPS port.
    /// </summary>
    public sealed class Ambiente : IDisposable
    {
        public Ambiente(params string[] nmea)
        {
            Pasta = Directory.CreateTempSubdirectory("guia").FullName;
            foreach (var arquivo in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Dados")))
            {
                File.Copy(arquivo, Path.Combine(Pasta, Path.GetFileName(arquivo)));
            }
            if (nmea.Length > 0)
            {
                File.WriteAllLines(Path.Combine(Pasta, "gps.nmea"), nmea);
                // Only when NMEA lines are given, the copied configuration text is rewritten so
                // that its serial port names gps.nmea instead of the device path. This must come
                // after the copy, because it reads the copied file. Without NMEA lines the port
                // keeps the device path, and the tests expect no fix.
                File.WriteAllText(Arquivo(ArmazenamentoGuia.ArquivoConfiguracao), File.ReadAllText(Arquivo(ArmazenamentoGuia.ArquivoConfiguracao)).Replace("/dev/ttyUSB0", "gps.nmea"));
            }
            // Points storage at this folder and is set before the container is built at the end.
            // Dispose clears it again.
            Environment.SetEnvironmentVariable(ArmazenamentoGuia.VariavelPasta, Pasta);
            // Saved before ServicosDePlataforma.Iniciar so that Dispose can put the previous
            // synchronization context back.
            contextoAnterior = SynchronizationContext.Current;
            Contexto = ServicosDePlataforma.Iniciar();
            // ToList copies the stack first, because removing pages while enumerating the live
            // stack would change it mid-loop.
            foreach (var popup in PopupNavigation.Instance.PopupStack.ToList())
            {
                PopupNavigation.Instance.RemovePageAsync(popup);
            }
            // A new Application with an empty navigation page replaces any pages left by an
            // earlier test.
            Application.Current = new Application { MainPage = new NavigationPage(new ContentPage()) };
            Servicos = new GuideContainerBuilder().Build();
        }

        private readonly SynchronizationContext contextoAnterior;

        public string Pasta { get; }
        public ContextoDeFila Contexto { get; }
        public IServiceProvider Servicos { get; }
        /// <summary>
        /// Prints the top page as indented "Type: text" lines, which the tests match against
        /// substrings such as "Label: 7\n".
        /// </summary>
        public string TelaAtual => Tela.Imprimir(Tela.Topo);

        /// <summary>
        /// An NMEA sentence of the body given, with its checksum.
        /// </summary>
        public static string Sentenca(string corpo)
        {
            // The checksum is the XOR of every character of the body, written as two uppercase hex
            // digits. For example, "AB" gives 0x41 ^ 0x42 = 0x03, so the result is "$AB*03".
            return $"${corpo}*{corpo.Aggregate(0, (soma, c) => soma ^ c):X2}";
        }

        /// <summary>
        /// One epoch with a fix. GGA gives quality 4, 10 satellites, 748 m altitude and 23°24' S /
        /// 46°30' W, which shows as -23.4 / -46.5. RMC gives 4.5 knots (4.5 × 1.852 ≈ 8.33 km/h),
        /// heading 178 and the date 090121. GSA gives PDOP 1.6.
        /// </summary>
        public static readonly string[] EpocaComFix =
        {
            Sentenca("GPGGA,123519.00,2324.0000,S,04630.0000,W,4,10,0.8,748.0,M,-5.0,M,,"),
            Sentenca("GPRMC,123519.00,A,2324.0000,S,04630.0000,W,4.5,178.0,090121,,,A"),
            Sentenca("GPGSA,A,3,01,02,03,04,05,06,07,08,09,10,,,1.6,0.8,1.4"),
        };

        public string Arquivo(string nome) => Path.Combine(Pasta, nome);

        public T Obter<T>() => Servicos.GetRequiredService<T>();

        /// <summary>
        /// The navigation task is returned without being awaited. Processar runs first so the
        /// screen is already on top when this returns, and the task only completes when that screen
        /// finishes.
        /// </summary>
        public Task<Void> Abrir<TModelo>()
        {
            var execucao = Obter<NavigationController>().NavigateAsync<TModelo>();
            Contexto.Processar();
            return execucao;
        }

        public void Tocar(params string[] textos)
        {
            foreach (var texto in textos)
            {
                // Tela.Tocar is false when no visible element on the top page has the text. The
                // failure message then prints the whole screen. Processing after each tap makes
                // the next text be looked up on the screen that tap produced.
                Assert.True(Tela.Tocar(Tela.Topo, texto), $"nada visível com o texto \"{texto}\" em\n{TelaAtual}");
                Contexto.Processar();
            }
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable(ArmazenamentoGuia.VariavelPasta, null);
            SynchronizationContext.SetSynchronizationContext(contextoAnterior);
            Directory.Delete(Pasta, true);
        }
    }
}
