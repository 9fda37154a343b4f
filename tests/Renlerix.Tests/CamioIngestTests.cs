/*
 * Tests the CAMIO ingest from the listener to the playlist service. BMML text is translated into
 * running orders and playlists, cut into messages on end tags by the TCP listener, and passed
 * through CamioPlaylistService to its handlers or into the playlist service. The helpers build
 * BMML from Data/sample.bmml with a chosen moniker and version, take free loopback ports, start a
 * service that collects playlists into a locked list, and poll for conditions. One test drives the
 * plugin in another AppDomain through the CamioServiceSide proxy. Tests share static state
 * (LastHeartbeatTimestamp, PluginConfiguration.Instance, PlaylistHelper.LocalService), so they set
 * what they rely on first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using IsqCamioIngestPlugin;
using Renlerix.Camio;
using Renlerix.Camio.ListenerService;
using Renlerix.Camio.Playlist.Translation;
using Renlerix.Isq.HealthStatusLib;
using Renlerix.Isq.Plugin.IngestPlugin;
using Renlerix.Isq.Service.Plugins.CamioIngestion.Configuration;
using Renlerix.Isq.Service.Plugins.CamioIngestion.Model;
using Renlerix.Lyric.Playlist;
using Renlerix.Playlist;
using Renlerix.Playlist.PlaylistService;
using Renlerix.Utility.Options.Translation;
using Xunit;

namespace Renlerix.Tests
{
	/// <summary>
	/// The service's side of the CAMIO ingest, in an AppDomain whose config file gives its
	/// CamioPort: the plugin under the ingest manager, joined to the playlist service as the
	/// service joins them. Like the status window, it takes a moment for each line it shows.
	/// </summary>
	public class CamioServiceSide : MarshalByRefObject
	{
		/// <summary>
		/// Start wires this instance's events, and Close closes the same instance.
		/// </summary>
		private readonly IsqCamioIngest mPlugin = new IsqCamioIngest();
		/// <summary>
		/// Counts ReceivedMultipleData events, so a test can tell how many playlist groups arrived
		/// together; the test reads it through the proxy.
		/// </summary>
		public int Groups;

		/// <summary>
		/// Joins the plugin to the playlist service. Single playlists and groups are loaded into
		/// the service. Messages not starting with "@" block for 300 ms. OpenPlugin is called only
		/// after every handler is attached.
		/// </summary>
		public void Start()
		{
			PlaylistServiceMO service = PlaylistServiceMO.GetInstanceFromMORepo();
			IngestPluginManager manager = new IngestPluginManager(new List<IIngestPlugin> { mPlugin });
			// The manager's EnableAllPlugins handles the service's ingest state changes.
			service.IngestStateChanged += manager.EnableAllPlugins;
			mPlugin.ReceivedData += (sender, data) => service.LoadPlaylist((IPlaylist)data);
			mPlugin.ReceivedMultipleData += (sender, data) => { Groups++; foreach (IPlaylist p in data) service.LoadPlaylist(p); };
			mPlugin.OutputMessage += (sender, text) => { if (!text.StartsWith("@")) Thread.Sleep(300); };
			mPlugin.OpenPlugin();
		}

		/// <summary>
		/// This runs in the plugin's domain, so it switches the service instance that Start wired,
		/// not one in the test's domain.
		/// </summary>
		public void EnableIngest(bool enabled)
		{
			PlaylistServiceMO.GetInstanceFromMORepo().EnableIngestPlugins(enabled);
		}

		/// <summary>
		/// Counts the item statuses the service holds for the playlist; a null list counts as 0.
		/// </summary>
		public int Items(string playlistId)
		{
			IList statuses = PlaylistServiceMO.GetInstanceFromMORepo().GetPlaylistStatuses(playlistId);
			return statuses == null ? 0 : statuses.Count;
		}

		public int StoredVersion(string moniker)
		{
			return PlaylistHelper.LocalService.GetStoredVerNumber(moniker);
		}

		public void Close()
		{
			mPlugin.ClosePlugin();
		}
	}

	/// <summary>
	/// The CAMIO ingest: BMML translation, the listener's framing, the empty-running-order delay.
	/// </summary>
	public class CamioIngestTests
	{
		/// <summary>
		/// Substitutes the moniker for NEWS-1800 and the version for version="1". For example,
		/// Sample("TR-1", 4) gives playlists TR-1-GFX and TR-1-CLIPS at version 4.
		/// </summary>
		private static string Sample(string moniker, int version, bool empty = false)
		{
			string bmml = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "sample.bmml"))
				.Replace("NEWS-1800", moniker).Replace("version=\"1\"", "version=\"" + version + "\"");
			// Both self-closing and paired items are removed. Singleline lets .*? cross line
			// breaks, and the lazy match stops at the nearest </item>, so items go one by one.
			if (empty)
			{
				// Keep the playlists, drop every item.
				bmml = System.Text.RegularExpressions.Regex.Replace(bmml, "<item [^>]*/>|<item [^>]*>.*?</item>", "",
					System.Text.RegularExpressions.RegexOptions.Singleline);
			}
			return bmml;
		}

		/// <summary>
		/// Binding to port 0 makes the OS pick a free loopback port, which is read and then
		/// released for the caller.
		/// </summary>
		private static int FreePort()
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		/// <summary>
		/// Creates PlaylistHelper.LocalService only if none exists yet. Builds a UTF-8 Server and a
		/// CamioPlaylistService whose handler appends each playlist to received and returns true.
		/// Waits at most 5 s for ServerStarted, and returns either way.
		/// </summary>
		private static CamioPlaylistService StartService(int port, List<IPlaylist> received)
		{
			if (PlaylistHelper.LocalService == null)
				PlaylistHelper.LocalService = new Renlerix.Playlist.PlaylistServer.PlaylistRemoteService();
			Server server = new Server("CAMIO test", port, Encoding.UTF8.GetDecoder());
			// A message is cut after either end tag, so a hello and a whole BMML document each
			// make one message.
			server.AddEndTag("</hello>");
			server.AddEndTag("</bmml:bmml>");
			ManualResetEvent listening = new ManualResetEvent(false);
			server.ServerStarted += (sender, e) => listening.Set();
			CamioPlaylistService service = new CamioPlaylistService(server);
			// received is locked here and wherever tests poll its count.
			service.ReceivedPlaylistEvent += p => { lock (received) received.Add(p); return true; };
			service.Start();
			listening.WaitOne(5000);
			return service;
		}

		/// <summary>
		/// Polls every 50 ms until the condition holds or time runs out. It then evaluates the
		/// condition once more, so the result reflects the final state. For example, 5000 ms allows
		/// about 100 polls.
		/// </summary>
		private static bool WaitFor(Func<bool> condition, int milliseconds)
		{
			DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
			while (!condition() && DateTime.Now < end)
				Thread.Sleep(50);
			return condition();
		}

		[Fact]
		public void BmmlBecomesPlaylistsWithItemsOnTheirChannels()
		{
			BmmlTranslator translator = new BmmlTranslator(new OptionCollectionTranslator(
				typeof(CamioPlaylistService).Assembly.GetManifestResourceStream("CamioTranslation.xml")));
			int version;
			ActiveRunningOrder header;

			// The out version reads back 4, and the header carries the running order's caption.
			var parsed = translator.Translate(Sample("TR-1", 4), out version, out header);

			Assert.IsType<RunningOrder>(parsed);
			Assert.Equal(4, version);
			Assert.Equal("News at Six", header.Caption);
			IPlaylist[] playlists = parsed.Playlists.ToArray();
			// Playlists come out in document order, each tagged with the moniker as
			// RunningOrderId.
			Assert.Equal(new[] { "TR-1-GFX", "TR-1-CLIPS" }, playlists.Select(p => p.ID));
			Assert.All(playlists, p => Assert.Equal("TR-1", p.RunningOrderId));
			LyricPlaylistItem strap = (LyricPlaylistItem)playlists[0][0];
			Assert.Equal("8f0c1b2a-0001-4c5d-9e10-000000000001", strap.ID);
			Assert.Equal(1, strap.MasterPlaylistPosition);
			Assert.Equal("STORY-1", strap.StoryId);
			Assert.Equal(2, playlists[0].NumItems);
			Assert.Equal(2, ((LyricPlaylistItem)playlists[1][0]).PhysicalChannel);

			Assert.IsType<EmptyRunningOrder>(translator.Translate(Sample("TR-2", 1, true), out version, out header));
			Assert.ThrowsAny<Exception>(() => translator.Translate("<bmml:bmml xmlns:bmml=\"urn:isq:bmml\"><runningOrder", out version, out header));
		}

		[Fact]
		public void ListenerFramesTwoMessagesOnOneConnectionAndASplitEndTag()
		{
			// The first write holds the hello and the BMML up to "</bmm", the first five
			// characters of its end tag. The rest follows 300 ms later, so the listener must keep
			// the partial tag and join it with the next read.
			int port = FreePort();
			List<IPlaylist> received = new List<IPlaylist>();
			CamioPlaylistService service = StartService(port, received);
			try
			{
				// Cleared so the heartbeat assertion below can pass only if these messages set it
				// again.
				IsqCamioIngest.LastHeartbeatTimestamp = DateTime.MinValue;
				string bmml = Sample("FR-1", 1);
				int split = bmml.IndexOf("</bmml:bmml>") + 5;
				using (TcpClient client = new TcpClient("127.0.0.1", port))
				{
					NetworkStream stream = client.GetStream();
					byte[] first = Encoding.UTF8.GetBytes("<hello>camio</hello>" + bmml.Substring(0, split));
					stream.Write(first, 0, first.Length);
					Thread.Sleep(300);
					byte[] rest = Encoding.UTF8.GetBytes(bmml.Substring(split));
					stream.Write(rest, 0, rest.Length);

					// Two playlists, GFX and CLIPS, show that the split document was framed as
					// one.
					Assert.True(WaitFor(() => { lock (received) return received.Count == 2; }, 5000));
					Assert.True(IsqCamioIngest.LastHeartbeatTimestamp > DateTime.Now.AddMinutes(-1));

					// The request goes back on the same connection.
					service.RequestRunningOrder();
					// One read of up to 256 bytes must hold exactly RunningOrderRequest.
					byte[] reply = new byte[256];
					int count = stream.Read(reply, 0, reply.Length);
					Assert.Equal(CamioPlaylistService.RunningOrderRequest, Encoding.UTF8.GetString(reply, 0, count));
				}
			}
			finally
			{
				// Runs even when an assertion fails, so the listener is stopped.
				service.Stop();
			}
		}

		/// <summary>
		/// Ingest off and on again stops one listener while another has started; a listener is
		/// also stopped and started again on its own.
		/// </summary>
		[Fact]
		public void StoppingAListenerLeavesAnotherAndItsOwnRestartAccepting()
		{
			int firstPort = FreePort(), secondPort = FreePort();
			Server first = new Server("first", firstPort, null), second = new Server("second", secondPort, null);
			// Both servers share these AutoResetEvents, so each wait consumes the one signal from
			// the latest Start or Stop. That is why each Start is awaited before the next server
			// starts.
			AutoResetEvent started = new AutoResetEvent(false), stopped = new AutoResetEvent(false);
			int messages = 0;
			foreach (Server server in new[] { first, second })
			{
				server.AddEndTag("</hello>");
				server.ServerStarted += (sender, e) => started.Set();
				server.ServerStopped += (sender, e) => stopped.Set();
				// The test thread reads the count while the servers' handlers raise it, hence
				// Interlocked.
				server.MessageReceived += data => Interlocked.Increment(ref messages);
				server.Start();
				Assert.True(started.WaitOne(5000));
			}
			// Connects, sends one hello, and reports whether the message count rose within 3 s.
			Func<int, bool> accepts = port =>
			{
				int before = messages;
				using (TcpClient client = new TcpClient("127.0.0.1", port))
				{
					byte[] hello = Encoding.UTF8.GetBytes("<hello>camio</hello>");
					client.GetStream().Write(hello, 0, hello.Length);
					return WaitFor(() => messages > before, 3000);
				}
			};

			// Stopping first must leave second accepting. Second is then stopped and started again
			// to show that a listener restarts on its port.
			first.Stop();
			Assert.True(stopped.WaitOne(5000));
			Assert.True(accepts(secondPort));
			second.Stop();
			Assert.True(stopped.WaitOne(5000));
			second.Start();
			Assert.True(started.WaitOne(5000));
			Assert.True(accepts(secondPort));
			second.Stop();
		}

		/// <summary>
		/// CAMIO is at version 8 of a loaded version 6 while ingest goes off and on: what it
		/// resends while off is not loaded and not kept, what it resends on enabling comes in as
		/// the one group the ingest manager waits for.
		/// </summary>
		[Fact]
		public void RunningOrderResentWhenIngestComesBackOnIsLoaded()
		{
			int port = FreePort();
			// The new domain's config gives CamioPort, and another free port goes to
			// RemotingFixture.NewDomain for the domain itself.
			AppDomain domain = RemotingFixture.NewDomain("camio", FreePort(), "<add key=\"CamioPort\" value=\"" + port + "\"/>");
			CamioServiceSide side = (CamioServiceSide)domain.CreateInstanceAndUnwrap(typeof(CamioServiceSide).Assembly.FullName, typeof(CamioServiceSide).FullName);
			side.Start();
			try
			{
				string current = Sample("OO-1", 6);
				using (TcpClient client = new TcpClient("127.0.0.1", port))
				{
					NetworkStream stream = client.GetStream();
					// send reads current when called, so the resend thread sends whichever version
					// the test has set by then.
					Action send = () => { byte[] bmml = Encoding.UTF8.GetBytes(current); stream.Write(bmml, 0, bmml.Length); };
					send();
					// CAMIO sends its running order again whenever asked, until the connection closes.
					new Thread(() =>
					{
						try
						{
							byte[] request = new byte[256];
							while (stream.Read(request, 0, request.Length) > 0)
								send();
						}
						catch (Exception)
						{
						}
					}) { IsBackground = true }.Start();
					// Two GFX items mean version 6 was loaded.
					Assert.True(WaitFor(() => side.Items("OO-1-GFX") == 2, 5000));

					// Version 8 has a third item.
					string next = Sample("OO-1", 8);
					// The first </playlist> closes the GFX playlist, so the new item becomes its
					// third, at position 3.
					current = next.Insert(next.IndexOf("</playlist>"), "<item id=\"8f0c1b2a-0001-4c5d-9e10-000000000003\" position=\"3\" name=\"Late\" />");
					side.EnableIngest(false);
					// Allows anything sent while ingest is off to be handled before the checks.
					Thread.Sleep(1500);
					Assert.Equal(2, side.Items("OO-1-GFX"));
					Assert.Equal(6, side.StoredVersion("OO-1"));

					side.EnableIngest(true);
					Assert.True(WaitFor(() => side.Items("OO-1-GFX") == 3, 5000));
					// Groups of 1 shows that version 8 came as a single ReceivedMultipleData
					// group.
					Assert.Equal(1, side.Groups);
				}
			}
			finally
			{
				// The plugin is closed before its domain is unloaded.
				side.Close();
				AppDomain.Unload(domain);
			}
		}

		/// <summary>
		/// The notifier ticks while an inactive running order's playlists are being loaded: both
		/// still end up unavailable, and stay so when a newer inactive version comes.
		/// </summary>
		[Fact]
		public void InactiveRunningOrderLoadedAfterANotifierTickIsUnavailable()
		{
			// While afterTick is true, each playlist handler sleeps 2.5 s before loading. This
			// lets the AvailablePlaylistNotifier tick while the inactive running order is still
			// being loaded. Version 2 arrives with no delay and is checked at once.
			List<IPlaylist> received = new List<IPlaylist>();
			CamioPlaylistService service = StartService(FreePort(), received);
			PlaylistServiceMO playlists = PlaylistServiceMO.GetInstanceFromMORepo();
			bool afterTick = true;
			// This handler runs alongside the collecting one that StartService added.
			service.ReceivedPlaylistEvent += p => { if (afterTick) Thread.Sleep(2500); playlists.LoadPlaylist(p); return true; };
			AvailablePlaylistNotifier notifier = new AvailablePlaylistNotifier(service);
			notifier.Start();
			try
			{
				// The sample is made inactive by replacing active="true" with "false".
				service.ProcessBmml(new UnparsedRunningOrder(Sample("IA-1", 1).Replace("active=\"true\"", "active=\"false\"")));
				Func<IPlaylist[]> loaded = () => playlists.PlaylistsWithoutItems.Cast<IPlaylist>().Where(p => p.RunningOrderId == "IA-1").ToArray();
				Assert.Equal(2, loaded().Length);
				Assert.True(WaitFor(() => loaded().All(p => !p.Available), 5000));

				afterTick = false;
				service.ProcessBmml(new UnparsedRunningOrder(Sample("IA-1", 2).Replace("active=\"true\"", "active=\"false\"")));
				Assert.All(loaded(), p => Assert.False(p.Available));
			}
			finally
			{
				notifier.Stop();
				service.Stop();
			}
		}

		[Fact]
		public void HealthWorsensTheLongerHeartbeatsStayAway()
		{
			IsqCamioIngest plugin = new IsqCamioIngest();
			IsqCamioIngest.LastHeartbeatTimestamp = DateTime.Now.AddSeconds(-60);
			// A heartbeat 60 s old gives Warning as the last health message, and one 100 s old
			// gives Error.
			Assert.Equal(HealthStatus.HealthState.Warning, plugin.HealthReport.Messages.Last().State);
			IsqCamioIngest.LastHeartbeatTimestamp = DateTime.Now.AddSeconds(-100);
			Assert.Equal(HealthStatus.HealthState.Error, plugin.HealthReport.Messages.Last().State);
		}

		[Fact]
		public void EmptyRunningOrderIsHeldForTheDelayUnlessItemsArriveFirst()
		{
			// Empty running orders are held, with a timeout setting of 1.
			PluginConfiguration.Instance.General_DelayEmptyRunningOrderUpdates = true;
			PluginConfiguration.Instance.General_EmptyRunningOrderDelayTimeout = 1;
			List<IPlaylist> received = new List<IPlaylist>();
			CamioPlaylistService service = StartService(FreePort(), received);
			try
			{
				// EM-1 stays empty and is held. EM-2 is held empty and then followed by version 2
				// with items.
				service.ProcessBmml(new UnparsedRunningOrder(Sample("EM-1", 1, true)));
				service.ProcessBmml(new UnparsedRunningOrder(Sample("EM-2", 1, true)));
				service.ProcessBmml(new UnparsedRunningOrder(Sample("EM-2", 2)));
				// Checked without waiting: EM-2 version 2 went out at once, while both empty
				// versions were held.
				Assert.Equal(new[] { "EM-2-GFX", "EM-2-CLIPS" }, received.Select(p => p.ID));

				// After the delay only EM-1 comes out, with no items.
				Assert.True(WaitFor(() => { lock (received) return received.Count == 4; }, 5000));
				// Waits longer, so a late release of EM-2's empty version would show up as extra
				// playlists.
				Thread.Sleep(1500);
				Assert.Equal(new[] { "EM-1-GFX", "EM-1-CLIPS" }, received.Skip(2).Select(p => p.ID));
				Assert.All(received.Skip(2), p => Assert.Equal(0, p.NumItems));
			}
			finally
			{
				service.Stop();
				// Puts the static setting back, so later tests run without the delay.
				PluginConfiguration.Instance.General_DelayEmptyRunningOrderUpdates = false;
			}
		}
	}
}
