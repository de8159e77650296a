/*
 * Stand-in for the Win32 caret API (user32.dll) and DeleteObject (gdi32.dll) under Mono,
 * which has neither on Linux. It keeps the caret's state as Win32 does for one thread:
 * owner window, bitmap, size, position and hide count. It draws nothing.
 * Mapped by cyberoControls.dll.config (Mono's dllmap); built by the library's project file.
 */

typedef struct { int x; int y; } POINT;

extern int GdipDisposeImage(void *image);
extern int GdipGetImageWidth(void *image, unsigned int *width);
extern int GdipGetImageHeight(void *image, unsigned int *height);

static struct
{
    int exists;
    void *owner;
    void *bitmap;
    int width;
    int height;
    POINT position;
    int hidden;
} caret;

int CreateCaret(void *hWnd, void *hBitmap, int nWidth, int nHeight)
{
    unsigned int width = (unsigned int)nWidth, height = (unsigned int)nHeight;

    /* A real bitmap (not 0 or the gray brush 1) gives the caret its own size. */
    if ((unsigned long)hBitmap > 1)
    {
        GdipGetImageWidth(hBitmap, &width);
        GdipGetImageHeight(hBitmap, &height);
    }

    caret.exists = 1;
    caret.owner = hWnd;
    caret.bitmap = hBitmap;
    caret.width = (int)width;
    caret.height = (int)height;
    caret.position.x = caret.position.y = 0;
    caret.hidden = 1;
    return 1;
}

int DestroyCaret(void)
{
    if (!caret.exists) { return 0; }
    caret.exists = 0;
    caret.owner = caret.bitmap = 0;
    return 1;
}

static int IsOwner(void *hWnd)
{
    return caret.exists && (hWnd == 0 || hWnd == caret.owner);
}

int ShowCaret(void *hWnd)
{
    if (!IsOwner(hWnd)) { return 0; }
    if (caret.hidden > 0) { caret.hidden--; }
    return 1;
}

int HideCaret(void *hWnd)
{
    if (!IsOwner(hWnd)) { return 0; }
    caret.hidden++;
    return 1;
}

int SetCaretPos(int x, int y)
{
    if (!caret.exists) { return 0; }
    caret.position.x = x;
    caret.position.y = y;
    return 1;
}

int GetCaretPos(POINT *point)
{
    if (point == 0) { return 0; }
    point->x = caret.exists ? caret.position.x : 0;
    point->y = caret.exists ? caret.position.y : 0;
    return caret.exists;
}

/* Under Mono, Bitmap.GetHbitmap() hands out a libgdiplus image, so that is what is freed. */
int DeleteObject(void *hObject)
{
    if (hObject == 0) { return 0; }
    return GdipDisposeImage(hObject) == 0;
}
