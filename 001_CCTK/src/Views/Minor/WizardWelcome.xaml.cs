/*
 * The wizard's welcome step, which binds to the application's shared MainViewModel when it runs
 * outside the designer. Its two selection handlers set the view model's ViewMode to express mode
 * or custom mode, and other views that read the same instance see that choice.
 */
using System.Windows;
using System.Windows.Controls;
using CCTK.ViewModels;
using ControlLibrary;
using Torritix.Clarity.Controls;
namespace CCTK.Views.Minor
{
    /// <summary>
    /// Interaction logic for WizardWelcome.xaml
    /// </summary>
    public partial class WizardWelcome : UserControl
    {
        //data fields
        private MainViewModel _viewmodel = null;

        /// <summary>
        /// c'tor
        /// </summary>
        public WizardWelcome()
            : base()
        {
            InitializeComponent();

            if (!((bool)System.ComponentModel.DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue))
            {
                // If App has no MainViewModel, _viewmodel stays null and DataContext is left
                // unset.
                if (App.Instance.MainViewModel != null)
                {
                    _viewmodel = App.Instance.MainViewModel;
                    this.DataContext = _viewmodel;
                }
            }
        }

        private void OnExpressSelect(object sender, RoutedEventArgs e)
        {
            _viewmodel.ViewMode = Torritix.CCTK.BusinessLogic.SelectFileViewModes.EXPRESSMODE;
        }


        private void OnCustomSelect(object sender, RoutedEventArgs e)
        {
            _viewmodel.ViewMode = Torritix.CCTK.BusinessLogic.SelectFileViewModes.CUSTOMMODE;
        }
    }
}
