namespace Torritix.Clarity.Controls
{
    using System.Windows.Controls;

    /// <summary>
    /// The library's check box; it looks and behaves as a WPF CheckBox.
    /// </summary>
    public class Torritix_CheckBox : CheckBox
    {
    }
}
