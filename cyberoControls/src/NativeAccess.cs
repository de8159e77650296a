using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace cybero.Controls
{
    /// <summary>
    /// Provides access to some Win32 functions to manage the caret. 
    /// </summary>
    /// <remarks>
    /// Originally I wanted to use the standard .NET methods to draw the caret.
    /// But it turned out that showing the normal (thin) caret works fine. But
    /// the block caret (thick caret) begins blinking every time a MessageBox
    /// pops up. Thus, I did more digging and ended up with this class.
    /// 
    /// Extracted from winuser.h:
    ///     WINUSERAPI BOOL WINAPI ShowCaret(_In_opt_ HWND hWnd);
    ///     WINUSERAPI BOOL WINAPI HideCaret(_In_opt_ HWND hWnd);
    ///     WINUSERAPI BOOL WINAPI CreateCaret(_In_ HWND hWnd, _In_opt_ HBITMAP hBitmap, _In_ int nWidth, _In_ int nHeight);
    ///     WINUSERAPI BOOL WINAPI DestroyCaret(VOID);
    ///     WINUSERAPI BOOL WINAPI GetCaretPos(_Out_ LPPOINT lpPoint);
    ///     WINUSERAPI BOOL WINAPI SetCaretPos(_In_ int X, _In_ int Y);
    /// 
    /// Extracted from wingdi.h:
    ///     WINGDIAPI BOOL WINAPI DeleteObject(_In_ HGDIOBJ ho);
    /// </remarks>
    internal static class NativeAccess
    {
        #region Public methods

        /// <summary>
        /// Makes the caret of the given window visible.
        /// </summary>
        /// <remarks>
        /// A link to Win32:
        ///     http://msdn.microsoft.com/en-us/library/windows/desktop/ms648026(v=vs.85).aspx
        /// </remarks>
        /// <param name="hWnd">
        /// A window handle of the caret's owner.
        /// </param>
        /// <returns>
        /// True if successful and false otherwise. Use GetLastError() to retrieve extended error information.
        /// </returns>
        [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Ansi, ExactSpelling = false)]
        internal static extern bool ShowCaret(IntPtr hWnd);

        /// <summary>
        /// Hides the caret of the given window.
        /// </summary>
        /// <remarks>
        /// A link to Win32:
        ///     http://msdn.microsoft.com/en-us/library/windows/desktop/ms648029(v=vs.85).aspx
        /// </remarks>
        /// <param name="hWnd">
        /// A window handle of the caret's owner.
        /// </param>
        /// <returns>
        /// True if successful and false otherwise. Use GetLastError() to retrieve extended error information.
        /// </returns>
        [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Ansi, ExactSpelling = false)]
        internal static extern bool HideCaret(IntPtr hWnd);

        /// <summary>
        /// Creates a new caret for the given window.
        /// </summary>
        /// <remarks>
        /// A link to Win32:
        ///     http://msdn.microsoft.com/en-us/library/windows/desktop/ms648025(v=vs.85).aspx
        /// </remarks>
        /// <param name="hWnd">
        /// A window handle of the caret's owner.
        /// </param>
        /// <param name="hBitmap">
        /// A bitmap handle of the caret.
        /// </param>
        /// <param name="nWidth">
        /// The width of the caret in logical units.
        /// </param>
        /// <param name="nHeight">
        /// The height of the caret in logical units.
        /// </param>
        /// <returns>
        /// True if successful and false otherwise. Use GetLastError() to retrieve extended error information.
        /// </returns>
        [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Ansi, ExactSpelling = false)]
        internal static extern bool CreateCaret(IntPtr hWnd, IntPtr hBitmap, Int32 nWidth, Int32 nHeight);

        /// <summary>
        /// Destroys the caret’s current shape, frees the caret from the window, and removes the caret from the screen.
        /// </summary>
        /// <remarks>
        /// A link to Win32:
        ///     http://msdn.microsoft.com/en-us/library/windows/desktop/ms648028(v=vs.85).aspx
        /// </remarks>
        /// <returns>
        /// True if successful and false otherwise. Use GetLastError() to retrieve extended error information.
        /// </returns>
        [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Ansi, ExactSpelling = false)]
        internal static extern Boolean DestroyCaret();

        /// <summary>
        /// Copies the caret’s position to the specified location .
        /// </summary>
        /// <remarks>
        /// A link to Win32:
        ///     http://msdn.microsoft.com/en-us/library/windows/desktop/ms648021(v=vs.85).aspx
        /// </remarks>
        /// <param name="position">
        /// The caret position, in client coordinates.
        /// </param>
        /// <returns>
        /// True if successful and false otherwise. Use GetLastError() to retrieve extended error information.
        /// </returns>
        [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Ansi, ExactSpelling = false)]
        internal static extern Boolean GetCaretPos(out Point position);

        /// <summary>
        /// Moves the caret to the specified coordinates.
        /// </summary>
        /// <remarks>
        /// A link to Win32:
        ///     http://msdn.microsoft.com/en-us/library/windows/desktop/ms648032(v=vs.85).aspx
        /// </remarks>
        /// <param name="x">
        /// The x-coordinate of the new caret position, in client coordinates.
        /// </param>
        /// <param name="y">
        /// The y-coordinate of the new caret position, in client coordinates.
        /// </param>
        /// <returns>
        /// True if successful and false otherwise. Use GetLastError() to retrieve extended error information.
        /// </returns>
        [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Ansi, ExactSpelling = false)]
        internal static extern Boolean SetCaretPos(Int32 x, Int32 y);

        /// <summary>
        /// Deletes a GDI object, releasing system resources associated with it, and destroys the object's handle.
        /// </summary>
        /// <remarks>
        /// A link to Win32:
        ///     http://msdn.microsoft.com/en-us/library/windows/hardware/dd183539(v=vs.85).aspx
        /// </remarks>
        /// <param name="hObject">
        /// A handle to a logical pen, brush, font, bitmap, region, or palette. 
        /// </param>
        /// <returns>
        /// True if successful and false otherwise. Use GetLastError() to retrieve extended error information.
        /// </returns>
        [DllImport("gdi32.dll", SetLastError = true, CharSet = CharSet.Ansi, ExactSpelling = false)]
        internal static extern Boolean DeleteObject(IntPtr hObject);

        #endregion
    }
}
