/*
 * Holds one loaded playlist's runtime state and drives its playout target agent. A PlaylistMonitor
 * owns the playlist and item statuses, and OperationState carries channel, direction, loop flag,
 * version and counters. A PlaylistCursor steps through items, and a TargetPoller is started only
 * while the playlist is active. Take reads an item's output state to choose between loading and
 * taking it, and after a take it may load the next item. Update swaps in a new playlist with
 * polling paused, then either keeps a dropped on-air item or unpauses dropped paused items, and
 * finally cues back to a suitable item.
 */
namespace Renlerix.Playlist.PlaylistService
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Configuration;
	using System.Linq;
	using Renlerix.Isq.Utilities.Logging;
	using Renlerix.Playlist.Status.Managers;
	using Renlerix.Status;
	using Renlerix;
	using Renlerix.Playlist.PlaylistService.Domain;
	using Renlerix.Target;
	using Renlerix.Playlist.PlaylistService.Infrastructure;
	using Renlerix.Utility.Options;

	public class Parte : IParte, IPlaylistState, ILoadedPlaylist, IPlayoutService, IPlaylistCursor, IRunningOrderPlaylist, IEntity, IDisposable
	{
		/// <summary>
		/// Keys looked up in application settings by the static constructor.
		/// </summary>
		private const string RetainAirConfig = "RetainAirItem";
		private const string UseDefaultEffects = "UseDefaultEffects";
		private const string UnpauseAllItems = "UnpauseAllItems";
		private const string NullTargetAgentWarning = "A null agent has been created for playlist, {0}, is a null agent. This could mean that the playout device may not have a physical hardware channel.";
		/// <summary>
		/// Set once by the static constructor and shared by every instance, so a settings change is
		/// not seen by instances already running.
		/// </summary>
		private static readonly bool mRetainAirItem;
		private static readonly bool mUseDefaultEffects;
		private static readonly bool mUnpauseAllItems;
		/// <summary>
		/// Shared fallback agent used when no target is defined or none resolves; the constructor
		/// compares against it by reference to log a warning.
		/// </summary>
		private static readonly ITargetAgent mNullAgent;
		private readonly ITargetAgent targetAgent;
		private readonly OperationState operationState;
		private readonly PlaylistCursor playlistCursor;
		private readonly PlaylistMonitor playlistMonitor;
		private readonly TargetPoller targetPoller;
		/// <summary>
		/// Volatile so that IsActive reads on other threads see the latest Activate or Deactivate.
		/// </summary>
		private volatile bool isActive;


		static Parte()
		{
			// A missing setting converts to false because Convert.ToBoolean on a null string
			// returns false, whereas UnpauseAllItems is treated as true when absent.
			mUseDefaultEffects = Convert.ToBoolean(ConfigurationManager.AppSettings[UseDefaultEffects]);
			mUnpauseAllItems = ConfigurationManager.AppSettings[UnpauseAllItems] == null || Convert.ToBoolean(ConfigurationManager.AppSettings[UnpauseAllItems]);
			mRetainAirItem = Convert.ToBoolean(ConfigurationManager.AppSettings[RetainAirConfig]);
			mNullAgent = new NullTargetAgent();
		}


		public Parte(IPlaylist thePlaylist)
		{
			playlistMonitor = new PlaylistMonitor(thePlaylist);
			playlistMonitor.PlaylistStatusChanged += OnPlaylistStatusChanged;
			operationState = new OperationState();
			// The version is bumped here and again on every Update, and it is handed out with each
			// PlaylistState snapshot.
			operationState.IncrementPlaylistVersion();
			operationState.Channel = thePlaylist.GetChannel();
			operationState.TargetsAvailable = true;
			playlistCursor = new PlaylistCursor(playlistMonitor, operationState);
			// Only the first target of the playlist is used; see ResolveAgent.
			targetAgent = ResolveAgent(thePlaylist.Targets);
			targetAgent.SetAgentPlaylist(operationState.Channel.ToString(), thePlaylist);

			if (targetAgent == mNullAgent)
				MasterLogger.Instance.LogWarning(string.Format(NullTargetAgentWarning, thePlaylist.ID));

			targetPoller = new TargetPoller(playlistMonitor, targetAgent, thePlaylist.ID, operationState.Channel);
		}


		public event Action<ILoadedPlaylist, OperationDirection> DirectionChangeRequested;
		public event Action<ILoadedPlaylist, bool> LoopToggleRequested;
		public event Action<ILoadedPlaylist, IPlaylistItem> ReleasePauseRequested;
		public event Action<ILoadedPlaylist, string> StopRequested;
		public event Action<ILoadedPlaylist, string> TakeRequested;


		public string Id
		{
			get { return playlistMonitor.PlaylistId; }
		}


		public int Channel
		{
			get { return operationState.Channel; }
		}


		IList IPlaylistState.ItemStatuses
		{
			get { return playlistMonitor.ItemStatuses; }
		}


		public bool IsActive
		{
			get { return isActive; }
		}


		LoadedPlaylist IPlaylistState.PlaylistState
		{
			// Builds a fresh snapshot on every read from the current version, playlist and
			// operation state.
			get { return new LoadedPlaylist(operationState.PlaylistVersion, playlistMonitor.Playlist) { CurrentOperationState = operationState }; }
		}


		TargetDefiner IPlaylistState.Target
		{
			get { return playlistMonitor.Playlist.Targets.Cast<TargetDefiner>().FirstOrDefault(); }
		}


		public string RunningOrderId
		{
			get { return playlistMonitor.Playlist.RunningOrderId; }
		}


		public void Dispose()
		{
			playlistMonitor.PlaylistStatusChanged -= OnPlaylistStatusChanged;
			targetPoller.Dispose();
		}


		/// <summary>
		/// Activate and Deactivate act only on a real change, so repeated calls do not start or
		/// stop the poller twice.
		/// </summary>
		public void Activate()
		{
			if (!isActive) {
				isActive = true;
				targetPoller.Start();
			}
		}


		public void Deactivate()
		{
			if (isActive) {
				isActive = false;
				targetPoller.Stop();
				// Deactivation also refreshes the monitor's take-stage status after polling stops.
				playlistMonitor.UpdateTakeStageStatus();
			}
		}


		public void ChangeDirection(OperationDirection direction)
		{
			operationState.Direction = direction;
		}


		IPlaylist IPlaylistState.CreateCopyNoItems()
		{
			// Only the concrete Playlist type can be copied; any other IPlaylist yields null.
			var loadedPlaylist = playlistMonitor.Playlist as Playlist;

			return loadedPlaylist != null ? loadedPlaylist.CreateCopyNoItems() : null;
		}


		IPlaylistItem IPlaylistState.FindItemById(string playlistItemId)
		{
			return playlistMonitor.Playlist.FindItemByID(playlistItemId);
		}


		Dictionary<string, OptionCollection> IPlaylistState.GetItemsOptions()
		{
			return playlistMonitor.GetItemsOptions();
		}


		public void Mos()
		{
			// Availability and the status rolling count change only on an actual transition, so
			// repeated calls are not counted; UnMos mirrors this.
			if (!playlistMonitor.Playlist.Available) {
				playlistMonitor.Playlist.Available = true;
				operationState.IncrementStatusRollingCount();
			}
		}


		public void Stop(string playlistItemId)
		{
			IPlaylistItem playlistItem = playlistMonitor.FindItem(playlistItemId);

			// An unknown item id sends no command.
			if (playlistItem != null) {
				targetAgent.SubmitCommand("Stop", playlistItem);
			}
		}


		public void Take(string playlistItemId)
		{
			// Unknown ids are logged and ignored, which leaves the cursor where it was.
			if (!playlistMonitor.ContainsItem(playlistItemId)) {
				MasterLogger.Instance.LogError("Playlist Item, " + playlistItemId + ", does not exist in the playlist.");
				return;
			}

			IPlaylistItem itemToTake = playlistMonitor.FindItem(playlistItemId);
			IStatus takeStatus = playlistMonitor.FindStatus(playlistItemId).GetStatus(OutputState.OutputStateStatusCollection.ID, OutputState.OutputStateStatusTypeId);
			// The cursor moves to the taken item first, so the MoveNext in the private Take
			// advances from this item.
			playlistCursor.Current = itemToTake;

			// An on-air item is loaded again, a loaded item is taken, and any other state,
			// including no status at all, is loaded. Taking the same item twice therefore sends a
			// load and then a take.
			if (takeStatus != null && takeStatus.ID == OutputState.OnAirId) {
				Take(itemToTake, TakeStage.LoadedStageID);
			}
			else if (takeStatus != null && takeStatus.ID == OutputState.LoadedStatusId) {
				Take(itemToTake, TakeStage.StartedStage.ID);
			}
			else {
				Take(itemToTake, TakeStage.LoadedStageID);
			}
		}


		public void ToggleLoop(bool loop)
		{
			operationState.LoopEnabled = loop;
		}


		public void ReleasePause(IPlaylistItem theItem)
		{
			// With the setting on, the whole channel is unpaused and the given item is ignored.
			if (mUnpauseAllItems) {
				targetAgent.SubmitCommand("UnpauseAll", operationState.Channel);
			}
			else {
				targetAgent.SubmitCommand("Unpause", theItem);
			}
		}


		public void UnMos()
		{
			if (playlistMonitor.Playlist.Available) {
				playlistMonitor.Playlist.Available = false;
				operationState.IncrementStatusRollingCount();
			}
		}


		public void Update(IPlaylist newPlaylist)
		{
			var pollerStopped = false;
			try {
				// An unavailable playlist only marks the monitor unavailable; the old playlist
				// stays in place and polling is not touched.
				if (!newPlaylist.Available) {
					playlistMonitor.MarkUnavailable();
					return;
				}

				operationState.LastUpdate = DateTime.Now;
				operationState.IsConnected = true;

				var startTick = Environment.TickCount;
				MasterLogger.Instance.LogInfo(string.Format("Running order update received in ISQ Service for {0} at {1}.", playlistMonitor.Playlist.ID, DateTime.Now.ToLongTimeString()));
				DisableBackgroundProcesses();
				// Set only after polling has been paused, so the catch block restarts polling just
				// when this call could have stopped it.
				pollerStopped = true;

				// The old playlist and statuses are captured before the swap because retention,
				// unpausing and cue-back all compare the old contents with the new ones.
				var oldPlaylist = playlistMonitor.Playlist;
				var oldStatuses = playlistMonitor.ItemStatuses;
				playlistMonitor.SwapPlaylist(newPlaylist);
				targetAgent.SetAgentPlaylist(operationState.Channel.ToString(), newPlaylist);
				operationState.IncrementPlaylistVersion();

				if (mRetainAirItem) {
					RetainAirItem(oldPlaylist, oldStatuses);
				}
				else {
					UnpauseItems(oldPlaylist, oldStatuses);
				}

				// Cue-back runs after retention, so an on-air item reinserted by RetainAirItem is
				// already in the monitor when the controller searches it.
				PerformCueBack(oldPlaylist, oldStatuses);

				EnableBackgroundProcesses();
				MasterLogger.Instance.LogInfo(string.Format("Running order update processed in ISQ Service for {0} in {1}ms.", playlistMonitor.Playlist.ID, Environment.TickCount - startTick));
			}
			catch (Exception ex) {
				MasterLogger.Instance.LogException(ex);
				// A failed merge must not leave the playlist unpolled.
				if (pollerStopped) {
					EnableBackgroundProcesses();
				}
			}
		}


		private static ITargetAgent ResolveAgent(ICollection targetCollection)
		{
			// Null or empty targets get the shared null agent, and so does a target the repository
			// cannot resolve.
			if (targetCollection == null || targetCollection.Count == 0) {
				return mNullAgent;
			}

			// ICollection has no indexer, so the collection is copied to an array to read its
			// first element.
			object[] targetArray = new object[targetCollection.Count];
			targetCollection.CopyTo(targetArray, 0);
			var target = (TargetDefiner)targetArray[0];

			return PlaylistServiceMO.GetInstanceFromMORepo().ResolveTarget(target) ?? mNullAgent;
		}


		private void DisableBackgroundProcesses()
		{
			// The poller runs only while the playlist is active, so an inactive playlist skips
			// both the stop and the restart.
			if (isActive) {
				targetPoller.Stop();
			}
		}


		private void EnableBackgroundProcesses()
		{
			if (isActive) {
				targetPoller.Start();
			}
		}


		private void Take(IPlaylistItem theItem, string expectedTakeStageID)
		{
			// The load stage sends LoadItem when default effects are configured, and otherwise
			// EffectLoad with the item's own effect and speed, each passed twice.
			if (expectedTakeStageID.Equals(TakeStage.LoadedStageID)) {
				if (mUseDefaultEffects) {
					targetAgent.SubmitCommand("LoadItem", theItem);
				}
				else {
					var effect = theItem.GetEffect();
					var speed = theItem.GetSpeed();
					targetAgent.SubmitCommand("EffectLoad", theItem, effect, effect, speed, speed);
				}
			}
			else {
				targetAgent.SubmitCommand("Take", theItem);

				// After a take, when the cursor can advance and two-stage take is off, the next
				// item is loaded at once so that it is ready for the following take.
				if (playlistCursor.MoveNext() && !PlaylistServiceConfiguration.Instance.IsTwoStageTakeEnabled) {
					Take(playlistCursor.Current, TakeStage.LoadedStageID);
				}
			}
		}


		private void PerformCueBack(IPlaylist playlist, IList statuses)
		{
			// Only the active playlist cues back, so updates to inactive playlists never send take
			// commands here.
			if (!isActive) {
				return;
			}

			var cueBackController = CueBackControllerFactory.Create(playlist, statuses, playlistMonitor, operationState);
			var cueBackItem = cueBackController.FindCueBackItem();

			if (cueBackItem != null) {
				MasterLogger.Instance.LogInfo(string.Format("Performing cue-back on {0} for {1}.", cueBackItem.ID, playlistMonitor.PlaylistId));
				Take(cueBackItem.ID);
			}
		}


		/// <summary>
		/// For each old item that was on air and is missing from the new playlist, steps from its
		/// old index against the cursor direction to find the nearest old neighbour that survived.
		/// The item is reinserted beside that neighbour together with its status and flagged as
		/// retained.
		/// </summary>
		private void RetainAirItem(IPlaylist playlist, IList statuses)
		{
			foreach (PlaylistItemStatus playlistItemStatus in statuses) {
				var outputStateStatus = playlistItemStatus.GetStatus(OutputState.OutputStateStatusCollection.ID, OutputState.OutputStateStatusTypeId);
				var oldPlaylistItem = playlist[playlistItemStatus.Location.Index];
				if (outputStateStatus != null && outputStateStatus.ID == OutputState.OnAirId && !playlistMonitor.ContainsItem(oldPlaylistItem.ID)) {
					IPlaylistItem previousItem = null;
					var previousItemIndex = playlistItemStatus.Location.Index;
					do {
						// With DirectionFactor 1 and the dropped item at old index 3, old indexes
						// 2, 1 and 0 are checked in turn, and the search stops at -1.
						previousItemIndex -= playlistCursor.DirectionFactor;
						if (previousItemIndex >= playlist.NumItems || previousItemIndex < 0) {
							break;
						}

						IPlaylistItem potentialItemToLocateBy = playlist[previousItemIndex];
						if (playlistMonitor.ContainsItem(potentialItemToLocateBy.ID)) {
							previousItem = playlistMonitor.FindItem(potentialItemToLocateBy.ID);
							break;
						}
					} while (previousItemIndex != playlistItemStatus.Location.Index);

					int insertPosition = 0;
					if (previousItem == null) {
						// When no neighbour survived, the item goes to the top when running Up and
						// is appended at the end otherwise.
						insertPosition = this.operationState.Direction == OperationDirection.Up ? 0 : playlistMonitor.ItemCount;
					}
					else {
						// Math.Max places the item after the anchor for a positive factor and at
						// the anchor's index, ahead of it, for a negative one. With the anchor at
						// new index 5, factor 1 gives 6 and factor -1 gives 5.
						insertPosition = playlistMonitor.IndexOf(previousItem) + Math.Max(playlistCursor.DirectionFactor, 0);
					}

					playlistMonitor.InsertItem(insertPosition, oldPlaylistItem, playlistItemStatus);
					oldPlaylistItem.RetainedItem = true;
				}
			}
		}


		private void UnpauseItems(IPlaylist playlist, IList statuses)
		{
			// Only items that were paused and have left the new playlist are released; with
			// UnpauseAllItems on, each such item unpauses the whole channel.
			foreach (PlaylistItemStatus playlistItemStatus in statuses) {
				if (playlistItemStatus.CurrentTakeStage.ID == TakeStage.PauseStageID) {
					var oldPlaylistItem = playlist[playlistItemStatus.Location.Index];
					if (!playlistMonitor.ContainsItem(oldPlaylistItem.ID)) {
						ReleasePause(oldPlaylistItem);
					}
				}
			}
		}


		private void OnPlaylistStatusChanged(object sender, EventArgs e)
		{
			// Any item status change bumps the rolling count that Mos and UnMos also advance.
			operationState.IncrementStatusRollingCount();
		}


		private void ProcessCommand(PlaylistTransportCommand command)
		{
		}
	}
}
