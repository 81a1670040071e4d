/*
 * Shows a KilometrePerHour as text for a binding, and any other input, null included, as the text
 * "Erro".
 */
using System;
using System.Globalization;
using Solribex.Mathematics.Model.Dimensions.Speed;
using Xamarin.Forms;

namespace Solribex.Maquina.Controladores.Guide.Conversor
    {
    public class ConverterVelocidadeParaString : IValueConverter
        {
        public object Convert( object value, Type targetType, object parameter, CultureInfo culture )
            {
            if( value is KilometrePerHour kilometrePerHour )
                {
                float number = kilometrePerHour.Value;

                // ToString with no arguments follows the current culture, so the decimal separator
                // can change with the device, unlike the kilometre converter, which uses the
                // invariant culture.
                return number.ToString();
                }

            return "Erro";
            }

        public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture )
            {
            return value;
            }
        }
    }
