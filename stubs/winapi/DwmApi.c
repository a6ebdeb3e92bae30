/*
 * Stand-in for the Windows Desktop Window Manager's thumbnail calls (DwmApi.dll), built as
 * libDwmApi.so for Mono on X11. It plays a plain window manager: it checks that the windows
 * exist on the X display, keeps each thumbnail's properties and answers the source window's
 * size, but draws nothing.
 * Mono 6.8 passes over PreserveSig = false on a DllImport: it calls these with the managed
 * signatures of NativeMethods.cs as they stand, with no HRESULT and no out value appended. So
 * register returns the new handle itself, zero when a window does not exist, and the other
 * calls return nothing: an unknown handle leaves the size asked for as it was.
 */
#include <stdint.h>
#include <stdlib.h>
#include <X11/Xlib.h>

typedef struct { int32_t left, top, right, bottom; } RECT;
typedef struct { int32_t cx, cy; } SIZE;
typedef struct {
    uint32_t dwFlags;
    RECT rcDestination;
    RECT rcSource;
    uint8_t opacity;
    int32_t fVisible;
    int32_t fSourceClientAreaOnly;
} DWM_THUMBNAIL_PROPERTIES;

typedef struct thumbnail {
    intptr_t id;
    Window source;
    DWM_THUMBNAIL_PROPERTIES properties;
    struct thumbnail *next;
} thumbnail;

static Display *display;
static thumbnail *thumbnails;
static intptr_t last_id;
static int x_error;

static int record_error(Display *d, XErrorEvent *e)
{
    (void)d;
    x_error = e->error_code;
    return 0;
}

/* Asks the window's geometry, with X errors recorded instead of ending the process. */
static int window_size(Window window, SIZE *size)
{
    Window root;
    int x, y;
    unsigned int width, height, border, depth;
    if (!display && !(display = XOpenDisplay(NULL)))
        return 0;
    int (*previous)(Display *, XErrorEvent *) = XSetErrorHandler(record_error);
    x_error = 0;
    Status ok = window != 0 && XGetGeometry(display, window, &root, &x, &y, &width, &height, &border, &depth);
    XSync(display, False);
    XSetErrorHandler(previous);
    if (!ok || x_error)
        return 0;
    if (size) {
        size->cx = (int32_t)width;
        size->cy = (int32_t)height;
    }
    return 1;
}

static thumbnail *find(intptr_t id)
{
    thumbnail *t = thumbnails;
    while (t && t->id != id)
        t = t->next;
    return t;
}

intptr_t DwmRegisterThumbnail(intptr_t destination, intptr_t source)
{
    if (!window_size((Window)destination, NULL) || !window_size((Window)source, NULL))
        return 0;
    thumbnail *t = calloc(1, sizeof *t);
    if (!t)
        return 0;
    t->id = ++last_id;
    t->source = (Window)source;
    t->next = thumbnails;
    thumbnails = t;
    return t->id;
}

void DwmUpdateThumbnailProperties(intptr_t id, const DWM_THUMBNAIL_PROPERTIES *properties)
{
    thumbnail *t = find(id);
    if (t && properties)
        t->properties = *properties;
}

void DwmQueryThumbnailSourceSize(intptr_t id, SIZE *size)
{
    thumbnail *t = find(id);
    if (t && size)
        window_size(t->source, size);
}

void DwmUnregisterThumbnail(intptr_t id)
{
    thumbnail **link = &thumbnails;
    while (*link && (*link)->id != id)
        link = &(*link)->next;
    if (*link) {
        thumbnail *t = *link;
        *link = t->next;
        free(t);
    }
}
