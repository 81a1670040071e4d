// Stand-in for the Xamarin.Forms platform, which can't be had off a device: the platform services,
// the system resources, a main thread (a queue that the host runs until it is idle), and a text
// renderer that prints the screen on top one line per visible element and taps elements by text.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Services;
using Solribex.Presentation.View.Layout.XamarinForms.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Plataforma.XamarinForms
{
    /// <summary>
    /// The main thread: work posted to it waits in a queue until Processar runs it.
    /// </summary>
    public class ContextoDeFila : SynchronizationContext
    {
        private readonly ConcurrentQueue<(SendOrPostCallback, object)> fila = new ConcurrentQueue<(SendOrPostCallback, object)>();

        public override void Post(SendOrPostCallback d, object state) => fila.Enqueue((d, state));

        public override void Send(SendOrPostCallback d, object state) => d(state);

        /// <summary>
        /// Runs the queued work, and the work that it queues, until none is left.
        /// </summary>
        public void Processar()
        {
            var anterior = Current;
            SetSynchronizationContext(this);
            try
            {
                while (fila.TryDequeue(out var item))
                {
                    item.Item1(item.Item2);
                }
            }
            finally
            {
                SetSynchronizationContext(anterior);
            }
        }
    }

    public class ServicosDePlataforma : IPlatformServices, ISystemResourcesProvider
    {
        /// <summary>
        /// Sets the stand-in as the platform of Xamarin.Forms, and the queue as the current
        /// thread's context.
        /// </summary>
        public static ContextoDeFila Iniciar()
        {
            var contexto = new ContextoDeFila();
            SynchronizationContext.SetSynchronizationContext(contexto);
            Device.PlatformServices = new ServicosDePlataforma();
            DependencyService.Register<ISystemResourcesProvider, ServicosDePlataforma>();
            return contexto;
        }

        public bool IsInvokeRequired => false;
        public OSAppTheme RequestedTheme => OSAppTheme.Light;
        public string RuntimePlatform => Device.Android;

        public void BeginInvokeOnMainThread(Action action) => (SynchronizationContext.Current ?? new SynchronizationContext()).Post(_ => action(), null);
        public Ticker CreateTicker() => new TickerDeFila();
        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
        public string GetHash(string input) => GetMD5Hash(input);
        public string GetMD5Hash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input)));
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => 14;
        public Color GetNamedColor(string name) => Color.Default;
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => new HttpClient().GetStreamAsync(uri, cancellationToken);
        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();
        public void OpenUriAction(Uri uri) { }
        public void QuitApplication() { }
        public void StartTimer(TimeSpan interval, Func<bool> callback) { }
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();

        /// <summary>
        /// A text measures ten units a character by twenty; other views measure nothing.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            var texto = (view as Label)?.FormattedText?.ToString() ?? (view as Label)?.Text ?? string.Empty;
            return new SizeRequest(new Size(texto.Length * 10, texto.Length == 0 ? 0 : 20));
        }

        private class TickerDeFila : Ticker
        {
            protected override void EnableTimer() { }
            protected override void DisableTimer() { }
        }
    }

    /// <summary>
    /// The renderer's stand-in: the screen on top as text, and taps on its elements by their text.
    /// </summary>
    public static class Tela
    {
        public static Page Topo => (Page)PopupNavigation.Instance.PopupStack.LastOrDefault() ?? (Application.Current?.MainPage as NavigationPage)?.CurrentPage;

        /// <summary>
        /// The visible elements of the page in tree order, their ancestors all visible.
        /// </summary>
        public static IEnumerable<Element> Elementos(Element raiz)
        {
            if (raiz is VisualElement visual && !visual.IsVisible)
            {
                yield break;
            }
            yield return raiz;
            foreach (var filho in ((IElementController)raiz).LogicalChildren.SelectMany(Elementos))
            {
                yield return filho;
            }
        }

        public static string Texto(Element elemento) => elemento switch
        {
            Label rotulo => rotulo.FormattedText?.ToString() ?? rotulo.Text,
            ImageSolribex imagem => imagem.NomeImagem,
            Image imagem => (imagem.Source as FileImageSource)?.File,
            _ => null,
        };

        /// <summary>
        /// One line per visible element that has a text or an image: its depth, type and text, and
        /// whether it is disabled.
        /// </summary>
        public static string Imprimir(Page pagina)
        {
            var texto = new StringBuilder($"== {pagina.GetType().Name}\n");
            foreach (var elemento in Elementos(pagina).Where(e => !string.IsNullOrEmpty(Texto(e))))
            {
                var profundidade = 0;
                for (var e = elemento.Parent; e != null && e != pagina; e = e.Parent)
                {
                    profundidade++;
                }
                texto.Append(new string(' ', Math.Min(profundidade, 20))).Append(elemento.GetType().Name).Append(": ").Append(Texto(elemento))
                    .Append(elemento is VisualElement { IsEnabled: false } ? " (desabilitado)\n" : "\n");
            }
            return texto.ToString();
        }

        /// <summary>
        /// Taps the first visible element whose text is the one given (for an image, its name, or
        /// its name without the resource's namespace and extension), as a finger would: on it,
        /// or on the tappable view laid over it in the same grid cell, or on the only tappable view
        /// of the nearest container that has one.
        /// </summary>
        public static bool Tocar(Page pagina, string texto)
        {
            var alvo = Elementos(pagina).FirstOrDefault(e => Texto(e) == texto
                || (e is Image && Path.GetExtension(Path.GetFileNameWithoutExtension(Texto(e)) ?? string.Empty).TrimStart('.') == texto));
            for (var e = alvo; e != null && e != pagina.Parent; e = e.Parent)
            {
                var tocavel = Tocavel(e) ? e as View
                    : Sobreposto(e) ?? Elementos(e).OfType<View>().Where(Tocavel).SingleOrDefaultOrNull();
                if (tocavel != null)
                {
                    TocarView(tocavel);
                    return true;
                }
            }
            return false;
        }

        private static View SingleOrDefaultOrNull(this IEnumerable<View> views)
        {
            var lista = views.Take(2).ToList();
            return lista.Count == 1 ? lista[0] : null;
        }

        private static bool Tocavel(Element e) => e is View view && view.IsEnabled && view.GestureRecognizers.OfType<TapGestureRecognizer>().Any();

        /// <summary>
        /// A tappable view that comes after the element in its grid and covers the same cell.
        /// </summary>
        private static View Sobreposto(Element e)
        {
            if (!(e.Parent is Grid grade) || !(e is View view))
            {
                return null;
            }
            return grade.Children.SkipWhile(c => c != view).Skip(1).FirstOrDefault(c => c.IsVisible && Tocavel(c)
                && Grid.GetRow(c) == Grid.GetRow(view) && Grid.GetColumn(c) == Grid.GetColumn(view));
        }

        private static void TocarView(View view)
        {
            foreach (var toque in view.GestureRecognizers.OfType<TapGestureRecognizer>())
            {
                toque.SendTapped(view);
            }
        }
    }
}
