/*
 * Maps each button state to a background colour taken from five colour properties that are set
 * where the converter is declared. Whenever no specific colour applies, Normal's colour is the
 * result, and ConvertBack hands its value back unchanged.
 */
using Solribex.Maquina.Controladores.Guide.Core.Estados;
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Solribex.Maquina.Controladores.Guide.Conversor
    {
    public class EstadosDoBotaoToBgColorConverter : IValueConverter
        {
        public Color CorEstadoNormal { get; set; }
        public Color CorEstadoAtencao { get; set; }
        public Color CorEstadoDesabilitado { get; set; }
        public Color CorEstadoErro { get; set; }
        public Color CorEstadoPressionado { get; set; }

        public object Convert( object value, Type targetType, object parameter, CultureInfo culture )
            {
            // The state is only looked at when the binding asks for a Color; for any other target
            // type, or a value that is not a button state, the normal colour is returned.
            if( targetType == typeof( Color ) && value is EstadosDoBotao )
                {
                var estadoDoBotao = (EstadosDoBotao)value;
                switch( estadoDoBotao )
                    {
                    case EstadosDoBotao.Normal:
                        return CorEstadoNormal;

                    case EstadosDoBotao.Atencao:
                        return CorEstadoAtencao;

                    case EstadosDoBotao.Desabilitado:
                        return CorEstadoDesabilitado;

                    case EstadosDoBotao.Erro:
                        return CorEstadoErro;

                    case EstadosDoBotao.Pressionado:
                        return CorEstadoPressionado;

                    // An enum variable can hold an integer that matches none of the five named
                    // states; such values fall back to the normal colour.
                    default:
                        return CorEstadoNormal;
                    }
                }

            return CorEstadoNormal;
            }

        public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture )
            {
            return value;
            }
        }
    }
