/*
 * Serves as the wizard's export page. Outside the designer it takes the application's shared main
 * view model as its field and data context, and every button handler delegates to that model.
 * Three export handlers pass the file name from the input box, and a fourth asks the model to load
 * the wizard preview configuration. Each handler catches any exception and shows it through the
 * application's alert window. A bool dependency property, false by default, carries whether the
 * view-current-settings link is visible.
 */
namespace CCTK.Views.Minor
{
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using CCTK.ViewModels;

    public partial class WizardExport : UserControl
    {
        /// <summary>
        /// Registered with FrameworkPropertyMetadata defaulting to false, so the flag stays false
        /// until a caller or binding sets it.
        /// </summary>
        public static readonly DependencyProperty IsViewCurrentSettingsLinkVisibleProperty =
                DependencyProperty.Register(
                        "IsViewCurrentSettingsLinkVisible",
                        typeof(bool),
                        typeof(WizardExport),
                        new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Stays null in the designer or when no main view model exists; a handler call then
        /// throws, and its catch shows the exception as an alert.
        /// </summary>
        private MainViewModel _viewmodel;

        public WizardExport()
        {
            InitializeComponent();
            // The default metadata value of IsInDesignModeProperty is true only on a design
            // surface, so the designer never reaches App.Instance here.
            if (!(bool)DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue &&
                App.Instance.MainViewModel != null)
            {
                this._viewmodel = App.Instance.MainViewModel;
                this.DataContext = this._viewmodel;
            }
        }

        public bool IsViewCurrentSettingsLinkVisible
        {
            get { return (bool)this.GetValue(IsViewCurrentSettingsLinkVisibleProperty); }
            set { this.SetValue(IsViewCurrentSettingsLinkVisibleProperty, value); }
        }

        /// <summary>
        /// Each export handler passes the path chosen on the Select File page, with null replaced by
        /// an empty string, and shows any exception as an alert rather than letting it reach the
        /// dispatcher.
        /// </summary>
        private void Wizard_ExportIni(object sender, RoutedEventArgs e)
        {
            try
            {
                this._viewmodel.ExportIniConfigFile(uiInputFileName.Text ?? string.Empty);
            }
            catch (Exception ex)
            {
                App.Instance.ShowWindowAlert(ex);
            }
        }

        private void Wizard_ExportExe(object sender, RoutedEventArgs e)
        {
            try
            {
                this._viewmodel.ExportSelfContainedExecutable(uiInputFileName.Text ?? string.Empty);
            }
            catch (Exception ex)
            {
                App.Instance.ShowWindowAlert(ex);
            }
        }

        private void Wizard_ExportReport(object sender, RoutedEventArgs e)
        {
            try
            {
                this._viewmodel.ExportReport(uiInputFileName.Text ?? string.Empty);
            }
            catch (Exception ex)
            {
                App.Instance.ShowWindowAlert(ex);
            }
        }

        /// <summary>
        /// Unlike the export handlers, this one takes no file name and only asks the view model to
        /// load the preview configuration.
        /// </summary>
        private void OnViewCurrentSettings(object sender, RoutedEventArgs e)
        {
            try
            {
                this._viewmodel.LoadWizardPreviewConfiguration();
            }
            catch (Exception ex)
            {
                App.Instance.ShowWindowAlert(ex);
            }
        }
    }
}
