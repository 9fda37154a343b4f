/*
 * Copies one file to another through unbuffered MediaStream handles and reports each stage of the
 * copy to a DestinationTransferManager. The constructor opens both files and subscribes private
 * handlers to the copier's lifecycle events, so all status reporting and cleanup happen in those
 * callbacks. A cancel or failure disposes the copier and removes the partial destination. A
 * finished copy disposes it and deletes the source, which turns the whole operation into a move.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Renlerix.MediaManager;
using Renlerix.Utility;
using Renlerix.Utility.Logging;
using Renlerix.Solsavel.Shared.BackEndCommon;

namespace Renlerix.Solsavel.BackEnd.SolsavelServer
{
	public class ManagedCopier : FileStreamCopier
	{
		private DestinationTransferManager transferManager;

		private static readonly Logger Logger = new Logger("SolsavelServer", "ManagedCopier");

		// Save these also as member variables to be used with handlers that
		// do not have acopyParameters parameter that contains them
		private string destinationFileName;
		private string sourceFileName;

		public ManagedCopier(DestinationTransferManager transferManager, string sourceFileName, string destinationFileName)
		{
			this.transferManager = transferManager;

			this.destinationFileName = destinationFileName;
			this.sourceFileName = sourceFileName;
			// Both handles use FileShare.None, so no other process can open either file while the
			// copy runs, and FileMode.Create on the destination replaces any file already there.
			IntPtr sourceHandle = MediaKernel.CreateFile(sourceFileName,
														 FileAccess.Read,
														 FileShare.None,
														 IntPtr.Zero,
														 FileMode.Open,
														 MediaKernel.FILE_FLAG_NO_BUFFERING,
														 IntPtr.Zero);
			sourceStream = new MediaStream(sourceHandle,
											FileAccess.Read,
											true,
											BufferSize);
			((MediaStream)sourceStream).Filename = sourceFileName;
			IntPtr destinationHandle = MediaKernel.CreateFile(destinationFileName,
															  FileAccess.Write,
															  FileShare.None,
															  IntPtr.Zero,
															  FileMode.Create,
															  MediaKernel.FILE_FLAG_NO_BUFFERING,
															  IntPtr.Zero);
			destinationStream = new MediaStream(destinationHandle,
												FileAccess.Write,
												true,
												BufferSize);
			((MediaStream)destinationStream).Filename = destinationFileName;

			this.Cancelled   += ManagedCopier_Cancelled;
			this.Failed      += ManagedCopier_Failed;
			this.Finished    += ManagedCopier_Finished;
			this.Paused      += ManagedCopier_Paused;
			this.Progressed  += ManagedCopier_Progressed;
			this.Started     += ManagedCopier_Started;
		}

		private void DeleteDestinationFile()
		{
			DeleteFile(destinationFileName);
		}

		/// <summary>
		/// Errors are logged instead of thrown, so a failed delete cannot escape from an event
		/// handler.
		/// </summary>
		private void DeleteFile(string fileName)
		{
			try
			{
				File.Delete(fileName);
			}
			catch (Exception exception)
			{
				Logger.LogException(exception);
			}
		}

		private void DeleteSourceFile()
		{
			DeleteFile(sourceFileName);
		}

		private void ManagedCopier_Cancelled()
		{
			transferManager.CurrentStatus = TransferStatus.STOPPED;
			transferManager.UpdateStatus("Copy process has been cancelled.");

			// Disposing comes first because the destination was opened with FileShare.None, and an
			// open handle on it would stop File.Delete.
			Dispose();

			DeleteDestinationFile();
		}

		/// <summary>
		/// Unlike cancellation, failure leaves CurrentStatus as it was.
		/// </summary>
		private void ManagedCopier_Failed()
		{
			transferManager.UpdateStatus("Copy process has failed.");

			Dispose();

			DeleteDestinationFile();
		}

		private void ManagedCopier_Finished()
		{
			transferManager.UpdateStatus("Copy process has finished.");

			Dispose();

			// Only a completed copy removes the source, so a cancelled or failed run keeps the
			// original file.
			DeleteSourceFile();
		}

		private void ManagedCopier_Progressed(object sender, FileStreamEventArgs args)
		{
			transferManager.CurrentStatus = TransferStatus.RUNNING;
			transferManager.TransferTime = args.Duration;
			// The total is the source length: for example, 512 bytes written of a 2048-byte source
			// passes 512 of 2048, a quarter.
			transferManager.UpdateFileStatus("Copying file...", args.BytesWritten, SourceStream.Length);
		}

		private void ManagedCopier_Started()
		{
			transferManager.CurrentStatus = TransferStatus.RUNNING;
			transferManager.UpdateStatus("Copy process has started.");
			transferManager.UpdateFileStatus("Copy file...", 0, SourceStream.Length);
		}

		private void ManagedCopier_Paused()
		{
			transferManager.CurrentStatus = TransferStatus.PAUSED;
			// Pause reports zero bytes rather than the last progress count.
			transferManager.UpdateFileStatus("Paused", 0, SourceStream.Length);
		}
	}
}
