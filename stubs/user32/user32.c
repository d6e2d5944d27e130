/* Stand-in for the Win32 user32.dll window calls on the main program's second-instance path
   (014 ApplicationMain.SetFocusToApplicationAlreadyRunning): the first instance's window can't be restored or
   raised from here, so each call gives the plain answer: not minimized, and done. */

int IsIconic(int hwnd) { return 0; }
int ShowWindow(int hwnd, int nCmdShow) { return 0; }
int OpenIcon(int hwnd) { return 1; }
int BringWindowToTop(int hwnd) { return 1; }
int SetForegroundWindow(int hwnd) { return 1; }
