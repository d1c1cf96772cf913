/*
 * Kinds of output a save can produce, from configuration files to ABIKeys.
 */
namespace CCTK;

public enum SaveFileType
{
    ConfigurationFile,
    SelfContainedExecutable,
    Report,
    ABIKeys
}
