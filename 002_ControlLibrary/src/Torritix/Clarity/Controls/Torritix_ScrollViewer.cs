namespace Torritix.Clarity.Controls
{
    using System.Windows.Controls;

    /// <summary>
    /// The library's scroll viewer; it looks and behaves as a WPF ScrollViewer.
    /// </summary>
    public class Torritix_ScrollViewer : ScrollViewer
    {
    }
}
