using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using Renlerix.Asset;
using Renlerix.Command;
using Renlerix.Command.CommandClient;
using Renlerix.Communications;
using Renlerix.Communications.Remoting;
using Renlerix.Communications.Services;
using Renlerix.Isq.HealthStatusLib;
using Renlerix.Isq.Utilities.Macros;
using Renlerix.Lyric;
using Renlerix.Lyric.Playlist;
using Renlerix.Playlist;
using Renlerix.Status;
using Renlerix.Utility.Options;

namespace ViewerClient
{
	/// <summary>
	/// The viewer's part over remoting: the service's playlist service (IPlaylistService) for
	/// playlists, ingest, macros and health, its command queue for take and stop.
	/// </summary>
	public class Program
	{
		private const string QueueID = "iSQ Service Command Queue";
		// The item option the playlist service reads an item's load effect from.
		private const string EffectOptionId = "6e4c8196-925f-41cf-a216-03c1c87014df";
		private const string Usage = "usage: ViewerClient [-p servicePort] list | channels | ingest <channel> <items> [sceneFile [effect]] | take | stop | unpause <playlistId> [itemId]"
			+ " | macros | macro <macroId> <channel> | health | ingest-off | ingest-on | reload <playlistId>";

		private static SystemDefiner sService;
		private static IPlaylistService sPlaylists;

		public static int Main(string[] args)
		{
			int port = Convert.ToInt32(ConfigurationManager.AppSettings["ServicePort"] ?? "5005");
			int first = 0;
			if (args.Length > 1 && args[0] == "-p")
			{
				port = Convert.ToInt32(args[1]);
				first = 2;
			}
			if (args.Length <= first)
			{
				Console.WriteLine(Usage);
				return 1;
			}
			string[] a = new string[args.Length - first];
			Array.Copy(args, first, a, 0, a.Length);

			// This process serves the command client, on which the command service calls back.
			BaseRemotingServer server = new BaseRemotingServer("iSQ Viewer");
			SystemDefiner.SetAsPrototype();
			server.StartServer();
			RemotingServiceProvider.ExposeToRemoting(server);
			CommandClientService.ExposeToRemoting(server);

			Connection connection = new Connection(ConfigurationManager.AppSettings["ServiceAddress"] ?? "localhost", AddressType.ServerName);
			connection.Port = port;
			sService = new SystemDefiner(connection);
			RemotingServiceProviderFactory provider = new RemotingServiceProviderFactory();
			provider.SetConnection(connection);
			ServiceManagerMO.Instance.RegisterServiceProvider(provider);
			sPlaylists = (IPlaylistService)new RemotingServiceFactory(typeof(IPlaylistService), PlaylistUtility.CreateServiceDefiner(sService)).GetService();

			try
			{
				switch (a[0])
				{
					case "list": List(); break;
					case "channels": foreach (object channel in sPlaylists.GetAllChannelsAvailable()) Console.WriteLine(channel); break;
					case "ingest": Ingest(a[1], Convert.ToInt32(a[2]), a.Length > 3 ? Path.GetFullPath(a[3]) : null, a.Length > 4 ? a[4] : null); break;
					case "take": Submit(a[1], PlaylistTransportCommand.TakeCommand, a.Length > 2 ? a[2] : null); break;
					case "stop": Submit(a[1], PlaylistTransportCommand.StopCommand, a.Length > 2 ? a[2] : null); break;
					case "unpause": Submit(a[1], PlaylistTransportCommand.UnpauseCommand, a.Length > 2 ? a[2] : null); break;
					case "macros": foreach (Macro macro in sPlaylists.AvailableMacros) Console.WriteLine(macro.ID + "  " + macro.Name + "  " + macro.Description); break;
					case "macro": RunMacro(a[1], Convert.ToInt32(a[2])); break;
					case "health": Health(); break;
					case "ingest-off": sPlaylists.EnableIngestPlugins(false); Console.WriteLine("offline mode: " + sPlaylists.GetIngestPluginState()); break;
					case "ingest-on": sPlaylists.EnableIngestPlugins(true); Console.WriteLine("offline mode: " + sPlaylists.GetIngestPluginState()); break;
					case "reload": sPlaylists.ReLoadPlaylist(a[1]); break;
					default: Console.WriteLine(Usage); return 1;
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine("failed: " + ex.Message);
				return 2;
			}
			return 0;
		}

		/// <summary>
		/// The loaded playlists with their channel, operation state, items, targets and take stages.
		/// </summary>
		private static void List()
		{
			foreach (IPlaylist bare in sPlaylists.PlaylistsWithoutItems)
			{
				ILoadedPlaylistState state = sPlaylists.GetLoadedPlaylistState(bare.ID);
				IOperationState operation = state.CurrentOperationState;
				Console.WriteLine("{0}  \"{1}\"  channel {2}  {3}", bare.ID, bare.Name, sPlaylists.GetChannelByPlaylistId(bare.ID), operation.Status);
				// Targets don't travel with a playlist; the channel above is the one the service
				// reads from its items' targets.
				IList statuses = sPlaylists.GetPlaylistStatuses(bare.ID);
				Dictionary<string, OptionCollection> options = sPlaylists.GetOptionsForPlaylist(bare.ID);
				for (int i = 0; i < state.Playlist.NumItems; i++)
				{
					IPlaylistItem item = state.Playlist[i];
					PlaylistItemStatus status = i < statuses.Count ? statuses[i] as PlaylistItemStatus : null;
					Console.WriteLine("  {0}  \"{1}\"  channel {2}  options {3}  stage {4} / next {5}  {6}  {7}  {8}", item.ID, item.BaseObjectName, item.PhysicalChannel,
						options.ContainsKey(item.ID) ? options[item.ID].Count : 0, Stage(status == null ? null : status.CurrentTakeStage), Stage(status == null ? null : status.NextTakeStage),
						Stage(Mark(status, OutputState.OutputStateStatusCollection.ID, OutputState.OutputStateStatusTypeId)),
						Stage(Mark(status, PlaylistItemStatus.PlaylistStatusCollectionID, PlaylistItemStatus.PlaylistStatusID)),
						Available(Mark(status, AssetStatus.AssetStatusID, AssetStatus.AssetStatusTypeID)));
				}
			}
		}

		private static string Stage(IStatus stage)
		{
			return stage == null || String.IsNullOrEmpty(stage.Name) ? "-" : stage.Name;
		}

		/// <summary>
		/// The service marks only the items its output plugin can't find (while their playlist is
		/// active); an item without a mark counts as available.
		/// </summary>
		private static string Available(IStatus asset)
		{
			return asset == null ? AssetStatus.AvailableStatus.Name : asset.Name;
		}

		private static IStatus Mark(PlaylistItemStatus status, string collectionId, string typeId)
		{
			return status == null ? null : status.GetStatus(collectionId, typeId);
		}

		/// <summary>
		/// Sends a playlist of Lyric items on the channel for ingest; the native plugin gives them
		/// their targets. With a scene file, every item plays that scene; with an effect (an alias of
		/// the Lyric plugin's effect map), every item loads with it.
		/// </summary>
		private static void Ingest(string channel, int count, string sceneFile, string effect)
		{
			Playlist playlist = new Playlist(Guid.NewGuid().ToString(), PlaylistUtility.CreateServiceDefiner(sService));
			playlist.Name = "Viewer playlist " + DateTime.Now.ToString("HH:mm:ss");
			for (int i = 0; i < count; i++)
			{
				LyricMessage message = new LyricMessage(Guid.NewGuid().ToString());
				if (sceneFile != null)
					message.Filename = sceneFile;
				LyricPlaylistItem item = new LyricPlaylistItem(message);
				item.BaseObjectName = "Message " + (i + 1);
				item.PhysicalChannel = Convert.ToInt32(channel);
				item.MasterPlaylistPosition = i;
				playlist.AddItemsNoTargetChecks(new object[] { item });
			}
			sPlaylists.IngestData(playlist, null, null);
			// An item's options don't travel with it; they are sent as an edit of each item.
			for (int i = 0; effect != null && i < count; i++)
			{
				StringOption option = new StringOption(new Guid(EffectOptionId));
				option.SetValue(effect);
				OptionCollection options = new OptionCollection();
				options.AddOption(option);
				sPlaylists.IngestData(playlist, playlist[i], new Dictionary<string, OptionCollection> { { playlist[i].ID, options } });
			}
			Console.WriteLine("sent " + playlist.ID + " with " + count + " items; loaded: " + sPlaylists.HasPlaylist(playlist.ID));
		}

		/// <summary>
		/// A transport command on an item through the service's command queue; blocks until it
		/// completes. Without an item, take takes the item the playlist's cursor marks "Current Item"
		/// (the service keeps its cursor in these marks, not in the operation state's indices) and
		/// stop and unpause act on the item on air, else the marked one.
		/// </summary>
		private static void Submit(string playlistId, string commandId, string itemId)
		{
			string marked = null;
			foreach (PlaylistItemStatus item in itemId == null ? sPlaylists.GetPlaylistStatuses(playlistId) : new ArrayList())
			{
				IStatus mark = Mark(item, PlaylistItemStatus.PlaylistStatusCollectionID, PlaylistItemStatus.PlaylistStatusID);
				IStatus output = Mark(item, OutputState.OutputStateStatusCollection.ID, OutputState.OutputStateStatusTypeId);
				if (commandId != PlaylistTransportCommand.TakeCommand && output != null && output.ID == OutputState.OnAirId)
					itemId = itemId ?? item.Location.PlaylistItemID;
				if (mark != null && mark.ID == PlaylistItemStatus.CurrentID)
					marked = item.Location.PlaylistItemID;
			}
			itemId = itemId ?? marked;
			CommandServiceAgent agent = new CommandServiceAgent(QueueID, CommandUtility.CreateServiceDefiner(sService));
			PlaylistTransportCommand command = new PlaylistTransportCommand(commandId);
			ILoadedPlaylistState state = sPlaylists.GetLoadedPlaylistState(playlistId);
			ArrayList unpaused = new ArrayList();
			for (int i = 0; i < state.Playlist.NumItems; i++)
				if (state.Playlist[i].ID == itemId)
					unpaused.Add(state.Playlist[i]);
			command.SetCommandID(commandId, commandId == PlaylistTransportCommand.UnpauseCommand ? (object)unpaused : itemId);
			command.PlaylistId = playlistId;
			CommandStatus status = agent.SubmitCommand(command);
			Console.WriteLine(command + " " + playlistId + " item " + itemId + ": " + status.CommandState);
		}

		private static void RunMacro(string id, int channel)
		{
			foreach (Macro macro in sPlaylists.AvailableMacros)
			{
				if (macro.ID == id)
				{
					sPlaylists.ExecuteMacro(macro, channel);
					Console.WriteLine("ran " + macro.Name + " on channel " + channel);
					return;
				}
			}
			Console.WriteLine("no macro " + id);
		}

		private static void Health()
		{
			Console.WriteLine("status version " + sPlaylists.GetHMSStatusVersion() + ", offline mode " + sPlaylists.GetIngestPluginState());
			foreach (HealthStatus status in sPlaylists.GetHMSStatuses())
			{
				Console.WriteLine(status.SystemGroupName + "  " + status.ObjectName + "  " + status.CurrentHealthState);
				foreach (HealthMessage message in status.Messages)
					Console.WriteLine("  " + message.State + ": " + message.Message);
			}
		}
	}
}
