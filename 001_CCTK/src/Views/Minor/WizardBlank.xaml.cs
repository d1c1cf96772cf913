using System.Windows;
using System.Windows.Controls;

namespace CCTK.Views.Minor {
    /// <summary>
    /// Interaction logic for WizardBlank.xaml
    /// </summary>
	public partial class WizardBlank : UserControl {
		/// <summary>
		/// Content comes only from the XAML, which holds an empty Grid.
		/// </summary>
		public WizardBlank() {
			InitializeComponent();
		}
	}
}
