namespace Torritix.Clarity.Controls
{
    using System.Windows.Controls;

    /// <summary>
    /// The library's text box; it looks and behaves as a WPF TextBox.
    /// </summary>
    public class Torritix_TextBox : TextBox
    {
    }
}
