/* Stand-in for user32.dll FindWindow, which IO Monitor's second instance calls to find the first
   instance's main window by its title (IOMonitor.cs Main). Under Mono the windows are X11 windows:
   this walks the X server's window tree (libX11 is loaded at run time) and returns the id of the
   first window whose name is the title, or 0 when there is none. The class name is not looked at. */
#include <dlfcn.h>
#include <string.h>

typedef unsigned long XID;
typedef void *(*OpenDisplayFn)(const char *);
typedef int (*CloseDisplayFn)(void *);
typedef XID (*DefaultRootFn)(void *);
typedef int (*QueryTreeFn)(void *, XID, XID *, XID *, XID **, unsigned int *);
typedef int (*FetchNameFn)(void *, XID, char **);
typedef int (*FreeFn)(void *);

static QueryTreeFn query_tree;
static FetchNameFn fetch_name;
static FreeFn x_free;

static XID find(void *display, XID window, const char *title)
{
    char *name = NULL;
    XID root, parent, *children = NULL, found = 0;
    unsigned int count = 0, i;
    if (fetch_name(display, window, &name) && name) {
        if (strcmp(name, title) == 0)
            found = window;
        x_free(name);
    }
    if (!found && query_tree(display, window, &root, &parent, &children, &count)) {
        for (i = 0; i < count && !found; i++)
            found = find(display, children[i], title);
        if (children)
            x_free(children);
    }
    return found;
}

int FindWindow(const char *className, const char *windowName)
{
    void *x11 = dlopen("libX11.so.6", RTLD_LAZY), *display;
    OpenDisplayFn open_display;
    CloseDisplayFn close_display;
    DefaultRootFn default_root;
    XID found = 0;
    if (!x11 || !windowName)
        return 0;
    open_display = (OpenDisplayFn)dlsym(x11, "XOpenDisplay");
    close_display = (CloseDisplayFn)dlsym(x11, "XCloseDisplay");
    default_root = (DefaultRootFn)dlsym(x11, "XDefaultRootWindow");
    query_tree = (QueryTreeFn)dlsym(x11, "XQueryTree");
    fetch_name = (FetchNameFn)dlsym(x11, "XFetchName");
    x_free = (FreeFn)dlsym(x11, "XFree");
    display = open_display ? open_display(NULL) : NULL;
    if (display) {
        found = find(display, default_root(display), windowName);
        close_display(display);
    }
    return (int)found;
}

int FindWindowA(const char *className, const char *windowName)
{
    return FindWindow(className, windowName);
}
