using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using CCTK.ViewModels;
using System.ComponentModel;
using System.Windows.Input;
using CCTK.Views.Minor;

namespace CCTK.Views.Major
{
    /// <summary>
    /// This is the main view of the Wizard. Loads all the other User controls based upon the
    /// selection made for Instant Package Generation and Custom Package Generation
    /// </summary>
    public partial class WizardMainView : UserControl
    {
        /// <summary>
        /// Breadcrumb item chosen by a click, kept after the selection is set.
        /// </summary>
        private ListBoxItem _desiredItemToSelect;
        /// <summary>
        /// Only set in the custom flow; stays null in the express flow so the wizard buttons skip
        /// the customize reset.
        /// </summary>
        private WizardCustomize _uiWizardCustomize;
        private MainViewModel _viewmodel;

        public WizardMainView()
        {
            InitializeComponent();
            // These handlers are attached before the navigation ones, so the customize view is
            // reset before any move.
            this.uiBackButton.Click += new RoutedEventHandler(WizardButtons_PreviewMouseDown);
            this.uiNextButton.Click += new RoutedEventHandler(WizardButtons_PreviewMouseDown);
            this.uiFinishButton.Click += new RoutedEventHandler(WizardButtons_PreviewMouseDown);
            this.uiBackButton.Click += new RoutedEventHandler(uiBackButton_Click);
            this.uiNextButton.Click += new RoutedEventHandler(uiNextButton_Click);
            this.uiWizardWelcome.uiExpressButton.Click += new RoutedEventHandler(uiExpressButton_Click);
            this.uiWizardWelcome.uiCustomButton.Click += new RoutedEventHandler(uiCustomButton_Click);
            this.uiBreadcrumb.SelectionChanged += new SelectionChangedEventHandler(uiBreadcrumb_SelectionChanged);
            if ((bool)DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue == false)
            {
                if (App.Instance.MainViewModel != null)
                {
                    _viewmodel = App.Instance.MainViewModel;
                    base.DataContext = _viewmodel;
                }
            }
            // Marks the view model as being in the wizard each time the view becomes visible;
            // hiding does not clear it.
            IsVisibleChanged += new DependencyPropertyChangedEventHandler(WizardMainView_IsVisibleChanged);
        }

        void WizardMainView_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue == true)
            {
                if (_viewmodel != null)
                {
                    _viewmodel.IsInWizardView = true;
                }
            }
        }

        //Method to reset the breadcrumb navigation
        public void Reset()
        {
            this.uiBreadcrumb.SelectedIndex = 0;
        }

        //Moves the user to the express flow
        private void uiExpressButton_Click(object sender, RoutedEventArgs e)
        {
            uiBreadcrumb.SelectedIndex = 0;
            //Remove any added bread crumb items.
            RemoveBreadCrumbItems();
            // Items are disabled until reached; MoveNext enables each one it lands on.
            this.uiBreadcrumb.Items.Add(new ListBoxItem { Content = "Express", IsEnabled = false }); // Wizard Page2:Express
            this.uiBreadcrumb.Items.Add(new ListBoxItem { Content = "Export", Tag = "Last", IsEnabled = false });//Wizard Page3 :Export
            // Every item gets the handler, including Welcome, which already has one from an
            // earlier flow if the user switches flows.
            foreach (ListBoxItem item in this.uiBreadcrumb.Items)
            {
                item.PreviewMouseDown += new MouseButtonEventHandler(BreadCrumbItem_PreviewMouseDown);
            }

            //Mark the breadcrumb item of the Welcome Page as the first one
            uiBreadItemWelcome.Tag = "First";

            //Remove the usercontrols after the Welcome Page.
            this.uiViewSwitcher.Children.RemoveRange(1, this.uiViewSwitcher.Children.Count - 1);

            //Add the new ones.
            this.uiViewSwitcher.Children.Add(new WizardBlank()); // Page2
            this.uiViewSwitcher.Children.Add(new WizardExport() { 
                IsViewCurrentSettingsLinkVisible = true 
            }); // Page 3 : Export Page


            this.uiBackButton.Visibility = Visibility.Visible;
            this.uiNextButton.Visibility = Visibility.Visible;
            // Jumps from Welcome (0) to Export (2), passing over the blank page.
            MoveNext(2);
        }

        //Move the user to Custom most flow
        private void uiCustomButton_Click(object sender, RoutedEventArgs e)
        {
            uiBreadcrumb.SelectedIndex = 0;
            //Remove any added bread crumb items.
            RemoveBreadCrumbItems();
            this.uiBreadcrumb.Items.Add(new ListBoxItem { Content = "Select File", IsEnabled = false }); //Page 2:Select File
            this.uiBreadcrumb.Items.Add(new ListBoxItem { Content = "Customize", IsEnabled = false });// Page 3:Customize
            this.uiBreadcrumb.Items.Add(new ListBoxItem { Content = "Export", Tag = "Last", IsEnabled = false });//Page4:Export
            foreach (ListBoxItem item in this.uiBreadcrumb.Items)
            {
                item.PreviewMouseDown += new MouseButtonEventHandler(BreadCrumbItem_PreviewMouseDown);
            }
            //Mark the breadcrumb item of the Welcome Page as the first one
            this.uiBreadItemWelcome.Tag = "First";

            //Remove the usercontrols after the Welcome Page.
            this.uiViewSwitcher.Children.RemoveRange(1, this.uiViewSwitcher.Children.Count - 1);

            //Add the new ones.
            this.uiViewSwitcher.Children.Add(new WizardSelectFileMain());//Select file User control
            _uiWizardCustomize = new WizardCustomize();//create an instance for customize user conrol
            this.uiViewSwitcher.Children.Add(_uiWizardCustomize);//Customize user control
            this.uiViewSwitcher.Children.Add(new WizardExport() { 
                IsViewCurrentSettingsLinkVisible = false 
            });//Export Page

            //Make the Back button and the proceed to next button visible once the user moves to Customize button
            this.uiBackButton.Visibility = Visibility.Visible;
            this.uiNextButton.Visibility = Visibility.Visible;
            // Moves from Welcome (0) to Select File (1).
            MoveNext(1);
        }

        //Handles the event when any breadcrumb item is clicked. Browses to the correct View
        private void BreadCrumbItem_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Handled is set so the breadcrumb's default mouse handling does not also change the
            // selection.
            _desiredItemToSelect = sender as ListBoxItem;
            this.uiBreadcrumb.SelectedItem = _desiredItemToSelect;
            e.Handled = true;
        }

        //Event fires when the breadcrumb selection changes through any of the moves. Provides the status of
        //the Next and finish buttons
        private void uiBreadcrumb_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // On the last item Next is replaced by Finish.
            if (uiBreadcrumb.SelectedIndex == uiBreadcrumb.Items.Count - 1)
            {
                this.uiNextButton.Visibility = Visibility.Collapsed;
                this.uiFinishButton.Visibility = Visibility.Visible;
            }
            else
            {
                this.uiNextButton.Visibility = Visibility.Visible;
                this.uiFinishButton.Visibility = Visibility.Collapsed;
            }
            // Going back to Welcome by any route drops all flow-specific items.
            if (uiBreadcrumb.SelectedIndex == 0)
            {
                this.uiBackButton.Visibility = Visibility.Collapsed;
                RemoveBreadCrumbItems();

            }
        }

        //Fires when Back button is clicked
        private void uiBackButton_Click(object sender, RoutedEventArgs e)
        {
            MoveBack(1);
        }

        //Fires when Next button is clicked
        private void uiNextButton_Click(object sender, RoutedEventArgs e)
        {
            MoveNext(1);
        }

        //Method to move to next view/window
        private void MoveNext(int MoveOffset)
        {
            // Always true while an item is selected, since SelectedIndex is below Items.Count; the
            // cast below needs the new index to be in range.
            if (this.uiBreadcrumb.SelectedIndex < this.uiBreadcrumb.Items.Count)
            {
                this.uiBreadcrumb.SelectedIndex += MoveOffset;
                (this.uiBreadcrumb.SelectedItem as ListBoxItem).IsEnabled = true;
            }
            else
            {
                this.uiBreadcrumb.SelectedIndex = this.uiBreadcrumb.Items.Count;
            }
            // Index 2 is Customize in the custom flow and Export in the express flow; both load
            // data for the current ViewMode and last selected path.
            if (this.uiBreadcrumb.SelectedIndex == 2)
            {
                _viewmodel.DisplayData(_viewmodel.ViewMode, App.LastSelectedFilePath);
            }
            
        }

        //Method to move to back view/window
        private void MoveBack(int MoveOffset)
        {
            // Leaving index 2 with modified data asks first; a false answer cancels the move.
            if (this.uiBreadcrumb.SelectedIndex == 2 &&
                _viewmodel.IsDataModified == true &&
                App.Instance.ShowChangesWillBeLostAlert() == false)
            {
                return;
            }

            if (this.uiBreadcrumb.SelectedIndex > 1)
            {
                // A disabled previous item was skipped going forward, so it is skipped going back
                // too, e.g. from Export (2) in express straight to Welcome (0).
                if ((this.uiBreadcrumb.Items[this.uiBreadcrumb.SelectedIndex - 1] as ListBoxItem).IsEnabled == false)
                {
                    MoveOffset++;
                }

                this.uiBreadcrumb.SelectedIndex -= MoveOffset;
                if (this.uiBreadcrumb.SelectedIndex == 0)
                {
                    this.uiBackButton.Visibility = Visibility.Hidden;
                    this.uiNextButton.Visibility = Visibility.Hidden;
                }
            }
            else if (this.uiBreadcrumb.SelectedIndex > 0)
            {
                this.uiBreadcrumb.SelectedIndex -= MoveOffset;
                //Remove any existing bread crumbitem and hide the Back and Next button also.
                RemoveBreadCrumbItems();
                this.uiBreadItemWelcome.Tag = "Single";
                this.uiBackButton.Visibility = Visibility.Hidden;
                this.uiNextButton.Visibility = Visibility.Hidden;
            }
            else
            {
                this.uiBreadcrumb.SelectedIndex = 0;
            }
        }

        //Removes the Breadcrum bar items and makes the Welcome View "in Focus" for doing a new overall
        //Customization
        private void RemoveBreadCrumbItems()
        {
            this.uiBreadItemWelcome.Tag = "Single";
            // Removed from the highest index down so each index stays valid; up to four flow items
            // after Welcome, and Welcome at 0 is never removed.
            if (this.uiBreadcrumb.Items.Count > 4)
            {
                this.uiBreadcrumb.Items.RemoveAt(4);
            }
            if (this.uiBreadcrumb.Items.Count > 3)
            {
                this.uiBreadcrumb.Items.RemoveAt(3);
            }
            if (this.uiBreadcrumb.Items.Count > 2)
            {
                this.uiBreadcrumb.Items.RemoveAt(2);
            }
            if (this.uiBreadcrumb.Items.Count > 1)
            {
                this.uiBreadcrumb.Items.RemoveAt(1);
            }
        }

        //Handles the click of the wizard buttons for resetting the Customize view
        private void WizardButtons_PreviewMouseDown(object sender, RoutedEventArgs e)
        {
            // Any Back, Next or Finish click resets the customize page, and only in the custom
            // flow.
            if (_uiWizardCustomize != null)
            {
                _uiWizardCustomize.Reset();
            }
        }
    }
}
