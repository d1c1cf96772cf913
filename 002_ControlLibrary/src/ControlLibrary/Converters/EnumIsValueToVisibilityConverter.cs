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
    public class EnumIsValueToVisibilityConverter : System.Windows.Markup.MarkupExtension, IValueConverter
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
        public EnumIsValueToVisibilityConverter()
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
        /// <local:EnumIsValueToVisibilityConverter x:Key="EnumIsValueToVisibilityConverter" />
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
        /// <param name="parameter">Value to compare with</param>
        /// <param name="culture">CultureInfo</param>
        /// <returns>either true or false value</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool flag = false;
            try
            {
                // A boxed enum equals the parameter only when both the enum type and the value
                // match. A string parameter from plain XAML text, or a value of another enum type,
                // gives false without throwing. Combined values must match exactly: Read|Write (3)
                // does not equal Write (2). A null value throws here and is caught.
                flag = value.Equals(parameter);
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
