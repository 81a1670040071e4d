// Stand-in for the maker's Xamarin.Forms layout controls: each builds its content out of plain
// Xamarin.Forms views (labels, images, frames, grids, tap recognisers), so that its texts, image
// names and taps stand in the visual tree. Sizes, fonts and colours that the XAML only sets are
// stored and drawn by no renderer here.
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Input;
using Solribex.Presentation.View.Layout.XamarinForms.Controls;
using Solribex.Presentation.View.Layout.XamarinForms.Converters;
using Xamarin.Forms;

namespace Solribex.Presentation.View.Layout.XamarinForms.Converters
{
    /// <summary>
    /// Turns the name of an embedded resource into an image of the assembly that holds it.
    /// </summary>
    public class StringToImageSourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is string nome) || nome.Length == 0)
            {
                return null;
            }
            var assembly = AppDomain.CurrentDomain.GetAssemblies()
                .FirstOrDefault(a => !a.IsDynamic && a.GetManifestResourceNames().Contains(nome));
            return assembly == null ? ImageSource.FromFile(nome) : ImageSource.FromResource(nome, assembly);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}

namespace Solribex.Presentation.View.Layout.XamarinForms.Controls
{
    public class ProportionalGrid : Grid
    {
    }

    public class ProportionalLabel : Label
    {
    }

    public class ProportionalFrame : Frame
    {
        public float BorderThickness { get; set; }
        public Color PressedColor { get; set; }
    }

    public class ContentPresenter : ContentView
    {
    }

    /// <summary>
    /// An image named by the embedded resource in SourcePath, or by Source.
    /// </summary>
    public class ImageSolribex : Image
    {
        public static readonly BindableProperty SourcePathProperty = BindableProperty.Create(nameof(SourcePath), typeof(string), typeof(ImageSolribex),
            propertyChanged: (b, o, n) => ((Image)b).Source = (ImageSource)new StringToImageSourceConverter().Convert(n, typeof(ImageSource), null, null));

        public string SourcePath { get => (string)GetValue(SourcePathProperty); set => SetValue(SourcePathProperty, value); }

        /// <summary>
        /// The name of the image shown: the resource, or the file.
        /// </summary>
        public string NomeImagem => SourcePath ?? (Source as FileImageSource)?.File;
    }

    /// <summary>
    /// Shows one view of its ItemTemplate per item of ItemsSource, following the collection's
    /// changes.
    /// </summary>
    public class ProportionalGridView : StackLayout
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(ProportionalGridView),
            propertyChanged: (b, o, n) => BindableLayout.SetItemsSource(b, (IEnumerable)n));

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public DataTemplate ItemTemplate { get => BindableLayout.GetItemTemplate(this); set => BindableLayout.SetItemTemplate(this, value); }
        public bool GenerateAllCells { get; set; }
        public bool UseCachedView { get; set; }
    }

    internal static class Toque
    {
        /// <summary>
        /// Adds a tap recogniser to the view whose command is bound to a property of the control.
        /// </summary>
        public static T ComComando<T>(this T view, BindableObject controle, string propriedade) where T : Xamarin.Forms.View
        {
            var toque = new TapGestureRecognizer();
            toque.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(propriedade, source: controle));
            view.GestureRecognizers.Add(toque);
            return view;
        }

        public static T ComToque<T>(this T view, Action acao) where T : Xamarin.Forms.View
        {
            var toque = new TapGestureRecognizer();
            toque.Tapped += (s, e) => acao();
            view.GestureRecognizers.Add(toque);
            return view;
        }

        public static T ComComando<T>(this T view, ICommand comando) where T : Xamarin.Forms.View
        {
            view.GestureRecognizers.Add(new TapGestureRecognizer { Command = comando });
            return view;
        }

        public static BindableProperty Propriedade<TDono, T>(string nome, BindingMode modo = BindingMode.OneWay) where TDono : Xamarin.Forms.View
        {
            return BindableProperty.Create(nome, typeof(T), typeof(TDono), default(T), modo, propertyChanged: (b, o, n) => ((IReconstruivel)b).Reconstruir());
        }
    }

    /// <summary>
    /// A control that builds its content again when one of its bound properties changes.
    /// </summary>
    internal interface IReconstruivel
    {
        void Reconstruir();
    }
}

namespace Solribex.Presentation.View.Layout.XamarinForms.Controls.Figma.Cabecalhos
{
    public enum TipoCabecalho
    {
        Padrao,
        Voltar
    }

    /// <summary>
    /// A screen's header: its title, and "Voltar" or "Cancelar" and "Confirmar", each running its
    /// command.
    /// </summary>
    public class Cabecalho : ContentView, IReconstruivel
    {
        public static readonly BindableProperty ComandoVoltarProperty = Toque.Propriedade<Cabecalho, ICommand>(nameof(ComandoVoltar));
        public static readonly BindableProperty ComandoCancelarProperty = Toque.Propriedade<Cabecalho, ICommand>(nameof(ComandoCancelar));
        public static readonly BindableProperty ComandoConfirmarProperty = Toque.Propriedade<Cabecalho, ICommand>(nameof(ComandoConfirmar));
        private TipoCabecalho tipoCabecalho;
        private string textoCentral;

        public ICommand ComandoVoltar { get => (ICommand)GetValue(ComandoVoltarProperty); set => SetValue(ComandoVoltarProperty, value); }
        public ICommand ComandoCancelar { get => (ICommand)GetValue(ComandoCancelarProperty); set => SetValue(ComandoCancelarProperty, value); }
        public ICommand ComandoConfirmar { get => (ICommand)GetValue(ComandoConfirmarProperty); set => SetValue(ComandoConfirmarProperty, value); }
        public TipoCabecalho TipoCabecalho { get => tipoCabecalho; set { tipoCabecalho = value; Reconstruir(); } }
        public string TextoCentral { get => textoCentral; set { textoCentral = value; Reconstruir(); } }
        public double TamanhoTexto { get; set; }

        public void Reconstruir()
        {
            var linha = new StackLayout { Orientation = StackOrientation.Horizontal };
            if (TipoCabecalho == TipoCabecalho.Voltar)
            {
                linha.Children.Add(new Label { Text = "Voltar" }.ComComando(ComandoVoltar));
            }
            else
            {
                linha.Children.Add(new Label { Text = "Cancelar" }.ComComando(ComandoCancelar));
            }
            linha.Children.Add(new Label { Text = TextoCentral, FontAttributes = FontAttributes.Bold });
            if (TipoCabecalho == TipoCabecalho.Padrao)
            {
                linha.Children.Add(new Label { Text = "Confirmar" }.ComComando(ComandoConfirmar));
            }
            Content = linha;
        }
    }
}

namespace Solribex.Presentation.View.Layout.XamarinForms.Controls.Figma.BotoesComImagem
{
    /// <summary>
    /// A button of an image and a text that runs its command.
    /// </summary>
    public class BotaoComImagem : Frame, IReconstruivel
    {
        public static readonly BindableProperty ComandoProperty = Toque.Propriedade<BotaoComImagem, ICommand>(nameof(Comando));
        private string imagem;
        private string texto;

        public ICommand Comando { get => (ICommand)GetValue(ComandoProperty); set => SetValue(ComandoProperty, value); }
        public string Imagem { get => imagem; set { imagem = value; Reconstruir(); } }
        public string Texto { get => texto; set { texto = value; Reconstruir(); } }
        public double TamanhoTexto { get; set; }

        public void Reconstruir()
        {
            GestureRecognizers.Clear();
            this.ComComando(Comando);
            Content = new StackLayout
            {
                Children = { new ImageSolribex { SourcePath = Imagem }, new Label { Text = Texto } }
            };
        }
    }
}

namespace Solribex.Presentation.View.Layout.XamarinForms.Pages.Configuracao
{
    public enum TipoLarguraItens
    {
        Proporcional
    }

    /// <summary>
    /// A titled table around its items.
    /// </summary>
    public class TabelaConfiguracao : ContentView
    {
        private Xamarin.Forms.View listaItens;

        public string Titulo { get; set; }
        public Xamarin.Forms.View ListaItens
        {
            get => listaItens;
            set
            {
                listaItens = value;
                Content = new Frame
                {
                    Content = new StackLayout { Children = { new Label { Text = Titulo, FontAttributes = FontAttributes.Bold }, value } }
                };
            }
        }
        public Color CorFundoItem { get; set; }
        public Color CorFundoTitulo { get; set; }
        public Color CorTitulo { get; set; }
        public float RaioBorda { get; set; }
        public double TamanhoFonteTitulo { get; set; }
        public TipoLarguraItens TipoLarguraItens { get; set; }
    }
}

namespace Solribex.Presentation.View.Layout.XamarinForms.Pages.ListaSelecao
{
    public enum DirecaoSeta
    {
        Baixo
    }

    /// <summary>
    /// Shows the selected item; a tap on it opens the list, and a tap on an item of the list
    /// selects it and closes the list.
    /// </summary>
    public class ListaSelecaoBorda : ContentView, IReconstruivel
    {
        public static readonly BindableProperty ListaItensProperty = Toque.Propriedade<ListaSelecaoBorda, IEnumerable>(nameof(ListaItens));
        public static readonly BindableProperty ItemSelecionadoProperty = Toque.Propriedade<ListaSelecaoBorda, object>(nameof(ItemSelecionado), BindingMode.TwoWay);
        private bool aberta;

        public IEnumerable ListaItens { get => (IEnumerable)GetValue(ListaItensProperty); set => SetValue(ListaItensProperty, value); }
        public object ItemSelecionado { get => GetValue(ItemSelecionadoProperty); set => SetValue(ItemSelecionadoProperty, value); }
        public DirecaoSeta DirecaoSeta { get; set; }

        public void Reconstruir()
        {
            var pilha = new StackLayout();
            pilha.Children.Add(new Label { Text = ItemSelecionado?.ToString() ?? string.Empty }.ComToque(() => { aberta = !aberta; Reconstruir(); }));
            if (aberta)
            {
                foreach (var item in ListaItens ?? Enumerable.Empty<object>())
                {
                    pilha.Children.Add(new Label { Text = item?.ToString() }.ComToque(() => { aberta = false; ItemSelecionado = item; Reconstruir(); }));
                }
            }
            Content = pilha;
        }
    }
}
