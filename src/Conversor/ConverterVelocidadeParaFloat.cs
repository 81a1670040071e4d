/*
 * Unwraps a KilometrePerHour into its raw number for a binding; any other input, null included,
 * yields the string "Erro", so the result is not always numeric.
 */
using System;
using System.Globalization;
using Solribex.Mathematics.Model.Dimensions.Speed;
using Xamarin.Forms;

namespace Solribex.Maquina.Controladores.Guide.Conversor
    {
    public class ConverterVelocidadeParaFloat : IValueConverter
        {
        public object Convert( object value, Type targetType, object parameter, CultureInfo culture )
            {
            if( value is KilometrePerHour kilometrePerHour )
                {
                // The number is returned as is, with no formatting or rounding.
                return kilometrePerHour.Value;
                }

            return "Erro";
            }

        public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture )
            {
            return value;
            }
        }
    }
