/*
 * Holds a view model in a bindable property and exposes button commands that act on it. The
 * injectable constructor stores the view model, wraps each handler in a SynchronizedCommand, and
 * then builds the XAML content. Dispose releases those commands. The two menu handlers flip a pair
 * of view-model flags between two states, and each acts only from the state the other one
 * produces.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Solribex.Maquina.Controladores.Guide.Core.ViewModel.Principal.ModuloVeiculoNenhum;
using Solribex.Presentation.View;
using Solribex.Infraestrutura.Dependency;
using Solribex.Validation;

namespace Solribex.Maquina.Controladores.Guide.View.Principal.ModuloVeiculoNenhum
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConteudoCentralNavegacaoVeiculoNenhum : ContentView, IDisposable
    {
        /// <summary>
        /// The property binds one way, and any change to its value runs
        /// OnModeloApresentacaoChanged, which raises a change notification on the view.
        /// </summary>
        public static readonly BindableProperty ModeloApresentacaoProperty = BindableProperty.Create("ModeloApresentacao", typeof(ConteudoCentralNavegacaoVeiculoNenhumViewModel), typeof(ConteudoCentralNavegacaoVeiculoNenhum), null, BindingMode.OneWay, validateValue: null, propertyChanged: OnModeloApresentacaoChanged);

        /// <summary>
        /// This constructor leaves ModeloApresentacao and every command null, which Dispose
        /// tolerates through its null-conditional calls.
        /// </summary>
        public ConteudoCentralNavegacaoVeiculoNenhum()
        {
            InitializeComponent();
        }

        [Injectable(null)]
        public ConteudoCentralNavegacaoVeiculoNenhum(ConteudoCentralNavegacaoVeiculoNenhumViewModel modeloApresentacao)
        {
            // A null view model is rejected up front because both menu handlers dereference
            // ModeloApresentacao without checks.
            Requires.NotNull(modeloApresentacao, nameof(modeloApresentacao));

            ModeloApresentacao = modeloApresentacao;

            // The commands are assigned before InitializeComponent, so they already exist when the
            // XAML content is built.
            BtnVistaGuide = new SynchronizedCommand(TaskBtnVistaGuide);
            BtnFecharMenuVista = new SynchronizedCommand(TaskBtnFecharMenuVista);
            BtnZoomIn = new SynchronizedCommand(ZoomIn);
            BtnZoomOut = new SynchronizedCommand(ZoomOut);
            BtnVistaAerea = new SynchronizedCommand(VistaAerea);
            BtnPerspectivaDoisD = new SynchronizedCommand(PerspectivaDoisD);
            BtnPerspectivaTresD = new SynchronizedCommand(PerspectivaTresD);

            InitializeComponent();
        }

        public SynchronizedCommand BtnVistaGuide { get; set; }

        public SynchronizedCommand BtnFecharMenuVista { get; set; }

        public SynchronizedCommand BtnZoomIn { get; set; }

        public SynchronizedCommand BtnZoomOut { get; set; }

        public SynchronizedCommand BtnVistaAerea { get; set; }

        public SynchronizedCommand BtnPerspectivaDoisD { get; set; }

        public SynchronizedCommand BtnPerspectivaTresD { get; set; }

        public ConteudoCentralNavegacaoVeiculoNenhumViewModel ModeloApresentacao
        {
            get { return (ConteudoCentralNavegacaoVeiculoNenhumViewModel)GetValue(ModeloApresentacaoProperty); }
            set { SetValue(ModeloApresentacaoProperty, value); }
        }

        public void Dispose()
        {
            BtnFecharMenuVista?.Dispose();
            BtnVistaGuide?.Dispose();
            BtnVistaAerea?.Dispose();
            BtnPerspectivaDoisD?.Dispose();
            BtnPerspectivaTresD?.Dispose();
            BtnZoomIn?.Dispose();
            BtnZoomOut?.Dispose();
        }

        private static void OnModeloApresentacaoChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = bindable as ConteudoCentralNavegacaoVeiculoNenhum;
            view?.OnPropertyChanged(nameof(ConteudoCentralNavegacaoVeiculoNenhumViewModel));
        }

        private void ZoomIn()
        {

        }

        private void ZoomOut()
        {
            
        }

        private void PerspectivaDoisD()
        {

        }

        private void PerspectivaTresD()
        {

        }

        private void VistaAerea()
        {

        }

        private void TaskBtnVistaGuide()
        {
            // This acts only when Abre is true and Fecha is false, so (true, false) becomes
            // (false, true). Any other pair, including both true or both false, is left unchanged.
            if (ModeloApresentacao.MenuVistaAbre && !ModeloApresentacao.MenuVistaFecha)
            {
                ModeloApresentacao.MenuVistaAbre = false;
                ModeloApresentacao.MenuVistaFecha = true;
            }
        }

        private void TaskBtnFecharMenuVista()
        {
            // This mirrors TaskBtnVistaGuide and turns (false, true) back into (true, false), so
            // alternating the two commands cycles between exactly these two states.
            if (!ModeloApresentacao.MenuVistaAbre && ModeloApresentacao.MenuVistaFecha)
            {
                ModeloApresentacao.MenuVistaAbre = true;
                ModeloApresentacao.MenuVistaFecha = false;
            }
        }
    }
}
