using System;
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
using Renlerix.Isq.Service.Plugins.CamioIngestion.Configuration;
using Renlerix.Isq.Service.Plugins.CamioIngestion.Model;
using Renlerix.Lyric.Playlist;
using Renlerix.Playlist;
using Renlerix.Utility.Options.Translation;
using Xunit;

namespace Renlerix.Tests
{
	/// <summary>
	/// The CAMIO ingest: BMML translation, the listener's framing, the empty-running-order delay.
	/// </summary>
	public class CamioIngestTests
	{
		private static string Sample(string moniker, int version, bool empty = false)
		{
			string bmml = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "sample.bmml"))
				.Replace("NEWS-1800", moniker).Replace("version=\"1\"", "version=\"" + version + "\"");
			if (empty)
			{
				// Keep the playlists, drop every item.
				bmml = System.Text.RegularExpressions.Regex.Replace(bmml, "<item [^>]*/>|<item [^>]*>.*?</item>", "",
					System.Text.RegularExpressions.RegexOptions.Singleline);
			}
			return bmml;
		}

		private static int FreePort()
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		private static CamioPlaylistService StartService(int port, List<IPlaylist> received)
		{
			if (PlaylistHelper.LocalService == null)
				PlaylistHelper.LocalService = new Renlerix.Playlist.PlaylistServer.PlaylistRemoteService();
			Server server = new Server("CAMIO test", port, Encoding.UTF8.GetDecoder());
			server.AddEndTag("</hello>");
			server.AddEndTag("</bmml:bmml>");
			CamioPlaylistService service = new CamioPlaylistService(server);
			service.ReceivedPlaylistEvent += p => { lock (received) received.Add(p); };
			service.Start();
			return service;
		}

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

			var parsed = translator.Translate(Sample("TR-1", 4), out version, out header);

			Assert.IsType<RunningOrder>(parsed);
			Assert.Equal(4, version);
			Assert.Equal("News at Six", header.Caption);
			IPlaylist[] playlists = parsed.Playlists.ToArray();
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
			int port = FreePort();
			List<IPlaylist> received = new List<IPlaylist>();
			CamioPlaylistService service = StartService(port, received);
			try
			{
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

					Assert.True(WaitFor(() => { lock (received) return received.Count == 2; }, 5000));
					Assert.True(IsqCamioIngest.LastHeartbeatTimestamp > DateTime.Now.AddMinutes(-1));

					// The request goes back on the same connection.
					service.RequestRunningOrder();
					byte[] reply = new byte[256];
					int count = stream.Read(reply, 0, reply.Length);
					Assert.Equal(CamioPlaylistService.RunningOrderRequest, Encoding.UTF8.GetString(reply, 0, count));
				}
			}
			finally
			{
				service.Stop();
			}
		}

		[Fact]
		public void HealthWorsensTheLongerHeartbeatsStayAway()
		{
			IsqCamioIngest plugin = new IsqCamioIngest();
			IsqCamioIngest.LastHeartbeatTimestamp = DateTime.Now.AddSeconds(-60);
			Assert.Equal(HealthStatus.HealthState.Warning, plugin.HealthReport.Messages.Last().State);
			IsqCamioIngest.LastHeartbeatTimestamp = DateTime.Now.AddSeconds(-100);
			Assert.Equal(HealthStatus.HealthState.Error, plugin.HealthReport.Messages.Last().State);
		}

		[Fact]
		public void EmptyRunningOrderIsHeldForTheDelayUnlessItemsArriveFirst()
		{
			PluginConfiguration.Instance.General_DelayEmptyRunningOrderUpdates = true;
			PluginConfiguration.Instance.General_EmptyRunningOrderDelayTimeout = 1;
			List<IPlaylist> received = new List<IPlaylist>();
			CamioPlaylistService service = StartService(FreePort(), received);
			try
			{
				service.ProcessBmml(new UnparsedRunningOrder(Sample("EM-1", 1, true)));
				service.ProcessBmml(new UnparsedRunningOrder(Sample("EM-2", 1, true)));
				service.ProcessBmml(new UnparsedRunningOrder(Sample("EM-2", 2)));
				Assert.Equal(new[] { "EM-2-GFX", "EM-2-CLIPS" }, received.Select(p => p.ID));

				// After the delay only EM-1 comes out, with no items.
				Assert.True(WaitFor(() => { lock (received) return received.Count == 4; }, 5000));
				Thread.Sleep(1500);
				Assert.Equal(new[] { "EM-1-GFX", "EM-1-CLIPS" }, received.Skip(2).Select(p => p.ID));
				Assert.All(received.Skip(2), p => Assert.Equal(0, p.NumItems));
			}
			finally
			{
				service.Stop();
				PluginConfiguration.Instance.General_DelayEmptyRunningOrderUpdates = false;
			}
		}
	}
}
