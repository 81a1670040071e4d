/*
 * Maps the marking-point states of the guide to images using four path properties, converting the
 * chosen path to an ImageSource with one StringToImageSourceConverter created in the constructor.
 * The path is read and converted on each call, so later changes to a path take effect on the next
 * binding update. Any value that is not one of the four states, and any target type other than
 * ImageSource, yields the EstadoNormal image.
 */
using Solribex.Maquina.Controladores.Guide.Core.EnumTelas;
using Solribex.Presentation.View.Layout.XamarinForms.Converters;
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Solribex.Maquina.Controladores.Guide.Conversor
    {
    public class EstadosMarcacaoPontosToImageConverter :
        IValueConverter
        {
        private StringToImageSourceConverter converter;

        public EstadosMarcacaoPontosToImageConverter()
            {
            this.converter = new StringToImageSourceConverter();
            }

        public string PathImageEstadoNormal { get; set; }
        public string PathImageHabilitado { get; set; }
        public string PathImageDesabilitado { get; set; }
        /// <summary>
        /// Only four states have their own image property; EstadoNormal's path doubles as the
        /// fallback.
        /// </summary>
        public string PathImageNovo { get; set; }

        public object Convert( object value, Type targetType, object parameter, CultureInfo culture )
            {
            // The value must be an EnumEstadosGuide and the binding must ask for an ImageSource
            // before its state is examined.
            if( targetType == typeof( ImageSource ) && value is EnumEstadosGuide )
                {
                var estadosGuide = (EnumEstadosGuide)value;
                switch( estadosGuide )
                    {
                    case EnumEstadosGuide.EstadoNormal:
                        return converter.Convert( PathImageEstadoNormal, typeof( ImageSource ), null, null );

                    case EnumEstadosGuide.Desabilitado:
                        return converter.Convert( PathImageDesabilitado, typeof( ImageSource ), null, null );

                    case EnumEstadosGuide.Habilitado:
                        return converter.Convert( PathImageHabilitado, typeof( ImageSource ), null, null );

                    case EnumEstadosGuide.Novo:
                        return converter.Convert( PathImageNovo, typeof( ImageSource ), null, null );

                    // A cast integer outside the named states lands here and gets the normal
                    // image.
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
