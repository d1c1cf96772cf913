namespace Torritix.Clarity.Controls
{
    using System.Windows.Controls;

    /// <summary>
    /// The library's tab control; it looks and behaves as a WPF TabControl.
    /// </summary>
    public class Torritix_TabControl : TabControl
    {
    }
}
