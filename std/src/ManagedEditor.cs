/*
 * Base for editors that host a WinForms control inside a native parent window. CreateEditor gets
 * the control from the subclass's CreateGui, shows it and reparents its window under the given
 * handle; Close hides, unparents, destroys and disposes it. SetPosition and SetSize use the
 * control directly, so they need CreateEditor first.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

abstract class ManagedEditor
{
    unsafe public AudioEffectX* GetAudioEffectX() { return efx; }

    unsafe protected AudioEffectX *efx;

    unsafe protected HWND__* hwndParent;

    protected UserControl gui;

    unsafe public ManagedEditor(AudioEffectX *efx)
    {
        this.efx = efx;
        this.gui = null;

    }

    public Rectangle GetRect()
    {
        // With no control yet, or after Close, a fixed 100 by 100 rectangle is reported.
        if (null == gui)
            return new Rectangle(0, 0, 100, 100);

        return new Rectangle(gui.Left, gui.Top, gui.Width, gui.Height);

    }


    public unsafe void CreateEditor(HWND__ *hwndParent)
    {
        this.hwndParent = hwndParent;

        this.CreateGui();

        gui.Show();

        IntPtr handle = gui.Handle;

        Module1.SetParent((HWND__*)handle.ToPointer(), this.hwndParent);

    }


    public void SetPosition(int x, int y)
    {
        Point point = new Point(x, y);
        gui.Location = point;
    }

    public void SetSize(int xw, int yw)
    {
        Size size = new Size(xw, yw);
        gui.Size = size;
    }
    
    public delegate void VoidDelegate();

    public unsafe void Close()
    {
        if (gui != null)
        {
            if (gui.InvokeRequired)
            {
                // Invoke the delegate and return
                gui.BeginInvoke(new VoidDelegate(Close));
                return;
            }


            // The control is hidden and detached from the parent before its window is destroyed;
            // clearing gui afterwards makes a repeated Close do nothing.
            gui.Visible = false;

            IntPtr handle = gui.Handle;

            Module1.SetParent((HWND__ *) handle.ToPointer(), null);

            Module1.DestroyWindow((HWND__ *) handle.ToPointer());

            gui.Dispose();
            gui = null;
        }
    }

    abstract protected void CreateGui();

}
