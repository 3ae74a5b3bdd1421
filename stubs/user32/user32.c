/* Stand-in for Windows' User32.dll clipboard-viewer chain (SetClipboardViewer, ChangeClipboardChain), missing under Mono:
   built as libUser32.so beside Manga.exe, which Mono loads for [DllImport("User32.dll")].
   "user32.dll" (lower case, SendMessage) still goes to Mono's own libMonoSupportW.
   The viewer is told of every change of the X CLIPBOARD owner (XFixes) by WM_DRAWCLIPBOARD (0x308),
   posted to its window as Mono's WinForms takes a posted message: a ClientMessage "_SWF_PostMessageAtom". */
#include <X11/Xlib.h>
#include <X11/extensions/Xfixes.h>
#include <pthread.h>

static volatile Window viewer;

static void *Announce(void *arg)
{
    Display *display = XOpenDisplay(NULL);
    int event_base, error_base;
    XEvent event, message = { 0 };
    if (display == NULL || !XFixesQueryExtension(display, &event_base, &error_base))
        return NULL;
    XFixesSelectSelectionInput(display, DefaultRootWindow(display), XInternAtom(display, "CLIPBOARD", False),
                               XFixesSetSelectionOwnerNotifyMask);
    message.xclient.type = ClientMessage;
    message.xclient.message_type = XInternAtom(display, "_SWF_PostMessageAtom", False);
    message.xclient.format = 32;
    message.xclient.data.l[1] = 0x308;
    for (;;)
    {
        XNextEvent(display, &event);
        if (event.type != event_base + XFixesSelectionNotify || viewer == 0)
            continue;
        message.xclient.window = viewer;
        message.xclient.data.l[0] = viewer;
        XSendEvent(display, viewer, False, NoEventMask, &message);
        XFlush(display);
    }
    return NULL;
}

/* Keeps the viewer and starts announcing; there is no next viewer. */
int SetClipboardViewer(int hWndNewViewer)
{
    static pthread_t thread;
    static int started;
    if (!started)
        started = pthread_create(&thread, NULL, Announce, NULL) == 0;
    viewer = (Window)hWndNewViewer;
    return 0;
}

/* Leaving the chain stops the announcing for that window. */
int ChangeClipboardChain(void *hWndRemove, void *hWndNewNext)
{
    if (viewer == (Window)hWndRemove)
        viewer = 0;
    return 1;
}
