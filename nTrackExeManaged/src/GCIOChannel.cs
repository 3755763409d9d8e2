/*
 * Gives a named I/O channel that always starts with two sub-channels, "Left" then "Right".
 */
using System.Collections.Generic;
using System.Windows.Forms;
using nTrackDotNet;

class GCIOChannel : IOChannel
{
    private List<IOSubChannel> subChannels;
    private string name;

    public virtual List<IOSubChannel> SubChannels
    {
        get { return subChannels; }
    }

    public virtual string Name
    {
        get { return name; }
    }

    public GCIOChannel(string name)
    {
        this.name = name;
        // SubChannels hands out this same list, so callers that add or remove items through it
        // change SubChannelsCount, which starts at 2.
        this.subChannels = new List<IOSubChannel>();
        this.subChannels.Add(new GCIOSubChannel("Left"));
        this.subChannels.Add(new GCIOSubChannel("Right"));
    }

    public virtual int SubChannelsCount
    {
        get
        {
            return this.subChannels.Count;
        }
    }

    public override string ToString()
    {
        return this.Name;
    }
};
