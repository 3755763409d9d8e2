/*
 * Holds a sub-channel name that is fixed at construction.
 */
using nTrackDotNet;

class GCIOSubChannel : IOSubChannel
{
    private string name;

    public virtual string Name
    {
        get { return this.name; }
    }

    public GCIOSubChannel(string name)
    {
        this.name = name;
    }
};
