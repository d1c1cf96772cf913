/*
 * Hosts the manual package-creation flow. Outside the designer it takes the application's shared
 * main view model as its field and data context, and each time it becomes visible it sets that
 * model's wizard-view flag to false. The Next button copies the chooser's choice into the package
 * view and asks it to process the typed file name. Only on success does it advance the view
 * switcher and hide the button row, which Reset later restores.
 */
namespace CCTK.Views.Major
{
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using CCTK.ViewModels;

    public partial class ManualCreatePackageMainView : UserControl
    {
        private MainViewModel _viewmodel;

        public ManualCreatePackageMainView()
        {
            this.InitializeComponent();
            this.uiCreateNextButton.Click += this.uiCreateNextButton_Click;

            if (!(bool)DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue &&
                App.Instance.MainViewModel != null)
            {
                this._viewmodel = App.Instance.MainViewModel;
                this.DataContext = this._viewmodel;
            }

            this.IsVisibleChanged += this.ManualCreatePackageMainView_IsVisibleChanged;
        }

        private void ManualCreatePackageMainView_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue && this._viewmodel != null)
            {
                this._viewmodel.IsInWizardView = false;
            }
        }

        private void uiCreateNextButton_Click(object sender, RoutedEventArgs e)
        {
            this.uiPackageView.Choice = this.uiChooser.Choice;
            if (!this.uiPackageView.DoChoiceSelection(this.uiChooser.uiFileName.Text))
            {
                return;
            }

            // Increments from the current page, so after Reset sets index 0 the first successful
            // click shows page 1.
            this.uiCreateViewSwitcher.SelectedIndex++;

            this.uiCreateButtons.Visibility = Visibility.Collapsed;
        }

        public void Reset()
        {
            this.uiCreateViewSwitcher.SelectedIndex = 0;
            this.uiCreateButtons.Visibility = Visibility.Visible;
            this.uiChooser.Reset();
        }
    }
}
