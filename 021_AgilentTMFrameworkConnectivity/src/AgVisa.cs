// The entry points of the maker's own VISA library (agvisa32.dll) that the server's AgVisa section forwards to;
// the same calls as the Visa class makes to visa32.dll.
using System.Runtime.InteropServices;
using System.Text;

/// <summary>VISA entry points of agvisa32.dll.</summary>
public static class AgVisa
{
    private const string VisaDll = "agvisa32.dll";

    [DllImport(VisaDll, EntryPoint = "viOpenDefaultRM", CharSet = CharSet.Ansi)]
    public static extern int viOpenDefaultRM(out int sesn);

    [DllImport(VisaDll, EntryPoint = "viFindRsrc", CharSet = CharSet.Ansi)]
    public static extern int viFindRsrc(int sesn, string expr, out int vi, out int retCount, StringBuilder desc);

    [DllImport(VisaDll, EntryPoint = "viFindNext", CharSet = CharSet.Ansi)]
    public static extern int viFindNext(int vi, StringBuilder desc);

    [DllImport(VisaDll, EntryPoint = "viParseRsrcEx", CharSet = CharSet.Ansi)]
    public static extern int viParseRsrcEx(int sesn, string desc, ref short intfType, ref short intfNum, StringBuilder rsrcClass, StringBuilder expandedUnaliasedName, StringBuilder aliasIfExists);

    [DllImport(VisaDll, EntryPoint = "viOpen", CharSet = CharSet.Ansi)]
    public static extern int viOpen(int sesn, string viDesc, int mode, int timeout, out int vi);

    [DllImport(VisaDll, EntryPoint = "viClose", CharSet = CharSet.Ansi)]
    public static extern int viClose(int vi);

    [DllImport(VisaDll, EntryPoint = "viGetAttribute", CharSet = CharSet.Ansi)]
    public static extern int viGetAttribute(int vi, int attrName, out byte attrValue);

    [DllImport(VisaDll, EntryPoint = "viGetAttribute", CharSet = CharSet.Ansi)]
    public static extern int viGetAttribute(int vi, int attrName, out short attrValue);

    [DllImport(VisaDll, EntryPoint = "viGetAttribute", CharSet = CharSet.Ansi)]
    public static extern int viGetAttribute(int vi, int attrName, out int attrValue);

    [DllImport(VisaDll, EntryPoint = "viGetAttribute", CharSet = CharSet.Ansi)]
    public static extern int viGetAttribute(int vi, int attrName, StringBuilder attrValue);

    [DllImport(VisaDll, EntryPoint = "viSetAttribute", CharSet = CharSet.Ansi)]
    public static extern int viSetAttribute(int vi, int attrName, byte attrValue);

    [DllImport(VisaDll, EntryPoint = "viSetAttribute", CharSet = CharSet.Ansi)]
    public static extern int viSetAttribute(int vi, int attrName, short attrValue);

    [DllImport(VisaDll, EntryPoint = "viSetAttribute", CharSet = CharSet.Ansi)]
    public static extern int viSetAttribute(int vi, int attrName, int attrValue);

    [DllImport(VisaDll, EntryPoint = "viStatusDesc", CharSet = CharSet.Ansi)]
    public static extern int viStatusDesc(int vi, int status, StringBuilder desc);

    [DllImport(VisaDll, EntryPoint = "viRead", CharSet = CharSet.Ansi)]
    public static extern int viRead(int vi, byte[] buffer, int count, out int retCount);

    [DllImport(VisaDll, EntryPoint = "viWrite", CharSet = CharSet.Ansi)]
    public static extern int viWrite(int vi, byte[] buffer, int count, out int retCount);

    [DllImport(VisaDll, EntryPoint = "viPrintf", CharSet = CharSet.Ansi)]
    public static extern int viPrintf(int vi, string writeFmt);

    /// <summary>Reads at most maxCount bytes as ASCII text; empty when the status is an error.</summary>
    public static int viRead(int vi, out string asciiResults, int maxCount)
    {
        asciiResults = string.Empty;
        int count;
        byte[] results = new byte[maxCount];
        int retval = viRead(vi, results, maxCount, out count);
        if (retval >= 0)
            asciiResults = Encoding.ASCII.GetString(results, 0, count);
        return retval;
    }
}
