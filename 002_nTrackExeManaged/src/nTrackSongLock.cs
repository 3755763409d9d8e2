using System;

/// <summary>
/// Disposing destroys the native read lock; dispose exactly once, as a second call reaches the
/// native destroy again.
/// </summary>
internal unsafe class ReadSongLock : nTrackDotNet.ISongLock
{
    nTrack.Sync.ReadWriteLockWordTearing *underLying;

    private void Release()
    {
        nTrackNative.read_write_lock_word_tearing_destroy(underLying);
    }

    protected virtual void Dispose(Boolean a)
    {
        if (a)
        {
            nTrackNative.read_write_lock_word_tearing_destroy(underLying);
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}

/// <summary>
/// Write-side counterpart: disposal goes through the write-specific destroy, so the two lock kinds
/// must not be swapped.
/// </summary>
internal unsafe class WriteSongLock : nTrackDotNet.ISongLock
{
    nTrack.Sync.ReadWriteLockWordTearing *underLying;

    private void Release()
    {
        nTrackNative.read_write_lock_word_tearing_destroy_write(underLying);
    }

    protected virtual void Dispose(Boolean a)
    {
        if (a)
        {
            nTrackNative.read_write_lock_word_tearing_destroy_write(underLying);
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}
