/*
 * Pushes a DataGrid's DataContext onto its columns. The static constructor overrides DataGrid's
 * DataContext metadata, keeping inheritance, so each change copies the new value onto every column
 * present at that moment. The override takes effect only once this type has first been used.
 */
using System.Windows;
using System.Windows.Controls;

namespace CCTK.UtilityClasses
{
    public class DataGridContextHelper
    {
        static DataGridContextHelper()
        {
            FrameworkElement.DataContextProperty.OverrideMetadata(typeof(DataGrid), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits, OnDataContextChanged));
        }
        public static void OnDataContextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DataGrid dataGrid = d as DataGrid;
            if (dataGrid == null)
                return;
            foreach (var column in dataGrid.Columns)
            {
                column.SetValue(FrameworkElement.DataContextProperty, e.NewValue);
            }
        }
    }
}
