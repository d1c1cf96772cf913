namespace ControlLibrary.Converters
{
    using System;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Data;

    /// <summary>
    /// Generic class to convert a fromEnum to a Visibility
    /// </summary>
    [ValueConversion(typeof(Enum), typeof(Visibility))]
    public class EnumHasFlagToVisibilityConverter : System.Windows.Markup.MarkupExtension, IValueConverter
    {
        /// <summary>
        /// Gets or sets TrueResult
        /// </summary>
        public Visibility TrueResult { get; set; }

        /// <summary>
        /// Gets or sets FalseResult
        /// </summary>
        public Visibility FalseResult { get; set; }

        /// <summary>
        /// Generic class to convert a fromEnum to a Visibility
        /// </summary>
        public EnumHasFlagToVisibilityConverter()
        {
            // set defaults
            this.TrueResult = Visibility.Visible;
            // Collapsed also gives up the element's layout space; set FalseResult to Hidden to
            // keep that space.
            this.FalseResult = Visibility.Collapsed;
        }

        /// <summary>
        /// This gives a reference to the instance itself instead of creating a new instance.
        /// This guarantees that the TrueResult and FalseResult properties can be set in XAML markup e.g.
        /// <local:EnumHasFlagToVisibilityConverter x:Key="EnumHasFlagToVisibilityConverter" />
        /// </summary>
        /// <param name="serviceProvider">service provider</param>
        /// <returns>reference to the instance itself</returns>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // The XAML parser calls this, so the converter can also be written inline with its own
            // TrueResult and FalseResult, with no resource entry.
            return this;
        }

        /// <summary>
        /// Overrides the Convert method.
        /// </summary>
        /// <param name="value">Enum value</param>
        /// <param name="targetType">Element that the binding applies to</param>
        /// <param name="parameter">Flag to test for</param>
        /// <param name="culture">CultureInfo</param>
        /// <returns>either true or false value</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool flag = false;
            try
            {
                // Both casts need enums, so a ConverterParameter written as plain text arrives as
                // a string and throws; pass it with x:Static. A null value or a parameter of a
                // different enum type also throws. HasFlag is a bitwise test: with Read = 1 and
                // Write = 2, the value Read|Write (3) has the flag Write, and a zero flag always
                // matches.
                flag = ((Enum)value).HasFlag((Enum)parameter);
            }
            catch (Exception ex)
            {
                Debug.Print("{0} Convert Error: {1}", ex.TargetSite.ReflectedType.Name, ex.Message);
            }

            // Any failure leaves flag false, so the element gets FalseResult and the binding does
            // not fault.
            return flag ? this.TrueResult : this.FalseResult;
        }

        /// <summary>
        /// Overrides the ConvertBack method.
        /// </summary>
        /// <param name="value">Visibility</param>
        /// <param name="targetType">Element that the binding applies to</param>
        /// <param name="parameter">ConverterParameter to use</param>
        /// <param name="culture">CultureInfo</param>
        /// <returns>Always throws a NotSupportedException</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
