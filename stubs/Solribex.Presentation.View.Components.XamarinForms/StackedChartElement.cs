// Stand-in for the maker's Xamarin.Forms components: one element of a stacked chart.
namespace Solribex.Presentation.View.Components.XamarinForms
{
    public class StackedChartElement
    {
        public StackedChartElement(string titulo, double valor)
        {
            Titulo = titulo;
            Valor = valor;
        }

        public string Titulo { get; }
        public double Valor { get; }
    }
}
