/*
 * A WPF page lets the user pick a configuration source by mode (GENERIC, HOST, SAVED or
 * RECOMMENDED), shows that source's options in a data grid, edits special options through modal
 * dialogs and exports the result. Mode buttons and Loaded call DoChoiceSelection, which reads the
 * Choice dependency property, loads data through the shared main view model and shows or hides
 * columns and page regions. Option links shade the main window, open a DialogBox, then write the
 * dialog's value into the row's Option and, for several option kinds, into a per-mode static on
 * CCCTKOperations. A saved file first passes through DecryptData, which writes a temporary
 * decryptedini.ini in UserDataPath that DisplayData reads before it is deleted. DecryptData runs
 * an external tool through DecryptOldMethod, and QuoteArgument escapes the passphrase for that
 * tool's command line.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Torritix.CCTK.BusinessLogic;
using System.Collections.Specialized;
using System.Windows.Input;
using System.Diagnostics;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Media;
using CCTK.DataClasses;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;



namespace CCTK.NewViews
{
    /// <summary>
    /// Interaction logic for SavedPackage.xaml
    /// </summary>
    public partial class SavedPackage : UserControl
    {

        public static bool Multi_loaded_FirstTime = true;
        public static bool Local_loaded_FirstTime = true;
        public static bool Saved_loaded_FirstTime = true;
        /// <summary>
        /// Read once per process from a resource, then used on this page as the single "no value"
        /// marker: handlers write it into an Option together with ShouldBeExported = false, and the
        /// keyboard backlight handler compares against it to tell an unset option from a set one.
        /// </summary>
        private static readonly string notSpecified = App.controllib_rm.GetString("L_NotSpecified");
        /// <summary>
        /// Default VIEWNOTSET has no case in DoChoiceSelection's switch, so a selection made before
        /// Choice is set does nothing and returns false. On that false result, Loaded clears the
        /// column data contexts and the mode button handler puts the earlier button back.
        /// </summary>
        public static readonly DependencyProperty ChoiceProperty = DependencyProperty.Register("Choice", typeof(SelectFileViewModes),
                                                typeof(SavedPackage), new FrameworkPropertyMetadata(SelectFileViewModes.VIEWNOTSET, OnChoiceChanged));
        private String titleHeader = "Torritix ";
        /// <summary>
        /// The mode button whose selection last succeeded. It stays null until the first success,
        /// and ChangeView_PreviewMouseDown re-checks it when a new mode fails to load.
        /// </summary>
        private ControlLibrary.Controls.Torritix_ChooserRadioButton _desiredButtonToSelect;

        /// <summary>
        /// Assigned only in the constructor, and only when App.Instance.MainViewModel already
        /// exists; every handler below dereferences it without a check.
        /// </summary>
        private CCTK.ViewModels.MainViewModel _viewmodel;
        /// <summary>
        /// Character limit for the Asset text box in Textbox_TextChanged. PropOwnTag uses its own
        /// literal limit of 80.
        /// </summary>
        private const int DEFAULT_MAX_LENGTH = 64;
        /// <summary>
        /// Per page instance: once a HOST selection has waited on xmlloadlock, later HOST
        /// selections on this page skip the wait.
        /// </summary>
        private bool loadedxmldata = false;
        private bool loadedallxmldata = false;


        /// <summary>
        /// Builds the page, binds it to the shared main view model and wires the Loaded event and
        /// the filter header's select and deselect buttons.
        /// </summary>
        public SavedPackage()
        {
            InitializeComponent();

            // The default metadata value of IsInDesignModeProperty is true only inside the
            // designer, so in the designer the view model is never attached or subscribed to.
            if (!(bool)DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue)
            {
                // -1 starts the grid with no selected row, and the status column stays hidden
                // until a mode that uses it makes it visible.
                uiDataGrid.SelectedIndex = -1;
                ColumnStatus.Visibility = System.Windows.Visibility.Hidden;

                if (App.Instance.MainViewModel != null)
                {
                    _viewmodel = App.Instance.MainViewModel;
                    this.DataContext = _viewmodel;
                    // Data grid columns are not in the visual tree and do not inherit the page's
                    // DataContext. Each change to the options collection therefore hands them the
                    // DataContext again, through OptionsCollection_CollectionChanged, so that
                    // bindings declared on the columns keep resolving.
                    _viewmodel.OptionsCollectionInView.CollectionChanged += OptionsCollection_CollectionChanged;
                }
            }
            // The subscription happens even in design mode, while _viewmodel stays null there.
            this.Loaded += ManualCreatePackageView_Loaded;
            // The page's own filter header, hooked once, so its buttons work whenever the rows show.
            FilterControl.OnSelectAllClicked += Torritix_FilterHeader_OnSelectAllClicked;
            FilterControl.OnDeSelectAllClicked += Torritix_FilterHeader_OnDeSelectAllClicked;
        }
        

        /// <summary>
        /// Runs a mode selection when the page is loaded, but only after a tab change, and gives
        /// the columns a data context that depends on whether the selection succeeded.
        /// </summary>
        private void ManualCreatePackageView_Loaded(object sender, RoutedEventArgs e)
        {
            // TabView.tabChange is a static flag shared with the tab view. Resetting it right away
            // means a later Loaded without a new tab change does nothing, so a re-load of the page
            // does not reopen a file picker or reload data.
            if (NewViews.Minor.TabView.tabChange == false)
                return;

            NewViews.Minor.TabView.tabChange = false;
            
            // The parameterless overload passes an empty list, so SAVED opens the file picker and
            // RECOMMENDED falls back to the view model's selected profiles. When nothing is
            // loaded, the columns lose their data context so their bindings show nothing.
            if (!DoChoiceSelection())
            {
                foreach (DataGridColumn col in uiDataGrid.Columns)
                {
                    col.SetValue(DataContextProperty, null);
                }

                return;
            }
            foreach (DataGridColumn col in uiDataGrid.Columns)
            {
                col.SetValue(DataContextProperty, this.DataContext);
            }
            uiDataGrid.SelectedIndex = -1;

            // Of the four modes, only RECOMMENDED keeps the status column visible after a load.
            if (_viewmodel.ViewMode != SelectFileViewModes.RECOMMENDED)
                ColumnStatus.Visibility = System.Windows.Visibility.Hidden;

            // On debranded systems the titleHeader prefix is replaced. The value is only stored on
            // this instance here.
            if (Torritix.CCTK.BusinessLogic.CCCTKOperations.isTorritixDebrandedSystem)
            {
                titleHeader = "Client ";
            }

        }

        /// <summary>
        /// Cancels window closing while the view model reports unsaved data, unless the user
        /// confirms in the discard-changes alert. e.Cancel is the negation of the alert's result,
        /// so a confirmation lets the close go on.
        /// </summary>
        private void App_Closing(object sender, CancelEventArgs e)
        {
            if (App.Instance.MainViewModel.IsDataModified)
            {
                e.Cancel = !App.Instance.ShowChangesWillBeLostAlert("L_AppClose_Ask_DiscardCurrentChanges");
            }
        }

        /// <summary>
        /// Reassigns every column's DataContext after the options collection changes, for the
        /// reason given in the constructor.
        /// </summary>
        private void OptionsCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            foreach (DataGridColumn col in uiDataGrid.Columns)
            {
                col.SetValue(DataContextProperty, this.DataContext);
            }
        }

        /// <summary>
        /// CLR wrapper for ChoiceProperty. XAML bindings and styles go through SetValue directly,
        /// not through this setter.
        /// </summary>
        public SelectFileViewModes Choice
        {

            get { return (SelectFileViewModes)GetValue(ChoiceProperty); }

            set { SetValue(ChoiceProperty, value); }
        }

        /// <summary>
        /// The callback returns at once, so changing Choice has no immediate effect. The new mode
        /// takes effect only the next time DoChoiceSelection runs and reads Choice.
        /// </summary>
        private static void OnChoiceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            return;

        }

        /// <summary>
        /// Registered under the name IsExportButtonEnabled2 with a default of true. The field name
        /// and the registered name differ, which matters for bindings that refer to the property by
        /// name.
        /// </summary>
        public static readonly DependencyProperty IsExportButtonEnabledProperty = DependencyProperty.Register("IsExportButtonEnabled2", typeof(bool),
                                                typeof(SavedPackage), new FrameworkPropertyMetadata(true));
        public bool IsExportButtonEnabled2
        {

            get { return (bool)GetValue(IsExportButtonEnabledProperty); }

            // EnableButtons runs only when the value is assigned through this CLR setter in code.
            // A binding or style that sets the dependency property goes through SetValue directly
            // and leaves the three export buttons unchanged.
            set { SetValue(IsExportButtonEnabledProperty, value); EnableButtons(value); }
        }
        /// <summary>
        /// Sets the same enabled state on the ini, report and executable export buttons.
        /// </summary>
        public void EnableButtons(bool value)
        {
            exportinibtn.IsEnabled = value;
            exportreportbtn.IsEnabled = value;
            exportexebtn.IsEnabled = value;

        }

        /// <summary>
        /// Exports the options as a configuration file. The page's choice text is passed along,
        /// which after a SAVED load is the selected file path and otherwise a heading string. Any
        /// exception is shown as an alert and is not rethrown.
        /// </summary>
        private void Create_Exportini(object sender, RoutedEventArgs e)
        {
            try
            {
                _viewmodel.ExportIniConfigFile(uiChoiceText.Text ?? string.Empty);

            }
            catch (Exception ex)
            {
                App.Instance.ShowWindowAlert(ex);
            }

        }

        /// <summary>
        /// CCCTKOperations.IsAbiPayloadCreated becomes true only when ExportSelfContainedExecutable
        /// returns without throwing. A failed export leaves the flag as it was and shows the
        /// exception.
        /// </summary>
        private void Create_ExportEXE(object sender, RoutedEventArgs e)
        {
            try
            {
                _viewmodel.ExportSelfContainedExecutable(uiChoiceText.Text ?? string.Empty);
                CCCTKOperations.IsAbiPayloadCreated = true;
            }
            catch (Exception ex)
            {
                App.Instance.ShowWindowAlert(ex);
            }

        }

        /// <summary>
        /// Same pattern as the other exports: the choice text, with null turned into an empty
        /// string, goes to ExportReport, and failures become an alert.
        /// </summary>
        private void Create_ExportReport(object sender, RoutedEventArgs e)
        {

            try
            {
                _viewmodel.ExportReport(uiChoiceText.Text ?? string.Empty);
            }
            catch (Exception ex)
            {
                App.Instance.ShowWindowAlert(ex);
            }


        }

        /// <summary>
        /// Handler for the mode radio buttons. When unsaved changes exist and the user declines to
        /// discard them, the click is swallowed. If the new mode fails to load, the previously
        /// selected button is checked again and stays the remembered choice; with none yet, the
        /// clicked button is unchecked.
        /// </summary>
        private void ChangeView_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            ControlLibrary.Controls.Torritix_ChooserRadioButton rb = sender as ControlLibrary.Controls.Torritix_ChooserRadioButton;
            if (rb != null)
            {
                // When changes are unsaved and the user refuses to discard them, the event is
                // marked handled and nothing else happens, so the current mode and its data stay
                // in place.
                if (_viewmodel.IsDataModified)
                {
                    if (!App.Instance.ShowChangesWillBeLostAlert())
                    {
                        e.Handled = true;
                        return;
                    }
                }
                // The clicked button is checked before the load because DoChoiceSelection reads
                // Choice, which is expected to follow the checked button.
                rb.IsChecked = true;

                if (!DoChoiceSelection())
                {
                    if (_desiredButtonToSelect != null)
                        _desiredButtonToSelect.IsChecked = true;
                    else
                        rb.IsChecked = false;
                    // After a failure, rb becomes the previously remembered button, or null when
                    // there was none. The assignment below therefore keeps the old choice and
                    // never remembers a mode that failed to load.
                    rb = (ControlLibrary.Controls.Torritix_ChooserRadioButton)_desiredButtonToSelect;
                }

                _desiredButtonToSelect = rb;

                // Marking the preview event handled keeps the radio button's own mouse handling
                // from running, so its checked state changes only through the code above.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Replaces the page content with an error message: the title becomes the failure text, the
        /// message is wrapped at a larger font size in uiChoiceText, and the content, grid and
        /// footer regions are hidden. Hidden keeps their layout space.
        /// </summary>
        private void HideContentWithErr(string ErrMsg)
        {
            uiChoiceText2.Text = App.rm.GetString("L_Failure");
            uiChoiceText.TextWrapping = TextWrapping.Wrap;
            uiChoiceText.FontSize = 17;
            uiChoiceText.Text = ErrMsg;
            contentGrid.Visibility = System.Windows.Visibility.Hidden;
            uiDataGrid.Visibility = System.Windows.Visibility.Hidden;
            footerGrid.Visibility = System.Windows.Visibility.Hidden;
        }
        /// <summary>
        /// Runs a selection with an empty file list. An empty list tells SAVED to open the file
        /// picker and tells RECOMMENDED to use the view model's selected profiles.
        /// </summary>
        public bool DoChoiceSelection()
        {
            List<string> files = new List<string>();
            return DoChoiceSelection(files);
        }
        /// <summary>
        /// Loads data for the current Choice and updates the page. Returns true when the mode
        /// counts as handled, which includes the HOST error screens; returns false when nothing was
        /// loaded, Choice is VIEWNOTSET, or an exception came before a branch marked itself done.
        /// Callers use false to undo the mode switch.
        /// </summary>
        public bool DoChoiceSelection(List<string> file = null)
        {
            bool bProcesed = false;
            try
            {
                // to reset validate in one tab and load in another tab
                if (_viewmodel.IsInValidateMode)
                {
                    _viewmodel.ResetValidateOptions();
                    _viewmodel.IsInValidateMode = false;
                    ValidateButton2.IsChecked = false;
                    ColumnStatus.Visibility = Visibility.Hidden;
                }
                // Each selection starts with an empty search, so a search string from the previous
                // mode does not carry over to the newly loaded options.
                _viewmodel.SearchString = null;
                uiSearchBox.Clear();
                switch (Choice)
                {
                    // GENERIC always reloads its three XML sources on each selection, unlike HOST,
                    // which only waits on xmlloadlock the first time.
                    case SelectFileViewModes.GENERIC:
                        // IsMultiPlatformTriggered is true only while the three XML loads run, and
                        // it is reset right after them.
                        App.Instance.MainViewModel.IsMultiPlatformTriggered = true;
                        CCCTKOperations.LoadDescriptionAndCategory();
                        CCCTKOperations.LoadSysCfgXml();
                        CCCTKOperations.LoadResDictionaryXml();
                        App.Instance.MainViewModel.IsMultiPlatformTriggered = false;
                        loadedallxmldata = true;
                        uiChoiceText2.Text = App.rm.GetString("L_MultiPlatformTitle");
                        uiChoiceText.Text = App.rm.GetString("L_ChoiceGenericIni");
                        // The popup content's ViewMode takes the mode as text before DisplayData
                        // runs, in each branch that loads data.
                        CCTK.Views.PopupContent.asm.ViewMode = Choice.ToString();
                        _viewmodel.ViewMode = Choice;
                        _viewmodel.DisplayData(Choice);
                        bProcesed = true;
                        break;
                    case SelectFileViewModes.HOST:
                        uiChoiceText2.Text = App.rm.GetString("L_LocalpaltformTitle");
                        uiChoiceText.Text = App.rm.GetString("L_ChoiceHostIni");
                        // The two HOST checks run in order: missing WMI/ACPI support is reported
                        // before a missing DLL. Either error counts as handled, so the mode button
                        // stays checked on the error screen.
                        if (CCCTKOperations.isWMIACPISupport == false)
                        {
                            HideContentWithErr(App.rm.GetString("L_Non_WMIACPI_Ask_DiscardCurrentChanges"));
                            bProcesed = true;
                            break;

                        }
                        if (CCCTKOperations.isDllAvailable == false)
                        {
                            HideContentWithErr(App.rm.GetString("L_NO_BIOSINTF"));
                            bProcesed = true;
                            break;
                        }
                        // WaitOne blocks this thread until xmlloadlock can be acquired, so a HOST
                        // load cannot go on while another holder has the mutex. A wait cursor
                        // shows during the block, and the mutex is released at once because only
                        // the flag is set while holding it.
                        if (!loadedxmldata)
                        {
                            Cursor old_cursor = App.Instance.MainWindow.Cursor;
                            App.Instance.MainWindow.Cursor = Cursors.Wait;
                            CCCTKOperations.xmlloadlock.WaitOne();
                            loadedxmldata = true;
                            CCCTKOperations.xmlloadlock.ReleaseMutex();
                            App.Instance.MainWindow.Cursor = old_cursor;
                        }
                        CCTK.Views.PopupContent.asm.ViewMode = Choice.ToString();
                        _viewmodel.ViewMode = Choice;
                        _viewmodel.DisplayData(Choice);
                        bProcesed = true;
                        break;
                    // SAVED hides the profile controls and shows the status column until a file is
                    // actually loaded, at which point the column is hidden again.
                    case SelectFileViewModes.SAVED:
                        uiChoiceText2.Text = App.rm.GetString("L_OpenPackageTitle");
                        CCTK.Views.PopupContent.asm.ViewMode = Choice.ToString();
                        uiProfileModeButton.Visibility = Visibility.Hidden;
                        tbProfile.Visibility = Visibility.Hidden;
                        ColumnStatus.Visibility = Visibility.Visible;
                        // Only an empty list opens the file picker. A non-empty list leaves this
                        // case with nothing loaded and a false result.
                        if (file.Count == 0)
                        {
                            List<string> iniFiles = App.Instance.ShowFileOpenDialog();
                            if (iniFiles.Count > 0)
                            {
                                // The main window is shaded around DecryptData because it may run
                                // the external tool and open a passphrase dialog.
                                _viewmodel.mainWindow.ShadeDown();
                                // A file that could not be decrypted (passphrase prompt cancelled
                                // or passphrase wrong) counts as no file chosen.
                                if (DecryptData(iniFiles[0]) != Torritix.CCTK.BusinessLogic.STATUS.SUCCESS)
                                    iniFiles.Clear();
                                _viewmodel.mainWindow.ShadeUp();
                            }
                            if (iniFiles.Count > 0)
                            {
                                // The decrypted copy exists on disk only from here until the
                                // File.Delete below. DisplayData must therefore read it before
                                // that delete.
                                // Only the first selected file is used, and it is replaced by the
                                // path of its decrypted copy.
                                iniFiles[0] = Path.Combine(CCCTKOperations.UserDataPath, "decryptedini.ini");
                                _viewmodel.ViewMode = Choice;
                                _viewmodel.DisplayData(Choice, iniFiles);
                                uiChoiceText.Text = App.LastSelectedFilePath;
                                choiceText.Text = App.LastSelectedFilePath;
                                bProcesed = true;
                                File.Delete(Path.Combine(CCCTKOperations.UserDataPath, "decryptedini.ini"));
                                uiDataGrid.Visibility = System.Windows.Visibility.Visible;
                                footerGrid.Visibility = System.Windows.Visibility.Visible;
                                contentGrid.Visibility = System.Windows.Visibility.Visible;

                                // After a saved package loads, the validate toggle is shown and
                                // unchecked, and the previous value column gets its heading for
                                // this mode.
                                ValidateButton2.Visibility = System.Windows.Visibility.Visible;
                                ValidateButtonImg.Visibility = System.Windows.Visibility.Visible;
                                ValidateButton2.IsChecked = false;

                                ColumnStatus.Visibility = System.Windows.Visibility.Hidden;
                                ColumnPreviousValue.Header = App.rm.GetString("L_PreviousValue");
                            }
                            else
                            {
                                // When the picker is cancelled or decryption fails, the page shows
                                // only the header text and the result stays false, so the caller
                                // restores the earlier mode button.
                                uiDataGrid.Visibility = System.Windows.Visibility.Hidden;
                                footerGrid.Visibility = System.Windows.Visibility.Hidden;
                                contentGrid.Visibility = System.Windows.Visibility.Hidden;
                                uiChoiceText.Text = App.rm.GetString("L_SavedPackageHeaderText");
                                choiceText.Text = "";
                            }
                        }
                        break;
                    case SelectFileViewModes.RECOMMENDED:
                        // The callback is static; the page that shows the profile picker takes the
                        // profile-selection refreshes.
                        ControlLibrary.Custom_ctrl.Torritix_MultiSelectComboBox.uIRefreshCallback = DoUIRefresh;
                        uiProfileModeButton.Visibility = Visibility.Visible;
                        tbProfile.Visibility = Visibility.Visible;
                        uiChoiceText2.Text = App.rm.GetString("L_RecommendedTitle");
                        CCTK.Views.PopupContent.asm.ViewMode = Choice.ToString();
                        ColumnPreviousValue.Header = App.rm.GetString("L_RecommendedValue");
                        List<string> profileFiles = new List<string>();
                        // An empty list, as passed by the parameterless overload, means every
                        // value in SelectedProfiles is used. A list passed from DoUIRefresh is
                        // used as given, even if it is a subset.
                        if (file.Count == 0)
                        {
                            foreach (string profileValue in _viewmodel.SelectedProfiles.Values)
                            {
                                profileFiles.Add(profileValue);
                            }
                        }
                        else
                        {
                            profileFiles = file;
                        }
                        // With profiles, the grid shows with the validate toggle hidden but
                        // checked, so the status column stays visible for this mode.
                        if (profileFiles.Count > 0)
                        {
                            _viewmodel.ViewMode = Choice;
                            _viewmodel.DisplayData(SelectFileViewModes.RECOMMENDED, profileFiles);
                            uiChoiceText.Text = App.rm.GetString("L_ChoiceRecommendedIni");
                            choiceText.Text = App.rm.GetString("L_ChoiceRecommendedIni");
                            bProcesed = true;

                            uiDataGrid.Visibility = System.Windows.Visibility.Visible;
                            footerGrid.Visibility = System.Windows.Visibility.Visible;
                            contentGrid.Visibility = System.Windows.Visibility.Visible;
                            ValidateButton2.Visibility = System.Windows.Visibility.Hidden;
                            ValidateButtonImg.Visibility = System.Windows.Visibility.Hidden;
                            ValidateButton2.IsChecked = true;
                            ColumnStatus.Visibility = System.Windows.Visibility.Visible;
                        }
                        else
                        {
                            // With no profile files, the options collection is cleared, the
                            // headings are still set and a warning alert is shown. The result
                            // stays false.
                            _viewmodel.OptionsCollectionInView.Clear();
                            uiChoiceText.Text = App.rm.GetString("L_ChoiceRecommendedIni");
                            choiceText.Text = App.rm.GetString("L_ChoiceRecommendedIni");
                            uiChoiceText2.Text = App.rm.GetString("L_RecommendedTitle");
                            App.Instance.ShowWindowAlert("L_NoProfileSelectedWarning");
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                App.Instance.ShowWindowAlert(ex);
            }

            return bProcesed;
        }

        #region CreatePackageView Handlers
        /// <summary>
        /// Empty handlers for clicks wired in the markup. They do nothing.
        /// </summary>
        private void uiChangeLink_Click(object sender, RoutedEventArgs e)
        {
        }

        private void CreatePack_Validate(object sender, RoutedEventArgs e)
        {
        }


        private void Basic_Advanced_Switch(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Opens the ASM editor, then decides the row's value from the resulting ASM collection
        /// even when the editor threw. A non-empty collection sets the "AsmList" marker and exports
        /// the row; an empty one resets it to notSpecified and stops exporting it.
        /// </summary>
        private void OnClickASMLink(object sender, RoutedEventArgs e)
        {
            try
            {
                _viewmodel.EditASM();
            }
            catch (Exception ex)
            {
                App.Instance.ShowWindowAlert(ex);
            }

            // The clicked element's DataContext is the grid row's Option. The as-cast yields null
            // for any other context, and every write to the option is guarded for that case.
            DataClasses.Option option = ((FrameworkElement)sender).DataContext as DataClasses.Option;

            if (_viewmodel.ASMViewModel.asmCollectionInView.Count > 0)
            {
                string strList = "AsmList";
                if (option != null)
                {
                    option.ValuetoSet = strList;
                    option.ShouldBeExported = true;
                }
            }
            else
            {
                if (option != null)
                {
                    option.ValuetoSet = notSpecified;
                    option.ShouldBeExported = false;
                }
            }
        }

        /// <summary>
        /// Opens the boot order editor and, like the ASM link, sets the row from the view model's
        /// state afterwards whether or not the editor threw.
        /// </summary>
        private void OnClickBootorderLink(object sender, RoutedEventArgs e)
        {
            try
            {
                _viewmodel.EditBootOrder();
            }
            catch (Exception ex)
            {
                App.Instance.ShowWindowAlert(ex);
            }

            DataClasses.Option option = ((FrameworkElement)sender).DataContext as DataClasses.Option;

            // Any one of three conditions marks a boot order as set: a non-empty legacy list, a
            // non-empty UEFI list, or an active list type other than NOTSET.
            if (_viewmodel.BootOrderViewModel.LegacyBootOrder.Count > 0 ||
                _viewmodel.BootOrderViewModel.UefiBootOrder.Count > 0 ||
                _viewmodel.BootOrderViewModel.ActiveBootListType != BootOrderType.NOTSET)
            {
                string strList = "BootList";
                if (option != null)
                {
                    option.ValuetoSet = strList;
                    option.ShouldBeExported = true;
                }
            }
            else
            {
                if (option != null)
                {
                    option.ValuetoSet = notSpecified;
                    option.ShouldBeExported = false;
                }
            }
        }

        /// <summary>
        /// Only marks the click handled, so it does not travel further up the element tree.
        /// </summary>
        private void Dismiss_Button_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Return moves to the next search match. When NextSearchItem reports the end of the list,
        /// a Yes in the question dialog calls it again with true.
        /// </summary>
        private void uiSearchBox_KeyPress(object sender, System.Windows.Input.KeyEventArgs e)
        {

            if (e.Key == System.Windows.Input.Key.Return)
            {
                try
                {
                    // Exceptions from searching are shown as alerts and do not escape the key
                    // handler.
                    if (!_viewmodel.NextSearchItem())
                    {
                        if (App.Instance.ShowWindowAlert("L_EndOfSearchListReached", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                            _viewmodel.NextSearchItem(true);
                    }
                    // The grid follows the found row but does not scroll to it by itself.
                    if (uiDataGrid.SelectedItem != null)
                        uiDataGrid.ScrollIntoView(uiDataGrid.SelectedItem);
                }

                catch (Exception ex)
                {
                    App.Instance.ShowWindowAlert(ex);
                }
            }

        }



        #endregion

        /// <summary>
        /// A double-click anywhere on the grid switches edit mode on. Only OnEditClick switches it
        /// off again.
        /// </summary>
        private void uiDataGrid_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            _viewmodel.IsInEditMode = true;
        }



        #region Strings
        /// <summary>
        /// Opens the auto-on dialog and turns its result into the option's value. Exactly one of
        /// the four mode flags is expected to be true after OK, and they are tested in a fixed
        /// order. Cancel leaves the option unchanged.
        /// </summary>
        private void OnClickAutoonOptionLink(object sender, RoutedEventArgs e)
        {
            // Each option dialog on this page follows the same sequence: shade the main window,
            // create a DialogBox, record it as the view model's current dialog, show it modally,
            // then clear the record and unshade on both the OK and the cancel paths.
            _viewmodel.mainWindow.ShadeDown();

            ControlLibrary.Controls.Dialog.DialogBox dialogBox = null;
            dialogBox = new ControlLibrary.Controls.Dialog.DialogBox();
            _viewmodel.CurrentOpenedDialog = dialogBox;
            dialogBox.Title = GetDialogTitle("L_AutoOnDlg_Title");
            dialogBox.EnableDoNotShowThisAgain = false;
            dialogBox.IconType = ControlLibrary.Controls.Dialog.IconType.MessageBox;
            dialogBox.Type = ControlLibrary.Controls.Dialog.DialogTypes.Input_Dialogue;
            dialogBox.BackgroundColor = "#ffffff";
            dialogBox.ForegroundColor = "#888888";
            dialogBox.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;

            DataClasses.Option option = ((FrameworkElement)sender).DataContext as DataClasses.Option;
 
            // The content object is built around dialogBox before ShowDialog and is read
            // afterwards for the selected mode and days.
            CCTK.Views.PopupContent.AutoonSelectDays autoonSelectDays = new CCTK.Views.PopupContent.AutoonSelectDays(dialogBox, option, "");
            
            if (dialogBox.ShowDialog() == true)
            {
                _viewmodel.CurrentOpenedDialog = null;
                _viewmodel.mainWindow.ShadeUp();
                
                // The checks run in order, so if more than one flag were true, Disabled wins over
                // Weekdays, Weekdays over Everyday, and Everyday over SelectDays.
                if (autoonSelectDays.AutoonDisable == true)
                {
                    if (option != null)
                    {
                        option.ValuetoSet = "Disabled";
                    }
                }
                else if (autoonSelectDays.AutoonWeekdays == true)
                {
                    if (option != null)
                    {
                        option.ValuetoSet = "Weekdays";
                    }
                }
                else if (autoonSelectDays.AutoonEveryday == true)
                {
                    if (option != null)
                    {
                        option.ValuetoSet = "Everyday";
                    }
                }
                else if (autoonSelectDays.AutoonSelectdayss == true)
                {
                    // Days are appended in Sunday-to-Saturday order, each followed by a comma. For
                    // example, Monday and Wednesday give "SelectDays:Mon,Wed," before trimming.
                    string strList = "SelectDays:";
                    if (autoonSelectDays.AutoonSunday == true)
                        strList += "Sun,";
                    if (autoonSelectDays.AutoonMonday == true)
                        strList += "Mon,";
                    if (autoonSelectDays.AutoonTuesday == true)
                        strList += "Tue,";
                    if (autoonSelectDays.Autoonwednessday == true)
                        strList += "Wed,";
                    if (autoonSelectDays.AutoonThursday == true)
                        strList += "Thu,";
                    if (autoonSelectDays.AutoonFriday == true)
                        strList += "Fri,";
                    if (autoonSelectDays.AutoonSaturday == true)
                        strList += "Sat,";
                    // If no day was ticked, the string is still the bare prefix. The option is
                    // then reset to notSpecified, stops being exported and the handler returns.
                    if (strList.CompareTo("SelectDays:") == 0)
                    {
                        if (option != null)
                        {
                            option.ValuetoSet = notSpecified;
                            option.ShouldBeExported = false;
                        }
                        return;
                    }

                    // Removes the trailing comma, so "SelectDays:Mon,Wed," becomes
                    // "SelectDays:Mon,Wed".
                    if (strList.EndsWith(","))
                    {
                        strList = strList.Remove(strList.Length - 1);
                    }
                    if (option != null)
                    {
                        option.ValuetoSet = strList;
                    }
                    if (option != null)
                    {
                        option.ShouldBeExported = true; //Visibility should only be dependent on shouldBeExported
                    }

                }
                else
                {
                    // OK without any mode chosen resets the option to notSpecified and stops
                    // exporting it.
                    if (option != null)
                    {
                        option.ValuetoSet = notSpecified;
                        option.ShouldBeExported = false;
                    }

                }
            }
            else
            {
                _viewmodel.CurrentOpenedDialog = null;
                _viewmodel.mainWindow.ShadeUp();
            }

        }
        /// <summary>
        /// Opens the advanced battery charge editor, then maps the view model's battery state onto
        /// the row. The mapping runs even when the editor threw.
        /// </summary>
        private void OnClickAdvBattChrgModeOptionLink(object sender, RoutedEventArgs e)
        {
            try
            {
                _viewmodel.EditAdvbatcfg();
            }
            catch (Exception ex)
            {
                App.Instance.ShowWindowAlert(ex);
            }

            DataClasses.Option option = ((FrameworkElement)sender).DataContext as DataClasses.Option;
            // With battery entries present: a true BatteryMode gives "Enabled", otherwise a true
            // CCCTKOperations.key gives "Disabled", and otherwise the row goes back to
            // notSpecified. Both named values are exported.
            if (_viewmodel.BatteryView.BatteryCollectionInView.Count > 0)
            {
                if (_viewmodel.BatteryView.BatteryMode.CompareTo(true) == 0)
                {
                    if (option != null)
                    {
                        option.ValuetoSet = "Enabled";
                        option.ShouldBeExported = true;
                    }
                }
                else if (CCCTKOperations.key.CompareTo(true) == 0)
                {
                    if (option != null)
                    {
                        option.ValuetoSet = "Disabled";
                        option.ShouldBeExported = true;
                    }
                }
                else
                {
                    if (option != null)
                    {
                        option.ValuetoSet = notSpecified;
                        option.ShouldBeExported = false;
                    }
                }
            }
            else
            {
                if (option != null)
                {
                    option.ValuetoSet = notSpecified;
                    option.ShouldBeExported = false;
                }
            }
        }

        /// <summary>
        /// Same structure as the advanced battery handler, applied to the peak shift view model and
        /// its PeakShiftMode.
        /// </summary>
        private void OnPeakShiftChrgModeOptionLink(object sender, RoutedEventArgs e)
        {
            try
            {
                _viewmodel.EditPeakshiftcfg();
            }
            catch (Exception ex)
            {
                App.Instance.ShowWindowAlert(ex);
            }

            DataClasses.Option option = ((FrameworkElement)sender).DataContext as DataClasses.Option;
            // Without peak shift entries the row always goes back to notSpecified and is not
            // exported.
            if (_viewmodel.peakshiftviewmodel.PeakShiftCollectionInView.Count > 0)
            {
                if (_viewmodel.peakshiftviewmodel.PeakShiftMode.CompareTo(true) == 0)
                {
                    if (option != null)
                    {
                        option.ValuetoSet = "Enabled";
                        option.ShouldBeExported = true;
                    }
                }
                else if (CCCTKOperations.key.CompareTo(true) == 0)
                {
                    if (option != null)
                    {
                        option.ValuetoSet = "Disabled";
                        option.ShouldBeExported = true;
                    }
                }
                else
                {
                    // Here the literal "Not Specified" is written, not the resource-based
                    // notSpecified used by the other branches.
                    if (option != null)
                    {
                        option.ValuetoSet = "Not Specified";
                        option.ShouldBeExported = false;
                    }
                }

            }
            else
            {
                if (option != null)
                {
                    option.ValuetoSet = notSpecified;
                    option.ShouldBeExported = false;
                }
            }
        }

        /// <summary>
        /// Returns the resource string for a dialog title key.
        /// </summary>
        private string GetDialogTitle(string resourceID)
        {

            return App.rm.GetString(resourceID);
        }

        /// <summary>
        /// Opens the keyboard backlight colour dialog. The dialog is built differently depending on
        /// whether the option already holds a value, and the option's InitialValue is rewritten
        /// along with ValuetoSet.
        /// </summary>
        private void OnClickKeyBoardBackLitColorLink(object sender, RoutedEventArgs e)
        {
            _viewmodel.mainWindow.ShadeDown();

            ControlLibrary.Controls.Dialog.DialogBox dialogBox = new ControlLibrary.Controls.Dialog.DialogBox();
            _viewmodel.CurrentOpenedDialog = dialogBox;
            dialogBox.Title = GetDialogTitle("L_KeyboardBacklightColor_Title");
            dialogBox.Type = ControlLibrary.Controls.Dialog.DialogTypes.Input_Dialogue;
            dialogBox.EnableDoNotShowThisAgain = false;
            dialogBox.IconType = ControlLibrary.Controls.Dialog.IconType.MessageBox;
            dialogBox.BackgroundColor = "#ffffff";
            dialogBox.ForegroundColor = "#888888";
            dialogBox.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;

            DataClasses.Option option = ((FrameworkElement)sender).DataContext as DataClasses.Option;
            const string KB_BACKLIGHT_COLOR_OPTIONNAME = "KeyboardBacklightColorList";

            // An option whose value equals notSpecified gets the dialog built from dialogBox
            // alone. Any other option, including a null option or a null value, goes to the else
            // branch, which also passes the option.
            if (option != null && option.ValuetoSet != null && option.ValuetoSet.CompareTo(notSpecified) == 0)
            {
                CCTK.Views.PopupContent.KeyboardBackLitColor keyboardBackLitColorselect = new CCTK.Views.PopupContent.KeyboardBackLitColor(dialogBox);

                if (dialogBox.ShowDialog() == true)
                {
                    _viewmodel.CurrentOpenedDialog = null;
                    _viewmodel.mainWindow.ShadeUp();

                    // If none of the seven check boxes is ticked after OK, the option, including
                    // its InitialValue, is reset to notSpecified and is not exported.
                    if (!((bool)keyboardBackLitColorselect.chkWhite.IsChecked) &&
                        !((bool)keyboardBackLitColorselect.chkRed.IsChecked) &&
                        !((bool)keyboardBackLitColorselect.chkGreen.IsChecked) &&
                        !((bool)keyboardBackLitColorselect.chkBlue.IsChecked) &&
                        !((bool)keyboardBackLitColorselect.chkCustom1.IsChecked) &&
                        !((bool)keyboardBackLitColorselect.chkCustom2.IsChecked) &&
                        !((bool)keyboardBackLitColorselect.chkNone.IsChecked))
                    {
                        if (option != null)
                        {
                            option.InitialValue = notSpecified;
                            option.ValuetoSet = notSpecified;
                            option.ShouldBeExported = false;
                        }
                        return;
                    }

                    // A colour still has to be chosen among the six radio buttons. The check box
                    // test and the radio test must both pass before a value is stored.
                    if (!((bool)keyboardBackLitColorselect.radWhite.IsChecked) &&
                        !((bool)keyboardBackLitColorselect.radRed.IsChecked) &&
                        !((bool)keyboardBackLitColorselect.radGreen.IsChecked) &&
                        !((bool)keyboardBackLitColorselect.radBlue.IsChecked) &&
                        !((bool)keyboardBackLitColorselect.radCustom1.IsChecked) &&
                        !((bool)keyboardBackLitColorselect.radCustom2.IsChecked))
                    {
                        if (option != null)
                        {
                            option.InitialValue = notSpecified;
                            option.ValuetoSet = notSpecified;
                            option.ShouldBeExported = false;
                        }
                        return;
                    }

                    // On success, InitialValue holds the option name constant and ValuetoSet holds
                    // the dialog's composed val, and the option is exported.
                    option.InitialValue = KB_BACKLIGHT_COLOR_OPTIONNAME;
                    option.ValuetoSet = keyboardBackLitColorselect.val;
                    option.ShouldBeExported = true;
                }
                else
                {
                    _viewmodel.CurrentOpenedDialog = null;
                    _viewmodel.mainWindow.ShadeUp();
                }
            }
            else
            {
                // In this branch, OK stores the new value but leaves ShouldBeExported as it was.
                CCTK.Views.PopupContent.KeyboardBackLitColor keyboardBackLitColorselect = new CCTK.Views.PopupContent.KeyboardBackLitColor(dialogBox, option);

                if (dialogBox.ShowDialog() == true)
                {
                    _viewmodel.CurrentOpenedDialog = null;
                    _viewmodel.mainWindow.ShadeUp();
                    
                    if(option != null)
                    {
                        option.InitialValue = KB_BACKLIGHT_COLOR_OPTIONNAME;
                        option.ValuetoSet = keyboardBackLitColorselect.val;
                    }
                }
                else
                {
                    _viewmodel.CurrentOpenedDialog = null;
                    _viewmodel.mainWindow.ShadeUp();
                }
            }

        }

        /// <summary>
        /// Opens the password rules dialog. On OK, it stores the rules for the current mode,
        /// derives the StrongPassword row from them and exports the option itself.
        /// </summary>
        private void OnPasswordConfigurationLink(object sender, RoutedEventArgs e)
        {
            _viewmodel.mainWindow.ShadeDown();

            ControlLibrary.Controls.Dialog.DialogBox dialogBox = new ControlLibrary.Controls.Dialog.DialogBox();
            _viewmodel.CurrentOpenedDialog = dialogBox;
            dialogBox.Title = GetDialogTitle("L_TitlePasswordConfiguration");
            dialogBox.Type = ControlLibrary.Controls.Dialog.DialogTypes.Input_Dialogue;
            dialogBox.EnableDoNotShowThisAgain = false;
            dialogBox.IconType = ControlLibrary.Controls.Dialog.IconType.MessageBox;
            dialogBox.BackgroundColor = "#ffffff";
            dialogBox.ForegroundColor = "#888888";
            dialogBox.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;

            DataClasses.Option option = ((FrameworkElement)sender).DataContext as DataClasses.Option;
            CCTK.Views.PopupContent.PasswordConfiguration PasswordConfigurationselect = new CCTK.Views.PopupContent.PasswordConfiguration(dialogBox, option);

            if (dialogBox.ShowDialog() == true)
            {
                _viewmodel.CurrentOpenedDialog = null;
                _viewmodel.mainWindow.ShadeUp();
                // The modified flag is set on every OK, even when the row's Option is null and
                // nothing else is written.
                CCCTKOperations.isPwdRuleModified = true;
                if (option != null)
                {
                    // SAVED and RECOMMENDED share one stored value, while GENERIC and HOST each
                    // have their own.
                    if (_viewmodel.ViewMode == SelectFileViewModes.GENERIC)
                    {
                        CCCTKOperations.GenericPwdRulesVal = PasswordConfigurationselect.val;
                    }
                    else if (_viewmodel.ViewMode == SelectFileViewModes.HOST)
                    {
                        CCCTKOperations.HostPwdRulesVal = PasswordConfigurationselect.val;
                    }
                    else if (_viewmodel.ViewMode == SelectFileViewModes.SAVED ||
                        _viewmodel.ViewMode == SelectFileViewModes.RECOMMENDED)
                    {
                        CCCTKOperations.SavedPwdRulesVal = PasswordConfigurationselect.val;
                    }
                    string strongpwdvalue = string.Empty;
                    // The rules count as strong only when the minimum length is above 7 and both
                    // lower and upper case are required. For example, minLength "8" with both
                    // cases gives "Enabled", while "7" or a missing case gives "Disabled".
                    // Convert.ToInt16 throws on non-numeric text.
                    if (Convert.ToInt16(PasswordConfigurationselect.minLength) > 7 &&
                        PasswordConfigurationselect.lowerCase == true &&
                        PasswordConfigurationselect.upperCase == true)
                    {
                        strongpwdvalue = "Enabled";
                    }
                    else
                    {
                        strongpwdvalue = "Disabled";
                    }
                    // "Strong Password" option follows the password rules chosen in the dialog
                    foreach (CCTK.DataClasses.Option options in _viewmodel.OptionsCollectionInView)
                    {
                        if (options.OptionName == "StrongPassword")
                        {
                            if (options.ValuetoSet == strongpwdvalue)
                                break;
                            // MainViewModel.pwdcfgdialog set to true suppresses the alert about
                            // the change, but the value is still written.
                            if (!CCTK.ViewModels.MainViewModel.pwdcfgdialog)
                            {
                                if (strongpwdvalue == "Disabled")
                                {
                                    App.Instance.ShowWindowAlert("L_StrongPwdDisable", MessageBoxButton.OK, MessageBoxImage.Exclamation, 5);
                                }
                                else
                                {
                                    App.Instance.ShowWindowAlert("L_StrongPwdEnable", MessageBoxButton.OK, MessageBoxImage.Exclamation, 5);
                                }
                            }
                            options.ValuetoSet = strongpwdvalue;
                            break;
                        }
                    }

                    option.ValuetoSet = PasswordConfigurationselect.val;
                    option.ShouldBeExported = true;
                }
            }
            else
            {
                _viewmodel.CurrentOpenedDialog = null;
                _viewmodel.mainWindow.ShadeUp();
            }
        }

        /// <summary>
        /// Opens the ABI dialog, passing the current mode, and on OK stores the dialog's val in the
        /// per-mode static and on the option.
        /// </summary>
        private void OnAbiLink(object sender, RoutedEventArgs e)
        {
            _viewmodel.mainWindow.ShadeDown();

            ControlLibrary.Controls.Dialog.DialogBox dialogBox = new ControlLibrary.Controls.Dialog.DialogBox();
            _viewmodel.CurrentOpenedDialog = dialogBox;
            dialogBox.Title = GetDialogTitle("L_ABITitle");
            dialogBox.Type = ControlLibrary.Controls.Dialog.DialogTypes.Input_Dialogue;
            dialogBox.EnableDoNotShowThisAgain = false;
            dialogBox.IconType = ControlLibrary.Controls.Dialog.IconType.MessageBox;
            dialogBox.BackgroundColor = "#ffffff";
            dialogBox.ForegroundColor = "#888888";
            dialogBox.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;

            // The mode is captured before the dialog opens and handed to its content, while the
            // store after OK reads _viewmodel.ViewMode again.
            SelectFileViewModes tabmode = _viewmodel.ViewMode;
            DataClasses.Option option = ((FrameworkElement)sender).DataContext as DataClasses.Option;
            CCTK.Views.PopupContent.ABI ABIselect = new CCTK.Views.PopupContent.ABI(dialogBox, option, tabmode);

            if (dialogBox.ShowDialog() == true)
            {
                _viewmodel.CurrentOpenedDialog = null;
                _viewmodel.mainWindow.ShadeUp();

                if (option != null)
                {
                    if (_viewmodel.ViewMode == SelectFileViewModes.HOST)
                    {
                        CCCTKOperations.HostAbiVal = ABIselect.val;
                    }
                    else if (_viewmodel.ViewMode == SelectFileViewModes.GENERIC)
                    {
                        CCCTKOperations.GenericAbiVal = ABIselect.val;
                    }
                    else if (_viewmodel.ViewMode == SelectFileViewModes.SAVED)
                    {
                        CCCTKOperations.SavedAbiVal = ABIselect.val;
                    }
                    else if (_viewmodel.ViewMode == SelectFileViewModes.RECOMMENDED)
                    {
                        CCCTKOperations.RecommendedAbiVal = ABIselect.val;
                    }
                    option.ValuetoSet = ABIselect.val;
                    // The option is exported only when the new value is non-empty. An empty value
                    // keeps whatever ShouldBeExported was before, unlike the other profile
                    // dialogs, which always set it true.
                    if (!string.IsNullOrEmpty(option.ValuetoSet))
                    {
                        option.ShouldBeExported = true;
                    }
                }
            }
            else
            {
                _viewmodel.CurrentOpenedDialog = null;
                _viewmodel.mainWindow.ShadeUp();
            }

        }

        /// <summary>
        /// Opens the connection profile dialog for the current mode. On OK, the dialog's val goes
        /// into the matching per-mode static and onto the option, which is then exported.
        /// </summary>
        private void OnConnectionProfileLink(object sender, RoutedEventArgs e)
        {
            _viewmodel.mainWindow.ShadeDown();

            ControlLibrary.Controls.Dialog.DialogBox dialogBox = new ControlLibrary.Controls.Dialog.DialogBox();
            _viewmodel.CurrentOpenedDialog = dialogBox;
            dialogBox.Title = GetDialogTitle("L_TitleConnectionProfile");
            dialogBox.Type = ControlLibrary.Controls.Dialog.DialogTypes.Input_Dialogue;
            dialogBox.EnableDoNotShowThisAgain = false;
            dialogBox.IconType = ControlLibrary.Controls.Dialog.IconType.MessageBox;
            dialogBox.BackgroundColor = "#ffffff";
            dialogBox.ForegroundColor = "#888888";
            dialogBox.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;

            SelectFileViewModes tabmode = _viewmodel.ViewMode;
            DataClasses.Option option = ((FrameworkElement)sender).DataContext as DataClasses.Option;
            CCTK.Views.PopupContent.ConnectionProfile ConnectionProfileselect = new CCTK.Views.PopupContent.ConnectionProfile(dialogBox, option, tabmode);

            if (dialogBox.ShowDialog() == true)
            {
                _viewmodel.CurrentOpenedDialog = null;
                _viewmodel.mainWindow.ShadeUp();

                // The static for the current mode is written only when the row has an Option. For
                // any mode other than the four listed, only the option itself is updated.
                if (option != null)
                {
                    if (_viewmodel.ViewMode == SelectFileViewModes.HOST)
                    {
                        CCCTKOperations.HostConnectProfileVal = ConnectionProfileselect.val;
                    }
                    else if (_viewmodel.ViewMode == SelectFileViewModes.GENERIC)
                    {
                        CCCTKOperations.GenericConnectProfileVal = ConnectionProfileselect.val;
                    }
                    else if (_viewmodel.ViewMode == SelectFileViewModes.SAVED)
                    {
                        CCCTKOperations.SavedConnectProfileVal = ConnectionProfileselect.val;
                    }
                    else if (_viewmodel.ViewMode == SelectFileViewModes.RECOMMENDED)
                    {
                        CCCTKOperations.RecommendedConnectProfileVal = ConnectionProfileselect.val;
                    }
                    option.ValuetoSet = ConnectionProfileselect.val;
                    option.ShouldBeExported = true; //Visibility should only be dependent on shouldBeExported
                }
            }
            else
            {
                _viewmodel.CurrentOpenedDialog = null;
                _viewmodel.mainWindow.ShadeUp();
            }

        }

        /// <summary>
        /// Opens the cloud app profile dialog. It follows the same per-mode store-and-export steps
        /// as the connection profile handler.
        /// </summary>
        private void OnCloudAppProfileLink(object sender, RoutedEventArgs e)
        {
            _viewmodel.mainWindow.ShadeDown();

            ControlLibrary.Controls.Dialog.DialogBox dialogBox = new ControlLibrary.Controls.Dialog.DialogBox();
            _viewmodel.CurrentOpenedDialog = dialogBox;
            dialogBox.Title = GetDialogTitle("L_TitleCloudAppProfile");
            dialogBox.Type = ControlLibrary.Controls.Dialog.DialogTypes.Input_Dialogue;
            dialogBox.EnableDoNotShowThisAgain = false;
            dialogBox.IconType = ControlLibrary.Controls.Dialog.IconType.MessageBox;
            dialogBox.BackgroundColor = "#ffffff";
            dialogBox.ForegroundColor = "#888888";
            dialogBox.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;

            SelectFileViewModes tabmode = _viewmodel.ViewMode;
            DataClasses.Option option = ((FrameworkElement)sender).DataContext as DataClasses.Option;
            CCTK.Views.PopupContent.CloudAppProfile CloudAppProfileselect = new CCTK.Views.PopupContent.CloudAppProfile(dialogBox, option, tabmode);

            if (dialogBox.ShowDialog() == true)
            {
                _viewmodel.CurrentOpenedDialog = null;
                _viewmodel.mainWindow.ShadeUp();

                if (option != null)
                {
                    if (_viewmodel.ViewMode == SelectFileViewModes.HOST)
                    {
                        CCCTKOperations.HostCloudAppProfileVal = CloudAppProfileselect.val;
                    }
                    else if (_viewmodel.ViewMode == SelectFileViewModes.GENERIC)
                    {
                        CCCTKOperations.GenericCloudAppProfileVal = CloudAppProfileselect.val;
                    }
                    else if (_viewmodel.ViewMode == SelectFileViewModes.SAVED)
                    {
                        CCCTKOperations.SavedCloudAppProfileVal = CloudAppProfileselect.val;
                    }
                    else if (_viewmodel.ViewMode == SelectFileViewModes.RECOMMENDED)
                    {
                        CCCTKOperations.RecommendedCloudAppProfileVal = CloudAppProfileselect.val;
                    }
                    option.ValuetoSet = CloudAppProfileselect.val;
                    option.ShouldBeExported = true;//Visibility should only be dependent on shouldBeExported
                }
            }
            else
            {
                _viewmodel.CurrentOpenedDialog = null;
                _viewmodel.mainWindow.ShadeUp();
            }

        }

        /// <summary>
        /// Opens the FOTA profile dialog. On OK, the value goes into the per-mode static and onto
        /// the exported option.
        /// </summary>
        private void OnFotaProfileLink(object sender, RoutedEventArgs e)
        {
            _viewmodel.mainWindow.ShadeDown();

            ControlLibrary.Controls.Dialog.DialogBox dialogBox = new ControlLibrary.Controls.Dialog.DialogBox();
            _viewmodel.CurrentOpenedDialog = dialogBox;
            dialogBox.Title = GetDialogTitle("L_TitleFotaProfile");
            dialogBox.Type = ControlLibrary.Controls.Dialog.DialogTypes.Input_Dialogue;
            dialogBox.EnableDoNotShowThisAgain = false;
            dialogBox.IconType = ControlLibrary.Controls.Dialog.IconType.MessageBox;
            dialogBox.BackgroundColor = "#ffffff";
            dialogBox.ForegroundColor = "#888888";
            dialogBox.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;

            SelectFileViewModes tabmode = _viewmodel.ViewMode;
            DataClasses.Option option = ((FrameworkElement)sender).DataContext as DataClasses.Option;
            CCTK.Views.PopupContent.FOTAProfile FotaProfileselect = new CCTK.Views.PopupContent.FOTAProfile(dialogBox, option, tabmode);

            if (dialogBox.ShowDialog() == true)
            {
                _viewmodel.CurrentOpenedDialog = null;
                _viewmodel.mainWindow.ShadeUp();

                if (option != null)
                {
                    if (_viewmodel.ViewMode == SelectFileViewModes.HOST)
                    {
                        CCCTKOperations.HostFOTAProfileVal = FotaProfileselect.val;
                    }
                    else if (_viewmodel.ViewMode == SelectFileViewModes.GENERIC)
                    {
                        CCCTKOperations.GenericFOTAProfileVal = FotaProfileselect.val;
                    }
                    else if (_viewmodel.ViewMode == SelectFileViewModes.SAVED)
                    {
                        CCCTKOperations.SavedFOTAProfileVal = FotaProfileselect.val;
                    }
                    else if (_viewmodel.ViewMode == SelectFileViewModes.RECOMMENDED)
                    {
                        CCCTKOperations.RecommendedFOTAProfileVal = FotaProfileselect.val;
                    }
                    option.ValuetoSet = FotaProfileselect.val;
                    option.ShouldBeExported = true; //Visibility should only be dependent on shouldBeExported
                }
            }
            else
            {
                _viewmodel.CurrentOpenedDialog = null;
                _viewmodel.mainWindow.ShadeUp();
            }

        }

        /// <summary>
        /// Opens the HTTPS boot profile dialog, using the same per-mode store-and-export steps as
        /// the other profile links.
        /// </summary>
        private void OnHttpsBootProfileLink(object sender, RoutedEventArgs e)
        {
            _viewmodel.mainWindow.ShadeDown();

            ControlLibrary.Controls.Dialog.DialogBox dialogBox = new ControlLibrary.Controls.Dialog.DialogBox();
            _viewmodel.CurrentOpenedDialog = dialogBox;
            dialogBox.Title = GetDialogTitle("L_TitleHttpsProfile");
            dialogBox.Type = ControlLibrary.Controls.Dialog.DialogTypes.Input_Dialogue;
            dialogBox.EnableDoNotShowThisAgain = false;
            dialogBox.IconType = ControlLibrary.Controls.Dialog.IconType.MessageBox;
            dialogBox.BackgroundColor = "#ffffff";
            dialogBox.ForegroundColor = "#888888";
            dialogBox.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;

            SelectFileViewModes tabmode = _viewmodel.ViewMode;
            DataClasses.Option option = ((FrameworkElement)sender).DataContext as DataClasses.Option;
            CCTK.Views.PopupContent.HttpBootProfile HttpBootProfileselect = new CCTK.Views.PopupContent.HttpBootProfile(dialogBox, option, tabmode);

            if (dialogBox.ShowDialog() == true)
            {
                _viewmodel.CurrentOpenedDialog = null;
                _viewmodel.mainWindow.ShadeUp();

                if (option != null)
                {
                    if (_viewmodel.ViewMode == SelectFileViewModes.HOST)
                    {
                        CCCTKOperations.HostHttpBootProfileVal = HttpBootProfileselect.val;
                    }
                    else if (_viewmodel.ViewMode == SelectFileViewModes.GENERIC)
                    {
                        CCCTKOperations.GenericHttpBootProfileVal = HttpBootProfileselect.val;
                    }
                    else if (_viewmodel.ViewMode == SelectFileViewModes.SAVED)
                    {
                        CCCTKOperations.SavedHttpBootProfileVal = HttpBootProfileselect.val;
                    }
                    else if (_viewmodel.ViewMode == SelectFileViewModes.RECOMMENDED)
                    {
                        CCCTKOperations.RecommendedHttpBootProfileVal = HttpBootProfileselect.val;
                    }
                    option.ValuetoSet = HttpBootProfileselect.val;
                    option.ShouldBeExported = true; //Visibility should only be dependent on shouldBeExported
                }
            }
            else
            {
                _viewmodel.CurrentOpenedDialog = null;
                _viewmodel.mainWindow.ShadeUp();
            }

        }

        /// <summary>
        /// Opens the CSOS profile dialog. On OK, the dialog's val is stored for the current mode
        /// and on the option, and the option is always exported.
        /// </summary>
        private void OnCsosProfileLink(object sender, RoutedEventArgs e)
        {
            _viewmodel.mainWindow.ShadeDown();

            ControlLibrary.Controls.Dialog.DialogBox dialogBox = new ControlLibrary.Controls.Dialog.DialogBox();
            _viewmodel.CurrentOpenedDialog = dialogBox;
            dialogBox.Title = GetDialogTitle("L_TitleCsosProfile");
            dialogBox.Type = ControlLibrary.Controls.Dialog.DialogTypes.Input_Dialogue;
            dialogBox.EnableDoNotShowThisAgain = false;
            dialogBox.IconType = ControlLibrary.Controls.Dialog.IconType.MessageBox;
            dialogBox.BackgroundColor = "#ffffff";
            dialogBox.ForegroundColor = "#888888";
            dialogBox.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;


            SelectFileViewModes tabmode = _viewmodel.ViewMode;
            DataClasses.Option option = ((FrameworkElement)sender).DataContext as DataClasses.Option;
            CCTK.Views.PopupContent.CsosProfile CsosProfileselect = new CCTK.Views.PopupContent.CsosProfile(dialogBox, option, tabmode);

            if (dialogBox.ShowDialog() == true)
            {
                _viewmodel.CurrentOpenedDialog = null;
                _viewmodel.mainWindow.ShadeUp();

                if (option != null)
                {

                    if (_viewmodel.ViewMode == SelectFileViewModes.HOST)
                    {
                        CCCTKOperations.HostCSOSProfileVal = CsosProfileselect.val;
                    }
                    else if (_viewmodel.ViewMode == SelectFileViewModes.GENERIC)
                    {
                        CCCTKOperations.GenericCSOSProfileVal = CsosProfileselect.val;
                    }
                    else if (_viewmodel.ViewMode == SelectFileViewModes.SAVED)
                    {
                        CCCTKOperations.SavedCSOSProfileVal = CsosProfileselect.val;
                    }
                    else if (_viewmodel.ViewMode == SelectFileViewModes.RECOMMENDED)
                    {
                        CCCTKOperations.RecommendedCSOSProfileVal = CsosProfileselect.val;
                    }
                    option.ValuetoSet = CsosProfileselect.val;
                    option.ShouldBeExported = true;//Visibility should only be dependent on shouldBeExported
                }
            }

            else
            {
                _viewmodel.CurrentOpenedDialog = null;
                _viewmodel.mainWindow.ShadeUp();
            }
        }

        /// <summary>
        /// Opens the WLAN region code dialog and maps the checked radio button to a short region
        /// code on the option. The buttons are tested in a fixed order, and the first checked one
        /// wins.
        /// </summary>
        private void OnClickWLANRegionCodeLink(object sender, RoutedEventArgs e)
        {
            _viewmodel.mainWindow.ShadeDown();

            ControlLibrary.Controls.Dialog.DialogBox dialogBox = new ControlLibrary.Controls.Dialog.DialogBox();
            _viewmodel.CurrentOpenedDialog = dialogBox;
            dialogBox.Title = GetDialogTitle("L_TitleWLANRegionCode");
            dialogBox.Type = ControlLibrary.Controls.Dialog.DialogTypes.Input_Dialogue;
            dialogBox.EnableDoNotShowThisAgain = false;
            dialogBox.IconType = ControlLibrary.Controls.Dialog.IconType.MessageBox;
            dialogBox.BackgroundColor = "#ffffff";
            dialogBox.ForegroundColor = "#888888";
            dialogBox.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;

            DataClasses.Option option = ((FrameworkElement)sender).DataContext as DataClasses.Option;

            // The content is built around dialogBox and the row's Option with an empty string
            // argument, and its radio buttons are read after ShowDialog returns.
            CCTK.Views.PopupContent.WLANRegionCode WLANRegionCodeSelect = new CCTK.Views.PopupContent.WLANRegionCode(dialogBox, option, "");

            if (dialogBox.ShowDialog() == true)
            {
                _viewmodel.CurrentOpenedDialog = null;
                _viewmodel.mainWindow.ShadeUp();
                // Stays true unless no region button was checked. In that case the option was
                // already reset to notSpecified, and the export step below is skipped.
                bool valuetoset = true;
                // The (bool) casts unbox a nullable IsChecked and would throw if a button held an
                // indeterminate null state.
                if ((bool)WLANRegionCodeSelect.radRestOfWorld.IsChecked)
                {
                    if (option != null)
                        option.ValuetoSet = "Rtw";
                }
                else if ((bool)WLANRegionCodeSelect.radEurope.IsChecked)
                {
                    if (option != null)
                        option.ValuetoSet = "Eur";
                }
                else if ((bool)WLANRegionCodeSelect.radAustralia.IsChecked)
                {
                    if (option != null) 
                        option.ValuetoSet = "Aus";
                }
                else if ((bool)WLANRegionCodeSelect.radJapan.IsChecked)
                {
                    if (option != null)
                        option.ValuetoSet = "Jpn";
                }
                else if ((bool)WLANRegionCodeSelect.radChina.IsChecked)
                {
                    if (option != null)
                        option.ValuetoSet = "Chn";
                }
                else if ((bool)WLANRegionCodeSelect.radTaiwan.IsChecked)
                {
                    if (option != null)
                        option.ValuetoSet = "Twn";
                }
                else if ((bool)WLANRegionCodeSelect.radIndonesia.IsChecked)
                {
                    if (option != null)
                        option.ValuetoSet = "Idn";
                }
                else if ((bool)WLANRegionCodeSelect.radNorthAmerica.IsChecked)
                {
                    if (option != null)
                        option.ValuetoSet = "Na";
                }
                else
                {
                    if (option != null)
                    {
                        option.ValuetoSet = notSpecified;
                        option.ShouldBeExported = false;
                    }
                    valuetoset = false;
                }

                if (valuetoset)
                {
                    if (option != null)
                        option.ShouldBeExported = true;
                }
            }
            else
            {
                _viewmodel.CurrentOpenedDialog = null;
                _viewmodel.mainWindow.ShadeUp();
            }
        }
        #endregion


        #region BAttery Dialog

        /// <summary>
        /// Primary and slice battery links share PrimSliceBattCfg. They differ only in the title
        /// and header resource strings passed in.
        /// </summary>
        private void OnClickPrimaryBatteryCfgOptionLink(object sender, RoutedEventArgs e)
        {
            DataClasses.Option option = ((FrameworkElement)sender).DataContext as DataClasses.Option;
            string dialogTitle = App.rm.GetString("L_PrimaryBatteryDlg_Title");
            string dialogHeaderText = App.rm.GetString("L_PrimaryBatterycfg_HeaderText");
            PrimSliceBattCfg(option, dialogTitle, dialogHeaderText);
        }

        private void OnClickSliceBatteryCfgOptionLink(object sender, RoutedEventArgs e)
        {
            DataClasses.Option option = ((FrameworkElement)sender).DataContext as DataClasses.Option;
            string dialogTitle = App.rm.GetString("L_SliceBatteryDlg_Title");
            string dialogHeaderText = App.rm.GetString("L_SliceBatterycfg_HeaderText");
            PrimSliceBattCfg(option, dialogTitle, dialogHeaderText);
        }

        /// <summary>
        /// Shows the battery charge dialog with the given title and header. On OK, the chosen
        /// charge mode becomes the option's value and the option is exported. When no mode is
        /// chosen, the option is reset to notSpecified. Cancel changes nothing.
        /// </summary>
        public void PrimSliceBattCfg(DataClasses.Option option, string dialogTitle, string dialogHeaderText)
        {
            _viewmodel.mainWindow.ShadeDown();
            ControlLibrary.Controls.Dialog.DialogBox dialogBox = new ControlLibrary.Controls.Dialog.DialogBox();
            _viewmodel.CurrentOpenedDialog = dialogBox;
            dialogBox.Title = dialogTitle;
            dialogBox.Type = ControlLibrary.Controls.Dialog.DialogTypes.Input_Dialogue;
            dialogBox.EnableDoNotShowThisAgain = false;
            dialogBox.IconType = ControlLibrary.Controls.Dialog.IconType.MessageBox;
            dialogBox.BackgroundColor = "#ffffff";
            dialogBox.ForegroundColor = "#888888";
            dialogBox.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;

            CCTK.Views.PopupContent.PrimaryBatteryconfig PrimaryBatteryconfigselect;

            PrimaryBatteryconfigselect = new CCTK.Views.PopupContent.PrimaryBatteryconfig(dialogBox, option, dialogHeaderText);

            if (dialogBox.ShowDialog() == true)
            {
                _viewmodel.CurrentOpenedDialog = null;
                _viewmodel.mainWindow.ShadeUp();
                bool valuetoset = true;
                // The mode flags are tested in order: standard, express, AC use, adaptive, custom.
                // The first true one decides the stored value.
                if (PrimaryBatteryconfigselect.prmbatterystandard)
                {
                    if (option != null)
                        option.ValuetoSet = "Standard";
                }
                else if (PrimaryBatteryconfigselect.prmbatteryexpress)
                {
                    if (option != null)
                        option.ValuetoSet = "Express";
                }
                else if (PrimaryBatteryconfigselect.prmbatteryac)
                {
                    if (option != null)
                        option.ValuetoSet = "PrimAcUse";
                }
                else if (PrimaryBatteryconfigselect.prmbatteryauto)
                {
                    if (option != null)
                        option.ValuetoSet = "Adaptive";
                }
                else if (PrimaryBatteryconfigselect.prmbatterycustom)
                {
                    // The custom value joins the start and stop levels with a hyphen. For example,
                    // start 50 and stop 90 give "Custom:50-90".
                    string strList = "Custom:";
                    strList += PrimaryBatteryconfigselect.prmbatterycustomstart;
                    strList += "-";
                    strList += PrimaryBatteryconfigselect.prmbatterycustomstop;
                    if (option != null)
                        option.ValuetoSet = strList;
                }
                else
                {
                    if (option != null)
                    {
                        option.ValuetoSet = notSpecified;
                        option.ShouldBeExported = false;
                    }
                    valuetoset = false;
                }

                if (valuetoset)
                {
                    if (option != null)
                        option.ShouldBeExported = true;
                }
            }
            else
            {
                _viewmodel.CurrentOpenedDialog = null;
                _viewmodel.mainWindow.ShadeUp();
            }

        }

        #endregion

        /// <summary>
        /// Shows the status column while the validate toggle is checked and hides it otherwise.
        /// </summary>
        private void OnVaildateClick(object sender, RoutedEventArgs e)
        {
            if (ValidateButton2.IsChecked)
            {
                ColumnStatus.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                ColumnStatus.Visibility = System.Windows.Visibility.Hidden;
            }


            // While editing, edit mode is switched off, the grid is laid out, and edit mode is
            // switched back on. The grid is thus laid out once in non-edit state, and edit mode is
            // left as it was.
            if (_viewmodel.IsInEditMode)
            {
                _viewmodel.IsInEditMode = false;
                uiDataGrid.UpdateLayout();
                _viewmodel.IsInEditMode = true;
            }

        }
        /// <summary>
        /// Toggles the view model's edit mode and forces a grid layout right after each change, so
        /// the rows show the new mode at once.
        /// </summary>
        private void OnEditClick(object sender, RoutedEventArgs e)
        {
            if (_viewmodel.IsInEditMode)
            {
                _viewmodel.IsInEditMode = false;
                uiDataGrid.UpdateLayout();
                return;
            }
            _viewmodel.IsInEditMode = true;
            uiDataGrid.UpdateLayout();
        }

        /// <summary>
        /// Markup-wired Select All button. It writes a console line and selects every option
        /// through the view model.
        /// </summary>
        private void OnSelectAllClick(object sender, RoutedEventArgs e)
        {
            Console.WriteLine("Select All Clicked 1");

            _viewmodel.SelectAll();
        }

        private void OnDeselectAllClick(object sender, RoutedEventArgs e)
        {
            Console.WriteLine("DeSelect All Clicked 1");

            _viewmodel.DeselectAll();
        }

        /// <summary>
        /// Select All from the filter header, subscribed in the constructor. It does the same view
        /// model call as the page's own button.
        /// </summary>
        void Torritix_FilterHeader_OnSelectAllClicked(object sender, RoutedEventArgs e)
        {
            Console.WriteLine("Select All Clicked");

            _viewmodel.SelectAll();
        }

        void Torritix_FilterHeader_OnDeSelectAllClicked(object sender, RoutedEventArgs e)
        {
            Console.WriteLine("DeSelect All Clicked");

            _viewmodel.DeselectAll();
        }

        /// <summary>
        /// Index 0 of the view mode combo shows the category and name columns and hides the
        /// command-line column. Any other index hides the name and shows the command-line column,
        /// and leaves the category column as it was.
        /// </summary>
        private void Basic_Advanced_Switch_Combo(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (sender != null)
            {
                if (uiViewModeButton2.SelectedIndex == 0)
                {
                    // The null check covers the handler running while the column fields are still
                    // null, so no visibility is touched then.
                    if (ColumnCategory != null)
                    {
                        ColumnCategory.Visibility = System.Windows.Visibility.Visible;
                        ColumnName.Visibility = System.Windows.Visibility.Visible;
                        ColumnCommandLineOptions.Visibility = System.Windows.Visibility.Hidden;
                    }
                }
                else
                {
                    if (ColumnCategory != null)
                    {
                        ColumnName.Visibility = System.Windows.Visibility.Hidden;
                        ColumnCommandLineOptions.Visibility = System.Windows.Visibility.Visible;
                    }
                }
            }
        }

        /// <summary>
        /// Checks text typed into a row's text box against that option's limits. Asset and
        /// PropOwnTag get length limits, and every other option is read as an unsigned number
        /// within its Min_Value and Max_Value.
        /// </summary>
        private void Textbox_TextChanged(object sender, TextChangedEventArgs e)
        {
            Torritix.Clarity.Controls.Torritix_TextBox textbox = e.Source as Torritix.Clarity.Controls.Torritix_TextBox;

            Option opt = ((FrameworkElement)sender).DataContext as Option;
            // Backspace or Delete held down skips every check, so shortening the text never raises
            // an alert. A row without an Option is skipped as well.
            if (Keyboard.IsKeyDown(Key.Back) || Keyboard.IsKeyDown(Key.Delete) || opt == null)
            {
                return;
            }

            // Asset alerts once its text reaches 64 characters and only then sets MaxLength to 64,
            // so the limit applies from that point on.
            if (opt.Name == "Asset")
            {
                if (textbox.Text.Length >= DEFAULT_MAX_LENGTH)
                {
                    App.Instance.ShowWindowAlert("L_AssetLength");
                    textbox.MaxLength = DEFAULT_MAX_LENGTH;
                    return;
                }
            }
            else if (opt.Name == "PropOwnTag")
            {
                // PropOwnTag sets MaxLength to 80 on every change and alerts when the text reaches
                // 80 characters.
                textbox.MaxLength = 80;
                if (textbox.Text.Length >= 80)
                {
                    App.Instance.ShowWindowAlert("L_PropownTagLength");
                    return;
                }

            }
            else
            {
                if (textbox.Text.Length > 0)
                {
                    // Example with Min_Value 1 and Max_Value 240: maxLength is 3, so "0500" fails
                    // on length, "300" parses but is above 240, "abc" fails to parse, and "120"
                    // passes. A failure only shows an alert; the text is kept.
                    uint min = Convert.ToUInt32(opt.Min_Value);
                    uint max = Convert.ToUInt32(opt.Max_Value);
                    uint val;
                    int maxLength = max.ToString().Length;
                    if (textbox.Text.Length > maxLength ||
                        !UInt32.TryParse(textbox.Text, NumberStyles.Integer, null, out val) ||
                            val < min || val > max)
                    {
                        App.Instance.ShowWindowAlertFormat("L_EnterMinutes", opt.Name, opt.Min_Value, opt.Max_Value);
                    }
                }
            }
        }

        /// <summary>
        /// Opens another saved file on the current page. The steps match the SAVED branch of
        /// DoChoiceSelection, but ViewMode is not set and the validate toggle and column headers
        /// are left alone.
        /// </summary>
        private void OnOpenFile(object sender, RoutedEventArgs e)
        {
            List<string> iniFiles = App.Instance.ShowFileOpenDialog();
            if ((iniFiles.Count > 0))
            {
                _viewmodel.mainWindow.ShadeDown();
                // Only the first picked file is decrypted and shown.
                Torritix.CCTK.BusinessLogic.STATUS status = DecryptData(iniFiles[0]);
                _viewmodel.mainWindow.ShadeUp();
                // Nothing to show when the file could not be decrypted; the shown package stays.
                if (status != Torritix.CCTK.BusinessLogic.STATUS.SUCCESS)
                    return;
                // DisplayData receives the path of the decrypted copy, which exists only until the
                // delete at the end of this block.
                iniFiles[0] = Path.Combine(CCCTKOperations.UserDataPath, "decryptedini.ini");

                _viewmodel.DisplayData(this.Choice, iniFiles);

                uiChoiceText.Text = App.LastSelectedFilePath;
                choiceText.Text = App.LastSelectedFilePath;
                uiDataGrid.Visibility = System.Windows.Visibility.Visible;
                footerGrid.Visibility = System.Windows.Visibility.Visible;
                contentGrid.Visibility = System.Windows.Visibility.Visible;
                File.Delete(Path.Combine(CCCTKOperations.UserDataPath, "decryptedini.ini"));
            }
        }
        /// <summary>
        /// Callback for profile selection changes. It maps each selected key through
        /// CctkIniCollection to a file path, skips keys that are not in the collection, and reloads
        /// the recommended view with the resulting list.
        /// </summary>
        void DoUIRefresh(Dictionary<string, object> SelectedItems)
        {
            List<string> files = new List<string>();

            foreach (KeyValuePair<string, object> entry in SelectedItems)
            {
                object value;
                // A value that is not a string is added as null by the as-cast.
                if (_viewmodel.CctkIniCollection.TryGetValue(entry.Key, out value))
                    files.Add(value as string);
            }
            // This page shows the recommended profiles, so its Choice is already RECOMMENDED.
            DoChoiceSelection(files);
        }

        /// <summary>
        /// Produces a plain configuration file named decryptedini.ini in UserDataPath from the file
        /// the user picked. Text that already starts with "[cctk]" is copied as is. Other content
        /// first goes through CctkExePath with -M. If that output still does not start with
        /// "[cctk]", the user is asked for a passphrase and the tool runs again with -X. SUCCESS is
        /// returned only when decryptedini.ini was written.
        /// </summary>
        private static Torritix.CCTK.BusinessLogic.STATUS DecryptData(string filename)
        {

            Torritix.CCTK.BusinessLogic.STATUS status = Torritix.CCTK.BusinessLogic.STATUS.FAIL;
            // ReadAllText throws on a missing or unreadable file. The callers catch that only
            // through DoChoiceSelection's handler, not in OnOpenFile.
            string sentence = File.ReadAllText(filename);


            // A file with no text does not reach the tool. An error alert is shown and FAIL is
            // returned.
            if (!string.IsNullOrEmpty(sentence))
            {
                if (sentence.StartsWith("[cctk]"))
                {
                    status = Torritix.CCTK.BusinessLogic.STATUS.SUCCESS;
                    File.WriteAllText(Path.Combine(CCCTKOperations.UserDataPath, "decryptedini.ini"), sentence);
                }
                else
                {
                    String arguments = "-M " + "\"" + filename + "\"";
                    string result = string.Empty;
                    string output = string.Empty;
                    // Without the capability XML loaded, the tool is never run and FAIL is
                    // returned without an alert.
                    if (!CCCTKOperations.IsCapXmlLoaded)
                    {
                        return status;
                    }
                    // The string returned from the tool's standard output is treated as the path
                    // of a file that holds the decrypted text. That file is read and then deleted.
                    // An empty string (the tool failed or timed out) reads as no text.
                    output = DecryptOldMethod(CCCTKOperations.CctkExePath, arguments);
                    result = string.IsNullOrEmpty(output) ? string.Empty : File.ReadAllText(output);

                    if (File.Exists(output))
                    {
                        File.Delete(output);
                    }
                    // An empty result after -M returns FAIL silently and does not ask for a
                    // passphrase.
                    if (!string.IsNullOrEmpty(result))
                    {
                        if (result.StartsWith("[cctk]"))
                        {
                            status = Torritix.CCTK.BusinessLogic.STATUS.SUCCESS;
                            File.WriteAllText(Path.Combine(CCCTKOperations.UserDataPath, "decryptedini.ini"), result);
                        }
                        else
                        {
                            ControlLibrary.Controls.Dialog.DialogBox dialogBox = new ControlLibrary.Controls.Dialog.DialogBox()
                            {
                                Title = App.rm.GetString("L_TorritixRecommendation"),
                                Type = ControlLibrary.Controls.Dialog.DialogTypes.Input_Dialogue,
                                EnableDoNotShowThisAgain = false,
                                IconType = ControlLibrary.Controls.Dialog.IconType.MessageBox,
                                BackgroundColor = "#ffffff",
                                ForegroundColor = "#888888",
                                WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner
                            };


                            string password = string.Empty;
                            const string cancel = "CANCEL";

                            CCTK.Views.PopupContent.PassphrasePrompt keyBoardSelect = new CCTK.Views.PopupContent.PassphrasePrompt(dialogBox);
                            // The passphrase dialog counts as cancelled either when it does not
                            // close with true or when its result string is "CANCEL". Both lead to
                            // FAIL without running the tool again.
                            if (dialogBox.ShowDialog() == true)
                            {
                                if (keyBoardSelect.DialogResultString == cancel)
                                {
                                    password = cancel;
                                }
                                else
                                {
                                    // The SecureString is copied into an unmanaged Unicode buffer
                                    // to get a managed string for the command line, and the
                                    // finally block clears that buffer even if the copy throws.
                                    SecureString passwordStr = keyBoardSelect.GetPassword("Setup");

                                    IntPtr ptr = IntPtr.Zero;
                                    try
                                    {
                                        // convert to unmanaged memory
                                        ptr = Marshal.SecureStringToGlobalAllocUnicode(passwordStr);
                                        // read from the unmanaged memory
                                        password = Marshal.PtrToStringUni(ptr);
                                    }
                                    finally
                                    {
                                        Marshal.ZeroFreeGlobalAllocUnicode(ptr); // ZeroFree* will clear the memory
                                    }
                                }
                            }
                            else
                            {
                                password = cancel;
                            }

                            if (password == cancel)
                        {
                                return Torritix.CCTK.BusinessLogic.STATUS.FAIL;
                            }
                            else
                            {
                                // The file name is quoted plainly, while the passphrase goes
                                // through QuoteArgument so that quotes and trailing backslashes
                                // survive command-line parsing.
                                arguments = "-X " + "\"" + filename + "\"" + " --passphrase=" + QuoteArgument(password);


                                output = DecryptOldMethod(CCCTKOperations.CctkExePath, arguments);
                                result = string.IsNullOrEmpty(output) ? string.Empty : File.ReadAllText(output);

                                if (File.Exists(output))
                                {
                                    File.Delete(output);
                                }
                                // A result from -X that does not start with "[cctk]" is treated as
                                // a wrong passphrase and shown as an alert. An empty result
                                // returns FAIL with no alert.
                                if (!string.IsNullOrEmpty(result))
                                {
                                    if (result.StartsWith("[cctk]"))
                                    {
                                        status = Torritix.CCTK.BusinessLogic.STATUS.SUCCESS;
                                        File.WriteAllText(Path.Combine(CCCTKOperations.UserDataPath, "decryptedini.ini"), result);
                                    }
                                    else
                                    {
                                        String resourceID = "L_PassphraseError";
                                        App.Instance.ShowWindowAlert(resourceID, MessageBoxButton.OK, MessageBoxImage.Hand);
                                    }
                                }


                            }

                        }
                    }
                }
            }
            else
            {
                // Empty file text ends up here.
                String resourceID = "L_KeysXmlError";
                App.Instance.ShowWindowAlert(resourceID, MessageBoxButton.OK, MessageBoxImage.Hand);
            }

            return status;
        }

        /// <summary>
        /// Wraps a value in double quotes for a command line parsed by the usual Windows argument
        /// rules. Backslashes are doubled only where they precede a quote or the closing quote, and
        /// a null value becomes an empty quoted string.
        /// </summary>
        private static string QuoteArgument(string value)
        {
            StringBuilder quoted = new StringBuilder("\"");
            int backslashes = 0;
            foreach (char c in value ?? string.Empty)
            {
                if (c == '\\')
                {
                    backslashes++;
                    continue;
                }
                // Pending backslashes are written only when a non-backslash character arrives.
                // Before a quote they are doubled plus one to escape the quote. For example, x\"
                // becomes x\\\" and a"b becomes a\"b.
                quoted.Append('\\', c == '"' ? backslashes * 2 + 1 : backslashes);
                backslashes = 0;
                quoted.Append(c);
            }
            // Trailing backslashes are doubled so the closing quote is not escaped. For example,
            // a"b\ becomes "a\"b\\" in total.
            quoted.Append('\\', backslashes * 2);
            quoted.Append('"');
            return quoted.ToString();
        }

        /// <summary>
        /// Runs the program at filename with the given arguments, hidden and with redirected
        /// streams, and returns its standard output. The first parameter is the executable path. A
        /// non-zero exit code or any exception returns an empty string.
        /// </summary>
        private static string DecryptOldMethod(string filename, string arguments)
        {
            string cctkOutput = string.Empty;
            try
            {
                using (Process cctkProcess = new Process())
                {
                    cctkProcess.EnableRaisingEvents = false;
                    // Standard output must be redirected to be read below. Input and error are
                    // redirected as well, but neither is written to nor read here.
                    cctkProcess.StartInfo.RedirectStandardInput = true;
                    cctkProcess.StartInfo.RedirectStandardOutput = true;
                    cctkProcess.StartInfo.RedirectStandardError = true;
                    cctkProcess.StartInfo.UseShellExecute = false;
                    cctkProcess.StartInfo.CreateNoWindow = true;
                    cctkProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    cctkProcess.StartInfo.FileName = filename;
                    cctkProcess.StartInfo.Arguments = arguments;
                    cctkProcess.StartInfo.Verb = "runas";
                    cctkProcess.Start();
                    int timeout = 15000; //millisec    = 15 sec
                    // WaitForExit returns false after 15 seconds without ending the process. The
                    // code then reads what output is already available.
                    cctkProcess.WaitForExit(timeout);

                    string temp = string.Empty;
                    if (cctkProcess.HasExited)
                    {
                        // Only a zero exit code returns output, read to the end, with its trailing
                        // newline kept.
                        if (cctkProcess.ExitCode == 0)
                        {
                            cctkOutput = cctkProcess.StandardOutput.ReadToEnd();
                        }
                        else
                        {
                            cctkOutput = "";
                        }
                    }
                    else
                    {
                        // If the process is still running, lines are read while Peek reports data.
                        // Empty lines are dropped and each kept line gets CRLF appended. For
                        // example, "a.ini" followed by "" gives "a.ini\r\n".
                        StreamReader reader = cctkProcess.StandardOutput;
                        string strOutputLine = "";

                        while (reader.Peek() >= 0)
                        {
                            temp = reader.ReadLine();

                            if (temp != "")
                            {
                                temp += "\r\n";
                                strOutputLine += temp;
                            }
                        }
                        int outputLen = strOutputLine.Length;
                        // Removes the last CRLF. When nothing was read, Substring gets a negative
                        // length and throws, and the catch below returns an empty string.
                        strOutputLine = strOutputLine.Substring(0, outputLen - 2);
                        cctkOutput = strOutputLine;
                    }
                    cctkProcess.Close();
                }
                return cctkOutput;
            }
            catch (Exception)
            {
                cctkOutput = "";
                return cctkOutput;
            }
        }

    }

}
