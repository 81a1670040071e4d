/*
 * A XAML-compiled resource dictionary whose entries are loaded from its markup when constructed.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Solribex.Maquina.Aplicativo.Guide.View.Informacao
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EstilosDeInformacao : ResourceDictionary
    {
        public EstilosDeInformacao()
        {
            // Loads the markup-defined resources; without this call the dictionary stays empty.
            InitializeComponent();
        }
    }
}
