/*
 * Acts as a target agent that drives no output device. Members that would take, load, stop or
 * control items throw NotSupportedException. Members that list or name things return empty
 * results, and the target definition members report a single fixed channel 1. Most members are
 * explicit interface implementations, so they can be reached only through an ITargetAgent
 * reference.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Renlerix;
using Renlerix.Status;
using Renlerix.Asset;
using Renlerix.Target;
using Renlerix.Playlist;
using Renlerix.Playlist.PlaylistService;
using Renlerix.Lyric;
using Renlerix.Lyric.Playlist;

namespace iSQXClypsPlugin
{
    public class NullTargetAgent : ITargetAgent
	{
		#region ITargetAgent Members

		void ITargetAgent.ActivateTransition(string itemId, string transitionName, int Channel)
		{
			throw new NotSupportedException();
		}

		string ITargetAgent.ActiveTransition(string itemId, int Channel)
		{
			throw new NotSupportedException();
		}

        /// <summary>
        /// No cleanup is needed, since the agent holds no resources.
        /// </summary>
        void ITargetAgent.ClosePlugin()
        {
            // Do nothing...
        }

		IAssetStatusObserver ITargetAgent.CreateAssetStatusObserver(string UniqueChannelName)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Both subscribing and unsubscribing throw, so callers cannot attach handlers to this
		/// agent.
		/// </summary>
		event EventHandler ITargetAgent.DataUpdated
		{
			add { throw new NotSupportedException(); }
			remove { throw new NotSupportedException(); }
		}

		ArrayList ITargetAgent.GetChannels()
		{
			return new ArrayList();
		}

		string ITargetAgent.GetDisplayName()
		{
            return "NullTargetAgent";
		}

		Dictionary<string, string> ITargetAgent.GetItemStatuses(int Channel, int yourUpdateCounter)
		{
			return new Dictionary<string, string>();
		}

		MemoryStream ITargetAgent.GetOutputTypeBitmap()
		{
			// Returns null rather than an empty stream, so callers must handle a missing bitmap.
			return null;
		}

		string ITargetAgent.GetSceneDesc(string itemId, int Channel)
		{
			return string.Empty;
		}

		string ITargetAgent.GetSceneName(string itemId, int Channel)
		{
			return string.Empty;
		}

        List<string> ITargetAgent.GetSceneTransitions(string itemId, int channel)
        {
            return new List<string>();
        }

        string ITargetAgent.GetTargetAgentNameAsString()
		{
			return string.Empty;
		}

		TargetDefiner ITargetAgent.GetTargetDefinerByChannelName(string UniqueChannelName)
		{
            // Ignores the requested name and always describes channel 1, the same single entry
            // that GetTargetDefinitions returns.
            LyricChannelDefiner channelDef = new LyricChannelDefiner( 1 /* channel number */, "1", false, "Channel 1");
            LyricTargetDefiner targetDef = new LyricTargetDefiner(channelDef);
            return targetDef;
		}

		TargetDefiner[] ITargetAgent.GetTargetDefinitions()
		{
            LyricTargetDefiner[] targetDefArray = new LyricTargetDefiner[1];
            LyricChannelDefiner channelDef = new LyricChannelDefiner(1 /* channel number */, "1", false, "Channel 1");
            LyricTargetDefiner targetDef = new LyricTargetDefiner (channelDef);
            targetDefArray[0] = targetDef;
            return targetDefArray;
		}

		Dictionary<string, IStatus> ITargetAgent.GetUnavailableItems(string PlaylistID)
		{
			throw new NotSupportedException();
		}

		int ITargetAgent.GetUpdateCounter(int channel)
		{
			// Unlike GetItemStatuses, which returns an empty map, asking for the update counter
			// throws.
			throw new NotSupportedException();
		}

		bool ITargetAgent.LoadItem(IPlaylistItem item)
		{
			throw new NotSupportedException();
		}

		bool ITargetAgent.SetAgentPlaylist(string UniqueChannelName, IPlaylist ThePlaylist)
		{
			throw new NotSupportedException();
		}

		void ITargetAgent.SpecificStop(IPlaylistItem theItem)
		{
			throw new NotSupportedException();
		}

		bool ITargetAgent.StartPluginApplication()
		{
			throw new NotSupportedException();
		}

		void ITargetAgent.Stop(IPlaylistItem theItem)
		{
			throw new NotSupportedException();
		}

		void ITargetAgent.SubmitCommand(string commandName, object[] args)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Public rather than explicit, so it can be called on the class itself. Every query name
		/// and argument list yields a new plain object that carries no data.
		/// </summary>
		public object SubmitQuery(string queryName, object[] args)
		{
            return new object();	// Yes, return a new... empty object.
		}

		void ITargetAgent.Take(IPlaylistItem theItem, string theInEffect, string theOutEffect, int inDuration, int outDuration)
		{
			throw new NotSupportedException();
		}

		void ITargetAgent.Take(IPlaylistItem theItem)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Reading the agent's Guid name throws, whereas the display name and the name as text
		/// return fixed strings.
		/// </summary>
		Guid ITargetAgent.TargetAgentName
		{
			get { throw new NotSupportedException(); }
		}

		event BoolStringDelegate ITargetAgent.TargetAvailable
		{
			add { throw new NotSupportedException(); }
			remove { throw new NotSupportedException(); }
		}


		void ITargetAgent.Unpause(IPlaylistItem theItem, int count)
		{
			throw new NotSupportedException();
		}

		#endregion
	}
}
