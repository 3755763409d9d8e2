/*
 * Surround panner editor that supplies the editor control and answers that control's
 * ISurroundParameters calls. The surround type is read from the effect once, at construction. The
 * two command methods turn the wrapper's itself field back into a GCHandle and send their command
 * for the effect of the editor that handle targets, which need not be this instance.
 */
using System;
using syleNexDotNet;

class ManagedSurroundEditor : ManagedEditor, syleNexDotNet.ISurroundParameters
{

    unsafe protected SurroundManagedWrapper *parent;

    /// <summary>
    /// The editor of the effect, built by the native half's wrapper; the current surround type is
    /// the effect's.
    /// </summary>
    unsafe public ManagedSurroundEditor(SurroundPanner* efx, SurroundManagedWrapper* parent) : base((AudioEffectX*)efx)
    {
        this.parent = parent;
        // CurrentSurroundType returns this object for the editor's lifetime; the effect is not
        // queried again.
        isurroundType = new GCSurroundType(Module1.SurroundPannerSurroundType(efx));
    }

    protected override void CreateGui()
    {
        gui = new SurroundEditorControl(this);
    }

    unsafe protected SurroundPanner* GetEfx()
    {
        return (SurroundPanner*)this.efx;
    }

    protected ISurroundType isurroundType;
    virtual public ISurroundType CurrentSurroundType { get { return isurroundType; } } 


    virtual public unsafe void OpenProperties(){

        IntPtr original = new IntPtr(parent->itself);

        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)original;
        // The cast throws if the handle's target is not a ManagedSurroundEditor.
        ManagedSurroundEditor managedSurroundEditor = (ManagedSurroundEditor)gcHandle.Target;



        Module1.HandleEditorCommand(managedSurroundEditor.GetEfx(), ThumbnailEditor.ThumnailCallbackCode.PROPERTIES);
    }

    virtual public unsafe void SurroundConfiguration()
    {
        IntPtr original = new IntPtr(parent->itself);

        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)original;
        ManagedSurroundEditor managedSurroundEditor = (ManagedSurroundEditor)gcHandle.Target;

        Module1.HandleEditorCommand(managedSurroundEditor.GetEfx(), ThumbnailEditor.ThumnailCallbackCode.SURROUND_CONFIGURATION);

    }



    virtual public void SetResponseSpeed(double v)
    {
        // this has to be remembered for the new object that will be created
        Module1.ResponseSpeed = v;
        // The cast applies to v only; that float is divided by ResponseSpeedDivisor, then
        // multiplied by 43.2.
        Module1.ResponseSpeedScaled = (float)v / Module1.ResponseSpeedDivisor * 43.2f;

    }

  
}
