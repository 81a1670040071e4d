/*
 * Maps each button state to an image by choosing one of five path properties and turning it into
 * an ImageSource through a shared StringToImageSourceConverter. Unlike a converter that builds its
 * images when a name is set, this one converts the chosen path on every Convert call, so a path
 * changed later takes effect on the next conversion. Normal's image is the fallback, and
 * ConvertBack returns its value unchanged.
 */
using Solribex.Maquina.Controladores.Guide.Core.Estados;
using Solribex.Presentation.View.Layout.XamarinForms.Converters;
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Solribex.Maquina.Controladores.Guide.Conversor
    {
    public class EstadosDoBotaoToImageConverter :
        IValueConverter
        {
        private StringToImageSourceConverter converter;

        /// <summary>
        /// One string converter is created per instance and reused by every Convert call.
        /// </summary>
        public EstadosDoBotaoToImageConverter()
            {
            this.converter = new StringToImageSourceConverter();
            }

        public string PathImageEstadoNormal { get; set; }
        public string PathImageAtencao { get; set; }
        public string PathImageDesabilitado { get; set; }
        public string PathImageErro { get; set; }
        public string PathImagePressionado { get; set; }

        /// <summary>
        /// The inner converter is always asked for an ImageSource, with no parameter or culture
        /// passed on.
        /// </summary>
        public object Convert( object value, Type targetType, object parameter, CultureInfo culture )
            {
            // A target type other than ImageSource, or a value that is not a button state, skips
            // the switch and still yields the normal image.
            if( targetType == typeof( ImageSource ) && value is EstadosDoBotao )
                {
                var estadoDoBotao = (EstadosDoBotao)value;
                switch( estadoDoBotao )
                    {
                    case EstadosDoBotao.Atencao:
                        return converter.Convert( PathImageAtencao, typeof( ImageSource ), null, null );

                    case EstadosDoBotao.Desabilitado:
                        return converter.Convert( PathImageDesabilitado, typeof( ImageSource ), null, null );

                    case EstadosDoBotao.Erro:
                        return converter.Convert( PathImageErro, typeof( ImageSource ), null, null );

                    case EstadosDoBotao.Normal:
                        return converter.Convert( PathImageEstadoNormal, typeof( ImageSource ), null, null );

                    case EstadosDoBotao.Pressionado:
                        return converter.Convert( PathImagePressionado, typeof( ImageSource ), null, null );

                    // Integer values cast to the enum that match no named state also get the
                    // normal image.
                    default:
                        return converter.Convert( PathImageEstadoNormal, typeof( ImageSource ), null, null );
                    }
                }

            return converter.Convert( PathImageEstadoNormal, typeof( ImageSource ), null, null );
            }

        public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture )
            {
            return value;
            }
        }
    }
