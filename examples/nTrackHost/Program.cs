using System;
using System.Runtime.InteropServices;
using nTrackDotNet;
using nTrackExeManaged;

// Does the native program's part with the stand-in (a context and a song), starts the managed
// context, then acts as a script: loads a song, adds a wave file at an MBT position and pastes.
static unsafe class Program
{
    [DllImport("nTrackNative")] static extern nTrack.nTrackNativeContext* StandInCreateContext();
    [DllImport("nTrackNative")] static extern nTrack.InTrackSong* StandInCreateSong();
    [DllImport("nTrackNative")] static extern IntPtr StandInLastLoad(nTrack.nTrackNativeContext* context, out int flag, out int loads);
    [DllImport("nTrackNative")] static extern int StandInLastPaste(nTrack.nTrackNativeContext* context, TimeUnitSpan* span);
    [DllImport("nTrackNative")] static extern IntPtr StandInSongTrackFile(nTrack.InTrackSong* song, int track);
    [DllImport("nTrackNative")] static extern long StandInSongTrackPosition(nTrack.InTrackSong* song, int track);

    static void Main(string[] args)
    {
        // All three arguments are needed (song, wave file, position), so with fewer it prints the
        // usage and creates nothing.
        if (args.Length < 3)
        {
            Console.WriteLine("usage: nTrackHost <song> <wave file> <position as measure:beat:tick>");
            return;
        }
        nTrack.nTrackNativeContext* nativeContext = StandInCreateContext();
        nTrack.InTrackSong* nativeSong = StandInCreateSong();
        // The native context and song come first because the managed context and GCSong wrap them.
        // Init runs before the script reads ntrack.instance below.
        new nTrackManagedContext(nativeContext).Init();
        ISong song = new GCSong(nativeSong);

        ntrack script = ntrack.instance;
        script.loading.LoadSong(args[0]);
        var position = new TimePos();
        // The position borrows the time unit of a fresh factory TimeUnit, so the parsed value can
        // be read back as a GCTimeUnit.
        position.SetTimeUnit(((GCTimeUnit)script.factory.TimeUnit()).GetTimeUnit());
        position.timeMode = (ITimeMode)position.GetTimeModes()[1];
        position.SetFromString(args[2]);
        ITimeUnit at = new GCTimeUnit(position.GetTimeUnit());
        song.AddAudioTrack(script.factory.GetWaveFile(args[1]).FileName, at);
        // The pasted span runs from a fresh factory TimeUnit to the parsed position.
        script.editing.Paste(script.factory.TimeUnitSpan(script.factory.TimeUnit(), at));

        Console.WriteLine("time modes: " + string.Join(", ", position.GetTimeModes().ToArray()));
        Console.WriteLine(args[2] + " in " + position.timeMode.name + " is sample " + at);
        Console.WriteLine("song has " + song.GetChannels(MStripeID.StripeMode.kStripeModeAudio).Count + " audio track(s)");

        int flag, loads;
        TimeUnitSpan pasted;
        // The native strings are ANSI C strings and are read with PtrToStringAnsi; track 0 is
        // expected to be the one just added.
        Console.WriteLine("host loaded: " + Marshal.PtrToStringAnsi(StandInLastLoad(nativeContext, out flag, out loads)) + " (flag " + flag + ")");
        Console.WriteLine("host added: " + Marshal.PtrToStringAnsi(StandInSongTrackFile(nativeSong, 0)) + " at sample " + StandInSongTrackPosition(nativeSong, 0));
        StandInLastPaste(nativeContext, &pasted);
        Console.WriteLine("host pasted: samples " + pasted.start.inSample + " to " + pasted.end.inSample);
    }
}
