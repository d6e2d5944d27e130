/*
 * Callback signature that passes an item index together with a hostname string.
 */
namespace Agilent.TMFramework.Connectivity.Explorer.Dialogs
{
    delegate void GetHostnameCompleteDelegate(int index, string hostname);

}
