/*
 * Sends each ILyricTransportTool call to a LyricInterface. Each file load starts its own
 * background thread, which waits while the channel's scene is animating and then loads the message
 * into the frame buffer. Stop always unloads all messages on the output, whatever the LyricPro
 * settings are. SpecificStop always unloads with true. Loads by message number run on the caller's
 * thread.
 */
using System.Threading;
using Renlerix.Isq.Utilities.Logging;
using Renlerix.Isq.Utilities.Macros;
using Renlerix.Isq.Plugin.LyricOutput.Configuration;

namespace Renlerix.Isq.Plugin.LyricOutput
{
	class LyricStandardTransportTool : ILyricTransportTool
	{
		const int LoadingThreadJoinPeriod = 250;

		LyricInterface mLyricProxy;

		public LyricStandardTransportTool(LyricInterface lyricInterface)
		{
			mLyricProxy = lyricInterface;
		}

		#region ILyricTransportTool Members

		public void ExecuteMacro(Macro macro, int channel)
		{
			mLyricProxy.ExecuteMacro(macro, channel);
		}

		public void ActivateTransition(int channel, string SceneName, string TransitionName)
		{
			mLyricProxy.ActivateTransition(channel, SceneName, TransitionName);
		}

		public void Take(string theItem, int channel)
		{
			mLyricProxy.PlayMessage(channel, theItem);
		}

		public void Stop(string theItem, int channelIndex)
		{
			// The clip is cleared only after the unload call returns.
			mLyricProxy.UnloadAllMessagesOnOutput(theItem, channelIndex);

			// Check for clearing of clip on stop 
			if (PluginConfiguration.Instance.General_ClearClipOnStop)
			{
				mLyricProxy.ClearFrameBufferClip(channelIndex);
			}
		}

		public void SpecificStop(string theItem, int channelIndex)
		{
			// The explicit true is the third MessageUnload argument, which the Pro tool takes from
			// LyricInterface_SpecificStop.
			mLyricProxy.MessageUnload(channelIndex, theItem, true);
			// Check for clearing of clip on stop 
			if (PluginConfiguration.Instance.General_ClearClipOnStop)
			{
				mLyricProxy.ClearFrameBufferClip(channelIndex);
			}
		}

		public void Unpause(string theItem, int channelIndex)
		{
			mLyricProxy.Unpause(channelIndex, theItem);
		}

		public void UnpauseAll(int channelIndex)
		{
			mLyricProxy.UnpauseAll(channelIndex);
		}

		public bool LoadItem(int channelIndex, string file, string itemId)
		{
			// Each call starts a new thread. Two quick calls therefore run side by side, with no
			// set order between their loads.
			Thread loadThread = new Thread(() =>
				{
					mLyricProxy.WaitWhileSceneAnimating(channelIndex);
					mLyricProxy.LoadFrameBufferMessage(channelIndex, file, itemId);
				});
			// A background thread does not keep the process alive at exit.
			loadThread.IsBackground = true;
			loadThread.Start();
			// True only means the thread was started. The load's outcome is not known here.
			return true;
		}

		/// <summary>
		/// Returns nothing. As with the other overload, any outcome stays on the worker thread.
		/// </summary>
		public void LoadItem(int channel, string fileName, string theItem, string theInEffect, string theOutEffect, int inDuration, int outDuration, string inDir, string outDir)
		{
			Thread loadThread = new Thread(() =>
				{
					mLyricProxy.WaitWhileSceneAnimating(channel);
					mLyricProxy.LoadFrameBufferMessage(channel, fileName, theItem, theInEffect, theOutEffect, inDuration, outDuration, inDir, outDir);
				});
			loadThread.IsBackground = true;
			loadThread.Start();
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

            // This call blocks until the proxy answers and does not use a thread.
            if (mLyricProxy.LoadMessageByNumber(channel, msgNumber, itemId))
            {
                return true;
            }
            MasterLogger.Instance.LogWarning("Failed to OpenMessageByNumber on Channel: " + channel + " Msg: " + msgNumber + " item: " + itemId);
            return false;
        }

		public void Shutdown()
		{
		}

		#endregion
	}
}
