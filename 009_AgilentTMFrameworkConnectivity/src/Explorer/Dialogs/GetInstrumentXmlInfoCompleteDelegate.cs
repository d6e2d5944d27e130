/*
 * Callback signature that passes an item index together with an LxiInfoXml object.
 */
using Agilent.TMFramework.Connectivity.LxiInfo;

namespace Agilent.TMFramework.Connectivity.Explorer.Dialogs
{
    delegate void GetInstrumentXmlInfoCompleteDelegate(int index, LxiInfoXml info);

}
