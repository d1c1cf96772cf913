// Scaffold of the app helper (issue 5): members of other parts (business layer, views) that the
// app part calls, so that it compiles before those parts land. The lead deletes this folder.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Security;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using ControlLibrary.Controls.Dialog;
using Torritix.CCTK.BusinessLogic;

namespace CCTK.Views.PopupContent
{
    public class asm : UserControl
    {
        public static string ViewMode { get; set; }
    }

    public class BootOrderView : UserControl
    {
    }

    public class AdvBatteryView : UserControl
    {
    }

    public class PeakshiftView : UserControl
    {
    }

    public class ViewCurrentSettings : UserControl
    {
    }

    public class Warning : UserControl
    {
        public Warning(DialogBox dialogBox, string exportType) { throw new NotImplementedException(); }
        public string DialogResultString { get; set; }
        public string EncType { get; set; }
        public string setuppwd { get; set; }
    }

    public class ScePassword : UserControl
    {
        public ScePassword(DialogBox dialogBox) { throw new NotImplementedException(); }
        public SecureString GetPassword(string type) { throw new NotImplementedException(); }
    }

    public class SetupPassword : UserControl
    {
        public SetupPassword(DialogBox dialogBox, string pwdInfoResource) { throw new NotImplementedException(); }
        public SetupPassword(DialogBox dialogBox, string pwdInfoResource, string pwdValue, string pwdtype) { throw new NotImplementedException(); }
        public SecureString GetPassword() { throw new NotImplementedException(); }
    }
}

namespace CCTK.NewViews
{
    public class SavedPackage : UserControl
    {
        public static readonly DependencyProperty ChoiceProperty = DependencyProperty.Register("Choice", typeof(SelectFileViewModes), typeof(SavedPackage));

        public SelectFileViewModes Choice
        {
            get { return (SelectFileViewModes)GetValue(ChoiceProperty); }
            set { SetValue(ChoiceProperty, value); }
        }
    }
}

namespace CCTK.NewViews.Popup
{
    public class About : Window
    {
    }
}
