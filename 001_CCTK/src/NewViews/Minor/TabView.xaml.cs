/*
 * Code-behind for a user control that hosts a tab control and opens an in-app feedback survey.
 * OnSelectionChanged tracks the previous and current tab indices. When the feedback tab at index 6
 * is picked, it copies the previous tab's content into it and switches back to that tab. The
 * button click handler collects the language id, system model, service tag, BIOS revision,
 * application version and OS details into instance fields, appends them to a fixed survey URL and
 * passes the result to Process.Start. Get_OS_details returns the literal "NULL" on failure, and
 * the click handler checks for it to leave out the OS version parameter.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using Torritix.CCTK.BusinessLogic;
using Torritix.CCTK;
using System.Data;
using System.Reflection;
using System.Threading;
using System.Globalization;
using System.Diagnostics;
using CCTK;
using CCTK.UtilityClasses;
using Microsoft.Win32;
using System.Management;


namespace CCTK.NewViews.Minor
{
     /// <summary>
    /// Interaction logic for TabView.xaml
    /// </summary>
    public partial class TabView : UserControl
    {
        /// <summary>
        /// Only Major, Minor and Revision of this assembly version go into the survey query; Build
        /// is skipped.
        /// </summary>
        private Version CompleteVersion = Assembly.GetExecutingAssembly().GetName().Version;
        /// <summary>
        /// Localized application title, read once when the control is created; it fills both the
        /// appName and hv1 parameters.
        /// </summary>
        private string app_name = App.rm.GetString("L_MainWindowTitle");
        /// <summary>
        /// These string fields hold the values for one survey URL; each click overwrites them, and
        /// empty source values become the literal "NULL".
        /// </summary>
        private string sys_model = string.Empty;
        private string svctag = string.Empty;
        private string Bios_rev = string.Empty;
        private string os_lang = string.Empty;
        private string os_detail = string.Empty;
        private string OS_AddressBits = string.Empty;
        private string subKey = string.Empty;
        private string os_name = string.Empty;
        private string os_ver = string.Empty;
        /// <summary>
        /// Set from Environment.Is64BitOperatingSystem on each Get_OS_details call; it picks both
        /// the bit label and the registry path.
        /// </summary>
        private bool OS_32or64 = true;
        private string navigateUrl = string.Empty;
        /// <summary>
        /// The base address already carries a query string, so every later parameter is appended
        /// with "&amp;".
        /// </summary>
        private const string url = @"https://ips-invite.iperceptions.com/webValidator.aspx?sdfc=SURVEY_ID_PLACEHOLDER&source=SOURCE_ID_PLACEHOLDER";

        /// <summary>
        /// Language id sent as lID; taken from the culture-name dictionary, or 1 when the current
        /// culture is not in it.
        /// </summary>
        private int lid;
        /// <summary>
        /// Registry handles kept as fields and reassigned on each Get_OS_details call.
        /// </summary>
        private RegistryKey key;
        private RegistryKey skey;

        /// <summary>
        /// Both start at -1, so the first selection always counts as a change; prevTabIndex decides
        /// which tab the feedback tab sends the user back to.
        /// </summary>
        public int prevTabIndex = -1;
        public int currentTabIndex = -1;
        /// <summary>
        /// Static, so shared by all TabView instances; this class sets it to true on any index
        /// change and never clears it.
        /// </summary>
        public static bool tabChange = false;


        public TabView()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Gets OS details for In-app Survey.
        /// </summary>
        /// <returns></returns>
        public string Get_OS_details()
        {
            try
            {
                // "Win32_OperatingSystem=@" names the WMI singleton instance; its properties are
                // fetched on first indexing, so WMI errors surface at the Caption or Version
                // reads.
                ManagementObject os = new ManagementObject(@"Win32_OperatingSystem=@");

                OS_32or64 = Environment.Is64BitOperatingSystem;

                // Example: ProductName P and Version V on a 64-bit system give "Microsoft P 64-bit
                // V"; the bit label carries its own surrounding spaces.
                if (!OS_32or64)
                {
                    OS_AddressBits = " 32-bit ";
                    subKey = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion";
                }
                else
                {
                    OS_AddressBits = " 64-bit ";
                    subKey = @"SOFTWARE\Wow6432Node\Microsoft\Windows NT\CurrentVersion";
                }

                try
                {
                    // If the subkey is missing, OpenSubKey returns null and the GetValue call
                    // throws, which falls back to the WMI Caption; a failing Caption read reaches
                    // the outer catch.
                    key = Microsoft.Win32.Registry.LocalMachine;
                    skey = key.OpenSubKey(subKey);

                    os_name = "Microsoft " + skey.GetValue("ProductName").ToString();

                }
                catch (Exception ex)
                {
                    os_name = os["Caption"].ToString();
                }

                // Version is read on every path; if it throws, the method returns "NULL" even when
                // a name was found.
                os_ver = os_ver = os["Version"].ToString();
            }
            catch (Exception ex)
            {
                // The string "NULL" is a sentinel that the click handler compares against; it is
                // not a null reference.
                return "NULL";
            }

            // This local shadows the os_detail field; the caller stores the returned value in the
            // field.
            string os_detail = os_name + OS_AddressBits + os_ver;
            return os_detail;
        }
        /// <summary>
        /// Handles selection transition between tabs programmatically
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Index 6 is treated as the feedback tab below; any other index just becomes the new
            // previous index.
            currentTabIndex = _tabctrl.SelectedIndex;
            if (currentTabIndex != prevTabIndex)
            {
                 tabChange = true;
            }
            //Condition to detect Feedback tab selection
            if (currentTabIndex == 6)
            { 
                // Setting SelectedIndex inside the switch raises SelectionChanged again before
                // prevTabIndex is updated below; the nested call sees the new index and records it
                // as prevTabIndex, then the outer call overwrites it with 6.
                switch(prevTabIndex)
                {
                    // Only previous indices 0 to 4 redirect; with prevTabIndex -1 or 5 the
                    // feedback tab stays selected.
                    case 0:
                        // The feedback tab receives the same Content object the previous tab
                        // shows, and the selection then moves back to that tab.
                        feedbacktab.Content = MultiplatTab.Content;
                        _tabctrl.SelectedIndex = 0;
                        break;
                    case 1:
                        feedbacktab.Content = LocalplatTab.Content;
                        _tabctrl.SelectedIndex = 1;
                        break;
                    case 2:
                        feedbacktab.Content = RecommendedTab.Content;
                        _tabctrl.SelectedIndex = 2;
                        break;
                    case 3:
                        feedbacktab.Content = SavedTab.Content;
                        _tabctrl.SelectedIndex = 3;
                        break;
                    case 4:
                        feedbacktab.Content = HistoryTab.Content;
                        _tabctrl.SelectedIndex = 4;
                        break;
                }
            }

            prevTabIndex = currentTabIndex;
        }
        /// <summary>
        /// handlesattributes and in-app feedback popup.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Torritix_Button_Click(object sender, RoutedEventArgs e)
        {
            // A culture name missing from the dictionary leaves lid at 1; for example, if "en-US"
            // is not a key, lID=1 is sent.
            LID_Value_InAppFeedBack langIdObj = new LID_Value_InAppFeedBack();

            if (langIdObj.dictionary.ContainsKey(CultureInfo.CurrentUICulture.Name))
            {
                langIdObj.dictionary.TryGetValue(CultureInfo.CurrentUICulture.Name, out lid);
            }
            else
                lid = 1;

            // On a debranded system the model is never looked up and is sent as "NULL".
            if (CCCTKOperations.isTorritixDebrandedSystem)
            {
                sys_model = "NULL";
            }
            else
            {
                sys_model = CCCTKOperations.CurrentSystemName;
                // An empty model name is sent as the literal "NULL".
                if (sys_model == "" || sys_model == String.Empty)
                    sys_model = "NULL";
            }

            svctag = CCCTKOperations.CurrentSystemServiceTag;
            if (svctag == "" || svctag == String.Empty)
                svctag = "NULL";

            Bios_rev = CCCTKOperations.CurrentBiosVer;
            if (Bios_rev == "" || Bios_rev == String.Empty)
                Bios_rev = "NULL";

            string app_ver = CompleteVersion.Major.ToString() + "." + CompleteVersion.Minor.ToString() + "." + CompleteVersion.Revision.ToString();

            // A "NULL" result here removes the OS version parameter further down.
            os_detail = Get_OS_details();
            try
            {
                // This is the same culture the language id lookup used, e.g. "en-US".
                os_lang = Thread.CurrentThread.CurrentUICulture.Name.ToString();
            }
            catch (Exception ex)
            {
                os_lang = "NULL";
            }

            // Each hvN parameter carries "label~value", and the values are appended as they are.
            navigateUrl = url +
                "&lID=" + lid.ToString() +
                "&referrer=Application" +
                "&appName=" + app_name +
                "&hv1=App_Name~" + app_name +
                "&hv2=App_Version~" + app_ver +
                "&hv3=System_Model~" + sys_model +
                "&hv4=Service_Tag~" + svctag +
                "&hv5=BIOS_Revision~" + Bios_rev;

            // hv6 is left out when the OS lookup failed, while hv7 (language) is sent in both
            // branches.
            if (os_detail != "NULL")
            {
                navigateUrl = navigateUrl +
                    "&hv6=OS_Version~" + os_detail +
                    "&hv7=OS_Language~" + os_lang;
            }
            else
            {
                navigateUrl = navigateUrl +
                    "&hv7=OS_Language~" + os_lang;
            }



            // The whole URL is handed to Process.Start with a maximized window style requested.
            ProcessStartInfo proc_url = new ProcessStartInfo(navigateUrl);
            proc_url.WindowStyle = ProcessWindowStyle.Maximized;
            try
            {
                Process.Start(proc_url);

            }
            catch (Exception ex)
            {
                // Any failure to start shows the same localized message from resources.
                MessageBox.Show(App.rm.GetString("L_ErrorMsg_NotAdministrator"));
            }
            // Marks the routed click as handled so it does not bubble to parent elements.
            e.Handled = true;
        }
    }
}
