using System.Windows.Controls;

namespace ControlLibrary.Controls
{
    /// <summary>
    /// The row of wizard steps of the older screens; it behaves as a WPF ListBox whose selected
    /// item is the current step.
    /// </summary>
    public class Torritix_BreadcrumbBar : ListBox
    {
    }
}
