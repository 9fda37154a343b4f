/*
 * Tests the clip server's client-side code without a database or a live stream. One-row DataTables
 * give readers that serve as stored-procedure results; these are read into a group and its video
 * element, which are checked after the element joins the group. A RealProxy posing as IStream
 * feeds a StreamPoller a status, frame and status number. Polling it by hand shows when the poller
 * takes a new status and when it follows the frame.
 */
using System;
using System.Data;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading;
using Renlerix.Solsavel.BackEnd.Database;
using Renlerix.Solsavel.Shared.ElementEngineCommon;
using Renlerix.Solsavel.Shared.PublicStreams;
using Renlerix.Solsavel.Shared.RepositoryCommon;
using Xunit;
using FrameRates = Renlerix.Utility.TimeCode.FrameRates;

namespace Renlerix.Tests
{
	/// <summary>
	/// The clip server's client side: the database readers (on DataTable readers, as SQL Server
	/// does not run here) and the remote stream's status polling.
	/// </summary>
	public class ClipServerTests
	{
		/// <summary>
		/// Builds a one-row table from alternating name, value pairs. Each column is typed from its
		/// value's runtime type, so a null value would throw, and a repeated name makes Columns.Add
		/// throw DuplicateNameException. For example ("Id", 7, "Name", "x") gives an int column and
		/// a string column holding 7 and "x".
		/// </summary>
		static DataTable Table(params object[] columnsAndValues)
		{
			DataTable table = new DataTable();
			DataRow row = table.NewRow();
			for (int i = 0; i < columnsAndValues.Length; i += 2)
				table.Columns.Add((string)columnsAndValues[i], columnsAndValues[i + 1].GetType());
			// The row is made after the columns exist, so it has a slot for each of them.
			row = table.NewRow();
			for (int i = 0; i < columnsAndValues.Length; i += 2)
				row[(string)columnsAndValues[i]] = columnsAndValues[i + 1];
			table.Rows.Add(row);
			return table;
		}

		/// <summary>
		/// Columns shared by both rows. They are joined in front of the group or video columns, so
		/// none of their names may appear there again.
		/// </summary>
		static readonly object[] ItemColumns = { "Identifier", "id-1", "Title", "Opener", "Description", "", "Author", "user",
			"DateCreated", new DateTime(2024, 1, 2), "DateModified", new DateTime(2024, 1, 3), "SystemID", "S1", "Metadata", "" };

		[Fact]
		public void ReadersFillAGroupAndItsVideoFromTheProcedureColumns()
		{
			object[] group = { "ElementGroupID", 42, "Label", "NEWS01", "ExpirationDate", new DateTime(2030, 5, 6),
				"LoopEnabled", false, "LoopInFrame", 0, "LoopOutFrame", 0, "NumLoops", 0, "FirstFrameOnCue", true,
				"IDOnCueFrame", false, "Icon", new byte[0], "ThumbFrame", 0, "AudioPreset", "a", "VideoPreset", "v",
				"CamioVirtualChannel", "B" };
			object[] video = { "VideoElementID", 7, "Filename", "clip.ltv", "Frames", 250, "Width", 1920, "Height", 1080,
				"RegionX", 0, "RegionY", 0, "Icon", new byte[0], "ThumbFrame", 0, "NumGroups", 1, "MediaGuid", "M",
				"MediaName", "HD", "ElementContentGuid", "CA3606D5-8CB9-4fc4-A3A2-256351F0F1F8", "FrameRate", 29.97,
				"IsProgressive", false, "StartFrame", 10, "EndFrame", 200, "UseKey", true, "HoldLastFrame", false,
				"PrimaryVideo", true, "GroupWidth", 1920, "GroupHeight", 1080, "GroupX", 0, "GroupY", 0, "Offset", 0, "Channel", 1 };

			ElementGroup theGroup = new ElementGroup();
			using (DataTableReader reader = Table(Concat(ItemColumns, group)).CreateDataReader())
			{
				// The reader starts before the first row; Read moves onto the only row so its
				// columns have values.
				reader.Read();
				// CreateReader is handed the row's reader, then the fill copies the row into
				// theGroup. The frame rate is passed in because the group row has no FrameRate
				// column.
				GroupReader.CreateReader(reader).FillGroup(reader, theGroup, FrameRates.FR29_97);
			}
			GroupVideoElement element = new GroupVideoElement();
			using (DataTableReader reader = Table(Concat(ItemColumns, video)).CreateDataReader())
			{
				reader.Read();
				GroupVideoReader.CreateReader(reader).FillGroupElement(reader, element);
			}
			element.ElementState = GroupElementState.Loaded;
			theGroup.AddVideoClip(element);

			Assert.Equal(42, theGroup.ID);
			Assert.Equal("NEWS01", theGroup.Label);
			Assert.Equal("B", theGroup.CamioVirtualChannel);
			Assert.Equal("Opener", theGroup.Name);
			// The video row gives FrameRate as the double 29.97, which the reader is expected to
			// turn into FR29_97.
			Assert.Equal(FrameRates.FR29_97, element.FrameRate);
			Assert.Equal(ElementContent.VideoAndKey, element.ElementContent);
			// StartFrame 10 and EndFrame 200 in the row give 200 - 10 = 190.
			Assert.Equal(190, element.EndFrame - element.StartFrame);
			Assert.Same(element, theGroup.GetVideoElement(element));
			Assert.Equal(GroupElementState.Loaded, element.ElementState);
		}

		/// <summary>
		/// Returns a new array of a's items followed by b's; neither input is changed.
		/// </summary>
		static object[] Concat(object[] a, object[] b)
		{
			object[] all = new object[a.Length + b.Length];
			a.CopyTo(all, 0);
			b.CopyTo(all, a.Length);
			return all;
		}

		/// <summary>
		/// A local IStream whose status number changes with its status and frame, as one step; every
		/// other member answers its type's default.
		/// </summary>
		class LocalStream : RealProxy
		{
			/// <summary>
			/// Status number, status and frame. Invoke reads all three under the same lock that Set
			/// writes them under, so a poll does not see a new status with an old number.
			/// </summary>
			int mNumber;
			StreamStatus mStatus = StreamStatus.Unknown;
			int mFrame;

			public LocalStream() : base(typeof(IStream)) { }

			/// <summary>
			/// With changeNumber false the status number stays the same, so a test can change the
			/// status or frame without announcing a new status.
			/// </summary>
			public void Set(StreamStatus status, int frame, bool changeNumber = true)
			{
				lock (this) { mStatus = status; mFrame = frame; if (changeNumber) mNumber++; }
			}

			public override IMessage Invoke(IMessage msg)
			{
				IMethodCallMessage call = (IMethodCallMessage)msg;
				Type type = ((MethodInfo)call.MethodBase).ReturnType;
				// Value types get their default, such as 0 or false, and reference types and void
				// get null; the three getters below replace this.
				object value = type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
				lock (this)
				{
					if (call.MethodName == "get_StatusNumber") value = mNumber;
					if (call.MethodName == "get_Status") value = mStatus;
					if (call.MethodName == "get_Frame") value = mFrame;
				}
				// No out arguments are passed back; the call context is carried over from the
				// call.
				return new ReturnMessage(value, null, 0, call.LogicalCallContext, call);
			}
		}

		[Fact]
		public void PollerTakesAStatusWithItsNumberAndFollowsTheFrameOnlyWhileActive()
		{
			LocalStream local = new LocalStream();
			StreamPoller poller = new StreamPoller((IStream)local.GetTransparentProxy());
			// Polled by hand, as the clip plugin's stream investigator does.
			poller.Stop();

			// The number rises with PLAYING, so the poller is expected to take that status. The
			// next Set keeps the number and only moves the frame to 150, which the poller follows
			// while playing.
			local.Set(StreamStatus.PLAYING, 100);
			poller.UpdateStatus();
			Assert.Equal(StreamStatus.PLAYING, poller.Status);
			local.Set(StreamStatus.PLAYING, 150, false);
			poller.UpdateStatus();
			Assert.Equal(150, poller.Timecode);

			local.Set(StreamStatus.CLEARED, 0);
			poller.UpdateStatus();
			Assert.Equal(StreamStatus.CLEARED, poller.Status);
			// PAUSED comes with the old number, so the poller is expected to keep CLEARED and the
			// frame 0 it had with it.
			local.Set(StreamStatus.PAUSED, 40, false);
			poller.UpdateStatus();
			Assert.Equal(StreamStatus.CLEARED, poller.Status);
			Assert.Equal(0, poller.Timecode);

			// A remote stream reads the poller of the server's stream; one with no channel is offline.
			RemoteStream remote = new RemoteStream(new Stream(new StreamSettings(new StreamConfiguration())));
			((StreamPoller)remote.StreamMonitor).Stop();
			((StreamPoller)remote.StreamMonitor).UpdateStatus();
			Assert.Equal(StreamStatus.NotConnected, remote.Status);
		}
	}
}
