/*
 * Keeps, for each channel of one channel provider, a table of streams keyed by stream ID, and ties
 * those streams to one settings subkey for the provider. The constructor creates an empty stream
 * table for every channel the provider lists, keyed by the channel's MOID. SetSettingsKey must run
 * before AddStream, LoadStreams or creating new streams, since they all read the key it sets.
 * LoadStreams rebuilds streams from the key's children, binds each to its saved channel, and then
 * gives any channel still left without a stream a newly created one.
 */
using System;
using System.Collections;
using Star.SettingsXpress;
using Renlerix.Solsavel.Shared.ChannelPlugIn;
using Renlerix.Utility;

namespace Renlerix.Solsavel.Shared.ElementEngineCommon
{

  public class ChannelStreamMapper
  {
    private IChannelServiceProvider mProvider;
    /// <summary>
    /// Channel MOID to a Hashtable of that channel's streams keyed by stream Info.ID; one inner
    /// table per provider channel, created in the constructor.
    /// </summary>
    private Hashtable mChannelStreams;
    /// <summary>
    /// Channel MOID to IChannel, used to turn a stream's saved ChannelID back into a channel while
    /// loading.
    /// </summary>
    private Hashtable mChannels;
    /// <summary>
    /// Null until SetSettingsKey runs.
    /// </summary>
    private SettingsKey mSettingsKey;
    private ILogger mLogger;

    public ChannelStreamMapper(IChannelServiceProvider provider)
    {
      mLogger = EmptyLoggerFactory.GetFromMORepo().CreateNewLogger("ElementEngineCommon", "ChannelStreamMapper");
      mProvider = provider;
      mChannelStreams = new Hashtable();
      mChannels = new Hashtable();
      foreach (IChannel channel in mProvider.Channels)
      {
        mChannelStreams[channel.MOID] = new Hashtable();
        mChannels[channel.MOID] = channel;
      }
    }

    /// <summary>
    /// Builds a new ArrayList on every read from all per-channel tables, so changing the returned
    /// list leaves the mapper's tables alone; its order follows Hashtable enumeration.
    /// </summary>
    public IList Streams
    {
      get
      {
        ArrayList streams = new ArrayList();
        foreach (Hashtable streamsInChannel in mChannelStreams.Values)
        {
          streams.AddRange(streamsInChannel.Values);
        }
        return streams;
      }
    }

    private SettingsKey SettingsKey
    {
      get
      {
        return mSettingsKey;
      }
    }

    private string ProviderKey
    {
      get
      {
        // Prefixing the provider's MOID gives each provider its own subkey under the parent key.
        return "p" + mProvider.MOID;
      }
    }

    public void RemoveStream(Stream streamToRemove, IChannel channelToRemoveFrom)
    {
      Hashtable channel = mChannelStreams[channelToRemoveFrom.MOID] as Hashtable;
      // A channel the provider did not list has no table, so removal throws before anything is
      // changed.
      if (channel == null)
      {
        throw new Exception("Invalid Channel");
      }
      channel.Remove(streamToRemove.Info.ID);
      // Runs even when the ID was absent from the channel's table, since Hashtable.Remove ignores
      // a missing key.
      streamToRemove.StreamSettings.RemoveFromConfiguration();
    }

    public void AddStream(Stream streamToAdd, IChannel channelToAddTo)
    {
      Hashtable channel = mChannelStreams[channelToAddTo.MOID] as Hashtable;
      // Unlike RemoveStream, an unknown channel is ignored silently and the stream is not
      // recorded.
      if (channel != null)
      {
        channel[streamToAdd.Info.ID] = streamToAdd;
        streamToAdd.StreamSettings.UpdateChannel(channelToAddTo.MOID, SettingsKey.FullName);
      }
    }

    public void SetSettingsKey(SettingsKey parentKey)
    {
      mSettingsKey = parentKey.CreateSubKey(ProviderKey);
    }

    public void LoadStreams()
    {
      string[] children = mSettingsKey.GetSubKeyNames();
      foreach (string child in children)
      {
        try
        {
          // Each child subkey describes one stream; its ID is read from that subkey.
          string id = StreamSettings.GetIDFromKey(SettingsKey.CreateSubKey(child));
          // A stream StreamManager already knows by this ID is reused; otherwise one is built from
          // a configuration carrying only the ID.
          Stream stream = (StreamManager.Instance.GetStream(id)) as Stream;
          if (stream == null)
          {
            stream = this.CreateStream(id);
          }
          stream.StreamSettings.UpdateChannel(null, this.SettingsKey.FullName);
          stream.StreamSettings.LoadConfiguration();
          TransitionArguments tar = stream.StreamSettings.LoadTransitionConfiguration();
          stream.TransitionDuration = tar.Duration;
          stream.TransitionMode = tar.Mode;
          stream.TransitionSoftness = tar.Softness;
          stream.TransitionWipeFilename = tar.WipeFilename;
          // The channel used is the ChannelID read back by LoadConfiguration, not the null passed
          // above; an unknown ID yields a null channel.
          stream.SetChannel(mChannels[stream.StreamSettings.ChannelID] as IChannel);
          if (stream.Channel == null)
          {
            stream = null;
            // Caught by the handler below, which logs it, so one bad child skips only that stream
            // and the loop goes on.
            throw new Exception("Invalid channel");
          }
          if (stream != null)
          {
            Hashtable channel = mChannelStreams[stream.Channel.MOID] as Hashtable;
            if (channel == null)
            {
              mLogger.LogWarning("Stream loaded for bad channel");
            }
            else
            {
              channel[stream.Info.ID] = stream;
            }
          }
        }
        catch (Exception e)
        {
          mLogger.LogException(e);
        }
      }

      // Second pass: a channel with no streams after loading gets a fresh one, unless creating it
      // fails and null comes back.
      IDictionaryEnumerator channelEnum = mChannels.GetEnumerator(); 
      while (channelEnum.MoveNext())
      {
        Hashtable channelStreams = mChannelStreams[((IChannel)channelEnum.Value).MOID] as Hashtable;
        if (channelStreams != null)
        {
          if (channelStreams.Count == 0)
          {
            Stream stream = CreateNewStream(((IChannel)channelEnum.Value));
            if (stream != null)
            {
              channelStreams[stream.Info.ID] = stream;
            }
          }
        }
      }
    } 

    private Stream CreateStream(string streamID)
    {
      StreamConfiguration config = new StreamConfiguration();
      config.ID = streamID;
      return StreamFactory.Instance.CreateStream(new StreamSettings(config));
    }

    /// <summary>
    /// Creates a stream under a new GUID named after the channel, binds it to the channel and saves
    /// its settings; any failure is logged and null returned.
    /// </summary>
    private Stream CreateNewStream(IChannel channel)
    {
      try
      {
        StreamConfiguration config = new StreamConfiguration();
        config.ID = Guid.NewGuid().ToString();
        config.Name = channel.MOName;
        StreamSettings streamSettings = new StreamSettings(config);
        streamSettings.UpdateChannel(channel.MOID, SettingsKey.FullName);
        Stream stream = StreamFactory.Instance.CreateStream(streamSettings);
        stream.SetChannel(channel);
        streamSettings.SaveConfiguration();
        return stream;
      }
      catch (Exception e)
      {
        mLogger.LogException(e);
        return null;
      }
    }
  }
}
