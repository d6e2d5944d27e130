/*
 * Callback signature that passes an item index together with a title string.
 */
namespace Agilent.TMFramework.Connectivity.Explorer.Dialogs
{
    delegate void GetWebTitleCompleteDelegate(int index, string title);

}
