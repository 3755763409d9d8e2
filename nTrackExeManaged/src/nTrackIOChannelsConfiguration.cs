/*
 * Two holders that each keep the surround configuration UI context pointer they are given.
 */
using nTrackDotNet;
using System.Windows.Forms;


internal unsafe class GCIOChannelsConfiguration : IOChannelsConfiguration
{
    /// <summary>
    /// The UI context pointer passed in at construction.
    /// </summary>
    nTrack.SurroundConfigurationUIContext *context;

    public unsafe GCIOChannelsConfiguration(nTrack.SurroundConfigurationUIContext *context)
    {
        this.context = context;
    }
};


unsafe class HelpDelegate
{
    nTrack.SurroundConfigurationUIContext *context;

    public unsafe HelpDelegate(nTrack.SurroundConfigurationUIContext *context)
    {
        this.context = context;
    }
};
