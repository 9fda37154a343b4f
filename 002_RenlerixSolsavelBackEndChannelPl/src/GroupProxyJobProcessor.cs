/*
 * Runs group proxy jobs from a shared job list and defines the serializable recording settings
 * bundle used by the Altitude channel. A single processor instance is created by the static
 * constructor and is given a repository client and a job list agent. Setting the agent hooks list
 * changes to CheckForJobs, and Start begins polling. CheckForJobs picks pending group proxy jobs
 * and screens them with ValidateJob. ProcessJob then builds an export spec from the group's
 * primary video and up to four audio files, has the COM importer create the proxy, optionally
 * copies it to secondary storage, and reports each state change back through the agent.
 * CreateGroupProxyJob is the producer side that queues such jobs, while mExporting, mJobProcessing
 * and mLatestStatus mark the single job in progress.
 */
using System;
using System.Collections;
using System.Threading;
using ALTITUDEIMPORTERLib;
using System.Windows.Forms;

using System.IO;
using System.Runtime.InteropServices;
using Renlerix.Solsavel.Shared.ChannelPlugIn;
using Renlerix.Solsavel.Shared.RepositoryCommon;
using Renlerix.Jobframework;
using Renlerix.ThrottledOperations;
using Renlerix.Utility;
using Renlerix.Solsavel.Shared.BackEndCommon;

namespace Renlerix.Solsavel.BackEnd.ChannelPlugIns.AltitudePlugIn
{
	public class GroupProxyJobProcessor : IJobProcessor
	{
        protected const int mFullFrameThumbInterval = 10;

		/// <summary>
		/// Signalled by mCopier_WriteComplete. ProcessJob resets it before starting a secondary
		/// copy and blocks on it until the copy is written.
		/// </summary>
		private AutoResetEvent	mResetEvent;

		protected const int					Idle						= 0;
		protected const int					Processing					= 1;
		protected const int					Saving						= 2;
		protected static IJobProcessor		mInstance;
		protected RepositoryClient			mRepoClient;
		protected JobListAgent				mAgent;
		protected GroupProxyJob				mJobProcessing;
		/// <summary>
		/// True while ProcessJob is running a job. CheckForJobs and ValidateJob refuse new work
		/// while it is set, and Shutdown uses it to decide whether to cancel.
		/// </summary>
		protected bool						mExporting;
		protected AltitudeImporter			mAltitudeImporter;
		/// <summary>
		/// Status object of the current job, taken from the job itself and changed in place; a
		/// clone is passed on each UpdateStatus call.
		/// </summary>
		protected JobStatus					mLatestStatus;
		protected ElementGroup				mCurrentGroup;
		protected int						mNextThumbCount;
		protected int						mProcessingInterlocking;
		protected long						mThumbnailFrame;
		protected int						mNumFrames;

		private ILogger	mLogger = null;
		protected ILogger Logger
		{
			get
			{
				// Creates the logger on first read if none exists; the lock on the instance keeps
				// two threads from each creating one.
				lock (this)
				{
					if (mLogger == null)
					{
						mLogger = EmptyLoggerFactory.GetFromMORepo().CreateNewLogger(mCase, mModule);
					}
				}
				return mLogger;
			}
		}

		/// <summary>
		/// Creates the one shared instance returned by Instance. Instance field initializers such
		/// as mCase and mModule run before the constructor body, so they are set when it creates
		/// the logger.
		/// </summary>
		static GroupProxyJobProcessor()
		{
			mInstance = new GroupProxyJobProcessor();
		}
		protected string mCase = "AltitudePlugIn";
		protected string mModule = "GroupProxyJobProcessor";


		public GroupProxyJobProcessor()
		{
			// Creates the COM importer that performs proxy creation and cancellation; the
			// finalizer releases it.
			mAltitudeImporter = new AltitudeImporterClass();
			mLogger = EmptyLoggerFactory.GetFromMORepo().CreateNewLogger(mCase, mModule);
			mResetEvent = new AutoResetEvent(false);
		}

		public static IJobProcessor Instance
		{
			get{return mInstance;}
		}

		~GroupProxyJobProcessor()
		{
			try
			{
				if (mAltitudeImporter != null)
				{
					// Releases until the wrapper's reference count reaches zero, so the COM object
					// is freed even if it was referenced more than once. Errors are swallowed,
					// since a finalizer must not throw.
					while (Marshal.ReleaseComObject(mAltitudeImporter) > 0){}
					mAltitudeImporter = null;
				}
			}
			catch (Exception)
			{
			}
		}

        public RepositoryClient RepoClient
        {
            get { return mRepoClient; }
            set
            {
                mRepoClient = value;
            }
        }

        public JobListAgent Agent
		{
			set
			{
				mAgent			= value;
				// After each assignment, CheckForJobs runs on every ListChanged event of the
				// assigned agent.
				mAgent.ListChanged += new ListChangedEventHandler(CheckForJobs);
			}
		}

		public void Start()
		{
			// Requires Agent to have been set first; polling is what drives the ListChanged events
			// handled by CheckForJobs.
			mAgent.StartPolling();
		}

		public bool Busy
		{
			get {return mExporting;}
		}

		protected void CheckForJobs(object sender, EventArgs e)
		{
			JobArgs args = (JobArgs) e;
			if (args.JobType == JobTypeGuids.GroupProxyJobGuid)
			{
				// While a job is running, a list change only matters as a cancel request for that
				// job, which is passed on to the importer.
				if (mExporting)
				{
					JobStatus current = mAgent.GetJobStatus(mJobProcessing.JobId);
					if (current.ProcessState == ProcessState.Cancelling)
					{
						mAltitudeImporter.ImportCancel();
					}
					return;
				}
				// Scans the list in its order. A non-group job that is processing or pending ahead
				// of any eligible group proxy job stops the scan, so group proxies wait behind
				// other work. Jobs of other types in other states are passed over.
				lock (mAgent)
				{
					ArrayList list = mAgent.GetJobList();
					foreach (Job j in list)
					{
						if (j.Status.ProcessState == ProcessState.Processing && j.JobType != JobTypeGuids.GroupProxyJobGuid)
						{
							return;
						}
						if (j.Status.ProcessState == ProcessState.Pending && j.JobType != JobTypeGuids.GroupProxyJobGuid)
						{
							return;
						}
						if (j.JobType == JobTypeGuids.GroupProxyJobGuid && ValidateJob(j))
						{
							// ProcessJob runs the job to its end on this thread; the loop goes on
							// to later jobs only if mExporting is clear when it returns.
							ProcessJob(j);
							if (mExporting){return;}
						}
					}                    
				}
			}
		}

		public bool ValidateJob(Job j)
		{
			try
			{
				// Only pending jobs are accepted, and none while another is exporting. These cases
				// return false without touching the status.
				if (j.Status.ProcessState != ProcessState.Pending || mExporting)
				{
					return false;
				}
				GroupProxyJob img = j as GroupProxyJob;
				if (img == null)
				{
					throw new Exception("Job not a GroupProxyJob");
				}
				return true;
			}
			catch (Exception e)
			{
				// A job of the wrong type is marked aborted with the exception message, unless it
				// already is. The status is cloned, so the job's own status object is not changed
				// directly and the update goes through the agent.
				if (j.Status.ProcessState == ProcessState.Aborted)
				{return false;}
				JobStatus status = j.Status.Clone();
				status.ProcessState = ProcessState.Aborted;
				status.Message = e.Message;
				mAgent.UpdateStatus(j.JobId, status);
				return false;
			}
		}

		public void Shutdown()
		{
		    try
		    {
		        mAgent.StopPolling();
		        // An import in progress is cancelled and its job reported as cancelled before the
		        // proxy manager is closed; any failure is only logged.
		        if (mExporting)
		        {
		            mAltitudeImporter.ImportCancel();
		            mLatestStatus.ProcessState = ProcessState.Cancelled;
		            mAgent.UpdateStatus(mLatestStatus.JobId, mLatestStatus.Clone());
		        }
		        AltitudeChannelDefiner.Instance.ProxyManager.Close();
		    }
		    catch (Exception e)
		    {
		        mLogger.LogException(e);
		    }
		}

		private void mAltitudeImporter_NewFrame(int theCurrentFrameNumber)
		{
        }

		public void mAltitudeImporter_ImportCompleted(bool success, string msg)
		{
		}

		public void ProcessJob(Job jobToProcess)
		{
			try
			{
				mLatestStatus = jobToProcess.Status;
				mNextThumbCount = 1;
				mExporting = true;
				mJobProcessing = jobToProcess as GroupProxyJob;
				// An empty VideoProxyFile leaves the spec without video input. A named file must
				// exist, or the job aborts.
				if (mJobProcessing.VideoProxyFile != String.Empty && !File.Exists(mJobProcessing.VideoProxyFile))
				{
					throw new Exception("Failed. The VideoProxyFile does not exist");
				}

				ExportSpec spec = new ExportSpecClass();
				// Looks up the group by its label, which CreateGroupProxyJob stores in GroupID,
				// using the TC2997Drop frame rate.
				mCurrentGroup = this.RepoClient.GetGroupByUserDefinedID (mJobProcessing.GroupID.ToString(), Renlerix.Utility.TimeCode.FrameRates.TC2997Drop);
				spec.OutputFilePath = mJobProcessing.OutputFile;
				spec.videoFilePath = mJobProcessing.VideoProxyFile;
				if (mJobProcessing.VideoProxyFile != String.Empty)
				{
					// Frames are converted to seconds at the primary video's rate, and the
					// duration counts both end frames. For example, frames 0 to 2996 at a rate of
					// 29.97 give a start of 0 s and a duration of 2997 / 29.97 = 100 s.
					spec.VideoStartTime = mCurrentGroup.PrimaryVideo.StartFrame / Renlerix.Utility.TimeCode.GetFrameRateAsDouble(mCurrentGroup.PrimaryVideo.FrameRate);
					spec.VideoDuration = (mCurrentGroup.PrimaryVideo.EndFrame - mCurrentGroup.PrimaryVideo.StartFrame + 1) / (Renlerix.Utility.TimeCode.GetFrameRateAsDouble(mCurrentGroup.PrimaryVideo.FrameRate));
				}
				spec.CompressAudio = true;
				spec.AudioFrequency = (int) mJobProcessing.Frequency;
				spec.AudioSampleSize = mJobProcessing.SampleSize;
				spec.AudioChannels = mJobProcessing.AudioChannels;
				{
					// Up to four audio elements fill the four audio slots in list order. An
					// element whose file is missing leaves its slot unset, and elements beyond the
					// fourth are ignored. Sample positions become seconds: StartSample 48000 and
					// EndSample 144000 at 48000 per second give a start of 1 s and a duration of 2
					// s.
					if (mCurrentGroup.AudioElements.Count > 0)
					{
						GroupAudioElement audio = (GroupAudioElement) mCurrentGroup.AudioElements[0];
						if (File.Exists(audio.Filename))
						{
							spec.audioFile1 = audio.Filename;
							spec.Audio1StartTime = (double)audio.StartSample / (double)audio.SamplesPerSecond;
							spec.Audio1Duration = ((double)audio.EndSample / (double)audio.SamplesPerSecond) - spec.Audio1StartTime;
							spec.Audio1OffsetTime = (double)audio.Offset / (double)audio.SamplesPerSecond;
						}
					}

					if (mCurrentGroup.AudioElements.Count > 1)
					{
						GroupAudioElement audio = (GroupAudioElement) mCurrentGroup.AudioElements[1];
						if (File.Exists(audio.Filename))
						{
							spec.audioFile2 = audio.Filename;
							spec.Audio2StartTime = (double)audio.StartSample / (double)audio.SamplesPerSecond;
							spec.Audio2Duration = ((double)audio.EndSample / (double)audio.SamplesPerSecond) - spec.Audio2StartTime;
							spec.Audio2OffsetTime = (double)audio.Offset / (double)audio.SamplesPerSecond;
						}
					}

					if (mCurrentGroup.AudioElements.Count > 2)
					{
						GroupAudioElement audio = (GroupAudioElement) mCurrentGroup.AudioElements[2];
						if (File.Exists(audio.Filename))
						{
							spec.audioFile3 = audio.Filename;
							spec.Audio3StartTime = (double)audio.StartSample / (double)audio.SamplesPerSecond;
							spec.Audio3Duration = ((double)audio.EndSample / (double)audio.SamplesPerSecond) - spec.Audio3StartTime;
							spec.Audio3OffsetTime = (double)audio.Offset / (double)audio.SamplesPerSecond;
						}
					}

					if (mCurrentGroup.AudioElements.Count > 3)
					{
						GroupAudioElement audio = (GroupAudioElement) mCurrentGroup.AudioElements[3];
						if (File.Exists(audio.Filename))
						{
							spec.audioFile4 = audio.Filename;
							spec.Audio4StartTime = (double)audio.StartSample / (double)audio.SamplesPerSecond;
							spec.Audio4Duration = ((double)audio.EndSample / (double)audio.SamplesPerSecond) - spec.Audio4StartTime;
							spec.Audio4OffsetTime = (double)audio.Offset / (double)audio.SamplesPerSecond;
						}
					}
				}
				// The job is reported as processing before the import starts, so the list shows it
				// while CreateProxy runs.
				mLatestStatus.ProcessState = ProcessState.Processing;
				mLatestStatus.Message = "Began creating Group proxy at " + DateTime.Now;
				mLogger.LogInfo("Began creating proxy for Group: " + mJobProcessing.GroupID + ". File name: " + mJobProcessing.OutputFile);
				mAgent.UpdateStatus(mLatestStatus.JobId, mLatestStatus.Clone());
				mAltitudeImporter.CreateProxy(spec);
				// A secondary copy is made only when secondary storage is enabled, the creation
				// behavior is one of these two, and a secondary proxy drive is configured.
				if (BasicItem.SecondaryStorageEnabled)
				{
					if (BasicItem.Creation == OperationalBehavior.CreateUseSourceDeleteSecondary || BasicItem.Creation == OperationalBehavior.CreateAndKeepSecondary)
					{
						FileCopy newCopy = new FileCopy(AppMOFactory.AppMO.ThrottleChunkSize, AppMOFactory.AppMO.ThrottleInterval);
						// The handler signals mResetEvent, releasing the wait below.
						newCopy.WriteComplete += new OperationEmptyDelegate(mCopier_WriteComplete);
						if (ElementGroup.SecondaryProxyDrive != String.Empty)
						{
							mResetEvent.Reset();
							string destPath = Path.Combine(ElementGroup.SecondaryProxyDrive, Path.GetFileName(mJobProcessing.OutputFile));
							newCopy.Add(mJobProcessing.OutputFile,destPath);
							if (!newCopy.Reading)
							{
								newCopy.Read(true);
							}

							// Blocks this thread until the throttled copy reports that its write
							// is complete. The delegate removed afterwards is a new instance, but
							// delegates compare equal by target and method, so the earlier handler
							// is removed.
							mResetEvent.WaitOne();
							newCopy.Close();
							newCopy.WriteComplete -= new OperationEmptyDelegate(mCopier_WriteComplete);
							// For CreateAndKeepSecondary, only the copy on the secondary drive is
							// kept.
							if (BasicItem.Creation == OperationalBehavior.CreateAndKeepSecondary)
							{
								File.Delete(mJobProcessing.OutputFile);
							}
						}

					}
				}
				mLatestStatus.ProcessState = ProcessState.Completed;
				mLatestStatus.Message = "Completed Group proxy at " + DateTime.Now;
				mLogger.LogInfo("Completed proxy for Group: " + mJobProcessing.GroupID + ". File name: " + mJobProcessing.OutputFile);
				mExporting = false;
				mJobProcessing = null;
			}
			catch (Exception e)
			{
				// Any failure, such as a missing video file or a failed group lookup, aborts the
				// job with the exception message and frees the processor for the next job.
				mLogger.LogException(e);
				mExporting = false;
				mJobProcessing = null;
				mLatestStatus.ProcessState = ProcessState.Aborted;
				mLatestStatus.Message = e.Message;
			}
			finally
			{
				// Runs on both paths, so the final completed or aborted state is reported either
				// way.
				mAgent.UpdateStatus(mLatestStatus.JobId, mLatestStatus.Clone());
			}
		}

		private void mCopier_WriteComplete()
		{
			mResetEvent.Set();
		}





		/// <summary>
		/// Queues a group proxy job for the given group and returns whether it was queued; errors
		/// are logged and give false.
		/// </summary>
		public bool CreateGroupProxyJob(ElementGroup eg)
		{
			try
			{
				GroupProxyJob job = new GroupProxyJob();
				string path = string.Empty;
				// A video proxy is used only when the group has a primary video element that has
				// video. Otherwise the path stays empty and ProcessJob builds the proxy without
				// video.
				if (eg.NumVideoElements > 0 && eg.PrimaryVideo.HasVideo)
				{
					string primaryPath = AltitudeChannelDefiner.Instance.ProxyManager.GetProxyPath(eg.PrimaryVideo);
					string secondaryPath = AltitudeChannelDefiner.Instance.ProxyManager.GetSecondaryProxyPath(eg.PrimaryVideo);

					switch (BasicItem.Creation)
					{
						case OperationalBehavior.CreateAndKeepPrimary:
							path = primaryPath;
							break;
						case OperationalBehavior.CreateAndKeepSecondary:
							path = secondaryPath;
							break;
						// Uses whichever proxy already exists, primary first. If neither exists,
						// the primary path is used, which ProcessJob will then reject as missing.
						case OperationalBehavior.CreateUseSourceDeleteSecondary:
							//Create and use source
							if (File.Exists(primaryPath))
							{
								path = primaryPath;
							}
							else if (File.Exists(secondaryPath))
							{
								path = secondaryPath;
							}
							else
							{
								path = primaryPath;
							}
							break;
						// Other behaviors leave the path empty, so no video proxy is used.
						default:
							break;
					}
				}

				job.Name = "Group Proxy - " + eg.Label;
				job.VideoProxyFile = path;
				job.OutputFile = AltitudeChannelDefiner.Instance.ProxyManager.GetProxyPath(eg);
				job.GroupID = eg.Label;
				job.AudioFormat = "Linear PCM";
				// The audio format is fixed at mono, 16000 Hz, 8-bit linear PCM; ProcessJob copies
				// these values into the export spec.
				job.AudioChannels = 1;
				job.Frequency = 16000;
				job.SampleSize = 8;

				Job j = job as Job;
				// Added with priority to the agent's list, from which CheckForJobs picks it up.
				mAgent.AddPrioritizedJob(j);
				mLogger.LogInfo("Created proxy job for Group: " + eg.Label);
				return true;
			}
			catch (Exception e)
			{
				mLogger.LogException(e);
				return false;
			}
		}
    }

	#region AltitudeRecordBundle Class

	/// <summary>
	/// Recording settings for the Altitude channel, serializable, and defaulting to 1920 by 1080
	/// high definition at TC2997Drop.
	/// </summary>
	[Serializable()]
	public class AltitudeRecordBundle : RecordBundle
	{
        public bool IsHighDefinition
        {
            get { return mIsHighDefinition; }
            set { mIsHighDefinition = value; }
        }
        public int Height
		{
            get { return mHeight; }
            set { mHeight = value; }
		}
        public int Width
		{
            get { return mWidth; }
            set { mWidth = value; }
		}
        public Renlerix.Utility.TimeCode.FrameRates FrameRate
		{
            get { return mFrameRate; }
            set { mFrameRate = value; }
		}
		public bool IsProgressive
		{
			get {return mIsProgressive;}
			set	{mIsProgressive = value;}
		}
		/// <summary>
		/// Bounds used by DataRate. Because they are static and writable, changing them changes the
		/// clamping for every instance.
		/// </summary>
		public static int MinimumDataRate = 1;
		public static int MaximumDataRate = 1000;
		public int BitDepth
		{
			get{return mBitDepth;}
			set
			{
				// Only zero is rejected; negative depths are accepted.
				if (value == 0){throw new Exception("Invalid Bit Depth");}
				mBitDepth = value;
			}
		}


		public bool CompressVideo
		{
			get {return mCompressVideo;}
			set	{mCompressVideo = value;}
		}
		public int DataRate
		{
			get {return mDataRate;}
			set
			{
				// Out-of-range rates are clamped rather than rejected: with the default bounds, 0
				// becomes 1 and 1500 becomes 1000.
				if (value < MinimumDataRate)
				{
					mDataRate = MinimumDataRate;
				}
				else if (value > MaximumDataRate)
				{
					mDataRate = MaximumDataRate;
				}
				else
				{
					mDataRate = value;
				}
			}
		}
		public int FileType
		{
			get {return mFileType;}
			set
			{
				// Only file types 0, 1 and 2 are accepted; any other value throws.
				if (value < 0 || value > 2)
				{
					throw new Exception("Invalid File Type");
				}
				mFileType = value;
			}
		}

		public long ThumbnailFrame
		{
			get {return mThumbnailFrame;}
			set 
			{
				// Negative frames are stored as 0.
				if (value < 0)
				{
					mThumbnailFrame = 0L;
				}
				else
				{
					mThumbnailFrame = value;
				}
			}
		}

        protected bool mIsHighDefinition = true;
        protected int mHeight = 1080;
        protected int mWidth = 1920;
        protected Renlerix.Utility.TimeCode.FrameRates mFrameRate = Renlerix.Utility.TimeCode.FrameRates.TC2997Drop;
		protected bool mIsProgressive;
		protected bool mCompressVideo;
		protected int mBitDepth;
		protected int mDataRate;
		protected int mFileType;
		protected long mThumbnailFrame;

		/// <summary>
		/// Sets the encoding defaults: file type 0, compressed video, data rate 800, bit depth 8
		/// and thumbnail frame 0.
		/// </summary>
		public AltitudeRecordBundle(Element e, int track) : base(e, track)
		{
			mFileType = 0;
			mCompressVideo = true;
			mDataRate = 800;
			mBitDepth = 8;
			mThumbnailFrame = 0L;
		}

    }
	#endregion AltitudeRecordBundle Class
}
