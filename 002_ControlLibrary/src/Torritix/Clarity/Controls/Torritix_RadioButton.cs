namespace Torritix.Clarity.Controls
{
    using System.Windows.Controls;

    /// <summary>
    /// The library's radio button; it looks and behaves as a WPF RadioButton.
    /// </summary>
    public class Torritix_RadioButton : RadioButton
    {
    }
}
