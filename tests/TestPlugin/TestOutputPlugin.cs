/*
 * An output plugin that the service tests load from the Plugins folder. It creates its menu item
 * and agent once and hands out those same instances on every request, so the tests can compare
 * them by reference. OpenPlugin and ClosePlugin switch Open, and Open decides the message and
 * state of the health report. TestAgent exposes one channel defined by TestTargetDefiner and
 * otherwise returns empty, zero or null values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Renlerix.Asset;
using Renlerix.Isq.HealthStatusLib;
using Renlerix.Isq.Plugin;
using Renlerix.Isq.Plugin.OutputPlugin;
using Renlerix.Playlist;
using Renlerix.Playlist.PlaylistService;
using Renlerix.Status;
using Renlerix.Target;

namespace Renlerix.Tests.TestPlugin
{
	/// <summary>
	/// An output plugin with one channel and one tray menu item, which it hands out as the same
	/// instance each time it is asked.
	/// </summary>
	public class TestOutputPlugin : IOutputPlugin
	{
		/// <summary>
		/// The only menu item; SubmitQuery returns this instance whenever it is asked for by its
		/// text.
		/// </summary>
		public readonly ToolStripMenuItem MenuItem = new ToolStripMenuItem("Test Plugin Item");
		/// <summary>
		/// One agent for the plugin's lifetime, so the agent that the playlist service resolves can
		/// be matched against TargetAgent.
		/// </summary>
		public readonly TestAgent Agent = new TestAgent();
		public bool Open;

		public event HealthStatusChangedDelegate HealthStatusChanged { add { } remove { } }
		public string AssemblyName { get { return "TestPlugin.dll"; } }
		public string Description { get { return "Plugin of the tests"; } }
		public string Name { get { return "Test Output Plugin"; } }
		public string Version { get { return "1.0"; } }
		public Form ConfigurationDialog { get { return null; } }
		public HealthStatus HealthReport
		{
			get
			{
				// One message, as the real plugins report: Normal while open.
				HealthStatus status = new HealthStatus(HealthStatus.SystemName.Output, Name);
				// Open gives Normal with "Test plugin open"; closed gives Warning with "Test
				// plugin closed".
				status.AddMessage(Open ? "Test plugin open" : "Test plugin closed", Open ? HealthStatus.HealthState.Normal : HealthStatus.HealthState.Warning);
				return status;
			}
		}
		public ITargetAgent TargetAgent { get { return Agent; } }

		/// <summary>
		/// An assignment yields the assigned value, so this both sets Open and returns true.
		/// </summary>
		public bool OpenPlugin() { return Open = true; }
		public bool ClosePlugin() { Open = false; return true; }
		public void SubmitCommand(string cmd, params object[] args) { }

		public object SubmitQuery(string cmd, params object[] args)
		{
			// "GetPluginContextItems" lists the item's text; asking again with that text, e.g.
			// "Test Plugin Item", returns MenuItem, and any other query returns null.
			if (cmd == "GetPluginContextItems")
				return new string[] { MenuItem.Text };
			return cmd == MenuItem.Text ? MenuItem : null;
		}
	}

	/// <summary>
	/// Serializable, so the definer can be passed by value in remoting and binary serialization.
	/// </summary>
	[Serializable]
	public class TestTargetDefiner : TargetDefiner
	{
		public TestTargetDefiner() : base("test-channel-1", "test-target", new MediaTypeCollection())
		{
			Name = "Test Channel 1";
		}

		/// <summary>
		/// Returns a fresh TestTargetDefiner, so instances made through CreateNew keep this type
		/// and its constructor values.
		/// </summary>
		protected override IDefiner CreateNew()
		{
			return new TestTargetDefiner();
		}
	}

	public class TestAgent : ITargetAgent
	{
		/// <summary>
		/// The one channel: GetTargetDefinitions returns it in a one-element array, and
		/// GetTargetDefinerByChannelName returns it whatever name is given.
		/// </summary>
		public readonly TargetDefiner Channel = new TestTargetDefiner();
		public event BoolStringDelegate TargetAvailable { add { } remove { } }
		public event EventHandler DataUpdated { add { } remove { } }
		public void Take(IPlaylistItem theItem) { }
		public void Take(IPlaylistItem theItem, string theInEffect, string theOutEffect, int inDuration, int outDuration) { }
		public void Stop(IPlaylistItem theItem) { }
		public void SpecificStop(IPlaylistItem theItem) { }
		public void Unpause(IPlaylistItem theItem, int count) { }
		public bool LoadItem(IPlaylistItem item) { return false; }
		public TargetDefiner[] GetTargetDefinitions() { return new TargetDefiner[] { Channel }; }
		public TargetDefiner GetTargetDefinerByChannelName(string UniqueChannelName) { return Channel; }
		public bool SetAgentPlaylist(string UniqueChannelName, IPlaylist ThePlaylist) { return true; }
		public IAssetStatusObserver CreateAssetStatusObserver(string UniqueChannelName) { return null; }
		public bool StartPluginApplication() { return true; }
		public Dictionary<string, string> GetItemStatuses(int Channel, int yourUpdateCounter) { return new Dictionary<string, string>(); }
		public int GetUpdateCounter(int channel) { return 0; }
		public void ClosePlugin() { }
		/// <summary>
		/// Reports a single channel, numbered 1.
		/// </summary>
		public ArrayList GetChannels() { return new ArrayList { 1 }; }
		public List<string> GetSceneTransitions(string itemId, int channel) { return new List<string>(); }
		public void ActivateTransition(string itemId, string transitionName, int Channel) { }
		public string ActiveTransition(string itemId, int Channel) { return null; }
		public string GetSceneName(string itemId, int Channel) { return null; }
		public string GetSceneDesc(string itemId, int Channel) { return null; }
		public Guid TargetAgentName { get { return Guid.Empty; } }
		public MemoryStream GetOutputTypeBitmap() { return null; }
		public string GetTargetAgentNameAsString() { return "Test Agent"; }
		public string GetDisplayName() { return "Test Agent"; }
		public Dictionary<string, IStatus> GetUnavailableItems(string PlaylistID) { return new Dictionary<string, IStatus>(); }
		public void SubmitCommand(string commandName, params object[] args) { }
		public object SubmitQuery(string queryName, object[] args) { return null; }
	}
}
