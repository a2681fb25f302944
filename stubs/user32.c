/*
 * Stand-in for user32.dll on X11. Windows is the host that this machine lacks, so this library
 * does the work of the user32 calls that NativeMethods declares on the X server's top-level
 * windows (the root's children), with no window manager. A handle is an X window id; a child
 * window stands for its top-level ancestor. Built into libuser32.so, which Mono loads for
 * DllImport("user32.dll").
 */
#include <X11/Xlib.h>
#include <X11/Xatom.h>
#include <X11/Xutil.h>
#include <stdint.h>
#include <string.h>

typedef struct { int32_t left, top, right, bottom; } RECT;
typedef struct {
    uint32_t cbSize; RECT rcWindow; RECT rcClient; uint32_t dwStyle; uint32_t dwExStyle;
    uint32_t dwWindowStatus; uint32_t cxWindowBorders; uint32_t cyWindowBorders;
    uint16_t atomWindowType; uint16_t wCreatorVersion;
} WINDOWINFO;
typedef int (*WNDENUMPROC)(intptr_t hwnd, int lParam);

#define WS_THICKFRAME 0x00040000u
#define SW_SHOWMAXIMIZED 3
#define SW_MINIMIZE 6
#define SW_RESTORE 9
#define WM_CLOSE 16

static Display *dpy;
static int (*previousHandler)(Display *, XErrorEvent *);

static int IgnoreError(Display *d, XErrorEvent *e) { (void)d; (void)e; return 0; }

/* Opens the connection once and stops X errors (a window that has gone) from ending the host. */
static int Begin(void) {
    if (!dpy) dpy = XOpenDisplay(NULL);
    if (!dpy) return 0;
    previousHandler = XSetErrorHandler(IgnoreError);
    return 1;
}

static int End(int result) {
    XSync(dpy, False);
    XSetErrorHandler(previousHandler);
    return result;
}

static Atom A(const char *name) { return XInternAtom(dpy, name, False); }

/* The top-level ancestor of a window: the window whose parent is the root. */
static Window TopLevel(intptr_t hwnd) {
    Window w = (Window)hwnd, root, parent, *children;
    unsigned int n;
    while (XQueryTree(dpy, w, &root, &parent, &children, &n)) {
        if (children) XFree(children);
        if (parent == root || parent == 0) return w;
        w = parent;
    }
    return 0;
}

/* Reads up to count 32-bit items of a property; returns how many were read. */
static int ReadLongs(Window w, Atom property, Atom type, long *out, int count) {
    Atom actualType; int format; unsigned long items, after; unsigned char *data = NULL;
    int read = 0;
    if (XGetWindowProperty(dpy, w, property, 0, count, False, type, &actualType, &format,
                           &items, &after, &data) == Success && data) {
        if (format == 32 && actualType == type) {
            for (read = 0; read < (int)items && read < count; read++) out[read] = ((long *)data)[read];
        }
        XFree(data);
    }
    return read;
}

static int Iconic(Window w) {
    long state[2];
    return ReadLongs(w, A("WM_STATE"), A("WM_STATE"), state, 2) > 0 && state[0] == IconicState;
}

static void SetState(Window w, long state) {
    long data[2] = { state, None };
    XChangeProperty(dpy, w, A("WM_STATE"), A("WM_STATE"), 32, PropModeReplace, (unsigned char *)data, 2);
}

/* The outer rectangle, border included, of a window with these attributes. */
static void RectOf(const XWindowAttributes *a, RECT *r) {
    r->left = a->x; r->top = a->y;
    r->right = a->x + a->width + 2 * a->border_width; r->bottom = a->y + a->height + 2 * a->border_width;
}

static int Rect(Window w, RECT *r) {
    XWindowAttributes a;
    if (!w || !XGetWindowAttributes(dpy, w, &a)) return 0;
    RectOf(&a, r);
    return 1;
}

/* Places the window so that its outer rectangle, border included, is the one given. */
static void Place(Window w, int x, int y, int width, int height) {
    XWindowAttributes a;
    int border = XGetWindowAttributes(dpy, w, &a) ? 2 * a.border_width : 0;
    XMoveResizeWindow(dpy, w, x, y, width - border > 0 ? width - border : 1, height - border > 0 ? height - border : 1);
}

static int Visible(Window w) {
    XWindowAttributes a;
    return w && XGetWindowAttributes(dpy, w, &a) && (a.map_state != IsUnmapped || Iconic(w));
}

int EnumWindows(WNDENUMPROC proc, int lParam) {
    Window root, parent, *children = NULL;
    unsigned int n;
    if (!Begin()) return 0;
    XQueryTree(dpy, DefaultRootWindow(dpy), &root, &parent, &children, &n);
    End(1);
    /* The list comes bottom of the stack first: the top window is called back first. */
    for (int i = (int)n - 1; i >= 0; i--) {
        if (!proc((intptr_t)children[i], lParam)) break;
    }
    if (children) XFree(children);
    return 1;
}

int IsWindowVisible(intptr_t hwnd) {
    if (!Begin()) return 0;
    return End(Visible(TopLevel(hwnd)));
}

int IsIconic(intptr_t hwnd) {
    if (!Begin()) return 0;
    return End(Iconic(TopLevel(hwnd)));
}

/* False only when the window's WM_HINTS refuse input. */
int IsWindowEnabled(intptr_t hwnd) {
    int enabled = 1;
    if (!Begin()) return 0;
    XWMHints *hints = XGetWMHints(dpy, TopLevel(hwnd));
    if (hints) {
        if ((hints->flags & InputHint) && !hints->input) enabled = 0;
        XFree(hints);
    }
    return End(enabled);
}

/* The title from _NET_WM_NAME, else WM_NAME, as UTF-8; returns its length in bytes. */
int GetWindowText(intptr_t hwnd, char *text, int max) {
    Atom actualType; int format; unsigned long items, after; unsigned char *data = NULL;
    char *name = NULL;
    int length = 0;
    if (!Begin()) return 0;
    Window w = TopLevel(hwnd);
    if (XGetWindowProperty(dpy, w, A("_NET_WM_NAME"), 0, 4096, False, A("UTF8_STRING"), &actualType,
                           &format, &items, &after, &data) == Success && data && items > 0) {
        name = (char *)data;
    } else {
        if (data) XFree(data);
        data = NULL;
        XFetchName(dpy, w, &name);
    }
    if (name) {
        length = (int)strlen(name);
        if (max > 0) {
            if (length > max - 1) length = max - 1;
            memcpy(text, name, length);
            text[length] = 0;
        }
        XFree(name);
    }
    return End(length);
}

/* The process from _NET_WM_PID (0 when the window does not name it). */
uint32_t GetWindowThreadProcessId(intptr_t hwnd, uint32_t *processId) {
    long pid = 0;
    if (!Begin()) return 0;
    ReadLongs(TopLevel(hwnd), A("_NET_WM_PID"), XA_CARDINAL, &pid, 1);
    if (processId) *processId = (uint32_t)pid;
    return End((int)pid);
}

int GetWindowRect(intptr_t hwnd, RECT *rect) {
    if (!Begin()) return 0;
    return End(Rect(TopLevel(hwnd), rect));
}

int GetWindowInfo(intptr_t hwnd, WINDOWINFO *info) {
    if (!Begin()) return 0;
    Window w = TopLevel(hwnd);
    XWindowAttributes a;
    if (!w || !XGetWindowAttributes(dpy, w, &a)) return End(0);
    RectOf(&a, &info->rcWindow);
    info->rcClient = info->rcWindow;
    /* A popup (override-redirect, such as a tooltip or menu) has no sizing frame, and neither has
       a window whose fixed minimum size equals its maximum size. */
    info->dwStyle = a.override_redirect ? 0 : WS_THICKFRAME;
    XSizeHints hints; long supplied;
    if (XGetWMNormalHints(dpy, w, &hints, &supplied) && (hints.flags & PMinSize) && (hints.flags & PMaxSize)
        && hints.min_width == hints.max_width && hints.min_height == hints.max_height) {
        info->dwStyle = 0;
    }
    return End(1);
}

/* Moves and resizes the window; HWND_TOP (0) also raises it. */
int SetWindowPos(intptr_t hwnd, intptr_t after, int x, int y, int cx, int cy, uint32_t flags) {
    (void)flags;
    if (!Begin()) return 0;
    Window w = TopLevel(hwnd);
    Place(w, x, y, cx, cy);
    if (after == 0) XRaiseWindow(dpy, w);
    return End(w != 0);
}

int SetForegroundWindow(intptr_t hwnd) {
    XWindowAttributes a;
    if (!Begin()) return 0;
    Window w = TopLevel(hwnd);
    XRaiseWindow(dpy, w);
    if (XGetWindowAttributes(dpy, w, &a) && a.map_state == IsViewable) XSetInputFocus(dpy, w, RevertToParent, CurrentTime);
    return End(w != 0);
}

/* Minimise unmaps the window as iconic; maximise remembers the rectangle and fills the screen;
   restore maps it and gives the remembered rectangle back. Returns whether it was visible. */
int ShowWindow(intptr_t hwnd, int command) {
    RECT r;
    XWindowAttributes a;
    long saved[4];
    if (!Begin()) return 0;
    Window w = TopLevel(hwnd);
    int wasVisible = Visible(w);
    Atom restoreAtom = A("_USER32_RESTORE");
    int maximised = ReadLongs(w, restoreAtom, XA_CARDINAL, saved, 4) == 4;
    if (command == SW_MINIMIZE) {
        SetState(w, IconicState);
        XUnmapWindow(dpy, w);
    } else if (command == SW_SHOWMAXIMIZED && w && XGetWindowAttributes(dpy, w, &a)) {
        if (!maximised) {
            RectOf(&a, &r);
            long keep[4] = { r.left, r.top, r.right - r.left, r.bottom - r.top };
            XChangeProperty(dpy, w, restoreAtom, XA_CARDINAL, 32, PropModeReplace, (unsigned char *)keep, 4);
        }
        SetState(w, NormalState);
        Place(w, 0, 0, WidthOfScreen(a.screen), HeightOfScreen(a.screen));
        XMapRaised(dpy, w);
    } else if (command == SW_RESTORE) {
        SetState(w, NormalState);
        if (maximised) {
            Place(w, (int)saved[0], (int)saved[1], (int)saved[2], (int)saved[3]);
            XDeleteProperty(dpy, w, restoreAtom);
        }
        XMapWindow(dpy, w);
    }
    return End(wasVisible);
}

/* WM_CLOSE becomes WM_DELETE_WINDOW for a window that takes it. */
int PostMessage(intptr_t hwnd, uint32_t message, intptr_t wParam, intptr_t lParam) {
    (void)wParam; (void)lParam;
    Atom *protocols; int count, taken = 0;
    if (!Begin()) return 0;
    Window w = TopLevel(hwnd);
    Atom deleteAtom = A("WM_DELETE_WINDOW");
    if (message == WM_CLOSE && XGetWMProtocols(dpy, w, &protocols, &count)) {
        for (int i = 0; i < count; i++) if (protocols[i] == deleteAtom) taken = 1;
        XFree(protocols);
    }
    if (taken) {
        XEvent e;
        memset(&e, 0, sizeof e);
        e.xclient.type = ClientMessage;
        e.xclient.window = w;
        e.xclient.message_type = A("WM_PROTOCOLS");
        e.xclient.format = 32;
        e.xclient.data.l[0] = (long)deleteAtom;
        e.xclient.data.l[1] = CurrentTime;
        XSendEvent(dpy, w, False, NoEventMask, &e);
    }
    return End(taken);
}
