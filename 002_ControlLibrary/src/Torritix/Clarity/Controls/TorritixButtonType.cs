namespace Torritix.Clarity.Controls
{
    /// <summary>
    /// The looks a Torritix_Button can take. PrimaryAction is value 0, the default.
    /// </summary>
    public enum TorritixButtonType
    {
        PrimaryAction,
        UberAction,
        SecondaryActionDark,
        SecondaryActionLight,
        HyperLinkBlue,
        Chromeless
    }
}
