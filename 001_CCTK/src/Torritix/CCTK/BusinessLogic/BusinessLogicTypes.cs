namespace Torritix.CCTK.BusinessLogic
{
    /// <summary>
    /// Result of an operation of the business layer. Callers compare it with 0, so SUCCESS must
    /// stay the zero value.
    /// </summary>
    public enum STATUS
    {
        SUCCESS = 0,
        FAIL = 1
    }

    /// <summary>
    /// The source the grid shows. The names are compared as text ("GENERIC", "SAVED"), so they
    /// must not change. CURRENT is the older name of HOST.
    /// </summary>
    public enum SelectFileViewModes
    {
        VIEWNOTSET = 0,
        GENERIC,
        HOST,
        SAVED,
        RECOMMENDED,
        EXPRESSMODE,
        CUSTOMMODE,
        CURRENT = HOST
    }

    /// <summary>
    /// A boot list. LEGACY and UEFI are also the indexes of the list picker; Boot is the older
    /// name of LEGACY; NOTSET is a list not chosen yet.
    /// </summary>
    public enum BootOrderType
    {
        NOTSET = -1,
        LEGACY = 0,
        UEFI = 1,
        Boot = LEGACY
    }

    /// <summary>
    /// Whether the PC supports legacy boot. The zero value means it does not.
    /// </summary>
    public enum ModeType
    {
        Disabled = 0,
        Enabled = 1
    }
}
