namespace Torritix.Clarity.Converters
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;

    /// <summary>
    /// Defines logo path according to a saved value in the database
    /// </summary>
    [ValueConversion(typeof(bool), typeof(string))]
    internal class BoolToLogoPath : IValueConverter
    {
        /// <summary>
        /// Obtains the logo path according to a saved value in the database
        /// </summary>
        /// <param name="value">database value</param>
        /// <returns>logo path</returns>
        private object GetVisibility(object value)
        {
            // Anything that is not a bool, including null before the setting is available, falls
            // back to the branded logo instead of failing the binding.
            if (!(value is bool)) 
            { 
                Console.WriteLine("Check failed"); 
                return "/Images/torritixLogo.png";
            }

            bool logoValue = (bool)value;

            // True selects the debranded logo and false the branded one, so a missing or false
            // setting always shows the branding.
            if (logoValue)
            {
                Console.WriteLine("torritixDebrandedLogo");
                return "/Images/torritixDebrandedLogo.png";
            }
            else
            {
                Console.WriteLine("torritixLogo");
                return "/Images/torritixLogo.png";
            }
        }

        #region IValueConverter Members

        /// <summary>
        /// Overrides the Convert method.
        /// </summary>
        /// <param name="value">Saved logo setting</param>
        /// <param name="targetType">Element that the binding applies to</param>
        /// <param name="parameter">ConverterParameter to use</param>
        /// <param name="culture">CultureInfo</param>
        /// <returns>Image Path based on the saved setting</returns>
        public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            return GetVisibility(value);
        }

        /// <summary>
        /// Overrides the ConvertBack method.
        /// </summary>
        /// <param name="value">Image path</param>
        /// <param name="targetType">Element that the binding applies to</param>
        /// <param name="parameter">ConverterParameter to use</param>
        /// <param name="culture">CultureInfo</param>
        /// <returns>Always throws a NotSupportedException</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The setting is only read by the view, so this converter works only in one-way
            // bindings; a TwoWay binding would throw here.
            throw new NotSupportedException("Not supported");
        }

        #endregion
    }
}
