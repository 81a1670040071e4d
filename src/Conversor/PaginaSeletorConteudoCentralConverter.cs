/*
 * Chooses the view to show for a main-content model in a Xamarin.Forms multi-binding that supplies
 * a selector model and a content model. Convert builds a view for a model the first time it sees
 * it and stores it in a dictionary keyed by that model. Later calls with the same model return the
 * same view, so a view and its state are reused rather than rebuilt. ConvertBack always throws, so
 * the converter only works in one direction.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using Xamarin.Forms;

using Solribex.Maquina.Controladores.Guide.Core.ViewModel.Principal.ModuloVeiculoGuia;
using Solribex.Maquina.Controladores.Guide.Core.ViewModel.Principal.ModuloVeiculoNenhum;
using Solribex.Maquina.Controladores.Guide.View.Principal.ModuloVeiculoGuia;
using Solribex.Maquina.Controladores.Guide.View.Principal.ModuloVeiculoNenhum;
using Solribex.Presentation.View.Components.Seletor;





namespace Solribex.Maquina.Controladores.Guide.Conversor
{
    public class PaginaSeletorConteudoCentralConverter : IMultiValueConverter
    {
        /// <summary>
        /// Cache of views, one per model, shared by every Convert call on this converter instance;
        /// nothing in this class removes entries, so each view lives as long as the converter.
        /// </summary>
        private readonly Dictionary<IModeloApresentacaoConteudoPrincipal, Xamarin.Forms.View> dicionarioViews = new Dictionary<IModeloApresentacaoConteudoPrincipal, Xamarin.Forms.View>();



        public object Convert(object[] values,     Type     targetType, object     parameter, CultureInfo culture)
        {
            // Exactly two values are needed: the first must implement IModeloApresentacaoSeletor,
            // though it is otherwise unused, and the second supplies the model. Any other input,
            // including a null array, falls through to return null.
            if ((values?.Length == 2) && (values[0] is IModeloApresentacaoSeletor) && (values[1] is IModeloApresentacaoConteudoPrincipal modeloConteudoPrincipal))
            {
                // A view is created only on a model's first conversion; a second call with the
                // same model skips all the type checks below and reuses the stored view.
                if (!dicionarioViews.ContainsKey(modeloConteudoPrincipal))
                {

                    // Each known model type is paired with its own view class, which takes the
                    // model in its constructor. A model of a type outside these eight adds
                    // nothing, so the lookup below fails.
                    if (modeloConteudoPrincipal is ConteudoCentralOperacaoVeiculoGuiaViewModel  conteudoCentralOperacaoVeiculoGuiaViewModel)
                    {
                        dicionarioViews.Add(conteudoCentralOperacaoVeiculoGuiaViewModel , new ConteudoCentralOperacaoVeiculoGuia (conteudoCentralOperacaoVeiculoGuiaViewModel));
                    }
                    if (modeloConteudoPrincipal is ConteudoCentralConfiguracaoVeiculoGuiaViewModel conteudoCentralConfiguracaoVeiculoGuiaViewModel)
                    {
                        dicionarioViews.Add(conteudoCentralConfiguracaoVeiculoGuiaViewModel, new ConteudoCentralConfiguracaoVeiculoGuia(conteudoCentralConfiguracaoVeiculoGuiaViewModel));
                    }
                    if (modeloConteudoPrincipal is ConteudoCentralNavegacaoVeiculoGuiaViewModel        conteudoCentralNavegacaoVeiculoGuiaViewModel)
                    {
                        dicionarioViews.Add(conteudoCentralNavegacaoVeiculoGuiaViewModel, new ConteudoCentralNavegacaoVeiculoGuia(conteudoCentralNavegacaoVeiculoGuiaViewModel));
                    }
                    if (modeloConteudoPrincipal is ConteudoCentralRelatorioVeiculoGuiaViewModel        conteudoCentralRelatorioVeiculoGuiaViewModel)
                    {
                        dicionarioViews.Add(conteudoCentralRelatorioVeiculoGuiaViewModel, new ConteudoCentralRelatorioVeiculoGuia(conteudoCentralRelatorioVeiculoGuiaViewModel));
                    }

                    // The same four kinds of content repeat here for the VeiculoNenhum models and
                    // views.
                    if (modeloConteudoPrincipal is ConteudoCentralOperacaoVeiculoNenhumViewModel conteudoCentralOperacaoVeiculoNenhumViewModel)
                    {
                        dicionarioViews.Add(conteudoCentralOperacaoVeiculoNenhumViewModel, new ConteudoCentralOperacaoVeiculoNenhum(conteudoCentralOperacaoVeiculoNenhumViewModel));
                    }
                    if (modeloConteudoPrincipal is ConteudoCentralConfiguracaoVeiculoNenhumViewModel conteudoCentralConfiguracaoVeiculoNenhumViewModel)
                    {
                        dicionarioViews.Add(conteudoCentralConfiguracaoVeiculoNenhumViewModel, new ConteudoCentralConfiguracaoVeiculoNenhum(conteudoCentralConfiguracaoVeiculoNenhumViewModel));
                    }
                    if (modeloConteudoPrincipal is ConteudoCentralNavegacaoVeiculoNenhumViewModel conteudoCentralNavegacaoVeiculoNenhumViewModel)
                    {
                        dicionarioViews.Add(conteudoCentralNavegacaoVeiculoNenhumViewModel, new ConteudoCentralNavegacaoVeiculoNenhum(conteudoCentralNavegacaoVeiculoNenhumViewModel));
                    }
                    if (modeloConteudoPrincipal is ConteudoCentralRelatorioVeiculoNenhumViewModel conteudoCentralRelatorioVeiculoNenhumViewModel)
                    {
                        dicionarioViews.Add(conteudoCentralRelatorioVeiculoNenhumViewModel, new ConteudoCentralRelatorioVeiculoNenhum(conteudoCentralRelatorioVeiculoNenhumViewModel));
                    }
                }
                // Finds either the view cached by an earlier call or the one just added above.
                if (dicionarioViews.TryGetValue(modeloConteudoPrincipal, out Xamarin.Forms.View view))
                    return view;
            }
            // Reached for wrong inputs or unknown model types, so the binding target then receives
            // null content.
            return null;
        }

        /// <summary>
        /// Writing a value back through this binding is not possible and raises
        /// NotSupportedException.
        /// </summary>
        public Object[] ConvertBack(Object value, Type[] targetTypes, Object parameter, CultureInfo culture)
            => throw new NotSupportedException();
    }
}
