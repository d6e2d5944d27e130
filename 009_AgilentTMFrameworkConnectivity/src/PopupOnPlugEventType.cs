/*
 * Flags enum with values 0, 1 and 2 that choose when a popup appears for a plug event.
 */
using System;

namespace Agilent.TMFramework.Connectivity
{
    [Flags]
    public enum PopupOnPlugEventType : int
    {
        NeverPopup = 0,
        PopupForNewDevices = 1,
        AlwaysPopup = 2
    }
}
