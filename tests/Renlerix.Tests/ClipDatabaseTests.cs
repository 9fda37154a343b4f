/*
 * Checks the clip server's Repository against a TDS server script, tds_server.py run under
 * python3, which serves a temporary data file. SqlServerFixture is created once for
 * ClipDatabaseTests. It takes a free port, starts the script, waits for its first output line, and
 * points Repository at it through a static call, so every Repository the tests create uses it.
 * Dispose kills the process and deletes the data file with its -wal and -shm files. All tests
 * share one database, so each uses new GUIDs and its own label.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Renlerix.Solsavel.BackEnd.Repository;
using Renlerix.Solsavel.Shared.RepositoryCommon;
using Xunit;
using FrameRates = Renlerix.Utility.TimeCode.FrameRates;

namespace Renlerix.Tests
{
	/// <summary>
	/// Runs the SQL Server stand-in (stubs/SqlServer, python3) on a free port with a new data file
	/// and points the clip server's Repository at it.
	/// </summary>
	public class SqlServerFixture : IDisposable
	{
		/// <summary>
		/// Kept so Dispose can kill it.
		/// </summary>
		public readonly Process Server;
		/// <summary>
		/// A new name for each fixture, so runs never share data.
		/// </summary>
		readonly string mData = Path.Combine(Path.GetTempPath(), "Solsavel-" + Guid.NewGuid().ToString("N") + ".db");

		public SqlServerFixture()
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			string root = AppDomain.CurrentDomain.BaseDirectory;
			// Walks up from the output folder until the folder holding
			// stubs/SqlServer/tds_server.py is found. TrimEnd('/') makes GetDirectoryName drop a
			// whole folder, not just the trailing separator.
			while (!File.Exists(Path.Combine(root, "stubs/SqlServer/tds_server.py")))
				root = Path.GetDirectoryName(root.TrimEnd('/'));
			ProcessStartInfo info = new ProcessStartInfo("python3", string.Format("\"{0}\" --port {1} --data \"{2}\"",
				Path.Combine(root, "stubs/SqlServer/tds_server.py"), port, mData));
			info.UseShellExecute = false;
			info.RedirectStandardOutput = true;
			Server = Process.Start(info);
			// Blocks until the script prints its first line, taken as the sign that it is ready.
			Server.StandardOutput.ReadLine();
			// The Data Source takes the host and port as "host,port".
			Repository.SetRepositoryDatabases("Data Source=127.0.0.1," + port + ";Initial Catalog=Solsavel;User ID=test;Password=test", "");
		}

		public void Dispose()
		{
			Server.Kill();
			// Waiting for exit releases the files before they are deleted.
			Server.WaitForExit();
			foreach (string file in new string[] { mData, mData + "-wal", mData + "-shm" })
				File.Delete(file);
		}
	}

	public class ClipDatabaseTests : IClassFixture<SqlServerFixture>
	{
		/// <summary>
		/// xUnit creates the class anew for each test, so each test gets a new Repository.
		/// </summary>
		readonly Repository mRepository = new Repository();

		/// <summary>
		/// Taking the fixture makes xUnit start the server before the first test.
		/// </summary>
		public ClipDatabaseTests(SqlServerFixture server)
		{
		}

		[Fact]
		public void RepositorySavesAGroupWithItsClipsReadsItBackByLabelAndDeletesIt()
		{
			VideoElement video = new VideoElement();
			video.Identifier = Guid.NewGuid().ToString();
			video.Filename = "/clips/opener.ltv";
			video.Frames = 250;
			video.FrameRate = FrameRates.FR25;
			// Saved by ref so that video.ID is set, ready to compare after reading back.
			Assert.Equal(RepositoryWriterResult.Success, mRepository.SaveVideoElement(ref video));
			AudioElement audio = new AudioElement();
			audio.Filename = "/clips/opener.wav";
			audio.Samples = 480000;
			GroupAudioElement groupAudio = new GroupAudioElement(audio);
			groupAudio.Track = 2;
			ElementGroup group = new ElementGroup();
			group.Identifier = Guid.NewGuid().ToString();
			group.Label = "OPEN01";
			group.AddVideoClip(new GroupVideoElement(video));
			group.AddAudioClip(groupAudio);
			Assert.Equal(RepositoryWriterResult.Success, mRepository.SaveElementGroup(ref group));

			ElementGroup read = null;
			Assert.Equal(RepositoryReaderResult.Success, mRepository.GetGroupByUserDefinedID(ref read, "OPEN01", FrameRates.FR25));
			Assert.Equal(group.ID, read.ID);
			Assert.Equal(group.Identifier, read.Identifier);
			GroupVideoElement readVideo = Assert.IsType<GroupVideoElement>(Assert.Single(read.VideoElements));
			Assert.Equal(video.ID, readVideo.ID);
			Assert.Equal(video.Filename, readVideo.Filename);
			Assert.Equal(FrameRates.FR25, readVideo.FrameRate);
			// 250 frames end at frame 249 and 480000 samples end at 479999, so end values are the
			// last index, inclusive.
			Assert.Equal(249, readVideo.EndFrame);
			GroupAudioElement readAudio = Assert.IsType<GroupAudioElement>(Assert.Single(read.AudioElements));
			Assert.Equal(480000, readAudio.Samples);
			Assert.Equal(479999, readAudio.EndSample);
			Assert.Equal(2, readAudio.Track);

			Assert.Equal(RepositoryWriterResult.Success, mRepository.DeleteElementGroup(read));
			Assert.Equal(RepositoryReaderResult.NotFound, mRepository.GetGroupByUserDefinedID(ref read, "OPEN01", FrameRates.FR25));
			// The clips stay, in no group.
			int groups = -1;
			Assert.Equal(RepositoryReaderResult.Success, mRepository.GetNumGroupsForVideo(video, ref groups));
			Assert.Equal(0, groups);
		}

		/// <summary>
		/// Audio elements saved without a GUID each get their own where they are saved, and are
		/// found by it (a group transfer matches copied clips by GUID).
		/// </summary>
		[Fact]
		public void AudioElementsSavedWithoutGuidGetTheirOwn()
		{
			AudioElement[] saved = { new AudioElement(), new AudioElement() };
			for (int i = 0; i < saved.Length; i++)
				Assert.Equal(RepositoryWriterResult.Success, mRepository.SaveAudioElement(ref saved[i]));
			AudioElement first = null, second = null;
			ArrayList all = null;
			Assert.Equal(RepositoryReaderResult.Success, mRepository.GetAudioElements(ref all));
			// Both saved elements are found by ID among all audio elements.
			foreach (AudioElement e in all)
			{
				if (e.ID == saved[0].ID) first = e;
				if (e.ID == saved[1].ID) second = e;
			}
			Assert.False(string.IsNullOrEmpty(first.Identifier));
			Assert.NotEqual(first.Identifier, second.Identifier);
			AudioElement found = null;
			Assert.Equal(RepositoryReaderResult.Success, mRepository.GetAudioElementByGuid(ref found, second.Identifier));
			Assert.Equal(saved[1].ID, found.ID);
		}

		/// <summary>
		/// A newer version of a group, copied in by a group transfer, takes the place of the one
		/// the system holds, in the same save.
		/// </summary>
		[Fact]
		public void ACopiedGroupReplacesItsPreviousVersion()
		{
			ElementGroup previous = new ElementGroup();
			previous.Identifier = Guid.NewGuid().ToString();
			previous.Label = "COPY01";
			previous.Name = "Version 1";
			Assert.Equal(RepositoryWriterResult.Success, mRepository.SaveElementGroup(ref previous));
			ElementGroup newer = new ElementGroup(previous);
			// After ResetID the copy saves as a new group with the same label, and
			// SaveCopiedElementGroup is told which group it replaces.
			newer.ResetID();
			newer.Name = "Version 2";
			newer.DateCreated = newer.DateModified = DateTime.Now;
			Assert.Equal(RepositoryWriterResult.Success, mRepository.SaveCopiedElementGroup(ref newer, previous));

			ElementGroup read = null;
			Assert.Equal(RepositoryReaderResult.Success, mRepository.GetGroupByUserDefinedID(ref read, "COPY01", FrameRates.FR25));
			// Reading the label returns the newer group's ID and name.
			Assert.Equal(newer.ID, read.ID);
			Assert.Equal("Version 2", read.Name);
		}

		[Fact]
		public void AnUnknownLabelIsNotFound()
		{
			ElementGroup group = null;
			Assert.Equal(RepositoryReaderResult.NotFound, mRepository.GetGroupByUserDefinedID(ref group, "NOSUCH", FrameRates.FR25));
			// A label with no group also leaves the ref null.
			Assert.Null(group);
		}
	}
}
