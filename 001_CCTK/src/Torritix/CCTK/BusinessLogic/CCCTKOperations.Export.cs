/*
 * Turns a configuration's option list into the [cctk] section of an INI file and writes that file
 * along with its companion XML profiles. ExportINI drives the flow. It opens the INI, may store
 * the Val*Pwd entries through MaskValPwd, and fills the section through WriteCustomData or express
 * host data. It then runs fileDataProtect, places the result at the output path or beside an
 * executable, and passes each profile XML in BIOSConnectPath through filexmlDataProtect.
 * WriteCustomData rewrites composite options into multi-line values, writes the profile XMLs, and
 * sets static Is*ProfileExported flags that CopyProfilexmltoPath later reads and resets. In ABI
 * mode it moves the file's text, rewritten by ProcessInput, into a database record keyed by a new
 * session GUID.
 */
using System;
using System.Management;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows;

using CCTK.DataClasses;
using Torritix.CCTK.Util;
using System.Globalization;
using CCTK.Views.PopupContent;
using System.Text.RegularExpressions;
using System.Windows.Media.Animation;

using System.Windows.Documents;
using System.Windows.Controls;
using static CCTK.CCTK_Constants;
using Microsoft.Win32;
using CCTK.ViewModels;
using System.Net.NetworkInformation;
using CCTK;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using static System.Windows.Forms.VisualStyles.VisualStyleElement.ToolTip;
using static System.Windows.Forms.VisualStyles.VisualStyleElement.Window;
using System.Reflection.Emit;
using CCTK.Properties;
using static System.Windows.Forms.VisualStyles.VisualStyleElement.Button;
using System.Net.Http;
using System.Net.Sockets;
using System.Security.Policy;
using System.Security.Principal;
using static System.Diagnostics.Eventing.EventProvider;
using CCTK.Views;
using Microsoft.Extensions.Configuration;

namespace Torritix.CCTK.BusinessLogic
{
    public partial class CCCTKOperations
    {
        /// <summary>
        /// Fills the "cctk" section of iniObj from config in a fixed order. Plain options come
        /// first, then composite keys rebuilt from config or from the view-mode strings, then
        /// passwords, then the ABI session step, which reads back the file on disk and so stays
        /// last. ViewMode picks which of the Host, Saved, Recommended or Generic value sets feed
        /// the ABI and profile steps; any other mode falls back to Generic. Exceptions are not
        /// caught here, and the only return is SUCCESS.
        /// </summary>
        private static STATUS WriteCustomData(ref CIni iniObj, ConfigInfo config, bool IsPasswordAdded, bool bExportExe, SelectFileViewModes ViewMode, bool isNormalizeStrInput = false)
        {
            // Filled only in the isABISCE step and passed on to storeExportConfigurationToDb.
            string signingThumbprint = string.Empty;
            // ABISTATE options get their own pass so the main loop below can skip them; they still
            // honour ShouldBeExported. The name test is a case-insensitive substring match.
            for (int index = 0; index < config.OptionList.Count; index++)
            {
                Option option = config.OptionList.ElementAt(index);
                if (option.OptionName.ToUpper().Contains("ABISTATE"))
                {
                    if (option.ShouldBeExported)
                        iniObj.SetValue("cctk", option.OptionName, option.ValuetoSet);
                }
            }
            // The ABI string for the chosen mode is ';'-separated. Field 0 is the ABI flag, and
            // fields 1 to 3 are read as setup, system and HDD passwords in the IsPasswordAdded
            // block below.
            string HostABICheckValue = string.Empty;
            if (ViewMode == SelectFileViewModes.HOST) { HostABICheckValue = HostAbiVal; }
            else if (ViewMode == SelectFileViewModes.SAVED) HostABICheckValue = SavedAbiVal;
            else if (ViewMode == SelectFileViewModes.RECOMMENDED) HostABICheckValue = RecommendedAbiVal;
            else HostABICheckValue = GenericAbiVal;
            var AbiStateValues = HostABICheckValue.Split(';');
            bool HostABIValue = false;
            // The comparison is exact and case-sensitive, so "true" or "TRUE" leaves HostABIValue
            // false.
            if (AbiStateValues[0] == "True")
                HostABIValue = true;
            // When abienable is set the ABI_STRING key is dropped from the section. The ABI keys
            // XML is written only when the machine is provisioned and the mode's ABI flag is not
            // "True".
            if (abienable)
            {
                var abiStateString = "AbiValue" + Environment.NewLine + abiIniString + "ABI_Payload.xml" + Environment.NewLine;
                _ = abiStateString.TrimEnd(Environment.NewLine.ToCharArray());
                iniObj.RemoveEntry("cctk", ABI_STRING);
                if (IsAbiProvisioned && !HostABIValue)
                {
                    WriteABIKeysXml();
                }
            }
            // Main pass over every exported option except names containing
            // BIOSAUTHENTICATIONMANAGEMENT or ABISTATE, matched case-insensitively as substrings.
            // Any longer name that contains these words is skipped too.
            for (int index = 0; index < config.OptionList.Count; index++)
            {
                Option option = config.OptionList.ElementAt(index);
                if (option.ShouldBeExported && !option.OptionName.ToUpper().Contains("BIOSAUTHENTICATIONMANAGEMENT") && !option.OptionName.ToUpper().Contains("ABISTATE"))
                {
                    // A chassis-intrusion status other than exactly "TripReset", and an SFU flag
                    // other than exactly "Yes", is written under the option name prefixed with ';'
                    // (the usual INI comment marker) instead of under the plain name.
                    if ((option.OptionName.ToUpper().Contains("CHASSISINTRUSTATUS") && option.ValuetoSet.CompareTo("TripReset") != 0))
                    {
                        var nKey = ";" + option.OptionName;
                        iniObj.SetValue("cctk", nKey, option.ValuetoSet);
                    }
                    else if ((option.OptionName.ToUpper().Contains("SFUENABLED") && option.ValuetoSet.CompareTo("Yes") != 0))
                    {
                        var nKey = ";" + option.OptionName;
                        iniObj.SetValue("cctk", nKey, option.ValuetoSet);
                    }
                    else
                    {
                        // Quote normalisation applies only to editable options in an executable
                        // export with isNormalizeStrInput set. Values with no double quote are
                        // written unchanged either way.
                        if (bExportExe && isNormalizeStrInput && option.Type.Contains("EDITABLE"))
                        {
                            string oValuetoSet = option.ValuetoSet;
                            if (oValuetoSet.Contains("\""))
                            {
                                oValuetoSet = NormalizeStringInput(oValuetoSet);
                            }
                            iniObj.SetValue("cctk", option.OptionName, oValuetoSet);
                        }
                        else
                        {
                            iniObj.SetValue("cctk", option.OptionName, option.ValuetoSet);
                        }
                    }
                }
            }
            // A non-empty BootOrder value is replaced by a multi-line one. It holds a "dummy"
            // placeholder line, then an optional activebootlist line (LEGACY or UEFI), then one
            // line for the UEFI list and one for the legacy list. Each list line is prefixed with
            // bootorderIniString and left out when it formats to an empty string.
            if (!string.IsNullOrEmpty((string)iniObj.GetValue("cctk", "BootOrder")))
            {
                string strBootOrder = "dummy" + Environment.NewLine;
                string output = string.Empty;
                string lastOuput = string.Empty;
                if (config.BootConfig.ActiveBootType != BootOrderType.NOTSET)
                {
                    var activeString = "activebootlist,";
                    if (config.BootConfig.ActiveBootType == BootOrderType.LEGACY)
                    {
                        activeString += LEGACY;
                    }
                    else
                    {
                        activeString += UEFI;
                    }
                    strBootOrder += (bootorderIniString + activeString + Environment.NewLine);
                }
                // Each call gets a fresh BootInfo holding a List copy of only its own type's list,
                // so FormatBootOrderString never works on config's list objects directly.
                output = FormatBootOrderString(new BootInfo { BootConfigType = BootOrderType.UEFI, BootOrderUefiList = new List<BootOrder>(config.BootConfig.BootOrderUefiList) });
                if (output.Length > 0)
                {
                    strBootOrder += (bootorderIniString + output + Environment.NewLine);
                }
                output = FormatBootOrderString(new BootInfo { BootConfigType = BootOrderType.LEGACY, BootOrderLegacyList = new List<BootOrder>(config.BootConfig.BootOrderLegacyList) });
                if (output.Length > 0)
                {
                    strBootOrder += (bootorderIniString + output + Environment.NewLine);
                }
                // TrimEnd with the newline characters strips every trailing '\r' and '\n'. So
                // "dummy\r\nX\r\n" becomes "dummy\r\nX" with no empty last line, while newlines
                // inside the value are kept. The same trim closes each multi-line value below.
                lastOuput = strBootOrder.TrimEnd(Environment.NewLine.ToCharArray());
                // The value is set and then the key removed, the same sequence the Advsm block
                // below explains with its own comment.
                iniObj.SetValue("cctk", "BootOrder", lastOuput);
                iniObj.RemoveEntry("cctk", "BootOrder");
            }

            // Unlike BootOrder, this test is against null only, so an empty existing value still
            // triggers reformatting. The formatted text replaces the value only when it is
            // non-empty; otherwise the old value stays.
            if ((string)iniObj.GetValue("cctk", "AdvBatteryChargeCfg") != null)
            {
                string outputString = string.Empty;
                outputString = FormatBatChrgString(new BatteryInfo { advbatteryType = config.batConfig.advbatteryType, batlist = new List<AdvBatChrgCfg>(config.batConfig.batlist) });
                if (outputString.Length > 0)
                {
                    iniObj.SetValue("cctk", "AdvBatteryChargeCfg", outputString);
                }
            }
            // Same rule as the battery charge entry: the key is reformatted from config and
            // replaced only by a non-empty result.
            if ((string)iniObj.GetValue("cctk", "PeakShiftCfg") != null)
            {
                string outputString = string.Empty;
                outputString = FormatPeakShiftString(new PeakShiftInfo { peakshiftType = config.peakshiftConfig.peakshiftType, peakshiftlist = new List<PeakShiftConfig>(config.peakshiftConfig.peakshiftlist) });
                if (outputString.Length > 0)
                {
                    iniObj.SetValue("cctk", "PeakShiftCfg", outputString);
                }
            }

            // Each profile block picks the profile string for the view mode. When the INI holds a
            // non-empty value for that profile's key, it raises the static exported flag, swaps
            // the value for a reference to the profile's XML file name, and writes that XML from
            // the chosen string.
            string connProStrVal = string.Empty;
            if (ViewMode == SelectFileViewModes.HOST) { connProStrVal = HostConnectProfileVal; }
            else if (ViewMode == SelectFileViewModes.SAVED) connProStrVal = SavedConnectProfileVal;
            else if (ViewMode == SelectFileViewModes.RECOMMENDED) connProStrVal = RecommendedConnectProfileVal;
            else connProStrVal = GenericConnectProfileVal;

            var connProfileValTemp = (string)iniObj.GetValue("cctk", CONNPRO_STRING);
            if (!string.IsNullOrEmpty(connProfileValTemp))
            {
                // Read and cleared by CopyProfilexmltoPath, which copies the XML only while this
                // flag is set.
                IsConnProfileExported = true;
                var connprofileString = "connprofileValue" + Environment.NewLine + connproIniString + "ConnectionProfile.xml" + Environment.NewLine;
                string outputConnProfileData = connprofileString.TrimEnd(Environment.NewLine.ToCharArray());
                iniObj.SetValue("cctk", CONNPRO_STRING, outputConnProfileData);
                iniObj.RemoveEntry("cctk", CONNPRO_STRING);
                WriteConnectionProfileXml(connProStrVal, bExportExe);
            }

            string cloudAppProStrVal = string.Empty;
            if (ViewMode == SelectFileViewModes.HOST) { cloudAppProStrVal = HostCloudAppProfileVal; }
            else if (ViewMode == SelectFileViewModes.SAVED) cloudAppProStrVal = SavedCloudAppProfileVal;
            else if (ViewMode == SelectFileViewModes.RECOMMENDED) cloudAppProStrVal = RecommendedCloudAppProfileVal;
            else cloudAppProStrVal = GenericCloudAppProfileVal;

            var cloudProfileValTemp = (string)iniObj.GetValue("cctk", CLOUDPRO_STRING);
            if (!string.IsNullOrEmpty(cloudProfileValTemp))
            {
                IsCloudProfileExported = true;
                string outputCloudProfileData = string.Empty;
                var cloudProfileString = Environment.NewLine + cloudappProIniString + "CloudAppProfile.xml" + Environment.NewLine;
                outputCloudProfileData = cloudProfileString.TrimEnd(Environment.NewLine.ToCharArray());
                iniObj.SetValue("cctk", CLOUDPRO_STRING, outputCloudProfileData);
                iniObj.RemoveEntry("cctk", CLOUDPRO_STRING);
                WriteCloudProfileXml(cloudAppProStrVal, bExportExe);
            }

            string fotaProStrVal = string.Empty;
            if (ViewMode == SelectFileViewModes.HOST) { fotaProStrVal = HostFOTAProfileVal; }
            else if (ViewMode == SelectFileViewModes.SAVED) fotaProStrVal = SavedFOTAProfileVal;
            else if (ViewMode == SelectFileViewModes.RECOMMENDED) fotaProStrVal = RecommendedFOTAProfileVal;
            else fotaProStrVal = GenericFOTAProfileVal;

            var fotaProfileValTemp = (string)iniObj.GetValue("cctk", FOTAPRO_STRING);
            if (!string.IsNullOrEmpty(fotaProfileValTemp))
            {
                IsFotaProfileExported = true;
                var fotaprofileString = "fotaprofileValue" + Environment.NewLine + fotaProIniString + "FotaProfile.xml" + Environment.NewLine;
                string outputFotaProfileData = fotaprofileString.TrimEnd(Environment.NewLine.ToCharArray());
                iniObj.SetValue("cctk", FOTAPRO_STRING, outputFotaProfileData);
                iniObj.RemoveEntry("cctk", FOTAPRO_STRING);
                WriteFOTAProfileXml(fotaProStrVal, bExportExe);
            }

            string httpBootProStrVal = string.Empty;
            if (ViewMode == SelectFileViewModes.HOST) { httpBootProStrVal = HostHttpBootProfileVal; }
            else if (ViewMode == SelectFileViewModes.SAVED) httpBootProStrVal = SavedHttpBootProfileVal;
            else if (ViewMode == SelectFileViewModes.RECOMMENDED) httpBootProStrVal = RecommendedHttpBootProfileVal;
            else httpBootProStrVal = GenericHttpBootProfileVal;

            var httpBootProfileValTemp = (string)iniObj.GetValue("cctk", HTTPBOOTPRO_STRING);
            if (!string.IsNullOrEmpty(httpBootProfileValTemp))
            {
                IsHttpProfileExported = true;
                var httpprofileString = "httpbootprofileValue" + Environment.NewLine + httpbootProIniString + "HttpBootProfile.xml" + Environment.NewLine;
                string outputhTTPProfileData = httpprofileString.TrimEnd(Environment.NewLine.ToCharArray());
                iniObj.SetValue("cctk", HTTPBOOTPRO_STRING, outputhTTPProfileData);
                iniObj.RemoveEntry("cctk", HTTPBOOTPRO_STRING);
                WriteHttpBootProfileXml(httpBootProStrVal, bExportExe);
            }

            string csosProStrVal = string.Empty;
            if (ViewMode == SelectFileViewModes.HOST) { csosProStrVal = HostCSOSProfileVal; }
            else if (ViewMode == SelectFileViewModes.SAVED) csosProStrVal = SavedCSOSProfileVal;
            else if (ViewMode == SelectFileViewModes.RECOMMENDED) csosProStrVal = RecommendedCSOSProfileVal;
            else csosProStrVal = GenericCSOSProfileVal;

            var CsosProfileValTemp = (string)iniObj.GetValue("cctk", CSOSPRO_STRING);
            if (!string.IsNullOrEmpty(CsosProfileValTemp))
            {
                IsCsosProfileExported = true;
                var CsosprofileString = "csosProfileValue" + Environment.NewLine + csosProIniString + "CsosProfile.xml" + Environment.NewLine;
                string outputCsosProfileData = CsosprofileString.TrimEnd(Environment.NewLine.ToCharArray());
                iniObj.SetValue("cctk", CSOSPRO_STRING, outputCsosProfileData);
                iniObj.RemoveEntry("cctk", CSOSPRO_STRING);
                WriteCsosProfileXml(csosProStrVal, bExportExe);
            }

            string pwdcfgValue = string.Empty;
            pwdcfgValue = (string)iniObj.GetValue("cctk", PWDCFG_STRING);
            // The password-rule value is five comma-separated fields: minimum length, then the
            // lower-case, upper-case, digit and special-character flags. Only "1" maps to
            // ENABLED_PLDM; anything else maps to DISABLED_PLDM. For "8,1,0,1,0" the lines read
            // PwdMinLen:8, lower enabled, upper disabled, digit enabled, special disabled. Fewer
            // than five fields throws IndexOutOfRangeException.
            if (!string.IsNullOrEmpty(pwdcfgValue))
            {
                var splitValue = pwdcfgValue.Split(',');

                // The minimum length is copied as text without any range check.
                string PwdMinLen = splitValue[0];
                string PwdLowerCaseRqd = splitValue[1] == "1" ? ENABLED_PLDM : DISABLED_PLDM;
                string PwdUpperCaseRqd = splitValue[2] == "1" ? ENABLED_PLDM : DISABLED_PLDM;
                string PwgDigitRqd = splitValue[3] == "1" ? ENABLED_PLDM : DISABLED_PLDM;
                string PwdSpecialCharRqd = splitValue[4] == "1" ? ENABLED_PLDM : DISABLED_PLDM;

                var PwdCFGString = "pwdcfgValue" + Environment.NewLine;
                PwdCFGString += pwdcfgIniString + "PwdMinLen:" + PwdMinLen + Environment.NewLine;
                PwdCFGString += pwdcfgIniString + "PwdLowerCaseRqd:" + PwdLowerCaseRqd + Environment.NewLine;
                PwdCFGString += pwdcfgIniString + "PwdUpperCaseRqd:" + PwdUpperCaseRqd + Environment.NewLine;
                PwdCFGString += pwdcfgIniString + "PwdDigitRqd:" + PwgDigitRqd + Environment.NewLine;
                PwdCFGString += pwdcfgIniString + "PwdSpecialCharRqd:" + PwdSpecialCharRqd + Environment.NewLine;
                string outputPwdCFGString = PwdCFGString.TrimEnd(Environment.NewLine.ToCharArray());
                iniObj.SetValue("cctk", PWDCFG_STRING, outputPwdCFGString);
                iniObj.RemoveEntry("cctk", PWDCFG_STRING);
            }

            string keybkltclrValue = "KeyboardBackLightColor";
            keybkltclrValue = (string)iniObj.GetValue("cctk", "KeyboardBackLightColor");
            // The backlight value needs four comma-separated fields: two byte values (0 to 255)
            // for the enable and active settings, then two Int32 custom colours. Text that is not
            // a number throws FormatException, a value above 255 in the first two fields throws
            // OverflowException, and fewer fields throws IndexOutOfRangeException.
            if (!string.IsNullOrEmpty(keybkltclrValue))
            {
                Console.WriteLine("Text RECEVIDED: " + keybkltclrValue);
                var splitValue = keybkltclrValue.Split(',');

                // The bool argument is false for the enable entry and true for the active entry.
                // Each object's ToString supplies the text after the colon on its line.
                KeyboardBackLitColorVal KeyboardBackLitColorEnable = new KeyboardBackLitColorVal(Byte.Parse(splitValue[0]), false);
                KeyboardBackLitColorVal KeyboardBackLitColorAct = new KeyboardBackLitColorVal(Byte.Parse(splitValue[1]), true);
                KeyboardBackLitCustomColor CustomColor1 = new KeyboardBackLitCustomColor(Int32.Parse(splitValue[2]));
                KeyboardBackLitCustomColor CustomColor2 = new KeyboardBackLitCustomColor(Int32.Parse(splitValue[3]));
                // The first line is a placeholder word; the real settings follow on lines prefixed
                // with kbdbacklitclrIniString.
                string keybkltclrString = "asmvalues" + Environment.NewLine;
                keybkltclrString += kbdbacklitclrIniString + "Enable:" + KeyboardBackLitColorEnable.ToString() + Environment.NewLine;
                keybkltclrString += kbdbacklitclrIniString + "Active:" + KeyboardBackLitColorAct.ToString() + Environment.NewLine;
                keybkltclrString += kbdbacklitclrIniString + "CustomColor1:" + CustomColor1.ToString() + Environment.NewLine;
                keybkltclrString += kbdbacklitclrIniString + "CustomColor2:" + CustomColor2.ToString() + Environment.NewLine;
                string outputkeybkltclrString = keybkltclrString.TrimEnd(Environment.NewLine.ToCharArray());
                iniObj.SetValue("cctk", "KeyboardBackLightColor", outputkeybkltclrString);
                iniObj.RemoveEntry("cctk", "KeyboardBackLightColor");
            }
            // Advsm is rebuilt from config.asmConfig.asmList, one line per entry as advsmIniString
            // + type + "_" + index + ":" + upper-cased NCUT. A type whose upper-cased form equals
            // cooling_device_str is shortened to "CD". For a cooling-device entry with index 2 and
            // NCUT "on", the line ends with "CD_2:ON".
            if (!string.IsNullOrEmpty((string)iniObj.GetValue("cctk", "Advsm")))
            {
                AsmInfo asmInfo = new AsmInfo { asmList = new List<ASM>(config.asmConfig.asmList) };
                if (asmInfo.asmList != null)
                {
                    string advsmConfig = "asmvalues";
                    string advsm_Value = string.Empty;
                    advsmConfig += Environment.NewLine;
                    foreach (var temp in asmInfo.asmList)
                    {
                        advsmConfig += advsmIniString;
                        if (temp.Type.ToUpper() == cooling_device_str)
                        {
                            advsmConfig += "CD";
                        }
                        else
                        {
                            advsmConfig += temp.Type;
                        }
                        advsmConfig += "_";
                        advsmConfig += temp.Index;
                        advsmConfig += ":";
                        advsmConfig += temp.NCUT.ToUpper();
                        advsmConfig += Environment.NewLine;
                    }
                    advsm_Value = advsmConfig.TrimEnd(Environment.NewLine.ToCharArray());
                    iniObj.SetValue("cctk", "Advsm", advsm_Value);
                    iniObj.RemoveEntry("cctk", "Advsm");// To delete Advsm from ini File after reading values.As cctk do not have key Advsm.
                }
            }
            // Passwords come from fields 1 to 3 of the mode's ABI string, so that string needs at
            // least four ';'-separated fields or IndexOutOfRangeException is thrown. The setup,
            // system and HDD entries are always removed first, and only non-empty replacements are
            // written back, so an empty field leaves that password out.
            if (IsPasswordAdded)
            {
                string HostABICheckValues = string.Empty;
                if (ViewMode == SelectFileViewModes.HOST) HostABICheckValues = HostAbiVal;
                else if (ViewMode == SelectFileViewModes.SAVED) HostABICheckValues = SavedAbiVal;
                else if (ViewMode == SelectFileViewModes.RECOMMENDED) HostABICheckValues = RecommendedAbiVal;
                else HostABICheckValues = GenericAbiVal;
                var abiPwdValues = HostABICheckValues.Split(';');
                string newsetuppwd = abiPwdValues[1];
                string newsyspwd = abiPwdValues[2];
                string newhddpwd = abiPwdValues[3];
                iniObj.RemoveEntry("cctk", SETUPPWD_STRING);
                iniObj.RemoveEntry("cctk", SYSPWD_STRING);
                iniObj.RemoveEntry("cctk", HDDPWD_STRING);
                // Double quotes are normalised only for an executable export with
                // isNormalizeStrInput set, and only in values that contain one.
                if (bExportExe && isNormalizeStrInput)
                {
                    if (newsyspwd != null && newsyspwd.Contains("\""))
                    {
                        newsyspwd = NormalizeStringInput(newsyspwd);
                    }

                    if (newsetuppwd != null && newsetuppwd.Contains("\""))
                    {
                        newsetuppwd = NormalizeStringInput(newsetuppwd);
                    }

                    if (newhddpwd != null && newhddpwd.Contains("\""))
                    {
                        newhddpwd = NormalizeStringInput(newhddpwd);
                    }
                }
                if (newsetuppwd != null && newsetuppwd != "")
                {

                    if (newsetuppwd.Length == 0)
                    {
                        iniObj.SetValue("cctk", SETUPPWD_STRING, " ");
                    }
                    else
                    {
                        iniObj.SetValue("cctk", SETUPPWD_STRING, newsetuppwd);
                    }
                }
                if (newsyspwd != null && newsyspwd != "")
                {

                    if (newsyspwd.Length == 0)
                    {
                        iniObj.SetValue("cctk", SYSPWD_STRING, " ");
                    }
                    else
                    {
                        iniObj.SetValue("cctk", SYSPWD_STRING, newsyspwd);
                    }

                }
                if (newhddpwd != null && newhddpwd != "")
                {

                    if (newhddpwd.Length == 0)
                    {
                        iniObj.SetValue("cctk", HDDPWD_STRING, " ");
                    }
                    else
                    {
                        iniObj.SetValue("cctk", HDDPWD_STRING, newhddpwd);
                    }

                }
            }

            // ABI session step. A new GUID names the session, the INI file's current text is
            // captured, and the file is emptied. Then only the validation passwords, the Abi
            // payload name and an ABISession value pointing at the server hub with that GUID are
            // set again.
            if(isABISCE == true)
            {
                Guid sessionID = Guid.NewGuid();
                // iniObj.Name is used as the path of the INI file whose text is captured below.
                string iniPath = iniObj.Name;

                // The thumbprint tag combines whichever signing keys exist with non-empty
                // thumbprints, in the form "C=<comm>;P=<prov>", "P=<prov>" or "C=<comm>". It is
                // empty when neither key has one.
                if (signingKeyProv != null && signingKeyComm != null)
                {
                    if (!string.IsNullOrEmpty(signingKeyProv.thumbprint) && !string.IsNullOrEmpty(signingKeyComm.thumbprint))
                    {
                        signingThumbprint = "C=" + signingKeyComm.thumbprint.ToString() + ";P=" + signingKeyProv.thumbprint.ToString();
                    }
                    else if (!string.IsNullOrEmpty(signingKeyProv.thumbprint) && string.IsNullOrEmpty(signingKeyComm.thumbprint))
                    {
                        signingThumbprint = "P=" + signingKeyProv.thumbprint.ToString();
                    }
                    else if (string.IsNullOrEmpty(signingKeyProv.thumbprint) && !string.IsNullOrEmpty(signingKeyComm.thumbprint))
                    {
                        signingThumbprint = "C=" + signingKeyComm.thumbprint.ToString();
                    }

                    else { signingThumbprint = string.Empty; }
                }
                else if (signingKeyProv != null && signingKeyComm == null)
                {
                    if (!string.IsNullOrEmpty(signingKeyProv.thumbprint))
                    {
                        signingThumbprint = "P=" + signingKeyProv.thumbprint.ToString();
                    }
                    else
                    {
                        signingThumbprint = string.Empty;
                    }
                }
                else if (signingKeyProv == null && signingKeyComm != null)
                {
                    if (!string.IsNullOrEmpty(signingKeyComm.thumbprint))
                    {
                        signingThumbprint = "C=" + signingKeyComm.thumbprint.ToString();
                    }
                    else
                    {
                        signingThumbprint = string.Empty;
                    }
                }
                else
                {
                    signingThumbprint = string.Empty;
                }

                string fileContent;
                string setupPwd = string.Empty;
                string sysPwd = string.Empty;
                string hddPwd = string.Empty;
                // The file is read as ASCII, and the three Val*Pwd values are pulled out so they
                // survive the truncation below. Any read error leaves fileContent and all three
                // passwords empty, so no database record is made.
                try
                {
                    fileContent = File.ReadAllText(iniPath, Encoding.ASCII);
                    setupPwd = ExtractValue(fileContent, "ValSetupPwd");
                    sysPwd = ExtractValue(fileContent, "ValSysPwd");
                    hddPwd = ExtractValue(fileContent, "ValHddPwd");
                }
                catch
                {
                    fileContent = string.Empty;
                }

                // Empties the INI file on disk; fileContent still holds the old text for the steps
                // below.
                File.WriteAllText(iniPath, string.Empty);
                if (!string.IsNullOrEmpty(setupPwd))
                {
                    iniObj.SetValue("cctk", "ValSetupPwd", setupPwd);
                }
                if (!string.IsNullOrEmpty(sysPwd))
                {
                    iniObj.SetValue("cctk", "ValSysPwd", sysPwd);
                }
                if (!string.IsNullOrEmpty(hddPwd))
                {
                    iniObj.SetValue("cctk", "ValHddPwd", hddPwd);
                }

                // The captured text is rewritten by ProcessInput. It counts as empty when it is
                // only the "[cctk]" header, or a first line followed only by Val*Pwd lines, so a
                // file with no real settings creates no session value or database record.
                fileContent = ProcessInput(fileContent);
                if (fileContent.Trim() == "[cctk]" || IsOnlyValPasswordValues(fileContent))
                {
                    fileContent = string.Empty;
                }


                // Provisioned systems get the Abi key naming the payload file whether or not a
                // session is created.
                if (IsAbiProvisioned)
                {
                    iniObj.SetValue("cctk", "Abi", "ABI_Payload.xml");
                }


                if (!string.IsNullOrEmpty(fileContent))
                {
                    // appsettings.json is looked up two levels above CctkExePath, under
                    // STR_WINDOWSSERVICE. For "A\\B\\cctk.exe" the path is
                    // "A\\<STR_WINDOWSSERVICE>\\appsettings.json". The file is not optional, so a
                    // missing file throws FileNotFoundException when Build runs.
                    string updateAppSettingsPath = Path.Combine(Directory.GetParent(Directory.GetParent(CctkExePath).FullName).FullName, STR_WINDOWSSERVICE, "appsettings.json");
                    IConfiguration configuration = new ConfigurationBuilder().SetBasePath(Directory.GetCurrentDirectory()).AddJsonFile(updateAppSettingsPath, optional: false, reloadOnChange: true).Build();
                    // The session value is the Kestrel endpoint URL, then "/abiserverhub", a comma
                    // and the GUID, as in "<url>/abiserverhub,<guid>". A missing Url setting is
                    // null and concatenates as empty text.
                    var url = configuration.GetSection("Kestrel:Endpoints:MyHttpEndpoint:Url").Value + "/abiserverhub" + "," + sessionID;
                    iniObj.SetValue("cctk", "ABISession", url);
                    // The processed text, not the raw file, is stored under the same GUID together
                    // with the signing method and the thumbprint tag.
                    storeExportConfigurationToDb(sessionID, fileContent, signingMethod, signingThumbprint);
                }

                // Without provisioning, the static signing keys are cleared so a later export does
                // not reuse them.
                if (!IsAbiProvisioned)
                {
                    signingKeyProv = null;
                    signingKeyComm = null;
                }
            }
            return STATUS.SUCCESS;
        }


        /// <summary>
        /// Rewrites two compact settings into one line per field and passes every other line
        /// through unchanged. "AutoOn=SelectDays:Mon,Wed" becomes "AutoOn=SelectDays" plus one line
        /// per weekday key, AutoOnSun through AutoOnSat, with ENABLED_PLDM for Mon and Wed and
        /// DISABLED_PLDM for the rest; Thursday's key is AutoOnThur.
        /// "PrimaryBattChargeCfg=Custom:50-90" becomes three lines: Custom, CustomChargeStart=50
        /// and CustomChargeStop=90.
        /// </summary>
        private static String ProcessInput(String input)
        {
            string weekdaysPattern = @"AutoOn=SelectDays:([^\n\r]*)";
            string chargeSetP1Pattern = @"PrimaryBattChargeCfg=Custom:(\d+)-(\d+)";

            Dictionary<string, string> dayKeyMap = new Dictionary<string, string>
{
    { "Sun", "AutoOnSun" },
    { "Mon", "AutoOnMon" },
    { "Tue", "AutoOnTue" },
    { "Wed", "AutoOnWed" },
    { "Thu", "AutoOnThur" },
    { "Fri", "AutoOnFri" },
    { "Sat", "AutoOnSat" }
};

            // Splitting on both '\r' and '\n' with empty entries removed drops blank lines.
            // Rejoining with Environment.NewLine then gives uniform line endings.
            string[] inputLines = input.Split(new[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
            List<string> outputLines = new List<string>();

            foreach (string line in inputLines)
            {
                if (line.Contains("AutoOn=SelectDays:"))
                {
                    Match match = Regex.Match(line, weekdaysPattern);
                    if (match.Success)
                    {
                        // Day names are matched exactly and case-sensitively with no trimming. So
                        // "Mon, Wed" enables only Mon, because " Wed" keeps its leading space.
                        string[] selectedDays = match.Groups[1].Value.Split(',');
                        outputLines.Add("AutoOn=SelectDays");

                        HashSet<string> selectedDaysSet = new HashSet<string>(selectedDays);

                        foreach (var day in dayKeyMap)
                        {
                            string outputLine = dayKeyMap[day.Key] + "=" + (selectedDaysSet.Contains(day.Key) ? ENABLED_PLDM : DISABLED_PLDM);
                            outputLines.Add(outputLine);
                        }
                    }
                }
                else if (line.Contains("PrimaryBattChargeCfg=Custom:"))
                {
                    // A Custom line whose value is not two digit runs joined by '-' fails the
                    // pattern and is left out of the output entirely.
                    Match match = Regex.Match(line, chargeSetP1Pattern);
                    if (match.Success)
                    {
                        string chargeStart = match.Groups[1].Value;
                        string chargeStop = match.Groups[2].Value;
                        outputLines.Add("PrimaryBattChargeCfg=Custom");
                        outputLines.Add("CustomChargeStart=" + chargeStart);
                        outputLines.Add("CustomChargeStop=" + chargeStop);
                    }
                }
                else
                {
                    outputLines.Add(line);
                }
            }

            // Combine the output lines into a single string
            return string.Join(Environment.NewLine, outputLines);
        }

        /// <summary>
        /// True when every line after the first starts with "Val" and contains "Pwd=", meaning a
        /// header plus validation passwords only. Empty or whitespace-only input gives false. A
        /// single line gives true, because All over no lines is true, and the first line is never
        /// checked.
        /// </summary>
        private static bool IsOnlyValPasswordValues(string input)
        {
            input = input.Trim();
            string[] lines = input.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);

            if (lines.Length == 0)
            {
                return false;
            }

            return lines.Skip(1).All(line =>
                line.StartsWith("Val") && line.Contains("Pwd=")
            );
        }

        /// <summary>
        /// Returns the trimmed text after the first "key=" up to the end of that line, or an empty
        /// string when absent. The match is not anchored to a line start, so the first occurrence
        /// anywhere in the input counts.
        /// </summary>
        static string ExtractValue(string input, string key)
        {
            string pattern = key + @"=([^\n\r]*)\s*";
            Match match = Regex.Match(input, pattern);

            if (match.Success)
            {
                return match.Groups[1].Value.Trim();
            }

            return string.Empty;
        }


        /// <summary>
        /// Sends a blocking GET to url + "/abiserverhub" and returns the HTTP status code,
        /// including error codes such as 404, because GetAsync does not throw on them. Any
        /// exception, such as a malformed URL or a failed connection, is written to the console and
        /// -1 is returned.
        /// </summary>
        static int TestConnection(string url)
        {
            int statusCode = -1;
            using (HttpClient client = new HttpClient())
            {
                try
                {

                    HttpResponseMessage response = client.GetAsync(url + "/abiserverhub").GetAwaiter().GetResult();
                    statusCode = (int)response.StatusCode;
                }
                catch (Exception ex)
                {
                    Console.WriteLine("An error occurred: " + ex.Message);
                }
            }
            return statusCode;
        }

        /// <summary>
        /// Copies each profile XML from BIOSConnectPath into the folder holding sPath, overwriting
        /// any file there. A copy happens only when WriteCustomData raised that profile's flag and
        /// the source file exists. Each flag is cleared after its copy, so a second call copies
        /// nothing, while a flag whose source is missing stays set. Copy errors propagate;
        /// otherwise SUCCESS is returned.
        /// </summary>
        public static STATUS CopyProfilexmltoPath(string sPath)
        {
            string file_Connprofile = Path.Combine(BIOSConnectPath, connprofile);
            string file_Cloudprofile = Path.Combine(BIOSConnectPath, cloudprofile);
            string file_Fotaprofile = Path.Combine(BIOSConnectPath, fotaprofile);
            string file_Httpprofile = Path.Combine(BIOSConnectPath, httpprofile);
            string file_Csosprofile = Path.Combine(BIOSConnectPath, csosprofile);
            // sPath is the INI file path; its directory is the copy destination.
            String iniPath = Path.GetDirectoryName(sPath);

            if (System.IO.File.Exists(file_Connprofile) && IsConnProfileExported == true)
            {
                System.IO.File.Copy(file_Connprofile, Path.Combine(iniPath, connprofile), true);
                IsConnProfileExported = false;
            }
            if (System.IO.File.Exists(file_Cloudprofile) && IsCloudProfileExported == true)
            {
                System.IO.File.Copy(file_Cloudprofile, Path.Combine(iniPath, cloudprofile), true);
                IsCloudProfileExported = false;
            }
            if (System.IO.File.Exists(file_Fotaprofile) && IsFotaProfileExported == true)
            {
                System.IO.File.Copy(file_Fotaprofile, Path.Combine(iniPath, fotaprofile), true);
                IsFotaProfileExported = false;
            }
            if (System.IO.File.Exists(file_Httpprofile) && IsHttpProfileExported == true)
            {
                System.IO.File.Copy(file_Httpprofile, Path.Combine(iniPath, httpprofile), true);
                IsHttpProfileExported = false;
            }
            if (System.IO.File.Exists(file_Csosprofile) && IsCsosProfileExported == true)
            {
                System.IO.File.Copy(file_Csosprofile, Path.Combine(iniPath, csosprofile), true);
                IsCsosProfileExported = false;
            }
            return STATUS.SUCCESS;
        }

        /// <summary>
        /// Writes the INI at sPath for either a plain export or an executable package. An
        /// executable export stores the validation passwords and writes custom data without copying
        /// profile XMLs. A plain export writes custom data and copies the flagged XMLs beside the
        /// INI, and express mode writes only host data. Any exception is shown in an alert and
        /// SUCCESS is still returned.
        /// </summary>
        public static STATUS ExportINI(string sPath, ConfigInfo config, string strpassword1, string strpassword2, string strpassword3, string passphrase, string EncType, bool bExportexe, string sExePath, SelectFileViewModes ViewMode, bool IsPasswordAdded)
        {
            try
            {
                var ini = new CIni(sPath);

                if (bExportexe)
                {
                    // Writing the validation passwords first puts them among the values
                    // WriteCustomData's ABI step extracts and sets again after emptying the file.
                    MaskValPwd(ref ini, strpassword1, strpassword2, strpassword3, false);
                }
                if (ViewMode == SelectFileViewModes.EXPRESSMODE)
                {
                    WriteExpressHostData(ref ini);
                }
                else if (bExportexe)
                {
                    WriteCustomData(ref ini, config, IsPasswordAdded, bExportexe, ViewMode);
                }
                else
                {
                    WriteCustomData(ref ini, config, IsPasswordAdded, bExportexe, ViewMode);
                    CopyProfilexmltoPath(sPath);
                }
                // fileDataProtect returns the path of the file to deliver. An executable export
                // uses it only when a passphrase is set, while a plain export copies it over sPath
                // whenever it exists.
                String iniPath = fileDataProtect(sPath, passphrase, bExportexe, EncType);

                if (bExportexe)
                {
                    string iniFolderDirectory = Path.GetDirectoryName(Path.GetFullPath(sExePath));
                    if (!string.IsNullOrEmpty(passphrase))
                    {
                        // For sExePath "out\\tool.exe" the target is "out\\tool.sh.ini". File.Copy
                        // without overwrite throws IOException if that file already exists, and
                        // the catch below reports it.
                        System.IO.File.Copy(iniPath, Path.Combine(iniFolderDirectory, Path.GetFileNameWithoutExtension(sExePath) + ".sh.ini"));
                    }
                    else
                    {
                        System.IO.File.Copy(sPath, Path.Combine(iniFolderDirectory, Path.GetFileNameWithoutExtension(sExePath) + ".sh.ini"));
                    }
                }
                if (!bExportexe && System.IO.File.Exists(iniPath))
                {
                    System.IO.File.Copy(iniPath, sPath, true);
                }

                // Every profile XML present in BIOSConnectPath is processed, not only those
                // flagged in this export. In a plain export this runs after CopyProfilexmltoPath,
                // so the copies beside the INI are taken before this step.
                if (System.IO.File.Exists(Path.Combine(BIOSConnectPath, connprofile)))
                {
                    filexmlDataProtect(Path.Combine(BIOSConnectPath, connprofile), passphrase, bExportexe, EncType);
                }
                if (System.IO.File.Exists(Path.Combine(BIOSConnectPath, cloudprofile)))
                {
                    filexmlDataProtect(Path.Combine(BIOSConnectPath, cloudprofile), passphrase, bExportexe, EncType);
                }
                if (System.IO.File.Exists(Path.Combine(BIOSConnectPath, fotaprofile)))
                {
                    filexmlDataProtect(Path.Combine(BIOSConnectPath, fotaprofile), passphrase, bExportexe, EncType);
                }
                if (System.IO.File.Exists(Path.Combine(BIOSConnectPath, httpprofile)))
                {
                    filexmlDataProtect(Path.Combine(BIOSConnectPath, httpprofile), passphrase, bExportexe, EncType);
                }
                if (System.IO.File.Exists(Path.Combine(BIOSConnectPath, csosprofile)))
                {
                    filexmlDataProtect(Path.Combine(BIOSConnectPath, csosprofile), passphrase, bExportexe, EncType);
                }

                // With isRewriteINI the in-memory INI is cleared and rebuilt with the validation
                // passwords and custom data, now for plain exports too. WriteCustomData runs a
                // second time with its file reads and profile XML writes, and in ABI mode it may
                // create a second session and database record.
                if (isRewriteINI)
                {
                    ini.Clear();
                    MaskValPwd(ref ini, strpassword1, strpassword2, strpassword3, false);
                    WriteCustomData(ref ini, config, IsPasswordAdded, bExportexe, ViewMode);
                }

                // Only plain exports are logged to history, with the message text taken in
                // English.
                if (!bExportexe)
                    HistoryViewModel.WriteToLog(App.rm.GetString("L_LogExportConfig", new CultureInfo("en")), sPath);
            }
            catch (Exception ex)
            {
                // An exception from any step ends the export here and is shown to the user; the
                // SUCCESS below is still returned.
                global::CCTK.App.Instance.ShowWindowAlert(ex);
            }


            return STATUS.SUCCESS;
        }

        /// <summary>
        /// Writes each non-empty validation password under ValSetupPwd, ValSysPwd and ValHddPwd.
        /// Null or empty ones are skipped, so no empty key is written. With isNormalizeStrInput
        /// set, values containing a double quote go through NormalizeStringInput first.
        /// </summary>
        private static void MaskValPwd(ref CIni iniObj, string valsetuppwd, string valsyspwd, string valhddpwd, bool isNormalizeStrInput = false)
        {
            if (!string.IsNullOrEmpty(valsetuppwd))
            {
                if (isNormalizeStrInput)
                {
                    if (valsetuppwd.Contains("\""))
                    {
                        valsetuppwd = NormalizeStringInput(valsetuppwd);
                    }
                }
                iniObj.SetValue("cctk", "ValSetupPwd", valsetuppwd);
            }
            if (!string.IsNullOrEmpty(valsyspwd))
            {
                if (isNormalizeStrInput)
                {
                    if (valsyspwd.Contains("\""))
                    {
                        valsyspwd = NormalizeStringInput(valsyspwd);
                    }
                }
                iniObj.SetValue("cctk", "ValSysPwd", valsyspwd);
            }
            if (!string.IsNullOrEmpty(valhddpwd))
            {
                if (isNormalizeStrInput)
                {
                    if (valhddpwd.Contains("\""))
                    {
                        valhddpwd = NormalizeStringInput(valhddpwd);
                    }
                }
                iniObj.SetValue("cctk", "ValHddPwd", valhddpwd);
            }
        }
    }
}
