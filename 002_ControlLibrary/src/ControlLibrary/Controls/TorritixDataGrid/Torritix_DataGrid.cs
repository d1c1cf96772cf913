using System.Windows.Controls;

namespace ControlLibrary.Controls.TorritixDataGrid
{
    /// <summary>
    /// The library's data grid; it looks and behaves as the WPF DataGrid, with its columns.
    /// </summary>
    public class Torritix_DataGrid : DataGrid
    {
    }
}
