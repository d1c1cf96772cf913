namespace CCTK.Properties {
    public partial class OptionNames {
        
        public static string OPTION_MICROPHONE_D {
            get {
                return ResourceManager.GetString("OPTION_MICROPHONE_D", resourceCulture);
            }
        }
        
        public static string OPTION_MICROPHONE_SD {
            get {
                return ResourceManager.GetString("OPTION_MICROPHONE_SD", resourceCulture);
            }
        }
        
        public static string OPTION_MINICARDSSD_D {
            get {
                return ResourceManager.GetString("OPTION_MINICARDSSD_D", resourceCulture);
            }
        }
        
        public static string OPTION_MINICARDSSD_SD {
            get {
                return ResourceManager.GetString("OPTION_MINICARDSSD_SD", resourceCulture);
            }
        }
        
        public static string OPTION_MINISAS0_D {
            get {
                return ResourceManager.GetString("OPTION_MINISAS0_D", resourceCulture);
            }
        }
        
        public static string OPTION_MINISAS0_SD {
            get {
                return ResourceManager.GetString("OPTION_MINISAS0_SD", resourceCulture);
            }
        }
        
        public static string OPTION_MINISAS1_D {
            get {
                return ResourceManager.GetString("OPTION_MINISAS1_D", resourceCulture);
            }
        }
        
        public static string OPTION_MINISAS1_SD {
            get {
                return ResourceManager.GetString("OPTION_MINISAS1_SD", resourceCulture);
            }
        }
        
        public static string OPTION_MINISAS2_D {
            get {
                return ResourceManager.GetString("OPTION_MINISAS2_D", resourceCulture);
            }
        }
        
        public static string OPTION_MINISAS2_SD {
            get {
                return ResourceManager.GetString("OPTION_MINISAS2_SD", resourceCulture);
            }
        }
        
        public static string OPTION_MINISAS3_D {
            get {
                return ResourceManager.GetString("OPTION_MINISAS3_D", resourceCulture);
            }
        }
        
        public static string OPTION_MINISAS3_SD {
            get {
                return ResourceManager.GetString("OPTION_MINISAS3_SD", resourceCulture);
            }
        }
        
        public static string OPTION_MINSIZEOFCONTIGMEM_D {
            get {
                return ResourceManager.GetString("OPTION_MINSIZEOFCONTIGMEM_D", resourceCulture);
            }
        }
        
        public static string OPTION_MINSIZEOFCONTIGMEM_SD {
            get {
                return ResourceManager.GetString("OPTION_MINSIZEOFCONTIGMEM_SD", resourceCulture);
            }
        }
        
        public static string OPTION_MMIOABOVE4GB_D {
            get {
                return ResourceManager.GetString("OPTION_MMIOABOVE4GB_D", resourceCulture);
            }
        }
        
        public static string OPTION_MMIOABOVE4GB_SD {
            get {
                return ResourceManager.GetString("OPTION_MMIOABOVE4GB_SD", resourceCulture);
            }
        }
        
        public static string OPTION_MOBILEPOWERMGMT_D {
            get {
                return ResourceManager.GetString("OPTION_MOBILEPOWERMGMT_D", resourceCulture);
            }
        }
        
        public static string OPTION_MOBILEPOWERMGMT_SD {
            get {
                return ResourceManager.GetString("OPTION_MOBILEPOWERMGMT_SD", resourceCulture);
            }
        }
        
        public static string OPTION_MODBATTCHARGECFG_D {
            get {
                return ResourceManager.GetString("OPTION_MODBATTCHARGECFG_D", resourceCulture);
            }
        }
        
        public static string OPTION_MODBATTCHARGECFG_SD {
            get {
                return ResourceManager.GetString("OPTION_MODBATTCHARGECFG_SD", resourceCulture);
            }
        }
        
        public static string OPTION_MODULEBAYDEVICE_D {
            get {
                return ResourceManager.GetString("OPTION_MODULEBAYDEVICE_D", resourceCulture);
            }
        }
        
        public static string OPTION_MODULEBAYDEVICE_SD {
            get {
                return ResourceManager.GetString("OPTION_MODULEBAYDEVICE_SD", resourceCulture);
            }
        }
        
        public static string OPTION_MONITORTOGGLING_D {
            get {
                return ResourceManager.GetString("OPTION_MONITORTOGGLING_D", resourceCulture);
            }
        }
        
        public static string OPTION_MONITORTOGGLING_SD {
            get {
                return ResourceManager.GetString("OPTION_MONITORTOGGLING_SD", resourceCulture);
            }
        }
        
        public static string OPTION_MOUSE_D {
            get {
                return ResourceManager.GetString("OPTION_MOUSE_D", resourceCulture);
            }
        }
        
        public static string OPTION_MOUSE_SD {
            get {
                return ResourceManager.GetString("OPTION_MOUSE_SD", resourceCulture);
            }
        }
        
        public static string OPTION_MPMCFG_D {
            get {
                return ResourceManager.GetString("OPTION_MPMCFG_D", resourceCulture);
            }
        }
        
        public static string OPTION_MPMCFG_SD {
            get {
                return ResourceManager.GetString("OPTION_MPMCFG_SD", resourceCulture);
            }
        }
        
        public static string OPTION_MULTICPUCORE_D {
            get {
                return ResourceManager.GetString("OPTION_MULTICPUCORE_D", resourceCulture);
            }
        }
        
        public static string OPTION_MULTICPUCORE_SD {
            get {
                return ResourceManager.GetString("OPTION_MULTICPUCORE_SD", resourceCulture);
            }
        }
        
        public static string OPTION_MULTIDISPLAY_D {
            get {
                return ResourceManager.GetString("OPTION_MULTIDISPLAY_D", resourceCulture);
            }
        }
        
        public static string OPTION_MULTIDISPLAY_SD {
            get {
                return ResourceManager.GetString("OPTION_MULTIDISPLAY_SD", resourceCulture);
            }
        }
        
        public static string OPTION_NAMFILE_D {
            get {
                return ResourceManager.GetString("OPTION_NAMFILE_D", resourceCulture);
            }
        }
        
        public static string OPTION_NAMFILE_SD {
            get {
                return ResourceManager.GetString("OPTION_NAMFILE_SD", resourceCulture);
            }
        }
        
        public static string OPTION_NFC_D {
            get {
                return ResourceManager.GetString("OPTION_NFC_D", resourceCulture);
            }
        }
        
        public static string OPTION_NFC_SD {
            get {
                return ResourceManager.GetString("OPTION_NFC_SD", resourceCulture);
            }
        }
        
        public static string OPTION_NMIBUTTON_D {
            get {
                return ResourceManager.GetString("OPTION_NMIBUTTON_D", resourceCulture);
            }
        }
        
        public static string OPTION_NMIBUTTON_SD {
            get {
                return ResourceManager.GetString("OPTION_NMIBUTTON_SD", resourceCulture);
            }
        }
        
        public static string OPTION_NODEINTERLEAVE_D {
            get {
                return ResourceManager.GetString("OPTION_NODEINTERLEAVE_D", resourceCulture);
            }
        }
        
        public static string OPTION_NODEINTERLEAVE_SD {
            get {
                return ResourceManager.GetString("OPTION_NODEINTERLEAVE_SD", resourceCulture);
            }
        }
        
        public static string OPTION_NONADMINPSIDREVERT_D {
            get {
                return ResourceManager.GetString("OPTION_NONADMINPSIDREVERT_D", resourceCulture);
            }
        }
        
        public static string OPTION_NONADMINPSIDREVERT_SD {
            get {
                return ResourceManager.GetString("OPTION_NONADMINPSIDREVERT_SD", resourceCulture);
            }
        }
        
        public static string OPTION_NUMLOCK_D {
            get {
                return ResourceManager.GetString("OPTION_NUMLOCK_D", resourceCulture);
            }
        }
        
        public static string OPTION_NUMLOCK_SD {
            get {
                return ResourceManager.GetString("OPTION_NUMLOCK_SD", resourceCulture);
            }
        }
        
        public static string OPTION_NVMEPWDFEATURE_D {
            get {
                return ResourceManager.GetString("OPTION_NVMEPWDFEATURE_D", resourceCulture);
            }
        }
        
        public static string OPTION_NVMEPWDFEATURE_SD {
            get {
                return ResourceManager.GetString("OPTION_NVMEPWDFEATURE_SD", resourceCulture);
            }
        }
        
        public static string OPTION_ONBOARD1394_D {
            get {
                return ResourceManager.GetString("OPTION_ONBOARD1394_D", resourceCulture);
            }
        }
        
        public static string OPTION_ONBOARD1394_SD {
            get {
                return ResourceManager.GetString("OPTION_ONBOARD1394_SD", resourceCulture);
            }
        }
        
        public static string OPTION_ONBOARDMODEM_D {
            get {
                return ResourceManager.GetString("OPTION_ONBOARDMODEM_D", resourceCulture);
            }
        }
        
        public static string OPTION_ONBOARDMODEM_SD {
            get {
                return ResourceManager.GetString("OPTION_ONBOARDMODEM_SD", resourceCulture);
            }
        }
        
        public static string OPTION_ONBOARDUSBNIC_D {
            get {
                return ResourceManager.GetString("OPTION_ONBOARDUSBNIC_D", resourceCulture);
            }
        }
        
        public static string OPTION_ONBOARDUSBNIC_SD {
            get {
                return ResourceManager.GetString("OPTION_ONBOARDUSBNIC_SD", resourceCulture);
            }
        }
        
        public static string OPTION_ONETBSYSTEMMEMORYLIMITENABLE_D {
            get {
                return ResourceManager.GetString("OPTION_ONETBSYSTEMMEMORYLIMITENABLE_D", resourceCulture);
            }
        }
        
        public static string OPTION_ONETBSYSTEMMEMORYLIMITENABLE_SD {
            get {
                return ResourceManager.GetString("OPTION_ONETBSYSTEMMEMORYLIMITENABLE_SD", resourceCulture);
            }
        }
        
        public static string OPTION_ONREADER_D {
            get {
                return ResourceManager.GetString("OPTION_ONREADER_D", resourceCulture);
            }
        }
        
        public static string OPTION_ONREADER_SD {
            get {
                return ResourceManager.GetString("OPTION_ONREADER_SD", resourceCulture);
            }
        }
        
        public static string OPTION_OPTICALDRIVECTRL_D {
            get {
                return ResourceManager.GetString("OPTION_OPTICALDRIVECTRL_D", resourceCulture);
            }
        }
        
        public static string OPTION_OPTICALDRIVECTRL_SD {
            get {
                return ResourceManager.GetString("OPTION_OPTICALDRIVECTRL_SD", resourceCulture);
            }
        }
        
        public static string OPTION_OPTIMUS_D {
            get {
                return ResourceManager.GetString("OPTION_OPTIMUS_D", resourceCulture);
            }
        }
        
        public static string OPTION_OPTIMUS_SD {
            get {
                return ResourceManager.GetString("OPTION_OPTIMUS_SD", resourceCulture);
            }
        }
        
        public static string OPTION_OPTIONALBOOTSEQUENCE_D {
            get {
                return ResourceManager.GetString("OPTION_OPTIONALBOOTSEQUENCE_D", resourceCulture);
            }
        }
        
        public static string OPTION_OPTIONALBOOTSEQUENCE_SD {
            get {
                return ResourceManager.GetString("OPTION_OPTIONALBOOTSEQUENCE_SD", resourceCulture);
            }
        }
        
        public static string OPTION_OPTIONALHDDFAN_D {
            get {
                return ResourceManager.GetString("OPTION_OPTIONALHDDFAN_D", resourceCulture);
            }
        }
        
        public static string OPTION_OPTIONALHDDFAN_SD {
            get {
                return ResourceManager.GetString("OPTION_OPTIONALHDDFAN_SD", resourceCulture);
            }
        }
        
        public static string OPTION_OROMKEYBOARDACCESS_D {
            get {
                return ResourceManager.GetString("OPTION_OROMKEYBOARDACCESS_D", resourceCulture);
            }
        }
        
        public static string OPTION_OROMKEYBOARDACCESS_SD {
            get {
                return ResourceManager.GetString("OPTION_OROMKEYBOARDACCESS_SD", resourceCulture);
            }
        }
        
        public static string OPTION_OROMUIPROTECTION_D {
            get {
                return ResourceManager.GetString("OPTION_OROMUIPROTECTION_D", resourceCulture);
            }
        }
        
        public static string OPTION_OROMUIPROTECTION_SD {
            get {
                return ResourceManager.GetString("OPTION_OROMUIPROTECTION_SD", resourceCulture);
            }
        }
        
        public static string OPTION_OSMODE_D {
            get {
                return ResourceManager.GetString("OPTION_OSMODE_D", resourceCulture);
            }
        }
        
        public static string OPTION_OSMODE_SD {
            get {
                return ResourceManager.GetString("OPTION_OSMODE_SD", resourceCulture);
            }
        }
        
        public static string OPTION_OSWATCHDOGTIMER_D {
            get {
                return ResourceManager.GetString("OPTION_OSWATCHDOGTIMER_D", resourceCulture);
            }
        }
        
        public static string OPTION_OSWATCHDOGTIMER_SD {
            get {
                return ResourceManager.GetString("OPTION_OSWATCHDOGTIMER_SD", resourceCulture);
            }
        }
        
        public static string OPTION_OUTFILE_D {
            get {
                return ResourceManager.GetString("OPTION_OUTFILE_D", resourceCulture);
            }
        }
        
        public static string OPTION_OUTFILE_SD {
            get {
                return ResourceManager.GetString("OPTION_OUTFILE_SD", resourceCulture);
            }
        }
        
        public static string OPTION_OVRWRT_D {
            get {
                return ResourceManager.GetString("OPTION_OVRWRT_D", resourceCulture);
            }
        }
        
        public static string OPTION_OVRWRT_SD {
            get {
                return ResourceManager.GetString("OPTION_OVRWRT_SD", resourceCulture);
            }
        }
        
        public static string OPTION_OWNERPWD_D {
            get {
                return ResourceManager.GetString("OPTION_OWNERPWD_D", resourceCulture);
            }
        }
        
        public static string OPTION_OWNERPWD_SD {
            get {
                return ResourceManager.GetString("OPTION_OWNERPWD_SD", resourceCulture);
            }
        }
        
        public static string OPTION_PASSWORDBYPASS_D {
            get {
                return ResourceManager.GetString("OPTION_PASSWORDBYPASS_D", resourceCulture);
            }
        }
        
        public static string OPTION_PASSWORDBYPASS_SD {
            get {
                return ResourceManager.GetString("OPTION_PASSWORDBYPASS_SD", resourceCulture);
            }
        }
        
        public static string OPTION_PASSWORDCONFIGURATION_D {
            get {
                return ResourceManager.GetString("OPTION_PASSWORDCONFIGURATION_D", resourceCulture);
            }
        }
        
        public static string OPTION_PASSWORDCONFIGURATION_SD {
            get {
                return ResourceManager.GetString("OPTION_PASSWORDCONFIGURATION_SD", resourceCulture);
            }
        }
        
        public static string OPTION_PASSWORDLOCK_D {
            get {
                return ResourceManager.GetString("OPTION_PASSWORDLOCK_D", resourceCulture);
            }
        }
        
        public static string OPTION_PASSWORDLOCK_SD {
            get {
                return ResourceManager.GetString("OPTION_PASSWORDLOCK_SD", resourceCulture);
            }
        }
        
        public static string OPTION_PCCARD_D {
            get {
                return ResourceManager.GetString("OPTION_PCCARD_D", resourceCulture);
            }
        }
        
        public static string OPTION_PCCARD_SD {
            get {
                return ResourceManager.GetString("OPTION_PCCARD_SD", resourceCulture);
            }
        }
        
        public static string OPTION_PCCARDAND1394_D {
            get {
                return ResourceManager.GetString("OPTION_PCCARDAND1394_D", resourceCulture);
            }
        }
        
        public static string OPTION_PCCARDAND1394_SD {
            get {
                return ResourceManager.GetString("OPTION_PCCARDAND1394_SD", resourceCulture);
            }
        }
        
        public static string OPTION_PCI_D {
            get {
                return ResourceManager.GetString("OPTION_PCI_D", resourceCulture);
            }
        }
        
        public static string OPTION_PCI_SD {
            get {
                return ResourceManager.GetString("OPTION_PCI_SD", resourceCulture);
            }
        }
        
        public static string OPTION_PCIBUSCOUNT_D {
            get {
                return ResourceManager.GetString("OPTION_PCIBUSCOUNT_D", resourceCulture);
            }
        }
        
        public static string OPTION_PCIBUSCOUNT_SD {
            get {
                return ResourceManager.GetString("OPTION_PCIBUSCOUNT_SD", resourceCulture);
            }
        }
        
        public static string OPTION_PCIEBUSALLOCATION_D {
            get {
                return ResourceManager.GetString("OPTION_PCIEBUSALLOCATION_D", resourceCulture);
            }
        }
        
        public static string OPTION_PCIEBUSALLOCATION_SD {
            get {
                return ResourceManager.GetString("OPTION_PCIEBUSALLOCATION_SD", resourceCulture);
            }
        }
        
        public static string OPTION_PCIELINKSPEED_D {
            get {
                return ResourceManager.GetString("OPTION_PCIELINKSPEED_D", resourceCulture);
            }
        }
        
        public static string OPTION_PCIELINKSPEED_SD {
            get {
                return ResourceManager.GetString("OPTION_PCIELINKSPEED_SD", resourceCulture);
            }
        }
        
        public static string OPTION_PCIERSA_D {
            get {
                return ResourceManager.GetString("OPTION_PCIERSA_D", resourceCulture);
            }
        }
        
        public static string OPTION_PCIERSA_SD {
            get {
                return ResourceManager.GetString("OPTION_PCIERSA_SD", resourceCulture);
            }
        }
        
        public static string OPTION_PCIMMIOSPACESIZE_D {
            get {
                return ResourceManager.GetString("OPTION_PCIMMIOSPACESIZE_D", resourceCulture);
            }
        }
        
        public static string OPTION_PCIMMIOSPACESIZE_SD {
            get {
                return ResourceManager.GetString("OPTION_PCIMMIOSPACESIZE_SD", resourceCulture);
            }
        }
        
        public static string OPTION_PCIRESALLOCATIONRATIO_D {
            get {
                return ResourceManager.GetString("OPTION_PCIRESALLOCATIONRATIO_D", resourceCulture);
            }
        }
        
        public static string OPTION_PCIRESALLOCATIONRATIO_SD {
            get {
                return ResourceManager.GetString("OPTION_PCIRESALLOCATIONRATIO_SD", resourceCulture);
            }
        }
        
        public static string OPTION_PCISATA_D {
            get {
                return ResourceManager.GetString("OPTION_PCISATA_D", resourceCulture);
            }
        }
        
        public static string OPTION_PCISATA_SD {
            get {
                return ResourceManager.GetString("OPTION_PCISATA_SD", resourceCulture);
            }
        }
        
        public static string OPTION_PCISLOTS_D {
            get {
                return ResourceManager.GetString("OPTION_PCISLOTS_D", resourceCulture);
            }
        }
        
        public static string OPTION_PCISLOTS_SD {
            get {
                return ResourceManager.GetString("OPTION_PCISLOTS_SD", resourceCulture);
            }
        }
        
        public static string OPTION_PCMCIA_D {
            get {
                return ResourceManager.GetString("OPTION_PCMCIA_D", resourceCulture);
            }
        }
        
        public static string OPTION_PCMCIA_SD {
            get {
                return ResourceManager.GetString("OPTION_PCMCIA_SD", resourceCulture);
            }
        }
        
        public static string OPTION_PEAKSHIFTBATTERYTHRESHOLD_D {
            get {
                return ResourceManager.GetString("OPTION_PEAKSHIFTBATTERYTHRESHOLD_D", resourceCulture);
            }
        }
        
        public static string OPTION_PEAKSHIFTBATTERYTHRESHOLD_SD {
            get {
                return ResourceManager.GetString("OPTION_PEAKSHIFTBATTERYTHRESHOLD_SD", resourceCulture);
            }
        }
        
        public static string OPTION_PEAKSHIFTCFG_D {
            get {
                return ResourceManager.GetString("OPTION_PEAKSHIFTCFG_D", resourceCulture);
            }
        }
        
        public static string OPTION_PEAKSHIFTCFG_SD {
            get {
                return ResourceManager.GetString("OPTION_PEAKSHIFTCFG_SD", resourceCulture);
            }
        }
        
        public static string OPTION_PENMISINDICATION_D {
            get {
                return ResourceManager.GetString("OPTION_PENMISINDICATION_D", resourceCulture);
            }
        }
        
        public static string OPTION_PENMISINDICATION_SD {
            get {
                return ResourceManager.GetString("OPTION_PENMISINDICATION_SD", resourceCulture);
            }
        }
        
        public static string OPTION_PENRESUMEON_D {
            get {
                return ResourceManager.GetString("OPTION_PENRESUMEON_D", resourceCulture);
            }
        }
        
        public static string OPTION_PENRESUMEON_SD {
            get {
                return ResourceManager.GetString("OPTION_PENRESUMEON_SD", resourceCulture);
            }
        }
        
        public static string OPTION_PNTDEVICE_D {
            get {
                return ResourceManager.GetString("OPTION_PNTDEVICE_D", resourceCulture);
            }
        }
        
        public static string OPTION_PNTDEVICE_SD {
            get {
                return ResourceManager.GetString("OPTION_PNTDEVICE_SD", resourceCulture);
            }
        }
        
        public static string OPTION_POSTF12KEY_D {
            get {
                return ResourceManager.GetString("OPTION_POSTF12KEY_D", resourceCulture);
            }
        }
        
        public static string OPTION_POSTF12KEY_SD {
            get {
                return ResourceManager.GetString("OPTION_POSTF12KEY_SD", resourceCulture);
            }
        }
        
        public static string OPTION_POSTF2KEY_D {
            get {
                return ResourceManager.GetString("OPTION_POSTF2KEY_D", resourceCulture);
            }
        }
        
        public static string OPTION_POSTF2KEY_SD {
            get {
                return ResourceManager.GetString("OPTION_POSTF2KEY_SD", resourceCulture);
            }
        }
        
        public static string OPTION_POSTHELPDESKKEY_D {
            get {
                return ResourceManager.GetString("OPTION_POSTHELPDESKKEY_D", resourceCulture);
            }
        }
        
        public static string OPTION_POSTHELPDESKKEY_SD {
            get {
                return ResourceManager.GetString("OPTION_POSTHELPDESKKEY_SD", resourceCulture);
            }
        }
        
        public static string OPTION_POSTMEBXKEY_D {
            get {
                return ResourceManager.GetString("OPTION_POSTMEBXKEY_D", resourceCulture);
            }
        }
        
        public static string OPTION_POSTMEBXKEY_SD {
            get {
                return ResourceManager.GetString("OPTION_POSTMEBXKEY_SD", resourceCulture);
            }
        }
        
        public static string OPTION_POWERBUTTON_D {
            get {
                return ResourceManager.GetString("OPTION_POWERBUTTON_D", resourceCulture);
            }
        }
        
        public static string OPTION_POWERBUTTON_SD {
            get {
                return ResourceManager.GetString("OPTION_POWERBUTTON_SD", resourceCulture);
            }
        }
        
        public static string OPTION_POWERLOGCLEAR_D {
            get {
                return ResourceManager.GetString("OPTION_POWERLOGCLEAR_D", resourceCulture);
            }
        }
        
        public static string OPTION_POWERLOGCLEAR_SD {
            get {
                return ResourceManager.GetString("OPTION_POWERLOGCLEAR_SD", resourceCulture);
            }
        }
        
        public static string OPTION_POWERMGMT_D {
            get {
                return ResourceManager.GetString("OPTION_POWERMGMT_D", resourceCulture);
            }
        }
        
        public static string OPTION_POWERMGMT_SD {
            get {
                return ResourceManager.GetString("OPTION_POWERMGMT_SD", resourceCulture);
            }
        }
        
        public static string OPTION_POWERONLIDOPEN_D {
            get {
                return ResourceManager.GetString("OPTION_POWERONLIDOPEN_D", resourceCulture);
            }
        }
        
        public static string OPTION_POWERONLIDOPEN_SD {
            get {
                return ResourceManager.GetString("OPTION_POWERONLIDOPEN_SD", resourceCulture);
            }
        }
        
        public static string OPTION_POWERUSAGEMODE_D {
            get {
                return ResourceManager.GetString("OPTION_POWERUSAGEMODE_D", resourceCulture);
            }
        }
        
        public static string OPTION_POWERUSAGEMODE_SD {
            get {
                return ResourceManager.GetString("OPTION_POWERUSAGEMODE_SD", resourceCulture);
            }
        }
        
        public static string OPTION_POWERWARN_D {
            get {
                return ResourceManager.GetString("OPTION_POWERWARN_D", resourceCulture);
            }
        }
        
        public static string OPTION_POWERWARN_SD {
            get {
                return ResourceManager.GetString("OPTION_POWERWARN_SD", resourceCulture);
            }
        }
        
        public static string OPTION_PPIBYPASSSEDBLOCKSIDCOMMAND_D {
            get {
                return ResourceManager.GetString("OPTION_PPIBYPASSSEDBLOCKSIDCOMMAND_D", resourceCulture);
            }
        }
        
        public static string OPTION_PPIBYPASSSEDBLOCKSIDCOMMAND_SD {
            get {
                return ResourceManager.GetString("OPTION_PPIBYPASSSEDBLOCKSIDCOMMAND_SD", resourceCulture);
            }
        }
        
        public static string OPTION_PRIMARYBATTCHARGECFG_D {
            get {
                return ResourceManager.GetString("OPTION_PRIMARYBATTCHARGECFG_D", resourceCulture);
            }
        }
        
        public static string OPTION_PRIMARYBATTCHARGECFG_SD {
            get {
                return ResourceManager.GetString("OPTION_PRIMARYBATTCHARGECFG_SD", resourceCulture);
            }
        }
        
        public static string OPTION_PRIMARYVIDEOSLOT_D {
            get {
                return ResourceManager.GetString("OPTION_PRIMARYVIDEOSLOT_D", resourceCulture);
            }
        }
        
        public static string OPTION_PRIMARYVIDEOSLOT_SD {
            get {
                return ResourceManager.GetString("OPTION_PRIMARYVIDEOSLOT_SD", resourceCulture);
            }
        }
        
        public static string OPTION_PRIMIDEMAST_D {
            get {
                return ResourceManager.GetString("OPTION_PRIMIDEMAST_D", resourceCulture);
            }
        }
        
        public static string OPTION_PRIMIDEMAST_SD {
            get {
                return ResourceManager.GetString("OPTION_PRIMIDEMAST_SD", resourceCulture);
            }
        }
        
        public static string OPTION_PRIMIDESLAV_D {
            get {
                return ResourceManager.GetString("OPTION_PRIMIDESLAV_D", resourceCulture);
            }
        }
        
        public static string OPTION_PRIMIDESLAV_SD {
            get {
                return ResourceManager.GetString("OPTION_PRIMIDESLAV_SD", resourceCulture);
            }
        }
        
        public static string OPTION_PRIVACYSCREEN_D {
            get {
                return ResourceManager.GetString("OPTION_PRIVACYSCREEN_D", resourceCulture);
            }
        }
        
        public static string OPTION_PRIVACYSCREEN_SD {
            get {
                return ResourceManager.GetString("OPTION_PRIVACYSCREEN_SD", resourceCulture);
            }
        }
        
        public static string OPTION_PROMPTONERR_D {
            get {
                return ResourceManager.GetString("OPTION_PROMPTONERR_D", resourceCulture);
            }
        }
        
        public static string OPTION_PROMPTONERR_SD {
            get {
                return ResourceManager.GetString("OPTION_PROMPTONERR_SD", resourceCulture);
            }
        }
        
        public static string OPTION_PROPOWNTAG_D {
            get {
                return ResourceManager.GetString("OPTION_PROPOWNTAG_D", resourceCulture);
            }
        }
        
        public static string OPTION_PROPOWNTAG_SD {
            get {
                return ResourceManager.GetString("OPTION_PROPOWNTAG_SD", resourceCulture);
            }
        }
        
        public static string OPTION_PWROFFWLANSTEALTHMODE_D {
            get {
                return ResourceManager.GetString("OPTION_PWROFFWLANSTEALTHMODE_D", resourceCulture);
            }
        }
        
        public static string OPTION_PWROFFWLANSTEALTHMODE_SD {
            get {
                return ResourceManager.GetString("OPTION_PWROFFWLANSTEALTHMODE_SD", resourceCulture);
            }
        }
        
        public static string OPTION_RADIOTRANSMISSION_D {
            get {
                return ResourceManager.GetString("OPTION_RADIOTRANSMISSION_D", resourceCulture);
            }
        }
        
        public static string OPTION_RADIOTRANSMISSION_SD {
            get {
                return ResourceManager.GetString("OPTION_RADIOTRANSMISSION_SD", resourceCulture);
            }
        }
        
        public static string OPTION_REARSINGLEUSB_D {
            get {
                return ResourceManager.GetString("OPTION_REARSINGLEUSB_D", resourceCulture);
            }
        }
        
        public static string OPTION_REARSINGLEUSB_SD {
            get {
                return ResourceManager.GetString("OPTION_REARSINGLEUSB_SD", resourceCulture);
            }
        }
        
        public static string OPTION_REARUSB3PORTS_D {
            get {
                return ResourceManager.GetString("OPTION_REARUSB3PORTS_D", resourceCulture);
            }
        }
        
        public static string OPTION_REARUSB3PORTS_SD {
            get {
                return ResourceManager.GetString("OPTION_REARUSB3PORTS_SD", resourceCulture);
            }
        }
        
        public static string OPTION_RECOVERYTOOL_D {
            get {
                return ResourceManager.GetString("OPTION_RECOVERYTOOL_D", resourceCulture);
            }
        }
        
        public static string OPTION_RECOVERYTOOL_SD {
            get {
                return ResourceManager.GetString("OPTION_RECOVERYTOOL_SD", resourceCulture);
            }
        }
        
        public static string OPTION_REPORTLOGOTYPE_D {
            get {
                return ResourceManager.GetString("OPTION_REPORTLOGOTYPE_D", resourceCulture);
            }
        }
        
        public static string OPTION_REPORTLOGOTYPE_SD {
            get {
                return ResourceManager.GetString("OPTION_REPORTLOGOTYPE_SD", resourceCulture);
            }
        }
        
        public static string OPTION_RINGEVENTRESUME_D {
            get {
                return ResourceManager.GetString("OPTION_RINGEVENTRESUME_D", resourceCulture);
            }
        }
        
        public static string OPTION_RINGEVENTRESUME_SD {
            get {
                return ResourceManager.GetString("OPTION_RINGEVENTRESUME_SD", resourceCulture);
            }
        }
        
        public static string OPTION_RPTKEYERR_D {
            get {
                return ResourceManager.GetString("OPTION_RPTKEYERR_D", resourceCulture);
            }
        }
        
        public static string OPTION_RPTKEYERR_SD {
            get {
                return ResourceManager.GetString("OPTION_RPTKEYERR_SD", resourceCulture);
            }
        }
        
        public static string OPTION_RUGGEDDESKDOCKNICPXE_D {
            get {
                return ResourceManager.GetString("OPTION_RUGGEDDESKDOCKNICPXE_D", resourceCulture);
            }
        }
        
        public static string OPTION_RUGGEDDESKDOCKNICPXE_SD {
            get {
                return ResourceManager.GetString("OPTION_RUGGEDDESKDOCKNICPXE_SD", resourceCulture);
            }
        }
        
        public static string OPTION_SAFEUSB_D {
            get {
                return ResourceManager.GetString("OPTION_SAFEUSB_D", resourceCulture);
            }
        }
        
        public static string OPTION_SAFEUSB_SD {
            get {
                return ResourceManager.GetString("OPTION_SAFEUSB_SD", resourceCulture);
            }
        }
        
        public static string OPTION_SATA0_D {
            get {
                return ResourceManager.GetString("OPTION_SATA0_D", resourceCulture);
            }
        }
        
        public static string OPTION_SATA0_SD {
            get {
                return ResourceManager.GetString("OPTION_SATA0_SD", resourceCulture);
            }
        }
        
        public static string OPTION_SATA1_D {
            get {
                return ResourceManager.GetString("OPTION_SATA1_D", resourceCulture);
            }
        }
        
        public static string OPTION_SATA1_SD {
            get {
                return ResourceManager.GetString("OPTION_SATA1_SD", resourceCulture);
            }
        }
        
        public static string OPTION_SATA2_D {
            get {
                return ResourceManager.GetString("OPTION_SATA2_D", resourceCulture);
            }
        }
        
        public static string OPTION_SATA2_SD {
            get {
                return ResourceManager.GetString("OPTION_SATA2_SD", resourceCulture);
            }
        }
    }
}
