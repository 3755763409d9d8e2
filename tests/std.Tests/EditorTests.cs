/*
 * Exercises the managed surround editor that sits behind a native panner. `Editor` does what the
 * native half does: it constructs a `SurroundManagedWrapper` around a native effect and recovers
 * the editor from the GCHandle stored in the wrapper's `itself` field. The tests check opening in
 * a host window, closing from another thread, command routing through `itself`, the response-speed
 * globals, the current surround type, name-only surround equality, and `NativeBuffer` copying.
 * Native effects, speakers, window state and recorded commands all come from nTrackNative exports
 * declared here.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public unsafe class EditorTests
{
    [DllImport("nTrackNative")] static extern SurroundType* StandInCreateSurroundType(string name);
    [DllImport("nTrackNative")] static extern void StandInAddSpeaker(SurroundType* type, string name, int hasPosition);
    [DllImport("nTrackNative")] static extern SurroundPanner* StandInCreateEffect(SurroundType* type);
    [DllImport("nTrackNative")] static extern int StandInEffectCommands(SurroundPanner* effect, int[] commands, int max);
    [DllImport("nTrackNative")] static extern IntPtr StandInWindowParent(IntPtr window);
    [DllImport("nTrackNative")] static extern int StandInWindowDestroyed(IntPtr window);

    static SurroundType* Type(string name, params string[] speakers)
    {
        SurroundType* type = StandInCreateSurroundType(name);
        foreach (string speaker in speakers)
            StandInAddSpeaker(type, speaker, speaker == "LFE" ? 0 : 1);
        return type;
    }

    static SurroundPanner* Effect()
    {
        return StandInCreateEffect(Type("5.1", "L", "R", "C", "LFE", "Ls", "Rs"));
    }

    // What the native half does: builds the wrapper, then reaches the editor through itself.
    static ManagedSurroundEditor Editor(SurroundPanner* effect, SurroundManagedWrapper* wrapper)
    {
        Module1.ConstructSurroundManagedWrapper(wrapper, effect);
        // `itself` holds a GCHandle as a raw pointer; `FromIntPtr(...).Target` gives back the
        // managed editor it names.
        return (ManagedSurroundEditor)GCHandle.FromIntPtr(new IntPtr(wrapper->itself)).Target;
    }

    static UserControl Gui(ManagedEditor editor)
    {
        // Reads the private `gui` field, which holds the control while the editor is open and is
        // null after `Close`.
        return (UserControl)typeof(ManagedEditor).GetField("gui", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(editor);
    }

    static int[] Commands(SurroundPanner* effect)
    {
        var commands = new int[64];
        // The native call fills up to 64 slots and returns how many commands the effect received;
        // `Take` trims the array to that count.
        return commands.Take(StandInEffectCommands(effect, commands, 64)).ToArray();
    }

    [Fact]
    public void EditorOpensInsideTheHostWindowAndCloses()
    {
        using (var host = new Form())
        {
            host.Show();
            SurroundManagedWrapper wrapper;
            ManagedSurroundEditor editor = Editor(Effect(), &wrapper);
            // Before `CreateEditor`, the editor reports a 100 × 100 rectangle at the origin.
            Assert.Equal(new Rectangle(0, 0, 100, 100), editor.GetRect());

            editor.CreateEditor((HWND__*)host.Handle);
            UserControl gui = Gui(editor);
            IntPtr window = gui.Handle;
            Assert.IsType<syleNexDotNet.SurroundEditorControl>(gui);
            Assert.True(gui.Visible);
            // The editor's control must be parented to the host window, whose handle was passed as
            // an `HWND__*`.
            Assert.Equal(host.Handle, StandInWindowParent(window));

            editor.SetPosition(10, 20);
            editor.SetSize(150, 90);
            Assert.Equal(new Rectangle(10, 20, 150, 90), editor.GetRect());

            editor.Close();
            // `Close` unparents the window, destroys it once, disposes the control and clears
            // `gui`; a second `Close` must do nothing further.
            Assert.Equal(IntPtr.Zero, StandInWindowParent(window));
            Assert.Equal(1, StandInWindowDestroyed(window));
            Assert.True(gui.IsDisposed);
            Assert.Null(Gui(editor));
            editor.Close();
        }
    }

    [Fact]
    public void CloseFromAnotherThreadIsPostedToTheControl()
    {
        using (var host = new Form())
        {
            host.Show();
            SurroundManagedWrapper wrapper;
            ManagedSurroundEditor editor = Editor(Effect(), &wrapper);
            editor.CreateEditor((HWND__*)host.Handle);

            // A `Close` from a worker thread leaves the control in place. It goes away only when
            // `Application.DoEvents` pumps the UI thread's messages.
            Task.Run(() => editor.Close()).Wait();
            Assert.NotNull(Gui(editor));
            Application.DoEvents();
            Assert.Null(Gui(editor));
        }
    }

    [Fact]
    public void CommandsReachTheEffectOfTheEditorThatItselfNames()
    {
        SurroundPanner* first = Effect();
        SurroundPanner* second = Effect();
        SurroundManagedWrapper wrapper;
        var editor = new ManagedSurroundEditor(first, &wrapper);
        // Reconstructing the same wrapper for the second effect makes `itself` name a second
        // editor. Commands from the first editor are then expected to reach only the second
        // effect.
        Editor(second, &wrapper);

        editor.OpenProperties();
        editor.SurroundConfiguration();

        Assert.Empty(Commands(first));
        Assert.Equal(new[] { (int)ThumbnailEditor.ThumnailCallbackCode.PROPERTIES, (int)ThumbnailEditor.ThumnailCallbackCode.SURROUND_CONFIGURATION }, Commands(second));
    }

    [Fact]
    public void ResponseSpeedSetsBothGlobals()
    {
        SurroundManagedWrapper wrapper;
        // `SetResponseSpeed(100)` stores 100 and a scaled value of 43.2, which is compared to four
        // decimal places.
        Editor(Effect(), &wrapper).SetResponseSpeed(100);
        Assert.Equal(100, Module1.ResponseSpeed);
        Assert.Equal(43.2f, Module1.ResponseSpeedScaled, 4);
    }

    [Fact]
    public void CurrentSurroundTypeIsTheEffects()
    {
        SurroundManagedWrapper wrapper;
        // The current surround type has the effect's name and speakers in their original order.
        syleNexDotNet.ISurroundType type = Editor(Effect(), &wrapper).CurrentSurroundType;
        Assert.Equal("5.1", type.ToString());
        Assert.Equal(new[] { "L", "R", "C", "LFE", "Ls", "Rs" }, type.Speakers.Select(s => s.ToString()));
    }

    [Fact]
    public void SurroundTypesCompareByNameAndFindTheLfe()
    {
        var surround = new GCSurroundType(Type("5.1", "L", "R", "C", "LFE", "Ls", "Rs"));
        Assert.Equal(3, surround.LFESpeaker);
        Assert.True(surround.Speakers[3].IsLFE);
        Assert.False(surround.Speakers[0].IsLFE);
        Assert.Equal(-1, new GCSurroundType(Type("Stereo", "L", "R")).LFESpeaker);
        // Equality looks only at the name, so a speakerless "5.1" matches; "7.1", a string and
        // null do not.
        Assert.True(surround.Equals(new GCSurroundType(Type("5.1"))));
        Assert.False(surround.Equals(new GCSurroundType(Type("7.1"))));
        Assert.False(surround.Equals("5.1"));
        Assert.False(surround.Equals(null));
    }

    [Fact]
    public void NativeBufferCopiesAndReleasesText()
    {
        // `target` starts zeroed because `AssignFrom` writes into it; `source` is filled by
        // `SurroundTypeName`.
        std.NativeBuffer source, target = default(std.NativeBuffer);
        Module1.SurroundTypeName(Type("Quad"), &source);

        std.NativeBuffer.AssignFrom(&target, &source);
        // Destroying `source` must leave the copied "Quad" intact, and a destroyed buffer reads as
        // an empty string.
        std.NativeBuffer.Destroy(&source);
        Assert.Equal("Quad", new string(Module1.StringCStr(&target)));
        std.NativeBuffer.Destroy(&target);
        Assert.Equal("", new string(Module1.StringCStr(&target)));
    }
}
