namespace Torritix.Clarity.Controls
{
    using System.Windows.Controls;

    /// <summary>
    /// The library's tool tip; it looks and behaves as a WPF ToolTip.
    /// </summary>
    public class Torritix_ToolTip : ToolTip
    {
    }
}
