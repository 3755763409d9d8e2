using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

// Plays the plug-in host and the panner's native half: a host window, the stand-in effect with a
// 5.1 surround type, the wrapper built by Module1's start, and the editor opened inside the host
// window. With a number of seconds on the command line it uses the editor's two commands, as its
// buttons do, and closes by itself after that time.
static unsafe class Program
{
    [DllImport("nTrackNative")] static extern SurroundType* StandInCreateSurroundType(string name);
    [DllImport("nTrackNative")] static extern void StandInAddSpeaker(SurroundType* type, string name, int hasPosition);
    [DllImport("nTrackNative")] static extern SurroundPanner* StandInCreateEffect(SurroundType* type);
    [DllImport("nTrackNative")] static extern int StandInEffectCommands(SurroundPanner* effect, int[] commands, int max);

    [STAThread]
    static void Main(string[] args)
    {
        SurroundType* type = StandInCreateSurroundType("5.1");
        foreach (string speaker in new[] { "L", "R", "C", "LFE", "Ls", "Rs" })
            StandInAddSpeaker(type, speaker, speaker == "LFE" ? 0 : 1);
        SurroundPanner* effect = StandInCreateEffect(type);
        SurroundManagedWrapper* wrapper = (SurroundManagedWrapper*)Marshal.AllocHGlobal(sizeof(SurroundManagedWrapper));
        Module1.ConstructSurroundManagedWrapper(wrapper, effect);
        var editor = (ManagedSurroundEditor)GCHandle.FromIntPtr(new IntPtr(wrapper->itself)).Target;

        var host = new Form { Text = "Surround panner host", Width = 320, Height = 240 };
        host.Shown += delegate
        {
            editor.CreateEditor((HWND__*)host.Handle);
            editor.SetPosition(20, 20);
            editor.SetSize(260, 160);
            Console.WriteLine("editor opened at " + editor.GetRect() + " for " + editor.CurrentSurroundType);
            if (args.Length > 0)
            {
                editor.OpenProperties();
                editor.SurroundConfiguration();
                var timer = new Timer { Interval = 1000 * int.Parse(args[0]) };
                timer.Tick += delegate { host.Close(); };
                timer.Start();
            }
        };
        host.FormClosing += delegate { editor.Close(); };
        Application.Run(host);

        var commands = new int[64];
        int count = StandInEffectCommands(effect, commands, 64);
        Console.WriteLine("effect received " + count + " command(s):");
        for (int i = 0; i < count; i++)
            Console.WriteLine("  " + (ThumbnailEditor.ThumnailCallbackCode)commands[i]);
    }
}
