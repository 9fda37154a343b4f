using System;
using System.Collections;
using System.Configuration;
using System.IO;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using System.Threading;
using Renlerix.Jobframework;
using Renlerix.Solsavel.BackEnd.ChannelPlugIns.AltitudePlugIn;
using Renlerix.Solsavel.BackEnd.SolsavelServer;
using Renlerix.Solsavel.Shared.AppUtility;
using Renlerix.Solsavel.Shared.BackEndCommon;
using Renlerix.Solsavel.Shared.ChannelPlugIn;
using Renlerix.Solsavel.Shared.RepositoryCommon;
using Renlerix.Utility.Options;
using FrameRates = Renlerix.Utility.TimeCode.FrameRates;

namespace ClipJobs
{
	/// <summary>
	/// The clip server's job controls, as its front end would show them: the Altitude plug-in's
	/// ingest control and the export form, submitting to the running server's job list over
	/// remoting. Each job submitted is followed: its status is printed as it changes, until it ends.
	/// A group transfer to another system's clip server is started on the server, as the front end
	/// starts it, and followed through a listener.
	/// </summary>
	public class Program
	{
		private const string Usage = "usage: ClipJobs ingest | export <groupLabel>... | transfer <destinationHost> <destinationName> <destinationSystemID> <groupLabel>...";

		private static JobListAgent sAgent;
		private static Hashtable sStatus = new Hashtable();
		private static volatile bool sDialogClosed;

		[STAThread]
		public static int Main(string[] args)
		{
			if (args.Length == 0 || (args[0] != "ingest" && args[0] != "export" && args[0] != "transfer") || (args[0] == "transfer" && args.Length < 5))
			{
				Console.WriteLine(Usage);
				return 1;
			}
			string dir = AppDomain.CurrentDomain.BaseDirectory;
			string url = RemotingUrlBuilder.TCPUrl(ConfigurationManager.AppSettings["ServerAddress"] ?? "127.0.0.1", RemotingConsts.DefaultTCPPort);
			if (args[0] == "transfer")
			{
				// The source server calls the transfer listener back on a port of this process.
				BinaryServerFormatterSinkProvider provider = new BinaryServerFormatterSinkProvider();
				provider.TypeFilterLevel = TypeFilterLevel.Full;
				Hashtable properties = new Hashtable();
				properties["port"] = 0;
				ChannelServices.RegisterChannel(new TcpChannel(properties, new BinaryClientFormatterSinkProvider(), provider), false);
			}
			else
				ChannelServices.RegisterChannel(new TcpClientChannel(), false);
			OptionMap.OptionConfigFile = Path.Combine(dir, "Options.xml");
			VideoElement.Drive = AudioElement.Drive = Path.GetFullPath(Path.Combine(dir, ConfigurationManager.AppSettings["DataDrive"] ?? "."));

			try
			{
				if (args[0] == "transfer")
					return Transfer(url, args);
				JobList list = (JobList)Activator.GetObject(typeof(JobList), url + "JobList");
				sAgent = new JobListAgent(list);
				// The jobs already in the list are not followed.
				foreach (Job job in sAgent.GetJobList())
					sStatus[job.JobId] = "";
				Thread follower = new Thread(Follow);
				follower.IsBackground = true;
				follower.Start();

				if (args[0] == "ingest")
					IngestVideoElement.ShowControlDialog(null, true, new AltitudeIngestFactory(list).CreateIngestControl());
				else
					Export(url, args);
				sDialogClosed = true;
				follower.Join();
				return 0;
			}
			catch (Exception e)
			{
				Console.WriteLine("ClipJobs: " + e.Message);
				return 1;
			}
		}

		/// <summary>
		/// Reads the groups by label from the server's repository and shows the export form for
		/// them; the Targa (image sequence) and movie exports submit through this agent.
		/// </summary>
		private static void Export(string url, string[] args)
		{
			ArrayList groups = ReadGroups(url, args, 1);
			((ImageExportJobProcessor)ImageExportJobProcessor.Instance).Agent = sAgent;
			((MovieExportJobProcessor)MovieExportJobProcessor.Instance).Agent = sAgent;
			ExportOptionForm form = new ExportOptionForm();
			form.Groups = groups;
			form.ShowDialog();
		}

		/// <summary>
		/// The groups of the labels from args[first] on, read from the server's repository.
		/// </summary>
		private static ArrayList ReadGroups(string url, string[] args, int first)
		{
			RepositoryClient repository = new RepositoryClient(new RemotingRepositoryObjectFactory(url), true);
			ArrayList groups = new ArrayList();
			for (int i = first; i < args.Length; i++)
			{
				ElementGroup group = repository.GetGroupByUserDefinedID(args[i], FrameRates.FR29_97);
				Console.WriteLine("Group {0} \"{1}\": {2} video, {3} audio element(s)", group.Label, group.Name, group.NumVideoElements, group.NumAudioElements);
				foreach (VideoElement clip in group.VideoElements)
					Console.WriteLine("  {0}: {1} frames, {2}", clip.Filename, clip.Frames, File.Exists(clip.Filename) ? "present" : "missing");
				groups.Add(group);
			}
			return groups;
		}

		/// <summary>
		/// Reads the groups by label and starts their transfer on the server's TransferManager to
		/// the clip server of another system (args: destination host, its name and its system ID),
		/// then registers a listener for it there and waits until the transfer has ended.
		/// </summary>
		private static int Transfer(string url, string[] args)
		{
			ArrayList groups = ReadGroups(url, args, 4);
			IGroupTransferManager manager = new RemotingTransferObjectFactory(url).GetTransferManager();
			RemotingTransferObjectFactory destination = new RemotingTransferObjectFactory(RemotingUrlBuilder.TCPUrl(args[1], RemotingConsts.DefaultTCPPort));
			string guid = manager.StartGroupTransfer(groups, destination, args[2], args[3]);
			Console.WriteLine("Transfer {0} of {1} group(s) to {2} ({3}) started", guid, groups.Count, args[2], args[3]);
			TransferListener listener = new TransferListener(guid);
			((GroupTransferManager)Activator.GetObject(typeof(GroupTransferManager), url + RemotingTransferObjectFactory.TransferObject)).RegisterTransferListener(listener);
			StatusArgs status = new StatusArgs();
			// The server drops the transfer from its list after it has told the listener its end.
			while (manager.GetTransferStatus(guid, true, ref status) != TransferStatus.NotFound)
				Thread.Sleep(250);
			if (!listener.Ended)
			{
				// The server tells a transfer's end only to a listener registered before it.
				Console.WriteLine("Transfer: ended before its listener was registered");
				return 1;
			}
			return listener.WithErrors ? 1 : 0;
		}

		/// <summary>
		/// Prints each new job's status when it changes; ends when the dialog is closed and every
		/// job followed has ended.
		/// </summary>
		private static void Follow()
		{
			bool running, closed;
			do
			{
				// Read before the list, so the jobs submitted as the dialog closed are seen.
				closed = sDialogClosed;
				running = false;
				foreach (Job job in sAgent.GetJobList())
				{
					if ((string)sStatus[job.JobId] == "")
						continue;
					JobStatus status = sAgent.GetJobStatus(job.JobId);
					string line = String.Format("{0} {1}: {2} {3:0}% {4}", job.GetType().Name, job.Name, status.ProcessState, status.PercentComplete, status.Message);
					if (line != (string)sStatus[job.JobId])
						Console.WriteLine(line);
					sStatus[job.JobId] = line;
					running |= status.ProcessState == ProcessState.Setup || status.ProcessState == ProcessState.Processing
						|| status.ProcessState == ProcessState.StopProcessing;
				}
				Thread.Sleep(250);
			}
			while (running || !closed);
		}
	}
}
