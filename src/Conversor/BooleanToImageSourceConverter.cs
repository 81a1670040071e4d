using System;
using System.Globalization;
using Solribex.Presentation.View.Layout.XamarinForms.Converters;
using Xamarin.Forms;

namespace Solribex.Maquina.Controladores.Guide.Conversor
    {
    /// <summary>
    /// Converts booleans values to <seealso cref="ImageSource"/>, <code>true</code> returns the image of <see cref="ImageNameWhenTrue"/> and <code>false</code> returns the image of <see cref="ImageNameWhenFalse"/>.
    /// </summary>
    public class BooleanToImageSourceConverter :
        IValueConverter
        {
        #region Atributos
        /// <summary>
        /// Each image name is converted to an ImageSource once, when it is set, and the result is
        /// cached. Convert then only picks one of the two cached sources.
        /// </summary>
        private StringToImageSourceConverter converter;
        private string imageNameWhenTrue;
        private string imageNameWhenFalse;
        private ImageSource imageSourceWhenTrue;
        private ImageSource imageSourceWhenFalse;
        #endregion Atributos

        #region Construtor
        public BooleanToImageSourceConverter()
            {
            this.converter = new StringToImageSourceConverter();
            }
        #endregion Construtor

        #region Métodos
        public string ImageNameWhenTrue
            {
            get
                {
                return imageNameWhenTrue;
                }
            set
                {
                imageNameWhenTrue = value;
                // The source is rebuilt on every set, so assigning a new name in XAML or in code
                // replaces the cached image.
                imageSourceWhenTrue = (ImageSource)converter.Convert( value, typeof( ImageSource ), null, null );
                }
            }

        public string ImageNameWhenFalse
            {
            get
                {
                return imageNameWhenFalse;
                }
            set
                {
                imageNameWhenFalse = value;
                // This is the same caching as for the true image. While this property has not been
                // set, the cached source stays null.
                imageSourceWhenFalse = (ImageSource)converter.Convert( value, typeof( ImageSource ), null, null );
                }
            }

        /// <summary>
        /// Converts a boolean to an image source.
        /// </summary>
        /// <param name="value">The object to be converted.</param>
        /// <param name="targetType">The type of object that should be returned. Can only be an <see cref="ImageSource"/>.</param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns>The converted object or <code>null</code> if targetType is not an <see cref="ImageSource"/> or value is not a boolean.</returns>
        public object Convert( object value, Type targetType, object parameter, CultureInfo culture )
            {
            // Any target type other than ImageSource, or any value that is not a bool, including
            // null, gives null.
            if( targetType == typeof( ImageSource ) && value is bool )
                {
                var boolean = (bool)value;
                // If the matching name was never set, this returns null.
                return boolean ? this.imageSourceWhenTrue : this.imageSourceWhenFalse;
                }

            return null;
            }

        /// <summary>
        /// NA. This method isn't defined since an <see cref="ImageSource"/> has no proper conversion to a <see cref="System.Boolean"/>.
        /// </summary>
        /// <param name="value">The value to be returned.</param>
        /// <param name="targetType">N/A.</param>
        /// <param name="parameter">N/A.</param>
        /// <param name="culture">N/A.</param>
        /// <returns>The value unchanged.</returns>
        public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture )
            {
            // This is a pass-through, so a two-way binding writes the image value back unchanged.
            return value;
            }
        #endregion Métodos
        }
    }
