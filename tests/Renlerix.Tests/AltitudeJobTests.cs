/*
 * Runs the Altitude channel plug-in's ingest and image export jobs end to end. The class fixture
 * wires the plug-in up as the clip server would: it registers the licensing reader, job list and
 * factory maps, then asks the plug-in factory for its provider. It also serves an in-memory clip
 * repository over TCP remoting and points both job processors' repository clients at it. Tests
 * build jobs through the registered factories or the export processor, queue them on the shared
 * job list, and poll until each leaves Setup and Processing. They then inspect the saved groups
 * and the files on disk.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Threading;
using Renlerix.Jobframework;
using Renlerix.Licensing;
using Renlerix.Solsavel.BackEnd.ChannelPlugIns.AltitudePlugIn;
using Renlerix.Solsavel.Shared.ChannelPlugIn;
using Renlerix.Solsavel.Shared.RepositoryCommon;
using Renlerix.Utility.Options;
using Xunit;
using FrameRates = Renlerix.Utility.TimeCode.FrameRates;

namespace Renlerix.Tests
{
	/// <summary>
	/// Test double of the clip repository (SQL Server behind remoting, which doesn't run here):
	/// keeps saved elements and groups in memory, served as "Reader" and "Writer" on a free port.
	/// </summary>
	public class MemoryRepository : MarshalByRefObject, IRepositoryReader, IRepositoryWriter
	{
		/// <summary>
		/// Remoting calls run on channel threads while tests read these collections, so both are
		/// synchronized wrappers.
		/// </summary>
		public readonly Hashtable Groups = Hashtable.Synchronized(new Hashtable());
		public readonly ArrayList Elements = ArrayList.Synchronized(new ArrayList());

		/// <summary>
		/// A null lease makes the marshalled object live until it is disconnected, so remote calls
		/// keep reaching it during long tests.
		/// </summary>
		public override object InitializeLifetimeService() { return null; }

		public RepositoryReaderResult GetGroupByUserDefinedID(ref ElementGroup theGroup, string theID, FrameRates frameRate)
		{
			// Groups are keyed by label, which is what SaveElementGroup stores them under, so a
			// group saved with label "7001" is found by that ID.
			theGroup = (ElementGroup)Groups[theID];
			return theGroup == null ? RepositoryReaderResult.NotFound : RepositoryReaderResult.Success;
		}
		/// <summary>A clip of this name is refused as when the database is down.</summary>
		public string Unavailable;

		public RepositoryWriterResult SaveVideoElement(ref VideoElement theElement)
		{
			// Only video elements are checked. Unavailable keeps its value for the rest of the
			// class, so a later clip named the same would also be refused.
			if (theElement.Name == Unavailable)
				return RepositoryWriterResult.SystemUnavailable;
			Elements.Add(theElement);
			return RepositoryWriterResult.Success;
		}
		public RepositoryWriterResult SaveAudioElement(ref AudioElement theElement) { Elements.Add(theElement); return RepositoryWriterResult.Success; }
		public RepositoryWriterResult SaveElementGroup(ref ElementGroup theGroup) { Groups[theGroup.Label] = theGroup; return RepositoryWriterResult.Success; }

		/// <summary>
		/// The members from here down give fixed answers. IsVideoElementInUse and
		/// IsAudioElementInUse always report FileInUse, and the group reads return every stored
		/// group.
		/// </summary>
		public RepositoryReaderResult GetNumGroupsForAudio(AudioElement e, ref int numGroups) { return RepositoryReaderResult.NotFound; }
		public RepositoryReaderResult GetNumGroupsForVideo(VideoElement e, ref int numGroups) { return RepositoryReaderResult.NotFound; }
		public RepositoryReaderResult GetElementGroups(ref ArrayList theGroups, bool getDetails, FrameRates frameRate) { theGroups = new ArrayList(Groups.Values); return RepositoryReaderResult.Success; }
		public RepositoryReaderResult GetAudioElements(ref ArrayList theElements) { return RepositoryReaderResult.NotFound; }
		public RepositoryReaderResult GetVideoElements(ref ArrayList theElements) { return RepositoryReaderResult.NotFound; }
		public RepositoryReaderResult GetGroupDetails(ref ElementGroup theGroup, FrameRates frameRate) { return RepositoryReaderResult.Success; }
		public RepositoryReaderResult GetGroupByGuid(ref ElementGroup theGroup, string theGuid, FrameRates frameRate) { return RepositoryReaderResult.NotFound; }
		public RepositoryReaderResult GetAudioElementByGuid(ref AudioElement theElement, string theGuid) { return RepositoryReaderResult.NotFound; }
		public RepositoryReaderResult GetVideoElementByGuid(ref VideoElement theElement, string theGuid) { return RepositoryReaderResult.NotFound; }
		public RepositoryReaderResult IsVideoElementInUse(VideoElement theElement) { return RepositoryReaderResult.FileInUse; }
		public RepositoryReaderResult IsAudioElementInUse(AudioElement theElement) { return RepositoryReaderResult.FileInUse; }
		public RepositoryReaderResult GetGroupIdListFifo(ref ArrayList idList) { return RepositoryReaderResult.NotFound; }
		public RepositoryReaderResult GetElementGroupTransactionCount(ref int count) { return RepositoryReaderResult.NotFound; }
		public RepositoryWriterResult SaveCopiedElementGroup(ref ElementGroup theGroup, ElementGroup previousVersion) { return SaveElementGroup(ref theGroup); }
		public RepositoryWriterResult DeleteElementGroup(ElementGroup theGroup) { Groups.Remove(theGroup.Label); return RepositoryWriterResult.Success; }
		public RepositoryWriterResult DeleteAudioElement(AudioElement theElement) { return RepositoryWriterResult.Success; }
		public RepositoryWriterResult RemoveAudioElementFromGroup(ElementGroup theGroup, GroupAudioElement theElement) { return RepositoryWriterResult.Success; }
		public RepositoryWriterResult DeleteVideoElement(VideoElement theElement) { return RepositoryWriterResult.Success; }
		public RepositoryWriterResult RemoveVideoElementFromGroup(ElementGroup theGroup, GroupVideoElement theElement) { return RepositoryWriterResult.Success; }
	}

	/// <summary>
	/// The plug-in as the clip server sets it up: job list and factory maps registered, the
	/// provider made by the plug-in factory and given the repository of managed objects. Its
	/// processors then reach the repository double instead of the server's.
	/// </summary>
	public class AltitudeJobFixture : IDisposable
	{
		/// <summary>
		/// Each fixture gets its own temp folder, holding the video and audio drives, the job
		/// folders and the settings file path handed to the plug-in factory.
		/// </summary>
		public readonly string Folder = Path.Combine(Path.GetTempPath(), "altitude-" + Guid.NewGuid().ToString("N"));
		public readonly MemoryRepository Repository = new MemoryRepository();
		public readonly JobList Jobs = new JobList();
		public readonly JobFactoryMap Factories = new JobFactoryMap();
		readonly TcpChannel mChannel;

		public AltitudeJobFixture()
		{
			// The element drives are static, so every element in the process resolves its file
			// names under these folders.
			VideoElement.Drive = Directory.CreateDirectory(Path.Combine(Folder, "video")).FullName;
			AudioElement.Drive = Directory.CreateDirectory(Path.Combine(Folder, "audio")).FullName;

			// Binding port 0 lets the system pick a free loopback port; the listener is stopped so
			// the remoting channel can bind that same port.
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			Hashtable properties = new Hashtable();
			properties["name"] = "altitude-tests";
			properties["port"] = port;
			properties["bindTo"] = "127.0.0.1";
			mChannel = new TcpChannel(properties, null, null);
			ChannelServices.RegisterChannel(mChannel, false);
			// The same object is published under both URIs, so reads and writes reach one store.
			RemotingServices.Marshal(Repository, "Reader");
			RemotingServices.Marshal(Repository, "Writer");

			ManagedObjectRepository mo = ManagedObjectRepository.Instance;
			// The managed object repository is a process-wide singleton and Dispose does not
			// remove the reader, so it is added only when no earlier fixture left one.
			if (mo.GetManagedObjectByID(LicensingReader.ListName, LicensingReader.ReaderID) == null)
				mo.AddManagedObject(LicensingReader.ListName, new LicensingReader());
			mo.AddManagedObject(JobList.ListName, Jobs);
			mo.AddManagedObject(JobFactoryMap.ListName, Factories);
			mo.AddManagedObject(JobProgressUpdaterFactoryMap.ListName, new JobProgressUpdaterFactoryMap());
			// The plug-in is given a settings path in the temp folder and the managed object
			// repository. The first provider it returns then gets the repository through
			// RegisterMORepository.
			IChannelServiceProvider[] providers = new AltitudePlugInFactory().CreateServiceProviders(Path.Combine(Folder, "XClyps.xml"), "ChannelPlugIns", mo);
			providers[0].RegisterMORepository(mo);

			// Both processors are singletons. Assigning their clients here sends all their
			// repository calls to the in-memory store at the fixture's port.
			RepositoryClient client = new RepositoryClient(new RemotingRepositoryObjectFactory("tcp://127.0.0.1:" + port + "/"), true);
			((AltitudeIngestJobProcessor)AltitudeIngestJobProcessor.Instance).RepoClient = client;
			((ImageExportJobProcessor)ImageExportJobProcessor.Instance).RepoClient = client;
		}

		/// <summary>Waits for the job to leave its setup and running states.</summary>
		public JobStatus WaitForEnd(string jobId)
		{
			// Polls every 100 ms, up to 300 times (about 30 s), for a state other than Setup or
			// Processing. On timeout it returns the last status so the caller's assertion shows
			// where the job stopped.
			JobListAgent agent = new JobListAgent(Jobs);
			for (int i = 0; i < 300; i++)
			{
				JobStatus status = agent.GetJobStatus(jobId);
				if (status.ProcessState != ProcessState.Setup && status.ProcessState != ProcessState.Processing)
					return status;
				Thread.Sleep(100);
			}
			return agent.GetJobStatus(jobId);
		}

		/// <summary>A numbered PNG sequence, name0001.png on, each frame a different grey.</summary>
		public string[] MakeSequence(string folder, string name, int frames)
		{
			Directory.CreateDirectory(folder);
			string[] files = new string[frames];
			for (int i = 0; i < frames; i++)
			{
				// Frames are numbered from 1 with four digits, e.g. name0001.png to name0004.png
				// for four frames.
				files[i] = Path.Combine(folder, name + (i + 1).ToString("0000") + ".png");
				using (Bitmap image = new Bitmap(32, 18))
				using (Graphics g = Graphics.FromImage(image))
				{
					// Grey level is 40 times the frame index, so frames 0 to 6 give 0 to 240. An
					// eighth frame would ask Color.FromArgb for 280 and throw, so a sequence can
					// have at most seven frames.
					g.Clear(Color.FromArgb(40 * i, 40 * i, 40 * i));
					image.Save(files[i]);
				}
			}
			return files;
		}

		public void Dispose()
		{
			// The processors outlive the fixture as singletons, so they are shut down here; the
			// job and factory maps are then unregistered before the repository is disconnected.
			foreach (IJobProcessor processor in new IJobProcessor[] { AltitudeIngestJobProcessor.Instance, ImageExportJobProcessor.Instance })
				processor.Shutdown();
			ManagedObjectRepository.Instance.RemoveManagedObject(JobList.ListName, Jobs);
			ManagedObjectRepository.Instance.RemoveManagedObject(JobFactoryMap.ListName, Factories);
			RemotingServices.Disconnect(Repository);
			ChannelServices.UnregisterChannel(mChannel);
			// An IOException while deleting the folder is ignored, so files still held open do not
			// fail the teardown.
			try { Directory.Delete(Folder, true); } catch (IOException) { }
		}
	}

	public class AltitudeJobTests : IClassFixture<AltitudeJobFixture>
	{
		readonly AltitudeJobFixture mFixture;

		public AltitudeJobTests(AltitudeJobFixture fixture)
		{
			mFixture = fixture;
		}

		static IOption Text(Guid id, string value)
		{
			// Options are created with empty strings besides the ID, and only the value is then
			// set.
			StringOption option = new StringOption(id, "", "");
			option.Value = value;
			return option;
		}

		/// <summary>
		/// An image sequence and a stereo WAV beside it, submitted through the ingest job factory
		/// the plug-in registers, become a clip, an audio element and the group the job names.
		/// </summary>
		[Fact]
		public void IngestJobMakesClipAndGroupFromSequenceAndWave()
		{
			string jobFolder = Path.Combine(mFixture.Folder, "ingest");
			string[] frames = mFixture.MakeSequence(jobFolder, "Logo_", 4);
			using (BinaryWriter wave = new BinaryWriter(File.Create(Path.Combine(jobFolder, "Logo_AT-1.wav"))))
			{
				// 4800 stereo 16-bit samples take 4 bytes each, giving 19200 data bytes. The RIFF
				// size is 36 plus that, and the byte rate is 48000 × 4 = 192000.
				int samples = 4800, bytes = samples * 4;
				wave.Write("RIFF".ToCharArray()); wave.Write(36 + bytes); wave.Write("WAVEfmt ".ToCharArray());
				// Standard PCM fmt chunk: size 16, format 1, 2 channels, 48000 Hz, byte rate,
				// block align 4, 16 bits a sample.
				wave.Write(16); wave.Write((short)1); wave.Write((short)2); wave.Write(48000); wave.Write(48000 * 4);
				wave.Write((short)4); wave.Write((short)16); wave.Write("data".ToCharArray()); wave.Write(bytes);
				wave.Write(new byte[bytes]);
			}
			OptionCollection options = new OptionCollection();
			options.AddOption(Text(OptionTypeGuids.NameGuid, "Logo"));
			options.AddOption(Text(OptionTypeGuids.JobFolderGuid, jobFolder));
			options.AddOption(Text(OptionTypeGuids.StartFileGuid, Path.GetFileName(frames[0])));
			options.AddOption(Text(OptionTypeGuids.EndFileGuid, Path.GetFileName(frames[3])));
			BoolOption createGroup = new BoolOption(OptionTypeGuids.CreateGroupGuid, "", "");
			createGroup.Value = true;
			options.AddOption(createGroup);
			ArrayListOption ids = new ArrayListOption();
			ids.OptionId = OptionTypeGuids.GroupIdGuid;
			// The group ID list holds one label. The group saved by the job is looked up under
			// this value below.
			ids.Value = new ArrayList { "7001" };
			options.AddOption(ids);

			// The job comes from the factory the plug-in registered under the ingest job type, as
			// a submitted job would.
			Job job = mFixture.Factories.GetFactory(JobTypeGuids.AltitudeIngestJobGuid).BuildJob(options);
			new JobListAgent(mFixture.Jobs).AddPrioritizedJob(job);
			JobStatus status = mFixture.WaitForEnd(job.JobId);

			Assert.True(status.ProcessState == ProcessState.Done, status.ProcessState + ": " + status.Message);
			Assert.Equal(100f, status.PercentComplete);
			ElementGroup group = (ElementGroup)mFixture.Repository.Groups["7001"];
			Assert.NotNull(group);
			VideoElement clip = (VideoElement)group.VideoElements[0];
			// Four PNG frames must give a four-frame clip whose file exists under the video drive;
			// the 4800-sample WAV must appear as the group's first audio element on track 0.
			Assert.Equal(4, clip.Frames);
			Assert.True(File.Exists(clip.Filename));
			GroupAudioElement audio = (GroupAudioElement)group.AudioElements[0];
			Assert.Equal(4800, audio.Samples);
			Assert.Equal(0, audio.Track);
		}

		/// <summary>
		/// An ingest whose clip the repository refuses ends Invalid with the repository's message,
		/// and the ingest queued behind it then runs.
		/// </summary>
		[Fact]
		public void FailedIngestEndsAndNextJobStarts()
		{
			string jobFolder = Path.Combine(mFixture.Folder, "failing");
			string[] frames = mFixture.MakeSequence(jobFolder, "Bars_", 3);
			// A clip named "Lost" is refused with SystemUnavailable, and the second job, "Kept",
			// is saved normally from the same frames.
			mFixture.Repository.Unavailable = "Lost";
			JobListAgent agent = new JobListAgent(mFixture.Jobs);
			Job[] jobs = new Job[2];
			for (int i = 0; i < 2; i++)
			{
				OptionCollection options = new OptionCollection();
				options.AddOption(Text(OptionTypeGuids.NameGuid, i == 0 ? "Lost" : "Kept"));
				options.AddOption(Text(OptionTypeGuids.JobFolderGuid, jobFolder));
				options.AddOption(Text(OptionTypeGuids.StartFileGuid, Path.GetFileName(frames[0])));
				options.AddOption(Text(OptionTypeGuids.EndFileGuid, Path.GetFileName(frames[2])));
				jobs[i] = mFixture.Factories.GetFactory(JobTypeGuids.AltitudeIngestJobGuid).BuildJob(options);
				agent.AddPrioritizedJob(jobs[i]);
			}

			JobStatus failed = mFixture.WaitForEnd(jobs[0].JobId);
			JobStatus next = mFixture.WaitForEnd(jobs[1].JobId);

			Assert.True(failed.ProcessState == ProcessState.Invalid, failed.ProcessState + ": " + failed.Message);
			// The job's message must be exactly the message a RepositoryException carries for that
			// result.
			Assert.Equal(new RepositoryException(RepositoryWriterResult.SystemUnavailable).Message, failed.Message);
			// The queue must move on after the failure, so the job behind it ends Done.
			Assert.True(next.ProcessState == ProcessState.Done, next.ProcessState + ": " + next.Message);
		}

		/// <summary>
		/// A one-frame ingest's source file, named relative to its job folder, is deleted, or
		/// moved into the move folder, once the job is done, as its source file action says.
		/// </summary>
		[Fact]
		public void SingleFileIngestDeletesOrMovesItsSourceFile()
		{
			string jobFolder = Path.Combine(mFixture.Folder, "single");
			string moveFolder = Directory.CreateDirectory(Path.Combine(mFixture.Folder, "moved")).FullName;
			string[] frames = mFixture.MakeSequence(jobFolder, "Still_", 2);
			foreach (string action in new string[] { "delete", "move" })
			{
				// The delete pass uses the first frame and the move pass the second, so each job
				// owns its own source file.
				string frame = Path.GetFileName(frames[action == "delete" ? 0 : 1]);
				OptionCollection options = new OptionCollection();
				options.AddOption(Text(OptionTypeGuids.NameGuid, "Still " + action));
				options.AddOption(Text(OptionTypeGuids.JobFolderGuid, jobFolder));
				options.AddOption(Text(OptionTypeGuids.StartFileGuid, frame));
				options.AddOption(Text(OptionTypeGuids.EndFileGuid, frame));
				// The built job is cast to AltitudeIngestJob to set its source file action and
				// move folder before it is queued.
				AltitudeIngestJob job = (AltitudeIngestJob)mFixture.Factories.GetFactory(JobTypeGuids.AltitudeIngestJobGuid).BuildJob(options);
				job.SourceFileAction = action;
				job.MoveFolder = moveFolder;
				new JobListAgent(mFixture.Jobs).AddPrioritizedJob(job);
				JobStatus status = mFixture.WaitForEnd(job.JobId);

				Assert.True(status.ProcessState == ProcessState.Done, status.ProcessState + ": " + status.Message);
				// In both passes the frame must be gone from the job folder. After the loop, only
				// the moved frame must exist in the move folder.
				Assert.False(File.Exists(Path.Combine(jobFolder, frame)), action);
			}
			Assert.True(File.Exists(Path.Combine(moveFolder, Path.GetFileName(frames[1]))));
		}

		/// <summary>
		/// Exporting a saved group, as the export dialog queues it, writes one Targa file a frame
		/// and copies the group's audio file, stored by its name on the audio drive, as Audio0.wav.
		/// </summary>
		[Fact]
		public void ImageExportJobWritesTargaFramesOfGroup()
		{
			string[] frames = mFixture.MakeSequence(Path.Combine(mFixture.Folder, "source"), "Wipe_", 3);
			// The group's clip file is made by running the importer on the three PNG frames into
			// the video drive, waiting up to 10 s for ImportCompleted.
			ALTITUDEIMPORTERLib.ImportSpec spec = new ALTITUDEIMPORTERLib.ImportSpecClass();
			spec.StartFilePath = frames[0];
			spec.EndFilePath = frames[2];
			spec.OutputFilePath = Path.Combine(VideoElement.Drive, "wipe.ltv");
			ALTITUDEIMPORTERLib.AltitudeImporter importer = new ALTITUDEIMPORTERLib.AltitudeImporterClass();
			ManualResetEvent imported = new ManualResetEvent(false);
			importer.ImportCompleted += delegate { imported.Set(); };
			importer.ImportConfigure(spec);
			importer.ImportStart();
			Assert.True(imported.WaitOne(10000));

			VideoElement clip = new VideoElement();
			// The clip and audio file names are relative, so they are resolved against the
			// fixture's video and audio drives.
			clip.Filename = "wipe.ltv";
			clip.Frames = 3;
			clip.SetElementContent(ElementContent.VideoOnly);
			ElementGroup group = new ElementGroup(clip);
			group.Label = "7002";
			group.Name = "Wipe";
			group.AddVideoClip(new GroupVideoElement(clip));
			// Arbitrary bytes that the export must copy unchanged into Audio0.wav.
			byte[] sound = { 82, 73, 70, 70, 1, 2, 3, 4 };
			File.WriteAllBytes(Path.Combine(AudioElement.Drive, "wipe.wav"), sound);
			AudioElement track = new AudioElement();
			track.Filename = "wipe.wav";
			group.AddAudioClip(new GroupAudioElement(track));
			// The group is put straight into the store, skipping the writer.
			mFixture.Repository.Groups["7002"] = group;

			string exportFolder = Directory.CreateDirectory(Path.Combine(mFixture.Folder, "export")).FullName;
			ImageExportJobProcessor processor = (ImageExportJobProcessor)ImageExportJobProcessor.Instance;
			// The job list may hold earlier jobs, so the export job is picked by its type; if
			// several match, the last one in the list wins.
			Assert.True(processor.CreateExportJob(group, exportFolder, "", FieldData.Both, false));
			Job job = null;
			foreach (Job j in new JobListAgent(mFixture.Jobs).GetJobList())
				if (j.JobType == JobTypeGuids.ImageExportJobGuid)
					job = j;
			JobStatus status = mFixture.WaitForEnd(job.JobId);

			// Unlike ingest, which ends Done, a finished export ends Complete.
			Assert.True(status.ProcessState == ProcessState.Complete, status.ProcessState + ": " + status.Message);
			// The expected sequence folder name holds the group's name and label.
			string sequence = Path.Combine(exportFolder, "Wipe_GP-7002_JT-AI_SF-00000_EF-00002");
			Assert.Equal(sound, File.ReadAllBytes(Path.Combine(sequence, "Audio0.wav")));
			string[] targas = Directory.GetFiles(sequence, "*.tga");
			Assert.Equal(3, targas.Length);
			byte[] header = File.ReadAllBytes(targas[0]);
			// In the Targa header, byte 2 holds the image type and the 16-bit value at offset 12
			// holds the width. The check expects type 2 and a width of 32, the width of the source
			// frames.
			Assert.Equal(2, header[2]);
			Assert.Equal(32, BitConverter.ToInt16(header, 12));
		}
	}
}
