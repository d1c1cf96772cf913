namespace ControlLibrary.Controls.Dialog
{
    using System.Windows;
    using Torritix.Clarity.Controls;

    /// <summary>
    /// The modal popup that hosts an editor or an alert. The hosted control puts itself in
    /// MainContent and closes the dialog with a DialogResult. The template (Themes/Generic.xaml)
    /// shows the header with the title, the icon, the content and the "do not show this again"
    /// box.
    /// </summary>
    public class DialogBox : Torritix_Window
    {
        public static readonly DependencyProperty TypeProperty =
            DependencyProperty.Register("Type", typeof(DialogTypes), typeof(DialogBox),
            new FrameworkPropertyMetadata(DialogTypes.Normal, new PropertyChangedCallback(TypeChanged)));

        public static readonly DependencyProperty IconTypeProperty =
            DependencyProperty.Register("IconType", typeof(IconType), typeof(DialogBox),
            new FrameworkPropertyMetadata(IconType.Information));

        /// <summary>
        /// A hex colour such as "#ffffff". The template reads it through a binding, so a change
        /// recolours an open dialog.
        /// </summary>
        public static readonly DependencyProperty BackgroundColorProperty =
            DependencyProperty.Register("BackgroundColor", typeof(string), typeof(DialogBox),
            new FrameworkPropertyMetadata("#ffffff"));

        /// <summary>
        /// A hex colour for the header text, live like BackgroundColor.
        /// </summary>
        public static readonly DependencyProperty ForegroundColorProperty =
            DependencyProperty.Register("ForegroundColor", typeof(string), typeof(DialogBox),
            new FrameworkPropertyMetadata("#000000"));

        public static readonly DependencyProperty EnableDoNotShowThisAgainProperty =
            DependencyProperty.Register("EnableDoNotShowThisAgain", typeof(bool), typeof(DialogBox),
            new FrameworkPropertyMetadata(false));

        public static readonly DependencyProperty DoNotShowThisAgainProperty =
            DependencyProperty.Register("DoNotShowThisAgain", typeof(bool), typeof(DialogBox),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        private static readonly DependencyPropertyKey showHeaderPropertyKey =
            DependencyProperty.RegisterReadOnly("showHeader", typeof(bool), typeof(DialogBox),
            new FrameworkPropertyMetadata(true));

        public static readonly DependencyProperty showHeaderProperty = showHeaderPropertyKey.DependencyProperty;

        static DialogBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DialogBox), new FrameworkPropertyMetadata(typeof(DialogBox)));
        }

        /// <summary>
        /// Callers set CenterOwner but no owner, so the dialog takes the application's active
        /// window (else its main window) as owner, when that window is shown.
        /// </summary>
        public DialogBox()
        {
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            ShowInTaskbar = false;

            if (Application.Current != null)
            {
                Window owner = null;
                foreach (Window window in Application.Current.Windows)
                {
                    if (window != this && window.IsActive)
                    {
                        owner = window;
                    }
                }

                if (owner == null)
                {
                    owner = Application.Current.MainWindow;
                }

                if (owner != null && owner != this && owner.IsVisible)
                {
                    Owner = owner;
                }
            }
        }

        public DialogTypes Type
        {
            get { return (DialogTypes)GetValue(TypeProperty); }
            set { SetValue(TypeProperty, value); }
        }

        public IconType IconType
        {
            get { return (IconType)GetValue(IconTypeProperty); }
            set { SetValue(IconTypeProperty, value); }
        }

        /// <summary>
        /// The hosted control, shown as the window's content.
        /// </summary>
        public object MainContent
        {
            get { return Content; }
            set { Content = value; }
        }

        public string BackgroundColor
        {
            get { return (string)GetValue(BackgroundColorProperty); }
            set { SetValue(BackgroundColorProperty, value); }
        }

        public string ForegroundColor
        {
            get { return (string)GetValue(ForegroundColorProperty); }
            set { SetValue(ForegroundColorProperty, value); }
        }

        /// <summary>
        /// Shows the "do not show this again" box under the content.
        /// </summary>
        public bool EnableDoNotShowThisAgain
        {
            get { return (bool)GetValue(EnableDoNotShowThisAgainProperty); }
            set { SetValue(EnableDoNotShowThisAgainProperty, value); }
        }

        /// <summary>
        /// True when the user ticked the "do not show this again" box; read it after ShowDialog.
        /// </summary>
        public bool DoNotShowThisAgain
        {
            get { return (bool)GetValue(DoNotShowThisAgainProperty); }
            set { SetValue(DoNotShowThisAgainProperty, value); }
        }

        /// <summary>
        /// False for the types without a header (NoHeader, NoHeaderOrFooter,
        /// NoHeaderOrFooterOrIcon).
        /// </summary>
        public bool showHeader
        {
            get { return (bool)GetValue(showHeaderProperty); }
        }

        private static void TypeChanged(DependencyObject instance, DependencyPropertyChangedEventArgs args)
        {
            DialogBox dialog = (DialogBox)instance;
            DialogTypes type = (DialogTypes)args.NewValue;
            dialog.SetValue(showHeaderPropertyKey,
                type != DialogTypes.NoHeader && type != DialogTypes.NoHeaderOrFooter && type != DialogTypes.NoHeaderOrFooterOrIcon);
        }
    }
}
