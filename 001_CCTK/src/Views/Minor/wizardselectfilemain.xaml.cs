using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using CCTK.ViewModels;
using Torritix.CCTK.BusinessLogic;

namespace CCTK.Views.Minor
{
    /// <summary>
    /// Static holder for the path chosen on the Select File page, shared across instances; it is
    /// only ever set when the user picks a file, not cleared.
    /// </summary>
    public static class uiInputFileName
    {
        private static String __text;

        public static String Text
        {
            get { return __text; }
            set { __text = value; }
        }
    }

    /// <summary>
    /// This user control of the Wizard lets the user choose between
    /// a Generic / Host / Saved format package
    /// </summary>
    public partial class WizardSelectFileMain : UserControl
    {
        private MainViewModel _viewmodel;

        public WizardSelectFileMain()
        {
            InitializeComponent();
            // Start with no page shown until one of the three radios is checked; the page order is
            // Host, Generic, Saved, matching the XAML children.
            this.uiViewSwitcher.SelectedIndex = -1;
            this.uiSavedFileRadio.Checked += new RoutedEventHandler(uiSavedFileRadio_Checked);
            this.uiGenericFileRadio.Checked += new RoutedEventHandler(uiGenericFileRadio_Checked);
            this.uiSystemFileRadio.Checked += new RoutedEventHandler(uiSystemFileRadio_Checked);
            // Reading the default of IsInDesignMode tells whether this runs in the designer, where
            // App.Instance is not available.
            if ((bool)DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue == false)
            {
                if (App.Instance.MainViewModel != null)
                {
                    _viewmodel = App.Instance.MainViewModel;
                    this.DataContext = _viewmodel;
                }
            }
        }

        //Method is to switch to HOST view
        private void uiSystemFileRadio_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            // Indices here follow the ViewSwitcher children order, which differs from the order of
            // the radio buttons.
            this.uiViewSwitcher.SelectedIndex = 0; //Index for Host view
            // _viewmodel is null when MainViewModel was null at construction, and this line would
            // then throw.
            _viewmodel.ViewMode = SelectFileViewModes.HOST;
        }

        //Method is to switch to Generic view
        private void uiGenericFileRadio_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            this.uiViewSwitcher.SelectedIndex = 1; //Index for Generic View
            _viewmodel.ViewMode = SelectFileViewModes.GENERIC;
        }

        //Method to switch to Saved Format View
        private void uiSavedFileRadio_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            this.uiViewSwitcher.SelectedIndex = 2; //Index for Save Format View
            _viewmodel.ViewMode = SelectFileViewModes.SAVED;
        }

        //Method to OpenFileDialog
        private void OpenFileDialog(object sender, RoutedEventArgs e)
        {
            // An empty or null result means the dialog was cancelled, so the current text is kept.
            string SelectedFile = App.Instance.ShowFileOpenDialog().FirstOrDefault();

            if (!string.IsNullOrEmpty(SelectedFile))
            {
                uiInputFileName.Text = SelectedFile;
                this.uiFileName.Text = SelectedFile;
                // Put the caret at the end and scroll to it so the file name, not the start of a
                // long path, stays visible.
                this.uiFileName.CaretIndex = this.uiFileName.Text.Length;
                Rect r1 = this.uiFileName.GetRectFromCharacterIndex(this.uiFileName.CaretIndex);
                this.uiFileName.ScrollToHorizontalOffset(r1.Right);
            }          
        }

    }
}
