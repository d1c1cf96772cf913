/*
 * A user control that hosts the main page and switches between pages through a left navigation
 * list, whose selection is driven by the routed commands, the wizard's finish button and a file
 * path left over from launch. The Loaded handler runs once per instance: outside the designer it
 * warns when the system check fails and hooks the host window's Closing event so unsaved changes
 * can block closing. Preview mouse handlers on the navigation items record the item the user wants
 * and ask before leaving a page with unsaved changes, using the shared IsDataModified flag on
 * App.Instance.MainViewModel. ResetViews tracks the previously selected item so the create view is
 * reset when the user moves away from it.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Automation.Peers;
using ControlLibrary;
using Torritix.Clarity.Controls;
using CCTK.DataClasses;

namespace CCTK.Views
{
    /// <summary>
    /// Interaction logic for MainView.xaml
    /// </summary>
    public partial class MainView : UserControl
    {
        /// <summary>
        /// Static routed commands; the bindings added in the constructor make this control handle
        /// them when they are raised from elements inside it.
        /// </summary>
        public static readonly RoutedCommand CreateCommand = new RoutedCommand();
        public static readonly RoutedCommand WizardCommand = new RoutedCommand();
        public static readonly RoutedCommand HistoryCommand = new RoutedCommand();


        /// <summary>
        /// Set by the preview mouse handlers before they prompt, so DiscardCurrentChanges knows
        /// which item to select afterwards.
        /// </summary>
        private object _desiredNavigationItem = null;
        /// <summary>
        /// Item that was selected the last time ResetViews ran; ResetViews compares against it to
        /// detect leaving the create page.
        /// </summary>
        private object _previousNavigationItem = null;

        /// <summary>
        /// Loaded can be raised again when the control re-enters the visual tree, so this flag
        /// keeps the one-time setup from repeating.
        /// </summary>
        private bool _isLoaded = false;
        public MainView()
            : base()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(MainView_Loaded);

            //Header Dragging
            this.uiMasthead.MouseMove += new MouseEventHandler(MasterHeader_MouseMove);

            this.CommandBindings.Add(new CommandBinding(MainView.CreateCommand, CreateCommand_Executed));
            this.CommandBindings.Add(new CommandBinding(MainView.WizardCommand, WizardCommand_Executed));
            this.CommandBindings.Add(new CommandBinding(MainView.HistoryCommand, HistoryCommand_Executed));
            // The wizard's finish button is hooked here directly, and its handler returns the
            // navigation to Home.
            this.uiWizardMainView.uiFinishButton.Click += new RoutedEventHandler(WizardFinishButton_Click);


        }

        void MainView_Loaded(object sender, RoutedEventArgs e)
        {
            // Without this early return, a second Loaded would attach App_Closing twice and show
            // the system alert again.
            if (_isLoaded)
            {
                return;
            }
            // The default value of IsInDesignMode is true only inside a designer, so the
            // runtime-only setup below is skipped there.
            if (!((bool)System.ComponentModel.DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue))
            {
                if (!App.Instance.MainViewModel.IsTorritixSystem)
                {
                    App.Instance.ShowWindowAlert("L_NotTorritixSys");
                }
                //subscribe to closing event to perform confirm action
                Window wnd = Window.GetWindow(this);
                // GetWindow returns null when the control is not hosted in a window; in that case
                // closing is never confirmed.
                if (wnd != null)
                {
                    wnd.Closing += new System.ComponentModel.CancelEventHandler(App_Closing);
                }
            }
            // A non-empty path from App opens that file straight in the create page.
            if (!String.IsNullOrEmpty(App.LastSelectedFilePath))
            {
                FileLoadedSwitchUI(App.LastSelectedFilePath);
            }
            _isLoaded = true;

        }

        /// <summary>
        /// Closing proceeds when nothing is modified or when the user agrees to discard; a declined
        /// alert sets Cancel to true and keeps the window open.
        /// </summary>
        void App_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {

            if (App.Instance.MainViewModel.IsDataModified)
            {
                e.Cancel = !App.Instance.ShowChangesWillBeLostAlert("L_AppClose_Ask_DiscardCurrentChanges");
            }
        }

        void MasterHeader_MouseMove(object sender, MouseEventArgs e)
        {
            // Only drag with the left button held; the main window is cast to Torritix_Window to
            // reach its drag helper.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                ((Torritix_Window)Application.Current.MainWindow).DragIt();
            }
        }

        void WizardCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
        }

        void CreateCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Setting SelectedItem from code raises no mouse events, so the unsaved-changes prompt
            // in the preview handlers is not shown for commands.
            this.LeftNav.SelectedItem = LeftNav_Create;
        }

        void HistoryCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this.LeftNav.SelectedItem = LeftNav_History;
        }

        #region Navigation

        void LeftNav_Home_Selected(object sender, RoutedEventArgs e)
        {

            //re-initialize all views
            ResetViews();
        }

        /// <summary>
        /// Setting the breadcrumb index to 0 makes the wizard start over at its first step each
        /// time it is selected.
        /// </summary>
        void LeftNav_Wizard_Selected(object sender, RoutedEventArgs e)
        {
            //re-initialize all views
            ResetViews();
            //set the wizard breadcrumb at first step
            this.uiWizardMainView.uiBreadcrumb.SelectedIndex = 0;

        }

        void LeftNav_Create_Selected(object sender, RoutedEventArgs e)
        {
            //re-initialize all views
            ResetViews();
        }

        void LeftNav_History_Selected(object sender, RoutedEventArgs e)
        {
            //re-initialize all views
            ResetViews();
        }

        void WizardFinishButton_Click(object sender, RoutedEventArgs e)
        {
            this.LeftNav.SelectedItem = LeftNav_Home;
        }

        /// <summary>
        /// Only the create view has state to reset here. Example: previous item Create, user picks
        /// History, so the create view is reset and History is recorded; a later move from History
        /// to Home resets nothing.
        /// </summary>
        private void ResetViews()
        {
            if (_previousNavigationItem == LeftNav_Create)
            {
                this.uiCreatePackageView.Reset();
            }

            // Recording the selection at the time of the call lets the next call know which page
            // was just left.
            _previousNavigationItem = this.LeftNav.SelectedItem;
        }


        /// <summary>
        /// The preview event fires before the list changes its selection, so setting Handled stops
        /// the navigation entirely.
        /// </summary>
        private void LeftNavHome_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            _desiredNavigationItem = LeftNav_Home;
            // Only warn when there are changes and the click would actually change the page; if
            // the user declines, the click is handled so the list does not navigate.
            if (App.Instance.MainViewModel.IsDataModified && LeftNav.SelectedItem != _desiredNavigationItem)
            {
                // True means the user accepted losing the changes; the desired item is then
                // selected from code.
                if (App.Instance.ShowChangesWillBeLostAlert())
                {
                    DiscardCurrentChanges();
                }
                else
                {
                    e.Handled = true;
                }
            }
        }

        private void LeftNavWizard_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
        }

        private void LeftNavCreate_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {

            // Same prompt pattern as the Home item, targeting the create page.
            _desiredNavigationItem = LeftNav_Create;
            if (App.Instance.MainViewModel.IsDataModified && LeftNav.SelectedItem != _desiredNavigationItem)
            {
                if (App.Instance.ShowChangesWillBeLostAlert())
                {
                    DiscardCurrentChanges();
                }
                else
                {
                    e.Handled = true;
                }
            }
        }

        private void LeftNavHistory_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Same prompt pattern as the Home item, targeting the history page.
            _desiredNavigationItem = LeftNav_History;
            if (App.Instance.MainViewModel.IsDataModified && LeftNav.SelectedItem != _desiredNavigationItem)
            {
                if (App.Instance.ShowChangesWillBeLostAlert())
                {
                    DiscardCurrentChanges();

                }
                else
                {
                    e.Handled = true;
                }
            }
        }
        /// <summary>
        /// Remove any changes and activate the desired menu item.
        /// </summary>
        private void DiscardCurrentChanges()
        {
            ResetViews();
            LeftNav.SelectedItem = _desiredNavigationItem;
            App.Instance.MainViewModel.IsDataModified = false;
        }
        #endregion



        internal void FileLoadedSwitchUI(string file)
        {
            // A null or empty path leaves the UI unchanged.
            if (!String.IsNullOrEmpty(file))
            {
                this.LeftNav.SelectedItem = LeftNav_Create;
                this.uiCreatePackageView.uiCreateViewSwitcher.SelectedIndex = 1;
                // Choice is set to SAVED before DoChoiceSelection runs, so the file is handled in
                // that mode; the create buttons are then hidden.
                this.uiCreatePackageView.uiPackageView.Choice = Torritix.CCTK.BusinessLogic.SelectFileViewModes.SAVED;
                this.uiCreatePackageView.uiPackageView.DoChoiceSelection(file);
                this.uiCreatePackageView.uiCreateButtons.Visibility = Visibility.Collapsed;
            }
        }
    }
}
