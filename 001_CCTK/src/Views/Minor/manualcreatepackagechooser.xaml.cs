/*
 * Lets the user pick one of three package sources with radio buttons; each one shows a matching
 * page in uiViewSwitcher and records the pick in the Choice dependency property. The browse
 * handler puts the chosen path into uiFileName and scrolls it so its end is visible. Reset returns
 * the radios, the file name, the page and Choice to an unset state without running the Checked
 * handlers.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using CCTK.ViewModels;
using System.ComponentModel;
using Torritix.CCTK.BusinessLogic;

namespace CCTK.Views.Minor
{
    /// <summary>
    /// Interaction logic for ManualCreatePackageChooser.xaml
    /// </summary>
    public partial class ManualCreatePackageChooser : UserControl
    {
        private MainViewModel _viewmodel;

        public ManualCreatePackageChooser()
        {
            InitializeComponent();
            // With no page selected, no source page shows until a radio is checked.
            this.uiViewSwitcher.SelectedIndex = -1;
            this.uiSavedFileRadio.Checked += new RoutedEventHandler(uiSavedFileRadio_Checked);
            this.uiGenericFileRadio.Checked += new RoutedEventHandler(uiGenericFileRadio_Checked);
            this.uiSystemFileRadio.Checked += new RoutedEventHandler(uiSystemFileRadio_Checked);
            // Reads the default of the designer-mode property, so the shared MainViewModel is only
            // looked up at run time; if it is null, DataContext stays unset.
            if ((bool)DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue == false)
            {
                if (App.Instance.MainViewModel != null)
                {
                    _viewmodel = App.Instance.MainViewModel;
                    base.DataContext = _viewmodel;
                }
            }

        }
        #region Properties
        /// <summary>
        /// Defaults to VIEWNOTSET; the radio handlers set GENERIC, HOST or SAVED, and Reset sets it
        /// back.
        /// </summary>
        public static readonly DependencyProperty ChoiceProperty =
            DependencyProperty.Register("Choice", typeof(SelectFileViewModes), typeof(ManualCreatePackageChooser), new FrameworkPropertyMetadata(SelectFileViewModes.VIEWNOTSET));

        public SelectFileViewModes Choice
        {
            get
            {
                return (SelectFileViewModes)GetValue(ChoiceProperty);
            }
            set
            {
                SetValue(ChoiceProperty, value);
            }
        }
        #endregion

        //Method is to switch to Generic view
        private void uiGenericFileRadio_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            this.uiViewSwitcher.SelectedIndex = 0; //Index for Generic View
            Choice = SelectFileViewModes.GENERIC;
        }

        //Method is to switch to HOST view
        private void uiSystemFileRadio_Checked(object sender, RoutedEventArgs e)
        {
            this.uiViewSwitcher.SelectedIndex = 1; //Index for Host view
            Choice = SelectFileViewModes.HOST;
           
        }

        //Method to switch to Saved Format View
        private void uiSavedFileRadio_Checked(object sender, RoutedEventArgs e)
        {
            this.uiViewSwitcher.SelectedIndex = 2; //Index for Save Format View
            Choice = SelectFileViewModes.SAVED;
        }

        //Method to OpenFileDialog
        private void OpenFileDialog(object sender, RoutedEventArgs e)
        {
             // FirstOrDefault yields null when the dialog returns no paths, and the check below
             // then leaves the old text in place.
             string SelectedFile = App.Instance.ShowFileOpenDialog().FirstOrDefault();

            if (!string.IsNullOrEmpty(SelectedFile))
            {
                this.uiFileName.Text = SelectedFile;
                // With the caret at the end and the box scrolled to the right edge of that
                // character, a long path shows its file name rather than its start.
                this.uiFileName.CaretIndex = this.uiFileName.Text.Length;
                Rect r1 = this.uiFileName.GetRectFromCharacterIndex(this.uiFileName.CaretIndex);
                this.uiFileName.ScrollToHorizontalOffset(r1.Right);
            }
                
        }

        public void Reset()
        {
            // Handlers are detached while the radios are unchecked, then attached again; removing
            // a new delegate works because delegates compare by target and method.
            this.uiSavedFileRadio.Checked -= new RoutedEventHandler(uiSavedFileRadio_Checked);
            this.uiGenericFileRadio.Checked -= new RoutedEventHandler(uiGenericFileRadio_Checked);
            this.uiSystemFileRadio.Checked -= new RoutedEventHandler(uiSystemFileRadio_Checked);
            this.uiSavedFileRadio.IsChecked = false;
            this.uiGenericFileRadio.IsChecked = false;
            this.uiSystemFileRadio.IsChecked =false;
            this.uiSavedFileRadio.Checked += new RoutedEventHandler(uiSavedFileRadio_Checked);
            this.uiGenericFileRadio.Checked +=new RoutedEventHandler(uiGenericFileRadio_Checked);
            this.uiSystemFileRadio.Checked += new RoutedEventHandler(uiSystemFileRadio_Checked);
            this.uiFileName.Text = string.Empty;
            // Unlike the constructor's -1, Reset leaves page 0, the Generic page, selected while
            // Choice is VIEWNOTSET.
            this.uiViewSwitcher.SelectedIndex = 0;
            this.Choice = SelectFileViewModes.VIEWNOTSET;
            
        }
    }
}
