/*
 * Drives the sending side of one transfer, identified by TransferInfo, as a remotable object. A
 * client first sets Listener to receive status and raise pause and stop. The destination then
 * calls RegisterManager, which creates the socket sender, and each file goes through
 * PrepareToSend, then StartSend, then CallbackMethod. All progress lives in a single mStatus that
 * UpdateFileStatus pushes to the listener. Pausing combines the user's choice, local system busy
 * events and the remote side's busy flag. Every completion or cancel path notifies the one-shot
 * completion listeners, tells GroupTransferManager, and ends with EndListener, which unhooks
 * events and disconnects this object from remoting.
 */
using System;
using System.Collections;
using System.Net;
using System.IO;
using System.Security;
using System.Threading;
using System.Collections.Generic;
using System.Runtime.Remoting;

using Renlerix.Application.AppUtility;
using Renlerix.Utility;
using Renlerix.Utility.Logging;
using Renlerix.Utility.Util;
using Renlerix.MediaManager;

using Renlerix.Solsavel.Shared.RepositoryCommon;
using Renlerix.Solsavel.Shared.ElementEngineCommon;
using Renlerix.Solsavel.Shared.BackEndCommon;
using Renlerix.Solsavel.Shared.InformationDataStructures;


namespace Renlerix.Solsavel.BackEnd.SolsavelServer
{

    public class SourceTransferManager : MarshalByRefObject, ISourceTransferManager, ITransferManager
    {

        /// <summary>
        /// One-shot subscribers: NotifyComplete removes each one after calling it, so a listener
        /// hears at most one completion.
        /// </summary>
        protected ArrayList mTransferCompletedListeners;

        protected bool mPaused;
        protected bool mCancelled;

        /// <summary>
        /// True only when the current pause came from this side's listener through
        /// mListener_PauseTransferEvent. The Pause setter clears it, so a pause set by the other
        /// side leaves it false.
        /// </summary>
        protected bool mPausedByMe;
        /// <summary>
        /// The local system is busy, set from AppMO status events. mOtherSystemPause below holds
        /// the remote side's busy state, set through the SystemPause setter.
        /// </summary>
        protected bool mSystemPause;
        protected bool mOtherSystemPause;

        protected TransferInfo mTransferInfo;
        /// <summary>
        /// True from construction until the first completion or cancel. Pause and Cancel do nothing
        /// once it is false.
        /// </summary>
        protected bool mActiveTransfer;
        protected long mFileSize;
        protected ITransferListener mListener;

        protected ITransferManager mDestinationManager;

        protected MediaSocketClient mSocketSender;

        protected StatusArgs mStatus;

        protected Renlerix.Utility.Logging.Logger mLogger = new Renlerix.Utility.Logging.Logger("SolsavelServer", "SourceTransferManager");

        #region ISourceTransferManager Members

        /// <summary>
        /// Reading returns this system's busy state, while writing records the other system's state
        /// in mOtherSystemPause and applies it.
        /// </summary>
        public bool SystemPause
        {
            get
            {
                return mSystemPause;
            }
            set
            {
                mOtherSystemPause = value;
                DoSystemPause(value,"Remote System Busy");
            }
        }

        /// <summary>
        /// Pausing always goes through and disables the listener's pause control. Unpausing resumes
        /// only if no user pause and neither busy flag remains. For example, if the local system
        /// goes idle while mOtherSystemPause is still true, nothing resumes and the control stays
        /// disabled. Once both flags clear, the control is enabled unless the transfer is paused by
        /// someone other than this listener.
        /// </summary>
        public void DoSystemPause(bool pause, string reason)
        {
            try
            {
                if (pause)
                {
                    mLogger.LogInfo("System Pause");
                    PauseTransfer(true,reason);
                    if (mListener != null)
                    {
                        mListener.EnablePause(false);
                    }
                }
                else
                {
                    mLogger.LogInfo("System unpause");
                    if (!mPaused && !mSystemPause && !mOtherSystemPause)
                    {
                        PauseTransfer(false,reason);
                    }
                    if (!mSystemPause && !mOtherSystemPause)
                    {
                        if (mListener != null)
                        {
                            // Examples: a pause from this listener sets mPaused and mPausedByMe,
                            // giving true, so the user can unpause. A pause set by the destination
                            // leaves mPausedByMe false, giving false.
                            mListener.EnablePause((!mPaused) || mPausedByMe);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                mLogger.LogException(ex);
            }
        }

        /// <summary>
        /// Writes are ignored unless a transfer is active. A write clears mPausedByMe, so
        /// mListener_PauseTransferEvent must set it after assigning Pause.
        /// </summary>
        public bool Pause
        {
            get
            {
                return mPaused;
            }
            set
            {
                try
                {
                    if (mActiveTransfer)
                    {
                        mPaused = value;
                        mPausedByMe = false;
                        PauseTransfer(mPaused,"Paused");
                    }
                }
                catch (Exception ex)
                {
                    mLogger.LogException(ex);
                }
            }
        }

        /// <summary>
        /// Passes the pause state to the socket sender and updates mStatus. A pause reports the
        /// reason with the current byte counts. A resume reports "Sending File..." when a sender
        /// exists. Before RegisterManager it only sets "Waiting..." in mStatus without pushing an
        /// update to the listener.
        /// </summary>
        protected void PauseTransfer(bool pause, string reason)
        {
            if (mSocketSender != null)
            {
                mSocketSender.Paused = pause;
            }
            if (pause)
            {
                mStatus.status=TransferStatus.Paused;
                UpdateFileStatus(reason,mStatus.NumBytesWritten,mStatus.CurrentFileSizeInBytes);
            }
            else
            {
                if (mSocketSender != null)
                {
                    mStatus.status = TransferStatus.Transferring;
                    UpdateFileStatus("Sending File...", mStatus.NumBytesWritten, mStatus.CurrentFileSizeInBytes);
                }
                else
                {
                    mStatus.status = TransferStatus.InProgress;
                    mStatus.Message="Waiting...";
                }
            }
        }

        public ITransferListener Listener
        {
            get
            {
                return mListener;
            }
            // Only the first listener is accepted; any later assignment returns silently.
            // Accepting one creates a fresh mStatus, sends "Connecting..." and subscribes to its
            // pause and stop events, which EndListener unsubscribes later.
            set
            {
                try
                {
                    if (mListener != null)
                    {
                        return;
                    }

                    mListener = value;
                    mStatus = new StatusArgs();
                    mStatus.status = TransferStatus.InProgress;
                    mStatus.Message = "Connecting...";
                    mListener.Update(mStatus);
                    mListener.PauseTransferEvent += new PauseTransfer(mListener_PauseTransferEvent);
                    mListener.StopTransferEvent += new StopTransfer(mListener_StopTransferEvent);
                }
                catch (Exception ex)
                {
                    mLogger.LogException(ex);
                }

            }

        }

        /// <summary>
        /// Cancel started from this side. It tells the destination first, then runs the local
        /// Cancel, then drops the destination reference. mCancelled is set even when no transfer is
        /// active.
        /// </summary>
        public void CancelTransfer()
        {
            try
            {
                mCancelled = true;

                if (mDestinationManager != null)
                {
                    mDestinationManager.Cancel();
                }
                Cancel();
                mDestinationManager = null;

            }
            catch (Exception ex)
            {
                mLogger.LogException(ex);
            }
        }

        /// <summary>
        /// Acts only while a transfer is active and clears mActiveTransfer first, so repeated or
        /// crossing cancels run CompleteCancel once. A failure to signal the sender is logged and
        /// does not stop the cancel.
        /// </summary>
        public void Cancel()
        {
            try
            {
                if (mActiveTransfer)
                {
                    mCancelled = true;
                    mActiveTransfer = false;
                    try
                    {
                        if (mSocketSender != null)
                        {
                            mSocketSender.Cancelled = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        mLogger.LogError(String.Format("Could not notify sender {0}", ex.ToString()));
                    }
                    CompleteCancel();
                }
            }
            catch (Exception ex)
            {
                mLogger.LogException(ex);
            }

        }

        /// <summary>
        /// Subscribes to the application's system status events at construction. EndListener
        /// removes that subscription.
        /// </summary>
        public SourceTransferManager(TransferInfo info)
        {
            mTransferInfo = info;
            mActiveTransfer = true;
            mPaused = false;
            AppMOFactory.AppMO.SystemStatusChangeEvent+=new SystemStatusChange(AppMO_SystemStatusChangeEvent);
            mTransferCompletedListeners = new ArrayList();

        }

        public TransferInfo TransferInfo
        {
            get
            {
                return mTransferInfo;
            }
        }


        public TransferStatus CurrentStatus
        {
            get
            {
                return mStatus.status;
            }
        }


        public StatusArgs StatusArgs
        {
            get
            {
                return mStatus;
            }
        }

        public void RegisterTransferCompletedListener(ITransferCompletedListener l)
        {
            if (!mTransferCompletedListeners.Contains(l))
            {
                mTransferCompletedListeners.Add(l);
            }
        }

        /// <summary>
        /// Iterates a copy because the finally block removes entries from the list being walked.
        /// Each listener is removed even if its callback throws, and the remaining listeners are
        /// still called.
        /// </summary>
        protected void NotifyComplete(TransferCompleteData data)
        {
            object[] listeners = mTransferCompletedListeners.ToArray();
            foreach (ITransferCompletedListener l in listeners)
            {
                try
                {
                    l.TransferComplete(data);
                }
                catch (Exception ex)
                {
                    mLogger.LogException(ex);
                }
                finally
                {
                    mTransferCompletedListeners.Remove(l);
                }
            }

        }

        void mListener_PauseTransferEvent(bool unPause)
        {
            try
            {
                // unPause true clears the pause and false sets it. mPausedByMe is recorded after
                // the setter has cleared it, then the same state is sent to the destination.
                Pause = !unPause;
                mPausedByMe = mPaused;
                if (mDestinationManager != null)
                {
                    mDestinationManager.Pause = !unPause;
                }

            }
            catch (Exception ex)
            {
                mLogger.LogException(ex);
            }
        }

        void mListener_StopTransferEvent()
        {
            CancelTransfer();
        }

        public void UpdateStatus(StatusArgs args)
        {
            if (mListener != null)
            {
                mListener.Update(args);
            }
        }


        /// <summary>
        /// Marks the transfer inactive, notifies the completion listeners, logs each error that
        /// names a failed group, and informs the listener. It then unhooks everything and reports
        /// the guid to GroupTransferManager. ErrorData must not be null here, or the loop throws
        /// into the catch and the remaining steps are skipped.
        /// </summary>
        public void TransferCompleted(TransferCompleteData data)
        {
            try
            {
                mActiveTransfer = false;
                NotifyComplete(data);
                foreach (TransferErrorData error in data.ErrorData)
                {
                    if (error.FailedGroup != null)
                    {
                        mLogger.LogError(String.Format("Transfer failed for: {0}: {1}", error.FailedGroup.Name, error.ErrorMessage));
                    }
                }
                if (mListener != null)
                {
                    mListener.TransferComplete(data);
                }
                EndListener();
                GroupTransferManager.Instance.TransferComplete(mTransferInfo.TransferGuid);
                mDestinationManager = null;
            }
            catch (Exception ex)
            {
                mLogger.LogException(ex);
            }
        }

        /// <summary>
        /// Has an effect only while a transfer is active. It builds a single error with no failed
        /// group, so the loop in TransferCompleted does not log it, and passes it through
        /// TransferCompleted. After 50 ms it calls EndListener again, though TransferCompleted has
        /// already run it once.
        /// </summary>
        public void EndTransfer(string message, string error)
        {
            TransferCompleteData data;

            try
            {
                if (!mActiveTransfer)
                {
                    return;
                }
                mActiveTransfer = false;
                // TransferCompleteData is filled field by field without new, which C# allows only
                // for a struct, so each receiver gets its own copy.
                data.ErrorData = new ArrayList();
                data.ErrorData.Add(new TransferErrorData(null, error, TransferErrorCause.TransferError));
                data.Cancelled = false;
                data.WithErrors = true;
                data.Message = message;

                TransferCompleted(data);
                Thread.Sleep(TimeSpan.FromMilliseconds(50));
                EndListener();
            }
            catch (Exception ex)
            {
                mLogger.LogException(ex);
            }
        }

        /// <summary>
        /// Builds a cancelled result with null ErrorData and sends it straight to the listener and
        /// the completion listeners, bypassing TransferCompleted and its error loop.
        /// </summary>
        protected void CompleteCancel()
        {
            try
            {
                TransferCompleteData data;
                data.Cancelled = true;
                data.WithErrors = false;
                data.ErrorData = null;
                data.Message = "Transfer Cancelled";
                if (mListener != null)
                {
                    mListener.TransferComplete(data);
                }
                NotifyComplete(data);
                GroupTransferManager.Instance.TransferComplete(mTransferInfo.TransferGuid);
                EndListener();
            }
            catch (Exception ex)
            {
                mLogger.LogException(ex);
            }
        }

        /// <summary>
        /// The last step of every completion path. It drops the listener and its event hooks,
        /// detaches the sender's events, clears its current file and removes the system status
        /// subscription. Disconnecting this object then ends remote access, because
        /// InitializeLifetimeService gives it no lease that would expire.
        /// </summary>
        protected void EndListener()
        {
            if (mListener != null)
            {
                mListener.PauseTransferEvent -= mListener_PauseTransferEvent;
                mListener.StopTransferEvent -= mListener_StopTransferEvent;
                mListener = null;
            }
            if (mSocketSender != null)
            {
                mSocketSender.ChunkSentEvent -= mSocketSender_ChunkSentEvent;
                mSocketSender.FileTransferErrorEvent -= mSocketSender_FileTransferErrorEvent;
                mSocketSender.MediaTransferFile = null;
            }
            AppMOFactory.AppMO.SystemStatusChangeEvent -= AppMO_SystemStatusChangeEvent;
            RemotingServices.Disconnect(this);
        }

        #endregion

        #region IFileTransferManager Members

        /// <summary>
        /// Runs when the pooled send finishes. Unless the transfer was cancelled, status returns to
        /// InProgress with "Waiting...". EndInvoke rethrows any exception from SendFile; that
        /// exception is logged only if the transfer was not cancelled.
        /// </summary>
        private void CallbackMethod(IAsyncResult ar)
        {
            try
            {
                mLogger.LogInfo("Send Completed");
                if (!mCancelled)
                {
                    mStatus.status = TransferStatus.InProgress;
                    UpdateStatus("Waiting...");
                }
                SendFile caller = (SendFile)ar.AsyncState;
                caller.EndInvoke(ar);
                GC.Collect();
            }
            catch (Exception ex)
            {
                if (!mCancelled)
                {
                    mLogger.LogException(ex);
                }
            }
        }

        public void TransferComplete(TransferCompleteData data)
        {
            TransferCompleted(data);
        }

        /// <summary>
        /// Sends the file prepared by PrepareToSend on a pool thread; CallbackMethod ends it.
        /// </summary>
        public void StartSend()
        {
            // mSocketSender must already exist from RegisterManager; otherwise this line throws
            // NullReferenceException.
            SendFile send = new SendFile(mSocketSender.SendFile);
            send.BeginInvoke(new AsyncCallback(CallbackMethod), send);
        }

        /// <summary>
        /// While bytes are moving, the sender is told to cancel. Otherwise only the prepared file
        /// is cleared, so a file that was set up but not yet started is dropped.
        /// </summary>
        public void CancelCurrentSend()
        {
            try
            {
                mLogger.LogInfo(String.Format("Current send cancelled: {0}", mStatus.CurrentGroupName));
                if (mSocketSender != null)
                {
                    if (mSocketSender.TransferInProgress)
                    {
                        mSocketSender.Cancelled = true;
                    }
                    else
                    {
                        mSocketSender.MediaTransferFile = null;
                    }
                }
            }
            catch (Exception ex)
            {
                mLogger.LogException(ex);
            }
        }

        /// <summary>
        /// Requires RegisterManager first. If a send is running, it waits one second once and then
        /// throws. It reads the file's length, waits for the sender's cleanup signal, then sets up
        /// the new read stream, size and target. It returns the size as a double, so a
        /// 1,048,576-byte file returns 1048576.0, and the listener sees 0 of 1048576.
        /// </summary>
        public double PrepareToSend(Element element, string IPAddress, int port)
        {
            if (mSocketSender == null)
            {
                throw new Exception("Must Register manager before sending");
            }
            if (mSocketSender.TransferInProgress)
            {
                Thread.Sleep(TimeSpan.FromSeconds(1));
                if (mSocketSender.TransferInProgress)
                {
                    throw new Exception("Transfer in progress");
                }
            }
            try
            {
                mLogger.LogInfo(String.Format("Start Send Request: {0} to {1}", element.Name, IPAddress));


                string path;

                path = element.Filename;

                path = element.Filename;

                //get file size
                FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
                mFileSize = fs.Length;
                fs.Close();


                if (mSocketSender.MediaTransferFile != null)
                {
                    mLogger.LogWarning("Previous File has not been completely sent yet. New transfer file to " + IPAddress + " will wait until previous file complete.");
                }

                // Blocks until the sender signals that cleanup of the previous file is finished,
                // so the new MediaReadStream is not set while the old one is still in use.
                mSocketSender.CleanUpComplete.WaitOne();
                
                mSocketSender.MediaTransferFile = new MediaReadStream(path);

                mSocketSender.FileSize = mFileSize;

                mStatus.status = TransferStatus.Transferring;
                UpdateFileStatus("Sending File", 0, mFileSize);

                mSocketSender.IPAddress = IPAddress;
                mSocketSender.Port = port;

                return mFileSize;
            }
            catch (Exception ex)
            {
                mLogger.LogException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Accepts one destination at a time and throws if one is already set. Each registration
        /// creates a new socket sender and subscribes only to its chunk events. Because completion
        /// and cancel clear mDestinationManager, a later registration is accepted again.
        /// </summary>
        public void RegisterManager(ITransferManager manager)
        {
            if (mDestinationManager != null)
            {
                throw new Exception("Manager already registered");
            }
            else
            {
                mSocketSender = new MediaSocketClient();
                mSocketSender.Logger = new Renlerix.Utility.Logging.Logger("SolsavelServer", "SocketSender");
                mSocketSender.ChunkSentEvent += mSocketSender_ChunkSentEvent;
                mLogger.LogInfo("Destination Manager Registered");
                mDestinationManager = manager;
                mStatus.status = TransferStatus.InProgress;
                UpdateStatus("In Progress...");
            }

        }


        /// <summary>
        /// Records the group being transferred. UpdateStatus resets the byte counts to 0 of 0 for
        /// the group phase.
        /// </summary>
        public void NextGroup(string name, int index)
        {
            mStatus.CurrentGroupName = name;
            mStatus.CurrentGroupIndex = index;
            mStatus.status = TransferStatus.InProgress;
            UpdateStatus("Transfering Groups...");
        }

        /// <summary>
        /// Progress is ignored while paused or cancelled, so late chunk events do not overwrite the
        /// Paused message. Progress is measured against the mFileSize stored by PrepareToSend.
        /// </summary>
        void mSocketSender_ChunkSentEvent(double totalSent, double duration)
        {
            if (mPaused || mCancelled)
            {
                return;
            }
            mStatus.status = TransferStatus.Transferring;
            mStatus.TransferTime = duration;
            UpdateFileStatus("Sending File...", totalSent, mFileSize);
        }

        /// <summary>
        /// All status updates funnel through here: mStatus is changed in place and the same object
        /// is sent to the listener. With no listener, only a log line is written.
        /// </summary>
        public void UpdateFileStatus(String message, double written, double total)
        {
            mStatus.Message = message;
            mStatus.NumBytesWritten = written;
            mStatus.CurrentFileSizeInBytes = total;
            if (mListener != null)
            {
                mListener.Update(mStatus);
            }
            else
            {
                mLogger.LogInfo("no listener");
            }
        }

        /// <summary>
        /// For example, UpdateStatus("Waiting...") sends that message with 0 bytes written of 0.
        /// </summary>
        public void UpdateStatus(string message)
        {
            UpdateFileStatus(message, 0, 0);
        }

        void mSocketSender_FileTransferErrorEvent(Exception ex)
        {
            mLogger.LogException(ex);
        }

        void AppMO_SystemStatusChangeEvent(SystemStatus status)
        {
            try
            {
                // Busy pauses the transfer; any other status tries to resume it. The state is also
                // passed to the destination's SystemPause, which on a manager of this class
                // records it as mOtherSystemPause.
                bool pause = (status == SystemStatus.Busy);
                mSystemPause = pause;
                DoSystemPause(mSystemPause,"System Busy");

                if (mDestinationManager != null)
                {
                    mDestinationManager.SystemPause = mSystemPause;
                }
            }
            catch (Exception ex)
            {
                mLogger.LogException(ex);
            }
        }

        #endregion

        public override object InitializeLifetimeService()
        {
            //This object lives on the server frm the creation and as 
            //long as a transfer is active then object must remain. Once a transfer is compeleted
            //or there was an unconpletable error (like remote connection disconnect)
            //the object is disconnected. Note the Listener connection has a timeout so if the client
            //app closes it does not affect anything.
            return null;
        }
    }



}
