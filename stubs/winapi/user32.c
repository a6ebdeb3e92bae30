/*
 * Stand-in for user32.dll's FindWindow, built as libuser32.so for Mono on X11: it walks the
 * X window tree and returns the first window whose WM_NAME is windowName and whose WM_CLASS
 * class is className, a null argument matching any; zero when none is found.
 */
#include <stdint.h>
#include <string.h>
#include <X11/Xlib.h>
#include <X11/Xutil.h>

/* A window may go away while the tree is walked: its errors are passed over. */
static int ignore_error(Display *display, XErrorEvent *error)
{
    (void)display;
    (void)error;
    return 0;
}

static int matches(Display *display, Window window, const char *class_name, const char *window_name)
{
    int found = 1;
    if (window_name) {
        char *name = NULL;
        found = XFetchName(display, window, &name) && name && strcmp(name, window_name) == 0;
        if (name)
            XFree(name);
    }
    if (found && class_name) {
        XClassHint hint = {NULL, NULL};
        found = XGetClassHint(display, window, &hint) && hint.res_class && strcmp(hint.res_class, class_name) == 0;
        if (hint.res_name)
            XFree(hint.res_name);
        if (hint.res_class)
            XFree(hint.res_class);
    }
    return found;
}

static Window search(Display *display, Window parent, const char *class_name, const char *window_name)
{
    Window root, grandparent, *children = NULL, found = 0;
    unsigned int count = 0;
    if (!XQueryTree(display, parent, &root, &grandparent, &children, &count))
        return 0;
    for (unsigned int i = 0; i < count && !found; i++)
        if (matches(display, children[i], class_name, window_name))
            found = children[i];
    for (unsigned int i = 0; i < count && !found; i++)
        found = search(display, children[i], class_name, window_name);
    if (children)
        XFree(children);
    return found;
}

intptr_t FindWindow(const char *class_name, const char *window_name)
{
    static Display *display;
    if (!display && !(display = XOpenDisplay(NULL)))
        return 0;
    int (*previous)(Display *, XErrorEvent *) = XSetErrorHandler(ignore_error);
    Window found = search(display, DefaultRootWindow(display), class_name, window_name);
    XSync(display, False);
    XSetErrorHandler(previous);
    return (intptr_t)found;
}
