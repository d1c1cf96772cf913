using System.Windows.Controls;

namespace ControlLibrary.Controls
{
    /// <summary>
    /// The band across the top of the older main view; it shows its content.
    /// </summary>
    public class Torritix_Masthead : ContentControl
    {
    }
}
