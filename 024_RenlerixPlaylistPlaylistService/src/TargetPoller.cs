using System;
using System.Collections.Generic;

using Renlerix.Isq.Utilities;
using Renlerix.Isq.Utilities.Configuration;
using Renlerix.Asset;
using Renlerix.Status;

namespace Renlerix.Playlist.PlaylistService
{
	/// <summary>
	/// Polls one playlist's target agent for per-item status strings and availability, converts
	/// them into status changes and hands them to the playlist monitor.
	/// </summary>
	public class TargetPoller : Poller
	{
		int mPolledChannel;
		#region Member Variables

		ITargetAgent mTargetAgent;
		PlaylistMonitor mPlaylistMonitor;
		string mPlaylistId;
		#endregion

		#region Construction and Finalization

		/// <summary>
		/// constructs a TargetPoller
		/// </summary>
		/// <param name="playlistMonitor">Monitor of the playlist for which this poller will poll</param>
		/// <param name="targetAgent">Connection to the monitored playlist's target</param>
		public TargetPoller(PlaylistMonitor playlistMonitor, ITargetAgent targetAgent, string playlistId, int channel)
			: base(String.Format("TargetPoller:{0}",
				playlistId), PlaylistServiceConfiguration.Instance.TargetPoller_ThreadPriority)
		{
			// Subscribing here means later configuration changes switch polling method or
			// frequency while running; the handler is never removed in the shown code.
			PlaylistServiceConfiguration.Instance.SettingChanged += new Configuration<PlaylistServiceConfiguration.Settings>.SettingChangedDelegate(Configuration_SettingChanged);

			// The initial method and frequency come from configuration;
			// Configuration_SettingChanged keeps them in step afterwards.
			if (PlaylistServiceConfiguration.Instance.TargetPoller_UseEventBasedPolling)
			{
				PollingMethod = FrequencyMethod.Event;
				PollingFrequency = PlaylistServiceConfiguration.Instance.TargetPoller_EventPollingFrequency;
			}
			else
			{
				PollingMethod = FrequencyMethod.Interval;
				PollingFrequency = PlaylistServiceConfiguration.Instance.TargetPoller_IntervalPollingFrequency;
			}

			mPlaylistMonitor = playlistMonitor;

			mTargetAgent = targetAgent;

			mPlaylistId = playlistId;	
			// Only this channel is queried for item statuses; the playlist id is used only for
			// availability.
			mPolledChannel = channel;
		}
		#endregion

		/// <summary>
		/// Start polling for target item status changes
		/// </summary>
		public override void Start()
		{
			base.Start();

			// Each DataUpdated event triggers an extra poll, so a poll can run without waiting for
			// the interval.
			mTargetAgent.DataUpdated += new EventHandler(OnTargetAgentDataUpdated);
		}

		/// <summary>
		/// Stop polling for target item status changes
		/// </summary>
		public override void Stop(
			)
		{
			// Stop listening for object refreshed events
			base.Stop();

			// A new delegate over the same method and target compares equal, so this removes the
			// handler added in Start.
			mTargetAgent.DataUpdated -= new EventHandler(OnTargetAgentDataUpdated);			
		}

		/// <summary>
		/// Check for each playlist item's unavailable status
		/// </summary>
		private void CheckAssetStatus()
		{
			// A null result leaves existing asset statuses untouched, whereas an empty dictionary
			// clears every stored unavailable status.
			Dictionary<string, IStatus> unavailableItems = mTargetAgent.GetUnavailableItems(mPlaylistId);

			if (unavailableItems != null)
			{
				mPlaylistMonitor.UpdateUnavailableItems(unavailableItems);
			}
		}

		/// <summary>
		/// Check for each playlist item's take stage status
		/// </summary>
		private void CheckItemStatus()
		{
			// The update counter passed is always 0.
			Dictionary<string, string> itemStatuses = mTargetAgent.GetItemStatuses(mPolledChannel, 0);
			
			if (itemStatuses != null)
			{
				// Keys are copied to an array first so the loop walks a fixed snapshot of ids.
				string[] itemIds = new string[itemStatuses.Count];
				
				itemStatuses.Keys.CopyTo(itemIds, 0);

				List<PlaylistStatusChangeArgs> changeDelegateParams = new List<PlaylistStatusChangeArgs>();

				PlaylistStatusChangeArgs nextChangeArgs;
				PlaylistStatusChangeArgs changeArgs;
				PlaylistStatusChangeArgs targetChangeArgs;
				PlaylistStatusChangeArgs outputChangeArgs;

				// One device status string can yield up to four changes for an item, one per
				// status collection. For example "Started" on an item at index 2 gives item state
				// Started, next take stage Completed, current take stage Started and output On
				// Air.
				foreach (string itemId in itemIds)
				{
					nextChangeArgs = ConvertStringToNextChangeArgs(itemId, itemStatuses[itemId]);
					changeArgs = ConvertStringToChangeArgs(itemId, itemStatuses[itemId]);
					targetChangeArgs = ConvertStringToTargetChangeArgs(itemId, itemStatuses[itemId]);
					outputChangeArgs = ConvertStringToOutputChangeArgs(itemId, itemStatuses[itemId]);

					if (targetChangeArgs != null)
					{
						changeDelegateParams.Add(targetChangeArgs);
					}
					if (nextChangeArgs != null)
					{
						changeDelegateParams.Add(nextChangeArgs);
					}
					if (changeArgs != null)
					{
						changeDelegateParams.Add(changeArgs);
					}
					if (outputChangeArgs != null)
					{
						changeDelegateParams.Add(outputChangeArgs);
					}
				}

				// Called even when the list is empty; the output reset inside
				// UpdateTakeStageStatus still runs first, so every item's output state returns to
				// no state before changes apply.
				mPlaylistMonitor.UpdateTakeStageStatus(changeDelegateParams.ToArray());
			}
		}

		/// <summary>
		/// Convert an item status value in string form to a change arg object & return the result
		/// Some statuses, are invalid, e.g. next take stage for the current cue
		/// A null return indicates that the status was invalid
		/// </summary>
		/// <param name="playlistItemID">ID of the item for which the status belongs</param>
		/// <param name="valueString">The string representing the status</param>
		/// <returns>The result</returns>
		private	PlaylistStatusChangeArgs ConvertStringToOutputChangeArgs(
			string playlistItemID,
			string valueString)
		{
			PlaylistStatusChangeArgs changeArgs = null;

			// Ids the playlist does not contain give no change, so statuses for unknown items are
			// dropped.
			Location itemLocation = mPlaylistMonitor.LocationOf(playlistItemID);
			// If item not found or index is negative, it is next take stage.
			if (itemLocation == null || itemLocation.Index < 0)
			{
				return null;
			}

			// Completed and Paused count as on air as well as Started; anything unrecognised,
			// including an empty string, becomes no state rather than null.
			switch (valueString)
			{
				case "Loaded":
					changeArgs = new PlaylistStatusChangeArgs(
						this,
						itemLocation,
						OutputState.OutputStateStatusTypeId,
						OutputState.LoadedStatus);
					break;
				case "Completed":
				case "Paused":
				case "Started":
					changeArgs = new PlaylistStatusChangeArgs(
						this,
						itemLocation,
						OutputState.OutputStateStatusTypeId,
						OutputState.OnAirStatus);
					break;
				default:
					changeArgs = new PlaylistStatusChangeArgs(
						this,
						itemLocation,
						OutputState.OutputStateStatusTypeId,
						OutputState.NoStateStatus);
					break;
			}

			return changeArgs;
		}

		/// <summary>
		/// Convert an item status value in string form to a change arg object & return the result
		/// Some statuses, are invalid, e.g. next take stage for the current cue
		/// A null return indicates that the status was invalid
		/// </summary>
		/// <param name="playlistItemID">ID of the item for which the status belongs</param>
		/// <param name="valueString">The string representing the status</param>
		/// <returns>The result</returns>
		private	PlaylistStatusChangeArgs ConvertStringToNextChangeArgs(
			string playlistItemID,
			string valueString)
		{
			PlaylistStatusChangeArgs changeArgs = null;

			Location itemLocation = mPlaylistMonitor.LocationOf(playlistItemID);
			// If item not found or index is negative, it is next take stage.
			if (itemLocation == null || itemLocation.Index < 0)
			{
				return null;
			}

			// The mapping is shifted by one stage: a loaded or paused item is reported as started
			// for the next take, and a started item as completed.
			switch(valueString)
			{				
				case "Loaded":
				case "Reloaded":
				case "Paused":
					changeArgs = new PlaylistStatusChangeArgs(
						this,
						itemLocation,
						TakeStage.NextTakeStageID,
						TakeStage.StartedStage);
					break;
				case "": 
				case "Unknown":
				case "Next":
				case "Aborted":
				// An empty string, Unknown, Next, Aborted and Completed are treated alike here.
				case "Completed":
					// We can't distinguish a completed cue with an immediate trigger.
					if (mPlaylistMonitor.FindItem(itemLocation.Index).HasImmediateTrigger)
					{
						changeArgs = new PlaylistStatusChangeArgs(
							this,
							itemLocation,
							TakeStage.NextTakeStageID,
							TakeStage.StartedStage);
					}
					else
					{
						changeArgs = new PlaylistStatusChangeArgs(
							this,
							itemLocation,
							TakeStage.NextTakeStageID,
							TakeStage.LoadedStage);
					}
					break; 

				case "Started":
					changeArgs = new PlaylistStatusChangeArgs(
						this,
						itemLocation,
						TakeStage.NextTakeStageID,
						TakeStage.CompletedStage);
					break; 
										
				case "Error":
					changeArgs = new PlaylistStatusChangeArgs(
						this,
						itemLocation,
						TakeStage.NextTakeStageID,
						TakeStage.UnknownStage);
					break; 

				default:
					changeArgs = new PlaylistStatusChangeArgs(
						this,
						itemLocation,
						TakeStage.NextTakeStageID,
						TakeStage.UnknownStage);
					break; 
			}
			
			return changeArgs; 
		}

		/// <summary>
		/// Convert an item status value in string form to a change arg object & return the result
		/// Some statuses, are invalid, e.g. next take stage for the current cue
		/// A null return indicates that the status was invalid
		/// </summary>
		/// <param name="playlistItemID">ID of the item for which the status belongs</param>
		/// <param name="valueString">The string representing the status</param>
		/// <returns>The result</returns>
		private	PlaylistStatusChangeArgs ConvertStringToTargetChangeArgs(
			string playlistItemID,
			string valueString)
		{
			PlaylistStatusChangeArgs changeArgs = null;

			Location itemLocation = mPlaylistMonitor.LocationOf(playlistItemID);
			// If item not found or index is -1, item is not current cue
			if (itemLocation == null || itemLocation.Index == Location.NoIndex)
			{
				return null;
			}

			// Statuses other than Started, Paused and Loaded produce null, so no item state change
			// is reported for them.
			switch(valueString)
			{
				case "Started":
				case "Paused":
					changeArgs = new PlaylistStatusChangeArgs(
						this, 
						itemLocation,
						PlaylistItemState.ItemStatusCollection.ID,
						PlaylistItemState.StartedStatus);
					break;

				case "Loaded":
					changeArgs = new PlaylistStatusChangeArgs(
						this,
						itemLocation,
						PlaylistItemState.ItemStatusCollection.ID,
						PlaylistItemState.LoadedStatus);
					break;
			}

			return changeArgs;
		}

		/// <summary>
		/// Convert an item status value in string form to a change arg object & return the result
		/// Some statuses, are invalid, e.g. next take stage for the current cue
		/// A null return indicates that the status was invalid
		/// </summary>
		/// <param name="playlistItemID">ID of the item for which the status belongs</param>
		/// <param name="valueString">The string representing the status</param>
		/// <returns>The result</returns>
		private	PlaylistStatusChangeArgs ConvertStringToChangeArgs(
			string playlistItemID,
			string valueString)
		{
			PlaylistStatusChangeArgs changeArgs = null;

			Location itemLocation = mPlaylistMonitor.LocationOf(playlistItemID);
			// If item not found or index is negative, it is next take stage
			if (itemLocation == null || itemLocation.Index < 0)
			{
				return null;
			}

			// An empty string maps to no stage and any unrecognised string to unknown stage, so
			// only a missing location gives null.
			switch (valueString)
			{
				case "Paused":
					changeArgs = new PlaylistStatusChangeArgs(
						this,
						itemLocation,
						TakeStage.CurrentTakeStageID,
						TakeStage.PauseStage);
					break;

				case "Started":
					changeArgs = new PlaylistStatusChangeArgs(
							this,
							itemLocation,
							TakeStage.CurrentTakeStageID,
							TakeStage.StartedStage);
					break;

				case "Aborted":
					changeArgs = new PlaylistStatusChangeArgs(
							this,
							itemLocation,
							TakeStage.CurrentTakeStageID,
							TakeStage.AbortedStage);
					break;

				case "Error":
					changeArgs = new PlaylistStatusChangeArgs(
							this,
							itemLocation,
							TakeStage.CurrentTakeStageID,
							TakeStage.ErrorStage);
					break;

				case "Loaded":
					changeArgs = new PlaylistStatusChangeArgs(
							this,
							itemLocation,
							TakeStage.CurrentTakeStageID,
							TakeStage.LoadedStage);
					break;

				case "Completed":
					changeArgs = new PlaylistStatusChangeArgs(
							this,
							itemLocation,
							TakeStage.CurrentTakeStageID,
							TakeStage.CompletedStage);
					break;

				case "Next":
					changeArgs = new PlaylistStatusChangeArgs(
							this,
							itemLocation,
							TakeStage.CurrentTakeStageID,
							TakeStage.NextStage);
					break;

				case "Reloaded":
					changeArgs = new PlaylistStatusChangeArgs(
							this,
							itemLocation,
							TakeStage.CurrentTakeStageID,
							TakeStage.ReloadedStage);
					break;

				case "":
					changeArgs = new PlaylistStatusChangeArgs(
							this,
							itemLocation,
							TakeStage.CurrentTakeStageID,
							TakeStage.NoStage);
					break;

				default:
					changeArgs = new PlaylistStatusChangeArgs(
							this,
							itemLocation,
							TakeStage.CurrentTakeStageID,
							TakeStage.UnknownStage);
					break;
			}

			return changeArgs;
		}

		/// <summary>
		/// Callback at conclusion of a polling thread
		/// </summary>
		protected override void ThreadEndActions()
		{
		}

		/// <summary>
		/// Callback at conclusion of polling interval
		/// </summary>
		protected override void IntervalEndActions()
		{
			// Item statuses are applied before availability, and each step raises its own change
			// notification.
			CheckItemStatus();
			CheckAssetStatus();
		}

		/// <summary>
		/// Called when a PlaylistServiceConfiguration value changes
		/// </summary>
		/// <param name="setting"></param>
		/// <param name="value"></param>
		private void Configuration_SettingChanged(
			PlaylistServiceConfiguration.Settings setting,
			object value)
		{
			switch (setting)
			{
				case PlaylistServiceConfiguration.Settings.TargetPoller_UseEventBasedPolling:
					// The value is unboxed directly, so the setting must arrive as a bool; the two
					// frequency settings must arrive as an int.
					if ((bool)value)
					{
						PollingMethod = FrequencyMethod.Event;
					}
					else
					{
						PollingMethod = FrequencyMethod.Interval;
					}
					break;

				case PlaylistServiceConfiguration.Settings.TargetPoller_EventPollingFrequency:
					EventPollingFrequency = (int)value;
					break;

				case PlaylistServiceConfiguration.Settings.TargetPoller_IntervalPollingFrequency:
					IntervalPollingFrequency = (int)value;
					break;
			}
		}

		/// <summary>
		/// Called when target agent notifies listeners that data has been updated.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnTargetAgentDataUpdated(object sender, EventArgs e)
		{
			ExecuteNextPoll();
		}
	}
}
