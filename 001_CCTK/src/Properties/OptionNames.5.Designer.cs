namespace CCTK.Properties {
    
    
    public partial class OptionNames {
        
        public static string OPTION_SATA3_D {
            get {
                return ResourceManager.GetString("OPTION_SATA3_D", resourceCulture);
            }
        }
        
        public static string OPTION_SATA3_SD {
            get {
                return ResourceManager.GetString("OPTION_SATA3_SD", resourceCulture);
            }
        }
        
        public static string OPTION_SATA4_D {
            get {
                return ResourceManager.GetString("OPTION_SATA4_D", resourceCulture);
            }
        }
        
        public static string OPTION_SATA4_SD {
            get {
                return ResourceManager.GetString("OPTION_SATA4_SD", resourceCulture);
            }
        }
        
        public static string OPTION_SATA5_D {
            get {
                return ResourceManager.GetString("OPTION_SATA5_D", resourceCulture);
            }
        }
        
        public static string OPTION_SATA5_SD {
            get {
                return ResourceManager.GetString("OPTION_SATA5_SD", resourceCulture);
            }
        }
        
        public static string OPTION_SATA6_D {
            get {
                return ResourceManager.GetString("OPTION_SATA6_D", resourceCulture);
            }
        }
        
        public static string OPTION_SATA6_SD {
            get {
                return ResourceManager.GetString("OPTION_SATA6_SD", resourceCulture);
            }
        }
        
        public static string OPTION_SATA7_D {
            get {
                return ResourceManager.GetString("OPTION_SATA7_D", resourceCulture);
            }
        }
        
        public static string OPTION_SATA7_SD {
            get {
                return ResourceManager.GetString("OPTION_SATA7_SD", resourceCulture);
            }
        }
        
        public static string OPTION_SATA8_D {
            get {
                return ResourceManager.GetString("OPTION_SATA8_D", resourceCulture);
            }
        }
        
        public static string OPTION_SATA8_SD {
            get {
                return ResourceManager.GetString("OPTION_SATA8_SD", resourceCulture);
            }
        }
        
        public static string OPTION_SATACTRL_D {
            get {
                return ResourceManager.GetString("OPTION_SATACTRL_D", resourceCulture);
            }
        }
        
        public static string OPTION_SATACTRL_SD {
            get {
                return ResourceManager.GetString("OPTION_SATACTRL_SD", resourceCulture);
            }
        }
        
        public static string OPTION_SATADIPM_D {
            get {
                return ResourceManager.GetString("OPTION_SATADIPM_D", resourceCulture);
            }
        }
        
        public static string OPTION_SATADIPM_SD {
            get {
                return ResourceManager.GetString("OPTION_SATADIPM_SD", resourceCulture);
            }
        }
        
        public static string OPTION_SCNDIDEMAST_D {
            get {
                return ResourceManager.GetString("OPTION_SCNDIDEMAST_D", resourceCulture);
            }
        }
        
        public static string OPTION_SCNDIDEMAST_SD {
            get {
                return ResourceManager.GetString("OPTION_SCNDIDEMAST_SD", resourceCulture);
            }
        }
        
        public static string OPTION_SCNDIDESLAV_D {
            get {
                return ResourceManager.GetString("OPTION_SCNDIDESLAV_D", resourceCulture);
            }
        }
        
        public static string OPTION_SCNDIDESLAV_SD {
            get {
                return ResourceManager.GetString("OPTION_SCNDIDESLAV_SD", resourceCulture);
            }
        }
        
        public static string OPTION_SCSI3_D {
            get {
                return ResourceManager.GetString("OPTION_SCSI3_D", resourceCulture);
            }
        }
        
        public static string OPTION_SCSI3_SD {
            get {
                return ResourceManager.GetString("OPTION_SCSI3_SD", resourceCulture);
            }
        }
        
        public static string OPTION_SDCARD_D {
            get {
                return ResourceManager.GetString("OPTION_SDCARD_D", resourceCulture);
            }
        }
        
        public static string OPTION_SDCARD_SD {
            get {
                return ResourceManager.GetString("OPTION_SDCARD_SD", resourceCulture);
            }
        }
        
        public static string OPTION_SDCARDBOOT_D {
            get {
                return ResourceManager.GetString("OPTION_SDCARDBOOT_D", resourceCulture);
            }
        }
        
        public static string OPTION_SDCARDBOOT_SD {
            get {
                return ResourceManager.GetString("OPTION_SDCARDBOOT_SD", resourceCulture);
            }
        }
        
        public static string OPTION_SDCARDREADONLY_D {
            get {
                return ResourceManager.GetString("OPTION_SDCARDREADONLY_D", resourceCulture);
            }
        }
        
        public static string OPTION_SDCARDREADONLY_SD {
            get {
                return ResourceManager.GetString("OPTION_SDCARDREADONLY_SD", resourceCulture);
            }
        }
        
        public static string OPTION_SECUREBOOT_D {
            get {
                return ResourceManager.GetString("OPTION_SECUREBOOT_D", resourceCulture);
            }
        }
        
        public static string OPTION_SECUREBOOT_SD {
            get {
                return ResourceManager.GetString("OPTION_SECUREBOOT_SD", resourceCulture);
            }
        }
        
        public static string OPTION_SECUREBOOTMODE_D {
            get {
                return ResourceManager.GetString("OPTION_SECUREBOOTMODE_D", resourceCulture);
            }
        }
        
        public static string OPTION_SECUREBOOTMODE_SD {
            get {
                return ResourceManager.GetString("OPTION_SECUREBOOTMODE_SD", resourceCulture);
            }
        }
        
        public static string OPTION_SEDBLOCKSIDAUTHENTICATION_D {
            get {
                return ResourceManager.GetString("OPTION_SEDBLOCKSIDAUTHENTICATION_D", resourceCulture);
            }
        }
        
        public static string OPTION_SEDBLOCKSIDAUTHENTICATION_SD {
            get {
                return ResourceManager.GetString("OPTION_SEDBLOCKSIDAUTHENTICATION_SD", resourceCulture);
            }
        }
        
        public static string OPTION_SERIAL1_D {
            get {
                return ResourceManager.GetString("OPTION_SERIAL1_D", resourceCulture);
            }
        }
        
        public static string OPTION_SERIAL1_SD {
            get {
                return ResourceManager.GetString("OPTION_SERIAL1_SD", resourceCulture);
            }
        }
        
        public static string OPTION_SERIAL2_D {
            get {
                return ResourceManager.GetString("OPTION_SERIAL2_D", resourceCulture);
            }
        }
        
        public static string OPTION_SERIAL2_SD {
            get {
                return ResourceManager.GetString("OPTION_SERIAL2_SD", resourceCulture);
            }
        }
        
        public static string OPTION_SERIAL3_D {
            get {
                return ResourceManager.GetString("OPTION_SERIAL3_D", resourceCulture);
            }
        }
        
        public static string OPTION_SERIAL3_SD {
            get {
                return ResourceManager.GetString("OPTION_SERIAL3_SD", resourceCulture);
            }
        }
        
        public static string OPTION_SERIAL4_D {
            get {
                return ResourceManager.GetString("OPTION_SERIAL4_D", resourceCulture);
            }
        }
        
        public static string OPTION_SERIAL4_SD {
            get {
                return ResourceManager.GetString("OPTION_SERIAL4_SD", resourceCulture);
            }
        }
        
        public static string OPTION_SERIAL5_D {
            get {
                return ResourceManager.GetString("OPTION_SERIAL5_D", resourceCulture);
            }
        }
        
        public static string OPTION_SERIAL5_SD {
            get {
                return ResourceManager.GetString("OPTION_SERIAL5_SD", resourceCulture);
            }
        }
        
        public static string OPTION_SERIAL6_D {
            get {
                return ResourceManager.GetString("OPTION_SERIAL6_D", resourceCulture);
            }
        }
        
        public static string OPTION_SERIAL6_SD {
            get {
                return ResourceManager.GetString("OPTION_SERIAL6_SD", resourceCulture);
            }
        }
        
        public static string OPTION_SERIALCOMM_D {
            get {
                return ResourceManager.GetString("OPTION_SERIALCOMM_D", resourceCulture);
            }
        }
        
        public static string OPTION_SERIALCOMM_SD {
            get {
                return ResourceManager.GetString("OPTION_SERIALCOMM_SD", resourceCulture);
            }
        }
        
        public static string OPTION_SERR_D {
            get {
                return ResourceManager.GetString("OPTION_SERR_D", resourceCulture);
            }
        }
        
        public static string OPTION_SERR_SD {
            get {
                return ResourceManager.GetString("OPTION_SERR_SD", resourceCulture);
            }
        }
        
        public static string OPTION_SETUPPWD_D {
            get {
                return ResourceManager.GetString("OPTION_SETUPPWD_D", resourceCulture);
            }
        }
        
        public static string OPTION_SETUPPWD_SD {
            get {
                return ResourceManager.GetString("OPTION_SETUPPWD_SD", resourceCulture);
            }
        }
        
        public static string OPTION_SFPNIC_D {
            get {
                return ResourceManager.GetString("OPTION_SFPNIC_D", resourceCulture);
            }
        }
        
        public static string OPTION_SFPNIC_SD {
            get {
                return ResourceManager.GetString("OPTION_SFPNIC_SD", resourceCulture);
            }
        }
        
        public static string OPTION_SFUENABLED_D {
            get {
                return ResourceManager.GetString("OPTION_SFUENABLED_D", resourceCulture);
            }
        }
        
        public static string OPTION_SFUENABLED_SD {
            get {
                return ResourceManager.GetString("OPTION_SFUENABLED_SD", resourceCulture);
            }
        }
        
        public static string OPTION_SGXLAUNCHCONTROL_D {
            get {
                return ResourceManager.GetString("OPTION_SGXLAUNCHCONTROL_D", resourceCulture);
            }
        }
        
        public static string OPTION_SGXLAUNCHCONTROL_SD {
            get {
                return ResourceManager.GetString("OPTION_SGXLAUNCHCONTROL_SD", resourceCulture);
            }
        }
        
        public static string OPTION_SHA256_D {
            get {
                return ResourceManager.GetString("OPTION_SHA256_D", resourceCulture);
            }
        }
        
        public static string OPTION_SHA256_SD {
            get {
                return ResourceManager.GetString("OPTION_SHA256_SD", resourceCulture);
            }
        }
        
        public static string OPTION_SIGNOFLIFEBYAUDIO_D {
            get {
                return ResourceManager.GetString("OPTION_SIGNOFLIFEBYAUDIO_D", resourceCulture);
            }
        }
        
        public static string OPTION_SIGNOFLIFEBYAUDIO_SD {
            get {
                return ResourceManager.GetString("OPTION_SIGNOFLIFEBYAUDIO_SD", resourceCulture);
            }
        }
        
        public static string OPTION_SIGNOFLIFEBYDISPLAY_D {
            get {
                return ResourceManager.GetString("OPTION_SIGNOFLIFEBYDISPLAY_D", resourceCulture);
            }
        }
        
        public static string OPTION_SIGNOFLIFEBYDISPLAY_SD {
            get {
                return ResourceManager.GetString("OPTION_SIGNOFLIFEBYDISPLAY_SD", resourceCulture);
            }
        }
        
        public static string OPTION_SIGNOFLIFEBYKBDBACKLIGHT_D {
            get {
                return ResourceManager.GetString("OPTION_SIGNOFLIFEBYKBDBACKLIGHT_D", resourceCulture);
            }
        }
        
        public static string OPTION_SIGNOFLIFEBYKBDBACKLIGHT_SD {
            get {
                return ResourceManager.GetString("OPTION_SIGNOFLIFEBYKBDBACKLIGHT_SD", resourceCulture);
            }
        }
        
        public static string OPTION_SIGNOFLIFEBYLOGO_D {
            get {
                return ResourceManager.GetString("OPTION_SIGNOFLIFEBYLOGO_D", resourceCulture);
            }
        }
        
        public static string OPTION_SIGNOFLIFEBYLOGO_SD {
            get {
                return ResourceManager.GetString("OPTION_SIGNOFLIFEBYLOGO_SD", resourceCulture);
            }
        }
        
        public static string OPTION_SIGNOFLIFEINDICATION_D {
            get {
                return ResourceManager.GetString("OPTION_SIGNOFLIFEINDICATION_D", resourceCulture);
            }
        }
        
        public static string OPTION_SIGNOFLIFEINDICATION_SD {
            get {
                return ResourceManager.GetString("OPTION_SIGNOFLIFEINDICATION_SD", resourceCulture);
            }
        }
        
        public static string OPTION_SLEEPMODE_D {
            get {
                return ResourceManager.GetString("OPTION_SLEEPMODE_D", resourceCulture);
            }
        }
        
        public static string OPTION_SLEEPMODE_SD {
            get {
                return ResourceManager.GetString("OPTION_SLEEPMODE_SD", resourceCulture);
            }
        }
        
        public static string OPTION_SLICEBATTCHARGECFG_D {
            get {
                return ResourceManager.GetString("OPTION_SLICEBATTCHARGECFG_D", resourceCulture);
            }
        }
        
        public static string OPTION_SLICEBATTCHARGECFG_SD {
            get {
                return ResourceManager.GetString("OPTION_SLICEBATTCHARGECFG_SD", resourceCulture);
            }
        }
        
        public static string OPTION_SMA_D {
            get {
                return ResourceManager.GetString("OPTION_SMA_D", resourceCulture);
            }
        }
        
        public static string OPTION_SMA_SD {
            get {
                return ResourceManager.GetString("OPTION_SMA_SD", resourceCulture);
            }
        }
        
        public static string OPTION_SMARTCARDREADER_D {
            get {
                return ResourceManager.GetString("OPTION_SMARTCARDREADER_D", resourceCulture);
            }
        }
        
        public static string OPTION_SMARTCARDREADER_SD {
            get {
                return ResourceManager.GetString("OPTION_SMARTCARDREADER_SD", resourceCulture);
            }
        }
        
        public static string OPTION_SMARTCPU_D {
            get {
                return ResourceManager.GetString("OPTION_SMARTCPU_D", resourceCulture);
            }
        }
        
        public static string OPTION_SMARTCPU_SD {
            get {
                return ResourceManager.GetString("OPTION_SMARTCPU_SD", resourceCulture);
            }
        }
        
        public static string OPTION_SMARTERRORS_D {
            get {
                return ResourceManager.GetString("OPTION_SMARTERRORS_D", resourceCulture);
            }
        }
        
        public static string OPTION_SMARTERRORS_SD {
            get {
                return ResourceManager.GetString("OPTION_SMARTERRORS_SD", resourceCulture);
            }
        }
        
        public static string OPTION_SMMSECURITYMITIGATION_D {
            get {
                return ResourceManager.GetString("OPTION_SMMSECURITYMITIGATION_D", resourceCulture);
            }
        }
        
        public static string OPTION_SMMSECURITYMITIGATION_SD {
            get {
                return ResourceManager.GetString("OPTION_SMMSECURITYMITIGATION_SD", resourceCulture);
            }
        }
        
        public static string OPTION_SNOOPFILTER_D {
            get {
                return ResourceManager.GetString("OPTION_SNOOPFILTER_D", resourceCulture);
            }
        }
        
        public static string OPTION_SNOOPFILTER_SD {
            get {
                return ResourceManager.GetString("OPTION_SNOOPFILTER_SD", resourceCulture);
            }
        }
        
        public static string OPTION_SOFTGUARDEN_D {
            get {
                return ResourceManager.GetString("OPTION_SOFTGUARDEN_D", resourceCulture);
            }
        }
        
        public static string OPTION_SOFTGUARDEN_SD {
            get {
                return ResourceManager.GetString("OPTION_SOFTGUARDEN_SD", resourceCulture);
            }
        }
        
        public static string OPTION_SPEEDSHIFT_D {
            get {
                return ResourceManager.GetString("OPTION_SPEEDSHIFT_D", resourceCulture);
            }
        }
        
        public static string OPTION_SPEEDSHIFT_SD {
            get {
                return ResourceManager.GetString("OPTION_SPEEDSHIFT_SD", resourceCulture);
            }
        }
        
        public static string OPTION_SPEEDSTEP_D {
            get {
                return ResourceManager.GetString("OPTION_SPEEDSTEP_D", resourceCulture);
            }
        }
        
        public static string OPTION_SPEEDSTEP_SD {
            get {
                return ResourceManager.GetString("OPTION_SPEEDSTEP_SD", resourceCulture);
            }
        }
        
        public static string OPTION_SPLASHSCREEN_D {
            get {
                return ResourceManager.GetString("OPTION_SPLASHSCREEN_D", resourceCulture);
            }
        }
        
        public static string OPTION_SPLASHSCREEN_SD {
            get {
                return ResourceManager.GetString("OPTION_SPLASHSCREEN_SD", resourceCulture);
            }
        }
        
        public static string OPTION_SRIOV_D {
            get {
                return ResourceManager.GetString("OPTION_SRIOV_D", resourceCulture);
            }
        }
        
        public static string OPTION_SRIOV_SD {
            get {
                return ResourceManager.GetString("OPTION_SRIOV_SD", resourceCulture);
            }
        }
        
        public static string OPTION_STANDBYSTATE_D {
            get {
                return ResourceManager.GetString("OPTION_STANDBYSTATE_D", resourceCulture);
            }
        }
        
        public static string OPTION_STANDBYSTATE_SD {
            get {
                return ResourceManager.GetString("OPTION_STANDBYSTATE_SD", resourceCulture);
            }
        }
        
        public static string OPTION_STEALTHMODE_D {
            get {
                return ResourceManager.GetString("OPTION_STEALTHMODE_D", resourceCulture);
            }
        }
        
        public static string OPTION_STEALTHMODE_SD {
            get {
                return ResourceManager.GetString("OPTION_STEALTHMODE_SD", resourceCulture);
            }
        }
        
        public static string OPTION_STRONGPASSWORD_D {
            get {
                return ResourceManager.GetString("OPTION_STRONGPASSWORD_D", resourceCulture);
            }
        }
        
        public static string OPTION_STRONGPASSWORD_SD {
            get {
                return ResourceManager.GetString("OPTION_STRONGPASSWORD_SD", resourceCulture);
            }
        }
        
        public static string OPTION_SUPPORTASSISTOSRECOVERY_D {
            get {
                return ResourceManager.GetString("OPTION_SUPPORTASSISTOSRECOVERY_D", resourceCulture);
            }
        }
        
        public static string OPTION_SUPPORTASSISTOSRECOVERY_SD {
            get {
                return ResourceManager.GetString("OPTION_SUPPORTASSISTOSRECOVERY_SD", resourceCulture);
            }
        }
        
        public static string OPTION_SURROUNDVIEW_D {
            get {
                return ResourceManager.GetString("OPTION_SURROUNDVIEW_D", resourceCulture);
            }
        }
        
        public static string OPTION_SURROUNDVIEW_SD {
            get {
                return ResourceManager.GetString("OPTION_SURROUNDVIEW_SD", resourceCulture);
            }
        }
        
        public static string OPTION_SVCOS_D {
            get {
                return ResourceManager.GetString("OPTION_SVCOS_D", resourceCulture);
            }
        }
        
        public static string OPTION_SVCOS_SD {
            get {
                return ResourceManager.GetString("OPTION_SVCOS_SD", resourceCulture);
            }
        }
        
        public static string OPTION_SVCOSCLEAR_D {
            get {
                return ResourceManager.GetString("OPTION_SVCOSCLEAR_D", resourceCulture);
            }
        }
        
        public static string OPTION_SVCOSCLEAR_SD {
            get {
                return ResourceManager.GetString("OPTION_SVCOSCLEAR_SD", resourceCulture);
            }
        }
        
        public static string OPTION_SVCTAG_D {
            get {
                return ResourceManager.GetString("OPTION_SVCTAG_D", resourceCulture);
            }
        }
        
        public static string OPTION_SVCTAG_SD {
            get {
                return ResourceManager.GetString("OPTION_SVCTAG_SD", resourceCulture);
            }
        }
        
        public static string OPTION_SWITCHABLEGRAPHICS_D {
            get {
                return ResourceManager.GetString("OPTION_SWITCHABLEGRAPHICS_D", resourceCulture);
            }
        }
        
        public static string OPTION_SWITCHABLEGRAPHICS_SD {
            get {
                return ResourceManager.GetString("OPTION_SWITCHABLEGRAPHICS_SD", resourceCulture);
            }
        }
        
        public static string OPTION_SYSBATCHARGER_D {
            get {
                return ResourceManager.GetString("OPTION_SYSBATCHARGER_D", resourceCulture);
            }
        }
        
        public static string OPTION_SYSBATCHARGER_SD {
            get {
                return ResourceManager.GetString("OPTION_SYSBATCHARGER_SD", resourceCulture);
            }
        }
        
        public static string OPTION_SYSDEFAULTS_D {
            get {
                return ResourceManager.GetString("OPTION_SYSDEFAULTS_D", resourceCulture);
            }
        }
        
        public static string OPTION_SYSDEFAULTS_SD {
            get {
                return ResourceManager.GetString("OPTION_SYSDEFAULTS_SD", resourceCulture);
            }
        }
        
        public static string OPTION_SYSFANSPEED_D {
            get {
                return ResourceManager.GetString("OPTION_SYSFANSPEED_D", resourceCulture);
            }
        }
        
        public static string OPTION_SYSFANSPEED_SD {
            get {
                return ResourceManager.GetString("OPTION_SYSFANSPEED_SD", resourceCulture);
            }
        }
        
        public static string OPTION_SYSID_D {
            get {
                return ResourceManager.GetString("OPTION_SYSID_D", resourceCulture);
            }
        }
        
        public static string OPTION_SYSID_SD {
            get {
                return ResourceManager.GetString("OPTION_SYSID_SD", resourceCulture);
            }
        }
        
        public static string OPTION_SYSLOGOONIRST_D {
            get {
                return ResourceManager.GetString("OPTION_SYSLOGOONIRST_D", resourceCulture);
            }
        }
        
        public static string OPTION_SYSLOGOONIRST_SD {
            get {
                return ResourceManager.GetString("OPTION_SYSLOGOONIRST_SD", resourceCulture);
            }
        }
        
        public static string OPTION_SYSNAME_D {
            get {
                return ResourceManager.GetString("OPTION_SYSNAME_D", resourceCulture);
            }
        }
        
        public static string OPTION_SYSNAME_SD {
            get {
                return ResourceManager.GetString("OPTION_SYSNAME_SD", resourceCulture);
            }
        }
        
        public static string OPTION_SYSPWD_D {
            get {
                return ResourceManager.GetString("OPTION_SYSPWD_D", resourceCulture);
            }
        }
        
        public static string OPTION_SYSPWD_SD {
            get {
                return ResourceManager.GetString("OPTION_SYSPWD_SD", resourceCulture);
            }
        }
        
        public static string OPTION_SYSREV_D {
            get {
                return ResourceManager.GetString("OPTION_SYSREV_D", resourceCulture);
            }
        }
        
        public static string OPTION_SYSREV_SD {
            get {
                return ResourceManager.GetString("OPTION_SYSREV_SD", resourceCulture);
            }
        }
        
        public static string OPTION_TABLETBUTTONILLUMINATION_D {
            get {
                return ResourceManager.GetString("OPTION_TABLETBUTTONILLUMINATION_D", resourceCulture);
            }
        }
        
        public static string OPTION_TABLETBUTTONILLUMINATION_SD {
            get {
                return ResourceManager.GetString("OPTION_TABLETBUTTONILLUMINATION_SD", resourceCulture);
            }
        }
        
        public static string OPTION_TABLETBUTTONS_D {
            get {
                return ResourceManager.GetString("OPTION_TABLETBUTTONS_D", resourceCulture);
            }
        }
        
        public static string OPTION_TABLETBUTTONS_SD {
            get {
                return ResourceManager.GetString("OPTION_TABLETBUTTONS_SD", resourceCulture);
            }
        }
        
        public static string OPTION_TABLETBUTTONSTIMEOUTAC_D {
            get {
                return ResourceManager.GetString("OPTION_TABLETBUTTONSTIMEOUTAC_D", resourceCulture);
            }
        }
        
        public static string OPTION_TABLETBUTTONSTIMEOUTAC_SD {
            get {
                return ResourceManager.GetString("OPTION_TABLETBUTTONSTIMEOUTAC_SD", resourceCulture);
            }
        }
        
        public static string OPTION_TABLETBUTTONSTIMEOUTBATT_D {
            get {
                return ResourceManager.GetString("OPTION_TABLETBUTTONSTIMEOUTBATT_D", resourceCulture);
            }
        }
        
        public static string OPTION_TABLETBUTTONSTIMEOUTBATT_SD {
            get {
                return ResourceManager.GetString("OPTION_TABLETBUTTONSTIMEOUTBATT_SD", resourceCulture);
            }
        }
        
        public static string OPTION_TBTPCIEMODEAUTOSWITCH_D {
            get {
                return ResourceManager.GetString("OPTION_TBTPCIEMODEAUTOSWITCH_D", resourceCulture);
            }
        }
        
        public static string OPTION_TBTPCIEMODEAUTOSWITCH_SD {
            get {
                return ResourceManager.GetString("OPTION_TBTPCIEMODEAUTOSWITCH_SD", resourceCulture);
            }
        }
        
        public static string OPTION_TELEMETRYACCESSLVL_D {
            get {
                return ResourceManager.GetString("OPTION_TELEMETRYACCESSLVL_D", resourceCulture);
            }
        }
        
        public static string OPTION_TELEMETRYACCESSLVL_SD {
            get {
                return ResourceManager.GetString("OPTION_TELEMETRYACCESSLVL_SD", resourceCulture);
            }
        }
        
        public static string OPTION_TERTIDEMAST_D {
            get {
                return ResourceManager.GetString("OPTION_TERTIDEMAST_D", resourceCulture);
            }
        }
        
        public static string OPTION_TERTIDEMAST_SD {
            get {
                return ResourceManager.GetString("OPTION_TERTIDEMAST_SD", resourceCulture);
            }
        }
        
        public static string OPTION_TERTIDESLAV_D {
            get {
                return ResourceManager.GetString("OPTION_TERTIDESLAV_D", resourceCulture);
            }
        }
        
        public static string OPTION_TERTIDESLAV_SD {
            get {
                return ResourceManager.GetString("OPTION_TERTIDESLAV_SD", resourceCulture);
            }
        }
        
        public static string OPTION_THERMALLOGCLEAR_D {
            get {
                return ResourceManager.GetString("OPTION_THERMALLOGCLEAR_D", resourceCulture);
            }
        }
        
        public static string OPTION_THERMALLOGCLEAR_SD {
            get {
                return ResourceManager.GetString("OPTION_THERMALLOGCLEAR_SD", resourceCulture);
            }
        }
        
        public static string OPTION_THERMALMANAGEMENT_D {
            get {
                return ResourceManager.GetString("OPTION_THERMALMANAGEMENT_D", resourceCulture);
            }
        }
        
        public static string OPTION_THERMALMANAGEMENT_SD {
            get {
                return ResourceManager.GetString("OPTION_THERMALMANAGEMENT_SD", resourceCulture);
            }
        }
        
        public static string OPTION_THUNDERBOLTBOOT_D {
            get {
                return ResourceManager.GetString("OPTION_THUNDERBOLTBOOT_D", resourceCulture);
            }
        }
        
        public static string OPTION_THUNDERBOLTBOOT_SD {
            get {
                return ResourceManager.GetString("OPTION_THUNDERBOLTBOOT_SD", resourceCulture);
            }
        }
        
        public static string OPTION_THUNDERBOLTPORTS_D {
            get {
                return ResourceManager.GetString("OPTION_THUNDERBOLTPORTS_D", resourceCulture);
            }
        }
        
        public static string OPTION_THUNDERBOLTPORTS_SD {
            get {
                return ResourceManager.GetString("OPTION_THUNDERBOLTPORTS_SD", resourceCulture);
            }
        }
        
        public static string OPTION_THUNDERBOLTPREBOOT_D {
            get {
                return ResourceManager.GetString("OPTION_THUNDERBOLTPREBOOT_D", resourceCulture);
            }
        }
        
        public static string OPTION_THUNDERBOLTPREBOOT_SD {
            get {
                return ResourceManager.GetString("OPTION_THUNDERBOLTPREBOOT_SD", resourceCulture);
            }
        }
        
        public static string OPTION_THUNDERBOLTSECLVL_D {
            get {
                return ResourceManager.GetString("OPTION_THUNDERBOLTSECLVL_D", resourceCulture);
            }
        }
        
        public static string OPTION_THUNDERBOLTSECLVL_SD {
            get {
                return ResourceManager.GetString("OPTION_THUNDERBOLTSECLVL_SD", resourceCulture);
            }
        }
        
        public static string OPTION_TOKEN_D {
            get {
                return ResourceManager.GetString("OPTION_TOKEN_D", resourceCulture);
            }
        }
        
        public static string OPTION_TOKEN_SD {
            get {
                return ResourceManager.GetString("OPTION_TOKEN_SD", resourceCulture);
            }
        }
        
        public static string OPTION_TOUCHSCREEN_D {
            get {
                return ResourceManager.GetString("OPTION_TOUCHSCREEN_D", resourceCulture);
            }
        }
        
        public static string OPTION_TOUCHSCREEN_SD {
            get {
                return ResourceManager.GetString("OPTION_TOUCHSCREEN_SD", resourceCulture);
            }
        }
        
        public static string OPTION_TPMACTIVATION_D {
            get {
                return ResourceManager.GetString("OPTION_TPMACTIVATION_D", resourceCulture);
            }
        }
        
        public static string OPTION_TPMACTIVATION_SD {
            get {
                return ResourceManager.GetString("OPTION_TPMACTIVATION_SD", resourceCulture);
            }
        }
        
        public static string OPTION_TPMPPIACPI_D {
            get {
                return ResourceManager.GetString("OPTION_TPMPPIACPI_D", resourceCulture);
            }
        }
        
        public static string OPTION_TPMPPIACPI_SD {
            get {
                return ResourceManager.GetString("OPTION_TPMPPIACPI_SD", resourceCulture);
            }
        }
        
        public static string OPTION_TPMPPICLEAROVERRIDE_D {
            get {
                return ResourceManager.GetString("OPTION_TPMPPICLEAROVERRIDE_D", resourceCulture);
            }
        }
        
        public static string OPTION_TPMPPICLEAROVERRIDE_SD {
            get {
                return ResourceManager.GetString("OPTION_TPMPPICLEAROVERRIDE_SD", resourceCulture);
            }
        }
        
        public static string OPTION_TPMPPIDPO_D {
            get {
                return ResourceManager.GetString("OPTION_TPMPPIDPO_D", resourceCulture);
            }
        }
        
        public static string OPTION_TPMPPIDPO_SD {
            get {
                return ResourceManager.GetString("OPTION_TPMPPIDPO_SD", resourceCulture);
            }
        }
        
        public static string OPTION_TPMPPIPO_D {
            get {
                return ResourceManager.GetString("OPTION_TPMPPIPO_D", resourceCulture);
            }
        }
        
        public static string OPTION_TPMPPIPO_SD {
            get {
                return ResourceManager.GetString("OPTION_TPMPPIPO_SD", resourceCulture);
            }
        }
        
        public static string OPTION_TPMSECURITY_D {
            get {
                return ResourceManager.GetString("OPTION_TPMSECURITY_D", resourceCulture);
            }
        }
        
        public static string OPTION_TPMSECURITY_SD {
            get {
                return ResourceManager.GetString("OPTION_TPMSECURITY_SD", resourceCulture);
            }
        }
        
        public static string OPTION_TRUSTEXECUTION_D {
            get {
                return ResourceManager.GetString("OPTION_TRUSTEXECUTION_D", resourceCulture);
            }
        }
        
        public static string OPTION_TRUSTEXECUTION_SD {
            get {
                return ResourceManager.GetString("OPTION_TRUSTEXECUTION_SD", resourceCulture);
            }
        }
        
        public static string OPTION_TURBOMODE_D {
            get {
                return ResourceManager.GetString("OPTION_TURBOMODE_D", resourceCulture);
            }
        }
        
        public static string OPTION_TURBOMODE_SD {
            get {
                return ResourceManager.GetString("OPTION_TURBOMODE_SD", resourceCulture);
            }
        }
        
        public static string OPTION_TYPECPOWER_D {
            get {
                return ResourceManager.GetString("OPTION_TYPECPOWER_D", resourceCulture);
            }
        }
        
        public static string OPTION_TYPECPOWER_SD {
            get {
                return ResourceManager.GetString("OPTION_TYPECPOWER_SD", resourceCulture);
            }
        }
        
        public static string OPTION_UARTPOWERDOWN_D {
            get {
                return ResourceManager.GetString("OPTION_UARTPOWERDOWN_D", resourceCulture);
            }
        }
        
        public static string OPTION_UARTPOWERDOWN_SD {
            get {
                return ResourceManager.GetString("OPTION_UARTPOWERDOWN_SD", resourceCulture);
            }
        }
    }
}
