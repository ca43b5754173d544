/* Stand-in for the Windows API calls that MODEMMN makes (winmm sndPlaySound, user32
 * SystemParametersInfo), which do not exist under Mono. MODEMMN.exe.config maps both DLLs here
 * with dllmap. sndPlaySound reports the file it was asked to play; SystemParametersInfo
 * (SPI_GETWORKAREA) gives the X display's size as the work area. */
#include <stdio.h>
#include <X11/Xlib.h>

#define SPI_GETWORKAREA 48

typedef struct { int left, top, right, bottom; } RECT;

int sndPlaySound(const char *name, int flags)
{
	fprintf(stderr, "sndPlaySound: %s\n", name);
	fflush(stderr);
	return 1;
}

int SystemParametersInfo(int action, int param, RECT *rc, int winini)
{
	Display *d;
	if (action != SPI_GETWORKAREA || (d = XOpenDisplay(NULL)) == NULL)
		return 0;
	rc->left = rc->top = 0;
	rc->right = DisplayWidth(d, DefaultScreen(d));
	rc->bottom = DisplayHeight(d, DefaultScreen(d));
	XCloseDisplay(d);
	return 1;
}
