/*
 * Shows a Kilometre as its bare number for a binding, and any other value, null included, as the
 * text "Erro".
 */
using System;
using System.Globalization;
using Solribex.Mathematics.Model.Dimensions.Length;
using Xamarin.Forms;

namespace Solribex.Maquina.Controladores.Guide.Conversor
    {
    public class ConverterKilometerParaString : IValueConverter
        {
        public object Convert( object value, Type targetType, object parameter, CultureInfo culture )
            {
            if( value is Kilometre kilometer )
                {
                var number = kilometer.Value;

                // The invariant culture keeps '.' as the decimal separator whatever the device
                // culture, so 1.5 always shows as "1.5".
                return number.ToString( CultureInfo.InvariantCulture );
                }
            else
                return "Erro";
            }

        public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture )
            {
            return value;
            }
        }
    }
