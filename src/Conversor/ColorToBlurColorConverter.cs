/*
 * Darkens a colour for bindings by multiplying its red, green and blue channels by a factor while
 * leaving alpha as it is. Convert first takes the factor from a string parameter, then accepts
 * either a '#' hex string of six or eight digits or a Color value; any other input comes back
 * unchanged, as ConvertBack also returns its value.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Solribex.Maquina.Controladores.Guide.Conversor
    {
    public class ColorToBlurColorConverter :
        IValueConverter
        {
        /// <summary>
        /// A fixed US culture makes the factor parse with '.' as the decimal separator on any
        /// device, so a parameter of "0.5" halves each channel.
        /// </summary>
        private static readonly CultureInfo usCulture = new CultureInfo( "en-US" );

        public object Convert( object value, Type targetType, object parameter, CultureInfo culture )
            {
            // This is the default factor, kept when the parameter does not parse as a number.
            double lightnessMultiplier = 0.7;
            // Only a string parameter is read; text such as "0,5" fails to parse under this
            // culture and leaves the default factor in place.
            if( parameter is string s && Double.TryParse( s, NumberStyles.Float, usCulture, out var fator ) )
                lightnessMultiplier = fator;

            if( value is string str )
                {
                if( str.StartsWith( "#", StringComparison.OrdinalIgnoreCase ) )
                    {
                    // Every '#' is removed before the length test; hex strings with any length
                    // other than 6 or 8 skip both branches and are returned unchanged.
                    str = str.Replace( "#", String.Empty, StringComparison.OrdinalIgnoreCase );
                    if( str.Length == 8 )
                        {
                        // In the 8-digit form the alpha byte comes first and is kept as it is,
                        // as for a Color input; only the colour channels are scaled.
                        var A = int.Parse( str.Substring( 0, 2 ), NumberStyles.HexNumber, System.Globalization.CultureInfo.CurrentCulture ) / 255.0f;
                        // Each two-character pair is read as hex, so a pair with a non-hex
                        // character makes int.Parse throw instead of falling back to the input.
                        var R = (int.Parse( str.Substring( 2, 2 ), NumberStyles.HexNumber, System.Globalization.CultureInfo.CurrentCulture ) / 255.0f) * lightnessMultiplier;
                        var G = (int.Parse( str.Substring( 4, 2 ), NumberStyles.HexNumber, System.Globalization.CultureInfo.CurrentCulture ) / 255.0f) * lightnessMultiplier;
                        var B = (int.Parse( str.Substring( 6, 2 ), NumberStyles.HexNumber, System.Globalization.CultureInfo.CurrentCulture ) / 255.0f) * lightnessMultiplier;
                        return new Color( R, G, B, A );
                        }
                    else
                    if( str.Length == 6 )
                        {
                        // With the default factor, "#FF8000" gives R = 255/255 × 0.7 = 0.7, G =
                        // 128/255 × 0.7 ≈ 0.351 and B = 0; the three-argument constructor supplies
                        // the alpha.
                        var R = (int.Parse( str.Substring( 0, 2 ), NumberStyles.HexNumber, System.Globalization.CultureInfo.CurrentCulture ) / 255.0f) * lightnessMultiplier;
                        var G = (int.Parse( str.Substring( 2, 2 ), NumberStyles.HexNumber, System.Globalization.CultureInfo.CurrentCulture ) / 255.0f) * lightnessMultiplier;
                        var B = (int.Parse( str.Substring( 4, 2 ), NumberStyles.HexNumber, System.Globalization.CultureInfo.CurrentCulture ) / 255.0f) * lightnessMultiplier;
                        return new Color( R, G, B );
                        }
                    }
                }
            else if( value is Color color )
                {
                return
                    Color.FromRgba( color.R * lightnessMultiplier,
                                    color.G * lightnessMultiplier,
                                    color.B * lightnessMultiplier,
                                    color.A );
                }

            return value;
            }

        public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture )
            {
            return value;
            }
        }
    }
