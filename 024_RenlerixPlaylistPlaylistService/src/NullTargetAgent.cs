/*
 * Implements the target-agent interface as a no-op: commands are ignored, queries return false,
 * zero, null, empty strings or empty collections, and neither event is raised here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

using Renlerix.Asset;
using Renlerix.Status;
using Renlerix.Target;
using Renlerix.Utility.Options;

namespace Renlerix.Playlist.PlaylistService
{
	class NullTargetAgent : ITargetAgent
	{
		#region ITargetAgent Members

		public event BoolStringDelegate TargetAvailable;

		public event EventHandler DataUpdated;

		public void Take(IPlaylistItem theItem)
		{
			
		}

		public void Take(IPlaylistItem theItem, string theInEffect, string theOutEffect, int inDuration, int outDuration)
		{		
		}

		public void Stop(IPlaylistItem theItem)
		{
		}
		public void SpecificStop(IPlaylistItem theItem)
		{
		}

		public void Unpause(IPlaylistItem theItem, int count)
		{
		}

		public bool LoadItem(IPlaylistItem item)
		{
			return false;
		}

		public TargetDefiner[] GetTargetDefinitions()
		{
			// Returns an empty array rather than null, so callers can loop over it directly.
			return new TargetDefiner[0];
		}

		public TargetDefiner GetTargetDefinerByChannelName(string UniqueChannelName)
		{
			return null;
		}

		public bool SetAgentPlaylist(string UniqueChannelName, IPlaylist ThePlaylist)
		{
			return false;
		}

		public IAssetStatusObserver CreateAssetStatusObserver(string UniqueChannelName)
		{
			return null;
		}

		public bool StartPluginApplication()
		{
			return false;
		}

		/// <summary>
		/// An empty result still has an effect: TargetPoller passes an empty change list to
		/// UpdateTakeStageStatus, which resets every output state to no state.
		/// </summary>
		public Dictionary<string, string> GetItemStatuses(int Channel, int yourUpdateCounter)
		{
			return new Dictionary<string, string>();		
		}

		public int GetUpdateCounter(int channel)
		{
			return 0;
		}

		public void ClosePlugin()
		{
		}

		public ArrayList GetChannels()
		{
			return new ArrayList();
		}

		public List<string> GetSceneTransitions(string itemId, int channel)
		{
			return new List<string>();
		}

		public void ActivateTransition(string itemId, string transitionName, int Channel)
		{
		}

		public string ActiveTransition(string itemId, int Channel)
		{
			return string.Empty;
		}

		public string GetSceneName(string itemId, int Channel)
		{
			return string.Empty;
		}

		public string GetSceneDesc(string itemId, int Channel)
		{
			return string.Empty;
		}

		/// <summary>
		/// Each read creates a new Guid, so two reads return different values.
		/// </summary>
		public Guid TargetAgentName
		{
			get 
			{
				return Guid.NewGuid();
			}
		}

		public MemoryStream GetOutputTypeBitmap()
		{
			return null;
		}

		public string GetTargetAgentNameAsString()
		{
			return string.Empty;
		}

		public string GetDisplayName()
		{
			return string.Empty;
		}

		/// <summary>
		/// With an empty result, PlaylistMonitor.UpdateUnavailableItems treats every item as
		/// available and clears any asset status it held.
		/// </summary>
		public Dictionary<string, IStatus> GetUnavailableItems(string PlaylistID)
		{
			return new Dictionary<string, IStatus>();
		}

		public void SubmitCommand(string commandName, object[] args)
		{
		}

		public object SubmitQuery(string queryName, object[] args)
		{
			// Returns a plain object, so a cast to any more specific type fails.
			return new object();
		}

		#endregion
	}
}
