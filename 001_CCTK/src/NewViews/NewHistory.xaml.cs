/*
 * Creates a history view model once the control has loaded, binds it as the data context, and
 * clears the history after the user confirms, showing any exception as a window alert.
 */
using CCTK.ViewModels;
using System;
using System.Windows;
using System.Windows.Controls;

namespace CCTK.NewViews
{
    /// <summary>
    /// Interaction logic for NewHistory.xaml
    /// </summary>
    public partial class NewHistory : UserControl
    {
        // Backing viewmodel for new history UserControl
        private HistoryViewModel _viewModel;
        public NewHistory()
        {
            InitializeComponent();
            // The view model is built in the Loaded handler, so _viewModel stays null until the
            // control has loaded.
            Loaded += HistoryView_Loaded;
        }

        private void HistoryView_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                _viewModel = new HistoryViewModel();
                DataContext = _viewModel;
            }
            catch (Exception ex)
            {
                App.Instance.ShowWindowAlert(ex);
            }
        }

        private void Clear_Click(object sender, RoutedEventArgs e)
        {
            // Clearing proceeds only when the confirmation dialog returns Yes.
            if (App.Instance.ShowWindowAlert("L_ConfirmLogClear", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                try
                {
                    // Any exception here, including one from a null _viewModel, is shown as an
                    // alert.
                    _viewModel.ClearHistory();
                }
                catch (Exception ex)
                {
                    App.Instance.ShowWindowAlert(ex);
                }
            }
        }
    }
}
