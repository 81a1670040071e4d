/*
 * Turns the two epoch date-time types into display text, either a day/month/year date or an
 * hour:minute:second time as chosen by DataHora. A null value yields the number 0 rather than
 * text, other values pass through unchanged, and ConvertBack returns its input.
 */
using System;
using System.Globalization;
using Solribex.Maquina.Controladores.Guide.Conversor;
using Solribex.Mathematics.Model.TimeDate;
using Xamarin.Forms;

namespace Solribex.Maquina.Controladores.Guide.Conversor
    {
    public class ConverterCoarseSolribexEpochDateTimeEmString :
        IValueConverter
        {
        public enum TipoHoraOuData
            {
            Hora = 0,
            Data = 1
            }

        /// <summary>
        /// An unset property holds the enum's zero value, Hora, so the converter shows the time
        /// unless Data is chosen.
        /// </summary>
        public TipoHoraOuData DataHora { get; set; }

        public object Convert( object value, Type targetType, object parameter, CultureInfo culture )
            {
            if( value == null )
                return 0;

            if( value is SolribexEpochDateTime )
                {
                SolribexEpochDateTime vEDT = (SolribexEpochDateTime)value;
                // The parts are joined only by "/" or ":" with no padding added here, so hour 9,
                // minute 5 and second 7 become "9:5:7".
                if( DataHora == TipoHoraOuData.Data )
                    return vEDT.Day.ToString() + "/" + vEDT.Month.ToString() + "/" + vEDT.Year.Value.ToString();
                else
                    return vEDT.Hour.ToString() + ":" + vEDT.Minute.ToString() + ":" + vEDT.Second.ToString();
                }

            // The coarse type is formatted exactly like the finer type above; only the type test
            // differs.
            if( value is CoarseSolribexEpochDateTime )
                {
                CoarseSolribexEpochDateTime vEDT = (CoarseSolribexEpochDateTime)value;
                if( DataHora == TipoHoraOuData.Data )
                    return vEDT.Day.ToString() + "/" + vEDT.Month.ToString() + "/" + vEDT.Year.Value.ToString();
                else
                    return vEDT.Hour.ToString() + ":" + vEDT.Minute.ToString() + ":" + vEDT.Second.ToString();
                }

            return value;
            }

        public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture )
            {
            return value;
            }
        }
    }
