/*
 * Keeps a pointer to a native empty-project prompt so OnClose can dispose that prompt's
 * modal-loop-killer handle.
 */
using System.Windows.Forms;
using nTrackDotNet;


class DelegateTarget
{
    unsafe EmptyProjectPromptImpl *parent;

    public unsafe DelegateTarget(EmptyProjectPromptImpl *parent)
    {
        this.parent = parent;
    }

    public unsafe void OnClose()
    {
        parent->controlModalLoopKillerHandle.Dispose();
    }
}
