/*
 * Declares the shared terms of server-to-server group transfers: status, result and error enums,
 * progress and status delegates, serializable data passed between servers, and the transfer
 * managers' remoting interfaces. A caller reaches a remote server's IGroupTransferManager through
 * RemotingTransferObjectFactory, which joins a base URL to the published object name. The
 * [Serializable] types travel by value across those calls.
 */
using System;
using System.Collections;
using Renlerix.Solsavel.Shared.RepositoryCommon;

namespace Renlerix.Solsavel.Shared.BackEndCommon
{
	public enum TransferStatus
	{
		InProgress,
		Transferring,
		Paused,
		Stopped,
		ReceivingFile,
		SavingGroupData,
		Failed,
		NotFound,
		/// <summary>
		/// These three are aliases with the same values as Transferring, Paused and Stopped, so
		/// either name compares equal.
		/// </summary>
		RUNNING = Transferring,
		PAUSED = Paused,
		STOPPED = Stopped
	}

	public enum TransferResult {Succeeded, Failed, ErrorCancelled, ErrorAlreadyExists, ErrorException}

	public enum TransferErrorCause {Undefined, TransferError, ElementAlreadyExists, DatabaseError, Exception, VideoElement, AudioElement}

	/// <summary>
	/// Ready is the initial value of AppMOFactory's SystemStatus.
	/// </summary>
	public enum SystemStatus {Ready, Busy}

	/// <summary>
	/// Carries the running byte total and the seconds since the send or receive began, as
	/// MediaSocketClient and SocketServer raise it.
	/// </summary>
	public delegate void ChunkSent(double totalSent, double duration);
	public delegate void FileTransferError(Exception ex);
	public delegate void PauseTransfer(bool unPause);
	public delegate void StopTransfer();
	/// <summary>
	/// These signatures match SocketServer.ReceiveFile and MediaSocketClient.SendFile, so those
	/// methods can be bound to these delegates.
	/// </summary>
	public delegate bool ReceiveFile(System.IO.Stream destination, long size);
	public delegate bool SendFile();
	public delegate void SystemStatusChange(SystemStatus status);

	/// <summary>
	/// One transfer between two servers, named by its GUID.
	/// </summary>
	[Serializable]
	public class TransferInfo
	{
		public string SourceName;
		public string DestinationName;
		public int NumGroups;
		public string TransferGuid;

		public TransferInfo(string sourceName, string destinationName, int numGroups, string transferGuid)
		{
			SourceName = sourceName;
			DestinationName = destinationName;
			NumGroups = numGroups;
			TransferGuid = transferGuid;
		}
	}

	[Serializable]
	public struct StatusArgs
	{
		public string TransferGuid;
		public TransferStatus status;
		public string Message;
		public string CurrentGroupName;
		public int CurrentGroupIndex;
		/// <summary>
		/// These byte counts are doubles like ChunkSent's total, so a progress fraction is their
		/// quotient with no cast.
		/// </summary>
		public double NumBytesWritten;
		public double CurrentFileSizeInBytes;
		public double TransferTime;
	}

	[Serializable]
	public struct TransferErrorData
	{
		public ElementGroup FailedGroup;
		public string ErrorMessage;
		public TransferErrorCause Cause;

		public TransferErrorData(ElementGroup failedGroup, string errorMessage, TransferErrorCause cause)
		{
			FailedGroup = failedGroup;
			ErrorMessage = errorMessage;
			Cause = cause;
		}
	}

	[Serializable]
	public struct TransferCompleteData
	{
		public ArrayList ErrorData;
		public bool Cancelled;
		public bool WithErrors;
		public string Message;
	}

	[Serializable]
	public struct TransferDetail
	{
		public TransferInfo Info;
		public TransferStatus Status;
	}

	/// <summary>
	/// What the source server hands the destination: the groups and the way back to the source.
	/// </summary>
	[Serializable]
	public class DestinationTransferData
	{
		public ArrayList Groups;
		public RemotingTransferObjectFactory Factory;
		public string TransferGuid;
		public string SourceName;

		public override string ToString()
		{
			// A null Groups counts as 0; a transfer with three groups formats as "<guid> from
			// <source>, 3 groups".
			return String.Format("{0} from {1}, {2} groups", TransferGuid, SourceName, Groups == null ? 0 : Groups.Count);
		}
	}

	public interface ITransferManager
	{
		TransferInfo TransferInfo {get;}
		TransferStatus CurrentStatus {get;}
		StatusArgs StatusArgs {get;}
		bool Pause {get; set;}
		bool SystemPause {get; set;}
		void Cancel();
		void CancelTransfer();
	}

	public interface ISourceTransferManager
	{
		bool Pause {get; set;}
		bool SystemPause {get; set;}
		void RegisterManager(ITransferManager manager);
		void NextGroup(string name, int index);
		double PrepareToSend(Element element, string IPAddress, int port);
		void StartSend();
		void CancelCurrentSend();
		void TransferComplete(TransferCompleteData data);
		void Cancel();
	}

	public interface IGroupTransferManager
	{
		string StartGroupTransfer(ArrayList groups, RemotingTransferObjectFactory factory, string destinationName, string destinationID);
		ISourceTransferManager GetSourceTM(string guid);
		TransferResult Transfer(DestinationTransferData data);
		/// <summary>
		/// info is passed by ref so that the implementation can fill it in alongside the status it
		/// returns.
		/// </summary>
		TransferStatus GetTransferStatus(string guid, bool isSource, ref StatusArgs info);
		void CancelTransfer(string guid);
	}

	public interface ITransferListener
	{
		string TransferGuid {get;}
		void Update(StatusArgs args);
		void EnablePause(bool enable);
		void TransferComplete(TransferCompleteData data);
		event PauseTransfer PauseTransferEvent;
		event StopTransfer StopTransferEvent;
	}

	public interface ITransferCompletedListener
	{
		void TransferComplete(TransferCompleteData data);
	}

	/// <summary>
	/// Reaches a server's published "TransferManager" at Url.
	/// </summary>
	[Serializable]
	public class RemotingTransferObjectFactory
	{
		/// <summary>
		/// Appended to Url with no separator, so the base URL must end in its own slash.
		/// </summary>
		public const string TransferObject = "TransferManager";
		protected string mUrl;

		public RemotingTransferObjectFactory(string theUrl)
		{
			mUrl = theUrl;
		}

		public string Url
		{
			get { return mUrl; }
		}

		public IGroupTransferManager GetTransferManager()
		{
			// Activator.GetObject builds a remoting proxy without contacting the server, so a
			// wrong Url fails only on the first call through the returned interface.
			return (IGroupTransferManager)Activator.GetObject(typeof(IGroupTransferManager), mUrl + TransferObject);
		}
	}
}
