using System;

namespace Agilent.TMFramework.InstrumentIO
{
//
// Some Agilent Extesion constants added by ours.
//
public sealed class VisaInteropAgilentAttribute
{
    /// <summary>
    /// Attribute codes for use with the VISA attribute get/set calls; values sit in the 0x0FFF
    /// vendor range and must not collide with the codes declared in the sibling extension class.
    /// </summary>
    public const int VI_AGATTR_EXPORT_ENABLED            = 0x0FFF0020;
    public const int VI_AGATTR_FIND_ONLY_EXPORTED_RSRCS  = 0x0FFF0021;
            
    /// <summary>
    /// Private constructor keeps this class a holder of constants only; it is never instantiated.
    /// </summary>
    private VisaInteropAgilentAttribute()
    {
    }
};

public sealed class VisaInteropAgilentExtensions
{
    public const int VI_AGATTR_REMOTE_INTF_TYPE            = 0x0FFF001C;
    public const int VI_AGATTR_INTERFACE_PROTOCOL          = 0x0FFF001F;
    public const int VI_AGATTR_TULIP_INTERFACE_NAME        = 0x0FFF802C;

    /// <summary>
    /// Values read from VI_AGATTR_INTERFACE_PROTOCOL are compared against these codes;
    /// VI_AGPROT_UNKNOWN is negative so it cannot match a real protocol.
    /// </summary>
    public const int VI_AGPROT_VXI11                       = 2;
    public const int VI_AGPROT_SICLLAN                     = 3;
    public const int VI_AGPROT_UNKNOWN                     = -1;

    private VisaInteropAgilentExtensions()
    {
    }
};

//
// Agilent TULIP interface names
//
public sealed class VisaInteropAgilentTulipInterfaceNames
{
    private VisaInteropAgilentTulipInterfaceNames()
    {
    }
            
   /// <summary>
   /// These strings are compared with the value of VI_AGATTR_TULIP_INTERFACE_NAME, so their
   /// spelling and case must match exactly.
   /// </summary>
   public static readonly string BuiltInAsrl      = "Serial";
   public static readonly string GpibPciCard82350 = "82350";
   public static readonly string GpibUsb82357     = "82357";
   public static readonly string GpibIsa82341     = "82341";
   public static readonly string FirewireE8491    = "e8491";
   public static readonly string LanClient        = "agtlan";
   public static readonly string GpibVisaLanClient= "cfggln";
   public static readonly string AsrlVisaLanClient= "cfgaln";
   public static readonly string GpibVxiCommandModule = "cfggpv";
   public static readonly string Ni4882           = "nigpib";
   public static readonly string Usb488           = "usb488";
};
    
/// <param name="vi">
/// Unique logical identifier of the session through which the event occurred. The field is
/// passed by value.
/// </param>
/// <param name="eventType">
/// Logical event identifier for which event hander was called. The field is passed by value.
/// </param>
/// <param name="eventContext">
/// Unique identity using which this event can be uninstalled. The field is passed by
/// value.
/// </param>
/// <param name="userHandle">
/// Per event private handle passed using viInstalHandler function. The field is passed by
/// value. If the field handle is not specified using viInstalHandler, this parameter is
/// passed NULL by metafunction.
/// </param>
public delegate int VisaInteropEventHandler(
     int vi,
     int eventType,
     int eventContext,
     nint userHandle
);
}
