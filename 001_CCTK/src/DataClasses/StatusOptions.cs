/*
 * Option status values; Warning is the default because it is first, so zero.
 */
namespace CCTK.DataClasses;

public enum StatusOptions
{
    Warning,
    Good,
    ConflictValue,
    Neutral,
    InvalidOption,
    InvalidValue,
}
