/*
 * Converts a SelectFileViewModes value to a Visibility for the grid column named by the converter
 * parameter. Only "ColumnPreviousValue" is ever shown, and only when the mode isn't GENERIC. Any
 * other or missing parameter yields Hidden, and converting back throws.
 */
using System;
using System.Windows;
using System.Windows.Data;
using Torritix.CCTK.BusinessLogic;

namespace CCTK.Converters
{
    /// <summary>
    /// Shows the previous value column for every view mode except the generic one
    /// </summary>
    [ValueConversion(typeof(SelectFileViewModes), typeof(Visibility))]
    public class SelectedViewModeToColumnVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Visibility visibility = Visibility.Hidden;
            // A bound value that isn't a SelectFileViewModes, null included, throws here instead
            // of falling back to Hidden.
            SelectFileViewModes viewMode = (SelectFileViewModes)value;
            string columnName = parameter as string;

            if (!String.IsNullOrEmpty(columnName) && columnName == "ColumnPreviousValue")
            {
                visibility = viewMode == SelectFileViewModes.GENERIC ? Visibility.Hidden : Visibility.Visible;
            }

            return visibility;
        }

        public object ConvertBack(object value, Type targetType, object parameter,
                                   System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException("Not supported");
        }
    }
}
