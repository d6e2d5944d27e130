/*
 * Internal status codes with explicit values 0 to 4, from the uninitialised state through
 * available to several refusal reasons.
 */
namespace Agilent.TMFramework.Connectivity
{
    internal enum InterfaceAvailableForAddStatusEnum
    {
        UnInit = 0,
        Available = 1,
        MaxDevicesAddedAlready = 2,
        UnableToManuallyAdd = 3,
        InterfaceError = 4

    }

}
