/*
 * Gives disposable handles over a host read/write lock. Neither constructor takes the lock, so
 * each handle must wrap a lock the host already holds.
 */
using System;

internal unsafe class ReadSongLock : nTrackDotNet.ISongLock
{
    syleNex.Sync.ReadWriteLockWordTearing *underLying;

    /// <summary>
    /// Takes over the read lock the host holds.
    /// </summary>
    public ReadSongLock(syleNex.Sync.ReadWriteLockWordTearing *underLying)
    {
        this.underLying = underLying;
    }

    private void Release()
    {
        // Exits the read side of the underlying lock.
        Module1.ExitReadLock(underLying);
    }

    protected virtual void Dispose(Boolean a)
    {
        if (a)
        {
            // Disposing exits the read lock, so a using block releases it on every exit path,
            // including exceptions.
            Module1.ExitReadLock(underLying);
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}

internal unsafe class WriteSongLock : nTrackDotNet.ISongLock
{
    syleNex.Sync.ReadWriteLockWordTearing *underLying;

    /// <summary>
    /// Takes over the write lock the host holds.
    /// </summary>
    public WriteSongLock(syleNex.Sync.ReadWriteLockWordTearing *underLying)
    {
        this.underLying = underLying;
    }

    private void Release()
    {
        // Exits the write side of the underlying lock.
        Module1.ExitWriteLock(underLying);
    }

    protected virtual void Dispose(Boolean a)
    {
        if (a)
        {
            // Disposing exits the write lock, so a using block releases it on every exit path,
            // including exceptions.
            Module1.ExitWriteLock(underLying);
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}
