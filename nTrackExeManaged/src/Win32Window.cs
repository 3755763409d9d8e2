/*
 * Exposes a native window handle to WinForms through IWin32Window, converting the pointer to an
 * IntPtr.
 */
using System;
using System.Windows.Forms;

internal unsafe class Win32Window : IWin32Window
{
    private HWND__ *hwnd;

    public unsafe Win32Window(HWND__ *_hwnd)
    {
        this.hwnd = _hwnd;
    }

    public virtual IntPtr Handle
    {
        get { return (IntPtr)(void*)this.hwnd; }
    }
};
