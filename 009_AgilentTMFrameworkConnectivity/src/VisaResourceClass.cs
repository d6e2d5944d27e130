/*
 * VISA resource classes, with unknown as 0 followed by six named classes.
 */
namespace Agilent.TMFramework.Connectivity
{
    public enum VisaResourceClass
    {
        unknown,
        INSTR,
        MEMACC,
        INTFC,
        BACKPLANE,
        SOCKET,
        SERVANT
    }
}
