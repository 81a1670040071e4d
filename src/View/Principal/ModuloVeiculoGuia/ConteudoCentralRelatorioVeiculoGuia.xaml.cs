/*
 * Hosts the report screen's central content, a Xamarin.Forms view that wraps a supplied view model
 * and exposes commands for the XAML to bind. The zoom commands pass straight through to the map
 * component created by InitializeComponent. The two view-menu commands flip a pair of view-model
 * flags, and Dispose releases every command.
 */
using Solribex.Maquina.Controladores.Guide.Core.ViewModel.Principal.ModuloVeiculoGuia;
using Xamarin.Forms.Xaml;
using Solribex.Presentation.View;
using SynchronizedCommand = Solribex.Presentation.View.SynchronizedCommand;
using Solribex.Validation;
using System;
using Solribex.Presentation.View.Components.XamarinForms.Maquina.Components;
using Xamarin.Forms;

namespace Solribex.Maquina.Controladores.Guide.View.Principal.ModuloVeiculoGuia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConteudoCentralRelatorioVeiculoGuia : Xamarin.Forms.ContentView, IDisposable
    {
        public SynchronizedCommand BtnVistaGuide { get; set; }
        public SynchronizedCommand BtnFecharMenuVista { get; set; }
        public SynchronizedCommand BtnZoomIn { get; set; }
        public SynchronizedCommand BtnZoomOut { get; set; }
        public SynchronizedCommand BtnVistaAerea { get; set; }
        public SynchronizedCommand BtnPerspectivaDoisD { get; set; }
        public SynchronizedCommand BtnPerspectivaTresD { get; set; }
        public ConteudoCentralRelatorioVeiculoGuiaViewModel Conteudo { get; set; }

        public ConteudoCentralRelatorioVeiculoGuia(ConteudoCentralRelatorioVeiculoGuiaViewModel modeloApresentacao)
        {
            // Fails before any command is built, so the menu handlers can read Conteudo without a
            // null check.
            Requires.NotNull(modeloApresentacao,
            nameof(modeloApresentacao));
            Conteudo = modeloApresentacao;
            BtnVistaGuide = new SynchronizedCommand(TaskBtnVistaGuide);
            BtnFecharMenuVista = new SynchronizedCommand(TaskBtnFecharMenuVista);
            BtnZoomIn = new SynchronizedCommand(ZoomIn);
            BtnZoomOut = new SynchronizedCommand(ZoomOut);
            // Xamarin.Forms Shapes are gated behind this flag, so it must be set before
            // InitializeComponent builds XAML that may use them.
            Device.SetFlags(new[] { "Shapes_Experimental" });

            InitializeComponent();
        }

        public void Dispose()
        {
            // The null-conditional calls skip any command property that was never assigned, such
            // as the aerial and perspective commands, which the constructor leaves null.
            BtnFecharMenuVista?.Dispose();
            BtnVistaGuide?.Dispose();
            BtnVistaAerea?.Dispose();
            BtnPerspectivaDoisD?.Dispose();
            BtnPerspectivaTresD?.Dispose();
            BtnZoomIn?.Dispose();
            BtnZoomOut?.Dispose();
        }

        private void ZoomIn()
        {
            MapaShapeMaquinaUiComponent.ZoomIn();
        }

        private void ZoomOut()
        {
            MapaShapeMaquinaUiComponent.ZoomOut();
        }

        private void TaskBtnVistaGuide()
        {
            // Acts only from the state (MenuVistaAbre true, MenuVistaFecha false) and swaps it to
            // (false, true); any other combination is left unchanged.
            if (Conteudo.MenuVistaAbre && Conteudo.MenuVistaFecha == false)
            {
                Conteudo.MenuVistaAbre = false;
                Conteudo.MenuVistaFecha = true;
            }
        }

        private void TaskBtnFecharMenuVista()
        {
            // Reverses the swap above, going from (false, true) back to (true, false).
            if (Conteudo.MenuVistaAbre == false && Conteudo.MenuVistaFecha)
            {
                Conteudo.MenuVistaAbre = true;
                Conteudo.MenuVistaFecha = false;
            }
        }
    }
}
