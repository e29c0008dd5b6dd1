/*
 * Stand-in for the parts of user32.dll and gdi32.dll that CaptureUtility calls, for Mono on X11.
 * It is not Windows: GetDC(0) hands out a connection to the X display named by DISPLAY, BitBlt
 * copies a rectangle of that display's root window (what lies outside the screen comes out
 * black) into the destination HDC, which under Mono is the GDI+ graphics of a bitmap, whatever
 * the raster operation, and ReleaseDC closes the connection. The drawing itself is handed on to
 * libgdiplus.
 * DesktopRuler.exe.config maps user32.dll and gdi32.dll here on every system but Windows.
 */
#include <dlfcn.h>
#include <stdint.h>
#include <stdlib.h>
#include <X11/Xlib.h>
#include <X11/Xutil.h>

#define SRCCOPY 0x00CC0020
#define PixelFormat32bppARGB 0x0026200A

extern int GdipCreateBitmapFromScan0(int width, int height, int stride, int format, void *scan0, void **bitmap);
extern int GdipGetImageGraphicsContext(void *image, void **graphics);
extern int GdipDeleteGraphics(void *graphics);
extern int GdipDisposeImage(void *image);

typedef int (*BitBltFunc)(void *, int, int, int, int, void *, int, int, int);

void *GetDC(void *hwnd)
{
	return hwnd ? NULL : XOpenDisplay(NULL);
}

intptr_t ReleaseDC(void *hwnd, void *hdc)
{
	if (!hdc) {
		return 0;
	}
	XCloseDisplay((Display *)hdc);
	return 1;
}

/* The 8-bit value of one channel of an X pixel. */
static uint32_t Channel(unsigned long pixel, unsigned long mask)
{
	int shift = 0;
	if (!mask) {
		return 0;
	}
	while (!(mask & 1)) {
		mask >>= 1;
		shift++;
	}
	return (uint32_t)(((pixel >> shift) & mask) * 255 / mask);
}

int BitBlt(void *hdcDest, int nXDest, int nYDest, int nWidth, int nHeight, void *hdcSrc, int nXSrc, int nYSrc, int dwRop)
{
	static BitBltFunc gdiplusBitBlt = NULL;
	Display *display = (Display *)hdcSrc;
	int screenWidth, screenHeight, left, top, right, bottom, x, y, result = 0;
	uint32_t *pixels;
	void *bitmap = NULL, *graphics = NULL;

	if (!gdiplusBitBlt) {
		gdiplusBitBlt = (BitBltFunc)dlsym(dlopen("libgdiplus.so.0", RTLD_LAZY), "BitBlt");
	}
	if (!display || !hdcDest || !gdiplusBitBlt || nWidth <= 0 || nHeight <= 0) {
		return 0;
	}
	pixels = malloc((size_t)nWidth * nHeight * sizeof(uint32_t));
	if (!pixels) {
		return 0;
	}
	for (x = 0; x < nWidth * nHeight; x++) {
		pixels[x] = 0xFF000000;
	}

	/* The part of the asked rectangle that lies on the screen. */
	screenWidth = DisplayWidth(display, DefaultScreen(display));
	screenHeight = DisplayHeight(display, DefaultScreen(display));
	left = nXSrc < 0 ? 0 : nXSrc;
	top = nYSrc < 0 ? 0 : nYSrc;
	right = nXSrc + nWidth < screenWidth ? nXSrc + nWidth : screenWidth;
	bottom = nYSrc + nHeight < screenHeight ? nYSrc + nHeight : screenHeight;
	if (left < right && top < bottom) {
		XImage *image = XGetImage(display, DefaultRootWindow(display), left, top, right - left, bottom - top, AllPlanes, ZPixmap);
		if (image) {
			for (y = top; y < bottom; y++) {
				for (x = left; x < right; x++) {
					unsigned long pixel = XGetPixel(image, x - left, y - top);
					pixels[(y - nYSrc) * nWidth + (x - nXSrc)] = 0xFF000000
						| Channel(pixel, image->red_mask) << 16
						| Channel(pixel, image->green_mask) << 8
						| Channel(pixel, image->blue_mask);
				}
			}
			XDestroyImage(image);
		}
	}

	if (GdipCreateBitmapFromScan0(nWidth, nHeight, nWidth * 4, PixelFormat32bppARGB, pixels, &bitmap) == 0
		&& GdipGetImageGraphicsContext(bitmap, &graphics) == 0) {
		result = gdiplusBitBlt(hdcDest, nXDest, nYDest, nWidth, nHeight, graphics, 0, 0, SRCCOPY);
	}
	if (graphics) {
		GdipDeleteGraphics(graphics);
	}
	if (bitmap) {
		GdipDisposeImage(bitmap);
	}
	free(pixels);
	return result;
}
