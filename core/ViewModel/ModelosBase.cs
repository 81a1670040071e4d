using System.Collections.Generic;
using System.Threading.Tasks;
using Solribex.Maquina.Controladores.Guide.Core.Modelo;
using Solribex.Presentation.View;
using Solribex.Presentation.View.Components.Seletor;
using Solribex.Presentation.View.UseCase;

namespace Solribex.Maquina.Controladores.Guide.Core.ViewModel
{
    /// <summary>
    /// A screen whose back (the header's or the device's) finishes it.
    /// </summary>
    public abstract class ModeloApresentacaoTela : PresentationModelBase<Void, Void>
    {
        protected ModeloApresentacaoTela()
        {
            BtnVoltar = new SynchronizedCommand(() => VoltarComBackButtonPressAsync(Void.Value));
        }

        public SynchronizedCommand BtnVoltar { get; }

        public Task VoltarComBackButtonPressAsync(Void entrada)
        {
            return Finish(entrada);
        }
    }

    /// <summary>
    /// A vehicle's selector: its four contents, Configuração first.
    /// </summary>
    public abstract class SeletorVeiculo : PresentationModelBase<Void, Void>, IModeloApresentacaoSeletor
    {
        private IModeloApresentacaoConteudoPrincipal conteudoAtual;

        protected SeletorVeiculo(params IModeloApresentacaoConteudoPrincipal[] conteudos)
        {
            Conteudos = conteudos;
            conteudoAtual = conteudos[0];
        }

        public IReadOnlyList<IModeloApresentacaoConteudoPrincipal> Conteudos { get; }

        public IModeloApresentacaoConteudoPrincipal ConteudoAtual
        {
            get => conteudoAtual;
            set => SetProperty(ref conteudoAtual, value);
        }
    }

    /// <summary>
    /// One content of a vehicle's selector.
    /// </summary>
    public abstract class ConteudoCentral : PresentationModelBase<Void, Void>, IModeloApresentacaoConteudoPrincipal
    {
        protected ConteudoCentral(string nome)
        {
            Nome = nome;
        }

        public string Nome { get; }
    }

    /// <summary>
    /// A content over the guide vehicle's configuration, its model and its operating time.
    /// </summary>
    public abstract class ConteudoCentralVeiculo : ConteudoCentral
    {
        private bool menuVistaAbre = true;
        private bool menuVistaFecha;

        protected ConteudoCentralVeiculo(string nome, ConfiguracaoVeiculo configuracaoVeiculo)
            : base(nome)
        {
            ConfiguracaoVeiculo = configuracaoVeiculo;
            ModeloAplicacaoControladorVeiculoGuia.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof(TempoOperacionalVeiculo))
                {
                    OnPropertyChanged(nameof(TempoOperacionalVeiculo));
                }
            };
        }

        public ConfiguracaoVeiculo ConfiguracaoVeiculo { get; }
        public ModeloAplicacaoControladorVeiculoGuia ModeloAplicacaoControladorVeiculoGuia => ConfiguracaoVeiculo.ModeloAplicacaoControladorVeiculoGuia;
        public IReadOnlyList<Solribex.Presentation.View.Components.XamarinForms.StackedChartElement> TempoOperacionalVeiculo => ModeloAplicacaoControladorVeiculoGuia.TempoOperacionalVeiculo;

        /// <summary>The single "Vista" button shows while this is set.</summary>
        public bool MenuVistaAbre { get => menuVistaAbre; set => SetProperty(ref menuVistaAbre, value); }

        /// <summary>The set of view buttons shows while this is set.</summary>
        public bool MenuVistaFecha { get => menuVistaFecha; set => SetProperty(ref menuVistaFecha, value); }
    }
}
