/*
 * Severity levels numbered in rising order: None 0, Info 1, Warning 2, Error 3.
 */
namespace Agilent.TMFramework.Connectivity
{
    public enum WarnLevel
    {
        None,
        Info,
        Warning,
        Error
    }
}
