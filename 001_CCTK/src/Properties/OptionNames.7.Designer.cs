namespace CCTK.Properties {
    public partial class OptionNames {
        
        public static string OPTION_WIRELESSSWITCHCELLULARCTRL_D {
            get {
                return ResourceManager.GetString("OPTION_WIRELESSSWITCHCELLULARCTRL_D", resourceCulture);
            }
        }
        
        public static string OPTION_WIRELESSSWITCHCELLULARCTRL_SD {
            get {
                return ResourceManager.GetString("OPTION_WIRELESSSWITCHCELLULARCTRL_SD", resourceCulture);
            }
        }
        
        public static string OPTION_WIRELESSSWITCHCHANGES_D {
            get {
                return ResourceManager.GetString("OPTION_WIRELESSSWITCHCHANGES_D", resourceCulture);
            }
        }
        
        public static string OPTION_WIRELESSSWITCHCHANGES_SD {
            get {
                return ResourceManager.GetString("OPTION_WIRELESSSWITCHCHANGES_SD", resourceCulture);
            }
        }
        
        public static string OPTION_WIRELESSSWITCHGPS_D {
            get {
                return ResourceManager.GetString("OPTION_WIRELESSSWITCHGPS_D", resourceCulture);
            }
        }
        
        public static string OPTION_WIRELESSSWITCHGPS_SD {
            get {
                return ResourceManager.GetString("OPTION_WIRELESSSWITCHGPS_SD", resourceCulture);
            }
        }
        
        public static string OPTION_WIRELESSSWITCHUWB_D {
            get {
                return ResourceManager.GetString("OPTION_WIRELESSSWITCHUWB_D", resourceCulture);
            }
        }
        
        public static string OPTION_WIRELESSSWITCHUWB_SD {
            get {
                return ResourceManager.GetString("OPTION_WIRELESSSWITCHUWB_SD", resourceCulture);
            }
        }
        
        public static string OPTION_WIRELESSSWITCHWIGIGCTRL_D {
            get {
                return ResourceManager.GetString("OPTION_WIRELESSSWITCHWIGIGCTRL_D", resourceCulture);
            }
        }
        
        public static string OPTION_WIRELESSSWITCHWIGIGCTRL_SD {
            get {
                return ResourceManager.GetString("OPTION_WIRELESSSWITCHWIGIGCTRL_SD", resourceCulture);
            }
        }
        
        public static string OPTION_WIRELESSSWITCHWLANCTRL_D {
            get {
                return ResourceManager.GetString("OPTION_WIRELESSSWITCHWLANCTRL_D", resourceCulture);
            }
        }
        
        public static string OPTION_WIRELESSSWITCHWLANCTRL_SD {
            get {
                return ResourceManager.GetString("OPTION_WIRELESSSWITCHWLANCTRL_SD", resourceCulture);
            }
        }
        
        public static string OPTION_WIRELESSUWB_D {
            get {
                return ResourceManager.GetString("OPTION_WIRELESSUWB_D", resourceCulture);
            }
        }
        
        public static string OPTION_WIRELESSUWB_SD {
            get {
                return ResourceManager.GetString("OPTION_WIRELESSUWB_SD", resourceCulture);
            }
        }
        
        public static string OPTION_WIRELESSWITCHNLANCTRL_D {
            get {
                return ResourceManager.GetString("OPTION_WIRELESSWITCHNLANCTRL_D", resourceCulture);
            }
        }
        
        public static string OPTION_WIRELESSWITCHNLANCTRL_SD {
            get {
                return ResourceManager.GetString("OPTION_WIRELESSWITCHNLANCTRL_SD", resourceCulture);
            }
        }
        
        public static string OPTION_WIRELESSWWAN_D {
            get {
                return ResourceManager.GetString("OPTION_WIRELESSWWAN_D", resourceCulture);
            }
        }
        
        public static string OPTION_WIRELESSWWAN_SD {
            get {
                return ResourceManager.GetString("OPTION_WIRELESSWWAN_SD", resourceCulture);
            }
        }
        
        public static string OPTION_WLANAUTOSENSE_D {
            get {
                return ResourceManager.GetString("OPTION_WLANAUTOSENSE_D", resourceCulture);
            }
        }
        
        public static string OPTION_WLANAUTOSENSE_SD {
            get {
                return ResourceManager.GetString("OPTION_WLANAUTOSENSE_SD", resourceCulture);
            }
        }
        
        public static string OPTION_WLANREGIONCODE_D {
            get {
                return ResourceManager.GetString("OPTION_WLANREGIONCODE_D", resourceCulture);
            }
        }
        
        public static string OPTION_WLANREGIONCODE_SD {
            get {
                return ResourceManager.GetString("OPTION_WLANREGIONCODE_SD", resourceCulture);
            }
        }
        
        public static string OPTION_WWANAUTOSENSE_D {
            get {
                return ResourceManager.GetString("OPTION_WWANAUTOSENSE_D", resourceCulture);
            }
        }
        
        public static string OPTION_WWANAUTOSENSE_SD {
            get {
                return ResourceManager.GetString("OPTION_WWANAUTOSENSE_SD", resourceCulture);
            }
        }
        
        public static string OPTION_WWANBUSMODE_D {
            get {
                return ResourceManager.GetString("OPTION_WWANBUSMODE_D", resourceCulture);
            }
        }
        
        public static string OPTION_WWANBUSMODE_SD {
            get {
                return ResourceManager.GetString("OPTION_WWANBUSMODE_SD", resourceCulture);
            }
        }
        
        public static string OPTION_WXANRADIO_D {
            get {
                return ResourceManager.GetString("OPTION_WXANRADIO_D", resourceCulture);
            }
        }
        
        public static string OPTION_WXANRADIO_SD {
            get {
                return ResourceManager.GetString("OPTION_WXANRADIO_SD", resourceCulture);
            }
        }
        
        public static string OPTION_WYSEP25ACCESS_D {
            get {
                return ResourceManager.GetString("OPTION_WYSEP25ACCESS_D", resourceCulture);
            }
        }
        
        public static string OPTION_WYSEP25ACCESS_SD {
            get {
                return ResourceManager.GetString("OPTION_WYSEP25ACCESS_SD", resourceCulture);
            }
        }
        
        public static string OPTION_XML_D {
            get {
                return ResourceManager.GetString("OPTION_XML_D", resourceCulture);
            }
        }
        
        public static string OPTION_XML_SD {
            get {
                return ResourceManager.GetString("OPTION_XML_SD", resourceCulture);
            }
        }
        
        public static string OPTION_ZIGBEE_D {
            get {
                return ResourceManager.GetString("OPTION_ZIGBEE_D", resourceCulture);
            }
        }
        
        public static string OPTION_ZIGBEE_SD {
            get {
                return ResourceManager.GetString("OPTION_ZIGBEE_SD", resourceCulture);
            }
        }
    }
}
