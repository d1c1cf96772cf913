/*
 * Lets the user edit a list of ASM rows, held by the shared ASMViewModel from the main view model
 * and shown in a data grid. The constructor binds to that view model, hides six detail fields
 * depending on the static ViewMode or a key flag, and listens for row changes. The first Loaded
 * event gives every grid column the view model and hooks the host window's closing and closed
 * events. Saving needs at least one row and a successful Commit, then sets the window's
 * DialogResult. Closing with unsaved changes asks the user, and reverts the edits if they choose
 * to discard them.
 */
using ControlLibrary.Controls.TorritixDataGrid;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using CCTK.ViewModels;
using ControlLibrary.Controls;
using System.Collections.Specialized;
using System.ComponentModel;
using CCTK.Views;

namespace CCTK.Views.PopupContent
{
    /// <summary>
    /// Interaction logic for asm.xaml
    /// </summary>
    public partial class asm : UserControl
    {
        #region Fields
        private ASMViewModel _viewmodel;
        private Window _window;
        private bool _isLoaded;
        /// <summary>
        /// Static, so one value is shared by every instance; the constructor calls CompareTo on it,
        /// so it must be set to a non-null value before the control is created.
        /// </summary>
        private static string _viewmode;
        #endregion

        #region Constructor
        public asm()
        {
            InitializeComponent();
            //provide a valid context for runtime execution and when form is opened for adding new ASMs

            if ((!(bool)DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue) && App.Instance.MainViewModel != null)
            {
                _viewmodel = App.Instance.MainViewModel.ASMViewModel;
                _viewmodel.IsInEditMode = true;
                DataContext = _viewmodel;
                // The six detail fields are hidden in GENERIC or SAVED mode, or when the key flag
                // equals false (CompareTo(false) returns 0).
                if (ViewMode.CompareTo("GENERIC") == 0 || ViewMode.CompareTo("SAVED") == 0 || Torritix.CCTK.BusinessLogic.CCCTKOperations.key.CompareTo(false) == 0)
                {
                    uiDescription.Visibility = Visibility.Hidden;
                    uiLocation.Visibility = Visibility.Hidden;
                    uiMaximum.Visibility = Visibility.Hidden;
                    uiMinimum.Visibility = Visibility.Hidden;
                    uiCMaximum.Visibility = Visibility.Hidden;
                    uiCMinimum.Visibility = Visibility.Hidden;
                }
                // Each change to the rows reapplies the column DataContext; the window's Closed
                // handler removes this subscription.
                _viewmodel.asmCollectionInView.CollectionChanged += asmInView_CollectionChanged;
            }
            this.Loaded += new RoutedEventHandler(AsmView_Loaded);            
        }
       
        #endregion
        public static String ViewMode
        {
            get { return _viewmode; }
            set { _viewmode = value; }
        }


        #region Event Handlers
        private void AsmView_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire again when the control is reattached, and this guard keeps the
            // window handlers from being added twice.
            if (_isLoaded)
                return;

            // Add our viewmodel to all columns since the cell templates may bind to it as RelativeSource parent
            foreach (DataGridColumn column in uiDataGrid.Columns)
                column.SetValue(DataContextProperty, _viewmodel);


            if (_viewmodel != null)
                _viewmodel.IsDataModified = false;

            if (!(bool)DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue)
            {
                _window = Window.GetWindow(this);
                _window.Closing += new System.ComponentModel.CancelEventHandler(AsmView_Closing);
                _window.Closed += (s, args) =>
                {
                    if (_viewmodel != null)
                        _viewmodel.asmCollectionInView.CollectionChanged -= asmInView_CollectionChanged;
                };
            }
            _isLoaded = true;

            new UtilityClasses.DynamicButtonSizeChange(ref uisavebtn,ref uiCancelBtn);
        }

        private void AsmView_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            bool dialogResult = false;
            if (_window != null)
            {
                // A DialogResult of null or false counts as not saved, so only a true result, set
                // by a successful save, skips the prompt.
                if (_window.DialogResult != null)
                    dialogResult = (bool)_window.DialogResult;
            }

            if (_viewmodel.IsDataModified && dialogResult == false)
            {
                // The alert returns true when the user chooses to discard, so a false answer
                // cancels the close and keeps the edits.
                e.Cancel = !App.Instance.ShowChangesWillBeLostAlert("L_ASM_Ask_DiscardCurrentChanges",_window);
                if (!e.Cancel)
                    _viewmodel.Revert();
            }
        }

        private void asmInView_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Add our viewmodel to all columns since the cell templates may bind to it as RelativeSource parent
            foreach (DataGridColumn column in uiDataGrid.Columns)
                column.SetValue(DataContextProperty, _viewmodel);
        }

        private void uiDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            _viewmodel.IsInEditMode = true;
        }

        private void OnAddDeviceNewRow(object sender, RoutedEventArgs e)
        {
            _viewmodel.AddNew();
            //Code added to scroll down after adding a record.
            uiDataGrid.ScrollIntoView(uiDataGrid.Items.GetItemAt(uiDataGrid.Items.Count - 1));
        }

        private void OnDevicerowRemove(object sender, RoutedEventArgs e)
        {
            // Removal uses the row whose button was clicked, found through the button's DataContext.
            var clickedElement = sender as FrameworkElement;
            var clickedRow = clickedElement != null ? clickedElement.DataContext as DataClasses.ASM : null;
            // A missing DataContext or a row that is not in the collection gives -1, and nothing
            // is removed.
            int index = clickedRow != null ? _viewmodel.asmCollectionInView.IndexOf(clickedRow) : -1;
            if (index < 0)
                return;
            _viewmodel.RemoveAt(index);            
        }

        private void OnSaveBootOrder(object sender, RoutedEventArgs e)
        {
            //Check if the atleast one device is presenet, inorder to proceed.
            if (_viewmodel.asmCollectionInView.Count == 0)
            {
                App.Instance.ShowWindowAlert("L_ErrorMsg_AtLeastOneDeviceRequired");
                return;
            }
            // Save the ASMList and pass the results to View via Window Dialog Result
            if (!_viewmodel.Commit())
                return;

            _viewmodel.IsDataModified = false;
            // Setting DialogResult closes a dialog window, and Closing then sees true and skips
            // the discard prompt.
            _window.DialogResult = true;
        }
        #endregion

       

        private void Input_Validation_Number(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            // Handled = true drops the typed text, so "7" gets through and "x" does not.
            e.Handled = !IsCharAllowed(e.Text);
            
        }

        private static bool IsCharAllowed(string text)
        {
            // The pattern matches any run of non-digits, so only text made entirely of digits is
            // allowed; an empty string has no match and passes.
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("[^0-9]+"); //regex that matches disallowed text
            return !regex.IsMatch(text);            
        }
        private void Input_Validation(object sender, TextCompositionEventArgs e)
        {
            e.Handled = !IsTextAllowed(e.Text);
        }
        private static bool IsTextAllowed(string text)
        {
            // Exactly "n", "a", "N", "A" or "-" is accepted as a whole; any other text must be all
            // digits, so "-" passes, "na" fails and "42" passes.
            if (text.CompareTo("n") == 0 || text.CompareTo("a") == 0 || text.CompareTo("N") == 0 || text.CompareTo("A") == 0
                || text.CompareTo("-") == 0)
                return true;
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("[^0-9]+"); //regex that matches disallowed text
            return !regex.IsMatch(text);            
        }
    }

   
}
