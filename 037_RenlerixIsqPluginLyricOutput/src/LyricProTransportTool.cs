/*
 * Sends each ILyricTransportTool call to a LyricInterface. Loads by file go through a
 * LyricMessageLoader, and every such load cancels the current loader before creating a new one.
 * Loads by message number go straight to the proxy. Stop picks one of four unload paths from
 * PluginConfiguration flags and can then clear the frame buffer clip. Shutdown does nothing.
 */
using Renlerix.Isq.Utilities.Logging;
using Renlerix.Isq.Utilities.Macros;
using Renlerix.Isq.Plugin.LyricOutput.Configuration;

namespace Renlerix.Isq.Plugin.LyricOutput
{
	class LyricProTransportTool : ILyricTransportTool
	{
		readonly LyricInterface _mLyricProxy;

		/// <summary>
		/// The constructor creates one loader so that the first load has something to Cancel. Each
		/// file load then replaces it.
		/// </summary>
		private LyricMessageLoader lyricMessageLoader;
		

		public LyricProTransportTool(LyricInterface lyricInterface)
		{
			_mLyricProxy = lyricInterface;
			lyricMessageLoader = new LyricMessageLoader(_mLyricProxy);
		}

		#region ILyricTransportTool Members

		public void ExecuteMacro(Macro macro, int channel)
		{
			_mLyricProxy.ExecuteMacro(macro, channel);
		}

		public void ActivateTransition(int channel, string SceneName, string TransitionName)
		{
			_mLyricProxy.ActivateTransition(channel, SceneName, TransitionName);
		}

		public void Take(string theItem, int channel)
		{
            _mLyricProxy.PlayMessage(channel, theItem);
		}

		public void LoadItem(int channel, string fileName, string theItem, string theInEffect, string theOutEffect, int inDuration, int outDuration, string inDir, string outDir)
		{
			// Cancel runs on the old loader before the field is replaced, so the field always
			// holds the newest request.
			lyricMessageLoader.Cancel();
			lyricMessageLoader = new LyricMessageLoader(_mLyricProxy);
			lyricMessageLoader.Load(channel, fileName, theItem, theInEffect, theOutEffect, inDuration, outDuration, inDir, outDir);
		}

		/// <summary>
		/// StopAllItems with EffectOutOnStop unloads everything on air with an effect out.
		/// StopAllItems alone unloads everything on the output. EffectOutOnStop alone tries an
		/// "Effect Out" transition. With neither flag, the item is unloaded using the SpecificStop
		/// setting.
		/// </summary>
		public void Stop(string theItem, int channelIndex)
		{
			if (PluginConfiguration.Instance.LyricPro_StopAllItems)
			{
				if (PluginConfiguration.Instance.LyricPro_EffectOutOnStop)
				{
					_mLyricProxy.UnloadAllMessagesOnAirWithEffectOut(channelIndex);
				}
				else
				{
					_mLyricProxy.UnloadAllMessagesOnOutput(theItem, channelIndex);
				}
			}
			else
			{
				if (PluginConfiguration.Instance.LyricPro_EffectOutOnStop)
				{
					// A false result means the transition was not activated, so the item is
					// unloaded directly instead.
					if (!_mLyricProxy.ActivateTransition(channelIndex, theItem, "Effect Out"))
					{
						_mLyricProxy.MessageUnload(channelIndex, theItem, PluginConfiguration.Instance.LyricInterface_SpecificStop);
					}
				}
				else
				{
					_mLyricProxy.MessageUnload(channelIndex, theItem, PluginConfiguration.Instance.LyricInterface_SpecificStop);
				}
			}

			// Check for clearing of clip on stop 
			if (PluginConfiguration.Instance.General_ClearClipOnStop)
			{
				_mLyricProxy.ClearFrameBufferClip(channelIndex);
			}
		}

		public void SpecificStop(string theItem, int channelIndex)
		{
			// Unlike Stop, this uses the two-argument MessageUnload and ignores the SpecificStop
			// setting.
			_mLyricProxy.MessageUnload(channelIndex, theItem);
			// Check for clearing of clip on stop 
			if (PluginConfiguration.Instance.General_ClearClipOnStop)
			{
				_mLyricProxy.ClearFrameBufferClip(channelIndex);
			}
		}

		public void Unpause(string theItem, int channelIndex)
		{
			_mLyricProxy.Unpause(channelIndex, theItem);
		}

		public void UnpauseAll(int channelIndex)
		{
			_mLyricProxy.UnpauseAll(channelIndex);
		}

		public bool LoadItem(int Channel, string file, string itemId)
		{
			// The null checks return before the current loader is touched, so a pending load is
			// not cancelled by a bad request.
			if (file == null)
			{
				MasterLogger.Instance.LogError("Null Filename While Trying to load");
				return false;
			}

			if (itemId == null)
			{
				MasterLogger.Instance.LogError("Null ItemId while Trying to Load");
				return false;
			}

			lyricMessageLoader.Cancel();
			lyricMessageLoader = new LyricMessageLoader(_mLyricProxy);
			// The bool returned here comes from the loader's Load. A false result is logged as a
			// warning below.
			if (lyricMessageLoader.Load(Channel, file, itemId))
			{
				return true;
			}
            MasterLogger.Instance.LogWarning("Failed to OpenMessage on Channel: " + Channel + " file: " + file + " item: " + itemId);
			return false;
		}

        public bool LoadItemNumber(int channel, string msgNumber, string itemId)
        {
            if (itemId == null)
            {
                MasterLogger.Instance.LogError("Null ItemId While Trying to load");
                return false;
            }

            if (msgNumber == null)
            {
                MasterLogger.Instance.LogError("Null MessageNumber while Trying to Load");
                return false;
            }

            // Loading by number skips the LyricMessageLoader, so it does not cancel a pending file
            // load.
            if (_mLyricProxy.LoadMessageByNumber(channel, msgNumber, itemId))
            {
                return true;
            }
            MasterLogger.Instance.LogWarning("Failed to OpenMessageByNumber on Channel: " + channel + " Msg: " + msgNumber + " item: " + itemId);
            return false;
        }

		/// <summary>
		/// Holds nothing to release.
		/// </summary>
		public void Shutdown()
		{
		}

		#endregion
	}
}
