/*
 * Callback signature that passes an item index together with an identification string.
 */
namespace Agilent.TMFramework.Connectivity.Explorer.Dialogs
{
    delegate void GetInstrumentIdnInfoCompleteDelegate(int index, string idn);

}
