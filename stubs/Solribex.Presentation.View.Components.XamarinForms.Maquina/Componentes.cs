// Stand-in for the maker's machine components. StackedChartUI shows each element as a label.
// MapaShapeMaquinaUI stands in for a map renderer, which is not rebuilt here: it keeps its zoom
// and modes, and shows them with the counts of what it was given.
using System.Collections;
using System.Collections.Specialized;
using System.Linq;
using Solribex.Presentation.View.Components.XamarinForms;
using Xamarin.Forms;

namespace Solribex.Presentation.View.Components.XamarinForms.Maquina.Components
{
    public enum NavigationMode
    {
        Livre,
        SeguirVeiculo
    }

    public enum PerspectiveMode
    {
        DoisD,
        TresD
    }

    public class StackedChartUI : ContentView
    {
        public static readonly BindableProperty ElementsCollectionProperty = BindableProperty.Create(nameof(ElementsCollection), typeof(IEnumerable), typeof(StackedChartUI),
            propertyChanged: (b, o, n) => ((StackedChartUI)b).Mostrar());

        public IEnumerable ElementsCollection { get => (IEnumerable)GetValue(ElementsCollectionProperty); set => SetValue(ElementsCollectionProperty, value); }

        private void Mostrar()
        {
            var pilha = new StackLayout();
            foreach (var elemento in ElementsCollection?.OfType<StackedChartElement>() ?? Enumerable.Empty<StackedChartElement>())
            {
                pilha.Children.Add(new Label { Text = $"{elemento.Titulo}: {elemento.Valor:0.##}" });
            }
            Content = pilha;
        }
    }

    public class MapaShapeMaquinaUI : ContentView
    {
        public static readonly BindableProperty ColecaoDeColecaoTelemetriaContinuaProperty = Colecao(nameof(ColecaoDeColecaoTelemetriaContinua));
        public static readonly BindableProperty ColecaoDeColecaoTelemetriaContinuaResumidaProperty = Colecao(nameof(ColecaoDeColecaoTelemetriaContinuaResumida));
        public static readonly BindableProperty ColecaoDeColecaoTelemetriaIntermitenteProperty = Colecao(nameof(ColecaoDeColecaoTelemetriaIntermitente));
        public static readonly BindableProperty ColecaoDeColecaoTelemetriaIntermitenteResumidaProperty = Colecao(nameof(ColecaoDeColecaoTelemetriaIntermitenteResumida));
        public static readonly BindableProperty ColecaoDeColecaoTelemetriaPontualProperty = Colecao(nameof(ColecaoDeColecaoTelemetriaPontual));
        public static readonly BindableProperty ColecaoDeColecaoTelemetriaPontualResumidaProperty = Colecao(nameof(ColecaoDeColecaoTelemetriaPontualResumida));
        public static readonly BindableProperty ColecaoDeInformacaoShapeLinhaMutableProperty = Colecao(nameof(ColecaoDeInformacaoShapeLinhaMutable));
        public static readonly BindableProperty ColecaoDeInformacaoShapePontoMutableProperty = Colecao(nameof(ColecaoDeInformacaoShapePontoMutable));
        public static readonly BindableProperty ImplementsProperty = Colecao(nameof(Implements));
        public static readonly BindableProperty VeiculosProperty = Colecao(nameof(Veiculos));
        public static readonly BindableProperty SelectedVehicleProperty = Propriedade<object>(nameof(SelectedVehicle));
        public static readonly BindableProperty NavigationModeProperty = Propriedade<NavigationMode>(nameof(NavigationMode));
        public static readonly BindableProperty PerspectiveModeProperty = Propriedade<PerspectiveMode>(nameof(PerspectiveMode));

        public MapaShapeMaquinaUI()
        {
            Mostrar();
        }

        public IEnumerable ColecaoDeColecaoTelemetriaContinua { get => (IEnumerable)GetValue(ColecaoDeColecaoTelemetriaContinuaProperty); set => SetValue(ColecaoDeColecaoTelemetriaContinuaProperty, value); }
        public IEnumerable ColecaoDeColecaoTelemetriaContinuaResumida { get => (IEnumerable)GetValue(ColecaoDeColecaoTelemetriaContinuaResumidaProperty); set => SetValue(ColecaoDeColecaoTelemetriaContinuaResumidaProperty, value); }
        public IEnumerable ColecaoDeColecaoTelemetriaIntermitente { get => (IEnumerable)GetValue(ColecaoDeColecaoTelemetriaIntermitenteProperty); set => SetValue(ColecaoDeColecaoTelemetriaIntermitenteProperty, value); }
        public IEnumerable ColecaoDeColecaoTelemetriaIntermitenteResumida { get => (IEnumerable)GetValue(ColecaoDeColecaoTelemetriaIntermitenteResumidaProperty); set => SetValue(ColecaoDeColecaoTelemetriaIntermitenteResumidaProperty, value); }
        public IEnumerable ColecaoDeColecaoTelemetriaPontual { get => (IEnumerable)GetValue(ColecaoDeColecaoTelemetriaPontualProperty); set => SetValue(ColecaoDeColecaoTelemetriaPontualProperty, value); }
        public IEnumerable ColecaoDeColecaoTelemetriaPontualResumida { get => (IEnumerable)GetValue(ColecaoDeColecaoTelemetriaPontualResumidaProperty); set => SetValue(ColecaoDeColecaoTelemetriaPontualResumidaProperty, value); }
        public IEnumerable ColecaoDeInformacaoShapeLinhaMutable { get => (IEnumerable)GetValue(ColecaoDeInformacaoShapeLinhaMutableProperty); set => SetValue(ColecaoDeInformacaoShapeLinhaMutableProperty, value); }
        public IEnumerable ColecaoDeInformacaoShapePontoMutable { get => (IEnumerable)GetValue(ColecaoDeInformacaoShapePontoMutableProperty); set => SetValue(ColecaoDeInformacaoShapePontoMutableProperty, value); }
        public IEnumerable Implements { get => (IEnumerable)GetValue(ImplementsProperty); set => SetValue(ImplementsProperty, value); }
        public IEnumerable Veiculos { get => (IEnumerable)GetValue(VeiculosProperty); set => SetValue(VeiculosProperty, value); }
        public object SelectedVehicle { get => GetValue(SelectedVehicleProperty); set => SetValue(SelectedVehicleProperty, value); }
        public NavigationMode NavigationMode { get => (NavigationMode)GetValue(NavigationModeProperty); set => SetValue(NavigationModeProperty, value); }
        public PerspectiveMode PerspectiveMode { get => (PerspectiveMode)GetValue(PerspectiveModeProperty); set => SetValue(PerspectiveModeProperty, value); }
        public double EscalaVeiculos { get; set; }
        public int Zoom { get; private set; } = 1;

        public void ZoomIn()
        {
            Zoom++;
            Mostrar();
        }

        public void ZoomOut()
        {
            Zoom = System.Math.Max(1, Zoom - 1);
            Mostrar();
        }

        private void Mostrar()
        {
            var telemetria = Contar(ColecaoDeColecaoTelemetriaContinua) + Contar(ColecaoDeColecaoTelemetriaIntermitente) + Contar(ColecaoDeColecaoTelemetriaPontual);
            Content = new Label
            {
                Text = $"Mapa zoom {Zoom}: {Contar(ColecaoDeInformacaoShapeLinhaMutable)} linhas, {Contar(ColecaoDeInformacaoShapePontoMutable)} pontos, "
                    + $"{telemetria} telemetrias, {Contar(Veiculos)} veículos, {Contar(Implements)} implementos, {NavigationMode}, {PerspectiveMode}"
            };
        }

        /// <summary>
        /// Counts the leaves of a collection, or of a collection of collections.
        /// </summary>
        private static int Contar(IEnumerable colecao)
        {
            return colecao?.Cast<object>().Sum(item => item is IEnumerable interna && !(item is string) ? Contar(interna) : 1) ?? 0;
        }

        private static BindableProperty Propriedade<T>(string nome)
        {
            return BindableProperty.Create(nome, typeof(T), typeof(MapaShapeMaquinaUI), default(T), propertyChanged: (b, o, n) => ((MapaShapeMaquinaUI)b).Mostrar());
        }

        private static BindableProperty Colecao(string nome)
        {
            return BindableProperty.Create(nome, typeof(IEnumerable), typeof(MapaShapeMaquinaUI), propertyChanged: (b, o, n) =>
            {
                var mapa = (MapaShapeMaquinaUI)b;
                if (o is INotifyCollectionChanged antiga)
                {
                    antiga.CollectionChanged -= mapa.ColecaoOnCollectionChanged;
                }
                if (n is INotifyCollectionChanged nova)
                {
                    nova.CollectionChanged += mapa.ColecaoOnCollectionChanged;
                }
                mapa.Mostrar();
            });
        }

        private void ColecaoOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Mostrar();
        }
    }
}
