// Stand-in for the maker's DataGrid control: one row per item, built from its column's
// CellTemplate with the item as the row's BindingContext, following the collection's changes.
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Xamarin.Forms;

namespace Solribex.Presentation.View.Layout.XamarinForms.Controls.DataGrid
{
    public class DataGridColumn : BindableObject
    {
        public DataTemplate CellTemplate { get; set; }
        public LayoutOptions HorizontalContentAlignment { get; set; }
    }

    public class DataGrid : StackLayout
    {
        public DataGrid()
        {
            Columns.CollectionChanged += ItensOnCollectionChanged;
        }

        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(DataGrid),
            propertyChanged: (b, o, n) => ((DataGrid)b).TrocarItens((IEnumerable)o, (IEnumerable)n));

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public ObservableCollection<DataGridColumn> Columns { get; } = new ObservableCollection<DataGridColumn>();
        public Color ActiveRowColor { get; set; }
        public Color CellBackgroundColor { get; set; }
        public Color HeaderBackgroundColor { get; set; }
        public double HeaderFontSize { get; set; }

        private void TrocarItens(IEnumerable antigos, IEnumerable novos)
        {
            if (antigos is INotifyCollectionChanged antigaColecao)
            {
                antigaColecao.CollectionChanged -= ItensOnCollectionChanged;
            }
            if (novos is INotifyCollectionChanged novaColecao)
            {
                novaColecao.CollectionChanged += ItensOnCollectionChanged;
            }
            CriarLinhas();
        }

        private void ItensOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            CriarLinhas();
        }

        private void CriarLinhas()
        {
            Children.Clear();
            foreach (var item in ItemsSource ?? new object[0])
            {
                var linha = new StackLayout { Orientation = StackOrientation.Horizontal };
                foreach (var coluna in Columns)
                {
                    var celula = (Xamarin.Forms.View)coluna.CellTemplate.CreateContent();
                    celula.BindingContext = item;
                    linha.Children.Add(celula);
                }
                Children.Add(linha);
            }
        }
    }
}
