/*
 * Sets up the main window. The constructor binds a WindowControlHelper as DataContext and, outside
 * the designer, initializes CCCTKOperations once, showing any failure as an alert. The first
 * Loaded event registers the window with the main view model, hooks Closing, and sizes defaulttab
 * to fill the height the other tabs leave. SizeChanged repeats that sizing with the tab total
 * stored at Loaded.
 */
using Torritix.CCTK.BusinessLogic;

using System;
using System.ComponentModel;
using System.Windows;

namespace CCTK
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class NewMainWindow
    {
        /// <summary>
        /// Loaded can be raised more than once, so this flag limits the handler's setup to the
        /// first time.
        /// </summary>
        private bool _isLoaded = false;
        /// <summary>
        /// This static total of the other tabs' heights is written in MainView_Loaded and read by
        /// THIS_SizeChanged, and it stays zero until Loaded has run.
        /// </summary>
        public static double alltabs_Actualheight;

        public NewMainWindow()
        {
            InitializeComponent();

            var dataContext = new UtilityClasses.WindowControlHelper();
            DataContext = dataContext;

            // The default of IsInDesignModeProperty is true only inside the designer, so runtime
            // setup is skipped there.
            if (!(bool)System.ComponentModel.DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue)
            {
                try
                {
                    if (!CCCTKOperations.IsInitialized)
                    {
                        CCCTKOperations.Initialize();
                    }
                }
                catch (Exception _cctkInitException)
                {
                    // The failure is shown but not rethrown, so the window still finishes
                    // constructing.
                    App.Instance.ShowWindowAlert(_cctkInitException);
                }

            }

            Loaded += MainView_Loaded;

        }

        private void MainView_Loaded(object sender, RoutedEventArgs e)
        {
            if (_isLoaded) return;

            if (!(bool)System.ComponentModel.DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue)
            {

                App.Instance.MainViewModel.mainWindow = this;
                // Closing is attached to the window that hosts this element, as found by
                // Window.GetWindow.
                Window.GetWindow(this).Closing += App_Closing;
            }

            // feedbacktab adds its set Height, while the other tabs add their rendered
            // ActualHeight.
            alltabs_Actualheight = tabview.MultiplatTab.ActualHeight + tabview.LocalplatTab.ActualHeight + tabview.SavedTab.ActualHeight + tabview.HistoryTab.ActualHeight + tabview.feedbacktab.Height + tabview.RecommendedTab.ActualHeight;
            // For example, a tabview 800 high with the other tabs totalling 500 leaves defaulttab
            // 300 high.
            tabview.defaulttab.Height = tabview.ActualHeight - alltabs_Actualheight;
            _isLoaded = true;

        }

        private void App_Closing(object sender, CancelEventArgs e)
        {
            //doing some cleanup if app is closed using 'X' button
            if (System.IO.File.Exists(System.IO.Path.Combine(CCCTKOperations.UserDataPath, CCCTKOperations.capfilename)))
            {
                // The file is deleted on every close attempt before the user is asked, so it is
                // gone even if the close is then cancelled.
                System.IO.File.Delete(System.IO.Path.Combine(CCCTKOperations.UserDataPath, CCCTKOperations.capfilename));
            }

            if (App.Instance.MainViewModel.IsDataModified)
            {
                // The close is cancelled unless the user agrees to discard the unsaved changes.
                e.Cancel = !App.Instance.ShowChangesWillBeLostAlert("L_AppClose_Ask_DiscardCurrentChanges");

            }

            // Acquiring and then releasing xmlloadlock holds the close until whoever holds that
            // mutex lets it go.
            CCCTKOperations.xmlloadlock.WaitOne();
            CCCTKOperations.xmlloadlock.ReleaseMutex();

        }

        private void THIS_SizeChanged(object sender, SizeChangedEventArgs e)
        {

            // For example, a window 900 high with tabs of 500 and a header of 60 gives 340.
            double defaulttabheight = this.THIS.ActualHeight - alltabs_Actualheight - header.Height;

            if (defaulttabheight < 0)
            {
                // A negative height is not allowed for a WPF element, so the tab is held at 1
                // instead.
                tabview.defaulttab.Height = 1;
                return;
            }

            tabview.defaulttab.Height = defaulttabheight;
        }

    }
}
