/*
 * Stand-in for Windows' user32.dll on X11, built as libuser32.so.
 * It holds only the three functions that ldCommon declares, working on X windows:
 * a window handle is an X window id.
 */
#include <string.h>
#include <X11/Xlib.h>
#include <X11/Xutil.h>

typedef struct { int left; int top; int right; int bottom; } RECT;

static Display *gdisplay = NULL;

/* A window closed meanwhile gives BadWindow, which must not end the program as Xlib's default does. */
static int IgnoreError( Display *dpy, XErrorEvent *err )
{
	return 0;
}

static Display *OpenDisplay( void )
{
	if( gdisplay == NULL )
	{
		gdisplay = XOpenDisplay( NULL );
	}

	return gdisplay;
}

/* Depth-first walk below parent for the first window whose WM_NAME equals title. */
static Window FindByName( Display *dpy, Window parent, const char *title )
{
	Window root, up, *children = NULL, found = 0;
	unsigned int count = 0, i;
	char *name = NULL;

	if( XFetchName( dpy, parent, &name ) && name != NULL )
	{
		if( strcmp( name, title ) == 0 )
		{
			found = parent;
		}

		XFree( name );
	}

	if( found == 0 && XQueryTree( dpy, parent, &root, &up, &children, &count ) )
	{
		for( i = 0; i < count && found == 0; i++ )
		{
			found = FindByName( dpy, children[i], title );
		}

		if( children != NULL )
		{
			XFree( children );
		}
	}

	return found;
}

/* Returns the id of the first window titled strWindowName, 0 when none; the class is not used. */
int FindWindow( const char *strClassName, const char *strWindowName )
{
	Display *dpy = OpenDisplay();
	XErrorHandler old;
	Window found;

	if( dpy == NULL || strWindowName == NULL )
	{
		return 0;
	}

	old = XSetErrorHandler( IgnoreError );
	found = FindByName( dpy, DefaultRootWindow( dpy ), strWindowName );
	XSync( dpy, False );
	XSetErrorHandler( old );

	return (int) found;
}

/* Fills rc with the window's edges in root coordinates; returns 0 when it can't be read. */
int GetWindowRect( int hwnd, RECT *rc )
{
	Display *dpy = OpenDisplay();
	XWindowAttributes attr;
	XErrorHandler old;
	Window child;
	int x = 0, y = 0, ok;

	if( dpy == NULL )
	{
		return 0;
	}

	old = XSetErrorHandler( IgnoreError );
	ok = XGetWindowAttributes( dpy, (Window) hwnd, &attr ) &&
		XTranslateCoordinates( dpy, (Window) hwnd, DefaultRootWindow( dpy ), 0, 0, &x, &y, &child );
	XSetErrorHandler( old );

	if( !ok )
	{
		return 0;
	}

	rc->left = x;
	rc->top = y;
	rc->right = x + attr.width;
	rc->bottom = y + attr.height;

	return 1;
}

/* Sets the window's urgency hint when state is non-zero and clears it when zero. */
int FlashWindow( void *hwnd, int state )
{
	Display *dpy = OpenDisplay();
	XWMHints *hints;
	XWMHints none;
	XErrorHandler old;

	if( dpy == NULL )
	{
		return 0;
	}

	old = XSetErrorHandler( IgnoreError );
	hints = XGetWMHints( dpy, (Window) hwnd );

	if( hints == NULL )
	{
		memset( &none, 0, sizeof( none ) );
		hints = &none;
	}

	if( state )
	{
		hints->flags |= XUrgencyHint;
	}
	else
	{
		hints->flags &= ~XUrgencyHint;
	}

	XSetWMHints( dpy, (Window) hwnd, hints );
	XSync( dpy, False );
	XSetErrorHandler( old );

	if( hints != &none )
	{
		XFree( hints );
	}

	return 1;
}
