/*
 * Starts the clip server as a console program. It fills the shared application object with the
 * system name, ID and address, and with clients that point back at this server's own TCP URL. It
 * registers the licensing reader and the job maps, then opens the remoting channels. Next it
 * starts the repository, the plug-ins, the element engine, system info, diagnostics and the
 * transfer service, in that order, and publishes the job list. It then blocks until Enter or
 * Ctrl+C and disposes the back end. Settings come from the application config, where a missing or
 * empty value takes its default.
 */
using System;
using System.Collections;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Runtime.Remoting;
using System.Threading;

using Renlerix.Jobframework;
using Renlerix.Licensing;
using Renlerix.Solsavel.Shared.AppUtility;
using Renlerix.Solsavel.Shared.BackEndCommon;
using Renlerix.Solsavel.Shared.ChannelPlugIn;
using Renlerix.Solsavel.Shared.ElementEngineCommon;
using Renlerix.Solsavel.Shared.PublicStreams;
using Renlerix.Solsavel.Shared.RepositoryCommon;

namespace Renlerix.Solsavel.BackEnd.SolsavelServer
{
	/// <summary>
	/// The clip server program, XClyps.exe: starts SolsavelBackend on TCP 8866 with the channel
	/// plug-ins from PlugIns/, and stops on Enter or Ctrl+C.
	/// </summary>
	public class XClypsServer
	{
		public const string PlugInListName = "ChannelPlugIns";

		public static int Main(string[] args)
		{
			string dir = AppDomain.CurrentDomain.BaseDirectory;
			string name = Environment.MachineName;
			// The repository client and the transfer factory below reach this same process through
			// this URL, so they only work once the TCP channel and the repository have been
			// started further down.
			string url = RemotingUrlBuilder.TCPUrl(Setting("IPAddress", "127.0.0.1"), RemotingConsts.DefaultTCPPort);

			AppMOFactory.AppMO.SystemName = name;
			AppMOFactory.AppMO.SystemID = Setting("SystemID", name);
			AppMOFactory.AppMO.IPAddress = Setting("IPAddress", "127.0.0.1");
			AppMOFactory.AppMO.RepoClient = new RepositoryClient(new RemotingRepositoryObjectFactory(url), true);
			AppMOFactory.AppMO.TransferFactory = new RemotingTransferObjectFactory(url);
			StreamInfo.DefaultSystemName = name;
			StreamInfo.DefaultSystemID = AppMOFactory.AppMO.SystemID;
			Renlerix.ManagedObjectRepository.Instance.AddManagedObject(LicensingReader.ListName, new LicensingReader());
			Renlerix.Utility.Options.OptionMap.OptionConfigFile = Path.Combine(dir, "Options.xml");
			// Clip files (video and audio elements) live on the data drive: a folder, Clips beside the exe unless set.
			VideoElement.Drive = AudioElement.Drive = Directory.CreateDirectory(Path.Combine(dir, Setting("DataDrive", "Clips"))).FullName;
			// The job list and the job and progress factory maps the plug-ins' job processors use.
			JobList jobs = new JobList();
			// These are registered before the plug-ins load, so the plug-ins' job processors and
			// ingest factories can find the list and the maps in the repository.
			Renlerix.ManagedObjectRepository.Instance.AddManagedObject(JobList.ListName, jobs);
			Renlerix.ManagedObjectRepository.Instance.AddManagedObject(JobFactoryMap.ListName, new JobFactoryMap());
			Renlerix.ManagedObjectRepository.Instance.AddManagedObject(JobProgressUpdaterFactoryMap.ListName, new JobProgressUpdaterFactoryMap());

			SolsavelBackend backend = new SolsavelBackend(name, Path.Combine(dir, "logfile.xml"));
			// Only the TCP channel is requested: the flags before the shared memory and HTTP ports
			// are false. On failure the program ends with exit code 1 before anything else starts.
			if (!backend.InitializeChannels(false, RemotingConsts.SharedMemoryPort, true, RemotingConsts.DefaultTCPPort, false, RemotingConsts.DefaultHTTPPort))
			{
				Console.WriteLine("XClyps: the remoting channels could not be opened on tcp port " + RemotingConsts.DefaultTCPPort);
				return 1;
			}
			backend.StartRepository(Setting("RepositoryConnection", ""), Setting("FailoverConnection", ""), SolsavelBackend.TCPPortName);
			LoadPlugIns(Path.Combine(dir, "PlugIns"), Path.Combine(dir, "XClyps.xml"));
			backend.StartElementEngine();
			backend.StartSystemInfoService();
			backend.StartDiagnostics();
			backend.StartTransferService();
			// The job list, published like the back end's objects, for the clients that submit jobs.
			RemotingServices.Marshal(jobs, "JobList");
			Console.WriteLine("XClyps {0} started: tcp port {1}, {2} streams, repository {3}, element engine {4}, system info {5}.",
				name, RemotingConsts.DefaultTCPPort, StreamManager.Instance.Streams.Count, backend.isRepositoryRunning(),
				backend.isElementEngineRunning(), backend.isSystemInfoRunning());

			ManualResetEvent stop = new ManualResetEvent(false);
			// Cancelling the event keeps Ctrl+C from ending the process at once, so the back end
			// is still disposed below.
			Console.CancelKeyPress += delegate(object sender, ConsoleCancelEventArgs e) { e.Cancel = true; stop.Set(); };
			// End of input, where ReadLine returns null, does not stop the server; only an entered
			// line or Ctrl+C does. The thread is a background thread, so it never keeps the
			// process alive after Main returns.
			Thread input = new Thread(delegate() { if (Console.In.ReadLine() != null) stop.Set(); });
			input.IsBackground = true;
			input.Start();
			stop.WaitOne();

			backend.Dispose();
			Console.WriteLine("XClyps stopped.");
			return 0;
		}

		static string Setting(string key, string defaultValue)
		{
			string value = ConfigurationManager.AppSettings[key];
			return String.IsNullOrEmpty(value) ? defaultValue : value;
		}

		/// <summary>
		/// Creates every public IPlugInFactory in the folder's assemblies, registers the providers
		/// they make in the list "ChannelPlugIns", and maps their channels to the saved streams.
		/// </summary>
		static void LoadPlugIns(string folder, string configFile)
		{
			Renlerix.ManagedObjectRepository repository = Renlerix.ManagedObjectRepository.Instance;
			if (!Directory.Exists(folder))
				return;
			// The mapper settings file sits beside the plug-in config under the same name with a
			// .settings extension, for example XClyps.settings.
			Star.SettingsXpress.SettingsFile.Create(Path.ChangeExtension(configFile, ".settings"));
			foreach (string file in Directory.GetFiles(folder, "*.dll"))
			{
				try
				{
					foreach (Type type in Assembly.LoadFrom(file).GetExportedTypes())
					{
						// Interfaces count as abstract and are skipped. GetConstructor with no
						// types finds only a public parameterless constructor.
						if (!typeof(IPlugInFactory).IsAssignableFrom(type) || type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null)
							continue;
						IChannelServiceProvider[] providers = ((IPlugInFactory)Activator.CreateInstance(type)).CreateServiceProviders(configFile, PlugInListName, repository);
						if (providers == null)
							continue;
						foreach (IChannelServiceProvider provider in providers)
						{
							// Each provider joins the ChannelPlugIns list and receives the
							// repository, and then its channels are mapped to the streams saved in
							// the settings file.
							repository.AddManagedObject(PlugInListName, provider);
							provider.RegisterMORepository(repository);
							ChannelStreamMapper mapper = new ChannelStreamMapper(provider);
							mapper.SetSettingsKey(Star.SettingsXpress.SettingsFile.Settings);
							mapper.LoadStreams();
						}
					}
				}
				catch (Exception e)
				{
					// A failure skips the rest of that assembly's types, including providers not
					// yet mapped, but later files still load.
					Console.WriteLine("XClyps: plug-in " + file + " not loaded: " + e.Message);
				}
			}
		}
	}
}
