/*
 * Hands the base container builder a fixed sequence of registrations: first the storage, GPS
 * receiver, device monitor, guide model and vehicle configuration, then the screens, popups and
 * both vehicle selectors with their contents. Every entry is a singleton, so any two consumers
 * that ask for the same type share one instance. That is how a line chosen in a list popup reaches
 * the model behind the map and the selector contents.
 */
using System.Collections.Generic;
using Solribex.Framework.Infraestrutura.DependencyInversion;
using Solribex.Maquina.Controladores.Guide.Core.Modelo;
using Solribex.Maquina.Controladores.Guide.Core.ViewModel.Configuracao;
using Solribex.Maquina.Controladores.Guide.Core.ViewModel.Informacao;
using Solribex.Maquina.Controladores.Guide.Core.ViewModel.PopUp.AlarmesPopUp;
using Solribex.Maquina.Controladores.Guide.Core.ViewModel.PopUp.AvisosPopUp;
using Solribex.Maquina.Controladores.Guide.Core.ViewModel.PopUp.ListaDeLinhasPopUp;
using Solribex.Maquina.Controladores.Guide.Core.ViewModel.Principal;
using Solribex.Maquina.Controladores.Guide.Core.ViewModel.Principal.ModuloVeiculoGuia;
using Solribex.Maquina.Controladores.Guide.Core.ViewModel.Principal.ModuloVeiculoNenhum;
using Solribex.Maquina.Dispositivos;

namespace Solribex.Maquina.Controladores.Guide.Core.InversaoDependencia
{
    /// <summary>
    /// Registers the guide's model, the device side and every view model, each as a singleton.
    /// </summary>
    public class GuideCoreContainerBuilder : ImmutableContainerBuilder
    {
        public GuideCoreContainerBuilder()
            : base(GetContainerRegistrations())
        {
        }

        /// <summary>
        /// An iterator: no registration is created until the base enumerates the sequence, and
        /// every enumeration yields the same entries in the same order.
        /// </summary>
        private static IEnumerable<ContainerRegistration> GetContainerRegistrations()
        {
            // Modelo e dispositivos
            yield return CreateSingleton<ArmazenamentoGuia>();
            yield return CreateSingleton<ReceptorGps>();
            yield return CreateSingleton<MonitorDispositivos>();
            // One model instance: ConfiguracaoVeiculo, the line popups and the vehicle contents
            // (through ConfiguracaoVeiculo) all work on this same object, so they share its lines
            // and indicators.
            yield return CreateSingleton<ModeloAplicacaoControladorVeiculoGuia>();
            // Built once as a singleton, and its constructor opens the GPS receiver, so the
            // receiver opens when the configuration is first resolved.
            yield return CreateSingleton<ConfiguracaoVeiculo>();

            // Telas
            yield return CreateSingleton<TelaAplicativosViewModel>();
            // A singleton screen keeps its field values between showings, but it reloads them from
            // the settings file each time it runs.
            yield return CreateSingleton<ConfiguracaoVeiculoGpsViewModel>();
            yield return CreateSingleton<InformacaoDoSistemaViewModel>();
            yield return CreateSingleton<InformacaoDoGpsViewModel>();

            // PopUps
            yield return CreateSingleton<AlarmeGpsPopUpViewModel>();
            yield return CreateSingleton<AtencaoApagarContornoPopUpViewModel>();
            yield return CreateSingleton<AtencaoApagarRecortePopUpViewModel>();
            yield return CreateSingleton<AtencaoCriarBordaduraPopUpViewModel>();
            yield return CreateSingleton<AtencaoCriarContornoPopUpViewModel>();
            yield return CreateSingleton<AtencaoCriarNovoAbPopUpViewModel>();
            yield return CreateSingleton<AtencaoCriarRecortePopUpViewModel>();
            yield return CreateSingleton<AtencaoRedefinirBordaduraPopUpViewModel>();
            yield return CreateSingleton<AvisoInverterLeituraDoSensorPopUpViewModel>();
            yield return CreateSingleton<PaginaListaDeLinhasABPopUpViewModel>();
            yield return CreateSingleton<PaginaListaDeLinhasCurvaPopUpViewModel>();
            yield return CreateSingleton<PaginaListaDeLinhasRetaPopUpViewModel>();

            // Veículo Guia
            yield return CreateSingleton<SeletorVeiculoGuia>();
            yield return CreateSingleton<ConteudoCentralConfiguracaoVeiculoGuiaViewModel>();
            yield return CreateSingleton<ConteudoCentralNavegacaoVeiculoGuiaViewModel>();
            yield return CreateSingleton<ConteudoCentralOperacaoVeiculoGuiaViewModel>();
            yield return CreateSingleton<ConteudoCentralRelatorioVeiculoGuiaViewModel>();

            // Veículo Nenhum
            yield return CreateSingleton<SeletorVeiculoNenhum>();
            yield return CreateSingleton<ConteudoCentralConfiguracaoVeiculoNenhumViewModel>();
            yield return CreateSingleton<ConteudoCentralNavegacaoVeiculoNenhumViewModel>();
            yield return CreateSingleton<ConteudoCentralOperacaoVeiculoNenhumViewModel>();
            yield return CreateSingleton<ConteudoCentralRelatorioVeiculoNenhumViewModel>();
        }
    }
}
