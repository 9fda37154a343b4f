/*
 * Checks playlist service rules, some in a separate `AppDomain` and some directly in the test's
 * own domain. The fixture builds that domain with `RetainAirItem` on and a free port, creates a
 * `PlaylistRulesSide` there and starts its remoting server. The server-bound scenarios run inside
 * that domain and send back only a string or a bool. `DeviceAgent` answers the service as an
 * output device: it reports item statuses set by the scenario, can throw when given a playlist,
 * and throws `NotSupportedException` from every member a scenario does not need. The rundown
 * cache, cue-back walking, health status and `OperationState` tests run without the fixture's
 * domain.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using Renlerix.Asset;
using Renlerix.Command.CommandServer;
using Renlerix.Communications;
using Renlerix.Communications.Remoting;
using Renlerix.Isq.HealthStatusLib;
using Renlerix.Lyric;
using LyricTargetDefiner = Renlerix.Lyric.Playlist.LyricTargetDefiner;
using Renlerix.Playlist;
using Renlerix.Playlist.PlaylistServer;
using Renlerix.Playlist.PlaylistService;
using Renlerix.Status;
using Renlerix.Target;
using Xunit;

namespace Renlerix.Tests
{
	/// <summary>
	/// A playlist service process, played by an AppDomain whose config sets RetainAirItem, started
	/// as the service starts its remoting server.
	/// </summary>
	public class PlaylistServiceFixture : IDisposable
	{
		/// <summary>
		/// A proxy: the object lives in the fixture's domain, and each call is marshalled there
		/// because the type derives from `MarshalByRefObject`.
		/// </summary>
		public readonly PlaylistRulesSide Side;
		private readonly AppDomain mDomain;

		public PlaylistServiceFixture()
		{
			// The third argument is a config fragment; it is how the service in that domain sees
			// `RetainAirItem` set.
			mDomain = RemotingFixture.NewDomain("playlist", RemotingFixture.FreePort(), "<add key=\"RetainAirItem\" value=\"true\"/>");
			Side = (PlaylistRulesSide)mDomain.CreateInstanceAndUnwrap(typeof(PlaylistRulesSide).Assembly.FullName, typeof(PlaylistRulesSide).FullName);
			// Must run before any test calls `Side`, since the scenarios use the services it
			// exposes.
			Side.Start();
		}

		public void Dispose()
		{
			// Unloading tears down everything created in that domain, the remoting server
			// included.
			AppDomain.Unload(mDomain);
		}
	}

	/// <summary>
	/// xUnit builds one `PlaylistServiceFixture` for the whole class, so every test here shares one
	/// domain and one service.
	/// </summary>
	public class PlaylistRulesTests : IClassFixture<PlaylistServiceFixture>
	{
		private readonly PlaylistServiceFixture mFixture;

		public PlaylistRulesTests(PlaylistServiceFixture fixture)
		{
			mFixture = fixture;
		}

		/// <summary>
		/// Internal and static so `PlaylistRulesSide` can build playlists inside the other domain;
		/// a null target skips `AddTarget`, and each message becomes one item, in order.
		/// </summary>
		internal static Renlerix.Playlist.Playlist NewPlaylist(string id, TargetDefiner target, params string[] messages)
		{
			Renlerix.Playlist.Playlist playlist = new Renlerix.Playlist.Playlist(id);
			if (target != null)
			{
				playlist.AddTarget(target);
			}
			foreach (string message in messages)
			{
				playlist.AddItem(new LyricMessage(message));
			}
			return playlist;
		}

		[Fact]
		public void RunningOrderAvailabilityCommandSwitchesItsPlaylists()
		{
			// The first offline sets `Available` false and raises the rolling count by 1; the
			// repeated offline changes neither; going online sets true and brings the rise to 2.
			Assert.Equal("False 1, False 1, True 2", mFixture.Side.AvailabilityAfterCommands());
		}

		[Fact]
		public void RundownCacheStoresAndReplacesVersions()
		{
			PlaylistRemoteService service = new PlaylistRemoteService();
			// A fresh name keeps this entry apart from anything else in the dictionary.
			string name = Guid.NewGuid().ToString();
			// `CreateRundownDictionary` answers true both before and after an entry exists.
			Assert.True(service.CreateRundownDictionary());
			service.AddRundownVersionBmml(name, 3, "<bmml v='3'/>");
			Assert.True(service.CreateRundownDictionary());
			Assert.True(service.RundownDictionaryExists());
			Assert.True(service.DictionaryHasRundown(name));
			Assert.Equal("<bmml v='3'/>", service.GetStoredBmml(name));

			service.ReplaceRundownVersion(name, 4, "<bmml v='4'/>");
			Assert.Equal(4, service.GetStoredVerNumber(name));
			Assert.Equal("<bmml v='4'/>", service.GetStoredBmml(name));
			// Replacing a version under an unknown name does not add it.
			service.ReplaceRundownVersion(name + "x", 5, "<bmml/>");
			Assert.False(service.DictionaryHasRundown(name + "x"));
		}

		[Fact]
		public void CueBackWalksFromTheStartWithoutYieldingIt()
		{
			Renlerix.Playlist.Playlist playlist = NewPlaylist("cue", null, "0", "1", "2", "3");
			List<IPlaylistItem> items = playlist.Cast<IPlaylistItem>().ToList();
			OperationState state = new OperationState();
			// Turns each yielded item into its index, so the walk reads as a list such as "2,3".
			Func<ICueBackEnumerator, string> walk = e => string.Join(",", e.Select(i => items.IndexOf(i)));

			// Walking forward from 1 yields what follows it up to the end, never item 1 itself.
			Assert.Equal("2,3", walk(items.ToForwardCueBack(1, state)));
			Assert.Equal("1,0", walk(items.ToBackwardCueBack(2, state)));
			state.Direction = OperationDirection.Backward;
			// With the state's direction set to backward, the backward walk from 2 goes toward the
			// end instead, yielding only 3.
			Assert.Equal("3", walk(items.ToBackwardCueBack(2, state)));
			state.LoopEnabled = true;
			// With looping on, the walk from 1 wraps past 0 to 3 and stops at 2, just before the
			// start.
			Assert.Equal("0,3,2", walk(items.ToForwardCueBack(1, state)));
			// From 0 with looping on, the walk yields 1, 2, 3 and stops short of returning to 0.
			Assert.Equal("1,2,3", walk(items.ToBackwardCueBack(0, state)));
		}

		[Fact]
		public void WorstHealthMessageWinsWhateverNameThePluginUses()
		{
			HealthStatus status = new HealthStatus(HealthStatus.SystemName.LyricPlugin, "plugin");
			Assert.Equal(HealthStatus.HealthState.Green, status.CurrentHealthState);
			// `ok`, `Normal` and `warning` together leave Yellow, so the warning dominates the
			// other two.
			status.AddMessage("fine", HealthStatus.HealthState.ok);
			status.AddMessage("slow", HealthStatus.HealthState.warning);
			status.AddMessage("normal", HealthStatus.HealthState.Normal);
			Assert.Equal(HealthStatus.HealthState.Yellow, status.CurrentHealthState);
			status.AddMessage("down", HealthStatus.HealthState.Critical);
			// A lesser message after `Critical` does not pull the state back below Red.
			status.AddMessage("late", HealthStatus.HealthState.Caution);
			Assert.Equal(HealthStatus.HealthState.Red, status.CurrentHealthState);
			// This compares the enum's underlying values, not the colour the state reports.
			Assert.True(HealthStatus.HealthState.Error < HealthStatus.HealthState.Warning);
		}

		[Fact]
		public void UpdateRetainsTheOnAirItemItDrops()
		{
			// For each direction, the list after the update is a, a retained b (marked +) and c,
			// in the original order.
			Assert.Equal("a,b+,c a,b+,c", mFixture.Side.OrderAfterDroppingOnAirItem());
		}

		[Fact]
		public void UpdateThatFailsKeepsThePlaylistPolled()
		{
			// True only if the service goes on polling item statuses after the device throws on
			// the update.
			Assert.True(mFixture.Side.OnAirAfterAFailedUpdate());
		}

		[Fact]
		public void OperationStateKeepsItsCountsAcrossABinaryRoundTrip()
		{
			// Only `StatusCount` is set; the round trip must bring it back unchanged.
			OperationState state = new OperationState { StatusCount = 3 };
			MemoryStream stream = new MemoryStream();
			new BinaryFormatter().Serialize(stream, state);
			stream.Position = 0;
			OperationState copy = (OperationState)new BinaryFormatter().Deserialize(stream);
			Assert.Equal(3, copy.StatusCount);
		}
	}

	public class PlaylistRulesSide : MarshalByRefObject
	{
		public void Start()
		{
			BaseRemotingServer server = new BaseRemotingServer("iSQ Service");
			// Runs inside the fixture's domain, so the server and the services exposed below read
			// that domain's config.
			SystemDefiner.SetAsPrototype();
			server.StartServer();
			RemotingServiceProvider.ExposeToRemoting(server);
			CommandService.ExposeToRemoting(server);
			PlaylistRemoteService.ExposeToRemoting(server);
		}

		/// <summary>
		/// Availability and rolling count after each of: offline, offline again, online.
		/// </summary>
		public string AvailabilityAfterCommands()
		{
			PlaylistRemoteService service = new PlaylistRemoteService();
			Renlerix.Playlist.Playlist playlist = PlaylistRulesTests.NewPlaylist(Guid.NewGuid().ToString(), null, "m1");
			playlist.RunningOrderId = Guid.NewGuid().ToString();
			PlaylistServiceMO.GetInstanceFromMORepo().LoadPlaylist(playlist);
			// Taken as a baseline; each result reports the rise from it, not the absolute count.
			int count = service.GetPlaylistOperationState(playlist.ID).StatusRollingCount;
			List<string> results = new List<string>();
			foreach (bool available in new[] { false, false, true })
			{
				// The arguments are the running order id, a log text and the new availability; the
				// command finds the playlist through `RunningOrderId`.
				service.SubmitCommand("UpdateAvailablePlaylistStatus", new object[] { playlist.RunningOrderId, "log", available });
				results.Add(service.GetLoadedPlaylistState(playlist.ID).Playlist.Available + " "
					+ (service.GetPlaylistOperationState(playlist.ID).StatusRollingCount - count));
			}
			return string.Join(", ", results);
		}

		/// <summary>
		/// The device reports item b on air, then the running order drops b, played forward and then
		/// backward.
		/// </summary>
		public string OrderAfterDroppingOnAirItem()
		{
			// Target "1" here and "2" in the other scenario keep their agents apart within the one
			// shared service.
			TargetDefiner target = LyricTargetDefiner.GetTargetDefiner("1");
			DeviceAgent agent = new DeviceAgent(target);
			// Once registered, the service polls this agent for item statuses.
			PlaylistServiceMO.GetInstanceFromMORepo().RegisterTarget(agent);
			Renlerix.Playlist.Playlist first = new Renlerix.Playlist.Playlist("retained");
			first.AddTarget(target);
			IPlaylistItem[] items = new[] { "a", "b", "c" }.Select(m => first.AddItem(new LyricMessage(m))).ToArray();
			// Set before activation, so b can be reported on air as soon as polling starts.
			agent.Statuses[items[1].ID] = "Started";

			Parte parte = new Parte(first);
			parte.Activate();
			IPlaylistState state = parte;
			// Waits up to 200 × 50 ms = 10 s for the service to see b on air.
			for (int i = 0; i < 200 && !items[1].IsOnAir(state.ItemStatuses); i++)
			{
				Thread.Sleep(50);
			}

			List<string> orders = new List<string>();
			foreach (OperationDirection direction in new[] { OperationDirection.Forward, OperationDirection.Backward })
			{
				// The direction is set before each update, so both runs drop b under a different
				// direction.
				parte.ChangeDirection(direction);
				Renlerix.Playlist.Playlist next = new Renlerix.Playlist.Playlist("retained");
				next.AddTarget(target);
				// The same item objects a and c, with b left out.
				next.AddItemsNoTargetChecks(new[] { items[0], items[2] });
				parte.Update(next);
				// Maps each status back to its item and then to its letter by position in `items`,
				// adding + when the item is marked retained.
				orders.Add(string.Join(",", state.ItemStatuses.Cast<PlaylistItemStatus>().Select(s => state.FindItemById(s.Location.PlaylistItemID))
					.Select(item => new[] { "a", "b", "c" }[Array.IndexOf(items, item)] + (item.RetainedItem ? "+" : ""))));
			}
			// Disposed here because the scenario created it inside the fixture's domain.
			parte.Dispose();
			return string.Join(" ", orders);
		}

		/// <summary>
		/// The device refuses an update of the playlist, then reports its second item on air.
		/// </summary>
		public bool OnAirAfterAFailedUpdate()
		{
			TargetDefiner target = LyricTargetDefiner.GetTargetDefiner("2");
			DeviceAgent agent = new DeviceAgent(target);
			PlaylistServiceMO.GetInstanceFromMORepo().RegisterTarget(agent);
			Renlerix.Playlist.Playlist first = PlaylistRulesTests.NewPlaylist("refused", target, "a", "b");
			Parte parte = new Parte(first);
			parte.Activate();
			IPlaylistState state = parte;

			// Set before `Update`, so `SetAgentPlaylist` throws during that update.
			agent.RefusePlaylist = true;
			Renlerix.Playlist.Playlist next = new Renlerix.Playlist.Playlist("refused");
			next.AddTarget(target);
			next.AddItemsNoTargetChecks(first.Cast<IPlaylistItem>().ToArray());
			parte.Update(next);
			// Set only after the refused update, so seeing b on air means polling carried on.
			agent.Statuses[first[1].ID] = "Started";
			// Up to 100 × 50 ms = 5 s.
			for (int i = 0; i < 100 && !first[1].IsOnAir(state.ItemStatuses); i++)
			{
				Thread.Sleep(50);
			}
			// Read again after the loop, since the loop also ends by timing out.
			bool onAir = first[1].IsOnAir(state.ItemStatuses);
			parte.Dispose();
			return onAir;
		}
	}

	/// <summary>
	/// An output device that reports the statuses it is given for every item.
	/// </summary>
	public class DeviceAgent : ITargetAgent
	{
		/// <summary>
		/// Keyed by item ID; a scenario writes a status here and the service reads it on its next
		/// poll.
		/// </summary>
		public readonly Dictionary<string, string> Statuses = new Dictionary<string, string>();
		public bool RefusePlaylist;
		private readonly TargetDefiner mTarget;

		public DeviceAgent(TargetDefiner target)
		{
			mTarget = target;
		}

		/// <summary>
		/// Handlers are accepted and dropped, so these events never fire.
		/// </summary>
		public event BoolStringDelegate TargetAvailable { add { } remove { } }
		public event EventHandler DataUpdated { add { } remove { } }

		public TargetDefiner[] GetTargetDefinitions() => new[] { mTarget };
		/// <summary>
		/// Throws when `RefusePlaylist` is set and otherwise accepts any playlist.
		/// </summary>
		public bool SetAgentPlaylist(string UniqueChannelName, IPlaylist ThePlaylist) => RefusePlaylist ? throw new InvalidOperationException("refused") : true;
		/// <summary>
		/// Returns a copy, so the caller never iterates the dictionary a scenario may be writing
		/// to.
		/// </summary>
		public Dictionary<string, string> GetItemStatuses(int Channel, int yourUpdateCounter) => new Dictionary<string, string>(Statuses);
		public Dictionary<string, IStatus> GetUnavailableItems(string PlaylistID) => null;
		public void SubmitCommand(string commandName, params object[] args) { }
		public Guid TargetAgentName => Guid.Empty;

		public void Take(IPlaylistItem theItem) => throw new NotSupportedException();
		public void Take(IPlaylistItem theItem, string theInEffect, string theOutEffect, int inDuration, int outDuration) => throw new NotSupportedException();
		public void Stop(IPlaylistItem theItem) => throw new NotSupportedException();
		public void SpecificStop(IPlaylistItem theItem) => throw new NotSupportedException();
		public void Unpause(IPlaylistItem theItem, int count) => throw new NotSupportedException();
		public bool LoadItem(IPlaylistItem item) => throw new NotSupportedException();
		public TargetDefiner GetTargetDefinerByChannelName(string UniqueChannelName) => throw new NotSupportedException();
		public IAssetStatusObserver CreateAssetStatusObserver(string UniqueChannelName) => throw new NotSupportedException();
		public bool StartPluginApplication() => throw new NotSupportedException();
		public int GetUpdateCounter(int channel) => throw new NotSupportedException();
		public void ClosePlugin() => throw new NotSupportedException();
		public ArrayList GetChannels() => throw new NotSupportedException();
		public List<string> GetSceneTransitions(string itemId, int channel) => throw new NotSupportedException();
		public void ActivateTransition(string itemId, string transitionName, int Channel) => throw new NotSupportedException();
		public string ActiveTransition(string itemId, int Channel) => throw new NotSupportedException();
		public string GetSceneName(string itemId, int Channel) => throw new NotSupportedException();
		public string GetSceneDesc(string itemId, int Channel) => throw new NotSupportedException();
		public MemoryStream GetOutputTypeBitmap() => throw new NotSupportedException();
		public string GetTargetAgentNameAsString() => throw new NotSupportedException();
		public string GetDisplayName() => throw new NotSupportedException();
		public object SubmitQuery(string queryName, object[] args) => throw new NotSupportedException();
	}
}
