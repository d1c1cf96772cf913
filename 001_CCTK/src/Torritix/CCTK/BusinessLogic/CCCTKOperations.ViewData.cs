using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

#if DEBUG
    using System.Diagnostics;
#endif
using System.IO;
using CCTK;
using CCTK.DataClasses;

namespace Torritix.CCTK.BusinessLogic
{
    public partial class CCCTKOperations
    {
        public static STATUS LoadDescriptionAndCategory()
        {
            try
            {
                if (!IsInitialized)
                {
                    Initialize();
                }
                CacheOptionDescription.Clear();
                CacheCategories.Clear();
                string descfilename = string.Empty;
                string culture = System.Threading.Thread.CurrentThread.CurrentUICulture.Name.ToString();
                if (culture.ToLower().Contains("de"))
                {
                    descfilename = "OptionNames_de-DE.xml";
                }
                else if (culture.ToLower().Contains("es"))
                {
                    descfilename = "OptionNames_es-ES.xml";
                }
                else if (culture.ToLower().Contains("fr"))
                {
                    descfilename = "OptionNames_fr-FR.xml";
                }
                else if (culture.ToLower().Contains("it"))
                {
                    descfilename = "OptionNames_it-IT.xml";
                }
                else if (culture.ToLower().Contains("ja"))
                {
                    descfilename = "OptionNames_ja-JP.xml";
                }
                else if (culture.ToLower().Contains("nl"))
                {
                    descfilename = "OptionNames_nl-NL.xml";
                }
                else if (culture.ToLower().Contains("zh-cn"))
                {
                    descfilename = "OptionNames_zh-CN.xml";
                }
                else if (culture.ToLower().Contains("zh-hk"))
                {
                    descfilename = "OptionNames_zh-HK.xml";
                }
                else if (culture.ToLower().Contains("zh-tw"))
                {
                    descfilename = "OptionNames_zh-TW.xml";
                }
                else
                {
                    descfilename = "OptionNames.xml";
                }
                var configDescriptiontoload = LoadFromFile(Path.Combine(App.ExeDirectory, @"Localization\" + descfilename));

                foreach (XElement outer in configDescriptiontoload.Descendants("option_list"))
                {
                    foreach (XElement option_data in outer.Descendants("data"))
                    {
                        string option_name = option_data.Attribute("name").Value.ToString();
                        string option_description = option_data.Element("value").Value.ToString();
                        CacheOptionDescription.Add(option_name, option_description);
                    }
                }
                foreach (XElement category in configDescriptiontoload.Descendants("category_list"))
                {
                    foreach (XElement category_data in category.Descendants("data"))
                    {
                        string category_name = category_data.Attribute("name").Value.ToString();
                        string category_value = category_data.Element("value").Value.ToString();
                        CacheCategories.Add(category_name, category_value);
                    }
                }

            }
            catch (Exception exec)
            {
                App.Instance.ShowWindowAlert(exec);
            }
            return STATUS.SUCCESS;
        }

        public static STATUS LoadResDictionaryXml()
        {
            try
            {
                if (!IsInitialized)
                {
                    Initialize();
                }
                CacheOfOptionResourceStrings.Clear();
                XElement resdictionary;
                if (File.Exists(Path.Combine(App.ExeDirectory, resdictfilename)))
                {
                    resdictionary = LoadFromFile(Path.Combine(App.ExeDirectory, resdictfilename));
                }
                else
                {
                    resdictionary = LoadFromResource(resfoldername + "." + resdictfilename);
                }
                Option copyoption;
                Option pldmoption = null;
                foreach (XElement outer in resdictionary.Descendants("option_list"))
                {
                    foreach (XElement option_data in outer.Descendants("option"))
                    {
                        if (option_data.Parent.Name.ToString().CompareTo("sub_option_list") != 0)
                        {
                            string optionId = option_data.Attribute("option_id").Value.ToString();
                            if (CacheOfOptionResourceStrings.ContainsKey(optionId))
                            {
                                App.Instance.ShowWindowAlertFormat("L_DuplicateRESDictionaryXML", optionId);
                            }
                            else
                            {
                                copyoption = new Option();
                                copyoption.OptionId = optionId;
                                string optionName = option_data.Element("name").Value;
                                CacheOptionDescription.TryGetValue("OPTION_" + (optionId.ToUpper()) + "_D", out string descvalue);
                                CacheOptionDescription.TryGetValue("OPTION_" + (optionId.ToUpper()) + "_SD", out string sdesc);
                                if (descvalue != null && sdesc != null)
                                {
                                    copyoption.Name = optionName;
                                    descvalue = descvalue.Replace(@"\n", " ");
                                    sdesc = sdesc.Replace(@"\n", " ");
                                    copyoption.Description = descvalue;
                                    copyoption.DescriptionLong = descvalue;
                                    copyoption.DescriptionShort = sdesc;
                                    CacheOfOptionResourceStrings.Add(optionId, copyoption);
                                    if (option_data.Elements(PLDMALIAS).Any<XElement>())
                                    {
                                        string aliasOptionId = option_data.Element(PLDMALIAS).Value;
                                        pldmoption = new Option();
                                        pldmoption.OptionId = aliasOptionId;
                                        pldmoption.Name = aliasOptionId;
                                        pldmoption.Description = descvalue;
                                        pldmoption.DescriptionLong = descvalue;
                                        pldmoption.DescriptionShort = sdesc;
                                        CacheOfOptionResourceStrings.Add(aliasOptionId, pldmoption);
                                    }
                                }
                                else
                                {
#if DEBUG
                                    Debug.Print("String resource for an option not found");
#endif
                                }

                            }
                        }
                    }
                }
            }
            catch (Exception exec)
            {
                App.Instance.ShowWindowAlert(exec);
            }
            return STATUS.SUCCESS;
        }

        public static STATUS FormSystPassArgumentForGetProfiles(string pass)
        {
            Option option;
            string optionName = string.Empty;
            string optionCommandLine = string.Empty;
            STATUS retVal = STATUS.FAIL;
            try
            {
                if (IsConnProfileSet)
                {
                    optionName = "ConnectionProfile";
                    optionCommandLine = "ConnectionProfile";
                    string connectiontoset = LoadConnectionProfileXml($" ConnectionProfile --Get --ValSysPwd={pass}");
                    option = new Option();
                    option.OptionId = optionName;
                    option.CommandLine = optionCommandLine;
                    option.Name = optionCommandLine;
                    option.OptionName = optionCommandLine;
                    if (CacheBIOSConnectConnectionProfile.Count() > 0 && !string.IsNullOrEmpty(connectiontoset))
                    {
                        option.ValuetoSet = connectiontoset;
                        HostConnectProfileVal = connectiontoset;
                        option.InitialValue = _connectProfile;
                        option.ShouldBeExported = true;
                    }
                    else
                    {
                        option.ValuetoSet = __notSpecified;
                        option.InitialValue = string.Empty;
                    }
                    option.PossibleValues.Add(option.ValuetoSet, "optionName");
                    CacheOfHostSystemOptions.Add(optionName, option);
                    option.ShouldBeExported = true;
                    if (File.Exists(Path.Combine(UserDataPath, connprofile)))
                    {
                        File.Delete(Path.Combine(UserDataPath, connprofile));
                    }
                }

                if (IsCloudProfileSet)
                {
                    optionName = "CloudAppProfile";
                    optionCommandLine = "CloudAppProfile";
                    string cloudprofiletoget = LoadCloudAppProfileXml($" CloudAppProfile --Get --ValSysPwd={pass}");
                    option = new Option();
                    option.OptionId = optionName;
                    option.CommandLine = $"--{optionCommandLine}";
                    option.Name = optionCommandLine;
                    option.OptionName = optionCommandLine;
                    if (CacheBIOSConnectCloudAppProfile.Count() > 0 && !string.IsNullOrEmpty(cloudprofiletoget))
                    {
                        option.ValuetoSet = cloudprofiletoget;
                        HostCloudAppProfileVal = cloudprofiletoget;
                        option.InitialValue = _cloudProfile;
                    }
                    else
                    {
                        option.ValuetoSet = __notSpecified;
                        option.InitialValue = string.Empty;
                    }
                    option.PossibleValues.Add(option.ValuetoSet, "optionName");
                    CacheOfHostSystemOptions.Add(optionName, option);
                    if (File.Exists(Path.Combine(UserDataPath, cloudprofile)))
                    {
                        File.Delete(Path.Combine(UserDataPath, cloudprofile));
                    }
                }
                if (IsFotaProfileSet)
                {
                    optionName = "FotaProfile";
                    optionCommandLine = "FotaProfile";
                    string fotaprofiletoget = LoadFOTAProfileXml($" FotaProfile --Get --ValSysPwd={pass}");
                    option = new Option();
                    option.OptionId = optionName;
                    option.CommandLine = $"--{optionCommandLine}";
                    option.Name = optionCommandLine;
                    option.OptionName = optionCommandLine;
                    if (CacheBIOSConnectFOTAProfile.Count() > 0 && !string.IsNullOrEmpty(fotaprofiletoget))
                    {
                        option.ValuetoSet = fotaprofiletoget;
                        HostFOTAProfileVal = fotaprofiletoget;
                        option.InitialValue = _fotaProfile;
                    }
                    else
                    {
                        option.ValuetoSet = __notSpecified;
                        option.InitialValue = string.Empty;
                    }
                    option.PossibleValues.Add(option.ValuetoSet, "optionName");
                    CacheOfHostSystemOptions.Add(optionName, option);
                    if (File.Exists(Path.Combine(UserDataPath, fotaprofile)))
                    {
                        File.Delete(Path.Combine(UserDataPath, fotaprofile));
                    }
                }

                if (IsHttpProfileSet)
                {
                    optionName = "HttpBootProfile";
                    optionCommandLine = "HttpBootProfile";
                    string httpProfileData = LoadHttpBootProfileXml($" HttpBootProfile --Get --ValSysPwd={pass}");
                    option = new Option();
                    option.OptionId = optionName;
                    option.CommandLine = $"--{optionCommandLine}";
                    option.Name = optionCommandLine;
                    option.OptionName = optionCommandLine;
                    if (CacheBIOSConnectHttpBootProfile.Count() > 0 && !string.IsNullOrEmpty(httpProfileData))
                    {
                        option.ValuetoSet = httpProfileData;
                        HostHttpBootProfileVal = httpProfileData;
                        option.InitialValue = _httpbootProfile;
                    }
                    else
                    {
                        option.ValuetoSet = __notSpecified;
                        option.InitialValue = string.Empty;
                    }
                    option.PossibleValues.Add(option.ValuetoSet, "optionName");
                    CacheOfHostSystemOptions.Add(optionName, option);
                    if (File.Exists(Path.Combine(UserDataPath, httpprofile)))
                    {
                        File.Delete(Path.Combine(UserDataPath, httpprofile));
                    }
                }

                // Read CSOS Profile only on supported platforms
                if (IsCsosProfileSet)
                {
                    optionName = "CsosProfile";
                    optionCommandLine = "CsosProfile";
                    string csosProfileData = LoadCsosProfileXml($" CsosProfile --Get --ValSysPwd={pass}");

                    option = new Option();
                    option.OptionId = optionName;
                    option.CommandLine = $"--{optionCommandLine}";
                    option.Name = optionCommandLine;
                    option.OptionName = optionCommandLine;

                    if (CacheBIOSConnectCsosProfile.Count() > 0 && !string.IsNullOrEmpty(csosProfileData))
                    {
                        option.ValuetoSet = csosProfileData;
                        HostCSOSProfileVal = csosProfileData;
                        option.InitialValue = _csosProfile;
                    }
                    else
                    {
                        option.ValuetoSet = __notSpecified;
                        option.InitialValue = string.Empty;
                    }

                    option.PossibleValues.Add(option.ValuetoSet, "optionName");
                    CacheOfHostSystemOptions.Add(optionName, option);

                    if (File.Exists(Path.Combine(UserDataPath, csosprofile)))
                    {
                        File.Delete(Path.Combine(UserDataPath, csosprofile));
                    }
                }
            }
            catch (Exception)
            {
            }
            return retVal;
        }


        public static STATUS FormSetupPassArgumentForGetProfiles(string pass)
        {
            Option option;
            string optionName = string.Empty;
            string optionCommandLine = string.Empty;
            STATUS retVal = STATUS.FAIL;
            try
            {
                if (IsConnProfileSet)
                {
                    optionName = "ConnectionProfile";
                    optionCommandLine = "ConnectionProfile";
                    string connectiontoset = LoadConnectionProfileXml($" ConnectionProfile --Get --ValSetupPwd={pass}");
                    option = new Option();
                    option.OptionId = optionName;
                    option.CommandLine = optionCommandLine;
                    option.Name = optionCommandLine;
                    option.OptionName = optionCommandLine;
                    if (CacheBIOSConnectConnectionProfile.Count() > 0 && !string.IsNullOrEmpty(connectiontoset))
                    {
                        option.ValuetoSet = connectiontoset;
                        HostConnectProfileVal = connectiontoset;
                        option.InitialValue = _connectProfile;
                        option.ShouldBeExported = true;
                    }
                    else
                    {
                        option.ValuetoSet = __notSpecified;
                        option.InitialValue = string.Empty;
                    }
                    option.PossibleValues.Add(option.ValuetoSet, "optionName");
                    CacheOfHostSystemOptions.Add(optionName, option);
                    if (File.Exists(Path.Combine(UserDataPath, connprofile)))
                    {
                        File.Delete(Path.Combine(UserDataPath, connprofile));
                    }
                }
                if (IsCloudProfileSet)
                {
                    optionName = "CloudAppProfile";
                    optionCommandLine = "CloudAppProfile";
                    string cloudprofiletoget = LoadCloudAppProfileXml($" CloudAppProfile --Get --ValSetupPwd={pass}");
                    option = new Option();
                    option.OptionId = optionName;
                    option.CommandLine = $"--{optionCommandLine}";
                    option.Name = optionCommandLine;
                    option.OptionName = optionCommandLine;
                    if (CacheBIOSConnectCloudAppProfile.Count() > 0 && !string.IsNullOrEmpty(cloudprofiletoget))
                    {
                        option.ValuetoSet = cloudprofiletoget;
                        HostCloudAppProfileVal = cloudprofiletoget;
                        option.InitialValue = _cloudProfile;
                        option.ShouldBeExported = true;
                    }
                    else
                    {
                        option.ValuetoSet = __notSpecified;
                        option.InitialValue = string.Empty;
                    }
                    option.PossibleValues.Add(option.ValuetoSet, "optionName");
                    CacheOfHostSystemOptions.Add(optionName, option);
                    if (File.Exists(Path.Combine(UserDataPath, cloudprofile)))
                    {
                        File.Delete(Path.Combine(UserDataPath, cloudprofile));
                    }
                }
                if (IsFotaProfileSet)
                {
                    optionName = "FotaProfile";
                    optionCommandLine = "FotaProfile";
                    string fotaprofiletoget = LoadFOTAProfileXml($" FotaProfile --Get --ValSetupPwd={pass}");
                    option = new Option();
                    option.OptionId = optionName;
                    option.CommandLine = $"--{optionCommandLine}";
                    option.Name = optionCommandLine;
                    option.OptionName = optionCommandLine;
                    if (CacheBIOSConnectFOTAProfile.Count() > 0 && !string.IsNullOrEmpty(fotaprofiletoget))
                    {
                        option.ValuetoSet = fotaprofiletoget;
                        HostFOTAProfileVal = fotaprofiletoget;
                        option.InitialValue = _fotaProfile;
                    }
                    else
                    {
                        option.ValuetoSet = __notSpecified;
                        option.InitialValue = string.Empty;
                    }
                    option.PossibleValues.Add(option.ValuetoSet, "optionName");
                    CacheOfHostSystemOptions.Add(optionName, option);
                    if (File.Exists(Path.Combine(UserDataPath, fotaprofile)))
                    {
                        File.Delete(Path.Combine(UserDataPath, fotaprofile));
                    }
                }

                if (IsHttpProfileSet)
                {
                    optionName = "HttpBootProfile";
                    optionCommandLine = "HttpBootProfile";
                    string httpProfileData = LoadHttpBootProfileXml($" HttpBootProfile --Get --ValSetupPwd={pass}");
                    option = new Option();
                    option.OptionId = optionName;
                    option.CommandLine = $"--{optionCommandLine}";
                    option.Name = optionCommandLine;
                    option.OptionName = optionCommandLine;
                    if (CacheBIOSConnectHttpBootProfile.Count() > 0 && !string.IsNullOrEmpty(httpProfileData))
                    {
                        option.ValuetoSet = httpProfileData;
                        HostHttpBootProfileVal = httpProfileData;
                        option.InitialValue = _httpbootProfile;
                    }
                    else
                    {
                        option.ValuetoSet = __notSpecified;
                        option.InitialValue = string.Empty;
                    }
                    option.PossibleValues.Add(option.ValuetoSet, "optionName");
                    CacheOfHostSystemOptions.Add(optionName, option);
                    if (File.Exists(Path.Combine(UserDataPath, httpprofile)))
                    {
                        File.Delete(Path.Combine(UserDataPath, httpprofile));
                    }
                }

                if (IsCsosProfileSet)
                {
                    optionName = "CsosProfile";
                    optionCommandLine = "CsosProfile";
                    string csosProfileData = LoadCsosProfileXml($" CsosProfile --Get --ValSetupPwd={pass}");
                    option = new Option();
                    option.OptionId = optionName;
                    option.CommandLine = $"--{optionCommandLine}";
                    option.Name = optionCommandLine;
                    option.OptionName = optionCommandLine;
                    if (CacheBIOSConnectCsosProfile.Count() > 0 && !string.IsNullOrEmpty(csosProfileData))
                    {
                        option.ValuetoSet = csosProfileData;
                        HostCSOSProfileVal = csosProfileData;
                        option.InitialValue = _csosProfile;
                    }
                    else
                    {
                        option.ValuetoSet = __notSpecified;
                        option.InitialValue = string.Empty;
                    }
                    option.PossibleValues.Add(option.ValuetoSet, "optionName");
                    CacheOfHostSystemOptions.Add(optionName, option);
                    if (File.Exists(Path.Combine(UserDataPath, csosprofile)))
                    {
                        File.Delete(Path.Combine(UserDataPath, csosprofile));
                    }
                }
            }
            catch (Exception)
            {
            }
            return retVal;
        }
#region Host UI Operations
    
        public static ConfigInfo LoadHostViewData()
        {
            string keyLightcolor= "KeyboardBacklightColorList";
            ConfigInfo viewData = new ConfigInfo();
            string field = string.Empty;
            try
            {
                if (!IsInitialized)
                {
                    Initialize();
                }
                if (!IsLocalPackageTabCalled)
                {
                    if (IsSystemPwdRequired)
                    {
                        field = App.Instance.MainViewModel.PromptPasswordforProfiles();
                        if (!string.IsNullOrEmpty(field))
                        {
                            FormSystPassArgumentForGetProfiles(field);
                        }
                        IsLocalPackageTabCalled = true;
                    }
                    else if (IsSetupPwdRequired)
                    {
                        field = App.Instance.MainViewModel.PromptPasswordforProfiles();
                        if (!string.IsNullOrEmpty(field))
                        {
                            FormSetupPassArgumentForGetProfiles(field);
                        }
                        IsLocalPackageTabCalled = true;
                    }
                }

                foreach (KeyValuePair<string, Option> entry in CacheOfHostSystemOptions)
                {
                    string dictkey = entry.Key;
                    Option Parent_Base_Option = null;
                    Option option;
                    Option copyoption = null;
                    Option hostviewOption = null;
                    if (entry.Value.Dynamic_Attribute)
                    {
                        Option bios_Option = entry.Value;
                        hostviewOption = new Option(bios_Option);
                        hostviewOption.Alias = bios_Option.Name.ToLower();
                        string typeofOption = "Pre Enabled";
                        typeofOption = $"CATEGORY_{typeofOption.Replace(" ", "_").ToUpper()}";
                        string categoryvalue = string.Empty;
                        CacheCategories.TryGetValue(typeofOption, out categoryvalue);
                        hostviewOption.Category = categoryvalue;
                        CacheOptionDescription.TryGetValue("OPTION_DYNAMIC_D", out string descvalue);
                        CacheOptionDescription.TryGetValue("OPTION_DYNAMIC_SD", out string sdesc);
                        hostviewOption.Description = descvalue;
                        hostviewOption.DescriptionLong = descvalue;
                        hostviewOption.DescriptionShort = hostviewOption.Description = sdesc;
                        hostviewOption.InitialValue = bios_Option.InitialValue;
                        hostviewOption.ValuetoSet = bios_Option.ValuetoSet;
                        hostviewOption.ShouldBeExported = true;
                    }
                    else
                    {
                        if (CacheOfAllOptions.TryGetValue(dictkey, out Parent_Base_Option))
                        {
                            option = entry.Value;
                            hostviewOption = new Option(Parent_Base_Option);
                            hostviewOption.InitialValue = option.InitialValue;
                            hostviewOption.ValuetoSet = option.ValuetoSet;
                            hostviewOption.PossibleValues = option.PossibleValues;
                            if(hostviewOption.Name == "KeyboardBackLightColor")
                            {
                                hostviewOption.InitialValue = keyLightcolor;
                            }
                            hostviewOption.ShouldBeExported = true;
                        }
                        else
                        {
                            App.Instance.ShowWindowAlertFormat("L_ErrorMsg_SysCfgXMLNotFound", dictkey);
                            continue;
                        }
                    }

                    copyoption = null;
                    if (!entry.Value.Dynamic_Attribute)
                    {
                        if (CacheOfOptionResourceStrings.TryGetValue(hostviewOption.OptionId, out copyoption))
                        {
                            // Update the users's option desc with resource option's desc

                            if (copyoption != null)
                            {
                                hostviewOption.Name = copyoption.Name;
                                hostviewOption.Description = copyoption.Description;
                                hostviewOption.DescriptionLong = copyoption.DescriptionLong;
                                hostviewOption.DescriptionShort = copyoption.DescriptionShort;
                            }
                        }
                        else
                        {
                            App.Instance.ShowWindowAlertFormat("L_ErrorMsg_ResDictionaryNotFound", hostviewOption.OptionId);
                        }
                    }
                    viewData.OptionList.Add(hostviewOption.Clone());
                }
                viewData.BootConfig.BootConfigType = CacheOfHostActiveBootOrderType;
                viewData.BootConfig.LegacyBootSupport = CacheOfHostLegacyBootOrderSupport;
                viewData.BootConfig.ActiveBootType = CacheOfHostActiveBootOrderType;
                viewData.BootConfig.BootOrderLegacyList.AddRange(CacheOfHostLegacyBootOrder.Values);
                viewData.BootConfig.BootOrderUefiList.AddRange(CacheOfHostUefiBootOrder.Values);
                viewData.connectProfileConfig.connectProfileList.AddRange(CacheBIOSConnectConnectionProfile.Values);
                viewData.cloudProfileConfig.CloudProfileList.AddRange(CacheBIOSConnectCloudAppProfile.Values);
                viewData.fotaProfileConfig.FOTAProfileList.AddRange(CacheBIOSConnectFOTAProfile.Values);
                viewData.csosProfileConfig.CsosProfileList.AddRange(CacheBIOSConnectCsosProfile.Values);
                viewData.httpbootProfileConfig.HttpBootProfileList.AddRange(CacheBIOSConnectHttpBootProfile.Values);
                viewData.asmConfig.asmList.AddRange(CacheOfHostASM.Values);
                if (CacheOfHostAdvBattCfg.Count > 0)
                {
                    viewData.batConfig.advbatteryType = AdvBatteryType;
                    viewData.batConfig.batlist.AddRange(CacheOfHostAdvBattCfg.Values);

                }

                if (CacheOfHostPeakShiftCfg.Count > 0)
                {
                    viewData.peakshiftConfig.peakshiftType = PeakshiftType;
                    viewData.peakshiftConfig.peakshiftlist.AddRange(CacheOfHostPeakShiftCfg.Values);

                }
            }
            catch (Exception exec)
            {
                App.Instance.ShowWindowAlert(exec);
            }
            return viewData;
        }

        public static List<Option> LoadWizardPreviewData()
        {
            List<Option> wizardPreviewOptionlist = new List<Option>();           
            try
            {
                if (!IsInitialized)
                {
                    Initialize();
                }
                foreach (KeyValuePair<string, Option> entry in CacheOfHostSystemOptions)
                {
                    string dictKey = entry.Key;
                    Option changedOption = entry.Value;
                    
                    if (!CacheOfAllOptions.TryGetValue(dictKey, out Option Parent_Base_Option))
                    {
                        wizardPreviewOptionlist.Add(entry.Value.Clone());
                        continue;
                    }
                    changedOption.Description = Parent_Base_Option.Description;
                    changedOption.DescriptionLong = Parent_Base_Option.DescriptionLong;
                    changedOption.DescriptionShort = Parent_Base_Option.DescriptionShort;
                    changedOption.Category = Parent_Base_Option.Category;
                    changedOption.Type = Parent_Base_Option.Type;
                    wizardPreviewOptionlist.Add(entry.Value.Clone());

                }
            }
            catch (Exception exec)
            {
                App.Instance.ShowWindowAlert(exec);
            }
            return wizardPreviewOptionlist;

        }

        public static ConfigInfo LoadGenericViewData()
        {
            ConfigInfo viewData = new ConfigInfo();
            try
            {
                if (!IsInitialized)
                {
                    Initialize();
                }
                CacheABIOptions.Clear();
                foreach (Option option in CacheOfAllOptions.Values)
                {
                    if (!option.Type.ToUpper().Contains("READONLY"))
                    {

                        Option copyoption = new Option(option);
                        Option resoption = null;
                        // Search the XML document resource dictionary for the option to get the strings

                        if (CacheOfOptionResourceStrings.TryGetValue(copyoption.OptionId, out resoption))
                        {
                            // Update the system cfg.xml's desc with resource dict's desc

                            if (resoption != null)
                            {
                                copyoption.Name = resoption.Name;
                                copyoption.Description = resoption.Description;
                                copyoption.DescriptionLong = resoption.DescriptionLong;
                                copyoption.DescriptionShort = resoption.DescriptionShort;
                            }
                        }
                        else
                        {
                            App.Instance.ShowWindowAlertFormat("L_ErrorMsg_ResDictionaryNotFound", copyoption.OptionId);
                        }
                    viewData.OptionList.Add(copyoption.Clone());
                    }
                }
            }
            catch (Exception exec)
            {
                App.Instance.ShowWindowAlert(exec);
            }
            return viewData;
        }

#endregion Host UI Operations
    }
}
