using System;
using Renlerix.Solsavel.Shared.BackEndCommon;
using Renlerix.Solsavel.Shared.RepositoryCommon;

namespace ClipJobs
{
	/// <summary>
	/// Registered with the source server's TransferManager for one transfer: prints its status
	/// when the status, message or group changes, and how the transfer ended, with each error's
	/// group and cause.
	/// </summary>
	public class TransferListener : MarshalByRefObject, ITransferListener
	{
		private string mTransferGuid;
		private string mLast;
		private volatile bool mEnded;
		private bool mWithErrors;

		public event PauseTransfer PauseTransferEvent;
		public event StopTransfer StopTransferEvent;

		public TransferListener(string transferGuid)
		{
			mTransferGuid = transferGuid;
		}

		public string TransferGuid
		{
			get { return mTransferGuid; }
		}

		/// <summary>True once the source has told this listener that the transfer ended.</summary>
		public bool Ended
		{
			get { return mEnded; }
		}

		public bool WithErrors
		{
			get { return mWithErrors; }
		}

		public void Update(StatusArgs args)
		{
			lock (this)
			{
				string line = String.Format("{0} \"{1}\"", args.status, args.Message);
				if (args.CurrentGroupName != null && args.CurrentGroupName.Length > 0)
					line += String.Format(", group {0} \"{1}\"", args.CurrentGroupIndex + 1, args.CurrentGroupName);
				if (line != mLast)
					Console.WriteLine("Transfer: {0} {1:0}/{2:0} bytes", line, args.NumBytesWritten, args.CurrentFileSizeInBytes);
				mLast = line;
			}
		}

		public void EnablePause(bool enable)
		{
		}

		public void TransferComplete(TransferCompleteData data)
		{
			lock (this)
			{
				Console.WriteLine("Transfer: {0}", data.Message);
				if (data.ErrorData != null)
				{
					foreach (TransferErrorData error in data.ErrorData)
					{
						ElementGroup group = error.FailedGroup;
						Console.WriteLine("  {0}: {1}: {2}", group == null ? "(no group)" : group.Label + " \"" + group.Name + "\"",
							error.Cause, (error.ErrorMessage ?? "").Split('\n')[0].Trim());
					}
				}
				mWithErrors = data.WithErrors || data.Cancelled;
				mEnded = true;
			}
		}

		public override object InitializeLifetimeService()
		{
			return null;
		}
	}
}
