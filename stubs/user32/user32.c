/* Stand-in for the Windows user32 functions this program calls, done over Xlib on X11 windows. */
/*
 * Built as libuser32.so beside the exe; src/App.config maps user32.dll to it on non-Windows.
 * HWND is an X window id. Under Mono a control is a named "whole" window whose only child, which
 * carries no name, is the control's Handle: that child is the HWND, and its text, class and
 * rectangle come from the named window around it (outerOf). Class = WM_CLASS res_class.
 * Text is UTF-8 (Mono marshals strings as UTF-8): lengths are counted in bytes, which Win32
 * allows (the length may exceed the characters). One display connection, used under one lock;
 * callbacks run outside it. X errors on this connection are ignored, so a window that vanishes
 * makes the call fail instead of ending the process.
 */
#include <X11/Xlib.h>
#include <X11/Xatom.h>
#include <pthread.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/time.h>
#include <unistd.h>

#define WM_SETTEXT 0x000C
#define WM_GETTEXT 0x000D
#define WM_GETTEXTLENGTH 0x000E
#define WM_NCLBUTTONDOWN 0x00A1
#define HTCAPTION 2
#define IDANI_CAPTION 3
#define EVENT_OBJECT_LOCATIONCHANGE 0x800B
#define MAX_HOOKS 16
#define MAX_WATCHED 64

typedef struct { int left, top, right, bottom; } RECT;
typedef int (*WNDENUMPROC)(Window hwnd, intptr_t lParam);
typedef void (*WINEVENTPROC)(intptr_t hook, unsigned event, Window hwnd, long idObject, long idChild,
	unsigned thread, unsigned time);

typedef struct { Window hwnd; RECT rect; } Watched;
typedef struct
{
	WINEVENTPROC proc;
	unsigned pid;
	pthread_t thread;
	long lastCheck;
	int count;
	Watched windows[MAX_WATCHED];
} Hook;

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static Display *dpy;
static Window root;
static XErrorHandler otherHandler;
static Window lockedWindow;
static Hook hooks[MAX_HOOKS];
static __thread int inPump;

static int onError(Display *d, XErrorEvent *e)
{
	return (d == dpy) ? 0 : (otherHandler ? otherHandler(d, e) : 0);
}

/* Takes the lock and opens the display once; 0 (lock released) when there is no display. */
static int enter(void)
{
	pthread_mutex_lock(&lock);
	if (!dpy && (dpy = XOpenDisplay(NULL)))
		root = DefaultRootWindow(dpy);
	/* The handler is process-wide: keep ours in place (Mono sets its own) and pass on the rest. */
	XErrorHandler previous = XSetErrorHandler(onError);
	if (previous != onError)
		otherHandler = previous;
	if (!dpy)
		pthread_mutex_unlock(&lock);
	return dpy != NULL;
}

static void leave(void)
{
	XFlush(dpy);
	pthread_mutex_unlock(&lock);
}

static Atom atom(const char *name)
{
	return XInternAtom(dpy, name, False);
}

/* The property's items (XFree them) or NULL; *type is None when the window has no such property. */
static unsigned char *property(Window w, Atom name, Atom *type, unsigned long *count)
{
	int format;
	unsigned long after;
	unsigned char *data = NULL;
	*type = None;
	*count = 0;
	if (XGetWindowProperty(dpy, w, name, 0, 65536, False, AnyPropertyType, type, &format, count, &after, &data) != Success)
		*type = None;
	if (*type == None && data)
	{
		XFree(data);
		data = NULL;
	}
	return data;
}

static int has(Window w, Atom name)
{
	Atom type;
	unsigned long count;
	unsigned char *data = property(w, name, &type, &count);
	if (data)
		XFree(data);
	return type != None;
}

static long cardinal(Window w, const char *name, int index)
{
	Atom type;
	unsigned long count;
	long *data = (long *)property(w, atom(name), &type, &count), value = 0;
	if (data && (unsigned long)index < count)
		value = data[index];
	if (data)
		XFree(data);
	return value;
}

/* The window's name in UTF-8 (free it), NULL when it has none. */
static char *nameOf(Window w)
{
	Atom type;
	unsigned long count, i;
	unsigned char *data = property(w, atom("_NET_WM_NAME"), &type, &count);
	if (type == None)
		data = property(w, XA_WM_NAME, &type, &count);
	if (type == None)
		return NULL;
	int isLatin1 = (type == XA_STRING);
	char *text = malloc(2 * count + 1), *out = text;
	for (i = 0; i < count; i++)
	{
		if (isLatin1 && data[i] >= 0x80)
		{
			*out++ = (char)(0xC0 | (data[i] >> 6));
			*out++ = (char)(0x80 | (data[i] & 0x3F));
		}
		else
			*out++ = (char)data[i];
	}
	*out = 0;
	if (data)
		XFree(data);
	return text;
}

static int isNamed(Window w)
{
	return has(w, atom("_NET_WM_NAME")) || has(w, XA_WM_NAME);
}

/* Children bottom to top (XFree them). */
static Window *childrenOf(Window w, unsigned *count, Window *parent)
{
	Window rootReturn, parentReturn = 0, *children = NULL;
	*count = 0;
	if (!XQueryTree(dpy, w, &rootReturn, &parentReturn, &children, count))
		*count = 0;
	if (parent)
		*parent = parentReturn;
	return children;
}

static Window parentOf(Window w)
{
	unsigned count;
	Window parent, *children = childrenOf(w, &count, &parent);
	if (children)
		XFree(children);
	return parent;
}

/* A named window whose only child is unnamed (Mono's whole window) is represented by that child. */
static Window handleOf(Window w)
{
	unsigned count;
	Window *children = childrenOf(w, &count, NULL), handle = w;
	if (count == 1 && !isNamed(children[0]) && isNamed(w))
		handle = children[0];
	if (children)
		XFree(children);
	return handle;
}

/* The window that carries the HWND's name, class and frame: the HWND or Mono's whole window. */
static Window outerOf(Window hwnd)
{
	if (isNamed(hwnd))
		return hwnd;
	Window parent = parentOf(hwnd);
	return (parent && parent != root && handleOf(parent) == hwnd) ? parent : hwnd;
}

static char *textOf(Window hwnd)
{
	char *text = nameOf(outerOf(hwnd));
	return text ? text : strdup("");
}

/* WM_CLASS res_class (free it), "" when there is none. */
static char *classOf(Window hwnd)
{
	Atom type;
	unsigned long count;
	char *data = (char *)property(outerOf(hwnd), XA_WM_CLASS, &type, &count), *name;
	size_t first = data ? strnlen(data, count) : 0;
	name = strdup((data && first + 1 < count) ? data + first + 1 : "");
	if (data)
		XFree(data);
	return name;
}

/* Copies at most max - 1 bytes without splitting a UTF-8 character; the count copied. */
static int copyOut(char *buffer, long max, const char *text)
{
	long length = (long)strlen(text);
	if (!buffer || max <= 0)
		return 0;
	if (length > max - 1)
		for (length = max - 1; length > 0 && (text[length] & 0xC0) == 0x80; length--)
			;
	memcpy(buffer, text, length);
	buffer[length] = 0;
	return (int)length;
}

static int isAlive(Window w)
{
	XWindowAttributes attributes;
	return w && XGetWindowAttributes(dpy, w, &attributes);
}

/* Screen rectangle of the HWND; a managed top-level includes the window manager's frame. */
static int rectOf(Window hwnd, RECT *rect)
{
	Window w = outerOf(hwnd), child;
	XWindowAttributes attributes;
	int x, y;
	if (!XGetWindowAttributes(dpy, w, &attributes) || !XTranslateCoordinates(dpy, w, root, 0, 0, &x, &y, &child))
		return 0;
	rect->left = x - (int)cardinal(w, "_NET_FRAME_EXTENTS", 0);
	rect->right = x + attributes.width + (int)cardinal(w, "_NET_FRAME_EXTENTS", 1);
	rect->top = y - (int)cardinal(w, "_NET_FRAME_EXTENTS", 2);
	rect->bottom = y + attributes.height + (int)cardinal(w, "_NET_FRAME_EXTENTS", 3);
	return 1;
}

/* An EWMH window manager runs: its check window names itself (a stale root property does not). */
static int hasWindowManager(void)
{
	Window check = (Window)cardinal(root, "_NET_SUPPORTING_WM_CHECK", 0);
	return check && (Window)cardinal(check, "_NET_SUPPORTING_WM_CHECK", 0) == check;
}

/* Top-level HWNDs: _NET_CLIENT_LIST (EWMH) in mapping order, else root's children top first. */
static Window *topLevels(unsigned *count)
{
	Atom type;
	unsigned long clients = 0, i;
	long *list = hasWindowManager() ? (long *)property(root, atom("_NET_CLIENT_LIST"), &type, &clients) : NULL;
	Window *handles;
	if (list)
	{
		handles = malloc((clients + 1) * sizeof(Window));
		for (i = 0; i < clients; i++)
			handles[i] = handleOf((Window)list[i]);
		*count = (unsigned)clients;
		XFree(list);
		return handles;
	}
	Window *children = childrenOf(root, count, NULL);
	handles = malloc((*count + 1) * sizeof(Window));
	for (i = 0; i < *count; i++)
		handles[i] = handleOf(children[*count - 1 - i]);
	if (children)
		XFree(children);
	return handles;
}

/* Child HWNDs in Z order, top first, as Win32 lists them; parent 0: the top-level windows. */
static Window *childHandles(Window parent, unsigned *count)
{
	if (!parent)
		return topLevels(count);
	Window *children = childrenOf(parent, count, NULL), *handles = malloc((*count + 1) * sizeof(Window));
	unsigned i;
	for (i = 0; i < *count; i++)
		handles[i] = handleOf(children[*count - 1 - i]);
	if (children)
		XFree(children);
	return handles;
}

typedef struct { Window *items; unsigned count, capacity; } List;

static void addDescendants(List *list, Window parent)
{
	unsigned count, i;
	Window *children = childHandles(parent, &count);
	for (i = 0; i < count; i++)
	{
		if (list->count == list->capacity)
			list->items = realloc(list->items, (list->capacity = 2 * list->capacity + 16) * sizeof(Window));
		list->items[list->count++] = children[i];
		addDescendants(list, children[i]);
	}
	free(children);
}

/* The top-level window the WM manages (it has WM_STATE), else the ancestor that is root's child. */
static Window topOf(Window w)
{
	Window parent;
	while (!has(w, atom("WM_STATE")) && (parent = parentOf(w)) && parent != root)
		w = parent;
	return w;
}

static void sendClientMessage(Window to, long mask, Window w, const char *type, long a, long b, long c, long d, long e)
{
	XEvent event;
	memset(&event, 0, sizeof(event));
	event.xclient.type = ClientMessage;
	event.xclient.window = w;
	event.xclient.message_type = atom(type);
	event.xclient.format = 32;
	event.xclient.data.l[0] = a;
	event.xclient.data.l[1] = b;
	event.xclient.data.l[2] = c;
	event.xclient.data.l[3] = d;
	event.xclient.data.l[4] = e;
	XSendEvent(dpy, to, False, mask, &event);
}

/* What Mono does with a posted message: _SWF_PostMessageAtom to the HWND; each value goes as 32 bits. */
static void postMessage(Window hwnd, unsigned msg, intptr_t wParam, intptr_t lParam)
{
	sendClientMessage(hwnd, 0, hwnd, "_SWF_PostMessageAtom", (long)hwnd, (long)msg, (long)wParam, (long)lParam, 0);
}

static int activate(Window hwnd)
{
	XWindowAttributes attributes;
	Window top = topOf(hwnd);
	if (!XGetWindowAttributes(dpy, top, &attributes))
		return 0;
	/* Source 2 (pager): a request the user made, which the window manager does not refuse. */
	sendClientMessage(root, SubstructureRedirectMask | SubstructureNotifyMask, top, "_NET_ACTIVE_WINDOW", 2, CurrentTime, 0, 0, 0);
	XRaiseWindow(dpy, top);
	if (attributes.map_state == IsViewable)
		XSetInputFocus(dpy, top, RevertToParent, CurrentTime);
	return 1;
}

static unsigned pidOf(Window w)
{
	unsigned pid = 0;
	for (; w && w != root && !(pid = (unsigned)cardinal(w, "_NET_WM_PID", 0)); w = parentOf(w))
		;
	return pid;
}

static long nowMillis(void)
{
	struct timeval now;
	gettimeofday(&now, NULL);
	return now.tv_sec * 1000L + now.tv_usec / 1000;
}

/*
 * Delivers EVENT_OBJECT_LOCATIONCHANGE to the hooks set by the calling thread. Windows delivers an
 * out-of-context event on the hooking thread when it next takes messages; here the hooking thread
 * gets it when it next calls into this library, checking at most every 50 ms. The callback moves a
 * form, which Mono's Windows Forms expects on the form's own thread, so no other thread calls it.
 */
static void pump(void)
{
	struct { WINEVENTPROC proc; intptr_t id; Window hwnd; } due[MAX_WATCHED];
	int dueCount = 0, h, i, j;
	long now = nowMillis();
	if (inPump || !enter())
		return;
	for (h = 0; h < MAX_HOOKS; h++)
	{
		Hook *hook = &hooks[h];
		if (!hook->proc || !pthread_equal(hook->thread, pthread_self()) || now - hook->lastCheck < 50)
			continue;
		hook->lastCheck = now;
		unsigned count;
		Window *windows = topLevels(&count);
		Watched seen[MAX_WATCHED];
		int seenCount = 0;
		for (i = 0; i < (int)count && seenCount < MAX_WATCHED; i++)
		{
			if ((hook->pid && pidOf(windows[i]) != hook->pid) || !rectOf(windows[i], &seen[seenCount].rect))
				continue;
			seen[seenCount].hwnd = windows[i];
			for (j = 0; j < hook->count; j++)
				if (hook->windows[j].hwnd == windows[i] && memcmp(&hook->windows[j].rect, &seen[seenCount].rect, sizeof(RECT))
					&& dueCount < MAX_WATCHED)
				{
					due[dueCount].proc = hook->proc;
					due[dueCount].id = h + 1;
					due[dueCount++].hwnd = windows[i];
				}
			seenCount++;
		}
		free(windows);
		memcpy(hook->windows, seen, seenCount * sizeof(Watched));
		hook->count = seenCount;
	}
	leave();
	inPump = 1;
	for (i = 0; i < dueCount; i++)
		if (hooks[due[i].id - 1].proc == due[i].proc)	/* not unhooked by an earlier callback */
			due[i].proc(due[i].id, EVENT_OBJECT_LOCATIONCHANGE, due[i].hwnd, 0, 0, 0, (unsigned)now);
	inPump = 0;
}

/* The caption drag: follows the pointer while button 1 is down, as Windows' move loop does. */
static void *moveLoop(void *argument)
{
	Window hwnd = (Window)(uintptr_t)argument, top, rootReturn, childReturn;
	int startX, startY, x, y, winX, winY;
	unsigned mask = Button1Mask;
	RECT start;
	if (!enter())
		return NULL;
	top = topOf(hwnd);
	int ok = rectOf(top, &start) && XQueryPointer(dpy, root, &rootReturn, &childReturn, &startX, &startY, &winX, &winY, &mask);
	leave();
	while (ok && (mask & Button1Mask))
	{
		usleep(15000);
		if (!enter())
			return NULL;
		ok = XQueryPointer(dpy, root, &rootReturn, &childReturn, &x, &y, &winX, &winY, &mask);
		/* A managed window's requested position is its frame's corner (north-west gravity). */
		if (ok)
			XMoveWindow(dpy, top, start.left + x - startX, start.top + y - startY);
		leave();
	}
	return NULL;
}

int GetWindowRect(Window hwnd, RECT *rect)
{
	int ok;
	pump();
	if (!rect || !enter())
		return 0;
	ok = rectOf(hwnd, rect);
	leave();
	return ok;
}

/* Returns the thread id as the process id (a Linux process's main thread has the process's id):
 * X records no thread. The process id is _NET_WM_PID of the window or an ancestor, else 0
 * (Mono 6.8 sets no _NET_WM_PID on its windows). */
unsigned GetWindowThreadProcessId(Window hwnd, unsigned *processId)
{
	unsigned pid = 0;
	pump();
	if (hwnd && enter())
	{
		pid = pidOf(hwnd);
		leave();
	}
	if (processId)
		*processId = pid;
	return pid;
}

int SetForegroundWindow(Window hwnd)
{
	int ok;
	pump();
	if (!hwnd || !enter())
		return 0;
	ok = activate(hwnd);
	leave();
	return ok;
}

/* Returns the window that was active before (_NET_ACTIVE_WINDOW), or 0. */
Window SetActiveWindow(Window hwnd)
{
	Window previous;
	pump();
	if (!hwnd || !enter())
		return 0;
	previous = (Window)cardinal(root, "_NET_ACTIVE_WINDOW", 0);
	previous = previous ? handleOf(previous) : 0;
	if (!activate(hwnd))
		previous = 0;
	leave();
	return previous;
}

int IsWindow(Window hwnd)
{
	int ok;
	pump();
	if (!hwnd || !enter())
		return 0;
	ok = isAlive(hwnd);
	leave();
	return ok;
}

/*
 * Text messages read and write the window's name. WM_NCLBUTTONDOWN with HTCAPTION starts the
 * caption drag. Any other message is posted as Mono posts it; no reply can come back over X,
 * so 0 is returned.
 */
intptr_t SendMessage(Window hwnd, unsigned msg, intptr_t wParam, intptr_t lParam)
{
	intptr_t result = 0;
	char *text;
	pthread_t thread;
	pump();
	if (!hwnd || !enter())
		return 0;
	switch (msg)
	{
	case WM_GETTEXTLENGTH:
		text = textOf(hwnd);
		result = (intptr_t)strlen(text);
		free(text);
		break;
	case WM_GETTEXT:
		text = textOf(hwnd);
		result = copyOut((char *)lParam, (long)wParam, text);
		free(text);
		break;
	case WM_SETTEXT:
		if ((result = isAlive(hwnd)))
		{
			Window w = outerOf(hwnd);
			const char *value = lParam ? (const char *)lParam : "";
			int length = (int)strlen(value), i, isAscii = 1;
			for (i = 0; i < length; i++)
				isAscii &= !(value[i] & 0x80);
			XChangeProperty(dpy, w, atom("_NET_WM_NAME"), atom("UTF8_STRING"), 8, PropModeReplace, (const unsigned char *)value, length);
			XChangeProperty(dpy, w, XA_WM_NAME, isAscii ? XA_STRING : atom("UTF8_STRING"), 8, PropModeReplace, (const unsigned char *)value, length);
		}
		break;
	case WM_NCLBUTTONDOWN:
		/* The loop runs on its own thread, so Mono keeps painting while the window moves; Mono
		 * itself sends the form WM_ENTERSIZEMOVE and WM_EXITSIZEMOVE around such a move. */
		if (wParam == HTCAPTION && pthread_create(&thread, NULL, moveLoop, (void *)(uintptr_t)hwnd) == 0)
			pthread_detach(thread);
		break;
	default:
		postMessage(hwnd, msg, wParam, lParam);
	}
	leave();
	return result;
}

/* X has no painting lock: this keeps Win32's rule of one locked window (per process here) and
 * checks the window exists; Mono keeps painting it. */
int LockWindowUpdate(Window hwnd)
{
	int ok = 1;
	pump();
	if (!enter())
		return 0;
	if (!hwnd)
		lockedWindow = 0;
	else if (lockedWindow || !(ok = isAlive(hwnd)))
		ok = 0;
	else
		lockedWindow = hwnd;
	leave();
	return ok;
}

/* Class and caption compare without regard to ASCII case, as in Win32; NULL matches any. */
Window FindWindowEx(Window parent, Window childAfter, const char *className, const char *caption)
{
	unsigned count, i;
	Window *children, found = 0;
	int started = !childAfter;
	pump();
	if (!enter())
		return 0;
	children = childHandles(parent, &count);
	for (i = 0; i < count && !found; i++)
	{
		if (!started)
		{
			started = (children[i] == childAfter);
			continue;
		}
		char *name = className ? classOf(children[i]) : NULL, *text = caption ? textOf(children[i]) : NULL;
		if ((!className || !strcasecmp(name, className)) && (!caption || !strcasecmp(text, caption)))
			found = children[i];
		free(name);
		free(text);
	}
	free(children);
	leave();
	return found;
}

/* Every descendant, depth first, each before its own children. */
int EnumChildWindows(Window parent, WNDENUMPROC callback, intptr_t lParam)
{
	List list = { NULL, 0, 0 };
	unsigned i;
	pump();
	if (!parent || !callback || !enter())
		return 0;
	addDescendants(&list, parent);
	leave();
	for (i = 0; i < list.count && callback(list.items[i], lParam); i++)
		;
	free(list.items);
	return 1;
}

int GetWindowTextLength(Window hwnd)
{
	return (int)SendMessage(hwnd, WM_GETTEXTLENGTH, 0, 0);
}

int GetWindowText(Window hwnd, char *buffer, int max)
{
	return (int)SendMessage(hwnd, WM_GETTEXT, max, (intptr_t)buffer);
}

int GetClassName(Window hwnd, char *buffer, int max)
{
	int count;
	char *name;
	pump();
	if (!hwnd || !enter())
		return 0;
	name = classOf(hwnd);
	count = copyOut(buffer, max, name);
	free(name);
	leave();
	return count;
}

/* Inverted frames on the root window step from one rectangle to the other. */
int DrawAnimatedRects(Window hwnd, int animation, const RECT *from, const RECT *to)
{
	const int steps = 12;
	XGCValues values;
	int i, pass;
	pump();
	if (animation != IDANI_CAPTION || !from || !to || !enter())
		return 0;
	values.function = GXinvert;
	values.subwindow_mode = IncludeInferiors;
	values.line_width = 2;
	GC gc = XCreateGC(dpy, root, GCFunction | GCSubwindowMode | GCLineWidth, &values);
	for (i = 0; i <= steps; i++)
	{
		int left = from->left + (to->left - from->left) * i / steps, top = from->top + (to->top - from->top) * i / steps;
		int right = from->right + (to->right - from->right) * i / steps, bottom = from->bottom + (to->bottom - from->bottom) * i / steps;
		for (pass = 0; pass < 2; pass++)
		{
			XDrawRectangle(dpy, root, gc, left, top, (unsigned)(right - left), (unsigned)(bottom - top));
			XSync(dpy, False);
			if (!pass)
				usleep(15000);
		}
	}
	XFreeGC(dpy, gc);
	leave();
	return 1;
}

/* Ungrabs the pointer grabbed through this connection. Mono's own capture lives on Mono's
 * connection, which Mono releases when the button goes up; the caption drag does not need it. */
int ReleaseCapture(void)
{
	pump();
	if (!enter())
		return 0;
	XUngrabPointer(dpy, CurrentTime);
	leave();
	return 1;
}

/* EVENT_OBJECT_LOCATIONCHANGE for the top-level windows of a process (0: all); the thread id is
 * not used, X records none. Returns 0 for other events. */
intptr_t SetWinEventHook(unsigned eventMin, unsigned eventMax, void *module, WINEVENTPROC proc, unsigned pid,
	unsigned thread, unsigned flags)
{
	int h;
	if (!proc || eventMin > EVENT_OBJECT_LOCATIONCHANGE || eventMax < EVENT_OBJECT_LOCATIONCHANGE || !enter())
		return 0;
	for (h = 0; h < MAX_HOOKS && hooks[h].proc; h++)
		;
	if (h < MAX_HOOKS)
	{
		memset(&hooks[h], 0, sizeof(Hook));
		hooks[h].proc = proc;
		hooks[h].pid = pid;
		hooks[h].thread = pthread_self();
	}
	leave();
	pump();	/* notes where the windows are now */
	return (h < MAX_HOOKS) ? h + 1 : 0;
}

int UnhookWinEvent(intptr_t hook)
{
	int ok;
	if (!enter())
		return 0;
	ok = hook >= 1 && hook <= MAX_HOOKS && hooks[hook - 1].proc;
	if (ok)
		hooks[hook - 1].proc = NULL;
	leave();
	return ok;
}
