/*
 * Declares an empty class with no members, so no code runs here.
 */
namespace CCTK.UpdateSyscfg
{
    class ExtractCabFile
    {
    }
}
