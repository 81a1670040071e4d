using System;
using System.Globalization;
using Xamarin.Forms;

namespace Solribex.Maquina.Controladores.Guide.Conversor
    {
    /// <summary>
    /// Converts booleans values to <seealso cref="System.String"/>, <code>true</code> returns the <see cref="TextWhenTrue"/> and <code>false</code> returns the <see cref="TextWhenFalse"/>.
    /// </summary>
    public class BooleanToStringConverter :
        IValueConverter
        {
        /// <summary>
        /// Gets or sets the text to be returned when the result of a condition matches with <code>true</code>.
        /// </summary>
        /// <value>The text to be returned when <code>true</code>.</value>
        public string TextWhenTrue
            {
            // Defaults to empty, so true shows no text until the property is set.
            get; set;
            } = String.Empty;

        /// <summary>
        /// Gets or sets the text to be returned when the result of a condition matches with <code>false</code>.
        /// </summary>
        /// <value>The text to be returned when <code>false</code>.</value>
        public string TextWhenFalse
            {
            // Defaults to empty, so false shows no text until the property is set.
            get; set;
            } = String.Empty;

        /// <summary>
        /// Converts an object to a string.
        /// </summary>
        /// <param name="value">The object to be converted.</param>
        /// <param name="targetType">The type of object that should be returned. Can only be a <see cref="System.String"/>.</param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns>The converted object or the value unchanged if targetType is not a <see cref="System.String"/> or value is not a boolean.</returns>
        public object Convert( object value, Type targetType, object parameter, CultureInfo culture )
            {
            // Unlike the image converter, a mismatch here returns the input value itself rather
            // than null.
            if( targetType == typeof( string ) && value is bool )
                {
                var boolean = (bool)value;
                return boolean ? this.TextWhenTrue : this.TextWhenFalse;
                }

            // A null value or a target type other than string passes through unchanged.
            return value;
            }

        /// <summary>
        /// NA. This method isn't defined since it's impossible to have a <see cref="System.String"/> or a <see cref="System.Object"/> with a proper conversion to a <see cref="System.Boolean"/>.
        /// </summary>
        /// <param name="value">The value to be returned.</param>
        /// <param name="targetType">N/A.</param>
        /// <param name="parameter">N/A.</param>
        /// <param name="culture">N/A.</param>
        /// <returns>The value unchanged.</returns>
        public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture )
            {
            // This is a pass-through, because a string cannot be mapped back to a bool.
            return value;
            }
        }
    }
