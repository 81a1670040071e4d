// Stand-in for the maker's selector controls: interactive buttons, module tiles with their
// context menus, and the selector whose bar switches the content in its centre. Each builds its
// content out of plain Xamarin.Forms views; colours, fonts and bar layout that the XAML only sets
// are stored and drawn by no renderer here.
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Solribex.Presentation.View.Components;
using Solribex.Presentation.View.Components.Application;
using Solribex.Presentation.View.Components.Seletor;
using Solribex.Presentation.View.Layout.XamarinForms.Controls;
using Xamarin.Forms;

namespace Solribex.Presentation.View.Layout.XamarinForms.Seletor
{
    public enum PosicaoMenuContexto
    {
        Bottom
    }

    public enum AlinhamentoTexto
    {
        Center
    }

    public enum AtributoTexto
    {
        Bold
    }

    public enum ModoExibicaoBotaoInterativoMenu
    {
        Detalhado,
        Simplificado
    }

    public enum ModoExibicaoBarra
    {
        Visivel
    }

    public enum OrdenacaoBotoesBarraBotoesInterativos
    {
        Decrescente
    }

    /// <summary>
    /// A button of its model's image and title that runs its model's command.
    /// </summary>
    public class BotaoInterativo : Frame, IReconstruivel
    {
        public static readonly BindableProperty ModeloApresentacaoBotaoInterativoProperty = Toque.Propriedade<BotaoInterativo, ModeloApresentacaoBotaoInterativo>(nameof(ModeloApresentacaoBotaoInterativo));

        public ModeloApresentacaoBotaoInterativo ModeloApresentacaoBotaoInterativo { get => (ModeloApresentacaoBotaoInterativo)GetValue(ModeloApresentacaoBotaoInterativoProperty); set => SetValue(ModeloApresentacaoBotaoInterativoProperty, value); }
        public Color CorFundo { get => BackgroundColor; set => BackgroundColor = value; }
        public Color CorFundoEfeitoPressionado { get; set; }
        public Color CorTitulo { get; set; }
        public Color ShadowColor { get; set; }
        public double TamanhoFonteTitulo { get; set; }
        public FontAttributes AtributoFonteTitulo { get; set; }

        public void Reconstruir()
        {
            var modelo = ModeloApresentacaoBotaoInterativo;
            GestureRecognizers.Clear();
            Content = null;
            if (modelo == null)
            {
                return;
            }
            IsVisible = modelo.Visivel;
            IsEnabled = modelo.IsEnabled ?? true;
            this.ComComando(modelo.Comando);
            Content = new StackLayout
            {
                Children = { new ImageSolribex { SourcePath = modelo.Imagem }, new Label { Text = modelo.Titulo } }
            };
        }
    }

    /// <summary>
    /// A module tile: title, image and data items of its model, on the background colour given.
    /// </summary>
    public class BotaoInterativoModulo : Frame, IReconstruivel
    {
        public static readonly BindableProperty ModeloApresentacaoBotaoInterativoMenuProperty = Toque.Propriedade<BotaoInterativoModulo, ModeloApresentacaoBotaoInterativoMenu>(nameof(ModeloApresentacaoBotaoInterativoMenu));
        public static readonly BindableProperty CorFundoBotaoProperty = BindableProperty.Create(nameof(CorFundoBotao), typeof(Color), typeof(BotaoInterativoModulo), Color.Default,
            propertyChanged: (b, o, n) => ((VisualElement)b).BackgroundColor = (Color)n);

        public ModeloApresentacaoBotaoInterativoMenu ModeloApresentacaoBotaoInterativoMenu { get => (ModeloApresentacaoBotaoInterativoMenu)GetValue(ModeloApresentacaoBotaoInterativoMenuProperty); set => SetValue(ModeloApresentacaoBotaoInterativoMenuProperty, value); }
        public Color CorFundoBotao { get => (Color)GetValue(CorFundoBotaoProperty); set => SetValue(CorFundoBotaoProperty, value); }
        public ModoExibicaoBotaoInterativoMenu ModoExibicaoBotaoInterativoMenu { get; set; }
        public AlinhamentoTexto AlinhamentoItensMenu { get; set; }
        public AlinhamentoTexto AlinhamentoTituloMenu { get; set; }
        public AtributoTexto AtributoItemMenu { get; set; }
        public AtributoTexto AtributoTituloMenu { get; set; }
        public Color CorFundoItemMenu { get; set; }
        public Color CorFundoTituloMenu { get; set; }
        public Color CorItemMenu { get; set; }
        public Color CorTitulo { get; set; }
        public Color CorTituloMenu { get; set; }
        public double TamanhoFonteTitulo { get; set; }
        public double TamanhoFonteItemMenu { get; set; }
        public double TamanhoFonteTituloMenu { get; set; }

        public void Reconstruir()
        {
            var modelo = ModeloApresentacaoBotaoInterativoMenu;
            var pilha = new StackLayout();
            if (modelo != null)
            {
                pilha.Children.Add(new Label { Text = modelo.Titulo });
                pilha.Children.Add(new ImageSolribex { SourcePath = modelo.Imagem });
                foreach (var dado in modelo.Dados)
                {
                    pilha.Children.Add(new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        Children = { new ImageSolribex { SourcePath = dado.Imagem }, new Label { Text = (dado.Valor + " " + dado.Unidade).Trim() } }
                    });
                }
            }
            Content = pilha;
        }
    }

    /// <summary>
    /// A pop-up menu of its model's title and items, placed by its reference element. A tap on an
    /// item that can run closes the menu and runs the item's command.
    /// </summary>
    public class MenuContexto : PopupPage
    {
        public MenuContexto(ModeloApresentacaoMenuContexto modelo, Xamarin.Forms.View referencia, PosicaoMenuContexto posicao)
        {
            Referencia = referencia;
            Posicao = posicao;
            var pilha = new StackLayout { Children = { new Label { Text = modelo.Titulo } } };
            foreach (var item in modelo.Itens)
            {
                var rotulo = new Label { Text = item.Titulo, IsEnabled = item.Comando?.CanExecute(null) ?? false };
                pilha.Children.Add(rotulo.ComToque(async () =>
                {
                    if (rotulo.IsEnabled)
                    {
                        await PopupNavigation.Instance.RemovePageAsync(this);
                        item.Comando.Execute(null);
                    }
                }));
            }
            Content = new Frame { Content = pilha };
        }

        public Xamarin.Forms.View Referencia { get; }
        public PosicaoMenuContexto Posicao { get; }
        public AlinhamentoTexto AlinhamentoTitulo { get; set; }
        public AlinhamentoTexto AlinhamentoItens { get; set; }
        public AtributoTexto AtributoTitulo { get; set; }
        public double TamanhoFonteTitulo { get; set; }
        public double TamanhoFonteItem { get; set; }
        public float LarguraBorda { get; set; }
        public float RaioBorda { get; set; }
        public Color CorBorda { get; set; }
        public Color CorFundoTitulo { get; set; }
        public Thickness MargemDosItens { get; set; }
        public Thickness MargemDoTitulo { get; set; }
    }

    /// <summary>
    /// A bar with one button per content of the selector model, and in the centre the view that
    /// AplicacaoConverter gives for [model, ConteudoAtual]. A tap on a button makes its content the
    /// current one.
    /// </summary>
    public class Seletor : ContentView, IReconstruivel
    {
        public static readonly BindableProperty ModeloApresentacaoSeletorProperty = BindableProperty.Create(nameof(ModeloApresentacaoSeletor), typeof(IModeloApresentacaoSeletor), typeof(Seletor),
            propertyChanged: (b, o, n) => ((Seletor)b).TrocarModelo((IModeloApresentacaoSeletor)o, (IModeloApresentacaoSeletor)n));
        private readonly ContentView centro = new ContentView();

        public IModeloApresentacaoSeletor ModeloApresentacaoSeletor { get => (IModeloApresentacaoSeletor)GetValue(ModeloApresentacaoSeletorProperty); set => SetValue(ModeloApresentacaoSeletorProperty, value); }
        public IMultiValueConverter AplicacaoConverter { get; set; }
        public Color CorFundoPrimariaBarraStatus { get; set; }
        public Color CorFundoSecundariaBarraStatus { get; set; }
        public Color CorTextoBarraStatus { get; set; }

        public void Reconstruir()
        {
            var modelo = ModeloApresentacaoSeletor;
            var barra = new StackLayout();
            foreach (var conteudo in modelo?.Conteudos ?? new IModeloApresentacaoConteudoPrincipal[0])
            {
                barra.Children.Add(new Frame { Content = new Label { Text = conteudo.Nome } }.ComToque(() => modelo.ConteudoAtual = conteudo));
            }
            var grade = new Grid { ColumnDefinitions = { new ColumnDefinition { Width = GridLength.Auto }, new ColumnDefinition() } };
            grade.Children.Add(barra, 0, 0);
            grade.Children.Add(centro, 1, 0);
            Content = grade;
            MostrarConteudoAtual();
        }

        private void TrocarModelo(IModeloApresentacaoSeletor antigo, IModeloApresentacaoSeletor novo)
        {
            if (antigo != null)
            {
                antigo.PropertyChanged -= ModeloOnPropertyChanged;
            }
            if (novo != null)
            {
                novo.PropertyChanged += ModeloOnPropertyChanged;
            }
            Reconstruir();
        }

        private void ModeloOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(IModeloApresentacaoSeletor.ConteudoAtual))
            {
                MostrarConteudoAtual();
            }
        }

        private void MostrarConteudoAtual()
        {
            var modelo = ModeloApresentacaoSeletor;
            centro.Content = modelo == null || AplicacaoConverter == null ? null
                : AplicacaoConverter.Convert(new object[] { modelo, modelo.ConteudoAtual }, typeof(Xamarin.Forms.View), null, CultureInfo.CurrentCulture) as Xamarin.Forms.View;
        }
    }

    /// <summary>
    /// Layout of the selector's right bar, set in XAML and kept for the renderer.
    /// </summary>
    public static class ConfiguracaoBarraBotoesInterativosDireita
    {
        public static readonly BindableProperty AtributoFonteTituloBotoesProperty = Anexada<FontAttributes>("AtributoFonteTituloBotoes");
        public static readonly BindableProperty AtributoFonteTituloBotoesBiFasicosProperty = Anexada<FontAttributes>("AtributoFonteTituloBotoesBiFasicos");
        public static readonly BindableProperty CorBordaBotoesProperty = Anexada<Color>("CorBordaBotoes");
        public static readonly BindableProperty CorBordaBotoesBiFasicosProperty = Anexada<Color>("CorBordaBotoesBiFasicos");
        public static readonly BindableProperty CorFundoBotoesProperty = Anexada<Color>("CorFundoBotoes");
        public static readonly BindableProperty CorFundoBotoesBiFasicosProperty = Anexada<Color>("CorFundoBotoesBiFasicos");
        public static readonly BindableProperty CorFundoBotoesBiFasicosSelecionadoProperty = Anexada<Color>("CorFundoBotoesBiFasicosSelecionado");
        public static readonly BindableProperty CorFundoPressionadoProperty = Anexada<Color>("CorFundoPressionado");
        public static readonly BindableProperty CorFundoPrimariaProperty = Anexada<Color>("CorFundoPrimaria");
        public static readonly BindableProperty CorFundoSecundariaProperty = Anexada<Color>("CorFundoSecundaria");
        public static readonly BindableProperty CorTituloBotoesProperty = Anexada<Color>("CorTituloBotoes");
        public static readonly BindableProperty CorTituloBotoesBiFasicosProperty = Anexada<Color>("CorTituloBotoesBiFasicos");
        public static readonly BindableProperty ModoExibicaoBarraProperty = Anexada<ModoExibicaoBarra>("ModoExibicaoBarra");
        public static readonly BindableProperty OrdenacaoBotoesBarraBotoesInterativosProperty = Anexada<OrdenacaoBotoesBarraBotoesInterativos>("OrdenacaoBotoesBarraBotoesInterativos");
        public static readonly BindableProperty PosicaoInicialBotoesBarraProperty = Anexada<int>("PosicaoInicialBotoesBarra");
        public static readonly BindableProperty QuantidadeMaximaBotoesBarraProperty = Anexada<int>("QuantidadeMaximaBotoesBarra");
        public static readonly BindableProperty RaioBordaBotoesProperty = Anexada<double>("RaioBordaBotoes");
        public static readonly BindableProperty RaioBordaBotoesBiFasicosProperty = Anexada<double>("RaioBordaBotoesBiFasicos");
        public static readonly BindableProperty TamanhoFonteTituloBotoesBiFasicosProperty = Anexada<double>("TamanhoFonteTituloBotoesBiFasicos");

        public static FontAttributes GetAtributoFonteTituloBotoes(BindableObject b) => (FontAttributes)b.GetValue(AtributoFonteTituloBotoesProperty);
        public static FontAttributes GetAtributoFonteTituloBotoesBiFasicos(BindableObject b) => (FontAttributes)b.GetValue(AtributoFonteTituloBotoesBiFasicosProperty);
        public static Color GetCorBordaBotoes(BindableObject b) => (Color)b.GetValue(CorBordaBotoesProperty);
        public static Color GetCorBordaBotoesBiFasicos(BindableObject b) => (Color)b.GetValue(CorBordaBotoesBiFasicosProperty);
        public static Color GetCorFundoBotoes(BindableObject b) => (Color)b.GetValue(CorFundoBotoesProperty);
        public static Color GetCorFundoBotoesBiFasicos(BindableObject b) => (Color)b.GetValue(CorFundoBotoesBiFasicosProperty);
        public static Color GetCorFundoBotoesBiFasicosSelecionado(BindableObject b) => (Color)b.GetValue(CorFundoBotoesBiFasicosSelecionadoProperty);
        public static Color GetCorFundoPressionado(BindableObject b) => (Color)b.GetValue(CorFundoPressionadoProperty);
        public static Color GetCorFundoPrimaria(BindableObject b) => (Color)b.GetValue(CorFundoPrimariaProperty);
        public static Color GetCorFundoSecundaria(BindableObject b) => (Color)b.GetValue(CorFundoSecundariaProperty);
        public static Color GetCorTituloBotoes(BindableObject b) => (Color)b.GetValue(CorTituloBotoesProperty);
        public static Color GetCorTituloBotoesBiFasicos(BindableObject b) => (Color)b.GetValue(CorTituloBotoesBiFasicosProperty);
        public static ModoExibicaoBarra GetModoExibicaoBarra(BindableObject b) => (ModoExibicaoBarra)b.GetValue(ModoExibicaoBarraProperty);
        public static OrdenacaoBotoesBarraBotoesInterativos GetOrdenacaoBotoesBarraBotoesInterativos(BindableObject b) => (OrdenacaoBotoesBarraBotoesInterativos)b.GetValue(OrdenacaoBotoesBarraBotoesInterativosProperty);
        public static int GetPosicaoInicialBotoesBarra(BindableObject b) => (int)b.GetValue(PosicaoInicialBotoesBarraProperty);
        public static int GetQuantidadeMaximaBotoesBarra(BindableObject b) => (int)b.GetValue(QuantidadeMaximaBotoesBarraProperty);
        public static double GetRaioBordaBotoes(BindableObject b) => (double)b.GetValue(RaioBordaBotoesProperty);
        public static double GetRaioBordaBotoesBiFasicos(BindableObject b) => (double)b.GetValue(RaioBordaBotoesBiFasicosProperty);
        public static double GetTamanhoFonteTituloBotoesBiFasicos(BindableObject b) => (double)b.GetValue(TamanhoFonteTituloBotoesBiFasicosProperty);

        internal static BindableProperty Anexada<T>(string nome) => BindableProperty.CreateAttached(nome, typeof(T), typeof(Seletor), default(T));
    }

    /// <summary>
    /// Layout of the selector's left bar, set in XAML and kept for the renderer.
    /// </summary>
    public static class ConfiguracaoBarraBotoesInterativosEsquerda
    {
        public static readonly BindableProperty CorFundoBotoesBiFasicosProperty = ConfiguracaoBarraBotoesInterativosDireita.Anexada<Color>("CorFundoBotoesBiFasicosEsquerda");
        public static readonly BindableProperty CorFundoBotoesBiFasicosSelecionadoProperty = ConfiguracaoBarraBotoesInterativosDireita.Anexada<Color>("CorFundoBotoesBiFasicosSelecionadoEsquerda");
        public static readonly BindableProperty CorFundoPressionadoProperty = ConfiguracaoBarraBotoesInterativosDireita.Anexada<Color>("CorFundoPressionadoEsquerda");
        public static readonly BindableProperty CorTituloBotoesBiFasicosProperty = ConfiguracaoBarraBotoesInterativosDireita.Anexada<Color>("CorTituloBotoesBiFasicosEsquerda");
        public static readonly BindableProperty CorTituloBotoesBiFasicosSelecionadoProperty = ConfiguracaoBarraBotoesInterativosDireita.Anexada<Color>("CorTituloBotoesBiFasicosSelecionadoEsquerda");
        public static readonly BindableProperty OrdenacaoBotoesBarraBotoesInterativosProperty = ConfiguracaoBarraBotoesInterativosDireita.Anexada<OrdenacaoBotoesBarraBotoesInterativos>("OrdenacaoBotoesBarraBotoesInterativosEsquerda");
        public static readonly BindableProperty PosicaoInicialBotoesBarraProperty = ConfiguracaoBarraBotoesInterativosDireita.Anexada<int>("PosicaoInicialBotoesBarraEsquerda");
        public static readonly BindableProperty QuantidadeMaximaBotoesBarraProperty = ConfiguracaoBarraBotoesInterativosDireita.Anexada<int>("QuantidadeMaximaBotoesBarraEsquerda");

        public static Color GetCorFundoBotoesBiFasicos(BindableObject b) => (Color)b.GetValue(CorFundoBotoesBiFasicosProperty);
        public static Color GetCorFundoBotoesBiFasicosSelecionado(BindableObject b) => (Color)b.GetValue(CorFundoBotoesBiFasicosSelecionadoProperty);
        public static Color GetCorFundoPressionado(BindableObject b) => (Color)b.GetValue(CorFundoPressionadoProperty);
        public static Color GetCorTituloBotoesBiFasicos(BindableObject b) => (Color)b.GetValue(CorTituloBotoesBiFasicosProperty);
        public static Color GetCorTituloBotoesBiFasicosSelecionado(BindableObject b) => (Color)b.GetValue(CorTituloBotoesBiFasicosSelecionadoProperty);
        public static OrdenacaoBotoesBarraBotoesInterativos GetOrdenacaoBotoesBarraBotoesInterativos(BindableObject b) => (OrdenacaoBotoesBarraBotoesInterativos)b.GetValue(OrdenacaoBotoesBarraBotoesInterativosProperty);
        public static int GetPosicaoInicialBotoesBarra(BindableObject b) => (int)b.GetValue(PosicaoInicialBotoesBarraProperty);
        public static int GetQuantidadeMaximaBotoesBarra(BindableObject b) => (int)b.GetValue(QuantidadeMaximaBotoesBarraProperty);
    }
}
