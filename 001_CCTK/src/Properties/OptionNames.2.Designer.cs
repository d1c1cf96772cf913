namespace CCTK.Properties {
    public partial class OptionNames {
        
        public static string OPTION_CPUCORES_D {
            get {
                return ResourceManager.GetString("OPTION_CPUCORES_D", resourceCulture);
            }
        }
        
        public static string OPTION_CPUCORES_SD {
            get {
                return ResourceManager.GetString("OPTION_CPUCORES_SD", resourceCulture);
            }
        }
        
        public static string OPTION_CPUCOUNT_D {
            get {
                return ResourceManager.GetString("OPTION_CPUCOUNT_D", resourceCulture);
            }
        }
        
        public static string OPTION_CPUCOUNT_SD {
            get {
                return ResourceManager.GetString("OPTION_CPUCOUNT_SD", resourceCulture);
            }
        }
        
        public static string OPTION_CPURSA_D {
            get {
                return ResourceManager.GetString("OPTION_CPURSA_D", resourceCulture);
            }
        }
        
        public static string OPTION_CPURSA_SD {
            get {
                return ResourceManager.GetString("OPTION_CPURSA_SD", resourceCulture);
            }
        }
        
        public static string OPTION_CPUSNOOPMODE_D {
            get {
                return ResourceManager.GetString("OPTION_CPUSNOOPMODE_D", resourceCulture);
            }
        }
        
        public static string OPTION_CPUSNOOPMODE_SD {
            get {
                return ResourceManager.GetString("OPTION_CPUSNOOPMODE_SD", resourceCulture);
            }
        }
        
        public static string OPTION_CPUSPEED_D {
            get {
                return ResourceManager.GetString("OPTION_CPUSPEED_D", resourceCulture);
            }
        }
        
        public static string OPTION_CPUSPEED_SD {
            get {
                return ResourceManager.GetString("OPTION_CPUSPEED_SD", resourceCulture);
            }
        }
        
        public static string OPTION_CPUXDSUPPORT_D {
            get {
                return ResourceManager.GetString("OPTION_CPUXDSUPPORT_D", resourceCulture);
            }
        }
        
        public static string OPTION_CPUXDSUPPORT_SD {
            get {
                return ResourceManager.GetString("OPTION_CPUXDSUPPORT_SD", resourceCulture);
            }
        }
        
        public static string OPTION_CSTATESCTRL_D {
            get {
                return ResourceManager.GetString("OPTION_CSTATESCTRL_D", resourceCulture);
            }
        }
        
        public static string OPTION_CSTATESCTRL_SD {
            get {
                return ResourceManager.GetString("OPTION_CSTATESCTRL_SD", resourceCulture);
            }
        }
        
        public static string OPTION_DASHSUPPORT_D {
            get {
                return ResourceManager.GetString("OPTION_DASHSUPPORT_D", resourceCulture);
            }
        }
        
        public static string OPTION_DASHSUPPORT_SD {
            get {
                return ResourceManager.GetString("OPTION_DASHSUPPORT_SD", resourceCulture);
            }
        }
        
        public static string OPTION_DBPM_D {
            get {
                return ResourceManager.GetString("OPTION_DBPM_D", resourceCulture);
            }
        }
        
        public static string OPTION_DBPM_SD {
            get {
                return ResourceManager.GetString("OPTION_DBPM_SD", resourceCulture);
            }
        }
        
        public static string OPTION_DBS_D {
            get {
                return ResourceManager.GetString("OPTION_DBS_D", resourceCulture);
            }
        }
        
        public static string OPTION_DBS_SD {
            get {
                return ResourceManager.GetString("OPTION_DBS_SD", resourceCulture);
            }
        }
        
        public static string OPTION_DEDIGPSRADIO_D {
            get {
                return ResourceManager.GetString("OPTION_DEDIGPSRADIO_D", resourceCulture);
            }
        }
        
        public static string OPTION_DEDIGPSRADIO_SD {
            get {
                return ResourceManager.GetString("OPTION_DEDIGPSRADIO_SD", resourceCulture);
            }
        }
        
        public static string OPTION_DEEPSLEEPCTRL_D {
            get {
                return ResourceManager.GetString("OPTION_DEEPSLEEPCTRL_D", resourceCulture);
            }
        }
        
        public static string OPTION_DEEPSLEEPCTRL_SD {
            get {
                return ResourceManager.GetString("OPTION_DEEPSLEEPCTRL_SD", resourceCulture);
            }
        }
        
        public static string OPTION_DELLDOCKDEVICESDIS_D {
            get {
                return ResourceManager.GetString("OPTION_DELLDOCKDEVICESDIS_D", resourceCulture);
            }
        }
        
        public static string OPTION_DELLDOCKDEVICESDIS_SD {
            get {
                return ResourceManager.GetString("OPTION_DELLDOCKDEVICESDIS_SD", resourceCulture);
            }
        }
        
        public static string OPTION_DEVSEQ_D {
            get {
                return ResourceManager.GetString("OPTION_DEVSEQ_D", resourceCulture);
            }
        }
        
        public static string OPTION_DEVSEQ_SD {
            get {
                return ResourceManager.GetString("OPTION_DEVSEQ_SD", resourceCulture);
            }
        }
        
        public static string OPTION_DISBLUETOOTHRADIO_D {
            get {
                return ResourceManager.GetString("OPTION_DISBLUETOOTHRADIO_D", resourceCulture);
            }
        }
        
        public static string OPTION_DISBLUETOOTHRADIO_SD {
            get {
                return ResourceManager.GetString("OPTION_DISBLUETOOTHRADIO_SD", resourceCulture);
            }
        }
        
        public static string OPTION_DISGPSRECEIVER_D {
            get {
                return ResourceManager.GetString("OPTION_DISGPSRECEIVER_D", resourceCulture);
            }
        }
        
        public static string OPTION_DISGPSRECEIVER_SD {
            get {
                return ResourceManager.GetString("OPTION_DISGPSRECEIVER_SD", resourceCulture);
            }
        }
        
        public static string OPTION_DISGPUEXTDISPLAY_D {
            get {
                return ResourceManager.GetString("OPTION_DISGPUEXTDISPLAY_D", resourceCulture);
            }
        }
        
        public static string OPTION_DISGPUEXTDISPLAY_SD {
            get {
                return ResourceManager.GetString("OPTION_DISGPUEXTDISPLAY_SD", resourceCulture);
            }
        }
        
        public static string OPTION_DISKETTERECONFIG_D {
            get {
                return ResourceManager.GetString("OPTION_DISKETTERECONFIG_D", resourceCulture);
            }
        }
        
        public static string OPTION_DISKETTERECONFIG_SD {
            get {
                return ResourceManager.GetString("OPTION_DISKETTERECONFIG_SD", resourceCulture);
            }
        }
        
        public static string OPTION_DISONBOARDFANS_D {
            get {
                return ResourceManager.GetString("OPTION_DISONBOARDFANS_D", resourceCulture);
            }
        }
        
        public static string OPTION_DISONBOARDFANS_SD {
            get {
                return ResourceManager.GetString("OPTION_DISONBOARDFANS_SD", resourceCulture);
            }
        }
        
        public static string OPTION_DISONBOARDLCDSCREEN_D {
            get {
                return ResourceManager.GetString("OPTION_DISONBOARDLCDSCREEN_D", resourceCulture);
            }
        }
        
        public static string OPTION_DISONBOARDLCDSCREEN_SD {
            get {
                return ResourceManager.GetString("OPTION_DISONBOARDLCDSCREEN_SD", resourceCulture);
            }
        }
        
        public static string OPTION_DISONBOARDLEDS_D {
            get {
                return ResourceManager.GetString("OPTION_DISONBOARDLEDS_D", resourceCulture);
            }
        }
        
        public static string OPTION_DISONBOARDLEDS_SD {
            get {
                return ResourceManager.GetString("OPTION_DISONBOARDLEDS_SD", resourceCulture);
            }
        }
        
        public static string OPTION_DISONBOARDSPEAKERS_D {
            get {
                return ResourceManager.GetString("OPTION_DISONBOARDSPEAKERS_D", resourceCulture);
            }
        }
        
        public static string OPTION_DISONBOARDSPEAKERS_SD {
            get {
                return ResourceManager.GetString("OPTION_DISONBOARDSPEAKERS_SD", resourceCulture);
            }
        }
        
        public static string OPTION_DISOSDBTN_D {
            get {
                return ResourceManager.GetString("OPTION_DISOSDBTN_D", resourceCulture);
            }
        }
        
        public static string OPTION_DISOSDBTN_SD {
            get {
                return ResourceManager.GetString("OPTION_DISOSDBTN_SD", resourceCulture);
            }
        }
        
        public static string OPTION_DISPLAYCLOSESTATE_D {
            get {
                return ResourceManager.GetString("OPTION_DISPLAYCLOSESTATE_D", resourceCulture);
            }
        }
        
        public static string OPTION_DISPLAYCLOSESTATE_SD {
            get {
                return ResourceManager.GetString("OPTION_DISPLAYCLOSESTATE_SD", resourceCulture);
            }
        }
        
        public static string OPTION_DISPWDJUMPER_D {
            get {
                return ResourceManager.GetString("OPTION_DISPWDJUMPER_D", resourceCulture);
            }
        }
        
        public static string OPTION_DISPWDJUMPER_SD {
            get {
                return ResourceManager.GetString("OPTION_DISPWDJUMPER_SD", resourceCulture);
            }
        }
        
        public static string OPTION_DISWLANRADIO_D {
            get {
                return ResourceManager.GetString("OPTION_DISWLANRADIO_D", resourceCulture);
            }
        }
        
        public static string OPTION_DISWLANRADIO_SD {
            get {
                return ResourceManager.GetString("OPTION_DISWLANRADIO_SD", resourceCulture);
            }
        }
        
        public static string OPTION_DISWWANRADIO_D {
            get {
                return ResourceManager.GetString("OPTION_DISWWANRADIO_D", resourceCulture);
            }
        }
        
        public static string OPTION_DISWWANRADIO_SD {
            get {
                return ResourceManager.GetString("OPTION_DISWWANRADIO_SD", resourceCulture);
            }
        }
        
        public static string OPTION_DMPTOKEN_D {
            get {
                return ResourceManager.GetString("OPTION_DMPTOKEN_D", resourceCulture);
            }
        }
        
        public static string OPTION_DMPTOKEN_SD {
            get {
                return ResourceManager.GetString("OPTION_DMPTOKEN_SD", resourceCulture);
            }
        }
        
        public static string OPTION_DOCKBATTCHRGCFG_D {
            get {
                return ResourceManager.GetString("OPTION_DOCKBATTCHRGCFG_D", resourceCulture);
            }
        }
        
        public static string OPTION_DOCKBATTCHRGCFG_SD {
            get {
                return ResourceManager.GetString("OPTION_DOCKBATTCHRGCFG_SD", resourceCulture);
            }
        }
        
        public static string OPTION_DOCKDISPLAYTHRUINTGFX_D {
            get {
                return ResourceManager.GetString("OPTION_DOCKDISPLAYTHRUINTGFX_D", resourceCulture);
            }
        }
        
        public static string OPTION_DOCKDISPLAYTHRUINTGFX_SD {
            get {
                return ResourceManager.GetString("OPTION_DOCKDISPLAYTHRUINTGFX_SD", resourceCulture);
            }
        }
        
        public static string OPTION_DOCKSUPPORTONBATTERY_D {
            get {
                return ResourceManager.GetString("OPTION_DOCKSUPPORTONBATTERY_D", resourceCulture);
            }
        }
        
        public static string OPTION_DOCKSUPPORTONBATTERY_SD {
            get {
                return ResourceManager.GetString("OPTION_DOCKSUPPORTONBATTERY_SD", resourceCulture);
            }
        }
        
        public static string OPTION_DOCKWARNINGSENMSG_D {
            get {
                return ResourceManager.GetString("OPTION_DOCKWARNINGSENMSG_D", resourceCulture);
            }
        }
        
        public static string OPTION_DOCKWARNINGSENMSG_SD {
            get {
                return ResourceManager.GetString("OPTION_DOCKWARNINGSENMSG_SD", resourceCulture);
            }
        }
        
        public static string OPTION_DRAMPREFETCH_D {
            get {
                return ResourceManager.GetString("OPTION_DRAMPREFETCH_D", resourceCulture);
            }
        }
        
        public static string OPTION_DRAMPREFETCH_SD {
            get {
                return ResourceManager.GetString("OPTION_DRAMPREFETCH_SD", resourceCulture);
            }
        }
        
        public static string OPTION_DRMT_D {
            get {
                return ResourceManager.GetString("OPTION_DRMT_D", resourceCulture);
            }
        }
        
        public static string OPTION_DRMT_SD {
            get {
                return ResourceManager.GetString("OPTION_DRMT_SD", resourceCulture);
            }
        }
        
        public static string OPTION_DUSTFILTER_D {
            get {
                return ResourceManager.GetString("OPTION_DUSTFILTER_D", resourceCulture);
            }
        }
        
        public static string OPTION_DUSTFILTER_SD {
            get {
                return ResourceManager.GetString("OPTION_DUSTFILTER_SD", resourceCulture);
            }
        }
        
        public static string OPTION_DYNAMIC_D {
            get {
                return ResourceManager.GetString("OPTION_DYNAMIC_D", resourceCulture);
            }
        }
        
        public static string OPTION_DYNAMIC_SD {
            get {
                return ResourceManager.GetString("OPTION_DYNAMIC_SD", resourceCulture);
            }
        }
        
        public static string OPTION_DYNAMICWIRELESSTRANSMITPOWER_D {
            get {
                return ResourceManager.GetString("OPTION_DYNAMICWIRELESSTRANSMITPOWER_D", resourceCulture);
            }
        }
        
        public static string OPTION_DYNAMICWIRELESSTRANSMITPOWER_SD {
            get {
                return ResourceManager.GetString("OPTION_DYNAMICWIRELESSTRANSMITPOWER_SD", resourceCulture);
            }
        }
        
        public static string OPTION_DYNBACKLIGHTCTRL_D {
            get {
                return ResourceManager.GetString("OPTION_DYNBACKLIGHTCTRL_D", resourceCulture);
            }
        }
        
        public static string OPTION_DYNBACKLIGHTCTRL_SD {
            get {
                return ResourceManager.GetString("OPTION_DYNBACKLIGHTCTRL_SD", resourceCulture);
            }
        }
        
        public static string OPTION_DYNTUNML_D {
            get {
                return ResourceManager.GetString("OPTION_DYNTUNML_D", resourceCulture);
            }
        }
        
        public static string OPTION_DYNTUNML_SD {
            get {
                return ResourceManager.GetString("OPTION_DYNTUNML_SD", resourceCulture);
            }
        }
        
        public static string OPTION_EMBIDERAID_D {
            get {
                return ResourceManager.GetString("OPTION_EMBIDERAID_D", resourceCulture);
            }
        }
        
        public static string OPTION_EMBIDERAID_SD {
            get {
                return ResourceManager.GetString("OPTION_EMBIDERAID_SD", resourceCulture);
            }
        }
        
        public static string OPTION_EMBIDERAID2_D {
            get {
                return ResourceManager.GetString("OPTION_EMBIDERAID2_D", resourceCulture);
            }
        }
        
        public static string OPTION_EMBIDERAID2_SD {
            get {
                return ResourceManager.GetString("OPTION_EMBIDERAID2_SD", resourceCulture);
            }
        }
        
        public static string OPTION_EMBNIC1_D {
            get {
                return ResourceManager.GetString("OPTION_EMBNIC1_D", resourceCulture);
            }
        }
        
        public static string OPTION_EMBNIC1_SD {
            get {
                return ResourceManager.GetString("OPTION_EMBNIC1_SD", resourceCulture);
            }
        }
        
        public static string OPTION_EMBNIC2_D {
            get {
                return ResourceManager.GetString("OPTION_EMBNIC2_D", resourceCulture);
            }
        }
        
        public static string OPTION_EMBNIC2_SD {
            get {
                return ResourceManager.GetString("OPTION_EMBNIC2_SD", resourceCulture);
            }
        }
        
        public static string OPTION_EMBSATARAID_D {
            get {
                return ResourceManager.GetString("OPTION_EMBSATARAID_D", resourceCulture);
            }
        }
        
        public static string OPTION_EMBSATARAID_SD {
            get {
                return ResourceManager.GetString("OPTION_EMBSATARAID_SD", resourceCulture);
            }
        }
        
        public static string OPTION_EMBSCSI1_D {
            get {
                return ResourceManager.GetString("OPTION_EMBSCSI1_D", resourceCulture);
            }
        }
        
        public static string OPTION_EMBSCSI1_SD {
            get {
                return ResourceManager.GetString("OPTION_EMBSCSI1_SD", resourceCulture);
            }
        }
        
        public static string OPTION_EMBSCSI2_D {
            get {
                return ResourceManager.GetString("OPTION_EMBSCSI2_D", resourceCulture);
            }
        }
        
        public static string OPTION_EMBSCSI2_SD {
            get {
                return ResourceManager.GetString("OPTION_EMBSCSI2_SD", resourceCulture);
            }
        }
        
        public static string OPTION_EMBVIDEOCTRL_D {
            get {
                return ResourceManager.GetString("OPTION_EMBVIDEOCTRL_D", resourceCulture);
            }
        }
        
        public static string OPTION_EMBVIDEOCTRL_SD {
            get {
                return ResourceManager.GetString("OPTION_EMBVIDEOCTRL_SD", resourceCulture);
            }
        }
        
        public static string OPTION_EMMCDEVICE_D {
            get {
                return ResourceManager.GetString("OPTION_EMMCDEVICE_D", resourceCulture);
            }
        }
        
        public static string OPTION_EMMCDEVICE_SD {
            get {
                return ResourceManager.GetString("OPTION_EMMCDEVICE_SD", resourceCulture);
            }
        }
        
        public static string OPTION_ENCLAVESIZE_D {
            get {
                return ResourceManager.GetString("OPTION_ENCLAVESIZE_D", resourceCulture);
            }
        }
        
        public static string OPTION_ENCLAVESIZE_SD {
            get {
                return ResourceManager.GetString("OPTION_ENCLAVESIZE_SD", resourceCulture);
            }
        }
        
        public static string OPTION_ENERGYSTARLOGO_D {
            get {
                return ResourceManager.GetString("OPTION_ENERGYSTARLOGO_D", resourceCulture);
            }
        }
        
        public static string OPTION_ENERGYSTARLOGO_SD {
            get {
                return ResourceManager.GetString("OPTION_ENERGYSTARLOGO_SD", resourceCulture);
            }
        }
        
        public static string OPTION_ESATAPORT_D {
            get {
                return ResourceManager.GetString("OPTION_ESATAPORT_D", resourceCulture);
            }
        }
        
        public static string OPTION_ESATAPORT_SD {
            get {
                return ResourceManager.GetString("OPTION_ESATAPORT_SD", resourceCulture);
            }
        }
        
        public static string OPTION_ESATAPORTS_D {
            get {
                return ResourceManager.GetString("OPTION_ESATAPORTS_D", resourceCulture);
            }
        }
        
        public static string OPTION_ESATAPORTS_SD {
            get {
                return ResourceManager.GetString("OPTION_ESATAPORTS_SD", resourceCulture);
            }
        }
        
        public static string OPTION_EXPANSIONBAY1_D {
            get {
                return ResourceManager.GetString("OPTION_EXPANSIONBAY1_D", resourceCulture);
            }
        }
        
        public static string OPTION_EXPANSIONBAY1_SD {
            get {
                return ResourceManager.GetString("OPTION_EXPANSIONBAY1_SD", resourceCulture);
            }
        }
        
        public static string OPTION_EXPANSIONBAY2_D {
            get {
                return ResourceManager.GetString("OPTION_EXPANSIONBAY2_D", resourceCulture);
            }
        }
        
        public static string OPTION_EXPANSIONBAY2_SD {
            get {
                return ResourceManager.GetString("OPTION_EXPANSIONBAY2_SD", resourceCulture);
            }
        }
        
        public static string OPTION_EXPANSIONBAY3_D {
            get {
                return ResourceManager.GetString("OPTION_EXPANSIONBAY3_D", resourceCulture);
            }
        }
        
        public static string OPTION_EXPANSIONBAY3_SD {
            get {
                return ResourceManager.GetString("OPTION_EXPANSIONBAY3_SD", resourceCulture);
            }
        }
        
        public static string OPTION_EXPRESSCARD_D {
            get {
                return ResourceManager.GetString("OPTION_EXPRESSCARD_D", resourceCulture);
            }
        }
        
        public static string OPTION_EXPRESSCARD_SD {
            get {
                return ResourceManager.GetString("OPTION_EXPRESSCARD_SD", resourceCulture);
            }
        }
        
        public static string OPTION_EXPRESSCHARGE_D {
            get {
                return ResourceManager.GetString("OPTION_EXPRESSCHARGE_D", resourceCulture);
            }
        }
        
        public static string OPTION_EXPRESSCHARGE_SD {
            get {
                return ResourceManager.GetString("OPTION_EXPRESSCHARGE_SD", resourceCulture);
            }
        }
        
        public static string OPTION_EXTERNALHOTKEY_D {
            get {
                return ResourceManager.GetString("OPTION_EXTERNALHOTKEY_D", resourceCulture);
            }
        }
        
        public static string OPTION_EXTERNALHOTKEY_SD {
            get {
                return ResourceManager.GetString("OPTION_EXTERNALHOTKEY_SD", resourceCulture);
            }
        }
        
        public static string OPTION_EXTPOSTTIME_D {
            get {
                return ResourceManager.GetString("OPTION_EXTPOSTTIME_D", resourceCulture);
            }
        }
        
        public static string OPTION_EXTPOSTTIME_SD {
            get {
                return ResourceManager.GetString("OPTION_EXTPOSTTIME_SD", resourceCulture);
            }
        }
        
        public static string OPTION_EXTWLANLED_D {
            get {
                return ResourceManager.GetString("OPTION_EXTWLANLED_D", resourceCulture);
            }
        }
        
        public static string OPTION_EXTWLANLED_SD {
            get {
                return ResourceManager.GetString("OPTION_EXTWLANLED_SD", resourceCulture);
            }
        }
        
        public static string OPTION_FANCTRLOVRD_D {
            get {
                return ResourceManager.GetString("OPTION_FANCTRLOVRD_D", resourceCulture);
            }
        }
        
        public static string OPTION_FANCTRLOVRD_SD {
            get {
                return ResourceManager.GetString("OPTION_FANCTRLOVRD_SD", resourceCulture);
            }
        }
        
        public static string OPTION_FANSPDAUTOLVLONCPUZONE_D {
            get {
                return ResourceManager.GetString("OPTION_FANSPDAUTOLVLONCPUZONE_D", resourceCulture);
            }
        }
        
        public static string OPTION_FANSPDAUTOLVLONCPUZONE_SD {
            get {
                return ResourceManager.GetString("OPTION_FANSPDAUTOLVLONCPUZONE_SD", resourceCulture);
            }
        }
        
        public static string OPTION_FANSPDAUTOLVLONFLEXBAYZONE_D {
            get {
                return ResourceManager.GetString("OPTION_FANSPDAUTOLVLONFLEXBAYZONE_D", resourceCulture);
            }
        }
        
        public static string OPTION_FANSPDAUTOLVLONFLEXBAYZONE_SD {
            get {
                return ResourceManager.GetString("OPTION_FANSPDAUTOLVLONFLEXBAYZONE_SD", resourceCulture);
            }
        }
        
        public static string OPTION_FANSPDAUTOLVLONPSUZONE_D {
            get {
                return ResourceManager.GetString("OPTION_FANSPDAUTOLVLONPSUZONE_D", resourceCulture);
            }
        }
        
        public static string OPTION_FANSPDAUTOLVLONPSUZONE_SD {
            get {
                return ResourceManager.GetString("OPTION_FANSPDAUTOLVLONPSUZONE_SD", resourceCulture);
            }
        }
        
        public static string OPTION_FANSPDAUTOLVLONUPPERPCIEZONE_D {
            get {
                return ResourceManager.GetString("OPTION_FANSPDAUTOLVLONUPPERPCIEZONE_D", resourceCulture);
            }
        }
        
        public static string OPTION_FANSPDAUTOLVLONUPPERPCIEZONE_SD {
            get {
                return ResourceManager.GetString("OPTION_FANSPDAUTOLVLONUPPERPCIEZONE_SD", resourceCulture);
            }
        }
        
        public static string OPTION_FANSPEED_D {
            get {
                return ResourceManager.GetString("OPTION_FANSPEED_D", resourceCulture);
            }
        }
        
        public static string OPTION_FANSPEED_SD {
            get {
                return ResourceManager.GetString("OPTION_FANSPEED_SD", resourceCulture);
            }
        }
        
        public static string OPTION_FANSPEEDLVL_D {
            get {
                return ResourceManager.GetString("OPTION_FANSPEEDLVL_D", resourceCulture);
            }
        }
        
        public static string OPTION_FANSPEEDLVL_SD {
            get {
                return ResourceManager.GetString("OPTION_FANSPEEDLVL_SD", resourceCulture);
            }
        }
        
        public static string OPTION_FASTBOOT_D {
            get {
                return ResourceManager.GetString("OPTION_FASTBOOT_D", resourceCulture);
            }
        }
        
        public static string OPTION_FASTBOOT_SD {
            get {
                return ResourceManager.GetString("OPTION_FASTBOOT_SD", resourceCulture);
            }
        }
        
        public static string OPTION_FILEDATAPROTECT_D {
            get {
                return ResourceManager.GetString("OPTION_FILEDATAPROTECT_D", resourceCulture);
            }
        }
        
        public static string OPTION_FILEDATAPROTECT_SD {
            get {
                return ResourceManager.GetString("OPTION_FILEDATAPROTECT_SD", resourceCulture);
            }
        }
        
        public static string OPTION_FINGERPRINTREADER_D {
            get {
                return ResourceManager.GetString("OPTION_FINGERPRINTREADER_D", resourceCulture);
            }
        }
        
        public static string OPTION_FINGERPRINTREADER_SD {
            get {
                return ResourceManager.GetString("OPTION_FINGERPRINTREADER_SD", resourceCulture);
            }
        }
        
        public static string OPTION_FINGERPRINTREADERSINGLESIGNON_D {
            get {
                return ResourceManager.GetString("OPTION_FINGERPRINTREADERSINGLESIGNON_D", resourceCulture);
            }
        }
        
        public static string OPTION_FINGERPRINTREADERSINGLESIGNON_SD {
            get {
                return ResourceManager.GetString("OPTION_FINGERPRINTREADERSINGLESIGNON_SD", resourceCulture);
            }
        }
        
        public static string OPTION_FIRSTPOWERONDATE_D {
            get {
                return ResourceManager.GetString("OPTION_FIRSTPOWERONDATE_D", resourceCulture);
            }
        }
        
        public static string OPTION_FIRSTPOWERONDATE_SD {
            get {
                return ResourceManager.GetString("OPTION_FIRSTPOWERONDATE_SD", resourceCulture);
            }
        }
        
        public static string OPTION_FLASHCACHEMODULE_D {
            get {
                return ResourceManager.GetString("OPTION_FLASHCACHEMODULE_D", resourceCulture);
            }
        }
        
        public static string OPTION_FLASHCACHEMODULE_SD {
            get {
                return ResourceManager.GetString("OPTION_FLASHCACHEMODULE_SD", resourceCulture);
            }
        }
        
        public static string OPTION_FLOPPY_D {
            get {
                return ResourceManager.GetString("OPTION_FLOPPY_D", resourceCulture);
            }
        }
        
        public static string OPTION_FLOPPY_SD {
            get {
                return ResourceManager.GetString("OPTION_FLOPPY_SD", resourceCulture);
            }
        }
        
        public static string OPTION_FNLOCK_D {
            get {
                return ResourceManager.GetString("OPTION_FNLOCK_D", resourceCulture);
            }
        }
        
        public static string OPTION_FNLOCK_SD {
            get {
                return ResourceManager.GetString("OPTION_FNLOCK_SD", resourceCulture);
            }
        }
        
        public static string OPTION_FNLOCKMODE_D {
            get {
                return ResourceManager.GetString("OPTION_FNLOCKMODE_D", resourceCulture);
            }
        }
        
        public static string OPTION_FNLOCKMODE_SD {
            get {
                return ResourceManager.GetString("OPTION_FNLOCKMODE_SD", resourceCulture);
            }
        }
        
        public static string OPTION_FORCEPXE_D {
            get {
                return ResourceManager.GetString("OPTION_FORCEPXE_D", resourceCulture);
            }
        }
        
        public static string OPTION_FORCEPXE_SD {
            get {
                return ResourceManager.GetString("OPTION_FORCEPXE_SD", resourceCulture);
            }
        }
        
        public static string OPTION_FORCEPXEONNEXTBOOT_D {
            get {
                return ResourceManager.GetString("OPTION_FORCEPXEONNEXTBOOT_D", resourceCulture);
            }
        }
        
        public static string OPTION_FORCEPXEONNEXTBOOT_SD {
            get {
                return ResourceManager.GetString("OPTION_FORCEPXEONNEXTBOOT_SD", resourceCulture);
            }
        }
        
        public static string OPTION_FRONTBEZELLEDINTENSITY_D {
            get {
                return ResourceManager.GetString("OPTION_FRONTBEZELLEDINTENSITY_D", resourceCulture);
            }
        }
        
        public static string OPTION_FRONTBEZELLEDINTENSITY_SD {
            get {
                return ResourceManager.GetString("OPTION_FRONTBEZELLEDINTENSITY_SD", resourceCulture);
            }
        }
        
        public static string OPTION_FRONTFAN_D {
            get {
                return ResourceManager.GetString("OPTION_FRONTFAN_D", resourceCulture);
            }
        }
        
        public static string OPTION_FRONTFAN_SD {
            get {
                return ResourceManager.GetString("OPTION_FRONTFAN_SD", resourceCulture);
            }
        }
        
        public static string OPTION_FRONTPANELERRDISPLAYMODE_D {
            get {
                return ResourceManager.GetString("OPTION_FRONTPANELERRDISPLAYMODE_D", resourceCulture);
            }
        }
        
        public static string OPTION_FRONTPANELERRDISPLAYMODE_SD {
            get {
                return ResourceManager.GetString("OPTION_FRONTPANELERRDISPLAYMODE_SD", resourceCulture);
            }
        }
        
        public static string OPTION_FRONTPOWERBUTTON_D {
            get {
                return ResourceManager.GetString("OPTION_FRONTPOWERBUTTON_D", resourceCulture);
            }
        }
        
        public static string OPTION_FRONTPOWERBUTTON_SD {
            get {
                return ResourceManager.GetString("OPTION_FRONTPOWERBUTTON_SD", resourceCulture);
            }
        }
        
        public static string OPTION_FRONTUSBPORTCOLLECTION_D {
            get {
                return ResourceManager.GetString("OPTION_FRONTUSBPORTCOLLECTION_D", resourceCulture);
            }
        }
        
        public static string OPTION_FRONTUSBPORTCOLLECTION_SD {
            get {
                return ResourceManager.GetString("OPTION_FRONTUSBPORTCOLLECTION_SD", resourceCulture);
            }
        }
        
        public static string OPTION_FSBR_D {
            get {
                return ResourceManager.GetString("OPTION_FSBR_D", resourceCulture);
            }
        }
        
        public static string OPTION_FSBR_SD {
            get {
                return ResourceManager.GetString("OPTION_FSBR_SD", resourceCulture);
            }
        }
        
        public static string OPTION_FULLSCREENLOGO_D {
            get {
                return ResourceManager.GetString("OPTION_FULLSCREENLOGO_D", resourceCulture);
            }
        }
        
        public static string OPTION_FULLSCREENLOGO_SD {
            get {
                return ResourceManager.GetString("OPTION_FULLSCREENLOGO_SD", resourceCulture);
            }
        }
        
        public static string OPTION_GENENCRYPTION_D {
            get {
                return ResourceManager.GetString("OPTION_GENENCRYPTION_D", resourceCulture);
            }
        }
        
        public static string OPTION_GENENCRYPTION_SD {
            get {
                return ResourceManager.GetString("OPTION_GENENCRYPTION_SD", resourceCulture);
            }
        }
        
        public static string OPTION_GPSWWAN_D {
            get {
                return ResourceManager.GetString("OPTION_GPSWWAN_D", resourceCulture);
            }
        }
        
        public static string OPTION_GPSWWAN_SD {
            get {
                return ResourceManager.GetString("OPTION_GPSWWAN_SD", resourceCulture);
            }
        }
        
        public static string OPTION_HDD1FANENABLE_D {
            get {
                return ResourceManager.GetString("OPTION_HDD1FANENABLE_D", resourceCulture);
            }
        }
        
        public static string OPTION_HDD1FANENABLE_SD {
            get {
                return ResourceManager.GetString("OPTION_HDD1FANENABLE_SD", resourceCulture);
            }
        }
    }
}
