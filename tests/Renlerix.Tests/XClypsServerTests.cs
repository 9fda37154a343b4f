using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using Renlerix.Solsavel.Shared.BackEndCommon;
using Renlerix.Solsavel.Shared.ElementEngineCommon;
using Renlerix.Solsavel.Shared.PublicStreams;
using Renlerix.Solsavel.Shared.RepositoryCommon;
using Xunit;

namespace Renlerix.Tests
{
	/// <summary>
	/// Runs XClyps.exe as its own process, as a user starts it; it listens on the code's port 8866
	/// on this machine (the plugin and COMPublicStream name that port), so nothing else may use it.
	/// </summary>
	public class XClypsServerFixture : IDisposable
	{
		public readonly Process Server;
		public readonly string StartLine;
		public const string Url = "tcp://127.0.0.1:8866/";

		public XClypsServerFixture()
		{
			ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "XClyps.exe") + "\"");
			info.UseShellExecute = false;
			info.RedirectStandardInput = true;
			info.RedirectStandardOutput = true;
			Server = Process.Start(info);
			StartLine = Server.StandardOutput.ReadLine();
		}

		/// <summary>
		/// Enter stops the server, which disposes the back end.
		/// </summary>
		public void Dispose()
		{
			Server.StandardInput.WriteLine();
			if (!Server.WaitForExit(10000))
				Server.Kill();
		}
	}

	public class XClypsServerTests : IClassFixture<XClypsServerFixture>
	{
		readonly XClypsServerFixture mServer;

		public XClypsServerTests(XClypsServerFixture server)
		{
			mServer = server;
		}

		[Fact]
		public void ServerStartsAndPublishesItsStreamsOverLoopback()
		{
			Assert.Contains("started: tcp port 8866", mServer.StartLine);
			// The licence reader refuses, so no plug-in makes channels and there are no streams.
			IStreamManager manager = (IStreamManager)Activator.GetObject(typeof(IStreamManager), XClypsServerFixture.Url + "StreamManager");
			Assert.Empty(manager.Streams);
			COMPublicStream publicStream = new COMPublicStream();
			Assert.True(publicStream.SystemConnect("127.0.0.1"));
			Assert.Equal(0, publicStream.GetStreamCount());
		}

		[Fact]
		public void TransferServiceRefusesATransferItsSourceDoesNotKnow()
		{
			IGroupTransferManager manager = new RemotingTransferObjectFactory(XClypsServerFixture.Url).GetTransferManager();
			DestinationTransferData data = new DestinationTransferData();
			data.Groups = new ArrayList { new ElementGroup() };
			data.Factory = new RemotingTransferObjectFactory(XClypsServerFixture.Url);
			data.TransferGuid = Guid.NewGuid().ToString();
			data.SourceName = "peer";

			Assert.Equal(TransferResult.Failed, manager.Transfer(data));
			StatusArgs status = new StatusArgs();
			Assert.Equal(TransferStatus.NotFound, manager.GetTransferStatus(data.TransferGuid, false, ref status));
			// The refused request left no incoming transfer behind, so the next one is taken.
			Assert.Equal(TransferResult.Failed, manager.Transfer(data));
		}
	}
}
