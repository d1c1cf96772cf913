namespace CCTK
{
    /// <summary>
    /// Values shared by the export and the BIOS's PLDM-style settings.
    /// </summary>
    public static class CCTK_Constants
    {
        /// <summary>
        /// Value of an on/off part of a multi-part setting (password rules, Auto-On days).
        /// </summary>
        public const string ENABLED_PLDM = "Enabled";
        public const string DISABLED_PLDM = "Disabled";

        /// <summary>
        /// Folder of the ABI session service, beside the folder that holds the BIOS utility.
        /// </summary>
        public const string STR_WINDOWSSERVICE = "WindowsService";
    }
}
