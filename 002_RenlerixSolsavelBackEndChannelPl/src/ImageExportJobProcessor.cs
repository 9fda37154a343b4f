/*
 * Runs ImageExportJob jobs one at a time, turning a group's video into an image sequence folder
 * through a COM AltitudeImporter, and builds such jobs with CreateExportJob. A single static
 * instance is used; Agent must be set before Start, because setting it hooks CheckForJobs to the
 * agent's ListChanged event, and RepoClient must be set before a job runs. CheckForJobs picks a
 * pending job and ProcessJob configures and starts the export. NewFrame events report progress and
 * thumbnails, and ImportCompleted either ends the job or calls JobCompleted to copy audio and
 * write GroupSettings.ini. The running job lives in shared fields guarded by an Idle, Processing,
 * Saving state word and the mExporting flag, and the agent is sent status clones. A proxy control
 * factory for Altitude proxy controls sits alongside.
 */
using System;
using System.IO;
using System.Collections;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using Renlerix.Utility.Logging;
using static Renlerix.Utility.TimeCode;
using ALTITUDEIMPORTERLib;
using Renlerix.Jobframework;
using Renlerix.Solsavel.Shared.ChannelPlugIn;
using Renlerix.Solsavel.Shared.RepositoryCommon;
using FrameRates = Renlerix.Utility.TimeCode.FrameRates;
using VideoElement = Renlerix.Solsavel.Shared.RepositoryCommon.VideoElement;
using AudioElement = Renlerix.Solsavel.Shared.RepositoryCommon.AudioElement;
using ContentType = Renlerix.Solsavel.Shared.RepositoryCommon.ElementContent;

namespace Renlerix.Solsavel.BackEnd.ChannelPlugIns.AltitudePlugIn
{

	/// <summary>
	///  Alpha export capable job server
	/// </summary>
	public class ImageExportJobProcessor : IJobProcessor
	{
		/// <summary>
		/// Frames between thumbnails. NewFrame takes a thumbnail when the counter is 0, sets it to
		/// 6 and decrements it on the same frame to 5, so the next thumbnail comes six frames
		/// later; ProcessJob starts the counter at 1, so the first thumbnail is taken on the second
		/// frame.
		/// </summary>
		protected const int mFullFrameThumbInterval = 6;
		/// <summary>
		/// Values of mProcessingInterlocking, which is changed only through Interlocked calls.
		/// </summary>
		protected const int Idle = 0;
		protected const int Processing = 1;
		protected const int Saving = 2;

		protected RepositoryClient mRepoClient;
		protected JobListAgent mAgent;
		protected ImageExportJob mJobProcessing;
		/// <summary>
		/// True from the start of ProcessJob until the job ends; it makes the processor Busy and
		/// stops CheckForJobs and ValidateJob from taking another job.
		/// </summary>
		protected bool mExporting;
		protected AltitudeImporter mAltitudeImporter;
		/// <summary>
		/// The running job's own Status object, changed in place; the agent is always sent a clone
		/// of it.
		/// </summary>
		protected JobStatus mLatestStatus;
		protected ElementGroup mCurrentGroup;
		/// <summary>
		/// Frames left before the next thumbnail is taken.
		/// </summary>
		protected int mNextThumbCount;
		protected int mProcessingInterlocking;
		protected long mThumbnailFrame;
		/// <summary>
		/// Frame count of the group's first video element, used as the base of PercentComplete.
		/// </summary>
		protected int mNumFrames;
        /// <summary>
        /// Created with the type, so the COM importer is built as soon as the class is first used.
        /// </summary>
        protected static IJobProcessor mInstance = new ImageExportJobProcessor();
        private Renlerix.Utility.ILogger mLogger = null;
        protected string mCase = "AltitudePlugIn", mModule = "AltitudeJServer";
        protected Renlerix.Utility.ILogger Logger
        {
            get
            {
                // The lock makes the lazy creation happen once even when threads read the logger
                // together; the constructor normally has set it already.
                lock (this)
                {
                    if (mLogger == null)
                        mLogger = Renlerix.Utility.EmptyLoggerFactory.GetFromMORepo().CreateNewLogger(mCase, mModule);
                    return mLogger;
                }
            }
        }

		/// <summary>
		/// Singleton Instance
		/// </summary>
		public static IJobProcessor Instance
		{
			get {return mInstance;}
		}

		/// <summary>
		/// Creates the importer and takes its frame and completion events.
		/// </summary>
		public ImageExportJobProcessor()
		{
			mAltitudeImporter = new AltitudeImporterClass();
			mLogger = Renlerix.Utility.EmptyLoggerFactory.GetFromMORepo().CreateNewLogger(mCase, mModule);
			mAltitudeImporter.NewFrame += new _IAltitudeImporterEvents_NewFrameEventHandler(mAltitudeImporter_NewFrame);
			mAltitudeImporter.ImportCompleted += new _IAltitudeImporterEvents_ImportCompletedEventHandler(mAltitudeImporter_ImportCompleted);
		}

		/// <summary>
		/// ReleaseComObject returns the remaining reference count, so the loop keeps releasing
		/// until that count reaches zero.
		/// </summary>
		~ImageExportJobProcessor()
		{
			if(mAltitudeImporter != null && Marshal.IsComObject(mAltitudeImporter))
			{
				while(Marshal.ReleaseComObject(mAltitudeImporter) > 0);
				mAltitudeImporter = null;
			}
		}

		/// <summary>
		/// Repository Client used to access group info
		/// </summary>
		public RepositoryClient RepoClient
		{
			get{return mRepoClient;}
			set{mRepoClient = value;}
		}

		/// <summary>
		/// Polling event for new jobs
		/// </summary>
		protected void CheckForJobs(object sender, EventArgs e)
		{
			// The agent raises ListChanged with JobArgs; only the export job type is handled.
			JobArgs jargs = (JobArgs)e;

			if(jargs.JobType == JobTypeGuids.ImageExportJobGuid)
			{
				JobStatus tStatus;

				// While exporting, a poll only checks whether the running job was asked to cancel
				// and, if so, tells the importer to cancel; no new job is taken.
				if(mExporting)
				{
					tStatus = mAgent.GetJobStatus(mJobProcessing.JobId);
					if(tStatus.ProcessState == ProcessState.PendingCancel)
						mAltitudeImporter.ImportCancel();

					return;
				}

				// Held across the scan so completion code, which clears the running job under the
				// same lock, cannot change it mid-scan. The loop stops after the first job that
				// really starts exporting; if ProcessJob fails, mExporting is false again and the
				// next valid job is tried.
				lock(mAgent)
				{
					foreach(Job tJob in mAgent.GetJobList())
					{
						if(tJob.JobType == JobTypeGuids.ImageExportJobGuid && ValidateJob(tJob))
						{
							ProcessJob(tJob);

							if(mExporting)
								break;
						}
					}
				}
			}
		}

		public void Start()
		{
			mAgent.StartPolling();
		}

		/// <summary>
		/// ImageExport can only do one job at a time
		/// </summary>
		public bool Busy
		{
			get{return mExporting;}
		}

		/// <summary>
		/// The job servers interest in processing a job
		/// </summary>
		/// <param name="j">Job Interface to the client agent</param>
		/// <returns>If the job can/will be processed by this job server</returns>
		public bool ValidateJob(Job j)
		{
			ImageExportJob tJob;
			JobStatus tStatus;

			try
			{
				// Only pending jobs are taken, and none while an export runs.
				if(j.Status.ProcessState != ProcessState.Pending || mExporting)
					return false;
				
				tJob = j as ImageExportJob;

				// A job with the export type GUID that is not an ImageExportJob is turned into a
				// failure below.
				if(tJob == null)
					throw new Exception("Job not an ImageExportJob");

				return true;
			}
			catch(Exception e)
			{
				// A job already marked Failed is not updated again, so repeated polls do not
				// resend the same failure.
				if(j.Status.ProcessState == ProcessState.Failed)
					return false;

				tStatus = j.Status.Clone();
				tStatus.ProcessState = ProcessState.Failed;
				tStatus.Message = e.Message;
				mAgent.UpdateStatus(j.JobId, tStatus);
				return false;
			}
		}

		/// <summary>
		/// Immediately stop all job processing
		/// </summary>
		public void Shutdown()
		{
			try
			{
				// Polling stops first, so no new job starts while the running one is cancelled and
				// reported as Cancelled; any exception is swallowed, so shutdown always returns.
				mAgent.StopPolling();

				if(mExporting)
				{
					mAltitudeImporter.ImportCancel();

					mLatestStatus.ProcessState = ProcessState.Cancelled;
					mAgent.UpdateStatus(mLatestStatus.JobId, mLatestStatus.Clone());
				}
			}
			catch (Exception) {} // ignore all exceptions
		}

		/// <summary>
		/// Client agent that will update job statuses
		/// </summary>
		public JobListAgent Agent
		{
			set
			{
				// Each assignment adds CheckForJobs to the given agent's ListChanged event.
				mAgent = value;
				mAgent.ListChanged += new ListChangedEventHandler(CheckForJobs);
			}
		}

		/// <summary>
		/// Starts the processing of the given job
		/// </summary>
		public void ProcessJob(Job jobToProcess)
		{
			// Only one export runs at a time: the state goes Idle to Processing here, then
			// Processing to Saving on completion, then back to Idle. A second call while not Idle
			// is logged and dropped; a job that has ended (no longer exporting) may still be
			// Saving until its completion returns.
			if(Interlocked.CompareExchange(ref mProcessingInterlocking, Processing, Idle) != Idle
				&& Interlocked.CompareExchange(ref mProcessingInterlocking, Processing, Saving) != Saving)
			{
				Logger.LogWarning( "Processing attempted when not in idle state.");
				return;
			}

			try
			{
				// The job's status object itself is kept and changed, so this reference tracks the
				// live values while the agent gets clones.
				mLatestStatus = jobToProcess.Status;
				mNextThumbCount = 1;
				mExporting = true;
				mJobProcessing = jobToProcess as ImageExportJob;

				// Any earlier output is removed recursively so the folder starts empty, which
				// keeps the non-overwriting File.Copy in JobCompleted from meeting old audio
				// files.
				if(Directory.Exists(mJobProcessing.SequenceFolder))
					Directory.Delete(mJobProcessing.SequenceFolder, true);

				// The group is looked up by the job's first GroupId entry at 29.97 frames per
				// second; an empty list throws, and the job fails in the catch below.
				mCurrentGroup = RepoClient.GetGroupByUserDefinedID(mJobProcessing.GroupId[0].ToString(), FrameRates.FPS_2997);
				VideoElement tVElem = (VideoElement)mCurrentGroup.VideoElements[0];
				mNumFrames = tVElem.Frames;
				tVElem = null;

                Directory.CreateDirectory(mJobProcessing.SequenceFolder);

				ImportSpec tSpec = new ImportSpecClass();
				tSpec.StartFilePath = mJobProcessing.VideoFile;
				tSpec.OutputFilePath = mJobProcessing.SequenceFolder;
				tSpec.AlphaOutputFileName = mJobProcessing.AlphaFile;
				tSpec.EndFilePath = mJobProcessing.FieldInfo.ToString();


				// Alpha content matches neither branch, so ImportType keeps the value a new
				// ImportSpec has.
				if(mJobProcessing.Content == ContentType.Video)
					tSpec.ImportType = ImportVideoType.IVT_VIDEOONLY;
				else if(mJobProcessing.Content == ContentType.VideoAndAlpha)
					tSpec.ImportType = ImportVideoType.IVT_VIDEOANDKEY;

				mAltitudeImporter.ExportConfigure(tSpec);

				// The state is set first: the export's own thread may end the job at once.
				mLatestStatus.ProcessState = ProcessState.Active;
				mLatestStatus.Message = "Began Exporting at "+System.DateTime.Now.ToString();
				mAltitudeImporter.ExportStart();
			}
			catch(Exception e)
			{
				// Any failure clears the running job and returns the state to Idle so the next
				// poll can take another job.
				mExporting = false;
				mJobProcessing = null;
				mLatestStatus.ProcessState = ProcessState.Failed;
				mLatestStatus.Message = e.Message;
				Interlocked.Exchange(ref mProcessingInterlocking, Idle);
			}
			finally
			{
				// Runs on success and failure alike, so the agent always learns whether the job
				// went Active or Failed.
				mAgent.UpdateStatus(mLatestStatus.JobId, mLatestStatus.Clone());
			}
		}

		private void mAltitudeImporter_NewFrame(int theCurrentFrameNumber)
		{
			lock(mJobProcessing)
			{
				// Progress runs from 0 at frame 0 to 100 at the last frame: with 301 frames, frame
				// 150 gives 150 / 300 * 100 = 50.
				mLatestStatus.PercentComplete = (theCurrentFrameNumber/(mNumFrames - 1f))*100;

				// Thumbnails are made only while they are enabled in the job list view.
				if(JobListViewControl.IsThumbnailEnabled)
				{
					if(mNextThumbCount == 0)
					{
						try
						{
							byte[] tImageBytes = (byte[])mAltitudeImporter.GetThumbFromLTVAndReturnJPG(mJobProcessing.VideoFile, (float)theCurrentFrameNumber, false, 60, (short)192, (short)108, 0);
							MemoryStream tStream = new MemoryStream(tImageBytes);
							Bitmap tImage;
							using (Bitmap tStreamImage = new Bitmap(tStream))
							{
								// Copy so the thumbnail no longer depends on the stream, which is closed below.
								tImage = new Bitmap(tStreamImage);
							}
							ImageExportJob.ImageExportJobStatusObject tStatusObject = (ImageExportJob.ImageExportJobStatusObject)mLatestStatus.StatusObject;
							tStatusObject.Thumb = tImage;
							tStream.Close();
							tStream.Dispose();

							mNextThumbCount = mFullFrameThumbInterval;
						}
						catch (Exception ex)
						{
							mLogger.LogException(ex);
							// A failed thumbnail leaves the counter at 0, so the next frame tries
							// again.
							mNextThumbCount = 0;
						}
					}

					if(mNextThumbCount > 0)
						mNextThumbCount--;
				}
				else if(((ImageExportJob.ImageExportJobStatusObject)mLatestStatus.StatusObject).Thumb != null)
					((ImageExportJob.ImageExportJobStatusObject)mLatestStatus.StatusObject).Thumb = null;

				// Every frame sends a status clone to the agent.
				mAgent.UpdateStatus(mLatestStatus.JobId, mLatestStatus.Clone());
			}
		}

		public void mAltitudeImporter_ImportCompleted(bool success, string msg)
		{
			// Moves Processing to Saving; a completion that arrives in any other state is logged
			// and ignored.
			if(Interlocked.CompareExchange(ref mProcessingInterlocking, Saving, Processing) != Processing)
			{
				Logger.LogWarning( "Import Completed while not processing");
				return;
			}

			bool doComplete = false;
			try
			{
				if(success)
				{
					// A successful finish that never reached 100 percent is reported as a user
					// cancel.
					if(mLatestStatus.PercentComplete < 100)
					{
						mLatestStatus.ProcessState = ProcessState.Cancelled;
						mLatestStatus.Message = "User cancelled Job";
						doComplete = true;
					}
					else
					{
						// Full success reports the job Active while audio is copied, then
						// JobCompleted finishes the job on this thread while the state is still
						// Saving.
						doComplete = false;
						// NOTE: using this state to indicate copying of audio
						mLatestStatus.ProcessState = ProcessState.Active;
						mLatestStatus.Message = "Copying Audio Tracks";
						mAgent.UpdateStatus(mLatestStatus.JobId, mLatestStatus.Clone());
						JobCompleted();
					}
				}
				else
				{
					mLatestStatus.ProcessState = ProcessState.Failed;
					mLatestStatus.Message = msg;
					doComplete = true;
				}

				// Cancelled and failed jobs are cleared here under the agent lock that
				// CheckForJobs holds while scanning.
				if(doComplete)
				{
					lock(mAgent)
					{
						mExporting = false;
						mJobProcessing = null;
						mAgent.UpdateStatus(mLatestStatus.JobId, mLatestStatus.Clone());
						mLatestStatus = null;
					}
				}
			}
			catch(Exception e)
			{
				mLogger.LogException(e);
			}
			finally
			{
				// Returns to Idle only if the state is still Saving: once mExporting is false, a
				// poll may already have started the next job by moving Saving to Processing in
				// ProcessJob, and that state is kept.
				Interlocked.CompareExchange(ref mProcessingInterlocking, Idle, Saving);
			}
		}

		protected void JobCompleted()
		{
			// A volatile read of the current state, which writes nothing back. Audio and settings
			// are written only while in the Saving state.
			if(Thread.VolatileRead(ref mProcessingInterlocking) != Saving)
			{
				Logger.LogWarning( "Saving in JobCompleted when not in saving state");
				return;
			}

			try
			{
				int x;
				AudioElement tAElem;
				// Each audio element's file is copied as Audio0.wav, Audio1.wav and so on by
				// index; a missing file is logged and skipped, which leaves a gap in the
				// numbering.
				for(x=0; x < mCurrentGroup.NumAudioElements; x++)
				{
                    tAElem = (AudioElement)mCurrentGroup.AudioElements[x];
                    if (File.Exists(tAElem.Filename))
                    {
                        File.Copy(tAElem.Filename, mJobProcessing.SequenceFolder + "\\Audio" + x.ToString() + ".wav");
                    }
                    else
                    {
                        mLogger.LogError(String.Format("Could not copy AudioElement '{0}', because the audio file does not exist.", tAElem.Name));
                    }
				}

                // Writes one key=value line per setting: NA and DS only when name and description
                // are not empty, CG always true, LE, LI and LO only for looping groups, then the
                // video standard and content as enum names.
                StreamWriter sw = new StreamWriter(mJobProcessing.SequenceFolder + "\\GroupSettings.ini");

				if(mJobProcessing.Name != "")
					 sw.WriteLine("NA="+mJobProcessing.Name);
				if(mJobProcessing.GroupDescription != "")
					sw.WriteLine("DS="+mJobProcessing.GroupDescription);

				sw.WriteLine("CG=true");
				if (mJobProcessing.LoopEnabled == true)
				{
					sw.WriteLine("LE=" + mJobProcessing.LoopEnabled);
					sw.WriteLine("LI=" + mJobProcessing.LoopInFrame);
					sw.WriteLine("LO=" + mJobProcessing.LoopOutFrame);
				}

				sw.WriteLine("VS=" + mJobProcessing.VStandard.ToString());
				sw.WriteLine("FC=" + mJobProcessing.Content.ToString());

				sw.Close();
				sw.Dispose();

				// Once the folder is complete, the job is marked Complete and every running-job
				// field is cleared under the agent lock, which ends the export.
				mLatestStatus.ProcessState = ProcessState.Complete;
				mLatestStatus.Message = "Sequence Export completed at "+DateTime.Now;

				lock(mAgent)
				{
					mExporting = false;
					mJobProcessing = null;
					mCurrentGroup = null;
					mAgent.UpdateStatus(mLatestStatus.JobId, mLatestStatus.Clone());
					mLatestStatus = null;
				}
			}
			catch(Exception e)
			{
				// Any error while copying or writing fails the job and clears it the same way.
				mLatestStatus.ProcessState = ProcessState.Failed;
				mLatestStatus.Message = e.Message;
				mLogger.LogException(e);

				lock(mAgent)
				{
					mExporting = false;
					mJobProcessing = null;
					mAgent.UpdateStatus(mLatestStatus.JobId, mLatestStatus.Clone());
					mLatestStatus = null;
				}
			}
		}

        /// <summary>
        /// Builds and queues an export job for a group, returning false if a video file is missing
        /// or anything throws; the export itself is not started here.
        /// </summary>
        public bool CreateExportJob(ElementGroup eg, string exportPath, string newFolderName, FieldData fieldInfo, bool exportAlpha)
		{

			try
			{
				string tSeqName = newFolderName;

				foreach(VideoElement VE in eg.VideoElements)
				{
					// Every non-null video element must have its file on disk.
					if(VE != null)
					{
						if(!File.Exists(VE.Filename))
						{
                            mLogger.LogError(String.Format("Failed to Export Group {0}. The LTV file for VideoElement '{1}' does not exist", eg.Label, VE.Name));
							return false;
						}
					}
				}

				ImageExportJob tJob = new ImageExportJob();

				VideoElement tVideoElement = eg.VideoElements[0] as VideoElement;
				tJob.VideoFile = tVideoElement.Filename;

				// A second video element is taken as the alpha source; with one element, the video
				// file serves as both.
				if(eg.VideoElements.Count > 1)
				{
					VideoElement tKeyElement = eg.VideoElements[1] as VideoElement;
					tJob.AlphaFile = tKeyElement.Filename;
				}
				else
				{
					tJob.AlphaFile = tVideoElement.Filename;
				}

				string endframe = "";
				// The last frame index is padded to five digits: 300 frames give 299 and "00299".
				// An index of 100000 or more matches no branch and leaves the text empty.
				int tVideoFrames = tVideoElement.Frames -1; //set last frame
				if(tVideoFrames < 10)
				{
					endframe = "0000" + tVideoFrames.ToString();
				}
				else if(tVideoFrames >= 10 && tVideoFrames < 100)
				{
					endframe = "000" + tVideoFrames.ToString();
				}
				else if(tVideoFrames >= 100 && tVideoFrames < 1000)
				{
					endframe = "00" + tVideoFrames.ToString();
				}
				else if(tVideoFrames >= 1000 && tVideoFrames < 10000)
				{
					endframe = "0" + tVideoFrames.ToString();
				}
				else if(tVideoFrames >= 10000 && tVideoFrames < 100000)
				{
					endframe = tVideoFrames.ToString();
				}
				// Content comes from the first element: video with a key and exportAlpha gives
				// VideoAndAlpha, other video gives Video, and no video gives Alpha.
				if(tVideoElement.HasVideo == true)
				{
                    if (tVideoElement.HasKey == true && exportAlpha == true)
						tJob.Content = ContentType.VideoAndAlpha;
					else
						tJob.Content = ContentType.Video;
				}
                else
                {
					tJob.Content = ContentType.Alpha;
                }

				//If more than one element is selected
				if(eg.VideoElements.Count > 1)
				{
					// With several elements, exportAlpha forces VideoAndAlpha whatever the first
					// element holds.
					if(exportAlpha == true)
						tJob.Content = ContentType.VideoAndAlpha;	
				}


				tJob.GroupDescription = eg.Description;

				ArrayList tIdArray = new ArrayList();
				tIdArray.Add(eg.Label);
				tJob.GroupId = tIdArray;

				// Without a folder name, one is made from the group name and label, and the frame
				// suffix is always added. For group "Promo", label "12" and 300 frames the folder
				// is Promo_GP-12_JT-AI_SF-00000_EF-00299.
				if(tSeqName == string.Empty)
				{
                    tSeqName = eg.Name + "_GP-" + eg.Label;
				}
				tSeqName = tSeqName + "_JT-AI_SF-00000_EF-" + endframe;
			
				tJob.SequenceFolder = Path.Combine(exportPath, tSeqName);

				tJob.JobFolder = exportPath;
                tJob.Name = eg.Name + "_GP-" + eg.Label;
				tJob.LoopEnabled = eg.LoopEnabled;
				tJob.LoopInFrame = eg.LoopInFrame();
				tJob.LoopOutFrame = eg.LoopOutFrame();
				
				// The importer reports the standard as an integer, and parsing its decimal text
				// gives the VideoStandard member with that value.
				int tVStandard = mAltitudeImporter.GetVideoStandard(tVideoElement.Filename);
				tJob.VStandard = (VideoStandard)Enum.Parse(typeof(VideoStandard), tVStandard.ToString());

                tJob.FieldInfo = fieldInfo;

				// The job is queued through the agent; nothing runs here.
				mAgent.AddPrioritizedJob(tJob);
				return true;
			}
			catch(Exception e)
			{
				mLogger.LogException(e);
				return false;
			}
		}
	}

    /// <summary>
    /// Custom proxy control factory, that returns AltitudeProxyControl objects
    /// </summary>
    [Serializable]
    public class AltitudeProxyControlFactory : ProxyControlFactory
    {
        /// <summary>
        /// Create a factory that produces Altitude proxy control objects.
        /// </summary>
        public AltitudeProxyControlFactory() { }
        /// <summary>
        /// Create a factory that produces Altitude proxy control objects.
        /// </summary>
        public AltitudeProxyControlFactory(IProxyProvider provider) : base(provider) { }

        /// <summary>
        /// Set the proxy provider of this factory.
        /// Must be called before this can be used to get a proxy control.
        /// </summary>
        public override void SetProxyProvider(IProxyProvider provider)
        {
            // Each call replaces the controller with one built on the given provider.
            mProxyController = new AltitudeProxyController(provider);
        }

        /// <summary>
        /// Get the proxy control produced by this factory.
        /// </summary>
        public override IProxyControl GetProxyControl()
        {
            // With no provider set there is no controller, so asking for a control throws.
            if (mProxyController == null)
                throw new Exception("Must specify provider before creating control");
            // Every control made here uses the Program source and shares the factory's one
            // controller.
            return new AltitudeProxyControl(VideoSource.Program, mProxyController);
        }
    }
}
