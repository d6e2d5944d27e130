using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

// Test helper: finds the top-level X windows of the test display by title and asks them to close
// (WM_DELETE_WINDOW), as a window manager's close button does, for programs the tests start.
internal static class X11Windows
{
    private const string Lib = "libX11.so.6";
    [DllImport(Lib)] private static extern IntPtr XOpenDisplay(IntPtr name);
    [DllImport(Lib)] private static extern int XCloseDisplay(IntPtr display);
    [DllImport(Lib)] private static extern IntPtr XDefaultRootWindow(IntPtr display);
    [DllImport(Lib)] private static extern int XQueryTree(IntPtr display, IntPtr window, out IntPtr root, out IntPtr parent, out IntPtr children, out uint count);
    [DllImport(Lib)] private static extern int XFetchName(IntPtr display, IntPtr window, out IntPtr name);
    [DllImport(Lib)] private static extern int XFree(IntPtr data);
    [DllImport(Lib)] private static extern IntPtr XInternAtom(IntPtr display, string name, bool onlyIfExists);
    [DllImport(Lib)] private static extern int XSendEvent(IntPtr display, IntPtr window, bool propagate, IntPtr mask, ref ClientMessage e);
    [DllImport(Lib)] private static extern int XFlush(IntPtr display);
    [DllImport(Lib)] private static extern int XLowerWindow(IntPtr display, IntPtr window);
    [DllImport(Lib)] private static extern IntPtr XCreateSimpleWindow(IntPtr display, IntPtr parent, int x, int y, uint width, uint height, uint border, UIntPtr borderColor, UIntPtr background);
    [DllImport(Lib)] private static extern int XStoreName(IntPtr display, IntPtr window, string name);

    [StructLayout(LayoutKind.Sequential, Size = 192)]
    private struct ClientMessage
    {
        public int type; public IntPtr serial; public int sendEvent; public IntPtr display; public IntPtr window;
        public IntPtr messageType; public int format; public IntPtr l0, l1, l2, l3, l4;
    }

    /// <summary>Makes a bare window with this title, as another program's; it lasts until the returned display is closed.</summary>
    internal static IntPtr Open(string title)
    {
        IntPtr d = XOpenDisplay(IntPtr.Zero);
        XStoreName(d, XCreateSimpleWindow(d, XDefaultRootWindow(d), 0, 0, 100, 100, 0, UIntPtr.Zero, UIntPtr.Zero), title);
        XFlush(d);
        return d;
    }

    internal static void CloseDisplay(IntPtr display)
    {
        XCloseDisplay(display);
    }

    internal static List<IntPtr> Find(string title)
    {
        List<IntPtr> found = new List<IntPtr>();
        Each(title, (d, w, t) => found.Add(w));
        return found;
    }

    /// <summary>The titles of the named top-level windows, from the bottom of the stack to its top.</summary>
    internal static List<string> Stack()
    {
        List<string> titles = new List<string>();
        Each(null, (d, w, t) => titles.Add(t));
        return titles;
    }

    /// <summary>Puts the windows with this title below all others.</summary>
    internal static void Lower(string title)
    {
        Each(title, (d, w, t) => XLowerWindow(d, w));
    }

    internal static void Close(string title)
    {
        Each(title, (d, w, t) => CloseWindow(d, w));
    }

    /// <summary>Closes only the uppermost window with this title (a dialog in front of its main window).</summary>
    internal static void CloseTopmost(string title)
    {
        IntPtr top = IntPtr.Zero;
        Each(title, (d, w, t) => top = w);
        Each(title, (d, w, t) => { if (w == top) CloseWindow(d, w); });
    }

    private static void CloseWindow(IntPtr d, IntPtr w)
    {
        ClientMessage e = new ClientMessage { type = 33, window = w, messageType = XInternAtom(d, "WM_PROTOCOLS", false),
            format = 32, l0 = XInternAtom(d, "WM_DELETE_WINDOW", false) };
        XSendEvent(d, w, false, IntPtr.Zero, ref e);
    }

    /// <summary>Each named top-level window with this title (any, when it is null), from the bottom of the stack.</summary>
    private static void Each(string title, Action<IntPtr, IntPtr, string> action)
    {
        IntPtr d = XOpenDisplay(IntPtr.Zero);
        if (d == IntPtr.Zero) return;
        try
        {
            IntPtr root, parent, children; uint count;
            XQueryTree(d, XDefaultRootWindow(d), out root, out parent, out children, out count);
            for (int i = 0; i < count; i++)
            {
                IntPtr w = Marshal.ReadIntPtr(children, i * IntPtr.Size), name;
                if (XFetchName(d, w, out name) == 0 || name == IntPtr.Zero) continue;
                string text = Marshal.PtrToStringAnsi(name);
                XFree(name);
                if (title == null || text == title) action(d, w, text);
            }
            if (children != IntPtr.Zero) XFree(children);
            XFlush(d);
        }
        finally
        {
            XCloseDisplay(d);
        }
    }
}
