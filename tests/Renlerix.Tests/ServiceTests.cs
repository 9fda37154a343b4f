/*
 * Service-level tests that run the real service and its plugin managers. The class fixture copies
 * the built test plugin into Plugins under Application.StartupPath and deletes it afterwards.
 * ServiceSide runs in a separate AppDomain made by RemotingFixture.NewDomain, which adds an
 * OfflineModeAllowed setting, and it returns plain strings and bools so that results cross the
 * boundary as values. TestIngest is an in-memory ingest plugin whose name and flags steer
 * IngestPluginManager, and it records what it was asked to do.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Windows.Forms;
using Renlerix.Isq.HealthStatusLib;
using Renlerix.Isq.Plugin;
using Renlerix.Isq.Plugin.IngestPlugin;
using Renlerix.Isq.Plugin.OutputPlugin;
using Renlerix.Isq.Service;
using Renlerix.Playlist;
using Renlerix.Playlist.PlaylistService;
using Renlerix.Utility.Options;
using Xunit;

namespace Renlerix.Tests
{
	/// <summary>
	/// Puts the test plugin (tests/TestPlugin) into the Plugins folder beside the program. Under
	/// the test host Application.StartupPath is the host's own folder, so the plugin goes there
	/// for the time of the tests.
	/// </summary>
	public class PluginFolderFixture : IDisposable
	{
		public readonly string PluginFile = Path.Combine(Application.StartupPath, "Plugins", "TestPlugin.dll");

		public PluginFolderFixture()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(PluginFile));
			// Overwrite is true, so a TestPlugin.dll already in the folder is replaced instead of
			// making the copy throw.
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TestPlugin", "TestPlugin.dll"), PluginFile, true);
		}

		public void Dispose()
		{
			File.Delete(PluginFile);
		}
	}

	/// <summary>
	/// The service's side: an AppDomain whose config file gives its LocalServicePort and
	/// OfflineModeAllowed.
	/// </summary>
	public class ServiceSide : MarshalByRefObject
	{
		/// <summary>
		/// The TCP connection succeeds only if something is listening on port, which checks that
		/// the service bound the port from its config. While it is open, three observations are
		/// taken: the service's RichTextBox log, where the plugin's menu item ended up, and whether
		/// its channel resolves. After Show and Close, deregistration is checked.
		/// </summary>
		public string[] StartAndClose(int port)
		{
			List<string> seen = new List<string>();
			using (iSQService service = new iSQService())
			{
				// Single throws unless exactly one output plugin is loaded, so a duplicate load
				// fails here.
				IOutputPlugin plugin = iSQPluginManager.Current.GetAllPluginsByType<IOutputPlugin>(true).Single();
				// The query string equals the plugin's menu item text, so TestOutputPlugin returns
				// its own MenuItem instance.
				ToolStripMenuItem item = (ToolStripMenuItem)plugin.SubmitQuery("Test Plugin Item");
				ITargetAgent agent = PlaylistServiceMO.GetInstanceFromMORepo().ResolveTarget(plugin.TargetAgent.GetTargetDefinitions()[0]);
				using (TcpClient client = new TcpClient("127.0.0.1", port))
				{
					seen.Add(service.Controls.OfType<RichTextBox>().Single().Text);
					seen.Add(item.Owner is ContextMenuStrip ? "in tray menu" : "not in menu");
					// A reference comparison: the registered channel must resolve to the same
					// agent object that the plugin exposes.
					seen.Add(agent == plugin.TargetAgent ? "channel registered" : "no channel");
				}
				service.Show();
				service.Close();
				agent = PlaylistServiceMO.GetInstanceFromMORepo().ResolveTarget(plugin.TargetAgent.GetTargetDefinitions()[0]);
				// Both conditions must hold; a menu item that is still owned or a channel that
				// still resolves gives "still registered".
				seen.Add(item.Owner == null && agent == null ? "deregistered" : "still registered");
			}
			return seen.ToArray();
		}

		/// <summary>
		/// Each plugin found, marked with the kinds under which the manager returns that instance.
		/// </summary>
		public string[] FindPlugins()
		{
			iSQPluginManager manager = new iSQPluginManager();
			// Contains compares by reference, so a plugin is tagged only when the manager returns
			// that very instance under the type, e.g. "Test Output Plugin (output)".
			return manager.LoadedPlugins.Select(p => p.Name
				+ (manager.GetAllPluginsByType<IOutputPlugin>(true).Contains(p) ? " (output)" : "")
				+ (manager.GetAllPluginsByType<IIngestPlugin>(true).Contains(p) ? " (ingest)" : "")).ToArray();
		}

		public bool OfflineModeAllowed()
		{
			// The list is empty, so the result comes only from this domain's OfflineModeAllowed
			// setting.
			return new IngestPluginManager(new List<IIngestPlugin>()).OfflineModeAllowed;
		}
	}

	public class TestIngest : IIngestPlugin
	{
		public string Taken;
		/// <summary>
		/// Stays -1 until WaitForMultipleRundowns is called, so a test can tell whether the manager
		/// passed on a rundown count.
		/// </summary>
		public int Rundowns = -1;
		private readonly string mName;
		private readonly bool mAlwaysOn;
		private readonly bool mCanIngest;

		public TestIngest(string name, bool alwaysOn, bool canIngest)
		{
			mName = name;
			mAlwaysOn = alwaysOn;
			mCanIngest = canIngest;
		}

		/// <summary>
		/// Empty accessors: subscriptions are accepted and ignored, and no event is ever raised.
		/// </summary>
		public event HealthStatusChangedDelegate HealthStatusChanged { add { } remove { } }
		public event ReceivedDataDelegate ReceivedData { add { } remove { } }
		public event ReceivedMultipleDataDelegate ReceivedMultipleData { add { } remove { } }
		public event IngestMessageDelegate OutputMessage { add { } remove { } }
		public string AssemblyName { get { return "tests"; } }
		public string Description { get { return mName; } }
		public string Name { get { return mName; } }
		public string Version { get { return "1.0"; } }
		public Form ConfigurationDialog { get { return null; } }
		public HealthStatus HealthReport { get { return null; } }
		public bool Enabled { get; set; }
		public bool AlwaysOn { get { return mAlwaysOn; } }
		public bool OpenPlugin() { return true; }
		public bool ClosePlugin() { return true; }
		public void SubmitCommand(string cmd, params object[] args) { }
		public object SubmitQuery(string cmd, params object[] args) { return null; }
		public bool CanIngestData(object playlist) { return mCanIngest; }
		public void WaitForMultipleRundowns(int numRundowns) { Rundowns = numRundowns; }

		public object IngestData(object playlist, IPlaylistItem playlistItem, Dictionary<string, OptionCollection> optionData)
		{
			// Returns its own name, so the manager's IngestData result shows which plugin took the
			// data.
			return Taken = mName;
		}
	}

	public class ServiceTests : IClassFixture<PluginFolderFixture>
	{
		private static ServiceSide NewService(string name, int port, bool offlineAllowed)
		{
			// The bool is concatenated into the XML, so the setting's value is written as "True"
			// or "False".
			AppDomain domain = RemotingFixture.NewDomain(name, port, "<add key=\"OfflineModeAllowed\" value=\"" + offlineAllowed + "\"/>");
			return (ServiceSide)domain.CreateInstanceAndUnwrap(typeof(ServiceSide).Assembly.FullName, typeof(ServiceSide).FullName);
		}

		[Fact]
		public void PluginManagerCreatesEachPluginOfTheFolderOnce()
		{
			Assert.Equal(new[] { "Test Output Plugin (output)" }, NewService("plugins", RemotingFixture.FreePort(), true).FindPlugins());
		}

		[Fact]
		public void IngestManagerKeepsAlwaysOnPluginsAndPicksThePrimary()
		{
			TestIngest primary = new TestIngest(IngestPluginManager.sPrimaryIngestPluginName, true, true);
			TestIngest other = new TestIngest("Other", false, true);
			IngestPluginManager manager = new IngestPluginManager(new List<IIngestPlugin> { other, primary });
			// A new manager is not in offline mode.
			Assert.False(manager.OfflineModeEnabled);

			// With online false, only the AlwaysOn primary ends up enabled, and the manager turns
			// offline mode on.
			manager.EnableAllPlugins(false, 0);
			Assert.True(primary.Enabled);
			Assert.False(other.Enabled);
			Assert.True(manager.OfflineModeEnabled);
			Assert.Equal(primary.Name, manager.IngestData(null, null, null, false));

			// Going online enables the other plugin too and passes it the rundown count of 3.
			manager.EnableAllPlugins(true, 3);
			Assert.False(manager.OfflineModeEnabled);
			Assert.Equal(3, other.Rundowns);
			// With the last argument true the primary plugin takes the data; with false, "Other"
			// does.
			Assert.Equal(primary.Name, manager.IngestData(null, null, null, true));
			Assert.Equal("Other", manager.IngestData(null, null, null, false));

			// A manager whose only plugin cannot ingest returns null.
			Assert.Null(new IngestPluginManager(new List<IIngestPlugin> { new TestIngest("Cannot", false, false) }).IngestData(null, null, null, true));
			Assert.True(NewService("offline-allowed", RemotingFixture.FreePort(), true).OfflineModeAllowed());
			Assert.False(NewService("offline-refused", RemotingFixture.FreePort(), false).OfflineModeAllowed());
		}

		[Fact]
		public void ServiceStartsWithItsPluginsAndDeregistersThemOnClose()
		{
			int port = RemotingFixture.FreePort();
			// The same port goes into the domain's config and into StartAndClose, so the TCP check
			// targets the service's own port.
			string[] seen = NewService("service", port, true).StartAndClose(port);

			Assert.Contains("Ingest Plugins: 0 loaded", seen[0]);
			Assert.Contains("Online Mode (Ingest Enabled)", seen[0]);
			// Skip(1) drops the log text, which the assertions above check by substring.
			Assert.Equal(new[] { "in tray menu", "channel registered", "deregistered" }, seen.Skip(1));
		}
	}
}
