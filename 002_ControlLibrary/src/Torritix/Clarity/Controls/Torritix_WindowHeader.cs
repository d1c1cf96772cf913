/*
 * A WPF content control that serves as a custom title bar for the window that hosts it. Its
 * dependency properties carry text, icon, separator, brush, tooltip, visibility and enabled
 * values, plus help and settings commands, for a template to bind to. On Loaded it finds the host
 * window as a Torritix_Window and keeps it in _window, and it sets that window's render background
 * color. Every drag and command handler checks _window first and does nothing without it. Close
 * raises the bubbling CloseClick event before acting, so outer handlers can take over the close;
 * minimize and maximize act on the window directly.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Drawing;
using System.Windows.Interop;
using ControlLibrary.Commands;


namespace Torritix.Clarity.Controls
{
    /// <summary>
    /// Handles the window close, minimize and maximize commands through its own CommandBindings.
    /// These run for those commands when their route passes through this element, such as buttons
    /// inside its template.
    /// </summary>
    public class Torritix_WindowHeader : ContentControl
    {
        /// <summary>
        /// Host window, set on Loaded. Null until then, or when the host is not a Torritix_Window.
        /// </summary>
        private Torritix_Window _window;

        #region Dependency Properties

        /// <summary>
        /// Element placed in the header as its icon. It defaults to null, so nothing is shown until
        /// one is set.
        /// </summary>
        public static readonly DependencyProperty IconProperty =
            DependencyProperty.Register("Icon", typeof(UIElement), typeof(Torritix_WindowHeader),
            new FrameworkPropertyMetadata((UIElement)null));

        public UIElement Icon
        {
            get { return (UIElement)this.GetValue(IconProperty); }
            set { this.SetValue(IconProperty, value); }
        }

        public static readonly DependencyProperty TitleSeparatorProperty =
            DependencyProperty.Register("TitleSeparator", typeof(UIElement), typeof(Torritix_WindowHeader),
            new FrameworkPropertyMetadata((UIElement)null));

        public UIElement TitleSeparator
        {
            get { return (UIElement)this.GetValue(TitleSeparatorProperty); }
            set { this.SetValue(TitleSeparatorProperty, value); }
        }

        /// <summary>
        /// Main caption text. It defaults to an empty string rather than null, so bindings always
        /// receive a string.
        /// </summary>
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(string), typeof(Torritix_WindowHeader),
            new FrameworkPropertyMetadata(""));

        public string Title
        {
            get { return (string)this.GetValue(TitleProperty); }
            set { this.SetValue(TitleProperty, value); }
        }

        public static readonly DependencyProperty SecondaryTextProperty =
            DependencyProperty.Register("SecondaryText", typeof(string), typeof(Torritix_WindowHeader),
            new FrameworkPropertyMetadata(""));

        public string SecondaryText
        {
            get { return (string)this.GetValue(SecondaryTextProperty); }
            set { this.SetValue(SecondaryTextProperty, value); }
        }

        public static readonly DependencyProperty ControlsSeparatorProperty =
            DependencyProperty.Register("ControlsSeparator", typeof(UIElement), typeof(Torritix_WindowHeader),
            new FrameworkPropertyMetadata((UIElement)null));

        public UIElement ControlsSeparator
        {
            get { return (UIElement)this.GetValue(ControlsSeparatorProperty); }
            set { this.SetValue(ControlsSeparatorProperty, value); }
        }

        /// <summary>
        /// Typed as SolidColorBrush rather than Brush, so gradient or image brushes cannot be
        /// assigned to it.
        /// </summary>
        public static readonly DependencyProperty ControlsFillBrushProperty =
            DependencyProperty.Register("ControlsFillBrush", typeof(System.Windows.Media.SolidColorBrush), typeof(Torritix_WindowHeader),
            new FrameworkPropertyMetadata((System.Windows.Media.SolidColorBrush)null));

        public System.Windows.Media.SolidColorBrush ControlsFillBrush
        {
            get { return (System.Windows.Media.SolidColorBrush)this.GetValue(ControlsFillBrushProperty); }
            set { this.SetValue(ControlsFillBrushProperty, value); }
        }

        // Window controls
        public static readonly DependencyProperty HasMaximizeProperty =
            DependencyProperty.Register("HasMaximize", typeof(bool), typeof(Torritix_WindowHeader),
            new FrameworkPropertyMetadata(true));

        /// <summary>
        /// Visibility flag for the maximize control, defaulting to true. Each Has* flag is only
        /// stored for the template. Setting it to false does not disable the command, because
        /// Max_CanExecute reads IsMaximizeEnabled instead.
        /// </summary>
        public bool HasMaximize
        {
            get { return (bool)this.GetValue(HasMaximizeProperty); }
            set { this.SetValue(HasMaximizeProperty, value); }
        }

        public static readonly DependencyProperty MaximizeTooltipProperty =
            DependencyProperty.Register("MaximizeTooltip", typeof(string), typeof(Torritix_WindowHeader),
            new FrameworkPropertyMetadata(""));

        public string MaximizeTooltip
        {
            get { return (string)this.GetValue(MaximizeTooltipProperty); }
            set { this.SetValue(MaximizeTooltipProperty, value); }
        }

        public static readonly DependencyProperty RestoreTooltipProperty =
            DependencyProperty.Register("RestoreTooltip", typeof(string), typeof(Torritix_WindowHeader),
            new FrameworkPropertyMetadata(""));

        public string RestoreTooltip
        {
            get { return (string)this.GetValue(RestoreTooltipProperty); }
            set { this.SetValue(RestoreTooltipProperty, value); }
        }

        /// <summary>
        /// Read by Max_CanExecute as the command's CanExecute result. When it is false, command
        /// sources bound to MaximizeCommand through this header are disabled. Nothing here forces
        /// WPF to re-query, so a change is picked up on the next CanExecute query.
        /// </summary>
        public static readonly DependencyProperty IsMaximizeEnabledProperty =
            DependencyProperty.Register("IsMaximizeEnabled", typeof(bool), typeof(Torritix_WindowHeader),
            new FrameworkPropertyMetadata(true));

        public bool IsMaximizeEnabled
        {
            get { return (bool)this.GetValue(IsMaximizeEnabledProperty); }
            set { this.SetValue(IsMaximizeEnabledProperty, value); }
        }

        public static readonly DependencyProperty HasMinimizeProperty =
            DependencyProperty.Register("HasMinimize", typeof(bool), typeof(Torritix_WindowHeader),
            new FrameworkPropertyMetadata(true));

        public bool HasMinimize
        {
            get { return (bool)this.GetValue(HasMinimizeProperty); }
            set { this.SetValue(HasMinimizeProperty, value); }
        }

        public static readonly DependencyProperty MinimizeTooltipProperty =
            DependencyProperty.Register("MinimizeTooltip", typeof(string), typeof(Torritix_WindowHeader),
            new FrameworkPropertyMetadata(""));

        public string MinimizeTooltip
        {
            get { return (string)this.GetValue(MinimizeTooltipProperty); }
            set { this.SetValue(MinimizeTooltipProperty, value); }
        }

        /// <summary>
        /// Read by Min_CanExecute in the same way that IsMaximizeEnabled gates maximize.
        /// </summary>
        public static readonly DependencyProperty IsMinimizeEnabledProperty =
            DependencyProperty.Register("IsMinimizeEnabled", typeof(bool), typeof(Torritix_WindowHeader),
            new FrameworkPropertyMetadata(true));

        public bool IsMinimizeEnabled
        {
            get { return (bool)this.GetValue(IsMinimizeEnabledProperty); }
            set { this.SetValue(IsMinimizeEnabledProperty, value); }
        }

        /// <summary>
        /// Help has no Is*Enabled flag. Whether help can run depends only on the HelpButtonCommand
        /// bound to it.
        /// </summary>
        public static readonly DependencyProperty HasHelpProperty =
            DependencyProperty.Register("HasHelp", typeof(bool), typeof(Torritix_WindowHeader),
            new FrameworkPropertyMetadata(true));

        public bool HasHelp
        {
            get { return (bool)this.GetValue(HasHelpProperty); }
            set { this.SetValue(HasHelpProperty, value); }
        }

        public static readonly DependencyProperty HelpTooltipProperty =
            DependencyProperty.Register("HelpTooltip", typeof(string), typeof(Torritix_WindowHeader),
            new FrameworkPropertyMetadata(""));

        public string HelpTooltip
        {
            get { return (string)this.GetValue(HelpTooltipProperty); }
            set { this.SetValue(HelpTooltipProperty, value); }
        }

        public static readonly DependencyProperty HasSettingsProperty =
            DependencyProperty.Register("HasSettings", typeof(bool), typeof(Torritix_WindowHeader),
            new FrameworkPropertyMetadata(true));

        public bool HasSettings
        {
            get { return (bool)this.GetValue(HasSettingsProperty); }
            set { this.SetValue(HasSettingsProperty, value); }
        }

        public static readonly DependencyProperty SettingsTooltipProperty =
            DependencyProperty.Register("SettingsTooltip", typeof(string), typeof(Torritix_WindowHeader),
            new FrameworkPropertyMetadata(""));

        public string SettingsTooltip
        {
            get { return (string)this.GetValue(SettingsTooltipProperty); }
            set { this.SetValue(SettingsTooltipProperty, value); }
        }

        public static readonly DependencyProperty HasCloseProperty =
            DependencyProperty.Register("HasClose", typeof(bool), typeof(Torritix_WindowHeader),
            new FrameworkPropertyMetadata(true));

        public bool HasClose
        {
            get { return (bool)this.GetValue(HasCloseProperty); }
            set { this.SetValue(HasCloseProperty, value); }
        }

        public static readonly DependencyProperty CloseTooltipProperty =
            DependencyProperty.Register("CloseTooltip", typeof(string), typeof(Torritix_WindowHeader),
            new FrameworkPropertyMetadata(""));

        public string CloseTooltip
        {
            get { return (string)this.GetValue(CloseTooltipProperty); }
            set { this.SetValue(CloseTooltipProperty, value); }
        }

        /// <summary>
        /// Read by Close_CanExecute. When it is false, the close command cannot execute, so the
        /// CloseClick event is not raised from it either.
        /// </summary>
        public static readonly DependencyProperty IsCloseEnabledProperty =
            DependencyProperty.Register("IsCloseEnabled", typeof(bool), typeof(Torritix_WindowHeader),
            new FrameworkPropertyMetadata(true));

        public bool IsCloseEnabled
        {
            get { return (bool)this.GetValue(IsCloseEnabledProperty); }
            set { this.SetValue(IsCloseEnabledProperty, value); }
        }

        // Title Icon
        public static readonly DependencyProperty ImagePathProperty =
            DependencyProperty.Register("ImagePath", typeof(string), typeof(Torritix_WindowHeader),
            new FrameworkPropertyMetadata(""));

        /// <summary>
        /// Path string for the title icon, defaulting to empty. Nothing in this class reads it.
        /// </summary>
        public string ImagePath
        {
            get { return (string)this.GetValue(ImagePathProperty); }
            set { this.SetValue(ImagePathProperty, value); }
        }
        public static readonly DependencyProperty IsDialogHeaderProperty =
            DependencyProperty.Register("IsDialogHeader", typeof(bool), typeof(Torritix_WindowHeader),
            new FrameworkPropertyMetadata(false));

        public bool IsDialogHeader
        {
            get { return (bool)this.GetValue(IsDialogHeaderProperty); }
            set { this.SetValue(IsDialogHeaderProperty, value); }
        }


        /// <summary>
        /// Despite its Is prefix this holds a string, defaulting to empty, so any trigger or
        /// binding that uses it must compare string values.
        /// </summary>
        public static readonly DependencyProperty IsAlertHeaderProperty =
            DependencyProperty.Register("IsAlertHeader", typeof(string), typeof(Torritix_WindowHeader),
            new FrameworkPropertyMetadata(""));

        public string IsAlertHeader
        {
            get { return (string)this.GetValue(IsAlertHeaderProperty); }
            set { this.SetValue(IsAlertHeaderProperty, value); }
        }



        /// <summary>
        /// Registered with UIPropertyMetadata rather than FrameworkPropertyMetadata, so it carries
        /// only a default value (false) and no framework layout or render options.
        /// </summary>
        public static readonly DependencyProperty isDebrandedProperty =
            DependencyProperty.Register("isDebranded", typeof(bool), typeof(Torritix_WindowHeader),
            new UIPropertyMetadata(false)
           );

        public bool isDebranded
        {
            get { return (bool)GetValue(isDebrandedProperty); }
            set { SetValue(isDebrandedProperty, value); }
        }

        //Titlebar logo visibility property
        public static readonly DependencyProperty showTitleIconProperty =
            DependencyProperty.Register("showTitleIcon", typeof(bool), typeof(Torritix_WindowHeader),
            new UIPropertyMetadata(true)
           );

        /// <summary>
        /// Defaults to true, so the title icon is shown unless this is turned off.
        /// </summary>
        public bool showTitleIcon
        {
            get { return (bool)GetValue(showTitleIconProperty); }
            set { SetValue(showTitleIconProperty, value); }
        }

        #endregion

        #region Routed Events

        /// <summary>
        /// Bubbling event raised by Close_Executed before the header closes anything. It travels
        /// from the header up through its ancestors, including the window. Any handler that sets
        /// Handled to true keeps the window open.
        /// </summary>
        public static readonly RoutedEvent CloseClickEvent = EventManager.RegisterRoutedEvent(
            "CloseClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Torritix_WindowHeader));

        public event RoutedEventHandler CloseClick
        {
            add { AddHandler(CloseClickEvent, value); }
            remove { RemoveHandler(CloseClickEvent, value); }
        }

        /// <summary>
        /// Lets code attach a CloseClick handler to any element on the bubbling route. If d is not
        /// a UIElement, the call does nothing and reports no error.
        /// </summary>
        public static void AddCloseClickHandler(DependencyObject d, RoutedEventHandler handler)
        {
            var uie = d as UIElement;
            if (uie != null)
            {
                uie.AddHandler(CloseClickEvent, handler);
            }
        }

        /// <summary>
        /// Counterpart of AddCloseClickHandler. It likewise does nothing when d is not a UIElement.
        /// </summary>
        public static void RemoveCloseClickHandler(DependencyObject d, RoutedEventHandler handler)
        {
            var uie = d as UIElement;
            if (uie != null)
            {
                uie.RemoveHandler(CloseClickEvent, handler);
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Help Button Command
        /// ====================
        /// Help Button Command is a public property that defines the Help button's command
        /// </summary>
        #region "help Command"
        public static readonly DependencyProperty HelpButtonCommandProperty =
            DependencyProperty.Register("HelpButtonCommand", typeof(System.Windows.Input.ICommand), typeof(Torritix_WindowHeader),
            new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Stored only so the template's help button can bind to it. The header never executes this
        /// command itself, and it is null until assigned.
        /// </summary>
        public System.Windows.Input.ICommand HelpButtonCommand
        {
            get
            {
                return (ICommand)GetValue(HelpButtonCommandProperty);
            }
            set
            {
                SetValue(HelpButtonCommandProperty, value);
            }
        }


        /// <summary>
        /// Value passed along with HelpButtonCommand. It defaults to null.
        /// </summary>
        public static readonly DependencyProperty HelpButtonCommandParameterProperty =
            DependencyProperty.Register("HelpButtonCommandParameter", typeof(object), typeof(Torritix_WindowHeader),
            new FrameworkPropertyMetadata(null));

        public object HelpButtonCommandParameter
        {
            get
            {
                return (object)GetValue(HelpButtonCommandParameterProperty);
            }
            set
            {
                SetValue(HelpButtonCommandParameterProperty, value);
            }
        }
        #endregion "help Command end"

        /// <summary>
        /// Settings Button Command
        /// ====================
        /// Settings Button Command is a public property that defines the Settings button's command
        /// </summary>
        #region "settings Button Command"
        public static readonly DependencyProperty SettingsButtonCommandProperty =
            DependencyProperty.Register("SettingsButtonCommand", typeof(System.Windows.Input.ICommand), typeof(Torritix_WindowHeader),
            new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Same pattern as HelpButtonCommand: stored for the settings button to bind to and never
        /// invoked here.
        /// </summary>
        public System.Windows.Input.ICommand SettingsButtonCommand
        {
            get
            {
                return (ICommand)GetValue(SettingsButtonCommandProperty);
            }
            set
            {
                SetValue(SettingsButtonCommandProperty, value);
            }
        }


        public static readonly DependencyProperty SettingsButtonCommandParameterProperty =
            DependencyProperty.Register("SettingsButtonCommandParameter", typeof(object), typeof(Torritix_WindowHeader),
            new FrameworkPropertyMetadata(null));

        public object SettingsButtonCommandParameter
        {
            get
            {
                return (object)GetValue(SettingsButtonCommandParameterProperty);
            }
            set
            {
                SetValue(SettingsButtonCommandParameterProperty, value);
            }
        }
        #endregion


        /// <summary>
        /// Handlers are wired in the constructor, before the control is in a tree. MouseMove can
        /// fire before Loaded, which is why Header_MouseMove checks _window for null.
        /// </summary>
        public Torritix_WindowHeader()
        {
            MouseMove += new MouseEventHandler(Header_MouseMove);
            Loaded += new RoutedEventHandler(Torritix_WindowHeader_Loaded);

            // for command bindings:
            CommandBindings.Add(new CommandBinding(WindowCommands.CloseCommand, Close_Executed, Close_CanExecute));
            // All three bindings handle commands from WindowCommands, so the header needs no
            // code-behind in the template's buttons.
            CommandBindings.Add(new CommandBinding(WindowCommands.MinimizeCommand, Min_Executed, Min_CanExecute));
            CommandBindings.Add(new CommandBinding(WindowCommands.MaximizeCommand, Max_Executed, Max_CanExecute));
        }

        #endregion

        /// <summary>
        /// Window.GetWindow returns the window that contains this header, and the as-cast turns any
        /// other window type into null. The host's HWND source is then fetched so that its
        /// composition target can be given an opaque background color (alpha 255). That color fills
        /// any part of the HWND area that WPF content does not paint.
        /// </summary>
        private void Torritix_WindowHeader_Loaded(object sender, RoutedEventArgs e)
        {
            _window = Window.GetWindow(this) as Torritix_Window;

            try {

                // Gets the Win32 handle of the host window. HwndSource.FromHwnd then returns the
                // WPF source that renders into it.
                IntPtr handle = new WindowInteropHelper(_window).Handle;

                HwndSource hwndSource = HwndSource.FromHwnd(handle);
                hwndSource.CompositionTarget.BackgroundColor = System.Windows.Media.Color.FromArgb(255, 112, 112, 112);
            } catch(Exception){
                throw;
            }
        }

        #region Event Handlers

        /// <summary>
        /// Window.DragMove throws unless the primary mouse button is down, so the drag starts only
        /// while the left button is pressed. A maximized window is first restored to Normal so that
        /// it can be moved.
        /// </summary>
        private void Header_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed && _window != null)
            {
                if (_window.WindowState == WindowState.Maximized)
                {
                    // Top is set before the state change so the window comes back at the top of
                    // the screen. For example, a window whose restore position had Top = 300
                    // reappears at Top = 0 under the cursor instead of jumping down.
                    _window.Top = 0;
                    _window.WindowState = WindowState.Normal;
                }

                _window.DragMove();
            }
        }

        #region Close Command

        private void Close_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // If there are hanlders for the close (such as viewmodel dialog results)
            // then let those handle the event. If there are none then let's take
            // responsiblity and close the window

            var eventForReal = new RoutedEventArgs(CloseClickEvent, this);
            // RaiseEvent runs every handler on the route synchronously, so the Handled check below
            // sees what each handler decided.
            RaiseEvent(eventForReal);

            // _window is null before Loaded, or when the hosting window is not a Torritix_Window.
            // In either case the header neither closes anything nor marks the command handled.
            if (!eventForReal.Handled && _window != null)
            {
                // The header takes responsibility for closing only when no CloseClick handler
                // claimed the event. When a handler did claim it, e.Handled stays false and the
                // command keeps routing to outer bindings.
                _window.Close();
                e.Handled = true;
            }
        }

        private void Close_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Ties the close command's availability directly to IsCloseEnabled.
            e.CanExecute = IsCloseEnabled;
        }

        #endregion

        #region Minimize Command

        /// <summary>
        /// Command handlers are marked handled only when there is a window to act on. Otherwise the
        /// command goes on routing to ancestors' bindings.
        /// </summary>
        private void Min_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (_window != null)
            {
                _window.WindowState = WindowState.Minimized;
                e.Handled = true;
            }
        }

        private void Min_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = IsMinimizeEnabled;
        }

        #endregion

        #region Maximize Command

        /// <summary>
        /// Toggles between maximized and normal. A maximized window becomes Normal, while a Normal
        /// or Minimized window becomes Maximized.
        /// </summary>
        private void Max_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (_window != null)
            {
                if (_window.WindowState == WindowState.Maximized)
                {
                    _window.WindowState = WindowState.Normal;
                }
                else
                {
                    _window.WindowState = WindowState.Maximized;
                }

                e.Handled = true;
            }
        }

        private void Max_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Only IsMaximizeEnabled is consulted. HasMaximize does not affect whether the command
            // can run.
            e.CanExecute = IsMaximizeEnabled;
        }

        #endregion

        #endregion
    }
}
