/*
 * Exercises the managed wrapper around a native host context. Each test builds an
 * `nTrackManagedContext` on a native context from the nTrackNative library, drives the wrapper's
 * factory, loading, editing, song, time-mode, measure-status, surround, lock and track-item calls,
 * and then reads the native side back through `StandIn`. `Start` is the shared entry point: it
 * wraps the context and runs `Init` before any other call. Raw pointers and pointer casts are used
 * throughout, so the class is `unsafe`.
 */
using System;
using System.Linq;
using nTrackDotNet;
using nTrackExeManaged;
using Xunit;

public unsafe class ApiTests
{
    /// <summary>
    /// xUnit makes a fresh class instance for every test, so each test gets its own native context.
    /// `StandIn.LastLoad` and `StandIn.LastPaste` are later read back from this same pointer.
    /// </summary>
    nTrack.nTrackNativeContext* nativeContext = StandIn.CreateContext();

    nTrackManagedContext Start()
    {
        var context = new nTrackManagedContext(nativeContext);
        // Every context-based test goes through here, so `Init` has run before anything is
        // checked. `ContextStartsAndIsTheInstance` then expects `Instance()` and `ntrack.instance`
        // to return this very object.
        context.Init();
        return context;
    }

    [Fact]
    public void ContextStartsAndIsTheInstance()
    {
        nTrackManagedContext context = Start();

        Assert.Same(context, nTrackManagedContext.Instance());
        Assert.Same(context, ntrack.instance);
        Assert.NotNull(context.loading);
        Assert.NotNull(context.editing);
        Assert.NotNull(context.Environment);
        // The order matters: `Parse` below picks modes by index, with 0 for Samples, 1 for MBT and
        // 2 for Frames.
        Assert.Equal(new[] { "Samples", "MBT", "Frames" }, new TimePos().GetTimeModes().Cast<ITimeMode>().Select(m => m.name));
    }

    [Fact]
    public void FactoryMakesWaveFilesTimeUnitsAndCopies()
    {
        InTrackFactory factory = Start().factory;
        Assert.Equal("take.wav", factory.GetWaveFile("take.wav").FileName);

        ITimeUnit time = factory.TimeUnit();
        Assert.Equal(0, time.Time);
        time.Time = 44100;
        // The copy is built from the native time unit of `time`. The original is then set to 5,
        // and the asserts expect the copy to stay at 44100.
        var copy = new GCTimeUnit(((GCTimeUnit)time).GetTimeUnit());
        time.Time = 5;

        Assert.Equal(44100, copy.Time);
        Assert.Equal("44100", copy.ToString());
        // `Equals` matches on the Time value, so a new unit at 5 is equal. It is false for a unit
        // at 44100 and for the string "5".
        Assert.True(time.Equals(new GCTimeUnit { Time = 5 }));
        Assert.False(time.Equals(copy));
        Assert.False(time.Equals("5"));
    }

    [Fact]
    public void SpansAreEmptyOnlyWithoutLength()
    {
        InTrackFactory factory = Start().factory;
        var a = new GCTimeUnit { Time = 100 };
        var b = new GCTimeUnit { Time = 300 };

        // A span's length is end minus start: 300 − 100 = 200, and the reversed span gives −200.
        // The default span and a span from `a` to `a` (length 0) both count as empty.
        var span = (GCTimeUnitSpan)factory.TimeUnitSpan(a, b);
        Assert.True(factory.TimeUnitSpan().IsEmpty());
        Assert.True(factory.TimeUnitSpan(a, a).IsEmpty());
        Assert.False(span.IsEmpty());
        Assert.Equal(200, span.GetTimeUnitSpan()->length.inSample);
        Assert.Equal(-200, ((GCTimeUnitSpan)factory.TimeUnitSpan(b, a)).GetTimeUnitSpan()->length.inSample);
    }

    [Fact]
    public void LoadSongAndPasteReachTheHost()
    {
        nTrackManagedContext context = Start();
        int flag;
        context.loading.LoadSong("first.song");
        // `LoadSong` without its second argument reaches the host with flag 0; passing true gives
        // flag 1.
        Assert.Equal("first.song", StandIn.LastLoad(nativeContext, out flag));
        Assert.Equal(0, flag);
        context.loading.LoadSong("second.song", true);
        Assert.Equal("second.song", StandIn.LastLoad(nativeContext, out flag));
        Assert.Equal(1, flag);

        TimeUnitSpan pasted;
        context.editing.Paste();
        // `LastPaste` returns how many pastes have reached the host and copies the last span. The
        // parameterless `Paste` sends a span whose end is 0.
        Assert.Equal(1, StandIn.LastPaste(nativeContext, &pasted));
        Assert.Equal(0, pasted.end.inSample);
        context.editing.Paste(context.factory.TimeUnitSpan(new GCTimeUnit { Time = 10 }, new GCTimeUnit { Time = 25 }));
        Assert.Equal(2, StandIn.LastPaste(nativeContext, &pasted));
        // A span from 10 to 25 reaches the host with start 10, end 25 and length 25 − 10 = 15.
        Assert.Equal(new long[] { 10, 25, 15 }, new[] { pasted.start.inSample, pasted.end.inSample, pasted.length.inSample });
    }

    [Fact]
    public void SongAddsAndListsAudioTracks()
    {
        // The song is built natively and wrapped directly, without going through the context.
        nTrack.InTrackSong* nativeSong = StandIn.CreateSong();
        ISong song = new GCSong(nativeSong);

        song.AddAudioTrack("a.wav");
        song.AddAudioTrack("b.wav", new GCTimeUnit { Time = 88200 });

        Assert.Equal("b.wav", StandIn.TrackFile(nativeSong, 1));
        // The track added without a position starts at sample 0; the second starts at the 88200 it
        // was given.
        Assert.Equal(new long[] { 0, 88200 }, new[] { StandIn.TrackPosition(nativeSong, 0), StandIn.TrackPosition(nativeSong, 1) });
        Assert.Equal(2, song.GetChannels(MStripeID.StripeMode.kStripeModeAudio).Count);
        var channel = Assert.IsType<GCChannel>(song.GetTrack(1));
        // `Dispose` nulls the private `channelID` pointer, which the reflection check reads back.
        // A second `Dispose` must not throw.
        channel.Dispose();
        var id = typeof(GCChannel).GetField("channelID", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        Assert.True(System.Reflection.Pointer.Unbox(id.GetValue(channel)) == null);
        channel.Dispose();
        // Only tracks 0 and 1 exist, so index 2 is out of range. Adding a track the song already
        // holds throws `InvalidOperationException`.
        Assert.Throws<ArgumentOutOfRangeException>(() => song.GetTrack(2));
        Assert.Throws<InvalidOperationException>(() => song.AddChannel(song.GetTrack(0)));
    }

    /// <summary>
    /// Sets a position to `before` samples, picks a time mode by its index in `GetModes`, parses
    /// `text` in that mode and returns the result in samples. `before` is what comes back when
    /// parsing leaves the position unchanged.
    /// </summary>
    static long Parse(int mode, string text, long before = 0)
    {
        var pos = new TimePos();
        pos.SetTimeUnit(new GCTimeUnit { Time = before }.GetTimeUnit());
        pos.timeMode = (ITimeMode)TimeMode.GetModes()[mode];
        pos.SetFromString(text);
        return Module1.TimeUnitSamples(pos.GetTimeUnit());
    }

    [Fact]
    public void TimeModesParseTextInTheirUnits()
    {
        Start();
        var frames = (ITimeMode)TimeMode.GetModes()[2];
        Assert.Equal("Frames", frames.text);
        // Setting a custom frame rate changes the mode's label to "25 Fps". The frame parse below
        // then gives 50 frames → 88200 samples, which is 1764 samples per frame.
        frames.customFps = 25;

        Assert.Equal("25 Fps", frames.text);
        Assert.Equal(44100, Parse(0, "44100"));
        // MBT text is accepted with colons or with a dot and comma as separators; both spellings
        // give 201206 samples.
        Assert.Equal(201206, Parse(1, "3:2:120"));
        Assert.Equal(201206, Parse(1, "3.2,120"));
        Assert.Equal(88200, Parse(2, "50"));
    }

    [Fact]
    public void MbtTextWithoutThreePartsLeavesThePosition()
    {
        Start();
        // Two-part MBT text yields null and `Parse` returns the earlier 777. An empty middle part
        // throws `FormatException` instead.
        Assert.True(Module1.MBTFromString("3:2") == null);
        Assert.Equal(777, Parse(1, "3:2", 777));
        Assert.Throws<FormatException>(() => Parse(1, "3::120"));
    }

    /// <summary>
    /// Allocates a 32-byte block through `Module1.@new` and treats it as ints. Slot 0 holds the
    /// tempo change of the given kind (tempo 100, signature 3/8), and slots 2–4 start at 4/4 and
    /// 120. The global ticks-per-quarter is set only for the update call, and the result is read as
    /// a double starting at int slot 6.
    /// </summary>
    static double MeasureStatus(int kind, int ticksPerQuarter, out int* status)
    {
        status = (int*)Module1.@new(32);
        status[0] = StandIn.AddTempoChange(kind, 100, 3, 8);
        status[2] = 4; status[3] = 4; status[4] = 120;
        // The global is saved and written back after the update, so later tests see their original
        // value.
        int saved = *Module1.global_Ticks_per_quarter;
        *Module1.global_Ticks_per_quarter = ticksPerQuarter;
        Module1.aggiorna_measure_status((_measure_status*)status);
        *Module1.global_Ticks_per_quarter = saved;
        return *(double*)(status + 6);
    }

    [Fact]
    public void MeasureStatusTakesTheChangeOfItsKind()
    {
        int* status;
        // Kind 0 takes the tempo: slot 4 becomes 100 and slot 1 becomes 960, giving 60000 / (100 ×
        // 960 × 0.001) = 625. Kind 1 takes only the 3/8 signature and keeps tempo 120. Kind 7 with
        // 0 ticks sets slot 1 to 1, giving 60000 / (120 × 1 × 0.001) = 500.
        Assert.Equal(60000.0 / (100 * 960 * 0.001), MeasureStatus(0, 960, out status));
        Assert.Equal(new[] { 960, 4, 4, 100 }, new[] { status[1], status[2], status[3], status[4] });

        MeasureStatus(1, 960, out status);
        Assert.Equal(new[] { 3, 8, 120 }, new[] { status[2], status[3], status[4] });

        Assert.Equal(60000.0 / (120 * 1 * 0.001), MeasureStatus(7, 0, out status));
        Assert.Equal(new[] { 1, 4, 4, 120 }, new[] { status[1], status[2], status[3], status[4] });
    }

    /// <summary>
    /// Builds a native surround type; the "LFE" speaker is added with `hasPosition` 0 and every
    /// other speaker with 1.
    /// </summary>
    static GCSurroundType SurroundType(string name, params string[] speakers)
    {
        SurroundType* type = StandIn.CreateSurroundType(name);
        foreach (string speaker in speakers)
            StandIn.AddSpeaker(type, speaker, speaker == "LFE" ? 0 : 1);
        return new GCSurroundType(type);
    }

    [Fact]
    public void SurroundTypesNameTheirSpeakersAndFindTheLfe()
    {
        GCSurroundType surround = SurroundType("5.1", "L", "R", "C", "LFE", "Ls", "Rs");

        Assert.Equal("5.1", surround.ToString());
        Assert.Equal(new[] { "L", "R", "C", "LFE", "Ls", "Rs" }, surround.Speakers.Select(s => s.ToString()));
        // `LFESpeaker` is the index of the speaker without a position, here 3, and it is −1 when
        // there is none. `Equals` compares by name only, so a speakerless "5.1" matches, while a
        // string or null does not.
        Assert.Equal(3, surround.LFESpeaker);
        Assert.True(surround.Speakers[3].IsLFE);
        Assert.Equal(-1, SurroundType("Stereo", "L", "R").LFESpeaker);
        Assert.True(surround.Equals(SurroundType("5.1")));
        Assert.False(surround.Equals(SurroundType("7.1")));
        Assert.False(surround.Equals("5.1"));
        Assert.False(surround.Equals(null));
    }

    [Fact]
    public void IOChannelIsLeftAndRight()
    {
        // An I/O channel named "In 1" reports the two sub-channels Left and Right, and `ToString`
        // returns its name.
        var channel = new GCIOChannel("In 1");
        Assert.Equal(new[] { "Left", "Right" }, channel.SubChannels.Select(s => s.Name));
        Assert.Equal(2, channel.SubChannelsCount);
        Assert.Equal("In 1", channel.ToString());
    }

    [Fact]
    public void SongLocksReleaseTheirOwnSide()
    {
        syleNex.Sync.ReadWriteLockWordTearing* lockWord = StandIn.CreateLock();
        StandIn.EnterReadLock(lockWord, 100);
        StandIn.EnterWriteLock(lockWord, 100);
        // The lock word is read as two ints. Disposing `ReadSongLock` brings the first int from
        // the read entry to 0, and `WriteSongLock` then clears the second.
        int* counts = (int*)lockWord;

        new ReadSongLock(lockWord).Dispose();
        Assert.Equal(new[] { 0, 1 }, new[] { counts[0], counts[1] });
        new WriteSongLock(lockWord).Dispose();
        Assert.Equal(new[] { 0, 0 }, new[] { counts[0], counts[1] });
    }

    [Fact]
    public void TrackItemsFillTheirChannelId()
    {
        StripeID id;
        // `GetChannelId` fills the caller's `StripeID` and returns that same pointer. `order`
        // comes from the last constructor argument: 5 here, and 3 for the MIDI item.
        Assert.True(&id == new GCTrackItem(null, 2, StripeMode.kStripeModeAudio, 5).GetChannelId(&id));
        Assert.Equal(5, id.order);
        new GCMIDITrackItem(null, StripeMode.kStripeModeAudio, 3).GetChannelId(&id);
        Assert.Equal(3, id.order);
    }
}
