/* Stand-in for the Win32 user32.dll window calls that bring a running copy's window forward (014
   ApplicationMain.SetFocusToApplicationAlreadyRunning, IO Monitor's second instance). Under Mono the window is the
   X11 window that FindWindow (iomonitor.c) found by its title; libX11 is loaded at run time. Without a window
   manager nothing is minimized, so IsIconic answers no, and each other call maps and raises the window (and
   SetForegroundWindow gives it the input focus). */
#include <dlfcn.h>
#include <stddef.h>

typedef unsigned long XID;

static int raise_window(XID window, int focus)
{
    void *x11 = dlopen("libX11.so.6", RTLD_LAZY), *display;
    void *(*open_display)(const char *);
    int (*close_display)(void *), (*map_raised)(void *, XID), (*set_focus)(void *, XID, int, unsigned long);
    if (!x11 || !window)
        return 0;
    open_display = (void *(*)(const char *))dlsym(x11, "XOpenDisplay");
    close_display = (int (*)(void *))dlsym(x11, "XCloseDisplay");
    map_raised = (int (*)(void *, XID))dlsym(x11, "XMapRaised");
    set_focus = (int (*)(void *, XID, int, unsigned long))dlsym(x11, "XSetInputFocus");
    display = open_display ? open_display(NULL) : NULL;
    if (!display)
        return 0;
    map_raised(display, window);
    if (focus)
        set_focus(display, window, 2 /* RevertToParent */, 0 /* CurrentTime */);
    close_display(display); /* sends the requests */
    return 1;
}

int IsIconic(int hwnd) { return 0; }
int ShowWindow(int hwnd, int nCmdShow) { return raise_window((unsigned)hwnd, 0); }
int OpenIcon(int hwnd) { return raise_window((unsigned)hwnd, 0); }
int BringWindowToTop(int hwnd) { return raise_window((unsigned)hwnd, 0); }
int SetForegroundWindow(int hwnd) { return raise_window((unsigned)hwnd, 1); }
