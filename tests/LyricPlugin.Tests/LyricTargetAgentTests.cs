/*
 * Runs the plugin's LyricTargetAgent against a live Lyric renderer. The class fixture creates one
 * agent, and every test shares it. Each test loads scenes from the Data folder beside the test
 * binaries onto a numbered channel, drives them by direct calls or by SubmitCommand, and then
 * polls until the expected stage or scene appears. It polls either the agent's per-channel status
 * dictionary or a second renderer client. Every wait is bounded and returns the last value seen,
 * so a failed assertion shows where the scene stopped.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using LyricLib;
using Renlerix.Isq.Plugin.LyricOutput;
using Renlerix.Isq.Plugin.LyricOutput.Configuration;
using Renlerix.Isq.Plugin.LyricOutput.Macros;
using Renlerix.Isq.Utilities.Macros;
using Renlerix.Lyric;
using Renlerix.Lyric.Playlist;
using Renlerix.Playlist.PlaylistService;
using Xunit;

namespace LyricPlugin.Tests
{
	/// <summary>
	/// The plugin's target agent on the renderer stand-in; the Lyric process it starts is ended
	/// afterwards.
	/// </summary>
	public class AgentFixture : IDisposable
	{
		/// <summary>
		/// This field initializer comes before Agent, so the snapshot is taken before the agent is
		/// constructed. Dispose kills only Lyric processes whose IDs are not in it, which leaves
		/// any renderer that was already running.
		/// </summary>
		private readonly int[] mRunningBefore = Process.GetProcessesByName("Lyric").Select(p => p.Id).ToArray();
		public readonly LyricTargetAgent Agent = new LyricTargetAgent();

		public void Dispose()
		{
			Agent.ClosePlugin();
			foreach (Process lyric in Process.GetProcessesByName("Lyric").Where(p => !mRunningBefore.Contains(p.Id)))
				lyric.Kill();
		}
	}

	public class LyricTargetAgentTests : IClassFixture<AgentFixture>
	{
		private readonly LyricTargetAgent mAgent;

		public LyricTargetAgentTests(AgentFixture fixture)
		{
			mAgent = fixture.Agent;
		}

		/// <summary>
		/// Builds an item for Data\&lt;scene&gt;.lyr. The ID is the scene name, a dash and a new
		/// GUID, so two items of the same scene never share a status entry on the shared agent.
		/// Both the target definer and PhysicalChannel take the channel number.
		/// </summary>
		private static LyricPlaylistItem Item(string scene, int channel)
		{
			LyricMessage message = new LyricMessage(scene);
			message.Filename = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", scene + ".lyr");
			LyricPlaylistItem item = new LyricPlaylistItem(message, scene + "-" + Guid.NewGuid());
			item.ChangeTarget(LyricTargetDefiner.GetTargetDefiner(channel.ToString()));
			item.PhysicalChannel = channel;
			return item;
		}

		/// <summary>
		/// Polls the item's channel every 100 ms, up to 100 times (about 10 s), and returns the
		/// last stage seen. TryGetValue leaves null while the item is absent.
		/// </summary>
		private string WaitForStage(LyricPlaylistItem item, string stage)
		{
			string current = null;
			for (int i = 0; i < 100 && current != stage; i++)
			{
				Thread.Sleep(100);
				mAgent.GetItemStatuses(item.PhysicalChannel, 0).TryGetValue(item.ID, out current);
			}
			return current;
		}

		/// <summary>The scene as a second client of the renderer sees it.</summary>
		private static ISceneProxy RendererScene(int frameBuffer, string fileName)
		{
			// Each call opens a new renderer client and looks the scene up by file name on that
			// frame buffer; null means no scene of that file is loaded there.
			ILyricObject lyric = (ILyricObject)new LyricServerClass().GetLyric();
			return (ISceneProxy)((IFrameBufferProxy)lyric.FrameBuffer(frameBuffer)).SceneByFilename(fileName);
		}

		[Fact]
		public void LoadTakeAndUnpauseFollowTheSceneThroughItsStages()
		{
			LyricPlaylistItem item = Item("Headline", 1);

			Assert.True(mAgent.LoadItem(item));
			Assert.Equal("Loaded", WaitForStage(item, "Loaded"));
			((ITargetAgent)mAgent).SubmitCommand("Take", item);
			Assert.Equal("Paused", WaitForStage(item, "Paused"));
			((ITargetAgent)mAgent).SubmitCommand("Unpause", item);
			Assert.Equal("Completed", WaitForStage(item, "Completed"));
		}

		[Fact]
		public void StopUnloadsTheSceneFromOutput()
		{
			// Channel 2 keeps this scene apart from the channel 1 scenes of the other tests.
			LyricPlaylistItem item = Item("Headline", 2);
			mAgent.LoadItem(item);
			WaitForStage(item, "Loaded");
			mAgent.Take(item);
			Assert.Equal("Paused", WaitForStage(item, "Paused"));

			((ITargetAgent)mAgent).SubmitCommand("Stop", item);

			// Waits up to 5 s for the renderer to drop the scene. Only after a further 500 ms does
			// it check that the agent no longer reports the item.
			for (int i = 0; i < 50 && RendererScene(2, item.Message.Filename) != null; i++)
				Thread.Sleep(100);
			Assert.Null(RendererScene(2, item.Message.Filename));
			Thread.Sleep(500);
			Assert.False(mAgent.GetItemStatuses(2, 0).ContainsKey(item.ID));
		}

		[Fact]
		public void EffectLoadTakesTheEffectsFromTheEffectMap()
		{
			// The static map is replaced for the whole process, so later tests see this mapping
			// too. The loaded scene's in and out holders must be the second and third strings of
			// the "Fly" mapping.
			ISQLyricPlugin.sEffectMap = new EffectMapXML { EffectMappings = { new EffectMapping("Fly", "Wipe", "Push", "Left", "Right") } };
			LyricPlaylistItem item = Item("Weather", 1);

			((ITargetAgent)mAgent).SubmitCommand("EffectLoad", item, "Fly", "Fly", 10, 20);

			Assert.Equal("Loaded", WaitForStage(item, "Loaded"));
			ISceneProxy scene = RendererScene(1, item.Message.Filename);
			Assert.Equal("Wipe", scene.EffectInHolderName);
			Assert.Equal("Push", scene.EffectOutHolderName);
		}

		[Fact]
		public void MacroFromALyrFileRunsInTheRenderer()
		{
			MacroGroup group = new MacroGroup("Intro");
			Assert.True(LyricMacroGroup.Load(group, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "Intro.lyr")));
			PluginConfiguration.Instance.Macros_GroupList = new LyricMacroGroups(new List<MacroGroup> { group });
			LyricServerClass server = new LyricServerClass();
			List<string> messages = new List<string>();
			// Status events can arrive on another thread, so the list is filled under a lock.
			server.Status += (type, message) => { lock (messages) messages.Add(message); };

			mAgent.ExecuteMacro(group[0], 1);

			for (int i = 0; i < 50 && messages.Count == 0; i++)
				Thread.Sleep(100);
			Assert.Equal(new[] { "Macro executed: ShowClock()" }, messages);
		}

		[Fact]
		public void StatusesReportEachSceneOfTheChannelWithItsOwnStage()
		{
			LyricPlaylistItem onAir = Item("Headline", 1);
			LyricPlaylistItem next = Item("Weather", 1);
			mAgent.LoadItem(onAir);
			WaitForStage(onAir, "Loaded");
			mAgent.Take(onAir);
			WaitForStage(onAir, "Paused");

			mAgent.LoadItem(next);
			WaitForStage(next, "Loaded");

			Dictionary<string, string> statuses = mAgent.GetItemStatuses(1, 0);
			Assert.Equal("Paused", statuses[onAir.ID]);
			Assert.Equal("Loaded", statuses[next.ID]);
		}

		[Fact]
		public void AChangedSceneFileIsReloadedOnItsChannel()
		{
			string folder = Path.Combine(Path.GetTempPath(), "LyricPlugin.Tests-" + Guid.NewGuid());
			Directory.CreateDirectory(folder);
			LyricPlaylistItem item = Item("Headline", 1);
			item.Message.Filename = Path.Combine(folder, "Headline.lyr");
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "Headline.lyr"), item.Message.Filename);
			mAgent.LoadItem(item);
			Assert.Equal("Loaded", WaitForStage(item, "Loaded"));
			ISceneProxy loaded = RendererScene(1, item.Message.Filename);

			// Changing the file must make the agent reload it, which the loop below sees as a new
			// scene object for the same file name.
			File.AppendAllText(item.Message.Filename, "changed\n");

			ISceneProxy current = loaded;
			for (int i = 0; i < 50 && (current == null || ReferenceEquals(current, loaded)); i++)
			{
				Thread.Sleep(100);
				current = RendererScene(1, item.Message.Filename);
			}
			Directory.Delete(folder, true);
			Assert.NotNull(loaded);
			Assert.NotNull(current);
			Assert.NotSame(loaded, current);
		}
	}
}
