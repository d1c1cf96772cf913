using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using CCTK.ViewModels;
using ControlLibrary.Controls.Dialog;
using Torritix.Clarity.Controls;

namespace CCTK
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// The running application; set in the constructor.
        /// </summary>
        public static App Instance { get; private set; }

        /// <summary>
        /// The program's localized strings.
        /// </summary>
        public static readonly ResourceManager rm = CCTK.Properties.Resources.ResourceManager;

        /// <summary>
        /// The control library's localized strings ("Not Specified").
        /// </summary>
        public static readonly ResourceManager controllib_rm = ControlLibrary.Properties.Resources.ResourceManager;

        /// <summary>
        /// The folder that holds the executable and the data files shipped beside it.
        /// </summary>
        public static string ExeDirectory { get; } = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

        /// <summary>
        /// The file last chosen in the open dialog.
        /// </summary>
        public static string LastSelectedFilePath { get; set; }

        /// <summary>
        /// The view model the screens share; it exists before the main window is built.
        /// </summary>
        public MainViewModel MainViewModel { get; private set; }

        /// <summary>
        /// Sets Instance to this application.
        /// </summary>
        public App()
        {
            Instance = this;
        }

        /// <summary>
        /// Creates the shared view model, then the main window, whose views read it in their
        /// constructors.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            MainViewModel = new MainViewModel();
            MainWindow = new NewMainWindow();
            MainWindow.Show();
        }

        #region Alerts

        /// <summary>
        /// Reports the innermost exception as an error alert.
        /// </summary>
        public void ShowWindowAlert(Exception ex)
        {
            while (ex.InnerException != null)
                ex = ex.InnerException;
            string format = rm.GetString("L_ExceptionMessageFormat");
            string text = format == null ? ex.Message : string.Format(format, ex.Message);
            ShowAlert(text, MessageBoxButton.OK, MessageBoxImage.Error, 0, null);
        }

        /// <summary>
        /// Shows the text of a resource key (the key itself when there is no such text).
        /// </summary>
        public void ShowWindowAlert(string key)
        {
            ShowAlert(TextOf(key), MessageBoxButton.OK, MessageBoxImage.Warning, 0, null);
        }

        /// <summary>
        /// The text of a resource key with the given buttons and icon; the answer of the button
        /// pressed.
        /// </summary>
        public MessageBoxResult ShowWindowAlert(string key, MessageBoxButton buttons, MessageBoxImage image)
        {
            return ShowAlert(TextOf(key), buttons, image, 0, null);
        }

        /// <summary>
        /// id 1, 2, 4 or 5 shows the "do not show this again" box; ticking it sets the matching
        /// MainViewModel flag, which the callers test before they alert again.
        /// </summary>
        public MessageBoxResult ShowWindowAlert(string key, MessageBoxButton buttons, MessageBoxImage image, int id)
        {
            return ShowAlert(TextOf(key), buttons, image, id, null);
        }

        /// <summary>
        /// The text of a resource key filled with the arguments. OK is the only button; closing the
        /// box any other way gives None.
        /// </summary>
        public MessageBoxResult ShowWindowAlertFormat(string key, params object[] args)
        {
            return ShowAlert(string.Format(TextOf(key), args), MessageBoxButton.OK, MessageBoxImage.Warning, 0, null);
        }

        /// <summary>
        /// True when the user agrees to lose the unsaved changes.
        /// </summary>
        public bool ShowChangesWillBeLostAlert()
        {
            return ShowChangesWillBeLostAlert("L_Ask_DiscardCurrentChanges");
        }

        /// <summary>
        /// As above, with the question of the given resource key.
        /// </summary>
        public bool ShowChangesWillBeLostAlert(string key)
        {
            return ShowChangesWillBeLostAlert(key, null);
        }

        /// <summary>
        /// As above, owned by and centred on the given window (a popup editor).
        /// </summary>
        public bool ShowChangesWillBeLostAlert(string key, Window owner)
        {
            return ShowAlert(TextOf(key), MessageBoxButton.YesNo, MessageBoxImage.Warning, 0, owner) == MessageBoxResult.Yes;
        }

        private static string TextOf(string key)
        {
            return rm.GetString(key) ?? key;
        }

        /// <summary>
        /// A message box in a DialogBox: the text and one button per answer. The answer of the
        /// button pressed is returned; when the box is closed without one, Cancel if it has a
        /// Cancel button (as a message box answers), else None.
        /// </summary>
        private MessageBoxResult ShowAlert(string text, MessageBoxButton buttons, MessageBoxImage image, int id, Window owner)
        {
            // An alert raised on a worker thread (the background load of this PC's values) is
            // shown on the window's thread; the worker does not wait for the answer.
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.BeginInvoke(new Action(() => ShowAlert(text, buttons, image, id, owner)));
                return MessageBoxResult.None;
            }
            MessageBoxResult result = buttons == MessageBoxButton.OKCancel || buttons == MessageBoxButton.YesNoCancel ? MessageBoxResult.Cancel : MessageBoxResult.None;
            DialogBox dialog = new DialogBox
            {
                Title = rm.GetString("L_AlertDefaultTitle"),
                IconType = IconTypeOf(image),
                EnableDoNotShowThisAgain = id != 0
            };
            if (owner != null)
            {
                dialog.Owner = owner;
                dialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }

            StackPanel answers = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            foreach (MessageBoxResult answer in AnswersOf(buttons))
            {
                Torritix_Button button = new Torritix_Button { Content = AnswerText(answer), Margin = new Thickness(8, 0, 0, 0), MinWidth = 80 };
                button.Click += (sender, e) =>
                {
                    result = answer;
                    dialog.DialogResult = true;
                };
                answers.Children.Add(button);
            }
            StackPanel content = new StackPanel { Margin = new Thickness(10) };
            content.Children.Add(new TextBlock { Text = text, TextWrapping = TextWrapping.Wrap, MaxWidth = 480, Margin = new Thickness(0, 0, 0, 12) });
            content.Children.Add(answers);
            dialog.MainContent = content;

            dialog.ShowDialog();

            if (id != 0 && dialog.DoNotShowThisAgain)
                SetDoNotShowAgain(id);
            return result;
        }

        private static IEnumerable<MessageBoxResult> AnswersOf(MessageBoxButton buttons)
        {
            switch (buttons)
            {
                case MessageBoxButton.OKCancel:
                    return new[] { MessageBoxResult.OK, MessageBoxResult.Cancel };
                case MessageBoxButton.YesNo:
                    return new[] { MessageBoxResult.Yes, MessageBoxResult.No };
                case MessageBoxButton.YesNoCancel:
                    return new[] { MessageBoxResult.Yes, MessageBoxResult.No, MessageBoxResult.Cancel };
                default:
                    return new[] { MessageBoxResult.OK };
            }
        }

        /// <summary>
        /// OK and Cancel have resource texts; Yes and No have none and show the answer's name.
        /// </summary>
        private static string AnswerText(MessageBoxResult answer)
        {
            switch (answer)
            {
                case MessageBoxResult.OK:
                    return rm.GetString("L_OkButton");
                case MessageBoxResult.Cancel:
                    return rm.GetString("L_CancelButton");
                default:
                    return answer.ToString();
            }
        }

        private static IconType IconTypeOf(MessageBoxImage image)
        {
            switch (image)
            {
                case MessageBoxImage.Error:
                    return IconType.Failure;
                case MessageBoxImage.Warning:
                    return IconType.Warning;
                case MessageBoxImage.None:
                    return IconType.None;
                default:
                    return IconType.Information;
            }
        }

        /// <summary>
        /// The alert ids and the MainViewModel flag each one stands for.
        /// </summary>
        private static void SetDoNotShowAgain(int id)
        {
            switch (id)
            {
                case 1:
                    ViewModels.MainViewModel.peakshiftcfgdialog = true;
                    break;
                case 2:
                    ViewModels.MainViewModel.advbatterychgdialog = true;
                    break;
                case 4:
                    ViewModels.MainViewModel.stongpwddialog = true;
                    break;
                case 5:
                    ViewModels.MainViewModel.pwdcfgdialog = true;
                    break;
            }
        }

        #endregion

        /// <summary>
        /// Asks for a saved package to open. The list holds the chosen file, or nothing on cancel.
        /// </summary>
        public List<string> ShowFileOpenDialog()
        {
            List<string> files = new List<string>();
            Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog
            {
                Filter = rm.GetString("L_ConfigurationFilesFilter"),
                DefaultExt = rm.GetString("L_ConfigurationFilesDefautExtension"),
                Title = rm.GetString("L_AlertDefaultTitle"),
                CheckFileExists = true,
                Multiselect = false
            };
            if (dialog.ShowDialog() == true)
            {
                LastSelectedFilePath = dialog.FileName;
                files.Add(dialog.FileName);
            }
            return files;
        }
    }
}
