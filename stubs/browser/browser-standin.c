/* Stand-in for a browser window and a browser's password dialog: X11 windows with the classes,
 * captions and children that BrowserWindowPoller and PasswordWindowPoller look for. */
/*
 * Usage: browser-standin page TITLE URL     an IE window showing URL in its address bar
 *        browser-standin firefox TITLE      a Firefox window
 *        browser-standin password SITE      IE's "Connect to SITE" password dialog
 *        browser-standin firefox-password   Firefox's "Authentication Required" dialog
 * Each window's text is its X name (WM_NAME / _NET_WM_NAME), which libuser32's WM_SETTEXT writes;
 * a ComboBoxEx32 passes its text to the Edit inside it. OK, clicked with the mouse or sent BM_CLICK
 * (an _SWF_PostMessageAtom client message), prints the user name and password and exits 0;
 * Cancel or closing the window exits 1.
 */
#include <X11/Xlib.h>
#include <X11/Xatom.h>
#include <X11/Xutil.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

#define BM_CLICK 0x00F5
#define MAX_WINDOWS 16

typedef struct { int parent; const char *className; const char *text; int x, y, width, height; } Spec;

static Display *dpy;
static Spec specs[MAX_WINDOWS];
static Window windows[MAX_WINDOWS];
static int count, usernameEdit = -1, passwordEdit = -1;

static int add(int parent, const char *className, const char *text, int x, int y, int width, int height)
{
	Spec spec = { parent, className, text, x, y, width, height };
	specs[count] = spec;
	return count++;
}

static char *nameOf(Window w)
{
	Atom type;
	int format;
	unsigned long length, after;
	unsigned char *data = NULL;
	XGetWindowProperty(dpy, w, XInternAtom(dpy, "_NET_WM_NAME", False), 0, 65536, False, AnyPropertyType, &type, &format, &length, &after, &data);
	if (type == None)
		XGetWindowProperty(dpy, w, XA_WM_NAME, 0, 65536, False, AnyPropertyType, &type, &format, &length, &after, &data);
	char *text = strndup(data ? (char *)data : "", length);
	if (data)
		XFree(data);
	return text;
}

static void setName(Window w, const char *text)
{
	XChangeProperty(dpy, w, XInternAtom(dpy, "_NET_WM_NAME", False), XInternAtom(dpy, "UTF8_STRING", False), 8, PropModeReplace, (const unsigned char *)text, (int)strlen(text));
	XChangeProperty(dpy, w, XA_WM_NAME, XA_STRING, 8, PropModeReplace, (const unsigned char *)text, (int)strlen(text));
}

static int indexOf(Window w)
{
	int i;
	for (i = 0; i < count && windows[i] != w; i++)
		;
	return (i < count) ? i : -1;
}

/* Statics, Edits and Buttons show their text, wrapped at spaces; a password Edit shows stars. */
static void draw(int i)
{
	const char *className = specs[i].className;
	if (strcmp(className, "Static") && strcmp(className, "Edit") && strcmp(className, "Button"))
		return;
	char *text = nameOf(windows[i]), *p, *out;
	GC gc = DefaultGC(dpy, DefaultScreen(dpy));
	int perLine = (specs[i].width - 8) / 6, y = 14, n;
	for (p = out = text; *p; p++)
		if ((i == passwordEdit) ? ((*p & 0xC0) != 0x80) : (*p != '&'))
			*out++ = (i == passwordEdit) ? '*' : *p;
	*out = 0;
	for (p = text; *p; y += 13)
	{
		n = (int)strlen(p);
		if (n > perLine)
			for (n = perLine; n > 0 && p[n] != ' '; n--)
				;
		n = n ? n : perLine;
		XDrawString(dpy, windows[i], gc, 4, y, p, n);
		for (p += n; *p == ' '; p++)
			;
	}
	free(text);
}

static void click(int i)
{
	char *text = nameOf(windows[i]);
	if (!strcmp(text, "OK") && usernameEdit >= 0)
	{
		char *username = nameOf(windows[usernameEdit]), *password = nameOf(windows[passwordEdit]);
		printf("user name: %s\npassword: %s\n", username, password);
		exit(0);
	}
	if (!strcmp(text, "Cancel"))
		exit(1);
	free(text);
}

int main(int argc, char **argv)
{
	char caption[1024], description[1024];
	const char *mode = (argc > 1) ? argv[1] : "";
	if (!strcmp(mode, "page") && argc == 4)
	{
		snprintf(caption, sizeof(caption), "%s - Windows Internet Explorer", argv[2]);
		add(-1, "IEFrame", caption, 60, 60, 640, 400);
		add(0, "ComboBoxEx32", "", 8, 8, 620, 24);
		add(1, "ComboBox", "", 0, 0, 620, 24);
		add(2, "Edit", argv[3], 1, 1, 616, 20);
	}
	else if (!strcmp(mode, "firefox") && argc == 3)
	{
		snprintf(caption, sizeof(caption), "%s - Mozilla Firefox", argv[2]);
		add(-1, "MozillaUIWindowClass", caption, 60, 60, 640, 400);
	}
	else if (!strcmp(mode, "password") && argc == 3)
	{
		snprintf(caption, sizeof(caption), "Connect to %s", argv[2]);
		snprintf(description, sizeof(description), "The server %s at %s requires a username and password. Warning: This server is requesting"
			" that your username and password be sent in an insecure manner (basic authentication without a secure connection).", argv[2], argv[2]);
		add(-1, "#32770", caption, 200, 150, 380, 330);
		add(0, "Edit", description, 10, 10, 360, 72);
		add(0, "SysCredential", "Identification", 10, 90, 360, 230);
		add(2, "Static", "Please type your user name and password.", 8, 6, 340, 20);
		add(2, "Static", "Site:", 8, 30, 80, 20);
		add(2, "Static", argv[2], 96, 30, 250, 20);
		add(2, "Static", "User Name", 8, 60, 80, 20);
		usernameEdit = add(add(add(2, "ComboBoxEx32", "", 96, 58, 250, 24), "ComboBox", "", 0, 0, 250, 24), "Edit", "", 1, 1, 246, 20);
		add(2, "Static", "Password", 8, 92, 80, 20);
		passwordEdit = add(2, "Edit", "", 96, 90, 250, 22);
		add(2, "Button", "&Remember my password", 96, 122, 250, 22);
		add(2, "Button", "OK", 176, 190, 80, 26);
		add(2, "Button", "Cancel", 266, 190, 80, 26);
	}
	else if (!strcmp(mode, "firefox-password") && argc == 2)
	{
		add(-1, "#32770", "Authentication Required", 200, 150, 380, 200);
		add(0, "MozillaWindowClass", "", 0, 0, 380, 200);
	}
	else
	{
		fprintf(stderr, "usage: %s page TITLE URL | firefox TITLE | password SITE | firefox-password\n", argv[0]);
		return 2;
	}
	if (!(dpy = XOpenDisplay(NULL)))
	{
		fprintf(stderr, "%s: cannot open display\n", argv[0]);
		return 2;
	}
	Atom postMessage = XInternAtom(dpy, "_SWF_PostMessageAtom", False), deleteWindow = XInternAtom(dpy, "WM_DELETE_WINDOW", False);
	long pid = getpid();
	int i;
	for (i = 0; i < count; i++)
	{
		Spec *s = &specs[i];
		XClassHint hint = { (char *)"browser-standin", (char *)s->className };
		windows[i] = XCreateSimpleWindow(dpy, (s->parent < 0) ? DefaultRootWindow(dpy) : windows[s->parent], s->x, s->y, s->width, s->height,
			(strcmp(s->className, "Edit") && strcmp(s->className, "Button")) ? 0 : 1, BlackPixel(dpy, 0), WhitePixel(dpy, 0));
		XSetClassHint(dpy, windows[i], &hint);
		setName(windows[i], s->text);
		XSelectInput(dpy, windows[i], ExposureMask | PropertyChangeMask | ButtonPressMask);
		if (s->parent < 0)
		{
			XChangeProperty(dpy, windows[i], XInternAtom(dpy, "_NET_WM_PID", False), XA_CARDINAL, 32, PropModeReplace, (unsigned char *)&pid, 1);
			XSetWMProtocols(dpy, windows[i], &deleteWindow, 1);
		}
		else
			XLowerWindow(dpy, windows[i]);	/* Win32 puts a new child below its siblings: the Z order is the creation order */
	}
	for (i = 0; i < count; i++)
		XMapSubwindows(dpy, windows[i]);
	XMapWindow(dpy, windows[0]);
	setvbuf(stdout, NULL, _IONBF, 0);
	for (;;)
	{
		XEvent event;
		XNextEvent(dpy, &event);
		if ((i = indexOf(event.xany.window)) < 0)
			continue;
		if (event.type == Expose && event.xexpose.count == 0)
			draw(i);
		else if (event.type == PropertyNotify && (event.xproperty.atom == XA_WM_NAME))
		{
			if (!strcmp(specs[i].className, "ComboBoxEx32"))
			{
				char *text = nameOf(windows[i]);
				setName(windows[i + 2], text);
				free(text);
			}
			XClearArea(dpy, windows[i], 0, 0, 0, 0, True);
		}
		else if (event.type == ButtonPress && !strcmp(specs[i].className, "Button"))
			click(i);
		else if (event.type == ClientMessage && event.xclient.message_type == postMessage && event.xclient.data.l[1] == BM_CLICK)
			click(i);
		else if (event.type == ClientMessage && (Atom)event.xclient.data.l[0] == deleteWindow)
			return 1;
	}
}
