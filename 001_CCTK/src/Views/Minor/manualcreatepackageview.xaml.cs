/*
 * Lets the user pick a generic configuration, a host configuration or a saved file, shows the
 * resulting options in a data grid, and exports them as an ini file, a report or a self-contained
 * executable. All data and actions go through the shared App.Instance.MainViewModel, which is also
 * the DataContext. Clicks on the three chooser buttons pass through ChangeView_PreviewMouseDown,
 * which asks before discarding edits and then calls DoChoiceSelection to load data and remember
 * the button to revert to. Setting Choice from outside only syncs the buttons and the view mode;
 * DoChoiceSelection is what loads data.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using ControlLibrary.Controls;
using ControlLibrary.Controls.Dialog;
using Torritix.Clarity.Controls;
using Torritix.CCTK.BusinessLogic;
using CCTK.DataClasses;
using CCTK.ViewModels;
using ControlLibrary.Controls.TorritixDataGrid;

using System.Windows.Automation.Peers;
using System.Windows.Media.Animation;
using CCTK.Views.PopupContent;

namespace CCTK.Views.Minor
{
    /// <summary>
    /// Interaction logic for ManualCreatePackageView.xaml
    /// </summary>
    public partial class ManualCreatePackageView : UserControl
    {
        
        /// <summary>
        /// The default VIEWNOTSET leaves every chooser button unchecked; the change callback runs
        /// only when the value actually differs, so assigning the current value again does nothing.
        /// </summary>
        public static readonly DependencyProperty ChoiceProperty =
            DependencyProperty.Register("Choice", typeof(SelectFileViewModes),
                                        typeof(ManualCreatePackageView),
                                        new FrameworkPropertyMetadata(SelectFileViewModes.VIEWNOTSET,
                                                                       new PropertyChangedCallback(OnChoiceChanged)));

        /// <summary>
        /// Defaults to true; EnableButtons runs from the CLR setter below, so a value written
        /// through SetValue or a binding changes only the stored value and not the buttons.
        /// </summary>
        public static readonly DependencyProperty IsExportButtonEnabledProperty =
            DependencyProperty.Register("IsExportButtonEnabled", typeof(Boolean),
                                        typeof(ManualCreatePackageChooser), new FrameworkPropertyMetadata(true));
        
        /// <summary>
        /// Last chooser button whose selection succeeded, used to restore the previous choice when
        /// a new one is cancelled; null until the first successful selection.
        /// </summary>
        private Torritix_ChooserRadioButton _desiredButtonToSelect;
        /// <summary>
        /// Assigned only if App.Instance.MainViewModel existed at construction; the handlers below
        /// use it directly, so they require it to be set.
        /// </summary>
        private MainViewModel _viewmodel;

        public ManualCreatePackageView()
        {
            InitializeComponent();
            // Preview handlers run before the buttons' own click handling, which lets
            // ChangeView_PreviewMouseDown veto a change by marking the event handled.
            uiGeneric.PreviewMouseDown += ChangeView_PreviewMouseDown;
            uiHost.PreviewMouseDown += ChangeView_PreviewMouseDown;
            uiExisting.PreviewMouseDown += ChangeView_PreviewMouseDown;

            // The default value in IsInDesignModeProperty's metadata is true only inside a
            // designer, so the view model wiring below runs only at run time.
            if (!(bool)DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue)
            {
                // Starts with no row selected and the validation status column hidden;
                // CreatePack_Validate shows it later.
                uiDataGrid.SelectedIndex = -1;
                ColumnStatus.Visibility = Visibility.Collapsed;

                if (App.Instance.MainViewModel != null)
                {
                    _viewmodel = App.Instance.MainViewModel;
                    DataContext = _viewmodel;
                    // The grid's rows can change after load, so the column DataContexts are
                    // reassigned whenever this collection changes.
                    _viewmodel.OptionsCollectionInView.CollectionChanged += OptionsCollection_CollectionChanged;
                }               
            }

            Loaded += ManualCreatePackageView_Loaded;
        }
        
        public String BasicAdvancedToolTipHeader
        {
            get
            {
                // IsChecked is a nullable bool; comparing with true treats null like false, which
                // picks the basic-view resource. FindResource throws if the key is missing.
                return (String)Application.Current.FindResource(uiViewModeButton.IsChecked == true ?
                     "L_ButtonAdvancedViewTTHeader" : "L_ButtonBasicViewTTHeader");
            }
        }

        public String BasicAdvancedToolTipText
        {
            get
            {
                return (String)Application.Current.FindResource(uiViewModeButton.IsChecked == true ?
                    "L_ButtonAdvancedViewTTText" : "L_ButtonBasicViewTTText");
            }
        }

        /// <summary>
        /// We recreate the binding after the ManualCreatePackageChooser.DataContext is set. Previously,
        /// the bindings would only be created when the datamodel was created, because that was when
        /// the View first became DataContext-attached. However, because the View exists currently 
        /// all of the time, this binding should be created/recreated each time the View is loaded
        /// instead, which should also be anytime DataContext is set after the View loads the first
        /// time.
        /// </summary>
        void ManualCreatePackageView_Loaded(object sender, RoutedEventArgs e)
        {
            // DataGrid columns are not in the visual tree and do not inherit DataContext, so each
            // column gets it explicitly for its own bindings.
            foreach (DataGridColumn column in uiDataGrid.Columns)
            {
                column.SetValue(DataContextProperty, DataContext);
            }
        }
        
        // updates the datacontext!
        void OptionsCollection_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Same assignment as on load, repeated so columns follow the view model after its
            // option collection changes.
            foreach (DataGridColumn column in uiDataGrid.Columns)
            {                
                column.SetValue(DataContextProperty, DataContext);
            }
        }

        public SelectFileViewModes Choice
        {
            get { return (SelectFileViewModes)GetValue(ChoiceProperty); }
            set { SetValue(ChoiceProperty, value); }
        }

        // This function gets the current UIElement object that is hosting the viewmodel. // 
        // It then gets the UIElement's property called Choice, and sets that value to the // 
        // new Choice value...which has been set externally. If the choice is SAVED, then //
        // we don't reload the same ini file we already loaded, we just update the view. //
        private static void OnChoiceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The callback is registered only for this type, so the cast always matches.
            ManualCreatePackageView view = (ManualCreatePackageView)d;

            SelectFileViewModes choice = (SelectFileViewModes)e.NewValue;

            // VIEWNOTSET or any other unlisted value leaves the buttons as they are but still
            // reaches the view-mode assignment below.
            switch (choice)
            {
                case SelectFileViewModes.GENERIC:
                    view.uiGeneric.IsChecked = true;
                    break;
                case SelectFileViewModes.HOST:
                    view.uiHost.IsChecked = true;
                    break;
                case SelectFileViewModes.SAVED:
                    view.uiExisting.IsChecked = true;
                    // A SAVED choice only shows the path stored in App.LastSelectedFilePath; no
                    // file is reloaded here.
                    view.uiChoiceText.Text = App.LastSelectedFilePath;
                    break;
            }

            // Also runs each time DoChoiceSelection assigns Choice, which then sets ViewMode again
            // itself before calling DisplayData.
            view._viewmodel.ViewMode = choice;
        }

        public Boolean IsExportButtonEnabled
        {
            get { return (Boolean)GetValue(IsExportButtonEnabledProperty); }
            set 
            {
                SetValue(IsExportButtonEnabledProperty, value);
                EnableButtons(value);
            }
        }

        public void EnableButtons(bool value)
        {
            this.exportinibtn.IsEnabled = value;
            this.exportreportbtn.IsEnabled = value;
            this.exportexebtn.IsEnabled = value;
            // Hidden rather than Collapsed keeps the validate button's layout space, so
            // neighbouring controls do not shift when exports are disabled.
            this.uiValidateButton.Visibility = value ? Visibility.Visible : Visibility.Hidden;
            this.uiChangeLink.IsEnabled = value;
        }

        // GET FILE LOCATION, SET TITLE, THEN EXPORT
        private void Create_Exportini(object sender, RoutedEventArgs e)
        {
            try
            {
                // uiChoiceText holds either a localized choice label or the loaded file path; null
                // is passed as an empty string, and any export exception is shown as a window
                // alert instead of leaving the handler.
                _viewmodel.ExportIniConfigFile(uiChoiceText.Text ?? String.Empty);
            }
            catch (Exception ex)
            {
                App.Instance.ShowWindowAlert(ex);
            }
        }

        // GET FILE LOCATION, SET TITLE, THEN EXPORT
        private void Create_ExportEXE(object sender, RoutedEventArgs e)
        {
            try
            {
                // Same text source and error handling as the ini export.
                _viewmodel.ExportSelfContainedExecutable(uiChoiceText.Text ?? String.Empty);
            }
            catch (Exception ex)
            {
                App.Instance.ShowWindowAlert(ex);
            }
        }

        // GET FILE LOCATION, SET TITLE, THEN EXPORT
        private void Create_ExportReport(object sender, RoutedEventArgs e)
        {
            try
            {
                // Same text source and error handling as the ini export.
                _viewmodel.ExportReport(uiChoiceText.Text ?? String.Empty);
            }
            catch (Exception ex)
            {
                App.Instance.ShowWindowAlert(ex);
            }
        }

        // VIEW CHOICE HAS CHANGED, STOP IF NO AND REVERT TO PREVIOUS TYPE, OR CONTINUE
        private void ChangeView_PreviewMouseDown(Object sender, MouseButtonEventArgs e)
        {
            Torritix_ChooserRadioButton radiobutton = sender as Torritix_ChooserRadioButton;

            if (radiobutton != null)
            {
                // EXISTING DATA IS MODIFIED, ASK TO LOSE CHANGES
                if (_viewmodel.IsDataModified && (!App.Instance.ShowChangesWillBeLostAlert()))
                {
                    // Marking the event handled keeps the button from becoming checked, so the
                    // current choice and its data stay in place.
                    e.Handled = true; 
                    return;
                }

                // Checked first because DoChoiceSelection reads the IsChecked states to decide
                // which source to load.
                radiobutton.IsChecked = true;
        
                // False comes back only when the saved-file dialog gives no file; then the last
                // successful button is rechecked, or, with no earlier choice, the clicked one is
                // unchecked again.
                if (!DoChoiceSelection())
                {
                    if (_desiredButtonToSelect != null)
                        _desiredButtonToSelect.IsChecked = true;
                    else
                        radiobutton.IsChecked = false;
                    // After a revert this keeps _desiredButtonToSelect on the previous button; on
                    // success DoChoiceSelection has already set it to the clicked one.
                    radiobutton = _desiredButtonToSelect;
                }

                _desiredButtonToSelect = radiobutton;
                // Handled so the control's own click processing does not toggle the state set
                // here.
                e.Handled = true; 
            }
        }

        public bool DoChoiceSelection()
        {   
            // LAZY CONVERSION OF OLD CODE
            return DoChoiceSelection(string.Empty);
        }

        /// <summary>
        /// Resets validation, search and edit state, then loads data for whichever chooser button
        /// is checked, tested in the order Generic, Host, Existing. For Existing, an empty file
        /// opens the file dialog and a non-empty one is loaded directly. Returns false only when
        /// the dialog yields no file, and true otherwise, including when no button is checked or an
        /// exception was shown.
        /// </summary>
        public bool DoChoiceSelection(string file) 
        {
            try
            {
                // Validation results are cleared first so they do not carry over to the newly
                // loaded data.
                if (_viewmodel.IsInValidateMode)
                {
                    _viewmodel.ResetValidateOptions();
                    _viewmodel.IsInValidateMode = false; 
                    uiValidateButton.IsChecked = false; 
                    ColumnStatus.Visibility = Visibility.Collapsed;                    
                }

                // Search text, the load expander and header edit mode are cleared so the new data
                // starts unfiltered and outside editing.
                _viewmodel.SearchString = null;
                uiLoadIniExpander.IsOpened = false;
                uiSearchBox.Clear();
                uiHeaderedContainer.IsInEditMode = false;

                if (uiGeneric.IsChecked == true)
                {
                    uiChoiceText.Text = this.FindResource("L_ChoiceGenericIni") as String;
                    // Assigning Choice runs OnChoiceChanged, which rechecks this button and sets
                    // ViewMode; ViewMode is set again below before DisplayData loads the data.
                    Choice = SelectFileViewModes.GENERIC;
                
                    _desiredButtonToSelect = uiGeneric;
                    _viewmodel.ViewMode = Choice;
                    _viewmodel.DisplayData(Choice); 
                    return true;
                }
                else if (uiHost.IsChecked == true)
                {
                    uiChoiceText.Text = this.FindResource("L_ChoiceHostIni") as String;
                    Choice = SelectFileViewModes.HOST;
                    _desiredButtonToSelect = uiHost;
                    
                    _viewmodel.ViewMode = Choice;
                    _viewmodel.DisplayData(Choice);
                    return true;
                }
                else if (uiExisting.IsChecked == true)
                {
                    
                    if (String.IsNullOrEmpty(file))
                    {                 
                        // FirstOrDefault gives null when the dialog returns no names, which leads
                        // to the false return below.
                        String filename = App.Instance.ShowFileOpenDialog().FirstOrDefault();

                        if (!String.IsNullOrEmpty(filename))
                        {
                            Choice = SelectFileViewModes.SAVED;
                            _viewmodel.ViewMode = Choice;
                            _viewmodel.DisplayData(Choice, filename);

                            // The label changes only after DisplayData returns, so a failed load
                            // keeps the old text while the catch shows the alert.
                            uiChoiceText.Text = filename;

                            _desiredButtonToSelect = uiExisting;
                            
                            return true; 
                        }

                        return false;
                    }
                    else
                    {   // JUST PERFORM CURRENT TASK (POSSIBLY FROM OTHER VIEWS/WINDOWS) //
                        // Choice is left unchanged on this path; only the view model switches to
                        // SAVED, and the given file loads without a dialog.
                        _viewmodel.ViewMode = SelectFileViewModes.SAVED;
                        _viewmodel.DisplayData(SelectFileViewModes.SAVED, file);
                            
                        uiChoiceText.Text = file;
                            
                        _desiredButtonToSelect = uiExisting;
                        return true; 
                    }
                }
            }
            catch (Exception e)
            {
                // After the alert the method falls through to return true, so the caller keeps the
                // newly checked button.
                App.Instance.ShowWindowAlert(e);
            }

            return true;
        }

        private void uiChangeLink_Click(object sender, RoutedEventArgs e)
        {
            // Opens the load expander; Dismiss_Button_Click and DoChoiceSelection close it.
            uiLoadIniExpander.IsOpened = true;
        }

        private void CreatePack_Validate(object sender, RoutedEventArgs e)
        {
            // UPDATE STATUS BOOLS, THEN UPDATE LAYOUT

            if (uiValidateButton.IsChecked == true)
            {
                // The status column is visible only while the validate toggle is checked.
                ColumnStatus.Visibility = Visibility.Visible;
            }
            else
            {
                ColumnStatus.Visibility = Visibility.Collapsed;
            }


            // Switching edit mode off, forcing a synchronous layout pass and switching it back on
            // lets the grid lay out once with the new column visibility before edit mode returns;
            // outside edit mode nothing more happens.
            if (_viewmodel.IsInEditMode)
            {
                _viewmodel.IsInEditMode = false;
                uiDataGrid.UpdateLayout();
                _viewmodel.IsInEditMode = true;
            }
        }
        
        private void Basic_Advanced_Switch(object sender, RoutedEventArgs e)
        {
            // TOGGLED BUTTON STATES ARE *OPPOSITE* // 
            if (uiViewModeButton.IsChecked == true)
            {
                // Checked shows Category and Name and hides the command-line column, unchecked
                // does the reverse, and a null state leaves the columns as they are.
                ColumnCategory.Visibility = Visibility.Visible;
                ColumnName.Visibility = Visibility.Visible;
                ColumnCommandLineOptions.Visibility = Visibility.Collapsed;
            }
            else if (uiViewModeButton.IsChecked == false)
            {
                ColumnCategory.Visibility = Visibility.Collapsed;
                ColumnName.Visibility = Visibility.Collapsed;
                ColumnCommandLineOptions.Visibility = Visibility.Visible;
            }
        }

        private void OnClickBootorderLink(object sender, RoutedEventArgs e)
        {
            try
            {
                // Boot-order edit errors are shown as an alert, but the export decision below
                // still runs afterwards.
                _viewmodel.EditBootOrder();
            }
            catch (Exception ex)
            {
                App.Instance.ShowWindowAlert(ex);
            }

            // AFTER EDIT-BOOT ORDER, CHECK - ADD BOOTLIST TO EXPORT, OR NOT //
            Option currentoption = ((FrameworkElement)sender).DataContext as Option;
            string noselectionstring;

            // With any entries, for example three boot devices, the option gets the L_BootList
            // text and is exported; with zero it gets the not-specified text and is left out.
            // TryFindResource gives null for a missing key, which ?? replaces with a fixed
            // fallback.
            if (_viewmodel.BootOrderViewModel.BootOrderCollectionInView.Count > 0)
            {
                noselectionstring = Application.Current.TryFindResource("L_BootList") as string ?? "bootlist";
                
                currentoption.ValuetoSet = noselectionstring;
                currentoption.ShouldBeExported = true;
                return;
            }
            
            noselectionstring = Application.Current.TryFindResource("L_NotSpecified") as string ?? "Not Specified";
            
            currentoption.ValuetoSet = noselectionstring;
            currentoption.ShouldBeExported = false;
        }

        void Dismiss_Button_Click(object sender, RoutedEventArgs e)
        {
            uiLoadIniExpander.IsOpened = false;
            // Handled stops the click from bubbling further up the element tree.
            e.Handled = true;
        }

        private void Password_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Get Clicked Value Property, and pass to viewmodel edit //
            Option dgRow = ((FrameworkElement)sender).DataContext as Option;
            // Only rows bound to an Option reach the password editor; other data contexts are
            // ignored.
            if (dgRow != null)
            {
                try
                {
                    _viewmodel.EditPassword(dgRow);
                }
                catch (Exception ex)
                {
                    App.Instance.ShowWindowAlert(ex);
                }
            }
        }

        private void uiSearchBox_KeyPress(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                try
                {
                    // False means the end of the matches was reached; the user is asked whether to
                    // continue, and Yes calls it with true, whose result is not checked.
                    if (!_viewmodel.NextSearchItem())
                    {
                        MessageBoxResult result = App.Instance.ShowWindowAlert(
                        "L_EndOfSearchListReached", MessageBoxButton.YesNo, MessageBoxImage.Question);

                        if (result == MessageBoxResult.Yes)
                            _viewmodel.NextSearchItem(true);
                    }
                }
                catch (Exception ex)
                {
                    App.Instance.ShowWindowAlert(ex);
                }
            }
        }

        private void uiDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {             
            // Any double-click on the grid turns edit mode on; nothing in this view turns it off
            // for good.
            _viewmodel.IsInEditMode = true;  // ON DOUBLECLICK, BEGIN EDIT MODE //
        }

        private void OnClickAutoonOptionLink(object sender, RoutedEventArgs e)
        {
            // The dialog hosts the AutoonSelectDays content, whose flags are read only after
            // ShowDialog returns true; any other result leaves the option unchanged.
            ControlLibrary.Controls.Dialog.DialogBox dialog = new ControlLibrary.Controls.Dialog.DialogBox();
            dialog.Title = "Auto On";
            dialog.EnableDoNotShowThisAgain = false;
            dialog.IconType = IconType.Custom;
            Option optionSet = ((FrameworkElement)sender).DataContext as Option;
            AutoonSelectDays autoOn = new AutoonSelectDays(dialog, optionSet, "");

            if (dialog.ShowDialog() == true)
            {
                // Branches are tested in order, so Disable wins over the other modes if several
                // are set; the first three branches set only the value and leave ShouldBeExported
                // as it was.
                if (autoOn.AutoonDisable == true)
                {
                    ((Option)((System.Windows.FrameworkElement)(sender)).DataContext).ValuetoSet = "disable";
                    return;

                }
                else if (autoOn.AutoonWeekdays == true)
                {
                    ((Option)((System.Windows.FrameworkElement)(sender)).DataContext).ValuetoSet = "weekdays";
                    return;

                }
                else if (autoOn.AutoonEveryday == true)
                {
                    ((Option)((System.Windows.FrameworkElement)(sender)).DataContext).ValuetoSet = "everyday";
                    return;

                }
                else if (autoOn.AutoonSelectdayss == true)
                {
                    // Days are appended in fixed Sunday-to-Saturday order, each with a trailing
                    // comma; for example Monday and Friday give "selectdays:Mon,Fri," before
                    // trimming.
                    string selectDays = "selectdays:";

                    if (autoOn.AutoonSunday == true)
                    {
                        selectDays += "Sun,";
                    }
                    if (autoOn.AutoonMonday == true)
                    {
                        selectDays += "Mon,";
                    }
                    if (autoOn.AutoonTuesday == true)
                    {
                        selectDays += "Tue,";
                    }
                    if (autoOn.Autoonwednessday == true)
                    {
                        selectDays += "Wed,";
                    }
                    if (autoOn.AutoonThursday == true)
                    {
                        selectDays += "Thu,";
                    }
                    if (autoOn.AutoonFriday == true)
                    {
                        selectDays += "Fri,";
                    }
                    if (autoOn.AutoonSaturday == true)
                    {
                        selectDays += "Sat,";
                    }

                    // Equal to the bare prefix means no day was checked, so the option gets the
                    // not-specified text and is excluded from export.
                    if (selectDays.CompareTo("selectdays:") == 0)
                    {
                        string noselectionstring = Application.Current.TryFindResource("L_NotSpecified") as string ?? "Not Specified";

                        ((Option)((System.Windows.FrameworkElement)(sender)).DataContext).ValuetoSet = noselectionstring;
                        ((Option)((System.Windows.FrameworkElement)(sender)).DataContext).ShouldBeExported = false;
                    }
                    else
                    {

                        if (selectDays.EndsWith(","))
                        {
                            // Drops the final comma, so the example becomes "selectdays:Mon,Fri",
                            // which is then marked for export.
                            selectDays = selectDays.Remove(selectDays.Length - 1);
                        }


                        ((Option)((System.Windows.FrameworkElement)(sender)).DataContext).ValuetoSet = selectDays;
                        ((Option)((System.Windows.FrameworkElement)(sender)).DataContext).ShouldBeExported = true;
                    }
                    return;

                }
                else
                {
                    // No mode selected at all is treated like an empty day list: not-specified
                    // text and no export.
                    string noselectionstring = Application.Current.TryFindResource("L_NotSpecified") as string ?? "Not Specified";

                    ((Option)((System.Windows.FrameworkElement)(sender)).DataContext).ValuetoSet = noselectionstring;
                    ((Option)((System.Windows.FrameworkElement)(sender)).DataContext).ShouldBeExported = false;
                    return;
                }


            }

        }

    }
}
