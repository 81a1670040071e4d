/*
 * Builds in code the vehicle-guide report panel: a grey grid with four white framed panels for
 * worked time, distance, alarms and the work map. InitializeComponent registers value converters,
 * lays out the outer grid, and sets it as Content. Each CriarQuadro method returns a Frame that is
 * already placed in the outer grid and filled with its own inner grid. Live values come from
 * bindings whose source is this control and whose paths start at its Conteudo property. Shared
 * static helpers create the labels, images, frames and lines and fix grid position and
 * star-weighted sizes.
 */
using System;

namespace Solribex.Maquina.Controladores.Guide.View.Principal.ModuloVeiculoGuia
{

    using Solribex.Presentation.View.Components.XamarinForms;
    using Solribex.Presentation.View.Components.XamarinForms.Maquina.Components;
    using Solribex.Presentation.View.Layout.XamarinForms.Controls;
    using Solribex.Maquina.Controladores.Guide.Conversor;

    using Xamarin.Forms;
    using Xamarin.Forms.Shapes;

    using Point = Xamarin.Forms.Point;

    public partial class ConteudoCentralRelatorioVeiculoGuia : ContentView, IDisposable
    {
        /// <summary>
        /// Shared palette: the text colour is also used for the divider lines, the button colour is
        /// the false state of the boolean converter, and the highlight colour is its true state.
        /// </summary>
        private static readonly Color CorTexto = Color.FromRgb(50, 50, 50);
        private static readonly Color CorFundo = Color.FromRgb(239, 239, 239);
        private static readonly Color CorBotao = Color.FromRgb(250, 250, 250);
        private static readonly Color CorDestaque = Color.FromRgb(246, 165, 0);

        /// <summary>
        /// Must run only once per instance, because adding an existing key to Resources throws.
        /// </summary>
        private void InitializeComponent()
        {
            conteudoCentralRelatorioRoot = this;
            SetValue(NavigationPage.HasNavigationBarProperty, false);

            Resources.Add("velocidadeParaStringConverter", new ConverterVelocidadeParaString());
            Resources.Add("BooleanToColorConverter", new BooleanToColorConverter
            {
                ColorWhenFalse = CorBotao,
                ColorWhenTrue = CorDestaque
            });
            Resources.Add("converterKilometerParaString", new ConverterKilometerParaString());
            Resources.Add("converterVelocidadeParaFloat", new ConverterVelocidadeParaFloat());

            var gradePrincipal = new ProportionalGrid
            {
                BackgroundColor = CorFundo,
                ColumnDefinitions = Colunas(27.5, 474, 24, 467, 27.5),
                RowDefinitions = Linhas(43, 260, 24, 187, 24, 187, 43)
            };

            gradePrincipal.Children.Add(CriarQuadroTempo());
            gradePrincipal.Children.Add(CriarQuadroDistancia());
            gradePrincipal.Children.Add(CriarQuadroAlarmes());
            gradePrincipal.Children.Add(CriarQuadroMapa());

            Content = gradePrincipal;
        }

        /// <summary>
        /// Places the time panel at outer row 1, column 1, with a title, a divider and a stacked
        /// chart bound one-way to Conteudo.TempoOperacionalVeiculo.
        /// </summary>
        private Frame CriarQuadroTempo()
        {
            var moldura = CriarMoldura();
            Posicionar(moldura, 1, 1);

            var grade = new ProportionalGrid
            {
                ColumnDefinitions = Colunas(28, 236, 179, 28),
                RowDefinitions = Linhas(20, 39, 1, 24, 155, 20)
            };

            var titulo = CriarRotulo("Tempo Total Trabalhado", 20, TextAlignment.Center);
            Posicionar(titulo, 1, 1);
            grade.Children.Add(titulo);

            var linha = CriarLinha();
            Posicionar(linha, 2, 1);
            grade.Children.Add(linha);

            var grafico = new StackedChartUI();
            // The chart spans columns 1 and 2 (236 + 179), while the title and line use only
            // column 1.
            Posicionar(grafico, 4, 1, 2);
            grafico.SetBinding(StackedChartUI.ElementsCollectionProperty,
                new Binding("Conteudo.TempoOperacionalVeiculo", BindingMode.OneWay, source: this));
            grade.Children.Add(grafico);

            moldura.Content = grade;
            return moldura;
        }

        /// <summary>
        /// Places the distance panel at outer row 3, column 1; applied and travelled distance are
        /// shown as bound text next to fixed captions.
        /// </summary>
        private Frame CriarQuadroDistancia()
        {
            var moldura = CriarMoldura();
            Posicionar(moldura, 3, 1);

            var grade = new ProportionalGrid
            {
                ColumnDefinitions = Colunas(32, 58, 291, 58, 32),
                RowDefinitions = Linhas(19, 39, 1, 28, 75, 25)
            };

            var titulo = CriarRotulo("Distância Total Trabalhada", 20, TextAlignment.Start);
            Posicionar(titulo, 1, 1, 2);
            grade.Children.Add(titulo);

            var linha = CriarLinha();
            Posicionar(linha, 2, 1, 2);
            grade.Children.Add(linha);

            // Two-by-two layout: captions go in column 0 and values in column 2, with column 1
            // (32) as a gap; rows 0 and 2 hold the entries and row 1 (13) separates them.
            var gradeValores = new ProportionalGrid
            {
                ColumnDefinitions = Colunas(118, 32, 141),
                RowDefinitions = Linhas(31, 13, 31)
            };
            // Spans columns 1 to 3 of the panel grid (58 + 291 + 58 = 407 of 471).
            Posicionar(gradeValores, 4, 1, 3);

            var rotuloAplicada = CriarRotulo("Aplicada", 28, TextAlignment.Center, true);
            Posicionar(rotuloAplicada, 0, 0);
            gradeValores.Children.Add(rotuloAplicada);

            var valorAplicada = CriarRotuloVinculado("Conteudo.ModeloAplicacaoControladorVeiculoGuia.Indicadores.DistanciaAplicada");
            Posicionar(valorAplicada, 2, 0);
            gradeValores.Children.Add(valorAplicada);

            var rotuloPercorrida = CriarRotulo("Percorrida", 28, TextAlignment.Center, true);
            Posicionar(rotuloPercorrida, 0, 2);
            gradeValores.Children.Add(rotuloPercorrida);

            var valorPercorrida = CriarRotuloVinculado("Conteudo.ModeloAplicacaoControladorVeiculoGuia.Indicadores.DistanciaPercorrida");
            Posicionar(valorPercorrida, 2, 2);
            gradeValores.Children.Add(valorPercorrida);

            grade.Children.Add(gradeValores);

            moldura.Content = grade;
            return moldura;
        }

        /// <summary>
        /// Places the alarm panel at outer row 5, column 1, with two alarm blocks side by side.
        /// </summary>
        private Frame CriarQuadroAlarmes()
        {
            var moldura = CriarMoldura();
            Posicionar(moldura, 5, 1);

            var grade = new ProportionalGrid
            {
                ColumnDefinitions = Colunas(12.5, 19.5, 95, 331.5, 15.5),
                RowDefinitions = Linhas(19, 39, 1, 28, 234, 25)
            };

            var titulo = CriarRotulo("Lista Total de Alarmes", 20, TextAlignment.Start);
            Posicionar(titulo, 1, 1, 3);
            grade.Children.Add(titulo);

            var linha = CriarLinha();
            Posicionar(linha, 2, 1, 2);
            grade.Children.Add(linha);

            // Column 0 (234) holds the first alarm and column 2 (196) the second; column 1 is the
            // gap.
            var gradeAlarmes = new ProportionalGrid
            {
                ColumnDefinitions = Colunas(234, 16, 196)
            };
            Posicionar(gradeAlarmes, 4, 1, 3);

            // The icon and the total are fixed strings passed in, not bound values; the two column
            // sets differ only in their leading weight.
            gradeAlarmes.Children.Add(CriarAlarme(0, Colunas(45.5, 24.1, 8, 62, 8, 41),
                "Baixa de Satélites",
                "Solribex.Maquina.Controladores.Guide.Imagens.icone_baixa_satelite_novo.png",
                "20"));

            gradeAlarmes.Children.Add(CriarAlarme(2, Colunas(26.5, 24, 8, 62, 8, 41),
                "Sem Sinal GPS",
                "Solribex.Maquina.Controladores.Guide.Imagens.icone_sem_sinal_gps_novo.png",
                "01"));

            grade.Children.Add(gradeAlarmes);

            moldura.Content = grade;
            return moldura;
        }

        /// <summary>
        /// Builds one alarm block with a bold title across all six columns on row 0, and the icon,
        /// the word Total and the count on row 2 in columns 1, 3 and 5. Columns 2 and 4 (weight 8)
        /// space them apart. Only the column is set on the block, so it stays in row 0 of its
        /// parent.
        /// </summary>
        private static ProportionalGrid CriarAlarme(int coluna, ColumnDefinitionCollection colunas, string titulo, string icone, string total)
        {
            var grade = new ProportionalGrid
            {
                ColumnDefinitions = colunas,
                RowDefinitions = Linhas(31, 13, 31)
            };
            Grid.SetColumn(grade, coluna);

            var rotuloTitulo = CriarRotulo(titulo, 28, TextAlignment.Center, true);
            Posicionar(rotuloTitulo, 0, 0, 6);
            grade.Children.Add(rotuloTitulo);

            var imagem = CriarImagem(icone);
            Posicionar(imagem, 2, 1);
            grade.Children.Add(imagem);

            var rotuloTotal = CriarRotulo("Total", 24, TextAlignment.Center);
            Posicionar(rotuloTotal, 2, 3);
            grade.Children.Add(rotuloTotal);

            var valorTotal = CriarRotulo(total, 28, TextAlignment.Center, true);
            Posicionar(valorTotal, 2, 5);
            grade.Children.Add(valorTotal);

            return grade;
        }

        /// <summary>
        /// Places the map panel at outer row 1, column 3, and gives it five rows (1 to 5). This
        /// covers 260 + 24 + 187 + 24 + 187 = 682 of 768, so it matches the three stacked panels
        /// and their gaps.
        /// </summary>
        private Frame CriarQuadroMapa()
        {
            var moldura = CriarMoldura();
            Posicionar(moldura, 1, 3);
            // Posicionar only sets column spans, so the row span is set here.
            Grid.SetRowSpan(moldura, 5);

            var grade = new ProportionalGrid
            {
                ColumnDefinitions = Colunas(20, 153, 291),
                RowDefinitions = Linhas(27, 39, 1, 24, 470, 24, 32, 8, 37, 20)
            };

            var titulo = CriarRotulo("Mapa Trabalho", 20, TextAlignment.Center);
            Posicionar(titulo, 1, 1);
            grade.Children.Add(titulo);

            var linha = CriarLinha();
            Posicionar(linha, 2, 1);
            grade.Children.Add(linha);

            var gradeMapa = new ProportionalGrid
            {
                BackgroundColor = Color.White
            };
            // The map area fills all three columns of row 4, weight 470 of the 682 row total.
            Posicionar(gradeMapa, 4, 0, 3);

            var mapa = new MapaShapeMaquinaUI
            {
                BackgroundColor = Color.White
            };
            // The map instance is kept in a member so other code in the class can reach it
            // directly.
            MapaShapeMaquinaUiComponent = mapa;

            // The six telemetry collections use the binding's default mode for each target
            // property; the two shape collections below are bound explicitly one-way.
            mapa.SetBinding(MapaShapeMaquinaUI.ColecaoDeColecaoTelemetriaContinuaProperty,
                new Binding("Conteudo.ConfiguracaoVeiculo.MonitorDispositivos.ColecaoDeColecaoTelemetriaContinua", source: this));
            mapa.SetBinding(MapaShapeMaquinaUI.ColecaoDeColecaoTelemetriaContinuaResumidaProperty,
                new Binding("Conteudo.ConfiguracaoVeiculo.MonitorDispositivos.ColecaoDeColecaoTelemetriaContinuaResumida", source: this));
            mapa.SetBinding(MapaShapeMaquinaUI.ColecaoDeColecaoTelemetriaIntermitenteProperty,
                new Binding("Conteudo.ConfiguracaoVeiculo.MonitorDispositivos.ColecaoDeColecaoTelemetriaIntermitente", source: this));
            mapa.SetBinding(MapaShapeMaquinaUI.ColecaoDeColecaoTelemetriaIntermitenteResumidaProperty,
                new Binding("Conteudo.ConfiguracaoVeiculo.MonitorDispositivos.ColecaoDeColecaoTelemetriaIntermitenteResumida", source: this));
            mapa.SetBinding(MapaShapeMaquinaUI.ColecaoDeColecaoTelemetriaPontualProperty,
                new Binding("Conteudo.ConfiguracaoVeiculo.MonitorDispositivos.ColecaoDeColecaoTelemetriaPontual", source: this));
            mapa.SetBinding(MapaShapeMaquinaUI.ColecaoDeColecaoTelemetriaPontualResumidaProperty,
                new Binding("Conteudo.ConfiguracaoVeiculo.MonitorDispositivos.ColecaoDeColecaoTelemetriaPontualResumida", source: this));
            mapa.SetBinding(MapaShapeMaquinaUI.ColecaoDeInformacaoShapeLinhaMutableProperty,
                new Binding("Conteudo.ConfiguracaoVeiculo.ModeloAplicacaoControladorVeiculoGuia.ColecaoDeInformacaoShapeLinhaMutable", BindingMode.OneWay, source: this));
            mapa.SetBinding(MapaShapeMaquinaUI.ColecaoDeInformacaoShapePontoMutableProperty,
                new Binding("Conteudo.ConfiguracaoVeiculo.ModeloAplicacaoControladorVeiculoGuia.ColecaoDeInformacaoShapePontoMutable", BindingMode.OneWay, source: this));

            gradeMapa.Children.Add(mapa);
            grade.Children.Add(gradeMapa);

            var rotuloAmpliar = CriarRotulo("Ampliar Mapa", 28, TextAlignment.Center, true);
            Posicionar(rotuloAmpliar, 6, 0, 3);
            grade.Children.Add(rotuloAmpliar);

            // Symmetric weights 106, 86, 80, 86, 106 centre the two buttons in columns 1 and 3,
            // with column 2 between them.
            var gradeBotoes = new ProportionalGrid
            {
                ColumnDefinitions = Colunas(106, 86, 80, 86, 106)
            };
            Posicionar(gradeBotoes, 8, 0, 3);

            gradeBotoes.Children.Add(CriarBotaoZoom(1, "BtnZoomIn",
                "Solribex.Maquina.Controladores.Guide.Imagens.icone_zoom_in_novo.png"));
            gradeBotoes.Children.Add(CriarBotaoZoom(3, "BtnZoomOut",
                "Solribex.Maquina.Controladores.Guide.Imagens.icone_zoom_out_novo.png"));

            grade.Children.Add(gradeBotoes);

            moldura.Content = grade;
            return moldura;
        }

        /// <summary>
        /// The frame itself acts as the button: a tap gesture's Command is bound to the property
        /// named by comando on this control, so that name must match a command property for the tap
        /// to do anything.
        /// </summary>
        private Frame CriarBotaoZoom(int coluna, string comando, string icone)
        {
            var botao = new Frame
            {
                Margin = new Thickness(0),
                Padding = new Thickness(0),
                BackgroundColor = CorBotao,
                BorderColor = Color.Transparent,
                CornerRadius = 0f
            };
            Grid.SetColumn(botao, coluna);

            var toque = new TapGestureRecognizer();
            toque.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(comando, source: this));
            botao.GestureRecognizers.Add(toque);

            botao.Content = CriarImagem(icone);
            return botao;
        }

        /// <summary>
        /// Instance method, unlike CriarRotulo, because the binding source is this control. The
        /// bound text goes on a single 28-point Span inside a FormattedString, and the label
        /// centres it both ways.
        /// </summary>
        private ProportionalLabel CriarRotuloVinculado(string caminho)
        {
            var trecho = new Span
            {
                FontSize = 28
            };
            trecho.SetBinding(Span.TextProperty, new Binding(caminho, BindingMode.OneWay, source: this));
            trecho.TextColor = CorTexto;

            var texto = new FormattedString();
            texto.Spans.Add(trecho);

            return new ProportionalLabel
            {
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                FormattedText = texto
            };
        }

        /// <summary>
        /// The vertical alignment is always centred, and bold is applied only when asked, so plain
        /// labels keep the default font attributes.
        /// </summary>
        private static ProportionalLabel CriarRotulo(string texto, double tamanhoFonte, TextAlignment alinhamento, bool negrito = false)
        {
            var rotulo = new ProportionalLabel
            {
                FontSize = tamanhoFonte,
                HorizontalTextAlignment = alinhamento,
                Text = texto,
                TextColor = CorTexto,
                VerticalTextAlignment = TextAlignment.Center
            };
            if (negrito)
            {
                rotulo.FontAttributes = FontAttributes.Bold;
            }
            return rotulo;
        }

        /// <summary>
        /// The source is given as a resource path string; both axes use CenterAndExpand so the icon
        /// stays centred in its cell or frame.
        /// </summary>
        private static ImageSolribex CriarImagem(string recurso)
        {
            return new ImageSolribex
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Source = recurso,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
        }

        /// <summary>
        /// The margin and padding are zero, so the inner grid's star weights alone set the spacing
        /// inside each panel.
        /// </summary>
        private static Frame CriarMoldura()
        {
            return new Frame
            {
                Margin = new Thickness(0),
                Padding = new Thickness(0),
                BackgroundColor = Color.White
            };
        }

        /// <summary>
        /// No start or end points are set, so what shows is the background colour filling the grid
        /// cell; the weight-1 row is what keeps it thin.
        /// </summary>
        private static Line CriarLinha()
        {
            return new Line
            {
                BackgroundColor = CorTexto
            };
        }

        /// <summary>
        /// Sets the row and the column, and a column span only when it is above 1; row spans must
        /// be set separately.
        /// </summary>
        private static void Posicionar(BindableObject elemento, int linha, int coluna, int colunasOcupadas = 1)
        {
            Grid.SetRow(elemento, linha);
            Grid.SetColumn(elemento, coluna);
            if (colunasOcupadas > 1)
            {
                Grid.SetColumnSpan(elemento, colunasOcupadas);
            }
        }

        /// <summary>
        /// Every weight becomes a proportional star width, and each call returns a new collection,
        /// so no two grids share definitions. With no weights the collection is empty.
        /// </summary>
        private static ColumnDefinitionCollection Colunas(params double[] pesos)
        {
            var colunas = new ColumnDefinitionCollection();
            foreach (var peso in pesos)
            {
                colunas.Add(new ColumnDefinition { Width = new GridLength(peso, GridUnitType.Star) });
            }
            return colunas;
        }

        /// <summary>
        /// Row counterpart of Colunas: each weight becomes a star height in a new collection.
        /// </summary>
        private static RowDefinitionCollection Linhas(params double[] pesos)
        {
            var linhas = new RowDefinitionCollection();
            foreach (var peso in pesos)
            {
                linhas.Add(new RowDefinition { Height = new GridLength(peso, GridUnitType.Star) });
            }
            return linhas;
        }
    }
}
