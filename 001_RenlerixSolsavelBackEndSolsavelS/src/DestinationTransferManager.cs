/*
 * Receives a batch of element groups that a remote source system pushes over .NET remoting, and
 * rebuilds each one as a local copy. TransferGroups registers with the remote source manager and
 * walks the groups in order. For each group, TransferGroup compares modification dates with any
 * local copy, CopyGroupCheck checks the label, and CopyGroup copies the video and audio elements
 * and proxies before saving. Media files arrive through GetElement, which either copies a staged
 * file from the transfer folder with ManagedCopier or receives the file over a socket into an
 * unbuffered, sector-aligned file. Pause, cancel and busy state is shared by the listener, the
 * socket receiver, the copier and the remote manager, and TransferCompleted or CompleteCancel
 * reports the outcome and releases them.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Collections;
using System.Net.Sockets;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Lifetime;

using Renlerix.InformationDataStructures;
using Renlerix.InformationServices;
using Renlerix.Utility.Logging;
using Renlerix.Solsavel.Shared.BackEndCommon;
using Renlerix.Solsavel.Shared.RepositoryCommon;
using Renlerix.Solsavel.Shared.AppUtility;
using Renlerix.Utility;
using Renlerix.MediaManager;
using Renlerix.Solsavel.Shared.ChannelPlugIn;

namespace Renlerix.Solsavel.BackEnd.SolsavelServer
{
	/// <summary>
	/// The destination side of one transfer: a remotable object that the source side drives through
	/// ITransferManager and calls back into while groups and files are pulled in.
	/// </summary>
	public class DestinationTransferManager : MarshalByRefObject, ITransferManager
	{
		/// <summary>
		/// Files written without buffering must be whole multiples of this size, so GetElement
		/// rounds the size the source reports up to it.
		/// </summary>
		protected const long SectorSize = 512;
		protected Logger mLogger = new Logger("SolsavelServer", "DestinationTransferManager");

		/// <summary>
		/// Temporary destination folder for incoming transfers
		/// </summary>
		private const string TransferDirectory = "TransferFiles";
		/// <summary>
		/// Per-process staging folder under the configuration path; GetElement looks here for a
		/// file before asking the source to send it.
		/// </summary>
		private static readonly string TransferPath;
        /// <summary>
        /// Runs once per AppDomain. A failure to create the folder is swallowed, so File.Exists in
        /// GetElement simply finds nothing and every file falls back to the socket path.
        /// </summary>
        static DestinationTransferManager()
		{
            TransferPath = Path.Combine(DriveManager.ConfigPath, TransferDirectory);
			if (!Directory.Exists(TransferPath))
			{
				try
				{
					Directory.CreateDirectory(TransferPath);
				}
				catch{}
			}
		}

        /// <summary>
        /// Set only by GetElement when a staged file is copied; PauseTransfer, Cancel and
        /// UpdateFileStatus consult performingManagedCopy to decide whether the copier should
        /// receive pause and cancel requests and keep reporting progress.
        /// </summary>
        private ManagedCopier managedCopier = null;
        private bool performingManagedCopy = false;

		#region Instance Data Members
		private ArrayList mGroups;
		private RepositoryClient mRepoClient;
		private StatusArgs mArgs;
		private TransferInfo mTransferInfo;
		private RemotingTransferObjectFactory mFactory;
		private IGroupTransferManager mSourceManager;
		/// <summary>
		/// Once set by Cancel it is never cleared, so this object serves a single transfer.
		/// </summary>
		private bool mCancelled;
		protected string mLastErrorMessage;
		/// <summary>
		/// Reset to Undefined at the start of each group, and filled by whichever step fails first;
		/// the outer catch blocks keep a cause that is already set rather than overwriting it with
		/// Exception.
		/// </summary>
		protected TransferErrorCause mTransferErrorCause;
		/// <summary>
		/// mPaused is the user pause and is the only flag the group loop waits on. mSystemPause and
		/// mOtherSystemPause track the local and remote busy states, and mPausedByMe marks a pause
		/// that came through the listener event.
		/// </summary>
		private bool mPaused;
		private bool mPausedByMe;
		private bool mSystemPause;
		private bool mOtherSystemPause;
		
		protected ITransferListener mListener;
		private ISourceTransferManager mSManager;
		private SocketServer mSocketReceiver;
		protected ArrayList mTransferCompletedListeners;
		#endregion

		public TransferInfo TransferInfo
		{
			get { return mTransferInfo; }
		}

		public TransferStatus CurrentStatus
		{
			get{return mArgs.status;}
			set{mArgs.status = value;}
		}

		public double TransferTime
		{
			get{return mArgs.TransferTime;}
			set{mArgs.TransferTime = value;}
		}

		public StatusArgs StatusArgs
		{
			get{return mArgs;}
		}

        #region iface
        protected IInfoPacket mDeletionInfoPacket = null;
        protected IInfoPacket mSavingInfoPacket = null;
        #endregion

        /// <summary>
        /// Builds the deletion and saving info packets once, for reuse by every CopyGroup call, and
        /// subscribes to system status changes; CleanUp removes that subscription.
        /// </summary>
        public DestinationTransferManager()
		{
            IList<InformationDestination> infoRecipients = new List<InformationDestination>();
            infoRecipients.Add(InformationDestination.AMPLogger);
            infoRecipients.Add(InformationDestination.CentralInformationLogger);

            mDeletionInfoPacket = PacketFactory.Instance.CreateDeletionPacket();
            mDeletionInfoPacket.Module = "SolsavelServer";
            mDeletionInfoPacket.Case = "DestinationTransferManager";
            mDeletionInfoPacket.MessageDestinations = infoRecipients;

            mSavingInfoPacket = PacketFactory.Instance.CreateSavingPacket();
            mSavingInfoPacket.Module = "SolsavelServer";
            mSavingInfoPacket.Case = "DestinationTransferManager";
            mSavingInfoPacket.MessageDestinations = infoRecipients;

			mTransferCompletedListeners = new ArrayList();
			mRepoClient = AppMOFactory.AppMO.RepoClient;
			AppMOFactory.AppMO.SystemStatusChangeEvent +=new SystemStatusChange(AppMO_SystemStatusChangeEvent);
		}

		/// <summary>
		/// A listener that is already registered is ignored, so each listener is notified at most
		/// once per completion.
		/// </summary>
		public void RegisterTransferCompletedListener(ITransferCompletedListener l)
		{
			if(!mTransferCompletedListeners.Contains(l))
			{
				mTransferCompletedListeners.Add(l);
			}
		}

		protected 	void UnregisterTransferCompletedListener(ITransferCompletedListener l)
		{
			mTransferCompletedListeners.Remove(l);
		}

		/// <summary>
		/// An exception from one listener is logged and the rest are still called. Afterwards every
		/// listener is removed, iterating a copy of the list because removing from an ArrayList
		/// while enumerating it throws.
		/// </summary>
		protected void NotifyComplete(TransferCompleteData data)
		{
			foreach(ITransferCompletedListener it in mTransferCompletedListeners)
			{
				try
				{
					it.TransferComplete(data);
				}
				catch(Exception e)
				{
					mLogger.LogException(e);
				}
			}
			foreach(ITransferCompletedListener it in new ArrayList(mTransferCompletedListeners))
			{
				UnregisterTransferCompletedListener(it);
			}

		}

		/// <summary>
		/// Main entry, run synchronously by the caller for the whole batch. It sets up the socket
		/// receiver and status, then processes groups one at a time and reports the collected
		/// failures at the end.
		/// </summary>
		public void TransferGroups(ref DestinationTransferData data)
		{
			mLogger.LogInfo("Group Transfer Request");
			mSocketReceiver = new SocketServer();
			mSocketReceiver.Logger = new Logger("SolsavelServer","SocketServer");
			mSocketReceiver.ChunkReceivedEvent +=new ChunkSent(mSocketReceiver_ChunkReceivedEvent);
			mSocketReceiver.FileTransferErrorEvent+=new FileTransferError(mSocketReceiver_FileTransferErrorEvent);

			#region MANAGE INCOMING TRANSFERS
			// Registers this object with the matching remote source manager so that manager can
			// call back with pause, busy and cancel changes.
			mSManager = data.Factory.GetTransferManager().GetSourceTM(data.TransferGuid); 
			mSManager.RegisterManager(this);
			
			#endregion

			mGroups  = data.Groups;
			mFactory = data.Factory;
			mSourceManager = data.Factory.GetTransferManager();

			mTransferInfo = new TransferInfo(data.SourceName,AppMOFactory.AppMO.SystemName,mGroups.Count, data.TransferGuid);
			mArgs = new StatusArgs();
			mArgs.TransferGuid = data.TransferGuid;
			mArgs.status = TransferStatus.SavingGroupData;
			int groupIndex = 0;
			TransferResult result = TransferResult.Succeeded;

			ArrayList errors = new ArrayList();
			try
			{
				foreach(ElementGroup c in mGroups)
				{
					// Cleared per group so a cause recorded for an earlier group is not attached
					// to a later failure.
					mTransferErrorCause = TransferErrorCause.Undefined;
					// Cancellation is checked only between groups; a group already in progress
					// stops through its own file receive or copy failing.
					if(mCancelled)
					{
						UpdateStatus("Cancelled");
						result = TransferResult.ErrorCancelled;
						break;
					}
					mLogger.LogInfo(String.Format("Start Transfer: Group ID = {0}, Name = {1}",c.Label,c.Name));

					//thread will check for end of pause after each group
					do{}while(mPaused);

					// NextGroup lets the source side track which group is being processed, using
					// the same zero-based index that the status args carry.
					mArgs.CurrentGroupIndex = groupIndex;
					mArgs.CurrentGroupName = c.Name;
					mSManager.NextGroup(c.Name,groupIndex);

					result = TransferGroup(c);
					// A failed group is recorded with the message and cause left by the failing
					// step, and the loop continues with the next group.
					if(result != TransferResult.Succeeded)
					{
						errors.Add(new TransferErrorData(c,mLastErrorMessage,mTransferErrorCause));
					}
					groupIndex ++;
				}

			}
			catch(Exception e)
			{
				mLogger.LogException(e);
				// The group that threw and those after it were not transferred.
				for(; groupIndex < mGroups.Count; groupIndex++)
				{
					// For example, with five groups and an exception while processing index 2,
					// groups 2, 3 and 4 are each recorded as failed with that exception's text.
					errors.Add(new TransferErrorData((ElementGroup)mGroups[groupIndex],e.ToString(),TransferErrorCause.Exception));
				}
			}
			// When cancelled, Cancel has already reported the outcome through CompleteCancel, so
			// no completion report is sent here.
			if(!mCancelled)
			{
				TransferCompleted(errors);
			}
		}

		/// <summary>
		/// Decides by modification date: an equal date counts as success without copying, a newer
		/// local date is refused as ErrorAlreadyExists, and an older local date or no local group
		/// at all leads on to CopyGroupCheck.
		/// </summary>
		protected TransferResult TransferGroup(ElementGroup remoteGroup)
		{
			try
			{
				ElementGroup existingGroup = null;
				try
				{
					// A RepositoryException with EndOfSet means no local group has this
					// identifier; execution then falls through with existingGroup still null.
					existingGroup = mRepoClient.GetGroupByGuid(remoteGroup.Identifier,Renlerix.Utility.TimeCode.FrameRates.Unknown);
					
					if(remoteGroup.DateModified == existingGroup.DateModified)
					{
						return TransferResult.Succeeded;
					}
					else if(remoteGroup.DateModified < existingGroup.DateModified)
					{
						mLastErrorMessage = "Newer group version exists on destination system.";
						mTransferErrorCause = TransferErrorCause.ElementAlreadyExists;
						return TransferResult.ErrorAlreadyExists;
					}
				}
				catch(RepositoryException e)
				{
					if(e.ReaderResult != RepositoryReaderResult.EndOfSet)
					{
						mLogger.LogException(e);
						mLastErrorMessage = e.ToString();
						mTransferErrorCause = TransferErrorCause.DatabaseError;
						return TransferResult.ErrorException;

					}
				}

				return CopyGroupCheck(remoteGroup, existingGroup);
			}
			catch(Exception e)
			{
				// An exception raised while a cancel is in effect is reported as a cancellation
				// and does not overwrite the last error message.
				if(mCancelled)
				{
					return TransferResult.ErrorCancelled;
				}
				mLogger.LogException(e);
				mLastErrorMessage = e.ToString();
				if(mTransferErrorCause == TransferErrorCause.Undefined)
				{
					mTransferErrorCause = TransferErrorCause.Exception;
				}
				return TransferResult.ErrorException;
			}
		}

		/// <summary>
		/// Checks that the incoming label is either unused locally or belongs to the group being
		/// replaced. A label held by a different group, or any label match when there is no current
		/// version, is refused with ErrorException and an ElementAlreadyExists cause.
		/// </summary>
		protected TransferResult CopyGroupCheck(ElementGroup groupToCopy, ElementGroup currentVersion)
		{
			try
			{
				ElementGroup labelGroup = mRepoClient.GetGroupByUserDefinedID(groupToCopy.Label,Renlerix.Utility.TimeCode.FrameRates.Unknown);
				// The older version of this group is replaced when the copy is saved.
				if(currentVersion != null && labelGroup.ID == currentVersion.ID)
				{
					return CopyGroup(groupToCopy,currentVersion);
				}
				mTransferErrorCause = TransferErrorCause.ElementAlreadyExists;
				mLastErrorMessage = "A group with the same ID already exists on Destination system";
				return TransferResult.ErrorException;
			}
			catch(RepositoryException e)
			{
				// EndOfSet on the label lookup means the label is free, so the group is copied as
				// new, or as a replacement when currentVersion is set.
				if(e.ReaderResult == RepositoryReaderResult.EndOfSet)
				{
					return CopyGroup(groupToCopy,currentVersion);
				}
				else
				{
					mTransferErrorCause = TransferErrorCause.DatabaseError;
					mLastErrorMessage = e.Message;
					return TransferResult.ErrorException;
				}
			}
		}

		/// <summary>
		/// Builds a local copy of the group, pulls in every element it references, optionally moves
		/// proxies, then saves. The first element that fails aborts the whole group.
		/// </summary>
		protected TransferResult CopyGroup(ElementGroup groupToCopy, ElementGroup currentVersion)
		{
            try
            {
                // This only logs a warning; the property itself is not changed here.
                if (groupToCopy.CamioVirtualChannel == null)
                {
                    String message = "Incoming transfer for group with ID = {0}, Name = {1}, "
                        + "has no value set for property 'CamioVirtualChannel,' defaulting "
                        + "property value to 'A'.";
                    mLogger.LogWarning(String.Format(message, groupToCopy.Label, groupToCopy.Name));
                }
                // The copy gets a fresh ID and the local system ID, and its clip lists are emptied
                // so that TransferVideo and TransferAudio can refill them with elements rebuilt
                // for this system.
                ElementGroup newGroup = new ElementGroup(groupToCopy);
                newGroup.ResetID();
                newGroup.SystemID = AppMOFactory.AppMO.SystemID;
                newGroup.ClearAudioClips();
                newGroup.ClearVideoClips();
                // A failing element throws, and the outer catch turns that into ErrorException.
                // The cause already set by TransferVideo, TransferAudio or the repository is kept
                // because it is no longer Undefined.
                foreach (GroupVideoElement v in groupToCopy.VideoElements)
                {
                    if (!TransferVideo(newGroup, v))
                    {
                        throw new Exception(String.Format("Transfer failed for videoelement {0}: {1}", v.Name, mLastErrorMessage));
                    }
                }

                foreach (GroupAudioElement a in groupToCopy.AudioElements)
                {
                    if (!TransferAudio(newGroup, a))
                    {
                        throw new Exception(String.Format("Transfer failed for audioelement {0}: {1}", a.Name, mLastErrorMessage));
                    }
                }
                // Proxies do not affect the group result. The method first tries to fetch them
                // from the source, then, unless that is disabled, creates them locally from the
                // incoming group; the result of CreateProxies is not checked.
                if (AppMOFactory.AppMO.CreateProxyOnGroupCreation)
                {
                    bool transferProxyResult = TransferProxies(groupToCopy);
                    if (!transferProxyResult && !AppMOFactory.AppMO.DisableCreateProxyOnTransfer)
                    {
                        CreateProxies(groupToCopy);
                    }
                }
                try
                {
                    // A deletion record is written only when an existing version is being
                    // replaced, and it is written before the save is attempted.
                    if (currentVersion != null)
                    {
                        mDeletionInfoPacket.Message = String.Format("Initiated on Group {0} (Group Name - {1}) by System {2} through Transfer Group from {3}",
                            currentVersion.Label, currentVersion.Name,
                            AppMOFactory.Instance.SystemName, mFactory.Url);
                        CentralInfoRecorder.Instance.LogMessage(mDeletionInfoPacket);
                    }
                    mSavingInfoPacket.Message = String.Format("Initiated on Group {0} (Group Name - {1}) by System {2} through Copy Group from {3}",
                        newGroup.Label, newGroup.Name,
                        AppMOFactory.Instance.SystemName, mFactory.Url);
                    CentralInfoRecorder.Instance.LogMessage(mSavingInfoPacket);
                    // Passing currentVersion lets the repository replace the older group as part
                    // of the same save.
                    mRepoClient.SaveCopiedElementGroup(ref newGroup, currentVersion);
                    return TransferResult.Succeeded;
                }
                catch (RepositoryException e)
                {
                    mLastErrorMessage = e.ToString();
                    mTransferErrorCause = TransferErrorCause.DatabaseError;
                    return TransferResult.ErrorException;
                }
            }
            catch (Exception e)
            {
                mLogger.LogException(e);
                mLastErrorMessage = e.Message;
                if (mTransferErrorCause == TransferErrorCause.Undefined)
                {
                    mTransferErrorCause = TransferErrorCause.Exception;
                }
                return TransferResult.ErrorException;
            }//catch
		}
		
		/// <summary>
		/// Adds a rebuilt video element to the group. If an element with the same identifier
		/// already exists locally, its ID and file name are reused and no file is moved. Otherwise
		/// the file is pulled through GetElement under the source's file name.
		/// </summary>
		protected bool TransferVideo(ElementGroup group, GroupVideoElement video)
		{
			try
			{
				VideoElement existingElement = new VideoElement();
				GroupVideoElement newVideo = new GroupVideoElement(video);
				newVideo.ResetID();
				// Marks the element as one whose identifier points at an existing element rather
				// than at a fresh record.
				newVideo.ElementState = GroupElementState.IdenticalIDPointsToExisting;
                newVideo.SystemID = AppMOFactory.AppMO.SystemID;

				try
				{
					existingElement = mRepoClient.GetVideoElementByGuid(video.Identifier);

					newVideo.ID = existingElement.ID;
					newVideo.Filename = existingElement.Filename;
					group.AddVideoClip(newVideo);
					return true;
				}
				catch(RepositoryException e)
				{
					// Only EndOfSet, meaning no local element exists, leads on to fetching the
					// file; any other repository error fails the element with a DatabaseError
					// cause.
					if(e.ReaderResult != RepositoryReaderResult.EndOfSet)
					{
						mLogger.LogException(e);
						mLastErrorMessage = e.Message;
						mTransferErrorCause = TransferErrorCause.DatabaseError;
						return false;
					}
				}
				// With setFileName true, the local file gets the same path the element has on the
				// source.
				GetElement(video,newVideo,true);
				group.AddVideoClip(newVideo);
				return true;
			}
			catch(Exception e)
			{
				mLastErrorMessage = e.ToString();
				// Resetting the status matters because GetElement may have left it at
				// ReceivingFile when it threw.
				mTransferErrorCause = TransferErrorCause.VideoElement;
				mArgs.status = TransferStatus.SavingGroupData;
				mLogger.LogException(e);
				return false;
			}
		}

		/// <summary>
		/// Mirrors TransferVideo for audio: a local element with the same identifier is reused,
		/// otherwise the file is fetched under the source's file name, and failures are recorded
		/// with an AudioElement or DatabaseError cause.
		/// </summary>
		protected bool TransferAudio(ElementGroup group, GroupAudioElement audio)
		{
			try
			{
				AudioElement existingElement = new AudioElement();
				GroupAudioElement newAudio = new GroupAudioElement(audio);
				newAudio.ResetID();
				newAudio.ElementState = GroupElementState.IdenticalIDPointsToExisting;
                newAudio.SystemID = AppMOFactory.AppMO.SystemID;

				try
				{
					existingElement = mRepoClient.GetAudioElementByGuid(audio.Identifier);
					
					newAudio.ID = existingElement.ID;
					newAudio.Filename= existingElement.Filename;
					group.AddAudioClip(newAudio);
					return true;
				}
				catch(RepositoryException e)
				{					
					if(e.ReaderResult != RepositoryReaderResult.EndOfSet)
					{
						mLogger.LogException(e);
						mLastErrorMessage = e.Message;
						mTransferErrorCause = TransferErrorCause.DatabaseError;
						return false;

					}
				}
				this.GetElement(audio,newAudio,true);
				group.AddAudioClip(newAudio);
				return true;
			}
			catch(Exception e)
			{
				mLastErrorMessage = e.ToString();
				mTransferErrorCause = TransferErrorCause.AudioElement;
				mArgs.status = TransferStatus.SavingGroupData;
				mLogger.LogException(e);
				return false;
			}
		}

        /// <summary>
        /// Returns false when the group has no ProxyLocation, which lets CopyGroup fall back to
        /// creating proxies locally. The video proxy is fetched only when the primary element is
        /// video, and the group proxy only if that step succeeded.
        /// </summary>
        private bool TransferProxies(ElementGroup groupToCopy)
        {
            try
            {
                bool success = true;
                if (groupToCopy.ProxyLocation != null)
                {
                    if (groupToCopy.PrimaryElement.Element is GroupVideoElement)
                    {
                        success = this.TransferVideoProxy(groupToCopy.PrimaryVideo);
                    }
                    if (success)
                    {
                        success = this.TransferGroupProxy(groupToCopy);
                    }
                }
                else
                {
                    success = false;
                }
                return success;
            }
            catch (Exception ex)
            {
                mLogger.LogException(ex);
                return false;
            }
        }

        /// <summary>
        /// Generates proxies on this system through the channel plug-in: one for the primary video,
        /// when there is one, and then one for the group.
        /// </summary>
        private bool CreateProxies(ElementGroup groupToCopy)
        {
            try
            {
                IChannelDefiner channelObj = GetChannelDefiner();
                if (groupToCopy.PrimaryVideo != null)
                {
                    channelObj.ProxyManager.CreateVideoProxy(groupToCopy.PrimaryVideo);

                }
                channelObj.ProxyManager.CreateGroupProxy(groupToCopy);
                return true;
            }
            catch (Exception ex)
            {
                mLogger.LogException(ex);
                return false;
            }
        }
       

        /// <summary>
        /// The remote path joins the source's ProxyLocation with the file name of the local proxy
        /// path. For example, a local proxy path of D:\Proxy\abc.mp4 and a ProxyLocation of
        /// \\src\Proxy give a request for \\src\Proxy\abc.mp4, written to D:\Proxy\abc.mp4. With
        /// setFileName false, the local path is kept.
        /// </summary>
        private bool TransferVideoProxy(GroupVideoElement video)
        {
            try
            {
                IChannelDefiner channelObj = GetChannelDefiner();
                Element elementToGet = new Element();
                elementToGet.Filename = Path.Combine(video.ProxyLocation, Path.GetFileName(channelObj.ProxyManager.GetProxyPath(video)));
                Element newElement = new Element();
                newElement.Filename = channelObj.ProxyManager.GetProxyPath(video);
                GetElement(elementToGet, newElement, false);
                channelObj.ProxyManager.CopyProxyToSecondaryStorage(video);
                return true;
            }
            catch (Exception ex)
            {
                mLogger.LogException(ex);
                return false;
            }
        }

        /// <summary>
        /// Same approach as TransferVideoProxy, applied to the group's own proxy file.
        /// </summary>
        private bool TransferGroupProxy(ElementGroup group)
        {
            try
            {
                IChannelDefiner channelObj = GetChannelDefiner();

                Element elementToGet = new Element();
                elementToGet.Filename = Path.Combine(group.ProxyLocation, Path.GetFileName(channelObj.ProxyManager.GetProxyPath(group)));
                Element newElement = new Element();
                newElement.Filename = channelObj.ProxyManager.GetProxyPath(group);
                GetElement(elementToGet, newElement, false);
                channelObj.ProxyManager.CopyProxyToSecondaryStorage(group);
                return true;
            }
            catch (Exception ex)
            {
                mLogger.LogException(ex);
                return false;
            }
        }


         /// <summary>
         /// The copy runs on a thread-pool delegate, but EndInvoke is called at once, so the caller
         /// blocks until the copy finishes and receives its success flag.
         /// </summary>
         private bool PerformManagedCopy(string sourceFileName, string destinationFileName)
        {
            managedCopier = new ManagedCopier(this, sourceFileName, destinationFileName);
            ManagedCopyHandler t = new ManagedCopyHandler(managedCopier.Copy);
            IAsyncResult res = t.BeginInvoke(null,null);
           bool copyResult= t.EndInvoke(res);
            return copyResult;

        }

		/// <summary>
		/// Produces the local file for one element and returns its path. A same-named file in the
		/// staging folder is copied locally; otherwise the file is streamed from the source over a
		/// socket. On failure the partial file and the remote send are cleaned up, and the
		/// exception is rethrown.
		/// </summary>
		protected string GetElement(Element elementToGet, Element newElement, bool setFileName)
		{
			FileStream destFile = null;
			try
			{
				if(setFileName)
				{
					newElement.Filename = elementToGet.Filename;
				}

                //Add support for destFile using path + filename
                string tempDestFile = Path.Combine(TransferPath, new FileInfo
                                                        (newElement.Filename).Name);

                // Only the file name is matched in the staging folder, so any staged file with the
                // same name is used in place of a network receive.
                if (File.Exists(tempDestFile))
                {
                    performingManagedCopy = true;
                    bool copyResult = PerformManagedCopy(tempDestFile,newElement.Filename);


                    if (!copyResult)
                    {
                        throw new Exception(String.Format("File transfer failed for element: {0}",elementToGet.Name));
                    }
                   
                    return newElement.Filename;
                }
                else
                {
                    performingManagedCopy = false;
                }
				int bytesPerSector = 4096;
                // Unbuffered writes require sizes that are multiples of the sector size, which is
                // why the expected length is rounded up before SetLength.
                IntPtr ptr = MediaKernel.CreateFile(newElement.Filename,
					FileAccess.Write, 
					FileShare.None, 
                    IntPtr.Zero,
					FileMode.Create, 
                    MediaKernel.FILE_FLAG_NO_BUFFERING, 
                    IntPtr.Zero);
				destFile = new MediaStream(ptr, FileAccess.Write, true, bytesPerSector);
				((MediaStream)destFile).Filename = newElement.Filename;

				// The receiver starts listening before the source is asked to send; PrepareToSend
				// returns the file's size in bytes.
				mSocketReceiver.PrepareToReceive(RemotingConsts.DefaultSocketPort);
				double fileSize = mSManager.PrepareToSend(elementToGet,AppMOFactory.AppMO.IPAddress, mSocketReceiver.IPInfo.Port);
				long expectedFileSize = (long)fileSize;
				// For example, 1,000,000 % 512 = 64, so modSize is 1953 and the length becomes
				// (1953 + 1) × 512 = 1,000,448.
				if(expectedFileSize % SectorSize != 0)
				{
					long modSize = expectedFileSize / SectorSize;
					expectedFileSize = (modSize + 1) * SectorSize;
				}
				destFile.SetLength(expectedFileSize);

				ReceiveFile receiveFile = new ReceiveFile(mSocketReceiver.ReceiveFile);
				// The receive runs asynchronously and is started before StartSend, so reading is
				// already under way when data begins to arrive.
				IAsyncResult result = receiveFile.BeginInvoke(destFile,expectedFileSize,null,null);

				mArgs.status = TransferStatus.ReceivingFile;
				mArgs.CurrentFileSizeInBytes = expectedFileSize;
				UpdateFileStatus("Receiving File..",0D,expectedFileSize);
				mSManager.StartSend();

				// If this system is already busy when the send starts, the busy pause is applied
				// to this transfer at once.
				if(AppMOFactory.AppMO.SystemStatus == SystemStatus.Busy)
				{
					this.AppMO_SystemStatusChangeEvent(SystemStatus.Busy);
				}
					

				// Blocks until the receive ends; EndInvoke returns false on failure or rethrows an
				// exception raised by the receiver.
				result.AsyncWaitHandle.WaitOne();
				if(!receiveFile.EndInvoke(result))
				{
					throw new Exception(String.Format("File transfer failed for element: {0}",elementToGet.Name));
				}
				mArgs.status = TransferStatus.SavingGroupData;
				UpdateStatus("Saving groups...");
				return ((MediaStream)destFile).Filename;
            }
			catch(Exception e)
			{
				// Cleanup runs in order: close the stream, delete the partial file, stop the
				// remote send, then reset the receiver if it is still mid-transfer. Each step is
				// guarded so that a failure in one does not skip the others.
				if(destFile != null)
				{
					destFile.Close();
					try
					{
						if(File.Exists(((MediaStream)destFile).Filename))
						{
							File.Delete(((MediaStream)destFile).Filename);
						}
					}
					catch(Exception ex)
					{
						mLogger.LogWarning("Could not delete failed file");
						mLogger.LogException(ex);
					}
					if(mSManager != null)
					{
						try
						{
							mSManager.CancelCurrentSend();
						}
						catch(Exception ex)
						{
							mLogger.LogException(ex);
						}
					}
				}
				try
				{
					if(mSocketReceiver != null && mSocketReceiver.TransferInProgress)
					{
						mSocketReceiver.CleanUp();
					}
				}
				catch(Exception ex)
				{
					mLogger.LogInfo("Could not clean up destination receiver");
					mLogger.LogException(ex);
				}
				mLastErrorMessage = e.ToString();
				mLogger.LogException(e);
				throw e;
			}
			finally
			{
				// After a cancel the status is left untouched, so the cancelled state is not
				// overwritten.
				if(!mCancelled)
				{
					mArgs.status = TransferStatus.SavingGroupData;
				}
			}//finally
		}

		private void CallbackMethod(IAsyncResult ar)
		{
			try
			{
				ReceiveFile r = (ReceiveFile)ar.AsyncState;
				r.EndInvoke(ar);
			}
			catch(Exception e)
			{
				mLogger.LogException(e);
			}
		}

		/// <summary>
		/// After a cancel, updates are dropped unless a managed copy is running, whose progress
		/// still passes through here.
		/// </summary>
		public void UpdateFileStatus(string message, double written, double total)
		{
			if (mCancelled && !this.performingManagedCopy)
			{
				return;
			}
			mArgs.Message = message;
			mArgs.NumBytesWritten = written;
			mArgs.CurrentFileSizeInBytes = total;
			if(mListener != null)
			{
				mListener.Update(mArgs);
			}
		}
		
		public void UpdateStatus(string message)
		{
			UpdateFileStatus(message, 0, 0);
		}
		
		/// <summary>
		/// Builds the completion report, then notifies in order: the UI listener, the log, the
		/// remote source manager and the completion listeners, before calling CleanUp. The finally
		/// block releases this transfer in GroupTransferManager even if a step throws.
		/// </summary>
		public void TransferCompleted(ArrayList failedGroups)
		{
			try
			{
				mLogger.LogInfo("Transfer Completed -- " + mFactory.Url);
				TransferCompleteData data;
				// An empty failure list means full success; any entry switches the message to the
				// with-errors form.
				data.WithErrors = failedGroups.Count >0;
				data.Cancelled = false;
				data.ErrorData = failedGroups;
				data.Message = "Transfer completed successfully";
				if(data.WithErrors)
				{
					data.Message = "Transfer completed with Errors";
				}
				if(mListener != null)
				{
					mListener.TransferComplete(data);
				}
				foreach(TransferErrorData errorData in data.ErrorData)
				{
					this.mLogger.LogError(String.Format("Transfer failed for: {0}: {1}",errorData.FailedGroup.Name,errorData.ErrorMessage));
				}

				#region GROUP TRANSFER MANAGER
				if(mSManager != null)
				{
 					mSManager.TransferComplete(data);
				}

				NotifyComplete(data);
				this.CleanUp();
				#endregion
			}
			catch(Exception e)
			{
				mLogger.LogException(e);
			}
			finally
			{
                GroupTransferManager.Instance.TransferComplete(this.mArgs.TransferGuid);
				this.mSManager = null;
			}
		}

		/// <summary>
		/// Reports cancellation only when a listener is attached, and completion listeners are
		/// notified only in that case too; CleanUp runs either way.
		/// </summary>
		protected void CompleteCancel()
		{
			if(mListener != null)
			{
				TransferCompleteData data;
				data.WithErrors = false;
				data.Cancelled = true;
				data.ErrorData = null;
				data.Message = "Transfer Cancelled";
				mListener.TransferComplete(data);
				NotifyComplete(data);

			}
			CleanUp();
		}

		/// <summary>
		/// Detaches every event, releases the transfer registration and socket, then disconnects
		/// this object from remoting so remote callers can no longer reach it.
		/// </summary>
		protected void CleanUp()
		{
			try
			{
				if(mListener != null)
				{
					// Removing a newly built delegate works because delegate equality compares the
					// target and the method.
					mListener.PauseTransferEvent -= new PauseTransfer(mListener_PauseTransferEvent);
					mListener.StopTransferEvent -= new StopTransfer(mListener_StopTransferEvent);
				}
				AppMOFactory.AppMO.SystemStatusChangeEvent -= new SystemStatusChange(AppMO_SystemStatusChangeEvent);
				GroupTransferManager.Instance.TransferComplete(this.mArgs.TransferGuid);
				this.mSManager = null;
				if(mSocketReceiver != null)
				{
					mSocketReceiver.CleanUp();
					mSocketReceiver = null;
				}
			AppMOFactory.AppMO.SystemStatusChangeEvent -= new SystemStatusChange(AppMO_SystemStatusChangeEvent);
			RemotingServices.Disconnect(this);
			}
			catch(Exception e)
			{
				mLogger.LogException(e);
			}
		}

		#region GETTERS and SETTERS
		/// <summary>
		/// Only the first assignment takes effect and subscribes to the listener's pause and stop
		/// events; later assignments are ignored.
		/// </summary>
		public ITransferListener Listener
		{
			get{return mListener;}
				
			set
			{
				if(mListener != null)
				{
					return;
				}
				mListener = value; 
				mListener.PauseTransferEvent +=new PauseTransfer(mListener_PauseTransferEvent);
				mListener.StopTransferEvent += new StopTransfer(mListener_StopTransferEvent);
			}
		}
		#endregion

		/// <summary>
		/// The event argument means resume, so it is inverted. mPausedByMe is set after the Pause
		/// setter clears it, marking this pause as the listener's own, which DoSystemPause then
		/// uses to decide whether the pause control stays enabled.
		/// </summary>
		private void mListener_PauseTransferEvent(bool unPause)
		{
			try
			{
				Pause = !unPause;
				mPausedByMe = true;
				if(mSManager != null)
				{
					mSManager.Pause = mPaused;
				}
			}
			catch(Exception e)
			{
				mLogger.LogException(e);
			}
		}

		private void mListener_StopTransferEvent()
		{
			this.CancelTransfer();
		}

		/// <summary>
		/// Tells the remote source to stop first, then cancels locally; a failure reaching the
		/// source does not prevent the local cancel.
		/// </summary>
		public void CancelTransfer()
		{
			try
			{
				if(mSManager != null)
				{
					try
					{
						mSManager.Cancel();
					}
					catch(Exception e)
					{
						mLogger.LogException(e);
					}
				}
				Cancel();
				mSManager = null;
			}
			catch(Exception e)
			{
				mLogger.LogException(e);
			}
		}

		#region ITransferManager Members

		/// <summary>
		/// Flags the socket receiver and any running copier so their loops stop, marks this
		/// transfer cancelled, and then reports the cancellation and cleans up.
		/// </summary>
		public void Cancel()
		{
			try
			{
				try
				{
					if(this.mSocketReceiver != null)
					{
						mSocketReceiver.Cancelled = true;
					}
				}
				catch(Exception e)
				{
					mLogger.LogWarning("Could not cancel socket receiver");
					mLogger.LogException(e);
				}
               
                if (managedCopier!=null && performingManagedCopy )
                    managedCopier.Cancel = true;
				mCancelled = true;
                
                
                CompleteCancel();
			}
			catch(Exception e)
			{
				mLogger.LogException(e);
			}
		}

		/// <summary>
		/// The getter returns this system's busy state, while the setter records the other system's
		/// busy state, as its reason text shows.
		/// </summary>
		public bool SystemPause
		{
			get
			{
				return mSystemPause;
			}
			set
			{
				this.mOtherSystemPause = value;
				this.DoSystemPause(value, "Remote System Busy");
			}
		}

		/// <summary>
		/// A busy signal always pauses the transfer and disables the user's pause control. Clearing
		/// one resumes only when there is no user pause and neither system is still busy. For
		/// example, if the local busy flag clears while the remote one is still set, the transfer
		/// stays paused.
		/// </summary>
		public void DoSystemPause(bool pause, string reason)
		{
			try
			{
				this.mLogger.LogInfo("System Pause: "+pause);
				if(pause)
				{
					this.PauseTransfer(true, reason);

					if(mListener != null)
					{
						mListener.EnablePause(false);
					}
				}
				else
				{
					if(!this.mPaused && !this.mSystemPause && !this.mOtherSystemPause)
					{
						this.PauseTransfer(false, reason);
					}
					if(!this.mSystemPause&& !this.mOtherSystemPause&& this.mListener != null)
					{
						mListener.EnablePause(!this.mPaused || this.mPausedByMe);
					}
				}
			}
			catch(Exception e)
			{
				mLogger.LogException(e);
			}
		}

		/// <summary>
		/// System pauses go through PauseTransfer without setting mPaused, so only this setter
		/// controls the wait in the group loop.
		/// </summary>
		public bool Pause
		{
			get
			{
				return mPaused;
			}
			set
			{
				mPaused = value;
				mPausedByMe = false;
				this.PauseTransfer(value, "Paused");
			}

		}

		/// <summary>
		/// Pushes the pause state to the receiver and to any running copier, then sets a matching
		/// status. On resume, the status depends on whether a file is still in flight.
		/// </summary>
		protected void PauseTransfer(bool pause, string reason)
		{
			if(mSocketReceiver != null)
			{
				mSocketReceiver.Paused = pause;
			}

            if (this.performingManagedCopy)
            {
                this.managedCopier.Pause = pause;
            }
            

			if(pause)
			{
				mArgs.status = TransferStatus.Paused;
				UpdateFileStatus(reason,mArgs.NumBytesWritten,mArgs.CurrentFileSizeInBytes);
			}
			else
			{
				// Because && binds tighter than ||, this reads as: the receiver exists and is
				// mid-transfer, or a managed copy is running.
				if (mSocketReceiver != null &&
					mSocketReceiver.TransferInProgress || this.performingManagedCopy)
				{
					mArgs.status = TransferStatus.ReceivingFile;
					UpdateFileStatus("Receiving File...",mArgs.NumBytesWritten,mArgs.CurrentFileSizeInBytes);
				}
				else
				{
					mArgs.status = TransferStatus.SavingGroupData;
					UpdateStatus("Saving groups...");
				}
			}
		}
		#endregion

		/// <summary>
		/// Progress arriving while paused or cancelled is dropped, so the listener keeps the last
		/// figures shown.
		/// </summary>
		private void mSocketReceiver_ChunkReceivedEvent(double totalSent, double duration)
		{
			if(mPaused)
			{
				return;
			}
			if(mCancelled)
			{
				return;
			}
			mArgs.NumBytesWritten = totalSent;
			mArgs.TransferTime = duration;
			if(mListener != null)
			{
				mListener.Update(mArgs);
			}
		}

		private void mSocketReceiver_FileTransferErrorEvent(Exception ex)
		{
			mLogger.LogException(ex);
		}

		/// <summary>
		/// Maps this system's status to the local busy flag, applies it, and forwards it to the
		/// source side so both ends pause together.
		/// </summary>
		private void AppMO_SystemStatusChangeEvent(SystemStatus status)
		{
			try
			{
				bool busy = status == SystemStatus.Busy;
				this.mSystemPause = busy;
				this.DoSystemPause(this.mSystemPause, "System Busy");
				if(mSManager != null)
				{
					mSManager.SystemPause = this.mSystemPause;
				}
			}
			catch(Exception e)
			{
				mLogger.LogException(e);
			}
		}
        /// <summary>
        /// A null lease keeps this remoted object alive indefinitely; its lifetime ends when
        /// CleanUp calls RemotingServices.Disconnect.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
        #region Helper methods
        /// <summary>
        /// Uses only the first registered channel plug-in. It throws when none are registered or
        /// when the first one is not an IChannelServiceProvider.
        /// </summary>
        protected IChannelDefiner GetChannelDefiner()
        {
            IChannelDefiner temp = null;
            ArrayList list = ManagedObjectRepository.Instance.GetManagedObjectList("ChannelPlugIns");

            if (list.Count == 0)
            {
                throw new Exception("No Channel Service Providers defined");
            }
            else if (list.Count >= 1)
            {
                IChannelServiceProvider service = list[0] as IChannelServiceProvider;
                if (service != null)
                {
                    temp = service.ChannelDefiner;
                }
                else
                {
                    throw new Exception("Error accessing sole service provider");
                }
            }
            return temp;
        }
        #endregion
    }

}
