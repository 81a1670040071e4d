/*
 * Code-behind for a Xamarin.Forms content view that takes its view model through the constructor,
 * keeps it in a public property, sets the experimental Shapes flag and then builds the
 * XAML-defined layout.
 */
using Solribex.Maquina.Controladores.Guide.Core.ViewModel.Principal.ModuloVeiculoGuia;
using Solribex.Validation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Solribex.Maquina.Controladores.Guide.View.Principal.ModuloVeiculoGuia
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ConteudoCentralOperacaoVeiculoGuia : ContentView
	{
		public ConteudoCentralOperacaoVeiculoGuia(ConteudoCentralOperacaoVeiculoGuiaViewModel modeloApresentacao)
		{
			Requires.NotNull(modeloApresentacao, nameof(modeloApresentacao));

			Conteudo = modeloApresentacao;
			// Runs before InitializeComponent, so the flag is already set while the compiled XAML
			// elements are created.
			Device.SetFlags(new[] { "Shapes_Experimental" });
			InitializeComponent();
		}

		public ConteudoCentralOperacaoVeiculoGuiaViewModel Conteudo { get; set; }
	}
}
