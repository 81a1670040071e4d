/*
 * Shows a SeletorVeiculoNenhum view model through the generic vehicle configuration presentation
 * base class. It passes the view model and a synchronization context to that base and overrides
 * the base's property-changed hook.
 */
using System.ComponentModel;
using System.Threading;
using Xamarin.Forms;
using Solribex.Maquina.Controladores.Guide.Core.ViewModel.Principal.ModuloVeiculoNenhum;
using Solribex.Validation;
using Xamarin.Forms.Xaml;

namespace Solribex.Maquina.Controladores.Guide.View.Principal.ModuloVeiculoNenhum
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SeletorVeiculoNenhumApresentacao : SeletorConfiguracaoApresentacaoVeiculo<SeletorVeiculoNenhum>
    {
        /// <summary>
        /// Gives both arguments to the base constructor before the XAML is loaded.
        /// </summary>
        public SeletorVeiculoNenhumApresentacao(SeletorVeiculoNenhum modeloApresentacao, SynchronizationContext synchronizationContext)
            : base(modeloApresentacao, synchronizationContext)
        {
            InitializeComponent();
        }

        protected override void ModeloApresentacaoOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Throws at once if the event arguments are null.
            Requires.NotNull(e, nameof(e));

            if (e.PropertyName == "ConteudoAtual")
            {

            }
        }
    }
}
