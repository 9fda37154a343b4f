using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Renlerix.Utility.Logging;

namespace Renlerix.Solsavel.Shared.BackEndCommon
{
	/// <summary>
	/// Sends one media file at a time to a destination server's SocketServer.
	/// </summary>
	public class MediaSocketClient
	{
		public const int ChunkSize = 65536;

		public Logger Logger;
		public event ChunkSent ChunkSentEvent;
		public event FileTransferError FileTransferErrorEvent;

		public Stream MediaTransferFile;
		public long FileSize;
		public string IPAddress;
		public int Port;
		public bool Paused;
		public bool Cancelled;
		public bool TransferInProgress;
		public ManualResetEvent CleanUpComplete = new ManualResetEvent(true);

		/// <summary>
		/// Connects to IPAddress:Port and writes MediaTransferFile in chunks; true when all was sent.
		/// </summary>
		public bool SendFile()
		{
			CleanUpComplete.Reset();
			TransferInProgress = true;
			Cancelled = false;
			DateTime start = DateTime.Now;
			try
			{
				using (TcpClient client = new TcpClient())
				{
					client.Connect(System.Net.IPAddress.Parse(IPAddress), Port);
					NetworkStream net = client.GetStream();
					byte[] buffer = new byte[ChunkSize];
					double total = 0;
					int read;
					while (!Cancelled && (read = MediaTransferFile.Read(buffer, 0, buffer.Length)) > 0)
					{
						while (Paused && !Cancelled)
							Thread.Sleep(100);
						net.Write(buffer, 0, read);
						total += read;
						if (ChunkSentEvent != null)
							ChunkSentEvent(total, (DateTime.Now - start).TotalSeconds);
					}
					return !Cancelled;
				}
			}
			catch (Exception e)
			{
				if (FileTransferErrorEvent != null)
					FileTransferErrorEvent(e);
				return false;
			}
			finally
			{
				if (MediaTransferFile != null)
					MediaTransferFile.Close();
				MediaTransferFile = null;
				TransferInProgress = false;
				CleanUpComplete.Set();
			}
		}
	}

	/// <summary>
	/// Receives one media file on a listening socket into a destination stream.
	/// </summary>
	public class SocketServer
	{
		public Logger Logger;
		public event ChunkSent ChunkReceivedEvent;
		public event FileTransferError FileTransferErrorEvent;

		public bool Paused;
		public bool Cancelled;
		public bool TransferInProgress;
		protected TcpListener mListener;

		/// <summary>
		/// The address the listener took; its port is what the source is told to connect to.
		/// </summary>
		public IPEndPoint IPInfo
		{
			get { return mListener == null ? null : (IPEndPoint)mListener.LocalEndpoint; }
		}

		public void PrepareToReceive(int port)
		{
			CleanUp();
			mListener = new TcpListener(System.Net.IPAddress.Any, port);
			mListener.Start(1);
			Cancelled = false;
		}

		/// <summary>
		/// Accepts one connection and reads until size bytes or the sender closes; true when the
		/// bytes read reach size (the destination is sector padded, so the sender's file may be shorter).
		/// </summary>
		public bool ReceiveFile(Stream destination, long size)
		{
			TransferInProgress = true;
			DateTime start = DateTime.Now;
			double total = 0;
			try
			{
				using (TcpClient client = mListener.AcceptTcpClient())
				{
					NetworkStream net = client.GetStream();
					byte[] buffer = new byte[MediaSocketClient.ChunkSize];
					int read;
					while (!Cancelled && total < size && (read = net.Read(buffer, 0, buffer.Length)) > 0)
					{
						while (Paused && !Cancelled)
							System.Threading.Thread.Sleep(100);
						destination.Write(buffer, 0, read);
						total += read;
						if (ChunkReceivedEvent != null)
							ChunkReceivedEvent(total, (DateTime.Now - start).TotalSeconds);
					}
				}
				destination.Flush();
				if (Logger != null)
					Logger.LogInfo(String.Format("Received {0} of {1} bytes", total, size));
				return !Cancelled && total > 0 && total + 512 > size;
			}
			catch (Exception e)
			{
				if (FileTransferErrorEvent != null)
					FileTransferErrorEvent(e);
				return false;
			}
			finally
			{
				TransferInProgress = false;
				CleanUp();
			}
		}

		public void CleanUp()
		{
			if (mListener != null)
			{
				mListener.Stop();
				mListener = null;
			}
		}
	}
}
