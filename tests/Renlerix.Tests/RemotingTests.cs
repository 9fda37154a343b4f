/*
 * Two AppDomains stand in for a service process and a client process, each with its own config
 * file that sets LocalServicePort to a free loopback port. ServerSide and ClientSide are created
 * inside those domains, so every call the tests make on them crosses the domain boundary through a
 * remoting proxy. The fixture starts the server before the client, and the client is given the
 * server's port. The tests drive the client to submit commands, list services, query a missing
 * queue and send a heartbeat, and they drive the server to wait for that heartbeat. Because xUnit
 * shares the class fixture, both domains live for all the tests in RemotingTests.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Renlerix.Command;
using Renlerix.Command.CommandClient;
using Renlerix.Command.CommandServer;
using Renlerix.Command.Server;
using Renlerix.Communications;
using Renlerix.Communications.Remoting;
using Renlerix.Communications.Services;
using Renlerix.Utility.Heartbeat;
using Renlerix.Utility.Heartbeat.HeartbeatService;
using Xunit;

namespace Renlerix.Tests
{
	/// <summary>
	/// A service process and a client process, each played by an AppDomain whose config file gives
	/// it its LocalServicePort; they talk over TCP remoting on 127.0.0.1.
	/// </summary>
	public class RemotingFixture : IDisposable
	{
		/// <summary>
		/// TestQueue registers under this ID, and ClientSide.Submit uses the same ID to address it,
		/// so the two sides stay in step only through this constant.
		/// </summary>
		public const string QueueID = "Test Command Queue";
		public readonly ServerSide Server;
		public readonly ClientSide Client;
		/// <summary>
		/// Kept so that a test can start an extra client domain against the same running server.
		/// </summary>
		public readonly int ServerPort;
		private readonly AppDomain mServerDomain;
		private readonly AppDomain mClientDomain;

		public RemotingFixture()
		{
			int serverPort = ServerPort = FreePort();
			mServerDomain = NewDomain("server", serverPort);
			mClientDomain = NewDomain("client", FreePort());
			Server = (ServerSide)mServerDomain.CreateInstanceAndUnwrap(typeof(ServerSide).Assembly.FullName, typeof(ServerSide).FullName);
			Server.Start();
			Client = (ClientSide)mClientDomain.CreateInstanceAndUnwrap(typeof(ClientSide).Assembly.FullName, typeof(ClientSide).FullName);
			Client.Start(serverPort);
		}

		public void Dispose()
		{
			AppDomain.Unload(mClientDomain);
			AppDomain.Unload(mServerDomain);
		}

		/// <summary>
		/// Binding to port 0 lets the OS pick an unused loopback port, which is read back and
		/// released before the domain binds it.
		/// </summary>
		internal static int FreePort()
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		/// <summary>
		/// Each call writes a new config file whose temp-folder name carries a GUID, so domains
		/// never share one. For example, ("server", 50123) writes server-&lt;guid&gt;.config with
		/// LocalServicePort = 50123. settings is raw appSettings XML that goes straight after that
		/// key.
		/// </summary>
		internal static AppDomain NewDomain(string name, int port, string settings = "")
		{
			// CodeBase is a file URI; LocalPath turns it into a path, so the new domain loads its
			// assemblies from the test assembly's folder.
			string dir = Path.GetDirectoryName(new Uri(typeof(RemotingFixture).Assembly.CodeBase).LocalPath);
			string config = Path.Combine(Path.GetTempPath(), name + "-" + Guid.NewGuid() + ".config");
			File.WriteAllText(config, "<?xml version=\"1.0\"?><configuration><appSettings><add key=\"LocalServicePort\" value=\""
				+ port + "\"/>" + settings + "</appSettings></configuration>");
			AppDomainSetup setup = new AppDomainSetup { ApplicationBase = dir, ConfigurationFile = config };
			return AppDomain.CreateDomain(name, null, setup);
		}
	}

	/// <summary>
	/// As a MarshalByRefObject it stays in the server domain while the fixture holds a proxy to it;
	/// it also acts as the heartbeat receiver that the test waits on.
	/// </summary>
	public class ServerSide : MarshalByRefObject, IHeartbeatReceiver
	{
		/// <summary>
		/// Set by Heartbeat and never reset, so once a heartbeat has arrived, any later wait
		/// returns at once with the last sender.
		/// </summary>
		private readonly ManualResetEvent mHeartbeat = new ManualResetEvent(false);
		private string mSender;

		/// <summary>
		/// Starts the remoting server as the service does, with one command queue.
		/// </summary>
		public void Start()
		{
			BaseRemotingServer server = new BaseRemotingServer("Test Service");
			SystemDefiner.SetAsPrototype();
			server.StartServer();
			RemotingServiceProvider.ExposeToRemoting(server);
			CommandService.ExposeToRemoting(server);
			// Starts the queue that RemotingFixture.QueueID names; the way it handles each command
			// type is what the client-side tests observe.
			new TestQueue().Start();
			// Registers this object with a heartbeat service, which passes the client's heartbeat
			// on to Heartbeat.
			new HeartbeatService().RegisterHeartbeatReceiver(this);
		}

		public string WaitForHeartbeat()
		{
			// Waits at most 10000 ms and returns null on timeout, so a missing heartbeat fails the
			// assertion instead of hanging the test.
			return mHeartbeat.WaitOne(10000) ? mSender : null;
		}

		public void Heartbeat(IHeartbeatSenderInfo sender)
		{
			// The sender ID is stored before the event is set, so a waiter that wakes up reads the
			// new value.
			mSender = sender.ID;
			mHeartbeat.Set();
		}

		public int TimeoutInterval
		{
			get { return 1000; }
		}

		public HeartbeatReceiverDel HeartBeatReceiveMethod
		{
			get { return Heartbeat; }
		}

		/// <summary>
		/// Has no command types; its behaviour depends only on CommandTypeID. "late" delays the
		/// submit reply, "fail" throws, and any other command does nothing and completes.
		/// </summary>
		private class TestQueue : CommandQueue, ICommandQueue
		{
			public TestQueue() : base(RemotingFixture.QueueID, "Test queue", new ICommandType[0])
			{
			}

			/// <summary>
			/// A "late" command's submitter hears back only after the command has run and called back.
			/// </summary>
			public new CommandStatus SubmitCommand(ICommand theCommand, IClientCommandServiceFactory theClient)
			{
				// Listing ICommandQueue again on this class makes interface calls map to this
				// hiding method rather than to the base one.
				CommandStatus status = base.SubmitCommand(theCommand, theClient);
				if (theCommand.CommandTypeID == "late")
				{
					// Holds the remote submit call open for a second after the base has queued the
					// command, so the command can run and call back before the client gets its
					// status.
					Thread.Sleep(1000);
				}
				return status;
			}

			protected override void DoCommand(ICommand theCommand)
			{
				if (theCommand.CommandTypeID == "fail")
				{
					// The test expects this exception's message to come back to the client as the
					// failure thrown by CommandServiceAgent.
					throw new InvalidOperationException("command refused");
				}
			}
		}
	}

	/// <summary>
	/// Serializable, so the server receives a copy of it by value and reads ID from it locally.
	/// </summary>
	[Serializable]
	public class TestSender : IHeartbeatSenderInfo
	{
		public string ID
		{
			get { return "test client"; }
		}
	}

	public class ClientSide : MarshalByRefObject
	{
		protected SystemDefiner mServerSystem;
		private RemotingServiceProviderFactory mProvider;

		/// <summary>
		/// Serves the command client callbacks and registers the service's provider by its address.
		/// </summary>
		public void Start(int serverPort)
		{
			BaseRemotingServer server = new BaseRemotingServer("Test Client");
			server.StartServer();
			RemotingServiceProvider.ExposeToRemoting(server);
			CommandClientService.ExposeToRemoting(server);

			Connection connection = new Connection("127.0.0.1", AddressType.IP);
			connection.Port = serverPort;
			mServerSystem = new SystemDefiner(connection);
			mProvider = new RemotingServiceProviderFactory();
			mProvider.SetConnection(connection);
			// Registering the factory with the domain-wide service manager lets agents in this
			// domain find services at the server's connection.
			ServiceManagerMO.Instance.RegisterServiceProvider(mProvider);
		}

		/// <summary>
		/// The state the queue set, or the message of the failure the agent throws.
		/// </summary>
		public object Submit(string commandType)
		{
			CommandServiceAgent agent = new CommandServiceAgent(RemotingFixture.QueueID, CommandUtility.CreateServiceDefiner(mServerSystem));
			try
			{
				// Returns a boxed CommandState on success and a string on failure, which is why
				// the result type is object and the tests compare it with either kind.
				return agent.SubmitCommand(new BaseCommand(commandType)).CommandState;
			}
			catch (Exception e)
			{
				return e.Message;
			}
		}

		public string[] ServiceIDs()
		{
			// GetAllServices returns a non-generic collection, so each item is cast to
			// IServiceFactory before its definer's ID is taken.
			return mProvider.GetServiceProvider().GetAllServices().Cast<IServiceFactory>().Select(f => f.ServiceDefiner.ID).ToArray();
		}

		/// <summary>
		/// Reaches the command service through the factory the provider returned.
		/// </summary>
		public CommandState StateInUnknownQueue()
		{
			// Takes the factory from the provider instead of through an agent, to show that the
			// factories the provider hands out reach the live service.
			ICommandServiceFactory factory = (ICommandServiceFactory)mProvider.GetServiceProvider().GetServiceFactory(CommandUtility.CommandServiceID);
			return factory.GetCommandService().GetCommandStatus("no such queue", new BaseCommand("take")).CommandState;
		}

		public void SendHeartbeat()
		{
			ICommandServiceFactory factory = (ICommandServiceFactory)mProvider.GetServiceProvider().GetServiceFactory(CommandUtility.CommandServiceID);
			// Reaches the server's heartbeat service through the command service's
			// HeartbeatServiceFactory and sends it a serialized TestSender.
			factory.GetCommandService().HeartbeatServiceFactory.GetHeartbeatService().Heartbeat(new TestSender());
		}
	}

	/// <summary>
	/// IClassFixture gives every test in this class the same RemotingFixture, so all of them share
	/// one server and one client.
	/// </summary>
	public class RemotingTests : IClassFixture<RemotingFixture>
	{
		private readonly RemotingFixture mFixture;

		public RemotingTests(RemotingFixture fixture)
		{
			mFixture = fixture;
		}

		[Fact]
		public void SubmittedCommandCallsBackWithTheStateTheQueueSet()
		{
			Assert.Equal(CommandState.Completed, mFixture.Client.Submit("take"));
			// A "fail" command returns the text of the exception thrown by DoCommand, not a
			// CommandState.
			Assert.Equal("command refused", mFixture.Client.Submit("fail"));
		}

		[Fact]
		public void CallbackBeforeTheSubmitReturnsReachesANewClient()
		{
			// A new client process, whose first command calls back before its submit returns.
			AppDomain domain = RemotingFixture.NewDomain("late-client", RemotingFixture.FreePort());
			try
			{
				// A client created only for this test, so that its first command's callback
				// reaches a domain that has never served a callback before.
				ClientSide client = (ClientSide)domain.CreateInstanceAndUnwrap(typeof(ClientSide).Assembly.FullName, typeof(ClientSide).FullName);
				client.Start(mFixture.ServerPort);
				Assert.Equal(CommandState.Completed, client.Submit("late"));
			}
			finally
			{
				// Unloading in finally removes the extra domain even when the assertion fails.
				AppDomain.Unload(domain);
			}
		}

		[Fact]
		public void ProviderGivesFactoriesThatReachTheService()
		{
			Assert.Contains(CommandUtility.CommandServiceID, mFixture.Client.ServiceIDs());
			Assert.Contains(ServiceProvider.ServiceFactoryID, mFixture.Client.ServiceIDs());
			// A queue ID that is unknown to the service comes back as CommandState.Error.
			Assert.Equal(CommandState.Error, mFixture.Client.StateInUnknownQueue());
		}

		[Fact]
		public void HeartbeatServiceAnswersARemoteCaller()
		{
			mFixture.Client.SendHeartbeat();
			// The ID that TestSender.ID returns in the client domain must arrive in the server
			// domain.
			Assert.Equal("test client", mFixture.Server.WaitForHeartbeat());
		}
	}
}
