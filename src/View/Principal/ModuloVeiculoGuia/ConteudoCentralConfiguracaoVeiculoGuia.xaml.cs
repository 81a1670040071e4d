/*
 * Builds a settings view with three buttons (application, GPS and vehicle), and each one opens a
 * context-menu popup anchored below it. The constructor stores the view model and wraps three
 * async open routines in commands. It then builds each module once before loading the XAML. Each
 * module pairs a button presentation model (title, image and data rows) with a MenuContexto whose
 * items run commands taken from the view model. Every later open rebuilds its module, so the menu
 * and the shown values are read again from the view model. The Bool flags are true while an open
 * runs and false after the popup push returns.
 */
namespace Solribex.Maquina.Controladores.Guide.View.Principal.ModuloVeiculoGuia
{
    using System;
    using System.Collections.ObjectModel;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using Solribex.Maquina.Controladores.Guide.Core.ViewModel.Principal.ModuloVeiculoGuia;
    using Solribex.Presentation.View;
    using Solribex.Presentation.View.Components.Application;
    using Solribex.Presentation.View.Layout.XamarinForms.Seletor;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    /// <summary>
    /// Define a classe <see cref="ConteudoCentralConfiguracaoVeiculoGuia"/>.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConteudoCentralConfiguracaoVeiculoGuia : ContentView
    {
        #region Fields

        /// <summary>
        /// Define o campo <see cref="menuContextoAplicativo"/>.
        /// </summary>
        private MenuContexto menuContextoAplicativo;

        /// <summary>
        /// Define o campo <see cref="menuContextoVeiculo"/>.
        /// </summary>
        private MenuContexto menuContextoVeiculo;

        /// <summary>
        /// Define o campo <see cref="menuContextoGps"/>.
        /// </summary>
        private MenuContexto menuContextoGps;
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ConteudoCentralConfiguracaoVeiculoGuia"/> class.
        /// </summary>
        /// <param name="modeloApresentacao">The modeloApresentacao<see cref="ConteudoCentralConfiguracaoVeiculoGuiaViewModel"/>.</param>
        public ConteudoCentralConfiguracaoVeiculoGuia(ConteudoCentralConfiguracaoVeiculoGuiaViewModel modeloApresentacao)
        {
            // Fails at once on a null view model, since every module builder dereferences Conteudo
            // for its commands and values.
            Solribex.Validation.Requires.NotNull(modeloApresentacao, nameof(modeloApresentacao));

            // Conteudo must be assigned before CriarModulosDeTela, which reads its commands, GPS
            // figures and vehicle parameters.
            this.Conteudo = modeloApresentacao;
            // Each command wraps one async open routine with OneAtTime synchronization. The
            // Clicked handlers at the end call these commands rather than the routines directly.
            this.ComandoPopUpAplicativoGuia = new SynchronizedCommand(this.TaskAbrirPopUpAplicativo, SynchronizationBehavior.OneAtTime, true);
            this.ComandoPopUpGpsGuia = new SynchronizedCommand(this.TaskAbrirPopUpGpsGuia, SynchronizationBehavior.OneAtTime, true);
            this.ComandoPopUpVeiculoGuia = new SynchronizedCommand(this.TaskAbrirPopUpVeiculoGuia, SynchronizationBehavior.OneAtTime, true);
            // Builds all three modules once, so the presentation-model properties hold values from
            // the start. Each module is rebuilt again on every open.
            this.CriarModulosDeTela();

            this.InitializeComponent();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets o ComandoPopUpAplicativoGuia.
        /// Metodo para o botão de opção do aplicativo
        /// </summary>
        public ICommand ComandoPopUpAplicativoGuia { get; }

        /// <summary>
        /// Gets o ComandoPopUpGpsGuia.
        /// Metodo para o botão de opção do painel geral visualizando o Gps
        /// </summary>
        public ICommand ComandoPopUpGpsGuia { get; }

        /// <summary>
        /// Gets o ComandoPopUpVeiculoGuia.
        /// Metodo para o botão de opção do painel geral visualizando o Veiculo
        /// </summary>
        public ICommand ComandoPopUpVeiculoGuia { get; }

        /// <summary>
        /// Gets or sets a propriedade modeloApresentacaoInformacaoDoAplicativo.
        /// </summary>
        public ModeloApresentacaoBotaoInterativoMenu ModeloApresentacaoInformacaoDoAplicativo { get; set; }

        /// <summary>
        /// Gets or sets a propriedade modeloApresentacaoInformacaoDoGps.
        /// </summary>
        public ModeloApresentacaoBotaoInterativoMenu ModeloApresentacaoInformacaoDoGps { get; set; }

        /// <summary>
        /// Gets or sets a propriedade modeloApresentacaoVeiculo.
        /// </summary>
        public ModeloApresentacaoBotaoInterativoMenu ModeloApresentacaoVeiculo { get; set; }


        /// <summary>
        /// Gets or sets a propriedade boolConverterColorAplicativo.
        /// </summary>
        public bool BoolConverterColorAplicativo { get; set; }

        /// <summary>
        /// Gets or sets a propriedade boolConverterColorGPS.
        /// </summary>
        public bool BoolConverterColorGPS { get; set; }

        /// <summary>
         /// Gets or sets a propriedade boolConverterColorVeiculo.
         /// </summary>
        public bool BoolConverterColorVeiculo { get; set; }

        /// <summary>
        /// Gets the Conteudo.
        /// </summary>
        public ConteudoCentralConfiguracaoVeiculoGuiaViewModel Conteudo { get; }
        #endregion

        #region Methods

        /// <summary>
        /// The three builders are independent of each other; the order only decides which property
        /// and menu are populated first.
        /// </summary>
        private void CriarModulosDeTela()
        {
            this.CriarModuloAplicativo();
            this.CriarModuloGps();
            this.CriarModuloVeiculo();
        }

        /// <summary>
        /// Builds the application module: a one-item menu wired to the device-information command,
        /// and a button model with one fixed data row. It runs from the constructor and before
        /// every open, and each call replaces ModeloApresentacaoInformacaoDoAplicativo and
        /// menuContextoAplicativo with new instances.
        /// </summary>
        private void CriarModuloAplicativo()
        {
            var itens = new ObservableCollection<IModeloApresentacaoItemMenu>
            {
                 new ModeloApresentacaoItemMenu(this.Conteudo.ComandoInformacaoDoDispositivo, "Informação do Dispositivo", ""),
            };
            var menu = new ModeloApresentacaoMenuContexto(itens, "Aplicativo", "");

            var dados = new ObservableCollection<IModeloApresentacaoDadoBotaoInterativoMenu>
            {
                 new ModeloApresentacaoDadoBotaoInterativoMenu(
                     string.Empty,
                     $@"Solribex.Maquina.Controladores.Guide.Imagens.icone_dia.png",
                     $@"Diurno"),
            };

            this.ModeloApresentacaoInformacaoDoAplicativo = new ModeloApresentacaoBotaoInterativoMenu(dados);
            this.ModeloApresentacaoInformacaoDoAplicativo.Titulo = "Aplicativo";
            this.ModeloApresentacaoInformacaoDoAplicativo.Imagem = $@"Solribex.Maquina.Controladores.Guide.Imagens.img_vcom.png";

            // The menu is anchored to btnAplicativo and opens below it. Thickness takes left, top,
            // right, bottom, so items get 100 units of horizontal and 35 of vertical margin. The
            // GPS and vehicle menus share every other style value and differ only in their
            // margins.
            this.menuContextoAplicativo = new MenuContexto(menu, this.btnAplicativo, PosicaoMenuContexto.Bottom)
            {
                AlinhamentoTitulo = AlinhamentoTexto.Center,
                AlinhamentoItens = AlinhamentoTexto.Center,
                TamanhoFonteTitulo = 38,
                AtributoTitulo = AtributoTexto.Bold,
                TamanhoFonteItem = 28,
                LarguraBorda = 1,
                RaioBorda = 8,
                CorBorda = Color.FromHex("#323232"),
                CorFundoTitulo = Color.FromHex("#323232"),
                MargemDosItens = new Thickness(100, 35, 100, 35),
                MargemDoTitulo = new Thickness(100, 20, 100, 20),
            };

            // The property is a plain auto-property, so the change notification is raised by hand
            // for bindings to see the newly assigned instance.
            this.OnPropertyChanged(nameof(this.ModeloApresentacaoInformacaoDoAplicativo));
        }

        /// <summary>
        /// Builds the GPS module: two menu items for GPS configuration and information, and three
        /// data rows for speed, precision and satellite count.
        /// </summary>
        private void CriarModuloGps()
        {
            var itens = new ObservableCollection<IModeloApresentacaoItemMenu>
            {
                 new ModeloApresentacaoItemMenu(this.Conteudo.ComandoConfiguracaoDoGps, "Configuração do GPS", ""),
                 new ModeloApresentacaoItemMenu(this.Conteudo.ComandoInformacaoGps, "Informação", ""),
            };
            var menu = new ModeloApresentacaoMenuContexto(itens, "GPS", "");

            // Each value is formatted into a string when this runs, so the rows hold a snapshot.
            // For example, if PrecisaoGps is 2 now, that row reads 2 with unit cm. A later change
            // in the view model is not shown until the module is rebuilt on the next open.
            var dados = new ObservableCollection<IModeloApresentacaoDadoBotaoInterativoMenu>
            {
                 new ModeloApresentacaoDadoBotaoInterativoMenu(
                     string.Empty,
                     $@"Solribex.Maquina.Controladores.Guide.Imagens.icone_velocidade.png",
                     $@"{this.Conteudo.VelocidadeGps}"),

                  new ModeloApresentacaoDadoBotaoInterativoMenu(
                      "cm",
                     $@"Solribex.Maquina.Controladores.Guide.Imagens.icone_precisao.png",
                     $@"{this.Conteudo.PrecisaoGps}"),

                 new ModeloApresentacaoDadoBotaoInterativoMenu(
                     string.Empty,
                     $@"Solribex.Maquina.Controladores.Guide.Imagens.icone_satelite.png",
                     $@"{this.Conteudo.QuantidadeSatelitesGps}"),
            };

            this.ModeloApresentacaoInformacaoDoGps = new ModeloApresentacaoBotaoInterativoMenu(dados);
            this.ModeloApresentacaoInformacaoDoGps.Titulo = "GPS";
            this.ModeloApresentacaoInformacaoDoGps.Imagem = $@"Solribex.Maquina.Controladores.Guide.Imagens.img_gps.png";

            // Same styling as the other menus but wider horizontal margins: 170 units on each side
            // of the items and title, against 100 for the application and vehicle menus.
            this.menuContextoGps = new MenuContexto(menu, this.btnGPS, PosicaoMenuContexto.Bottom)
            {
                AlinhamentoTitulo = AlinhamentoTexto.Center,
                AlinhamentoItens = AlinhamentoTexto.Center,
                TamanhoFonteTitulo = 38,
                AtributoTitulo = AtributoTexto.Bold,
                TamanhoFonteItem = 28,
                LarguraBorda = 1,
                RaioBorda = 8,
                CorBorda = Color.FromHex("#323232"),
                CorFundoTitulo = Color.FromHex("#323232"),
                MargemDosItens = new Thickness(170, 50, 170, 50),
                MargemDoTitulo = new Thickness(170, 20, 170, 20),
            };

            this.OnPropertyChanged(nameof(this.ModeloApresentacaoInformacaoDoGps));
        }

        /// <summary>
        /// Builds the vehicle module: four menu items for vehicle, implement, section and light-bar
        /// configuration, and two data rows in unit M.
        /// </summary>
        private void CriarModuloVeiculo()
        {
            var itens = new ObservableCollection<IModeloApresentacaoItemMenu>
            {
                 new ModeloApresentacaoItemMenu(this.Conteudo.ComandoVeiculoConfiguracaoDoVeiculo, "Configuracao Veiculo", ""),
                 new ModeloApresentacaoItemMenu(this.Conteudo.ComandoVeiculoConfiguracaoImplemento, "Configuracao Implemento", ""),
                 new ModeloApresentacaoItemMenu(this.Conteudo.ComandoVeiculoConfiguracaoDaSecao, "Configuracao da Seção", ""),
                 new ModeloApresentacaoItemMenu(this.Conteudo.ComandoVeiculoConfiguracaoBarraDeLuz, "Configuracao Barra de Luz", ""),
              };
            var menu = new ModeloApresentacaoMenuContexto(itens, "Veiculo", "");

            // Both values are reached through
            // ConfiguracaoVeiculo.ModeloAplicacaoControladorVeiculo.Parametros, so every link in
            // that chain must be non-null whenever this runs. That includes construction, where a
            // null link throws NullReferenceException and the view is not created. Like the GPS
            // rows, the values are formatted once into strings.
            var dados = new ObservableCollection<IModeloApresentacaoDadoBotaoInterativoMenu>
            {
                 new ModeloApresentacaoDadoBotaoInterativoMenu("M", $@"Solribex.Maquina.Controladores.Guide.Imagens.icone_distancia_entre_linha.png", $@"{this.Conteudo.ConfiguracaoVeiculo.ModeloAplicacaoControladorVeiculo.Parametros.DistanciaEntreLinhas}"),
                 new ModeloApresentacaoDadoBotaoInterativoMenu("M", $@"Solribex.Maquina.Controladores.Guide.Imagens.icone_erro_de_linha.png", $@"{this.Conteudo.ConfiguracaoVeiculo.ModeloAplicacaoControladorVeiculo.Parametros.DistanciaDeRealinhamento}"),
            };

            this.ModeloApresentacaoVeiculo = new ModeloApresentacaoBotaoInterativoMenu(dados);
            this.ModeloApresentacaoVeiculo.Titulo = "Veiculo";
            this.ModeloApresentacaoVeiculo.Imagem = $@"Solribex.Maquina.Controladores.Guide.Imagens.icone_veiculo.png";

            // Items get 100 units of horizontal and 40 of vertical margin. The title keeps the 100
            // by 20 margin also used by the application menu.
            this.menuContextoVeiculo = new MenuContexto(menu, this.btnVeiculo, PosicaoMenuContexto.Bottom)
            {
                AlinhamentoTitulo = AlinhamentoTexto.Center,
                AlinhamentoItens = AlinhamentoTexto.Center,
                TamanhoFonteTitulo = 38,
                AtributoTitulo = AtributoTexto.Bold,
                TamanhoFonteItem = 28,
                LarguraBorda = 1,
                RaioBorda = 8,
                CorBorda = Color.FromHex("#323232"),
                CorFundoTitulo = Color.FromHex("#323232"),
                MargemDosItens = new Thickness(100, 40, 100, 40),
                MargemDoTitulo = new Thickness(100, 20, 100, 20),
            };

            this.OnPropertyChanged(nameof(this.ModeloApresentacaoVeiculo));
        }

        /// <summary>
        /// Opens the application menu popup, and returns without changing anything if
        /// menuContextoAplicativo was never assigned.
        /// </summary>
        private async Task TaskAbrirPopUpAplicativo()
        {
            if (this.menuContextoAplicativo == null)
            {
                return;
            }

            // Raises the flag and notifies by hand, since the auto-property raises no change on
            // its own.
            this.BoolConverterColorAplicativo = true;
            this.OnPropertyChanged(nameof(this.BoolConverterColorAplicativo));

            // Rebuilding also reassigns menuContextoAplicativo, so the push below shows the new
            // menu instance, not the one checked by the guard above.
            this.CriarModuloAplicativo();

            // PushPopupAsync from Rg.Plugins.Popup places the menu on the popup stack of this
            // view's Navigation. The flag is reset only after this awaited call completes, so if
            // the call throws, the flag stays true.
            await Rg.Plugins.Popup.Extensions.NavigationExtension.PushPopupAsync(this.Navigation, this.menuContextoAplicativo).WithSync();

            this.BoolConverterColorAplicativo = false;
            this.OnPropertyChanged(nameof(this.BoolConverterColorAplicativo));
        }

        /// <summary>
        /// Same sequence as the application routine, for the GPS menu: guard, raise
        /// BoolConverterColorGPS, rebuild, push, then clear the flag.
        /// </summary>
        private async Task TaskAbrirPopUpGpsGuia()
        {
            if (this.menuContextoGps == null)
            {
                return;
            }
            this.BoolConverterColorGPS = true;
            this.OnPropertyChanged(nameof(this.BoolConverterColorGPS));

            // Rebuilding here rereads speed, precision and satellite count, so the popup's button
            // model reflects the view model at the moment of opening.
            this.CriarModuloGps();

            await Rg.Plugins.Popup.Extensions.NavigationExtension.PushPopupAsync(this.Navigation, this.menuContextoGps).WithSync();

            this.BoolConverterColorGPS = false;
            this.OnPropertyChanged(nameof(this.BoolConverterColorGPS));
        }

        /// <summary>
        /// Same sequence for the vehicle menu, guarded by menuContextoVeiculo and flagged through
        /// BoolConverterColorVeiculo.
        /// </summary>
        private async Task TaskAbrirPopUpVeiculoGuia()
        {
            if (this.menuContextoVeiculo == null)
            {
                return;
            }

            this.BoolConverterColorVeiculo = true;
            this.OnPropertyChanged(nameof(this.BoolConverterColorVeiculo));

            // Rereads the distance values from the vehicle parameters, so the non-null chain
            // required at construction is required again on every open.
            this.CriarModuloVeiculo();

            await Rg.Plugins.Popup.Extensions.NavigationExtension.PushPopupAsync(this.Navigation, this.menuContextoVeiculo).WithSync();

            this.BoolConverterColorVeiculo = false;
            this.OnPropertyChanged(nameof(this.BoolConverterColorVeiculo));
        }

        /// <summary>
        /// Clicked handler for the application button. It goes through the command so the command's
        /// OneAtTime behavior applies, and passes null because the wrapped routine takes no
        /// parameter.
        /// </summary>
        private void AbrirPopUpAplicativoGuia(object sender, EventArgs e)
        {
            this.ComandoPopUpAplicativoGuia.Execute(null);
        }

        /// <summary>
        /// Clicked handler for the GPS button, routed through ComandoPopUpGpsGuia in the same way.
        /// </summary>
        private void AbrirPopUpGpsGuia(object sender, EventArgs e)
        {
            this.ComandoPopUpGpsGuia.Execute(null);
        }

        /// <summary>
        /// Clicked handler for the vehicle button, routed through ComandoPopUpVeiculoGuia in the
        /// same way.
        /// </summary>
        private void AbrirPopUpVeiculoGuia(object sender, EventArgs e)
        {
            this.ComandoPopUpVeiculoGuia.Execute(null);
        }
        #endregion
    }
}
