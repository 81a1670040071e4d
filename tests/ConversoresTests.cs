/*
 * Pins what each binding converter returns. Booleans map to images, text or colours, colours are
 * darkened, dates and times become text, and distances and speeds become text or floats. Button
 * and point-marking states map to a colour and an image, and a selector and content model map to a
 * cached view. Most checks also fix the fallback for an unexpected input type, an unexpected
 * target type or null.
 */
using System;
using System.Globalization;
using System.Threading;
using Solribex.Maquina.Controladores.Guide.Conversor;
using Solribex.Maquina.Controladores.Guide.Core.Estados;
using Solribex.Maquina.Controladores.Guide.Core.EnumTelas;
using Solribex.Maquina.Controladores.Guide.Core.ViewModel.Principal.ModuloVeiculoGuia;
using Solribex.Maquina.Controladores.Guide.Core.ViewModel.Principal.ModuloVeiculoNenhum;
using Solribex.Maquina.Controladores.Guide.View.Principal.ModuloVeiculoGuia;
using Solribex.Maquina.Controladores.Guide.View.Principal.ModuloVeiculoNenhum;
using Solribex.Mathematics.Model.Dimensions.Length;
using Solribex.Mathematics.Model.Dimensions.Speed;
using Solribex.Mathematics.Model.TimeDate;
using Solribex.Presentation.View.Components.Seletor;
using Xamarin.Forms;
using Xunit;

namespace Solribex.Maquina.Controladores.Guide.Testes
{
    public class ConversoresTests
    {
        /// <summary>
        /// An embedded resource name: true converts to a StreamImageSource. Plain file names
        /// elsewhere convert to FileImageSource, which Arquivo unwraps.
        /// </summary>
        private const string Icone = "Solribex.Maquina.Controladores.Guide.Imagens.icone_guia.png";

        private static string Arquivo(object imagem) => ((FileImageSource)imagem).File;

        [Fact]
        public void BooleanToImageSourceDaAImagemDeCadaValor()
        {
            var conversor = new BooleanToImageSourceConverter { ImageNameWhenTrue = Icone };

            var imagem = (StreamImageSource)conversor.Convert(true, typeof(ImageSource), null, null);
            // A non-null stream shows that the resource name resolves to real content.
            Assert.NotNull(imagem.Stream(CancellationToken.None).Result);
            // With no ImageNameWhenFalse set, false gives null. After it is set, false gives a
            // file image with that name.
            Assert.Null(conversor.Convert(false, typeof(ImageSource), null, null));
            conversor.ImageNameWhenFalse = "nao.png";
            Assert.Equal("nao.png", Arquivo(conversor.Convert(false, typeof(ImageSource), null, null)));
            // The string "true" is not parsed as a boolean, and any target type other than
            // ImageSource gives null.
            Assert.Null(conversor.Convert("true", typeof(ImageSource), null, null));
            Assert.Null(conversor.Convert(true, typeof(string), null, null));
        }

        [Fact]
        public void BooleanToStringDaOTextoDeCadaValor()
        {
            var conversor = new BooleanToStringConverter { TextWhenTrue = "sim", TextWhenFalse = "não" };

            Assert.Equal("sim", conversor.Convert(true, typeof(string), null, null));
            Assert.Equal("não", conversor.Convert(false, typeof(string), null, null));
            // Non-boolean input comes back unchanged, and so does any value whose target type is
            // not string.
            Assert.Equal(1, conversor.Convert(1, typeof(string), null, null));
            Assert.Equal(true, conversor.Convert(true, typeof(object), null, null));
        }

        [Fact]
        public void BooleanToColorDaACorDeCadaValor()
        {
            var conversor = new BooleanToColorConverter { ColorWhenTrue = Color.Red, ColorWhenFalse = Color.Blue };

            Assert.Equal(Color.Red, conversor.Convert(true, typeof(Color), null, null));
            Assert.Equal(Color.Blue, conversor.Convert(false, typeof(Color), null, null));
            // null is treated like false and gets ColorWhenFalse.
            Assert.Equal(Color.Blue, conversor.Convert(null, typeof(Color), null, null));
        }

        [Fact]
        public void ColorToBlurColorEscureceOsCanais()
        {
            var conversor = new ColorToBlurColorConverter();

            // The parameter is the factor applied to the red, green and blue channels. For
            // "#FF8000" with "0.5", red 1 → 0.5, green 128/255 → half of that, and blue stays 0.
            Assert.Equal(new Color(0.5, 128 / 255.0f * 0.5, 0), conversor.Convert("#FF8000", typeof(Color), "0.5", null));
            // Without a parameter the factor is 0.7 and alpha is kept. For "#80FF0000", red 1 →
            // 0.7 and alpha stays 128/255.
            Assert.Equal(new Color(0.7, 0, 0, 128 / 255.0f), conversor.Convert("#80FF0000", typeof(Color), null, null));
            // A Color input works the same way: red 0.5 × 0.7 = 0.35, and alpha 0.4 is kept.
            Assert.Equal(Color.FromRgba(0.35, 0, 0, 0.4), conversor.Convert(Color.FromRgba(0.5, 0, 0, 0.4), typeof(Color), null, null));
            // An unparseable parameter such as "metade" falls back to 0.7, so white becomes 0.7
            // gray.
            Assert.Equal(new Color(0.7, 0.7, 0.7), conversor.Convert("#FFFFFF", typeof(Color), "metade", null));
            // A three-digit "#FFF" string is returned unchanged, and so is non-colour input such
            // as 3.
            Assert.Equal("#FFF", conversor.Convert("#FFF", typeof(Color), null, null));
            Assert.Equal(3, conversor.Convert(3, typeof(Color), null, null));
        }

        [Fact]
        public void DataEHoraSemZerosAEsquerda()
        {
            var momento = new DateTime(2024, 3, 5, 7, 8, 9);
            var data = new ConverterCoarseSolribexEpochDateTimeEmString { DataHora = ConverterCoarseSolribexEpochDateTimeEmString.TipoHoraOuData.Data };
            var hora = new ConverterCoarseSolribexEpochDateTimeEmString();

            // The date prints day/month/year and the time prints hour:minute:second, both without
            // leading zeros. Both forms accept either epoch type.
            Assert.Equal("5/3/2024", data.Convert(new SolribexEpochDateTime(momento), typeof(string), null, null));
            Assert.Equal("7:8:9", hora.Convert(new SolribexEpochDateTime(momento), typeof(string), null, null));
            Assert.Equal("5/3/2024", data.Convert(new CoarseSolribexEpochDateTime(momento), typeof(string), null, null));
            // The 900 ms are dropped rather than rounded up, so 7:08:09.900 still prints "7:8:9".
            Assert.Equal("7:8:9", hora.Convert(new CoarseSolribexEpochDateTime(momento.AddMilliseconds(900)), typeof(string), null, null));
            // null gives 0, and a plain DateTime is not converted but returned unchanged.
            Assert.Equal(0, hora.Convert(null, typeof(string), null, null));
            Assert.Equal(momento, hora.Convert(momento, typeof(string), null, null));
        }

        [Fact]
        public void DistanciaEVelocidadeEmTextoOuErro()
        {
            var culturaAnterior = CultureInfo.CurrentCulture;
            // pt-BR uses a comma as the decimal separator, which shows the difference between the
            // converters. Kilometres print "12.5" whatever the culture, while speed follows the
            // culture and prints "12,5". The previous culture is restored in finally.
            CultureInfo.CurrentCulture = new CultureInfo("pt-BR");
            try
            {
                Assert.Equal("12.5", new ConverterKilometerParaString().Convert(new Kilometre(12.5), typeof(string), null, null));
                Assert.Equal("12,5", new ConverterVelocidadeParaString().Convert(new KilometrePerHour(12.5f), typeof(string), null, null));
                Assert.Equal(12.5f, new ConverterVelocidadeParaFloat().Convert(new KilometrePerHour(12.5f), typeof(string), null, null));
                // A wrong input type, including a Kilometre given to the speed-to-float converter,
                // or null gives the text "Erro".
                Assert.Equal("Erro", new ConverterKilometerParaString().Convert(12.5, typeof(string), null, null));
                Assert.Equal("Erro", new ConverterVelocidadeParaString().Convert(null, typeof(string), null, null));
                Assert.Equal("Erro", new ConverterVelocidadeParaFloat().Convert(new Kilometre(1), typeof(string), null, null));
            }
            finally
            {
                CultureInfo.CurrentCulture = culturaAnterior;
            }
        }

        [Fact]
        public void EstadosDoBotaoDaoSuaCorESuaImagem()
        {
            var cores = new EstadosDoBotaoToBgColorConverter
            {
                CorEstadoNormal = Color.White, CorEstadoAtencao = Color.Yellow, CorEstadoDesabilitado = Color.Gray, CorEstadoErro = Color.Red, CorEstadoPressionado = Color.Orange,
            };
            var imagens = new EstadosDoBotaoToImageConverter
            {
                PathImageEstadoNormal = "normal.png", PathImageAtencao = "atencao.png", PathImageDesabilitado = "desabilitado.png", PathImageErro = "erro.png", PathImagePressionado = "pressionado.png",
            };

            // Each of the five states maps to its own colour and image. The undefined value 99
            // falls back to the normal colour and image.
            foreach (var (estado, cor, imagem) in new[]
            {
                (EstadosDoBotao.Normal, Color.White, "normal.png"), (EstadosDoBotao.Atencao, Color.Yellow, "atencao.png"), (EstadosDoBotao.Desabilitado, Color.Gray, "desabilitado.png"),
                (EstadosDoBotao.Erro, Color.Red, "erro.png"), (EstadosDoBotao.Pressionado, Color.Orange, "pressionado.png"), ((EstadosDoBotao)99, Color.White, "normal.png"),
            })
            {
                Assert.Equal(cor, cores.Convert(estado, typeof(Color), null, null));
                Assert.Equal(imagem, Arquivo(imagens.Convert(estado, typeof(ImageSource), null, null)));
            }
            // A target type other than Color gives the normal colour, even for Erro.
            Assert.Equal(Color.White, cores.Convert(EstadosDoBotao.Erro, typeof(string), null, null));
            // The string "Erro" is not parsed as a state, so the normal image is used.
            Assert.Equal("normal.png", Arquivo(imagens.Convert("Erro", typeof(ImageSource), null, null)));
        }

        [Fact]
        public void EstadosDaMarcacaoDePontosDaoSuaImagem()
        {
            var imagens = new EstadosMarcacaoPontosToImageConverter
            {
                PathImageEstadoNormal = "normal.png", PathImageDesabilitado = "desabilitado.png", PathImageHabilitado = "habilitado.png", PathImageNovo = "novo.png",
            };

            Assert.Equal("normal.png", Arquivo(imagens.Convert(EnumEstadosGuide.EstadoNormal, typeof(ImageSource), null, null)));
            Assert.Equal("desabilitado.png", Arquivo(imagens.Convert(EnumEstadosGuide.Desabilitado, typeof(ImageSource), null, null)));
            Assert.Equal("habilitado.png", Arquivo(imagens.Convert(EnumEstadosGuide.Habilitado, typeof(ImageSource), null, null)));
            Assert.Equal("novo.png", Arquivo(imagens.Convert(EnumEstadosGuide.Novo, typeof(ImageSource), null, null)));
            // A target type other than ImageSource gives the normal image.
            Assert.Equal("normal.png", Arquivo(imagens.Convert(EnumEstadosGuide.Novo, typeof(Color), null, null)));
        }

        /// <summary>
        /// A content model the converter has no view for. It is used to check the null result.
        /// </summary>
        private class ConteudoDesconhecido : IModeloApresentacaoConteudoPrincipal
        {
            public string Nome => "Desconhecido";
        }

        [Fact]
        public void PaginaDoSeletorCriaUmaViewPorModeloEAReusa()
        {
            using var ambiente = new Ambiente();
            var conversor = new PaginaSeletorConteudoCentralConverter();
            // The multi-value input is the pair [selector, content model], in that order.
            object Converter(object seletor, object conteudo) => conversor.Convert(new[] { seletor, conteudo }, typeof(Xamarin.Forms.View), null, null);
            var guia = ambiente.Obter<SeletorVeiculoGuia>();
            var nenhum = ambiente.Obter<SeletorVeiculoNenhum>();

            // Each selector's four contents are in the order configuration, navigation, operation,
            // report. Entries 0–3 belong to the Guia selector and entries 4–7 to the Nenhum
            // selector.
            var tipos = new[]
            {
                typeof(ConteudoCentralConfiguracaoVeiculoGuia), typeof(ConteudoCentralNavegacaoVeiculoGuia), typeof(ConteudoCentralOperacaoVeiculoGuia), typeof(ConteudoCentralRelatorioVeiculoGuia),
                typeof(ConteudoCentralConfiguracaoVeiculoNenhum), typeof(ConteudoCentralNavegacaoVeiculoNenhum), typeof(ConteudoCentralOperacaoVeiculoNenhum), typeof(ConteudoCentralRelatorioVeiculoNenhum),
            };
            for (var i = 0; i < 4; i++)
            {
                Assert.IsType(tipos[i], Converter(guia, guia.Conteudos[i]));
                Assert.IsType(tipos[i + 4], Converter(nenhum, nenhum.Conteudos[i]));
            }
            // The view is created once per model and then reused, so two conversions return the
            // same instance.
            Assert.Same(Converter(guia, guia.Conteudos[2]), Converter(guia, guia.Conteudos[2]));
            Assert.Null(Converter(guia, new ConteudoDesconhecido()));
            // An unknown content model gives null, and so does a first value that is not a
            // selector.
            Assert.Null(Converter("seletor", guia.Conteudos[0]));
        }
    }
}
