/*
 * Drives LyricTransportQueue's worker with a transport that only records the command names it
 * receives, so each test can assert the exact order in which the queue ran them. One test checks
 * that a command queued from inside a running command, after the worker has gone idle, is not
 * lost. The other checks that a command that throws does not stop the commands behind it.
 */
using System.Collections.Generic;
using System.Threading;
using Renlerix.Isq.Plugin.LyricOutput;
using Renlerix.Isq.Utilities.Macros;
using Xunit;

namespace LyricPlugin.Tests
{
	/// <summary>
	/// The transport queue's worker on a transport that records the commands it runs.
	/// </summary>
	public class LyricTransportQueueTests
	{
		/// <summary>
		/// Records each command; a take queues the next item's load at once, as the playlist
		/// service sends them, and a take of "Lost" fails.
		/// </summary>
		private class RecordingTransport : ILyricTransportTool
		{
			public readonly List<string> Calls = new List<string>();
			public LyricTransportQueue Queue;

			/// <summary>
			/// The worker thread adds entries while the test thread reads them, so both sides lock
			/// the list.
			/// </summary>
			private void Record(string call) { lock (Calls) Calls.Add(call); }

			/// <summary>
			/// The LoadItem is queued from the worker's own thread while this take is still
			/// running.
			/// </summary>
			public void Take(string theItem, int channel)
			{
				Record("Take " + theItem);
				if (theItem == "Lost")
					throw new System.InvalidOperationException("The scene is gone");
				Queue.SetCommand("LoadItem", "Weather", 0, "Weather.lyr", channel);
			}

			public bool LoadItem(int Channel, string file, string itemId) { Record("LoadItem " + itemId); return true; }
			public void Stop(string theItem, int channelIndex) { Record("Stop " + theItem); }
			public void ActivateTransition(int channel, string SceneName, string TransitionName) { }
			public void SpecificStop(string theItem, int ChannelIndex) { }
			public void Unpause(string theItem, int channelIndex) { }
			public void UnpauseAll(int channelIndex) { }
			public void LoadItem(int channel, string fileName, string theItem, string theInEffect, string theOutEffect, int inDuration, int outDuration, string inDir, string outDir) { }
			public bool LoadItemNumber(int channel, string msgNumber, string itemId) { return false; }
			public void ExecuteMacro(Macro macro, int channel) { }
			public void Shutdown() { }
		}

		private static string[] WaitForCalls(RecordingTransport transport, int count)
		{
			// Polls up to 5 s for the wanted count, then copies the list under the lock so later
			// calls cannot change the result.
			for (int i = 0; i < 50 && transport.Calls.Count < count; i++)
				Thread.Sleep(100);
			lock (transport.Calls)
				return transport.Calls.ToArray();
		}

		[Fact]
		public void ALoadQueuedDuringATakeLeavesTheWorkerWaitingForTheNextCommand()
		{
			RecordingTransport transport = new RecordingTransport();
			LyricTransportQueue queue = new LyricTransportQueue(transport);
			transport.Queue = queue;

			queue.SetCommand("Take", "Headline", 0, null, 0);
			WaitForCalls(transport, 2);
			// The worker has gone back to its wait with the queue empty.
			Thread.Sleep(300);
			// This Stop must still wake the worker. The expected order puts the load queued inside
			// the take between the take and the stop.
			queue.SetCommand("Stop", "Headline", 0, null, 0);

			string[] calls = WaitForCalls(transport, 3);
			// Shutdown runs before the assert so the worker ends even when the assert fails.
			queue.Shutdown();
			Assert.Equal(new[] { "Take Headline", "LoadItem Weather", "Stop Headline" }, calls);
		}

		[Fact]
		public void ACommandThatFailsLeavesTheWorkerForTheNextCommand()
		{
			RecordingTransport transport = new RecordingTransport();
			LyricTransportQueue queue = new LyricTransportQueue(transport);
			transport.Queue = queue;

			// The Stop is queued right behind a take that throws, and it must still reach the
			// transport.
			queue.SetCommand("Take", "Lost", 0, null, 0);
			queue.SetCommand("Stop", "Headline", 0, null, 0);

			string[] calls = WaitForCalls(transport, 2);
			queue.Shutdown();
			Assert.Equal(new[] { "Take Lost", "Stop Headline" }, calls);
		}
	}
}
