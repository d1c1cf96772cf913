/*
 * Provides the title-bar data for a custom window as bindable dependency properties: title,
 * version strings, build, branding flag and icon path. It also offers commands that open the About
 * and Settings dialogs. The constructor reads the assembly version and CCCTKOperations' build and
 * branding values once, so later changes to those sources don't reach an existing instance. Both
 * commands take the owning window as their parameter, shade it while the modal dialog is open and
 * unshade it afterwards.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Torritix.Clarity.Controls;
using Torritix.Clarity.MVVM;
using Torritix.CCTK.BusinessLogic;
using CCTK.NewViews.Popup;

namespace CCTK.UtilityClasses
{
    public class WindowControlHelper : UserControl
    {
        /// <summary>
        /// These defaults show only until the constructor overwrites them. Title, VersionV,
        /// Version, Build and isDebranded are always set there, and IconPath only on debranded
        /// systems.
        /// </summary>
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(nameof(Title), typeof(string), typeof(WindowControlHelper),
            new UIPropertyMetadata("Torritix "));

        public static readonly DependencyProperty VersionVProperty = DependencyProperty.Register(nameof(VersionV), typeof(string), typeof(WindowControlHelper),
            new UIPropertyMetadata("??.??"));

        public static readonly DependencyProperty VersionProperty = DependencyProperty.Register(nameof(Version), typeof(string), typeof(WindowControlHelper),
            new UIPropertyMetadata("??.??"));

        public static readonly DependencyProperty BuildProperty = DependencyProperty.Register(nameof(Build), typeof(string), typeof(WindowControlHelper),
            new UIPropertyMetadata("???"));

        public static readonly DependencyProperty isDebrandedProperty = DependencyProperty.Register(nameof(isDebranded), typeof(bool), typeof(WindowControlHelper),
            new UIPropertyMetadata(false));

        public static readonly DependencyProperty IconPathProperty = DependencyProperty.Register(nameof(IconPath), typeof(string), typeof(WindowControlHelper),
            new UIPropertyMetadata("Images/appic_command_configure_blu_fav_16.png"));

        public WindowControlHelper()
        {
            var Version1 = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            Version = string.Format("{0}.{1}.{2}", Version1.Major, Version1.Minor, Version1.Revision);

            VersionV = "v " + string.Format("{0}.{1}.{2}", Version1.Major, Version1.Minor, Version1.Revision);
            // Build comes from a static value on CCCTKOperations, not from the assembly version
            // above.
            Build = CCCTKOperations.CctkBuildVersion;
            
            // The flag is stored in the dependency property first, and the branches below read it
            // back through the getter.
            isDebranded = CCCTKOperations.isTorritixDebrandedSystem;
            Console.WriteLine("Value received: " + isDebranded.ToString());

            if (isDebranded)
             Title = "Client ";
             else
			 {
					Title = "Torritix ";
			 }

             // Branded systems keep the IconPath default registered above.
             if (isDebranded)
            {
                IconPath = "Images/torritixDebrandedWindowIcon.ico";
            }
        }

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public string VersionV
        {
            get { return (string)GetValue(VersionVProperty); }
            set { SetValue(VersionVProperty, value); }
        }

        public string Version
        {
            get { return (string)GetValue(VersionProperty); }
            set { SetValue(VersionProperty, value); }
        }

        public string Build
        {
            get { return (string)GetValue(BuildProperty); }
            set { SetValue(BuildProperty, value); }
        }

        public bool isDebranded
        {
            get { return (bool)GetValue(isDebrandedProperty); }
            set { SetValue(isDebrandedProperty, value); }
        }

        public string IconPath
        {
            get { return (string)GetValue(IconPathProperty); }
            set { SetValue(IconPathProperty, value); }
        }


        DelegateCommand<Torritix_Window> _viewHelpCmd;
        public ICommand ViewHelpCommand
        {
            get
            {
                // The command is created on first read, and the same instance is returned
                // afterwards.
                if (_viewHelpCmd == null)
                {
                    _viewHelpCmd = new DelegateCommand<Torritix_Window>(DoViewHelpCommand);
                }

                return _viewHelpCmd;
            }
        }

        /// <summary>
        /// pagekey must not be null, since ShadeDown is called on it. ShowDialog blocks until the
        /// About dialog closes, so ShadeUp runs only after the dialog is gone.
        /// </summary>
        void DoViewHelpCommand(Torritix_Window pagekey)
        {
            Window win = new About();
            pagekey.ShadeDown();
            // Owner is set before ShowDialog because CenterOwner positions the dialog against the
            // owner when it is shown.
            win.Owner = pagekey;
            win.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            win.ShowDialog();
            pagekey.ShadeUp();
        }

        DelegateCommand<Torritix_Window> _viewSettingsCmd;
        public ICommand SettingsCommand
        {
            get
            {
                if (_viewSettingsCmd == null)
                {
                    _viewSettingsCmd = new DelegateCommand<Torritix_Window>(DoViewSettingsCommand);
                }

                return _viewSettingsCmd;
            }
        }

        /// <summary>
        /// Follows the same sequence as the About command, but opens the Settings dialog.
        /// </summary>
        void DoViewSettingsCommand(Torritix_Window pagekey)
        {
            Window win = new SettingsView() ;
            
            pagekey.ShadeDown();
            win.Owner = pagekey;
            win.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            win.ShowDialog();
            pagekey.ShadeUp();
        }
    }
}
