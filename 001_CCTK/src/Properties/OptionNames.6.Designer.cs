namespace CCTK.Properties {
    public partial class OptionNames {
        
        public static string OPTION_UEFIBOOTPATHSECURITY_D {
            get {
                return ResourceManager.GetString("OPTION_UEFIBOOTPATHSECURITY_D", resourceCulture);
            }
        }
        
        public static string OPTION_UEFIBOOTPATHSECURITY_SD {
            get {
                return ResourceManager.GetString("OPTION_UEFIBOOTPATHSECURITY_SD", resourceCulture);
            }
        }
        
        public static string OPTION_UEFINWSTACK_D {
            get {
                return ResourceManager.GetString("OPTION_UEFINWSTACK_D", resourceCulture);
            }
        }
        
        public static string OPTION_UEFINWSTACK_SD {
            get {
                return ResourceManager.GetString("OPTION_UEFINWSTACK_SD", resourceCulture);
            }
        }
        
        public static string OPTION_UNIVERSALCONNECT_D {
            get {
                return ResourceManager.GetString("OPTION_UNIVERSALCONNECT_D", resourceCulture);
            }
        }
        
        public static string OPTION_UNIVERSALCONNECT_SD {
            get {
                return ResourceManager.GetString("OPTION_UNIVERSALCONNECT_SD", resourceCulture);
            }
        }
        
        public static string OPTION_UNOBTRUSIVEMODE_D {
            get {
                return ResourceManager.GetString("OPTION_UNOBTRUSIVEMODE_D", resourceCulture);
            }
        }
        
        public static string OPTION_UNOBTRUSIVEMODE_SD {
            get {
                return ResourceManager.GetString("OPTION_UNOBTRUSIVEMODE_SD", resourceCulture);
            }
        }
        
        public static string OPTION_USB_D {
            get {
                return ResourceManager.GetString("OPTION_USB_D", resourceCulture);
            }
        }
        
        public static string OPTION_USB_SD {
            get {
                return ResourceManager.GetString("OPTION_USB_SD", resourceCulture);
            }
        }
        
        public static string OPTION_USB30_D {
            get {
                return ResourceManager.GetString("OPTION_USB30_D", resourceCulture);
            }
        }
        
        public static string OPTION_USB30_SD {
            get {
                return ResourceManager.GetString("OPTION_USB30_SD", resourceCulture);
            }
        }
        
        public static string OPTION_USBCTL_D {
            get {
                return ResourceManager.GetString("OPTION_USBCTL_D", resourceCulture);
            }
        }
        
        public static string OPTION_USBCTL_SD {
            get {
                return ResourceManager.GetString("OPTION_USBCTL_SD", resourceCulture);
            }
        }
        
        public static string OPTION_USBEMU_D {
            get {
                return ResourceManager.GetString("OPTION_USBEMU_D", resourceCulture);
            }
        }
        
        public static string OPTION_USBEMU_SD {
            get {
                return ResourceManager.GetString("OPTION_USBEMU_SD", resourceCulture);
            }
        }
        
        public static string OPTION_USBEMUNOUSBBOOT_D {
            get {
                return ResourceManager.GetString("OPTION_USBEMUNOUSBBOOT_D", resourceCulture);
            }
        }
        
        public static string OPTION_USBEMUNOUSBBOOT_SD {
            get {
                return ResourceManager.GetString("OPTION_USBEMUNOUSBBOOT_SD", resourceCulture);
            }
        }
        
        public static string OPTION_USBFLASH_D {
            get {
                return ResourceManager.GetString("OPTION_USBFLASH_D", resourceCulture);
            }
        }
        
        public static string OPTION_USBFLASH_SD {
            get {
                return ResourceManager.GetString("OPTION_USBFLASH_SD", resourceCulture);
            }
        }
        
        public static string OPTION_USBGPSCOEXISTENCE_D {
            get {
                return ResourceManager.GetString("OPTION_USBGPSCOEXISTENCE_D", resourceCulture);
            }
        }
        
        public static string OPTION_USBGPSCOEXISTENCE_SD {
            get {
                return ResourceManager.GetString("OPTION_USBGPSCOEXISTENCE_SD", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORT07_D {
            get {
                return ResourceManager.GetString("OPTION_USBPORT07_D", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORT07_SD {
            get {
                return ResourceManager.GetString("OPTION_USBPORT07_SD", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORT08_D {
            get {
                return ResourceManager.GetString("OPTION_USBPORT08_D", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORT08_SD {
            get {
                return ResourceManager.GetString("OPTION_USBPORT08_SD", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORT09_D {
            get {
                return ResourceManager.GetString("OPTION_USBPORT09_D", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORT09_SD {
            get {
                return ResourceManager.GetString("OPTION_USBPORT09_SD", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORT12_D {
            get {
                return ResourceManager.GetString("OPTION_USBPORT12_D", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORT12_SD {
            get {
                return ResourceManager.GetString("OPTION_USBPORT12_SD", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORT13_D {
            get {
                return ResourceManager.GetString("OPTION_USBPORT13_D", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORT13_SD {
            get {
                return ResourceManager.GetString("OPTION_USBPORT13_SD", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORT14_D {
            get {
                return ResourceManager.GetString("OPTION_USBPORT14_D", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORT14_SD {
            get {
                return ResourceManager.GetString("OPTION_USBPORT14_SD", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORT15_D {
            get {
                return ResourceManager.GetString("OPTION_USBPORT15_D", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORT15_SD {
            get {
                return ResourceManager.GetString("OPTION_USBPORT15_SD", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORT16_D {
            get {
                return ResourceManager.GetString("OPTION_USBPORT16_D", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORT16_SD {
            get {
                return ResourceManager.GetString("OPTION_USBPORT16_SD", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORT17_D {
            get {
                return ResourceManager.GetString("OPTION_USBPORT17_D", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORT17_SD {
            get {
                return ResourceManager.GetString("OPTION_USBPORT17_SD", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORT18_D {
            get {
                return ResourceManager.GetString("OPTION_USBPORT18_D", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORT18_SD {
            get {
                return ResourceManager.GetString("OPTION_USBPORT18_SD", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORT19_D {
            get {
                return ResourceManager.GetString("OPTION_USBPORT19_D", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORT19_SD {
            get {
                return ResourceManager.GetString("OPTION_USBPORT19_SD", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORT24_D {
            get {
                return ResourceManager.GetString("OPTION_USBPORT24_D", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORT24_SD {
            get {
                return ResourceManager.GetString("OPTION_USBPORT24_SD", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORT25_D {
            get {
                return ResourceManager.GetString("OPTION_USBPORT25_D", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORT25_SD {
            get {
                return ResourceManager.GetString("OPTION_USBPORT25_SD", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORT26_D {
            get {
                return ResourceManager.GetString("OPTION_USBPORT26_D", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORT26_SD {
            get {
                return ResourceManager.GetString("OPTION_USBPORT26_SD", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORT27_D {
            get {
                return ResourceManager.GetString("OPTION_USBPORT27_D", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORT27_SD {
            get {
                return ResourceManager.GetString("OPTION_USBPORT27_SD", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORT28_D {
            get {
                return ResourceManager.GetString("OPTION_USBPORT28_D", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORT28_SD {
            get {
                return ResourceManager.GetString("OPTION_USBPORT28_SD", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORT29_D {
            get {
                return ResourceManager.GetString("OPTION_USBPORT29_D", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORT29_SD {
            get {
                return ResourceManager.GetString("OPTION_USBPORT29_SD", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORTS_D {
            get {
                return ResourceManager.GetString("OPTION_USBPORTS_D", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORTS_SD {
            get {
                return ResourceManager.GetString("OPTION_USBPORTS_SD", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORTSEXTERNAL_D {
            get {
                return ResourceManager.GetString("OPTION_USBPORTSEXTERNAL_D", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORTSEXTERNAL_SD {
            get {
                return ResourceManager.GetString("OPTION_USBPORTSEXTERNAL_SD", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORTSFRONT_D {
            get {
                return ResourceManager.GetString("OPTION_USBPORTSFRONT_D", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORTSFRONT_SD {
            get {
                return ResourceManager.GetString("OPTION_USBPORTSFRONT_SD", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORTSFRONT1_D {
            get {
                return ResourceManager.GetString("OPTION_USBPORTSFRONT1_D", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORTSFRONT1_SD {
            get {
                return ResourceManager.GetString("OPTION_USBPORTSFRONT1_SD", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORTSFRONT2_D {
            get {
                return ResourceManager.GetString("OPTION_USBPORTSFRONT2_D", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORTSFRONT2_SD {
            get {
                return ResourceManager.GetString("OPTION_USBPORTSFRONT2_SD", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORTSFRONT3_D {
            get {
                return ResourceManager.GetString("OPTION_USBPORTSFRONT3_D", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORTSFRONT3_SD {
            get {
                return ResourceManager.GetString("OPTION_USBPORTSFRONT3_SD", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORTSFRONT30_D {
            get {
                return ResourceManager.GetString("OPTION_USBPORTSFRONT30_D", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORTSFRONT30_SD {
            get {
                return ResourceManager.GetString("OPTION_USBPORTSFRONT30_SD", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORTSFRONT4_D {
            get {
                return ResourceManager.GetString("OPTION_USBPORTSFRONT4_D", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORTSFRONT4_SD {
            get {
                return ResourceManager.GetString("OPTION_USBPORTSFRONT4_SD", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORTSINTERNAL_D {
            get {
                return ResourceManager.GetString("OPTION_USBPORTSINTERNAL_D", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORTSINTERNAL_SD {
            get {
                return ResourceManager.GetString("OPTION_USBPORTSINTERNAL_SD", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORTSINTERNAL1_D {
            get {
                return ResourceManager.GetString("OPTION_USBPORTSINTERNAL1_D", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORTSINTERNAL1_SD {
            get {
                return ResourceManager.GetString("OPTION_USBPORTSINTERNAL1_SD", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORTSINTERNAL2_D {
            get {
                return ResourceManager.GetString("OPTION_USBPORTSINTERNAL2_D", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORTSINTERNAL2_SD {
            get {
                return ResourceManager.GetString("OPTION_USBPORTSINTERNAL2_SD", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORTSREAR_D {
            get {
                return ResourceManager.GetString("OPTION_USBPORTSREAR_D", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORTSREAR_SD {
            get {
                return ResourceManager.GetString("OPTION_USBPORTSREAR_SD", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORTSREAR1_D {
            get {
                return ResourceManager.GetString("OPTION_USBPORTSREAR1_D", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORTSREAR1_SD {
            get {
                return ResourceManager.GetString("OPTION_USBPORTSREAR1_SD", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORTSREAR2_D {
            get {
                return ResourceManager.GetString("OPTION_USBPORTSREAR2_D", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORTSREAR2_SD {
            get {
                return ResourceManager.GetString("OPTION_USBPORTSREAR2_SD", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORTSREAR3_D {
            get {
                return ResourceManager.GetString("OPTION_USBPORTSREAR3_D", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORTSREAR3_SD {
            get {
                return ResourceManager.GetString("OPTION_USBPORTSREAR3_SD", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORTSREAR30_D {
            get {
                return ResourceManager.GetString("OPTION_USBPORTSREAR30_D", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORTSREAR30_SD {
            get {
                return ResourceManager.GetString("OPTION_USBPORTSREAR30_SD", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORTSREAR4_D {
            get {
                return ResourceManager.GetString("OPTION_USBPORTSREAR4_D", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORTSREAR4_SD {
            get {
                return ResourceManager.GetString("OPTION_USBPORTSREAR4_SD", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORTSREAR5_D {
            get {
                return ResourceManager.GetString("OPTION_USBPORTSREAR5_D", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORTSREAR5_SD {
            get {
                return ResourceManager.GetString("OPTION_USBPORTSREAR5_SD", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORTSREAR6_D {
            get {
                return ResourceManager.GetString("OPTION_USBPORTSREAR6_D", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORTSREAR6_SD {
            get {
                return ResourceManager.GetString("OPTION_USBPORTSREAR6_SD", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORTSREAR7_D {
            get {
                return ResourceManager.GetString("OPTION_USBPORTSREAR7_D", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORTSREAR7_SD {
            get {
                return ResourceManager.GetString("OPTION_USBPORTSREAR7_SD", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORTSSIDE_D {
            get {
                return ResourceManager.GetString("OPTION_USBPORTSSIDE_D", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORTSSIDE_SD {
            get {
                return ResourceManager.GetString("OPTION_USBPORTSSIDE_SD", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORTSSIDE1_D {
            get {
                return ResourceManager.GetString("OPTION_USBPORTSSIDE1_D", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORTSSIDE1_SD {
            get {
                return ResourceManager.GetString("OPTION_USBPORTSSIDE1_SD", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORTSSIDE2_D {
            get {
                return ResourceManager.GetString("OPTION_USBPORTSSIDE2_D", resourceCulture);
            }
        }
        
        public static string OPTION_USBPORTSSIDE2_SD {
            get {
                return ResourceManager.GetString("OPTION_USBPORTSSIDE2_SD", resourceCulture);
            }
        }
        
        public static string OPTION_USBPOWERSHARE_D {
            get {
                return ResourceManager.GetString("OPTION_USBPOWERSHARE_D", resourceCulture);
            }
        }
        
        public static string OPTION_USBPOWERSHARE_SD {
            get {
                return ResourceManager.GetString("OPTION_USBPOWERSHARE_SD", resourceCulture);
            }
        }
        
        public static string OPTION_USBPROVISION_D {
            get {
                return ResourceManager.GetString("OPTION_USBPROVISION_D", resourceCulture);
            }
        }
        
        public static string OPTION_USBPROVISION_SD {
            get {
                return ResourceManager.GetString("OPTION_USBPROVISION_SD", resourceCulture);
            }
        }
        
        public static string OPTION_USBREARDUAL_D {
            get {
                return ResourceManager.GetString("OPTION_USBREARDUAL_D", resourceCulture);
            }
        }
        
        public static string OPTION_USBREARDUAL_SD {
            get {
                return ResourceManager.GetString("OPTION_USBREARDUAL_SD", resourceCulture);
            }
        }
        
        public static string OPTION_USBREARDUAL2STACK_D {
            get {
                return ResourceManager.GetString("OPTION_USBREARDUAL2STACK_D", resourceCulture);
            }
        }
        
        public static string OPTION_USBREARDUAL2STACK_SD {
            get {
                return ResourceManager.GetString("OPTION_USBREARDUAL2STACK_SD", resourceCulture);
            }
        }
        
        public static string OPTION_USBREARQUAD_D {
            get {
                return ResourceManager.GetString("OPTION_USBREARQUAD_D", resourceCulture);
            }
        }
        
        public static string OPTION_USBREARQUAD_SD {
            get {
                return ResourceManager.GetString("OPTION_USBREARQUAD_SD", resourceCulture);
            }
        }
        
        public static string OPTION_USBWAKE_D {
            get {
                return ResourceManager.GetString("OPTION_USBWAKE_D", resourceCulture);
            }
        }
        
        public static string OPTION_USBWAKE_SD {
            get {
                return ResourceManager.GetString("OPTION_USBWAKE_SD", resourceCulture);
            }
        }
        
        public static string OPTION_USBWAKES4EN_D {
            get {
                return ResourceManager.GetString("OPTION_USBWAKES4EN_D", resourceCulture);
            }
        }
        
        public static string OPTION_USBWAKES4EN_SD {
            get {
                return ResourceManager.GetString("OPTION_USBWAKES4EN_SD", resourceCulture);
            }
        }
        
        public static string OPTION_UUID_D {
            get {
                return ResourceManager.GetString("OPTION_UUID_D", resourceCulture);
            }
        }
        
        public static string OPTION_UUID_SD {
            get {
                return ResourceManager.GetString("OPTION_UUID_SD", resourceCulture);
            }
        }
        
        public static string OPTION_VACONFIGLOCK_D {
            get {
                return ResourceManager.GetString("OPTION_VACONFIGLOCK_D", resourceCulture);
            }
        }
        
        public static string OPTION_VACONFIGLOCK_SD {
            get {
                return ResourceManager.GetString("OPTION_VACONFIGLOCK_SD", resourceCulture);
            }
        }
        
        public static string OPTION_VALOWNERPWD_D {
            get {
                return ResourceManager.GetString("OPTION_VALOWNERPWD_D", resourceCulture);
            }
        }
        
        public static string OPTION_VALOWNERPWD_SD {
            get {
                return ResourceManager.GetString("OPTION_VALOWNERPWD_SD", resourceCulture);
            }
        }
        
        public static string OPTION_VALSETUPPWD_D {
            get {
                return ResourceManager.GetString("OPTION_VALSETUPPWD_D", resourceCulture);
            }
        }
        
        public static string OPTION_VALSETUPPWD_SD {
            get {
                return ResourceManager.GetString("OPTION_VALSETUPPWD_SD", resourceCulture);
            }
        }
        
        public static string OPTION_VALSYSPWD_D {
            get {
                return ResourceManager.GetString("OPTION_VALSYSPWD_D", resourceCulture);
            }
        }
        
        public static string OPTION_VALSYSPWD_SD {
            get {
                return ResourceManager.GetString("OPTION_VALSYSPWD_SD", resourceCulture);
            }
        }
        
        public static string OPTION_VAPHYSICALPRESENCECONFIRM_D {
            get {
                return ResourceManager.GetString("OPTION_VAPHYSICALPRESENCECONFIRM_D", resourceCulture);
            }
        }
        
        public static string OPTION_VAPHYSICALPRESENCECONFIRM_SD {
            get {
                return ResourceManager.GetString("OPTION_VAPHYSICALPRESENCECONFIRM_SD", resourceCulture);
            }
        }
        
        public static string OPTION_VERSION_D {
            get {
                return ResourceManager.GetString("OPTION_VERSION_D", resourceCulture);
            }
        }
        
        public static string OPTION_VERSION_SD {
            get {
                return ResourceManager.GetString("OPTION_VERSION_SD", resourceCulture);
            }
        }
        
        public static string OPTION_VGADACSNOOP_D {
            get {
                return ResourceManager.GetString("OPTION_VGADACSNOOP_D", resourceCulture);
            }
        }
        
        public static string OPTION_VGADACSNOOP_SD {
            get {
                return ResourceManager.GetString("OPTION_VGADACSNOOP_SD", resourceCulture);
            }
        }
        
        public static string OPTION_VIDEOEXPSN_D {
            get {
                return ResourceManager.GetString("OPTION_VIDEOEXPSN_D", resourceCulture);
            }
        }
        
        public static string OPTION_VIDEOEXPSN_SD {
            get {
                return ResourceManager.GetString("OPTION_VIDEOEXPSN_SD", resourceCulture);
            }
        }
        
        public static string OPTION_VIDEOMEMSIZE_D {
            get {
                return ResourceManager.GetString("OPTION_VIDEOMEMSIZE_D", resourceCulture);
            }
        }
        
        public static string OPTION_VIDEOMEMSIZE_SD {
            get {
                return ResourceManager.GetString("OPTION_VIDEOMEMSIZE_SD", resourceCulture);
            }
        }
        
        public static string OPTION_VIRTUALAPPLIANCE_D {
            get {
                return ResourceManager.GetString("OPTION_VIRTUALAPPLIANCE_D", resourceCulture);
            }
        }
        
        public static string OPTION_VIRTUALAPPLIANCE_SD {
            get {
                return ResourceManager.GetString("OPTION_VIRTUALAPPLIANCE_SD", resourceCulture);
            }
        }
        
        public static string OPTION_VIRTUALIZATION_D {
            get {
                return ResourceManager.GetString("OPTION_VIRTUALIZATION_D", resourceCulture);
            }
        }
        
        public static string OPTION_VIRTUALIZATION_SD {
            get {
                return ResourceManager.GetString("OPTION_VIRTUALIZATION_SD", resourceCulture);
            }
        }
        
        public static string OPTION_VMDNVMEPCIE0_D {
            get {
                return ResourceManager.GetString("OPTION_VMDNVMEPCIE0_D", resourceCulture);
            }
        }
        
        public static string OPTION_VMDNVMEPCIE0_SD {
            get {
                return ResourceManager.GetString("OPTION_VMDNVMEPCIE0_SD", resourceCulture);
            }
        }
        
        public static string OPTION_VMDNVMEPCIE0CPU1_D {
            get {
                return ResourceManager.GetString("OPTION_VMDNVMEPCIE0CPU1_D", resourceCulture);
            }
        }
        
        public static string OPTION_VMDNVMEPCIE0CPU1_SD {
            get {
                return ResourceManager.GetString("OPTION_VMDNVMEPCIE0CPU1_SD", resourceCulture);
            }
        }
        
        public static string OPTION_VMDNVMEPCIE1_D {
            get {
                return ResourceManager.GetString("OPTION_VMDNVMEPCIE1_D", resourceCulture);
            }
        }
        
        public static string OPTION_VMDNVMEPCIE1_SD {
            get {
                return ResourceManager.GetString("OPTION_VMDNVMEPCIE1_SD", resourceCulture);
            }
        }
        
        public static string OPTION_VMDNVMEPCIE1CPU1_D {
            get {
                return ResourceManager.GetString("OPTION_VMDNVMEPCIE1CPU1_D", resourceCulture);
            }
        }
        
        public static string OPTION_VMDNVMEPCIE1CPU1_SD {
            get {
                return ResourceManager.GetString("OPTION_VMDNVMEPCIE1CPU1_SD", resourceCulture);
            }
        }
        
        public static string OPTION_VMDPCIESLOT_D {
            get {
                return ResourceManager.GetString("OPTION_VMDPCIESLOT_D", resourceCulture);
            }
        }
        
        public static string OPTION_VMDPCIESLOT_SD {
            get {
                return ResourceManager.GetString("OPTION_VMDPCIESLOT_SD", resourceCulture);
            }
        }
        
        public static string OPTION_VTFORDIRECTIO_D {
            get {
                return ResourceManager.GetString("OPTION_VTFORDIRECTIO_D", resourceCulture);
            }
        }
        
        public static string OPTION_VTFORDIRECTIO_SD {
            get {
                return ResourceManager.GetString("OPTION_VTFORDIRECTIO_SD", resourceCulture);
            }
        }
        
        public static string OPTION_WAKEONAC_D {
            get {
                return ResourceManager.GetString("OPTION_WAKEONAC_D", resourceCulture);
            }
        }
        
        public static string OPTION_WAKEONAC_SD {
            get {
                return ResourceManager.GetString("OPTION_WAKEONAC_SD", resourceCulture);
            }
        }
        
        public static string OPTION_WAKEONDOCK_D {
            get {
                return ResourceManager.GetString("OPTION_WAKEONDOCK_D", resourceCulture);
            }
        }
        
        public static string OPTION_WAKEONDOCK_SD {
            get {
                return ResourceManager.GetString("OPTION_WAKEONDOCK_SD", resourceCulture);
            }
        }
        
        public static string OPTION_WAKEONLAN_D {
            get {
                return ResourceManager.GetString("OPTION_WAKEONLAN_D", resourceCulture);
            }
        }
        
        public static string OPTION_WAKEONLAN_SD {
            get {
                return ResourceManager.GetString("OPTION_WAKEONLAN_SD", resourceCulture);
            }
        }
        
        public static string OPTION_WAKEONLAN2_D {
            get {
                return ResourceManager.GetString("OPTION_WAKEONLAN2_D", resourceCulture);
            }
        }
        
        public static string OPTION_WAKEONLAN2_SD {
            get {
                return ResourceManager.GetString("OPTION_WAKEONLAN2_SD", resourceCulture);
            }
        }
        
        public static string OPTION_WAKEONLANBOOTOVRD_D {
            get {
                return ResourceManager.GetString("OPTION_WAKEONLANBOOTOVRD_D", resourceCulture);
            }
        }
        
        public static string OPTION_WAKEONLANBOOTOVRD_SD {
            get {
                return ResourceManager.GetString("OPTION_WAKEONLANBOOTOVRD_SD", resourceCulture);
            }
        }
        
        public static string OPTION_WARNINGSANDERR_D {
            get {
                return ResourceManager.GetString("OPTION_WARNINGSANDERR_D", resourceCulture);
            }
        }
        
        public static string OPTION_WARNINGSANDERR_SD {
            get {
                return ResourceManager.GetString("OPTION_WARNINGSANDERR_SD", resourceCulture);
            }
        }
        
        public static string OPTION_WATCHDOGTIMER_D {
            get {
                return ResourceManager.GetString("OPTION_WATCHDOGTIMER_D", resourceCulture);
            }
        }
        
        public static string OPTION_WATCHDOGTIMER_SD {
            get {
                return ResourceManager.GetString("OPTION_WATCHDOGTIMER_SD", resourceCulture);
            }
        }
        
        public static string OPTION_WDTOSBOOTPROTECTION_D {
            get {
                return ResourceManager.GetString("OPTION_WDTOSBOOTPROTECTION_D", resourceCulture);
            }
        }
        
        public static string OPTION_WDTOSBOOTPROTECTION_SD {
            get {
                return ResourceManager.GetString("OPTION_WDTOSBOOTPROTECTION_SD", resourceCulture);
            }
        }
        
        public static string OPTION_WIFICATCHERCHANGES_D {
            get {
                return ResourceManager.GetString("OPTION_WIFICATCHERCHANGES_D", resourceCulture);
            }
        }
        
        public static string OPTION_WIFICATCHERCHANGES_SD {
            get {
                return ResourceManager.GetString("OPTION_WIFICATCHERCHANGES_SD", resourceCulture);
            }
        }
        
        public static string OPTION_WIFILOCATOR_D {
            get {
                return ResourceManager.GetString("OPTION_WIFILOCATOR_D", resourceCulture);
            }
        }
        
        public static string OPTION_WIFILOCATOR_SD {
            get {
                return ResourceManager.GetString("OPTION_WIFILOCATOR_SD", resourceCulture);
            }
        }
        
        public static string OPTION_WIGIGRADIOSTEALTHMODE_D {
            get {
                return ResourceManager.GetString("OPTION_WIGIGRADIOSTEALTHMODE_D", resourceCulture);
            }
        }
        
        public static string OPTION_WIGIGRADIOSTEALTHMODE_SD {
            get {
                return ResourceManager.GetString("OPTION_WIGIGRADIOSTEALTHMODE_SD", resourceCulture);
            }
        }
        
        public static string OPTION_WIRELESSADAPTER_D {
            get {
                return ResourceManager.GetString("OPTION_WIRELESSADAPTER_D", resourceCulture);
            }
        }
        
        public static string OPTION_WIRELESSADAPTER_SD {
            get {
                return ResourceManager.GetString("OPTION_WIRELESSADAPTER_SD", resourceCulture);
            }
        }
        
        public static string OPTION_WIRELESSDEVICE_D {
            get {
                return ResourceManager.GetString("OPTION_WIRELESSDEVICE_D", resourceCulture);
            }
        }
        
        public static string OPTION_WIRELESSDEVICE_SD {
            get {
                return ResourceManager.GetString("OPTION_WIRELESSDEVICE_SD", resourceCulture);
            }
        }
        
        public static string OPTION_WIRELESSLAN_D {
            get {
                return ResourceManager.GetString("OPTION_WIRELESSLAN_D", resourceCulture);
            }
        }
        
        public static string OPTION_WIRELESSLAN_SD {
            get {
                return ResourceManager.GetString("OPTION_WIRELESSLAN_SD", resourceCulture);
            }
        }
        
        public static string OPTION_WIRELESSSWITCHBLUETOOTHCTRL_D {
            get {
                return ResourceManager.GetString("OPTION_WIRELESSSWITCHBLUETOOTHCTRL_D", resourceCulture);
            }
        }
        
        public static string OPTION_WIRELESSSWITCHBLUETOOTHCTRL_SD {
            get {
                return ResourceManager.GetString("OPTION_WIRELESSSWITCHBLUETOOTHCTRL_SD", resourceCulture);
            }
        }
    }
}
