using System;
using System.Globalization;
using Xamarin.Forms;

namespace Solribex.Maquina.Controladores.Guide.Conversor
    {
    /// <summary>
    /// Converts booleans to colours: <code>true</code> gives <see cref="ColorWhenTrue"/>, and
    /// <code>false</code> or any other value gives <see cref="ColorWhenFalse"/>.
    /// </summary>
    public class BooleanToColorConverter :
        IValueConverter
        {
        public Color ColorWhenTrue { get; set; }

        public Color ColorWhenFalse { get; set; }

        public object Convert( object value, Type targetType, object parameter, CultureInfo culture )
            {
            return value is bool boolean && boolean ? ColorWhenTrue : ColorWhenFalse;
            }

        public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture )
            {
            return value;
            }
        }
    }
