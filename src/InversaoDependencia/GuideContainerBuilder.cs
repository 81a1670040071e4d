/*
 * Builds the app's dependency container from three builders: the Xamarin Forms view builder, a
 * nested builder holding the registrations for the presentation screens, and the core builder for
 * the guide. The constructor hands the base class a lazily produced sequence of these builders.
 * The nested builder registers one screen factory through CreateTransient and 26 configuration,
 * information, pop-up and central screen types through CreateSingleton, passing the list through
 * WithAbstractions.
 */
using System.Collections.Generic;
using Solribex.Drawing.Engine.SkiaSharp.Screens.DoublePrecision;
using Solribex.Framework.Infraestrutura.DependencyInversion;
using Solribex.Infraestrutura.Dependency;
using Solribex.Maquina.Controladores.Guide.Core.InversaoDependencia;
using Solribex.Maquina.Controladores.Guide.View.Configuracao;
using Solribex.Maquina.Controladores.Guide.View.Informacao;
using Solribex.Maquina.Controladores.Guide.View.PopUp.AlarmesPopUp;
using Solribex.Maquina.Controladores.Guide.View.PopUp.AvisosPopUp;
using Solribex.Maquina.Controladores.Guide.View.PopUp.ListaDeLinhasPopUp;
using Solribex.Maquina.Controladores.Guide.View.Principal.ModuloVeiculoGuia;
using Solribex.Maquina.Controladores.Guide.View.Principal.ModuloVeiculoNenhum;
using Solribex.Presentation.View.XamarinForms.DependencyInversion;
using Solribex.Maquina.Controladores.Guide.View.Principal;

namespace Solribex.Maquina.Controladores.Guide.InversaoDependencia
    {
    /// <summary>
    /// Gets a builder which registers the Xamarin Forms view, presentation and core dependencies.
    /// </summary>
    public class GuideContainerBuilder :
        ImmutableContainerBuilder
        {
        /// <summary>
        /// The sequence from GetBuilders is given straight to the base constructor; it is not built
        /// into a list first.
        /// </summary>
        public GuideContainerBuilder() :
        base( GetBuilders() )
            {
            }

        /// <summary>
        /// Being an iterator, this method creates the builders only as the sequence is enumerated,
        /// and yields them in the order view, presentation, core.
        /// </summary>
        private static IEnumerable<ContainerBuilder> GetBuilders()
            {
            yield return new XamarinFormsViewContainerBuilder( useNestedContainer: false );
            yield return new ApresentacaoContainerBuilder();
            yield return new GuideCoreContainerBuilder();
            }

        /// <summary>
        /// builder for the registrations of the presentation
        /// </summary>
        private sealed class ApresentacaoContainerBuilder :
            ImmutableContainerBuilder
            {
            /// <summary>
            /// Initializes a new instance of the <see cref="ApresentacaoContainerBuilder"/> class.
            /// </summary>
            public ApresentacaoContainerBuilder() :
                base( GetContainerRegistrations().WithAbstractions() )
                {
                }

            /// <summary>
            /// Every item here is yielded lazily, in the order written; the screen factory is the
            /// one entry made with CreateTransient, and every other entry uses CreateSingleton.
            /// </summary>
            private static IEnumerable<ContainerRegistration> GetContainerRegistrations()
                {
                // Screen factory
                yield return CreateTransient<SkiaDoublePrecisionScreenFactory>();

                //Configuracoes
                yield return CreateSingleton<ConfiguracaoVeiculoGps>();

                // The system and GPS information screens are registered here as singletons, next
                // to the vehicle configuration type.
                yield return CreateSingleton<InformacaoDoSistema>();
                yield return CreateSingleton<InformacaoDoGps>();

                //PopUpAvisos
                yield return CreateSingleton<AtencaoApagarContornoPopUp>();
                // Every warning pop-up in this group is its own registered type, each one a
                // singleton.
                yield return CreateSingleton<AtencaoApagarRecortePopUp>();
                yield return CreateSingleton<AtencaoCriarBordaduraPopUp>();
                yield return CreateSingleton<AtencaoCriarContornoPopUp>();
                yield return CreateSingleton<AtencaoCriarNovoAbPopUp>();
                yield return CreateSingleton<AtencaoCriarRecortePopUp>();
                yield return CreateSingleton<AtencaoRedefinirBordaduraPopUp>();
                yield return CreateSingleton<AvisoInverterLeituraDoSensorPopUp>();

                // PopUp de Listas
                yield return CreateSingleton<PaginaListaDeLinhasABPopUp>();
                yield return CreateSingleton<PaginaListaDeLinhasCurvaPopUp>();
                // The AB, curved and straight line list pop-ups are registered as separate types, and
                // each one is a singleton.
                yield return CreateSingleton<PaginaListaDeLinhasRetaPopUp>();

                // PopUp de Alarmes
                yield return CreateSingleton<AlarmeGpsPopUp>();

                //*=== Implementação das Telas do FrameCentral ===*
                /* Veículo Guia */
                yield return CreateSingleton<SeletorVeiculoGuiaApresentacao>();
                // The guide vehicle group pairs a selector with four central contents:
                // configuration, navigation, operation and report.
                yield return CreateSingleton<ConteudoCentralConfiguracaoVeiculoGuia>();
                yield return CreateSingleton<ConteudoCentralNavegacaoVeiculoGuia>();
                yield return CreateSingleton<ConteudoCentralOperacaoVeiculoGuia>();
                yield return CreateSingleton<ConteudoCentralRelatorioVeiculoGuia>();

                /* Veículo Nenhum */
                yield return CreateSingleton<SeletorVeiculoNenhumApresentacao>();
                // The "Nenhum" vehicle group mirrors the guide group one for one with its own
                // selector and four central contents.
                yield return CreateSingleton<ConteudoCentralConfiguracaoVeiculoNenhum>();
                yield return CreateSingleton<ConteudoCentralNavegacaoVeiculoNenhum>();
                yield return CreateSingleton<ConteudoCentralOperacaoVeiculoNenhum>();
                yield return CreateSingleton<ConteudoCentralRelatorioVeiculoNenhum>();
                //*=== Implementação das Telas do FrameCentral ===*

                // Página de Aplicativos
                yield return CreateSingleton<TelaAplicativosApresentacao>();
                }
            }
        }
    }
