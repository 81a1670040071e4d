/*
 * Turns a bound Posicao into the text of its own ToString; any other value, null included, shows
 * "Erro", and converting back returns the value untouched.
 */
using System;
using System.Globalization;
using Solribex.Maquina.Dispositivos;
using Xamarin.Forms;

namespace Solribex.Maquina.Controladores.Guide.Conversor
    {
    /// <summary>
    /// Shows a position as "latitude, longitude" in degrees.
    /// </summary>
    public class ConverterPosicao2DparaString : IValueConverter
        {
        public object Convert( object value, Type targetType, object parameter, CultureInfo culture )
            {
            // The type pattern also fails on null, so an unset binding falls to the else branch.
            if( value is Posicao posicao )
                {
                return posicao.ToString();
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
