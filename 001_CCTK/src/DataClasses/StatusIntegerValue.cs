/*
 * Outcome of checking an integer input: good, not an integer, or out of range.
 */
namespace CCTK.DataClasses;

public enum StatusIntegerValue
{
    Good,
    NotInteger,
    OutOfRange
}
