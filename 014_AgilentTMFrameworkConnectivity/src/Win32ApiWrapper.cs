/*
 * Declares user32 window functions and one C runtime floating-point call as static extern methods;
 * the application uses them to find windows by title and bring them forward. Window handles are
 * passed and returned as int, and CharSet.Auto picks the Unicode or ANSI entry point for the
 * string arguments.
 */
using System.Runtime.InteropServices;

namespace Agilent.TMFramework.Connectivity
{
    internal sealed class Win32ApiWrapper
    {
        /// <summary>
        /// The private constructor keeps the class from being instantiated, so its members are
        /// reached only statically.
        /// </summary>
        private Win32ApiWrapper()
        { }

        # region "API Wrappers"
        // In application
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        internal static extern int FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        internal static extern int GetLastActivePopup(int hwndOwnder);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        internal static extern int BringWindowToTop(int hwnd);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        internal static extern int OpenIcon(int hwnd);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        internal static extern int IsIconic(int hwnd);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        internal static extern int ShowWindow(int hwnd, int nCmdShow);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        internal static extern int CloseWindow(int hwnd);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        internal static extern int DestroyWindow(int hwnd);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        internal static extern int SetForegroundWindow(int hwnd);


        internal const uint _MCW_EM = 0x0008001F;
        internal const uint _EM_DISABLE_ALL = 0x0008001F; // disable all floating-point expections

        /// <summary>
        /// _control87 writes the bits of newValue selected by maskValue into the floating-point
        /// control word and returns the new word; if the DLL cannot be found, the first call throws
        /// DllNotFoundException.
        /// </summary>
        [DllImport("msvcr71.dll", CharSet = CharSet.Auto)]
        internal static extern uint _control87(uint newValue, uint maskValue);

        # endregion
    }
}
