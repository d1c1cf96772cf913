using System.Windows.Controls;

namespace CCTK.NewViews.Popup
{
    /// <summary>
    /// The General tab of the Settings window: the download folder and the proxy.
    /// </summary>
    public partial class GeneralTabView : UserControl
    {
        public GeneralTabView()
        {
            InitializeComponent();
        }
    }
}
