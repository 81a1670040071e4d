/*
 * Presents a SeletorVeiculoGuia view model through a generic vehicle configuration selector base
 * class. The constructor hands the model and synchronization context to the base class, then
 * builds the compiled XAML. The class also overrides the base class's property-change handler,
 * which checks that the event arguments are present before looking at the changed property's name.
 */
namespace Solribex.Maquina.Controladores.Guide.View.Principal.ModuloVeiculoGuia
{
    using System.ComponentModel;
    using System.Threading;

    using Solribex.Maquina.Controladores.Guide.Conversor;
    using Solribex.Maquina.Controladores.Guide.Core.ViewModel.Principal.ModuloVeiculoGuia;

    using Solribex.Presentation.View.Layout.XamarinForms.Seletor;
    using Solribex.Validation;

    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SeletorVeiculoGuiaApresentacao
        : SeletorConfiguracaoApresentacaoVeiculo<SeletorVeiculoGuia>
    {
        public SeletorVeiculoGuiaApresentacao(
            SeletorVeiculoGuia modeloApresentacao,
            SynchronizationContext synchronizationContext)
            : base(modeloApresentacao, synchronizationContext)
        {
            // This runs after the base constructor, so the model and context are already stored
            // when the XAML elements are created.
            this.InitializeComponent();
        }

        protected override void ModeloApresentacaoOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Requires.NotNull(e, "e");

            switch (e.PropertyName)
            {
                case "ConteudoAtual":
                {
                    break;
                }
            }
        }
    }
}
