/*
 * Runs the playlist service and a viewer in two AppDomains that talk over TCP remoting on local
 * ports. The host starts the remoting server, exposes the services, registers a recording agent
 * for channel 1 and loads a three-item playlist. The client sends transport commands to the
 * command queue named by the loaded playlist's state, then polls the item statuses until they read
 * as expected. The agent records each command and turns it into the item status the service reads
 * back, so the test checks both the commands sent and the states shown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Renlerix.Command;
using Renlerix.Command.CommandClient;
using Renlerix.Command.CommandServer;
using Renlerix.Communications;
using Renlerix.Communications.Remoting;
using Renlerix.Isq.Shared;
using Renlerix.Lyric;
using Renlerix.Lyric.Playlist;
using Renlerix.Playlist;
using Renlerix.Playlist.PlaylistServer;
using Renlerix.Playlist.PlaylistService;
using Renlerix.Status;
using Renlerix.Target;
using Xunit;

namespace Renlerix.Tests
{
	/// <summary>
	/// The service's side: its remoting server, services and one output agent joined as the
	/// service joins them, with a three-item Lyric playlist loaded.
	/// </summary>
	public class PlaylistServiceHost : MarshalByRefObject
	{
		/// <summary>
		/// The agent lives in the host's domain; Commands() copies its list out for the test.
		/// </summary>
		private readonly RecordingAgent mAgent = new RecordingAgent();

		/// <summary>
		/// The agent's channels are registered before the server starts and the services are
		/// exposed. Every item targets channel 1, which is the channel this agent defines.
		/// </summary>
		public void Start(string playlistId)
		{
			BaseRemotingServer server = new BaseRemotingServer("iSQService");
			SystemDefiner.SetAsPrototype();
			ChannelRegistry.Instance.RegisterAgentChannels(mAgent);
			server.StartServer();
			RemotingServiceProvider.ExposeToRemoting(server);
			CommandService.ExposeToRemoting(server);
			PlaylistRemoteService.ExposeToRemoting(server);
			PlaylistServiceMO service = PlaylistServiceMO.GetInstanceFromMORepo();

			// Three items, item1 to item3, each on channel 1 with messages story1 to story3.
			IPlaylist playlist = service.CreatePlaylist(playlistId);
			for (int i = 1; i <= 3; i++)
			{
				LyricPlaylistItem item = new LyricPlaylistItem(new LyricMessage("story" + i), "item" + i);
				item.ChangeTarget(LyricTargetDefiner.GetTargetDefiner("1"));
				playlist.UpdateItem(item);
			}
			service.LoadPlaylist(playlist);
		}

		public string[] Commands()
		{
			// Locks the same list the agent locks, so the copy is not taken mid-update; the array
			// crosses the domain boundary by value.
			lock (mAgent.Commands)
				return mAgent.Commands.ToArray();
		}
	}

	/// <summary>
	/// Plays Lyric channel 1: records what the service sends and reports the item states a
	/// renderer would.
	/// </summary>
	public class RecordingAgent : MarshalByRefObject, ITargetAgent
	{
		/// <summary>
		/// Each entry is the command name and the item ID, such as "Take item1". This list is also
		/// the lock for both fields.
		/// </summary>
		public readonly List<string> Commands = new List<string>();
		private readonly Dictionary<string, string> mStatuses = new Dictionary<string, string>();
		private readonly TargetDefiner[] mTargets = { LyricTargetDefiner.GetTargetDefiner("1") };

		public event BoolStringDelegate TargetAvailable;
		public event EventHandler DataUpdated;

		/// <summary>
		/// args[0] must be the playlist item. Take maps to Started, Stop to Aborted, and any other
		/// command, such as EffectLoad, to Loaded. DataUpdated is raised after the lock is
		/// released.
		/// </summary>
		public void SubmitCommand(string commandName, params object[] args)
		{
			string id = ((IPlaylistItem)args[0]).ID;
			lock (Commands)
			{
				Commands.Add(commandName + " " + id);
				mStatuses[id] = commandName == "Take" ? "Started" : commandName == "Stop" ? "Aborted" : "Loaded";
			}
			DataUpdated?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// Ignores the channel and the counter and returns a copy of every status, so the caller
		/// does not share the live dictionary.
		/// </summary>
		public Dictionary<string, string> GetItemStatuses(int channel, int yourUpdateCounter)
		{
			lock (Commands)
				return new Dictionary<string, string>(mStatuses);
		}

		public TargetDefiner[] GetTargetDefinitions() { return mTargets; }
		public bool SetAgentPlaylist(string uniqueChannelName, IPlaylist thePlaylist) { return true; }
		public Dictionary<string, IStatus> GetUnavailableItems(string playlistID) { return null; }
		/// <summary>
		/// The members below throw, so any call to them would fail the flow under test.
		/// </summary>
		public void Take(IPlaylistItem theItem) { throw new NotSupportedException(); }
		public void Take(IPlaylistItem theItem, string theInEffect, string theOutEffect, int inDuration, int outDuration) { throw new NotSupportedException(); }
		public void Stop(IPlaylistItem theItem) { throw new NotSupportedException(); }
		public void SpecificStop(IPlaylistItem theItem) { throw new NotSupportedException(); }
		public void Unpause(IPlaylistItem theItem, int count) { throw new NotSupportedException(); }
		public bool LoadItem(IPlaylistItem item) { throw new NotSupportedException(); }
		public TargetDefiner GetTargetDefinerByChannelName(string uniqueChannelName) { throw new NotSupportedException(); }
		public Renlerix.Asset.IAssetStatusObserver CreateAssetStatusObserver(string uniqueChannelName) { throw new NotSupportedException(); }
		public bool StartPluginApplication() { throw new NotSupportedException(); }
		public int GetUpdateCounter(int channel) { throw new NotSupportedException(); }
		public void ClosePlugin() { throw new NotSupportedException(); }
		public ArrayList GetChannels() { throw new NotSupportedException(); }
		public List<string> GetSceneTransitions(string itemId, int channel) { throw new NotSupportedException(); }
		public void ActivateTransition(string itemId, string transitionName, int channel) { throw new NotSupportedException(); }
		public string ActiveTransition(string itemId, int channel) { throw new NotSupportedException(); }
		public string GetSceneName(string itemId, int channel) { throw new NotSupportedException(); }
		public string GetSceneDesc(string itemId, int channel) { throw new NotSupportedException(); }
		public Guid TargetAgentName { get { throw new NotSupportedException(); } }
		public MemoryStream GetOutputTypeBitmap() { throw new NotSupportedException(); }
		public string GetTargetAgentNameAsString() { throw new NotSupportedException(); }
		public string GetDisplayName() { throw new NotSupportedException(); }
		public object SubmitQuery(string queryName, object[] args) { throw new NotSupportedException(); }
	}

	/// <summary>
	/// A viewer's side: the playlist service through its remoting proxy, commands through the
	/// command factory the loaded playlist's state carries.
	/// </summary>
	public class PlaylistClient : ClientSide
	{
		private IPlaylistService mService;

		public void Connect(int serverPort)
		{
			Start(serverPort);
			mService = (IPlaylistService)Activator.GetObject(typeof(IPlaylistService),
				RemotingHelper.GetTcpUrl("127.0.0.1", serverPort, PlaylistUtility.PlaylistServiceDefiner.ServiceName));
		}

		/// <summary>
		/// The command factory is read from the playlist's loaded state on each call. The command
		/// goes to that factory's queue on the server system, and the command's final state is
		/// returned.
		/// </summary>
		public CommandState Send(string playlistId, string commandId, string itemId)
		{
			ICommandServiceFactory factory = mService.GetLoadedPlaylistState(playlistId).CommandFactory;
			PlaylistTransportCommand command = new PlaylistTransportCommand(commandId) { PlaylistId = playlistId };
			command.SetCommandID(commandId, itemId);
			return new CommandServiceAgent(factory.CommandQueueID, CommandUtility.CreateServiceDefiner(mServerSystem)).SubmitCommand(command).CommandState;
		}

		/// <summary>
		/// The playlist's channel and each item's output state, item state and cursor mark, as the
		/// service reports them, once they are as expected or the deadline passes.
		/// </summary>
		public string WaitForStates(string playlistId, string expected)
		{
			string states = null;
			// Polls every 50 ms for up to 10 seconds and returns the last string read, matched or
			// not, so a failed assertion shows what was seen.
			for (DateTime deadline = DateTime.Now.AddSeconds(10); states != expected && DateTime.Now < deadline; Thread.Sleep(50))
			{
				OperationState playlistState = (OperationState)mService.GetPlaylistOperationState(playlistId);
				// Each item becomes output/item state/cursor. A missing item state or cursor mark
				// leaves an empty part, as in NoStateStatus//Next Item.
				states = "channel " + playlistState.Channel + ": " + string.Join(", ", mService.GetPlaylistStatuses(playlistId).Cast<PlaylistItemStatus>().Select(s =>
					s.GetStatus(OutputState.OutputStateStatusCollection.ID, OutputState.OutputStateStatusTypeId).Name + "/" + s.ItemStateStatus?.Name
					+ "/" + s.GetStatus(PlaylistItemStatus.PlaylistStatusCollectionID, PlaylistItemStatus.PlaylistStatusID)?.Name));
			}
			return states;
		}
	}

	public class PlaylistServiceTests
	{
		[Fact]
		public void TransportCommandsReachTheAgentAndItsStatesReadBackRemotely()
		{
			int port = RemotingFixture.FreePort();
			AppDomain serverDomain = RemotingFixture.NewDomain("playlist-service", port);
			AppDomain clientDomain = RemotingFixture.NewDomain("playlist-viewer", RemotingFixture.FreePort());
			try
			{
				// Both types derive from MarshalByRefObject, so each call through host and client
				// runs in that object's own domain.
				PlaylistServiceHost host = (PlaylistServiceHost)serverDomain.CreateInstanceAndUnwrap(typeof(PlaylistServiceHost).Assembly.FullName, typeof(PlaylistServiceHost).FullName);
				host.Start("rundown");
				PlaylistClient client = (PlaylistClient)clientDomain.CreateInstanceAndUnwrap(typeof(PlaylistClient).Assembly.FullName, typeof(PlaylistClient).FullName);
				client.Connect(port);

				// The first take cues item1; once it is loaded the next take airs it and cues item2.
				Assert.Equal(CommandState.Completed, client.Send("rundown", PlaylistTransportCommand.TakeCommand, "item1"));
				// item1 is loaded and current, item2 is marked next, and item3 has neither.
				string loaded = "channel 1: LoadedStatus/Loaded/Current Item, NoStateStatus//Next Item, NoStateStatus//";
				Assert.Equal(loaded, client.WaitForStates("rundown", loaded));
				Assert.Equal(CommandState.Completed, client.Send("rundown", PlaylistTransportCommand.TakeCommand, "item1"));
				// item1 airs and loses its mark; item2, loaded by the second take, is now current,
				// and item3 is next.
				string onAir = "channel 1: OnAirStatus/Started/, LoadedStatus/Loaded/Current Item, NoStateStatus//Next Item";
				Assert.Equal(onAir, client.WaitForStates("rundown", onAir));
				Assert.Equal(CommandState.Completed, client.Send("rundown", PlaylistTransportCommand.StopCommand, "item1"));
				string stopped = "channel 1: NoStateStatus/Started/, LoadedStatus/Loaded/Current Item, NoStateStatus//Next Item";
				Assert.Equal(stopped, client.WaitForStates("rundown", stopped));
				// The first take sent only EffectLoad item1. The second sent Take item1 and then
				// EffectLoad item2, and the stop sent Stop item1.
				Assert.Equal(new[] { "EffectLoad item1", "Take item1", "EffectLoad item2", "Stop item1" }, host.Commands());
			}
			finally
			{
				// The client domain is unloaded first, then the server's.
				AppDomain.Unload(clientDomain);
				AppDomain.Unload(serverDomain);
			}
		}
	}
}
