/*
 * Runs the tool executable as a hidden child process, reads its exit code and output, and turns
 * the BIOS Connect profile XML it prints into cached profile objects plus comma-joined strings.
 * Each Load...ProfileXml method calls ExecuteBIOSConnectGetProfile with CctkExePath, clears its
 * profile cache, and on status 0 passes the captured text to the matching Read...Profile parser,
 * which refills that cache under the single key "0". ExecuteCommand is a separate runner that
 * returns the text after '=' on the first output line. LoadBatterySettingstoDefaults and
 * LoadPeakShiftSettingstoDefaults rebuild two schedule caches with one entry per Week name. In the
 * process and XML methods, failures become STATUS.FAIL, an empty string, or an application exit
 * when the last error matches DONT_ALLOW_CHILD_PROCESS.
 */
using System;
using System.Linq;
using System.IO;
using System.Diagnostics;
using System.Text;
using System.Resources;
using System.Xml.Linq;
using Microsoft.Win32;
using CCTK;
using CCTK.DataClasses;
using Torritix.CCTK.Util;


namespace Torritix.CCTK.BusinessLogic
{
    public partial class CCCTKOperations
    {
        #region Public Methods
        

        /// <summary>
        /// To read existing BIOSConnect Profile
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="arguments"></param>
        /// <param name="strOutput"></param>
        /// <param name="isfilecommand"></param>
        /// <returns></returns>
        public static STATUS ExecuteBIOSConnectGetProfile(string filename, string arguments, ref string strOutput, bool isfilecommand)
        {
            // Runs filename with arguments, collects standard output asynchronously into outBuf,
            // and waits up to 15 seconds. Exit code 0 returns the captured text, and a set of
            // known codes map to messages with STATUS.FAIL. On the exception path strOutput keeps
            // the value the caller passed in.
            string output = string.Empty;
            STATUS execstatus = STATUS.SUCCESS;
            try
            {
                using (Process process = new Process())
                {
                    process.EnableRaisingEvents = false;
                    process.StartInfo.RedirectStandardInput = true;
                    process.StartInfo.RedirectStandardOutput = true;
                    process.StartInfo.RedirectStandardError = true;
                    // Redirecting the standard streams requires UseShellExecute to be false.
                    process.StartInfo.UseShellExecute = false;
                    process.StartInfo.CreateNoWindow = true;
                    process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    process.StartInfo.FileName = filename;
                    process.StartInfo.Arguments = arguments;
                    process.StartInfo.Verb = "runas";
                    // Overwriting the parameter here means the exit-code handling below runs
                    // whatever the caller passed.
                    isfilecommand = false;
                    StringBuilder outBuf = new StringBuilder();
                    // The handler runs on a thread-pool thread as lines arrive, so appends are
                    // locked. A null Data marks the end of the stream and is skipped.
                    process.OutputDataReceived += (s, e) => { if (e.Data != null) { lock (outBuf) { outBuf.AppendLine(e.Data); } } };
                    process.Start();
                    // Reading asynchronously keeps draining the pipe while this thread waits, so a
                    // child that prints a lot does not stall on a full buffer.
                    process.BeginOutputReadLine();
                    // Bounded wait of 15000 ms. Its return value is ignored, and HasExited decides
                    // the branch.
                    process.WaitForExit(15000);
                    if (process.HasExited)
                    {
                        // The parameterless overload also waits for the asynchronous output events
                        // to finish, so outBuf holds every line before it is read.
                        process.WaitForExit();
                        if (isfilecommand == false)
                        {
                            if (process.ExitCode == 0)
                            {
                                TextReader sOut;
                                lock (outBuf) { sOut = new StringReader(outBuf.ToString()); }
                                string fOut = "";
                                // Blank lines are dropped and every kept line gets CRLF. For
                                // example, output lines 'A', '', 'B' build 'A\r\nB\r\n', and the
                                // trim below turns that into 'A\r\nB'.
                                while (sOut.Peek() >= 0)
                                {
                                    output = sOut.ReadLine();
                                    if (output != "")
                                    {
                                        output = output + "\r\n";
                                        fOut += output;
                                    }
                                }

                                // Removes the CRLF added after the last kept line. If no non-empty
                                // line was captured, fOut is empty, length - 2 is -2 and Substring
                                // throws, which the catch turns into STATUS.FAIL.
                                int length = fOut.Length;
                                fOut = fOut.Substring(0, length - 2);
                                int sizeval = fOut.Length;
                                strOutput = fOut;
                                // IsPasswordError is shared static state. It is set on every
                                // branch except the exception path, where it keeps its previous
                                // value.
                                IsPasswordError = false;
                            }
                            else if (process.ExitCode == 58)
                            {
                                // Exit codes 58, 65, 66 and 67 each fail with IsPasswordError true
                                // and a localized message fetched from App.rm by resource key.
                                execstatus = STATUS.FAIL;
                                IsPasswordError = true;
                                strOutput = App.rm.GetString("L_SetupPasswordIncorrect");
                            }
                            else if (process.ExitCode == 65)
                            {
                                execstatus = STATUS.FAIL;
                                IsPasswordError = true;
                                strOutput = App.rm.GetString("L_SetupPasswordProvide");
                            }
                            else if (process.ExitCode == 66)
                            {
                                execstatus = STATUS.FAIL;
                                IsPasswordError = true;
                                strOutput = App.rm.GetString("L_SystemPasswordProvide");
                            }
                            else if (process.ExitCode == 67)
                            {
                                execstatus = STATUS.FAIL;
                                IsPasswordError = true;
                                strOutput = App.rm.GetString("L_SystemPasswordIncorrect");
                            }
                            else if (process.ExitCode == 42)
                            {
                                // Exit code 42 gets its own fixed English text, with
                                // IsPasswordError false.
                                strOutput = "BIOS Connect Profile is not supported on the system.";
                                execstatus = STATUS.FAIL;
                                IsPasswordError = false;
                            }
                            else
                            {
                                // Any other nonzero exit code lands here with a generic fixed
                                // message.
                                strOutput = "Error reading BIOS Connect Profile.";
                                execstatus = STATUS.FAIL;
                                IsPasswordError = false;
                            }
                        }
                    }
                    else
                    { 
                        // If the process is still running after 15 seconds, the lines that have
                        // arrived so far are formatted the same way and returned while execstatus
                        // stays SUCCESS. The process is not stopped here, and closing the Process
                        // object does not end it.
                        TextReader sOut;
                        // The handler may still be appending, so the snapshot is taken under the
                        // same lock.
                        lock (outBuf) { sOut = new StringReader(outBuf.ToString()); }
                        string fOut = "";
                        while (sOut.Peek() >= 0)
                        {
                            output = sOut.ReadLine();
                            if (output != "")
                            {
                                output = output + "\r\n";
                                fOut += output;
                            }
                        }

                        // Same trailing-CRLF trim as above. An empty snapshot makes Substring
                        // throw, and the method then returns STATUS.FAIL.
                        int length = fOut.Length;
                        fOut = fOut.Substring(0, length - 2);
                        int sizeval = fOut.Length;
                        strOutput = fOut;
                        IsPasswordError = false;
                    }
                    process.Close();
                }
                
            }
            catch(Exception)
            {
                // Any exception, including one from Start or from the Substring trims, lands here.
                // When GetLastError returns DONT_ALLOW_CHILD_PROCESS, the whole application exits
                // with that value as its exit code instead of returning.
                if (GetLastError() == DONT_ALLOW_CHILD_PROCESS)
                {
                    Environment.Exit(DONT_ALLOW_CHILD_PROCESS);
                }
                return STATUS.FAIL;

            }
            return execstatus;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Runs filename and, once it exits, maps selected exit codes to the WMI_ACPI_ERR or
        /// DLL_ERR messages. Otherwise it reads one output line and returns the text after the
        /// first '='. A process still running after polling gets a grace period and is then killed,
        /// with strOutput unchanged and STATUS.SUCCESS returned.
        /// </summary>
        private static STATUS ExecuteCommand(string filename, string arguments, ref string strOutput, bool isfilecommand)
        {
            STATUS execstatus = STATUS.SUCCESS;
            try
            {
                using (Process process = new Process())
                {
                    // Counts one-second waits. The loop condition elapsedTime <= 120 allows 121
                    // waits, roughly two minutes, before the grace-period branch is taken.
                    int elapsedTime = 0;
                    process.EnableRaisingEvents = false;
                    process.StartInfo.RedirectStandardInput = true;
                    process.StartInfo.RedirectStandardOutput = true;
                    process.StartInfo.RedirectStandardError = true;
                    process.StartInfo.UseShellExecute = false;
                    process.StartInfo.CreateNoWindow = true;
                    process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;

                    process.StartInfo.FileName = filename;
                    process.StartInfo.Arguments = arguments;
                    process.StartInfo.Verb = "runas";
                    process.Start();


                    while (!process.HasExited && elapsedTime <= 120)
                    {
                        process.WaitForExit(1000);
                        elapsedTime++;
                    }

                    if (process.HasExited)
                    {
                        // When isfilecommand is true, neither the exit code nor the output is
                        // examined, and the method returns SUCCESS with strOutput unchanged.
                        if (isfilecommand == false)
                        {
                            // These three exit-code constants share one message.
                            if (process.ExitCode == WMI_ACPI_NOT_SUPPORTED ||
                                process.ExitCode == WMI_ACPI_DATA_ERR ||
                                process.ExitCode == NO_BIOS_TABLES)
                            {
                                strOutput = WMI_ACPI_ERR;
                                execstatus = STATUS.FAIL;
                            }
                            else if (process.ExitCode == NO_DLL_AVAILABLE)
                            {
                                strOutput = DLL_ERR;
                                execstatus = STATUS.FAIL;
                            }
                            else
                            {
                                // Exit codes not matched above, including nonzero ones, reach this
                                // branch and still return SUCCESS. Only the first line is read:
                                // 'Name=Value' sets strOutput to 'Value', 'a=b=c' gives 'b', and a
                                // line without '=' leaves strOutput as passed in.
                                string output = process.StandardOutput.ReadLine();

                                if (!string.IsNullOrEmpty(output))
                                {
                                    string[] values = output.Split(new char[] { '=' });
                                    if (values.Count() > 1)
                                    {
                                        strOutput = values[1];
                                    }
                                }
                            }
                        }
                    }
                    else
                    {

                        // After the polling window, a process that still reports Responding gets
                        // up to SLEEPINTERVAL more one-second waits. One that does not respond
                        // goes straight to Kill.
                        if (process.Responding)
                        {
                            int intCtr = 0;
                            while (!process.WaitForExit(1000))
                            {
                                intCtr += 1;

                                // Breaks after the SLEEPINTERVAL-th timed-out wait. An exit during
                                // the grace period ends the loop through WaitForExit returning
                                // true.
                                if (intCtr == SLEEPINTERVAL)
                                {
                                    break;
                                }
                            }
                        }

                        if (!process.HasExited)
                        {
                            // Kill is reached only if the grace period ran out without an exit.
                            process.Kill();
                        }
                    }
                    process.Close();
                }
                }
            catch (Exception ex)
            {
                // Unlike ExecuteBIOSConnectGetProfile, this catch also shows the exception to the
                // user through App.Instance.ShowWindowAlert before returning STATUS.FAIL.
                if (GetLastError() == DONT_ALLOW_CHILD_PROCESS)
                {
                    Environment.Exit(DONT_ALLOW_CHILD_PROCESS);
                }
                App.Instance.ShowWindowAlert(ex);
                return STATUS.FAIL;
            }
            return execstatus;
        }

        /// <summary>
        /// To Load the default Advanced BAttery charge configuration values if no battery settings are found in the system.
        /// </summary>
        /// <param name="Bod"></param>
        /// <param name="wp"></param>
        private static void LoadBatterySettingstoDefaults(string Bod = "08:00", string wp = "10:00")
        {
            // Clears the cache so Add below does not meet keys from an earlier load. Each call
            // leaves one entry per Week name, all with the same begin-of-day and work-period
            // strings.
            CacheOfHostAdvBattCfg.Clear();

            foreach (string dayName in Enum.GetNames(typeof(Week)))
            {
                AdvBatChrgCfg advBatConfig = new AdvBatChrgCfg();
                // Keeps the first character and lowercases the rest, so a name such as MONDAY
                // becomes Monday. This string serves as both DayName and the cache key.
                string cultureWeek = dayName[0].ToString() +
                                         dayName.ToLower().Substring(1);
                advBatConfig.DayName = cultureWeek;
                // With no arguments the defaults are 08:00 and 10:00 for every day.
                advBatConfig.BeginingOfDay = Bod;
                advBatConfig.WorkPeriod = wp;
                CacheOfHostAdvBattCfg.Add(cultureWeek, advBatConfig);

            }
        }

        /// <summary>
        /// To Load the Peak Shift configuration values to default one, when there are no settings done.
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="chargestart"></param>
        private static void LoadPeakShiftSettingstoDefaults(string start = "09:30", string end = "09:30", string chargestart = "09:30")
        {
            // Same rebuild pattern as the battery defaults. With no arguments, start, end and
            // charge start all become 09:30 for every day.
            CacheOfHostPeakShiftCfg.Clear();

            foreach (string dayName in Enum.GetNames(typeof(Week)))
            {
                PeakShiftConfig PeakConfig = new PeakShiftConfig();
                // Same capitalization as the battery cache, so both caches use identical day keys.
                string cultureWeek = dayName[0].ToString() +
                                         dayName.ToLower().Substring(1);
                PeakConfig.DayName = cultureWeek;
                PeakConfig.Start = start;
                PeakConfig.End = end;
                PeakConfig.ChargeStart = chargestart;
                CacheOfHostPeakShiftCfg.Add(cultureWeek, PeakConfig);

            }
        }

        /// <summary>
        /// To Load the connection profile XML.
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        private static string LoadConnectionProfileXml(string args)
        {
            // Runs the tool for the connection profile, then parses its output. On status 0 the
            // text goes to ReadConnectionProfile, which returns eight comma-joined fields or an
            // empty string. On any other status the cache stays cleared and an empty string is
            // returned.
            string profServer = string.Empty;
            try
            {
                string output = string.Empty;
                STATUS status = ExecuteBIOSConnectGetProfile(CctkExePath, args, ref output, false);
                // Clearing after the run means a failed run leaves no earlier profile in the
                // cache. ReadConnectionProfile clears it again before adding.
                CacheBIOSConnectConnectionProfile.Clear();
                if (status == 0)
                {
                    profServer = ReadConnectionProfile(output);
                }
                else
                {
                    profServer = "";
                }

            }
            catch (Exception)
            {
            }
            // Exceptions are swallowed. profServer is still empty then, so callers see the same
            // empty string as for a failed run.
            return profServer;
        }

        /// <summary>
        /// To load CloudAPP Profile XML
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        private static string LoadCloudAppProfileXml(string args)
        {
            // Same run, clear and parse sequence as LoadConnectionProfileXml, using
            // ReadCloudAppProfile and its cache. An empty return means the run failed, the output
            // did not parse, or an exception occurred.
            string profServer = string.Empty;
            try
            {
                string output = string.Empty;
                STATUS status = ExecuteBIOSConnectGetProfile(CctkExePath, args, ref output, false);
                CacheBIOSConnectCloudAppProfile.Clear();
                if (status == 0)
                {
                    profServer = ReadCloudAppProfile(output);
                }
                else
                {
                    profServer = "";
                }

            }
            catch (Exception)
            {
            }
            return profServer;
        }

        /// <summary>
        /// To load FOTA profile XML
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        private static string LoadFOTAProfileXml(string args)
        {
            // Same sequence for the FOTA profile. Partial output from a timed-out run still
            // arrives with status 0 and simply fails to parse, giving an empty string.
            string profServer = string.Empty;
            try
            {
                string output = string.Empty;
                STATUS status = ExecuteBIOSConnectGetProfile(CctkExePath, args, ref output, false);
                CacheBIOSConnectFOTAProfile.Clear();
                if (status == 0)

                {
                    profServer = ReadFotaProfile(output);
                }
                else
                {
                    profServer = "";

                }

            }
            catch (Exception)
            {
            }
            return profServer;
        }

        /// <summary>
        /// To load HTTPBoot profile XML
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        private static string LoadHttpBootProfileXml(string args)
        {

            // Same sequence for the HTTP boot profile, returning ReadHttpBootProfile's six fields
            // or an empty string.
            string profServer = string.Empty;
            try
            {
                string output = string.Empty;
                STATUS status = ExecuteBIOSConnectGetProfile(CctkExePath, args, ref output, false);
                CacheBIOSConnectHttpBootProfile.Clear();
                if (status == 0)
                {
                    profServer = ReadHttpBootProfile(output);
                }
                else
                {
                    profServer = "";
                }

            }
            catch (Exception)
            {
            }
            return profServer;
        }

        /// <summary>
        /// To load CSOS profile XML
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>

        private static string LoadCsosProfileXml(string args)
        {

            // Same sequence for the CSOS profile, returning ReadCsosProfile's twenty-one fields or
            // an empty string.
            string profServer = string.Empty;
            try
            {
                string output = string.Empty;
                STATUS status = ExecuteBIOSConnectGetProfile(CctkExePath, args, ref output, false);
                CacheBIOSConnectCsosProfile.Clear();
                if (status == 0)
                {
                    profServer = ReadCsosProfile(output);
                }
                else
                {
                    profServer = "";
                }

            }
            catch (Exception)
            {
            }
            return profServer;

        }

        // to read the connection profile

        /// <summary>
        /// Reading the Connection profile XML and populate the cache dictionary.
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        private static string ReadConnectionProfile(string text)
        {
            // Element and attribute names are matched case-sensitively. A missing one yields null,
            // the dereference throws, and the catch returns an empty string. Because Add comes
            // after all reads, a failed parse leaves the cache empty.
            string result = string.Empty;
            try
            {
                CacheBIOSConnectConnectionProfile.Clear();
                ConnectProfile profile = new ConnectProfile();

                // key is set before parsing, so it is true even when parsing then fails.
                key = true;
                // Each parser stores a single profile, so the cache key is always the string "0".
                int Iter = 0;
                string val = Iter.ToString();

                // XElement.Parse throws on empty or malformed text, such as partial output from a
                // timed-out run.
                XElement ConnectionProfile = XElement.Parse(text);
                // PreferredInterface is an attribute of the root element, while Auto is a child
                // element.
                profile.preferredInterface = ConnectionProfile.Attribute("PreferredInterface").Value.ToString();
                profile.AutoInterface = ConnectionProfile.Element("Auto").Value.ToString();// Connection Profile- Auto Interface value

                XElement WiFi = ConnectionProfile.Element("Wi-Fi");
                // Hidden is read from the ssid element, while the name comes from the sibling
                // SsidName element under Wi-Fi.
                XElement ssid = WiFi.Element("ssid");
                profile.ssidHidden = ssid.Attribute("Hidden").Value.ToString();
                profile.ssidNameVal = WiFi.Element("SsidName").Value.ToString();
                XElement AuthorizationInfo = WiFi.Element("AuthorizationInfo");
                profile.PreSharedKeyVal = AuthorizationInfo.Element("PreSharedKey").Value.ToString();
                // IntegrityInfo sits directly under the root, not under Wi-Fi.
                XElement IntegrityInfo = ConnectionProfile.Element("IntegrityInfo");
                profile.AlgorithmVal = IntegrityInfo.Element("Algorithm").Value.ToString();
                profile.DigestVal = IntegrityInfo.Element("Digest").Value.ToString();
                profile.SignValueVal = IntegrityInfo.Element("SignValue").Value.ToString();

                CacheBIOSConnectConnectionProfile.Add(val, profile);

                // The field order here is the contract for callers that split on ','. Each value
                // is escaped, so a comma inside it stays in its field.
                result += EscapeProfileField(profile.preferredInterface) + "," +
                          EscapeProfileField(profile.ssidNameVal) + "," +
                          EscapeProfileField(profile.PreSharedKeyVal) + "," +
                          EscapeProfileField(profile.AlgorithmVal) + "," +
                          EscapeProfileField(profile.DigestVal) + "," +
                          EscapeProfileField(profile.SignValueVal) + "," +
                          EscapeProfileField(profile.AutoInterface) + "," +
                          EscapeProfileField(profile.ssidHidden);
            }
            catch (Exception)
            {
                result = "";
            }

            return result;
        }

        /// <summary>
        /// Reading CloudApp profile XML and storing in the cache dictionary.
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        private static string ReadCloudAppProfile(string text)
        {
            // Parses the cloud-app profile into a CloudAppBIOSProfile under key "0". It follows
            // the same rule as ReadConnectionProfile: any missing node throws, the result is
            // empty, and the cache is left empty.
            string result = string.Empty;
            try
            {
                CacheBIOSConnectCloudAppProfile.Clear();
                CloudAppBIOSProfile profile = new CloudAppBIOSProfile();

                key = true;
                int Iter = 0;
                string val = Iter.ToString();

                XElement CloudAppProfile = XElement.Parse(text);
                XElement UrlInfo = CloudAppProfile.Element("UrlInfo");
                profile.urlType = UrlInfo.Attribute("Type").Value.ToString();
                profile.urlVal = UrlInfo.Element("Url").Value.ToString();
                // Two CertInfo/cert pairs exist, one under UrlInfo and one under
                // UrlResponseInfo/Signed. The path decides whether a value fills urlCert or
                // responseUrlCert.
                XElement UrlCertInfo = UrlInfo.Element("CertInfo");
                profile.urlCert = UrlCertInfo.Element("cert").Value.ToString();
                XElement UrlResponseInfo = CloudAppProfile.Element("UrlResponseInfo");
                profile.urlFormat = UrlResponseInfo.Attribute("Type").Value.ToString();
                XElement Sign = UrlResponseInfo.Element("Signed");
                profile.signed = Sign.Attribute("Value").Value.ToString();
                XElement Sign_CertInfo = Sign.Element("CertInfo");
                profile.responseUrlCert = Sign_CertInfo.Element("cert").Value.ToString();
                XElement IntegrityInfo = CloudAppProfile.Element("IntegrityInfo");
                profile.AlgorithmVal = IntegrityInfo.Element("Algorithm").Value.ToString();
                profile.DigestVal = IntegrityInfo.Element("Digest").Value.ToString();
                profile.SignValueVal = IntegrityInfo.Element("SignValue").Value.ToString();
                // responseUrl is not read from the XML but copied from Url, so the returned string
                // repeats that value in fields 2 and 5 of ten.
                profile.responseUrl = profile.urlVal;

                CacheBIOSConnectCloudAppProfile.Add(val, profile);

                // Ten fields in fixed order: type, URL, URL certificate, response format, response
                // URL, Signed value, response certificate, then the three integrity values.
                result += EscapeProfileField(profile.urlType) + "," +
                       EscapeProfileField(profile.urlVal) + "," +
                       EscapeProfileField(profile.urlCert) + "," +
                       EscapeProfileField(profile.urlFormat) + "," +
                      EscapeProfileField(profile.responseUrl) + "," +
                       EscapeProfileField(profile.signed) + "," +
                       EscapeProfileField(profile.responseUrlCert) + "," +
                       EscapeProfileField(profile.AlgorithmVal) + "," +
                       EscapeProfileField(profile.DigestVal) + "," +
                       EscapeProfileField(profile.SignValueVal);
            }
            catch (Exception)
            {
                result = "";
            }

            return result;
        }

        /// <summary>
        /// Reading Fota profile XML and storing in the cache dictionary.
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        private static string ReadFotaProfile(string text)
        {
            // Reads the same element paths as ReadCloudAppProfile and returns the same ten-field
            // layout, but fills a FOTABIOSProfile and CacheBIOSConnectFOTAProfile.
            string result = string.Empty;
            try
            {
                CacheBIOSConnectFOTAProfile.Clear();
                FOTABIOSProfile profile = new FOTABIOSProfile();

                key = true;
                int Iter = 0;
                string val = Iter.ToString();

                XElement CloudAppProfile = XElement.Parse(text);
                XElement UrlInfo = CloudAppProfile.Element("UrlInfo");
                profile.urlType = UrlInfo.Attribute("Type").Value.ToString();
                profile.urlVal = UrlInfo.Element("Url").Value.ToString();
                XElement UrlCertInfo = UrlInfo.Element("CertInfo");
                profile.urlCert = UrlCertInfo.Element("cert").Value.ToString();
                XElement UrlResponseInfo = CloudAppProfile.Element("UrlResponseInfo");
                profile.urlFormat = UrlResponseInfo.Attribute("Type").Value.ToString();
                XElement Sign = UrlResponseInfo.Element("Signed");
                profile.signed = Sign.Attribute("Value").Value.ToString();
                XElement Sign_CertInfo = Sign.Element("CertInfo");
                profile.responseUrlCert = Sign_CertInfo.Element("cert").Value.ToString();
                XElement IntegrityInfo = CloudAppProfile.Element("IntegrityInfo");
                profile.AlgorithmVal = IntegrityInfo.Element("Algorithm").Value.ToString();
                profile.DigestVal = IntegrityInfo.Element("Digest").Value.ToString();
                profile.SignValueVal = IntegrityInfo.Element("SignValue").Value.ToString();
                // As in the cloud-app parser, responseUrl duplicates urlVal rather than coming
                // from the XML.
                profile.responseUrl = profile.urlVal;
                CacheBIOSConnectFOTAProfile.Add(val, profile);

                result += EscapeProfileField(profile.urlType) + "," +
                       EscapeProfileField(profile.urlVal) + "," +
                       EscapeProfileField(profile.urlCert) + "," +
                       EscapeProfileField(profile.urlFormat) + "," +
                      EscapeProfileField(profile.responseUrl) + "," +
                       EscapeProfileField(profile.signed) + "," +
                       EscapeProfileField(profile.responseUrlCert) + "," +
                       EscapeProfileField(profile.AlgorithmVal) + "," +
                       EscapeProfileField(profile.DigestVal) + "," +
                       EscapeProfileField(profile.SignValueVal);
            }
            catch (Exception)
            {
                result = "";
            }
            return result;
        }

        /// <summary>
        /// To Read HTTPBoot profile XML and store in the cache dictionary.
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        private static string ReadHttpBootProfile(string text)
        {
            // HTTP boot profiles are read from UrlInfo and IntegrityInfo only, with no response
            // section. The result has six fields: type, URL, certificate and the three integrity
            // values.
            string result = string.Empty;
            try
            {
                CacheBIOSConnectHttpBootProfile.Clear();
                HttpBootBIOSProfile profile = new HttpBootBIOSProfile();

                key = true;
                int Iter = 0;
                string val = Iter.ToString();

                XElement CloudAppProfile = XElement.Parse(text);
                XElement UrlInfo = CloudAppProfile.Element("UrlInfo");
                profile.urlType = UrlInfo.Attribute("Type").Value.ToString();
                profile.urlVal = UrlInfo.Element("Url").Value.ToString();
                XElement UrlCertInfo = UrlInfo.Element("CertInfo");
                profile.urlCert = UrlCertInfo.Element("cert").Value.ToString();
                XElement IntegrityInfo = CloudAppProfile.Element("IntegrityInfo");
                profile.AlgorithmVal = IntegrityInfo.Element("Algorithm").Value.ToString();
                profile.DigestVal = IntegrityInfo.Element("Digest").Value.ToString();
                profile.SignValueVal = IntegrityInfo.Element("SignValue").Value.ToString();
                CacheBIOSConnectHttpBootProfile.Add(val, profile);

                result += EscapeProfileField(profile.urlType) + "," +
                       EscapeProfileField(profile.urlVal) + "," +
                       EscapeProfileField(profile.urlCert) + "," +
                       EscapeProfileField(profile.AlgorithmVal) + "," +
                       EscapeProfileField(profile.DigestVal) + "," +
                       EscapeProfileField(profile.SignValueVal);
            }
            catch (Exception)
            {
                result = "";
            }
            return result;
        }

        /// <summary>
        /// To Read CSOS profile XML and store in the cache dictionary.
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        private static string ReadCsosProfile(string text)
        {
            // Parses the root OauthEnabled attribute, the main UrlInfo and UrlResponseInfo, a
            // nested OauthInfo block with its own URL and response sections, and IntegrityInfo.
            // Every node is required: a missing element or attribute anywhere throws, returns an
            // empty string, and leaves the cache empty.
            string result = string.Empty;
            try
            {
                CacheBIOSConnectCsosProfile.Clear();
                CsosBIOSProfile profile = new CsosBIOSProfile();

                key = true;
                int Iter = 0;
                string val = Iter.ToString();

                XElement CsosProfile = XElement.Parse(text);
                profile.oauthenabled = CsosProfile.Attribute("OauthEnabled").Value.ToString();
                XElement UrlInfo = CsosProfile.Element("UrlInfo");
                profile.urlType = UrlInfo.Attribute("Type").Value.ToString();
                profile.urlVal = UrlInfo.Element("Url").Value.ToString();
                XElement UrlCertInfo = UrlInfo.Element("CertInfo");
                profile.urlCert = UrlCertInfo.Element("cert").Value.ToString();
                XElement UrlResponseInfo = CsosProfile.Element("UrlResponseInfo");
                profile.urlFormat = UrlResponseInfo.Attribute("Type").Value.ToString();
                XElement Sign = UrlResponseInfo.Element("Signed");
                profile.signed = Sign.Attribute("Value").Value.ToString();
                XElement Sign_CertInfo = Sign.Element("CertInfo");
                profile.responseUrlCert = Sign_CertInfo.Element("cert").Value.ToString();

                XElement OauthInfo = CsosProfile.Element("OauthInfo");
                // The names clientId and clientSecret are camel-case while OauthGrant is
                // Pascal-case. XML names are case-sensitive, so each must match exactly.
                profile.clientID = OauthInfo.Element("clientId").Value.ToString();
                profile.clientSecret = OauthInfo.Element("clientSecret").Value.ToString();
                profile.oauthgrant = OauthInfo.Element("OauthGrant").Value.ToString();
                // Element searches only direct children, so these lookups find OauthInfo's own
                // UrlInfo and UrlResponseInfo, never the top-level elements of the same names.
                XElement OauthInfo_UrlInfo = OauthInfo.Element("UrlInfo");
                profile.oauthurlType = OauthInfo_UrlInfo.Attribute("Type").Value.ToString();
                profile.oauthurl = OauthInfo_UrlInfo.Element("Url").Value.ToString();
                XElement OauthInfo_UrlInfo_CertInfo = OauthInfo_UrlInfo.Element("CertInfo");
                profile.oauthcertificate = OauthInfo_UrlInfo_CertInfo.Element("cert").Value.ToString();
                XElement OauthInfo_UrlResponseInfo = OauthInfo.Element("UrlResponseInfo");
                profile.oauthurlFormat = OauthInfo_UrlResponseInfo.Attribute("Type").Value.ToString();
                XElement OauthInfo_Sign = OauthInfo_UrlResponseInfo.Element("Signed");
                profile.oauthSigned = OauthInfo_Sign.Attribute("Value").Value.ToString();
                XElement OauthInfo_Sign_CertInfo = OauthInfo_Sign.Element("CertInfo");
                profile.oauthresponseCertificate = OauthInfo_Sign_CertInfo.Element("cert").Value.ToString();

                XElement IntegrityInfo = CsosProfile.Element("IntegrityInfo");
                profile.AlgorithmVal = IntegrityInfo.Element("Algorithm").Value.ToString();
                profile.DigestVal = IntegrityInfo.Element("Digest").Value.ToString();
                profile.SignValueVal = IntegrityInfo.Element("SignValue").Value.ToString();

                // Both response URLs are copies, responseUrl of urlVal and oauthresponseURL of
                // oauthurl, rather than values read from the XML.
                profile.responseUrl = profile.urlVal;
                profile.oauthresponseURL = profile.oauthurl;
                CacheBIOSConnectCsosProfile.Add(val, profile);

                // Twenty-one fields, in an order that differs from the parse order: the eleven
                // OAuth values first, starting with OauthEnabled, then the seven main URL values,
                // then the three integrity values.
                result += EscapeProfileField(profile.oauthenabled) + "," +
                      EscapeProfileField(profile.clientID) + "," +
                      EscapeProfileField(profile.clientSecret) + "," +
                      EscapeProfileField(profile.oauthgrant) + "," +
                      EscapeProfileField(profile.oauthurlType) + "," +
                      EscapeProfileField(profile.oauthurl) + "," +
                      EscapeProfileField(profile.oauthcertificate) + "," +
                      EscapeProfileField(profile.oauthurlFormat) + "," +
                      EscapeProfileField(profile.oauthresponseURL) + "," +
                      EscapeProfileField(profile.oauthSigned) + "," +
                      EscapeProfileField(profile.oauthresponseCertificate) + "," +
                      EscapeProfileField(profile.urlType) + "," +
                      EscapeProfileField(profile.urlVal) + "," +
                      EscapeProfileField(profile.urlCert) + "," +
                      EscapeProfileField(profile.urlFormat) + "," +
                      EscapeProfileField(profile.responseUrl) + "," +
                      EscapeProfileField(profile.signed) + "," +
                      EscapeProfileField(profile.responseUrlCert) + "," +
                      EscapeProfileField(profile.AlgorithmVal) + "," +
                      EscapeProfileField(profile.DigestVal) + "," +
                      EscapeProfileField(profile.SignValueVal);
            }
            catch (Exception)
            {
                result = "";
            }
            return result;
        }

        #endregion
    }
}
