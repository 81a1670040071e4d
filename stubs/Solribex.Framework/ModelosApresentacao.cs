// Stand-in for the maker's presentation component models: what the buttons, menus and selector
// of the Layout.XamarinForms stand-in show.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;

namespace Solribex.Presentation.View.Components
{
    public class ModeloApresentacaoBotaoInterativo
    {
        public ModeloApresentacaoBotaoInterativo(ICommand comando, string imagem, string titulo, bool? isEnabled, bool visivel)
        {
            Comando = comando;
            Imagem = imagem;
            Titulo = titulo;
            IsEnabled = isEnabled;
            Visivel = visivel;
        }

        public ICommand Comando { get; }
        public string Imagem { get; }
        public string Titulo { get; }
        public bool? IsEnabled { get; }
        public bool Visivel { get; }
    }
}

namespace Solribex.Presentation.View.Components.Application
{
    public interface IModeloApresentacaoItemMenu
    {
        ICommand Comando { get; }
        string Titulo { get; }
        string Imagem { get; }
    }

    public interface IModeloApresentacaoDadoBotaoInterativoMenu
    {
        string Unidade { get; }
        string Imagem { get; }
        string Valor { get; }
    }

    public class ModeloApresentacaoItemMenu : IModeloApresentacaoItemMenu
    {
        public ModeloApresentacaoItemMenu(ICommand comando, string titulo, string imagem)
        {
            Comando = comando;
            Titulo = titulo;
            Imagem = imagem;
        }

        public ICommand Comando { get; }
        public string Titulo { get; }
        public string Imagem { get; }
    }

    public class ModeloApresentacaoDadoBotaoInterativoMenu : IModeloApresentacaoDadoBotaoInterativoMenu
    {
        public ModeloApresentacaoDadoBotaoInterativoMenu(string unidade, string imagem, string valor)
        {
            Unidade = unidade;
            Imagem = imagem;
            Valor = valor;
        }

        public string Unidade { get; }
        public string Imagem { get; }
        public string Valor { get; }
    }

    public class ModeloApresentacaoMenuContexto
    {
        public ModeloApresentacaoMenuContexto(ObservableCollection<IModeloApresentacaoItemMenu> itens, string titulo, string imagem)
        {
            Itens = itens;
            Titulo = titulo;
            Imagem = imagem;
        }

        public ObservableCollection<IModeloApresentacaoItemMenu> Itens { get; }
        public string Titulo { get; }
        public string Imagem { get; }
    }

    public class ModeloApresentacaoBotaoInterativoMenu
    {
        public ModeloApresentacaoBotaoInterativoMenu(ObservableCollection<IModeloApresentacaoDadoBotaoInterativoMenu> dados)
        {
            Dados = dados;
        }

        public ObservableCollection<IModeloApresentacaoDadoBotaoInterativoMenu> Dados { get; }
        public string Titulo { get; set; }
        public string Imagem { get; set; }
    }
}

namespace Solribex.Presentation.View.Components.Seletor
{
    /// <summary>
    /// One content that a selector can show in its centre.
    /// </summary>
    public interface IModeloApresentacaoConteudoPrincipal
    {
        string Nome { get; }
    }

    /// <summary>
    /// A selector: its contents, one button each in its bar, and the one it shows.
    /// </summary>
    public interface IModeloApresentacaoSeletor : INotifyPropertyChanged
    {
        IReadOnlyList<IModeloApresentacaoConteudoPrincipal> Conteudos { get; }

        IModeloApresentacaoConteudoPrincipal ConteudoAtual { get; set; }
    }
}
