/*
 * Tests for the line-list and warning popups. Each test opens a popup through an Ambiente, drives
 * it by taps or gestures, and then checks the popup stack, the awaited Abrir task, and the guide
 * file reloaded from disk. The file is reread through a fresh storage object so that the
 * assertions see what was persisted, not an in-memory copy.
 */
using System.IO;
using System.Linq;
using Plataforma.XamarinForms;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Solribex.Maquina.Controladores.Guide.Core.Modelo;
using Solribex.Maquina.Controladores.Guide.Core.ViewModel.PopUp.AvisosPopUp;
using Solribex.Maquina.Controladores.Guide.Core.ViewModel.PopUp.ListaDeLinhasPopUp;
using Solribex.Maquina.Controladores.Guide.View.PopUp.AvisosPopUp;
using Solribex.Maquina.Controladores.Guide.View.PopUp.ListaDeLinhasPopUp;
using Xamarin.Forms;
using Xunit;

namespace Solribex.Maquina.Controladores.Guide.Testes
{
    public class PopUpsTests
    {
        /// <summary>
        /// Rewrites the seeded guide file as text, inserting a third AB name right after the
        /// second. The caller owns and must dispose the returned Ambiente.
        /// </summary>
        private static Ambiente ComTresLinhasAB()
        {
            var ambiente = new Ambiente();
            var arquivo = ambiente.Arquivo(ArmazenamentoGuia.ArquivoGuia);
            File.WriteAllText(arquivo, File.ReadAllText(arquivo).Replace("\"AB Talhão 2\"", "\"AB Talhão 2\", \"AB Talhão 3\""));
            return ambiente;
        }

        /// <summary>
        /// A new ArmazenamentoGuia per call means each check reads the file's current contents.
        /// </summary>
        private static ArquivoGuia Dados() => new ArmazenamentoGuia().Ler<ArquivoGuia>(ArmazenamentoGuia.ArquivoGuia);

        [Fact]
        public void LixeiraApagaALinhaDaListaEDoArquivo()
        {
            using var ambiente = ComTresLinhasAB();
            ambiente.Abrir<PaginaListaDeLinhasABPopUpViewModel>();
            Assert.IsType<PaginaListaDeLinhasABPopUp>(Tela.Topo);
            Assert.Equal(3, ambiente.TelaAtual.Split("icone_lixeira.png").Length - 1);

            // Tapping the first trash icon removes the first of the three lines.
            ambiente.Tocar("icone_lixeira");

            Assert.DoesNotContain("AB Talhão 1", ambiente.TelaAtual);
            Assert.Equal(new[] { "AB Talhão 2", "AB Talhão 3" }, Dados().LinhasAB);
            // Deleting a name that is already gone leaves the file unchanged.
            ambiente.Obter<PaginaListaDeLinhasABPopUpViewModel>().ApagarLinhaCurvaSelecionadaGerenciarAb("AB Talhão 1");
            Assert.Equal(new[] { "AB Talhão 2", "AB Talhão 3" }, Dados().LinhasAB);
        }

        [Fact]
        public void TocarNaLinhaASelecionaEFechaALista()
        {
            using var ambiente = new Ambiente();
            // Abrir returns a task that completes once the popup is dismissed, so its state shows
            // whether the selection closed the list.
            var execucao = ambiente.Abrir<PaginaListaDeLinhasRetaPopUpViewModel>();

            ambiente.Tocar("Reta Divisa");

            Assert.True(execucao.IsCompletedSuccessfully);
            Assert.Empty(PopupNavigation.Instance.PopupStack);
            var modelo = ambiente.Obter<ConfiguracaoVeiculo>().ModeloAplicacaoControladorVeiculoGuia;
            Assert.Equal("Reta Divisa", modelo.LinhasSelecionadas[TipoLinha.Reta]);
            Assert.Equal(new[] { "Reta Divisa" }, modelo.ColecaoDeInformacaoShapeLinhaMutable);
        }

        [Fact]
        public void TocarEmVoltaDaListaAFecha()
        {
            using var ambiente = new Ambiente();
            var execucao = ambiente.Abrir<PaginaListaDeLinhasCurvaPopUpViewModel>();
            var grade = ((PopupPage)Tela.Topo).Content;

            // Tapping the popup's outer grid, outside the list, dismisses it. The stored curve
            // list stays as it was.
            grade.GestureRecognizers.OfType<TapGestureRecognizer>().Single().SendTapped(grade);
            ambiente.Contexto.Processar();

            Assert.True(execucao.IsCompletedSuccessfully);
            Assert.Equal(new[] { "Curva Terraço" }, Dados().LinhasCurva);
        }

        [Fact]
        public void ToqueNoFundoDoAvisoTerminaSeuModelo()
        {
            using var ambiente = new Ambiente();
            var execucao = ambiente.Abrir<AtencaoApagarContornoPopUpViewModel>();
            Assert.Contains("Atenção!", ambiente.TelaAtual);
            Assert.Contains("Quer apagar o Contorno?", ambiente.TelaAtual);

            ((PopupPage)Tela.Topo).SendBackgroundClick();
            ambiente.Contexto.Processar();

            Assert.True(execucao.IsCompletedSuccessfully);
            Assert.Empty(PopupNavigation.Instance.PopupStack);
        }

        [Fact]
        public void AvisoFicaNoElementoDeReferenciaOuNoCentro()
        {
            using var ambiente = new Ambiente();
            var aviso = ambiente.Obter<AtencaoCriarNovoAbPopUp>();
            var conteudo = aviso.Content;

            // With no reference element, the content is centred: for example, a width of 1000
            // leaves (1000 − content width) / 2 on the left.
            aviso.Layout(new Rectangle(0, 0, 1000, 800));
            Assert.Equal(((1000 - conteudo.Width) / 2, (800 - conteudo.Height) / 2), (conteudo.TranslationX, conteudo.TranslationY));

            var referencia = new BoxView();
            referencia.Layout(new Rectangle(120, 40, 10, 10));
            aviso.AtualizarPosicao(referencia);
            // The height differs from the first layout so that the size changes and the position
            // is recomputed. The content then sits at the reference's top-left corner.
            aviso.Layout(new Rectangle(0, 0, 1000, 790));
            Assert.Equal((120.0, 40.0), (conteudo.TranslationX, conteudo.TranslationY));
        }
    }
}
