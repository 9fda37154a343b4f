/*
 * Runs movie export jobs from a job list through a COM importer, one job at a time. The agent's
 * list-change event drives CheckForJobs, which validates a job and hands it to ProcessJob;
 * ProcessJob builds an export spec from the job and its repository group, then starts the
 * importer. The importer calls back on each frame to report progress and thumbnails, and once at
 * the end, where the result is sorted into cancelled, failed or finished, and a finished export
 * goes through JobCompleted. A state field moved with Interlocked (Idle, then Processing, then
 * Saving, then Idle) stops a second job from starting while one runs. Every status change goes to
 * the agent as a clone, and Agent must be set before Start, RepoClient before any job is
 * processed.
 */
using System;
using System.IO;
using System.Threading;
using System.Collections;
using System.Windows.Forms;
using Renlerix.Jobframework;
using TimeCode = Renlerix.Utility.TimeCode;
using FrameRates = Renlerix.Utility.TimeCode.FrameRates;
using Renlerix.Solsavel.Shared.RepositoryCommon;
using Renlerix.Solsavel.BackEnd.Utility;
using System.Drawing;

namespace Renlerix.Solsavel.BackEnd.ChannelPlugIns.AltitudePlugIn
{    
	public class MovieExportJobProcessor : IJobProcessor
	{		
        /// <summary>
        /// Number of frame callbacks between thumbnail grabs; the countdown in
        /// mAltitudeImporter_NewFrame reloads from this value after each successful grab.
        /// </summary>
        protected const int mFullFrameThumbInterval = 10;
		protected ALTITUDEIMPORTERLib.AltitudeImporter	mAltitudeImporter;        
		protected Jobframework.JobStatus	            mLatestStatus;
        protected Renlerix.Solsavel.Shared.RepositoryCommon.ElementGroup  mCurrentGroup;
        /// <summary>
        /// Countdown to the next thumbnail, in frame callbacks; zero means grab on the next
        /// callback.
        /// </summary>
        protected int                                   mNextThumbCount;
        protected long                                  mThumbnailFrame;
        /// <summary>
        /// Frame count returned by MovieExportConfigure, used as the denominator of the progress
        /// percentage.
        /// </summary>
        protected int                                   mNumFrames;
        /// <summary>
        /// Created once during type initialization, so the importer's COM object and its event
        /// hookups exist before Instance is first read.
        /// </summary>
        protected static IJobProcessor                  mInstance = new MovieExportJobProcessor();
	    protected AudioConverterControl audioControl = null;

        /// <summary>
        /// Creates the importer and takes its frame and completion events.
        /// </summary>
        public MovieExportJobProcessor()
        {
            mAltitudeImporter = new ALTITUDEIMPORTERLib.AltitudeImporterClass();
            mAltitudeImporter.NewFrame += new ALTITUDEIMPORTERLib._IAltitudeImporterEvents_NewFrameEventHandler(mAltitudeImporter_NewFrame);
            mAltitudeImporter.ImportCompleted += new ALTITUDEIMPORTERLib._IAltitudeImporterEvents_ImportCompletedEventHandler(mAltitudeImporter_ImportCompleted);
        }

        public static Jobframework.IJobProcessor Instance
        {
            get { return mInstance; }
        }

		/// <summary>
		/// Calls ReleaseComObject until the runtime reference count reaches zero, so no reference
		/// to the importer is held after this processor is collected.
		/// </summary>
		~MovieExportJobProcessor()
		{
			if ( mAltitudeImporter != null && System.Runtime.InteropServices.Marshal.IsComObject(mAltitudeImporter) )
			{
				while ( System.Runtime.InteropServices.Marshal.ReleaseComObject(mAltitudeImporter) > 0 )
				{
					// do nothing until count goes to 0
				}
				mAltitudeImporter = null;
			}

		}

        protected const int Idle = 0;
        protected const int Processing = 1;
        protected const int Saving = 2;
        /// <summary>
        /// Holds one of Idle, Processing or Saving. It is changed only through Interlocked, so the
        /// start of a job and its completion callback cannot both claim the same transition.
        /// </summary>
        protected int       mProcessingInterlocking = Idle;

		protected Renlerix.Solsavel.Shared.RepositoryCommon.RepositoryClient 	mRepoClient;

        public Renlerix.Solsavel.Shared.RepositoryCommon.RepositoryClient RepoClient
        {
            get { return mRepoClient; }
            set { mRepoClient = value; }
        }

		protected JobListAgent		mAgent;
		protected MovieExportJob    mJobProcessing;
		protected bool				mExporting = false;
        private Renlerix.Utility.ILogger mLogger = null;
        protected string mCase;
        protected string mModule;
        /// <summary>
        /// Built on first use from mCase and mModule; the lock keeps two threads from each creating
        /// a logger.
        /// </summary>
        protected Renlerix.Utility.ILogger Logger
        {
            get
            {
                lock (this)
                {
                    if (mLogger == null)
                    {
                        mLogger = Renlerix.Utility.EmptyLoggerFactory.GetFromMORepo().CreateNewLogger(mCase, mModule);
                    }
                    return mLogger;
                }
            }
        }

        /// <summary>
        /// Handles the agent's ListChanged event. While an export is running it only checks whether
        /// that job has been marked Aborting and, if so, asks the importer to cancel. Otherwise it
        /// walks the job list under the agent lock and starts the first job that validates. If
        /// ProcessJob fails at once, mExporting drops back to false and the walk moves on to the
        /// next job.
        /// </summary>
        protected void CheckForJobs(object sender, System.EventArgs e)
		{
			Jobframework.JobArgs	ja = (Jobframework.JobArgs)e;
            JobStatus js;

            if (ja.JobType == Jobframework.JobTypeGuids.MovieExportJobGuid )
            {
                if ( mExporting == true )
                {
                    // we are exporting, so check to see that we will need to cancel;
                    js = mAgent.GetJobStatus(mJobProcessing.JobId);

                    // Aborting,
                    if ( js.ProcessState == Jobframework.ProcessState.Aborting )
                    {
                        mAltitudeImporter.ImportCancel();
                    }
                    return;
                }
                lock(mAgent)
                {
                    foreach ( Jobframework.Job j in mAgent.GetJobList() )
                    {
                        // this should never happen but it never hurts to be careful
                        if ( j.JobType == Jobframework.JobTypeGuids.MovieExportJobGuid )
                        {
                            if ( true == ValidateJob(j) )
                            {
                                // process the immediate job
                                ProcessJob(j);

                                if ( mExporting == true )
                                {
                                    // have to wait til its done, so exit
                                    return;
                                }
                            }
                        }
                    }
                }
            }
        }


		private void mAltitudeImporter_NewFrame(int theCurrentFrameNumber)
		{
            // update the status
            lock(mJobProcessing)
            {
                 // The frame number is treated as zero-based, so the last frame reaches 100: with
                 // mNumFrames 101, frame 50 gives 50/100*100 = 50 and frame 100 gives 100.
                 mLatestStatus.PercentComplete = ((float)theCurrentFrameNumber/((float)(mNumFrames - 1)))*100;

                // Thumbnails are grabbed only while the job list view has them enabled; otherwise
                // any old thumbnail is cleared so the status no longer carries a stale image.
                if ( JobListViewControl.IsThumbnailEnabled )
                {
                    // ProcessJob sets the countdown to 1, so the first callback only counts down
                    // and the second grabs. After a grab the count is reloaded to 10 and counted
                    // down at once to 9, so grabs then fall on the 2nd, 12th, 22nd callback and so
                    // on.
                    if ( mNextThumbCount == 0 )
                    {
                        try
                        {
                            byte[] theByteArray = (byte[])mAltitudeImporter.GetThumbFromLTVAndReturnJPG(mJobProcessing.VideoFile, theCurrentFrameNumber, false, 60, 192, 108, 0);
                            MemoryStream theMemoryStream = new MemoryStream(theByteArray);
                            Bitmap img;
                            using (Bitmap theStreamImage = new Bitmap(theMemoryStream))
                            {
                                // Copy so the thumbnail no longer depends on the stream, which is closed below.
                                img = new Bitmap(theStreamImage);
                            }
                            MovieExportJobStatusObject theJobStatus = (MovieExportJobStatusObject)mLatestStatus.StatusObject;
                            theJobStatus.Thumb = img;
                            theMemoryStream.Close();
                            theMemoryStream.Dispose();
                            mNextThumbCount = mFullFrameThumbInterval;
                        }
                        catch (System.Exception theE)
                        {
                            Logger.LogException(theE);
                            // A failed grab leaves the count at zero, so the next frame callback
                            // tries again.
                            mNextThumbCount = 0;
                        }
                    }

                    if ( mNextThumbCount > 0 )
                        --mNextThumbCount;
                }
                else
                {
                    if (((MovieExportJobStatusObject)mLatestStatus.StatusObject).Thumb != null)
                    {
                        ((MovieExportJobStatusObject)mLatestStatus.StatusObject).Thumb = null;
                    }
                }

                // The status is sent as a clone so later changes to mLatestStatus do not alter
                // what the agent already holds.
                mAgent.UpdateStatus(mLatestStatus.JobId, mLatestStatus.Clone());
            }
		}

		/// <summary>
		/// Finishes a full export. It is called only from the completion callback after that
		/// callback has moved the state to Saving; the state itself goes back to Idle in that
		/// callback's finally block. On success the job is marked Completed and all per-job fields
		/// are cleared under the agent lock. If an exception is thrown, the same status is instead
		/// marked Failed with the exception message.
		/// </summary>
		protected void JobCompleted()
		{
            // A volatile read of the current state, which writes nothing back. Completion runs
            // only when the importer callback has already moved the state to Saving.
            if ( Thread.VolatileRead(ref mProcessingInterlocking) != Saving )
            {
                Logger.LogWarning("Saving in JobCompleted when not in saving state");
                return;
            }

            try
            {
                mLatestStatus.ProcessState = Jobframework.ProcessState.Completed;
                mLatestStatus.Message = "Movie Export completed at " + DateTime.Now;
                Logger.LogInfo("Movie Export completed at " + DateTime.Now);
                lock (mAgent)
                {
                    mExporting = false;
                    mJobProcessing = null;
                    mCurrentGroup = null;
                    mAgent.UpdateStatus(mLatestStatus.JobId, mLatestStatus.Clone());
                    mLatestStatus = null;
                }
            }
            catch (System.Exception E)
            {
                // we have to do something 
                mLatestStatus.ProcessState = Jobframework.ProcessState.Failed;
                mLatestStatus.Message = E.Message;
                Logger.LogException(E);
                lock (mAgent)
                {
                    mExporting = false;
                    mJobProcessing = null;
                    mAgent.UpdateStatus(mLatestStatus.JobId, mLatestStatus.Clone());
                    mLatestStatus = null;
                }
            }
		}

		public bool Busy
		{
			get { return mExporting; }
		}

		public bool ValidateJob(Jobframework.Job j)
		{
			try
			{
				// Idle is the integer zero, so this compares the job's state with the enum value
				// whose underlying value is zero, and also refuses any job while an export is
				// running.
				if (Idle != j.Status.ProcessState || mExporting == true)
					return false;
				
				MovieExportJob mJob = j as MovieExportJob;
				if (mJob == null)
					throw new System.Exception("Job not an MovieExportJob");
				
				return true;
			}
			catch (System.Exception e)
			{
				// A job that has already failed is not written back, so the same job is not
				// reported to the agent again on each scan.
				if (j.Status.ProcessState == Jobframework.ProcessState.Failed)
					return false;

				JobStatus	js = j.Status.Clone();
				js.ProcessState = Jobframework.ProcessState.Failed;
				js.Message = e.Message;
				
				mAgent.UpdateStatus(j.JobId, js);
				return false;
			}
		}

		/// <summary>
		/// Polling stops first so no new job is picked up. A running export is then cancelled and
		/// reported as Cancelled, and any exception here is dropped so shutdown goes on.
		/// </summary>
		public void Shutdown()
		{
			try
			{
				mAgent.StopPolling();			// stop processing new jobs
				if ( true == mExporting )
				{
					mAltitudeImporter.ImportCancel();
					mLatestStatus.ProcessState = ProcessState.Cancelled;
					mAgent.UpdateStatus(mLatestStatus.JobId, mLatestStatus.Clone());
				}
			}
			catch (System.Exception)
			{
				return;
			}
		}

		/// <summary>
		/// Setting the agent also subscribes CheckForJobs to its list changes, so this must happen
		/// before Start begins polling.
		/// </summary>
		public JobListAgent Agent
		{
			set
			{
				mAgent = value;
                mAgent.ListChanged += new Jobframework.ListChangedEventHandler(CheckForJobs);
			}
		}

		public void Start()
		{
			mAgent.StartPolling();
		}

		public void ProcessJob(Jobframework.Job jobToProcess)
		{
            // Claims the Idle-to-Processing transition atomically; if another job already holds
            // the state, this call logs and does nothing.
            if (Idle != Interlocked.CompareExchange(ref mProcessingInterlocking, Processing, Idle))
            {
                Logger.LogWarning("Processing attempted when not in idle state.");
                return;
            }
		    try
		    {
                // mLatestStatus is the job's own status object, and it is the one the frame and
                // completion callbacks keep updating.
                mLatestStatus = jobToProcess.Status;
                mNextThumbCount = 1;
                mExporting = true;
                // A job that is not a MovieExportJob leaves this null; the next line then throws,
                // and the catch marks the job Failed.
                mJobProcessing = jobToProcess as MovieExportJob;
                if (!Directory.Exists(mJobProcessing.ExportFolder))
                {
                    Directory.CreateDirectory(mJobProcessing.ExportFolder);
                }

                // Only the first group id is used, and the group is fetched with a 30 fps timecode
                // rate.
                mCurrentGroup = mRepoClient.GetGroupByUserDefinedID(mJobProcessing.GroupId[0].ToString(), FrameRates.NIFPS30);
                VideoElement videoElement = (VideoElement)mCurrentGroup.VideoElements[0];

                ALTITUDEIMPORTERLib.ExportSpec exportSpec = new ALTITUDEIMPORTERLib.ExportSpecClass();
                exportSpec.videoFilePath = mJobProcessing.VideoFile;
                exportSpec.AlphaFilePath = mJobProcessing.AlphaFile;
                exportSpec.OutputFilePath = mJobProcessing.ExportFolder + "\\" + mJobProcessing.OutputFile;
                exportSpec.Quality = mJobProcessing.CodecQuality;
                exportSpec.Width = (int)mJobProcessing.Width;
                exportSpec.Height = (int)mJobProcessing.Height;
                exportSpec.Codec = (mJobProcessing.Codec);
                exportSpec.FieldData = mJobProcessing.FieldInfo.ToString();
                exportSpec.UseAlpha = mJobProcessing.ExportAlpha;
                exportSpec.FrameRate = mJobProcessing.ExportFrameRate;

                exportSpec.AudioSampleSize = mJobProcessing.SampleSize;
                exportSpec.AudioChannels = mJobProcessing.AudioChannels;
                exportSpec.AudioFrequency = (int)mJobProcessing.Frequency;

                // Audio is left uncompressed only when the format is exactly "Copy Wave"; any
                // other value, including a different case, compresses.
                if (mJobProcessing.AudioFormat == "Copy Wave")
                    exportSpec.CompressAudio = false;
                else
                    exportSpec.CompressAudio = true;

                exportSpec.MixAudio = true;
                // Empty paths mark audio slots with no track; only as many slots as the group has
                // audio elements are filled, up to four.
                exportSpec.audioFile1 = "";
                exportSpec.audioFile2 = "";
                exportSpec.audioFile3 = "";
                exportSpec.audioFile4 = "";

                if (mCurrentGroup.AudioElements.Count > 0)
                {
                    GroupAudioElement eg = (GroupAudioElement)mCurrentGroup.AudioElements[0];
                    if (File.Exists(eg.Filename))
                    {
                        exportSpec.audioFile1 = eg.Filename;
                        // Sample positions become seconds: StartSample 48000, EndSample 240000,
                        // Offset 24000 at 48000 samples per second give start 1.0, duration 5.0 -
                        // 1.0 = 4.0 and offset 0.5. An element whose file is missing leaves its
                        // slot empty.
                        exportSpec.Audio1StartTime = (double)eg.StartSample / (double)eg.SamplesPerSecond;
                        exportSpec.Audio1Duration = ((double)eg.EndSample / (double)eg.SamplesPerSecond) - exportSpec.Audio1StartTime;
                        exportSpec.Audio1OffsetTime = (double)eg.Offset / (double)eg.SamplesPerSecond;
                    }
                }
                if (mCurrentGroup.AudioElements.Count > 1)
                {
                    GroupAudioElement eg = (GroupAudioElement)mCurrentGroup.AudioElements[1];
                    if (File.Exists(eg.Filename))
                    {
                        exportSpec.audioFile2 = eg.Filename;
                        exportSpec.Audio2StartTime = (double)eg.StartSample / (double)eg.SamplesPerSecond;
                        exportSpec.Audio2Duration = ((double)eg.EndSample / (double)eg.SamplesPerSecond) - exportSpec.Audio2StartTime;
                        exportSpec.Audio2OffsetTime = (double)eg.Offset / (double)eg.SamplesPerSecond;
                    }
                }
                if (mCurrentGroup.AudioElements.Count > 2)
                {
                    GroupAudioElement eg = (GroupAudioElement)mCurrentGroup.AudioElements[2];
                    if (File.Exists(eg.Filename))
                    {
                        exportSpec.audioFile3 = eg.Filename;
                        exportSpec.Audio3StartTime = (double)eg.StartSample / (double)eg.SamplesPerSecond;
                        exportSpec.Audio3Duration = ((double)eg.EndSample / (double)eg.SamplesPerSecond) - exportSpec.Audio3StartTime;
                        exportSpec.Audio3OffsetTime = (double)eg.Offset / (double)eg.SamplesPerSecond;
                    }
                }
                if (mCurrentGroup.AudioElements.Count > 3)
                {
                    GroupAudioElement eg = (GroupAudioElement)mCurrentGroup.AudioElements[3];
                    if (File.Exists(eg.Filename))
                    {
                        exportSpec.audioFile4 = eg.Filename;
                        exportSpec.Audio4StartTime = (double)eg.StartSample / (double)eg.SamplesPerSecond;
                        exportSpec.Audio4Duration = ((double)eg.EndSample / (double)eg.SamplesPerSecond) - exportSpec.Audio4StartTime;
                        exportSpec.Audio4OffsetTime = (double)eg.Offset / (double)eg.SamplesPerSecond;
                    }
                }
                // Configure must come before start; its returned frame count is what the NewFrame
                // progress divides by.
                mNumFrames = mAltitudeImporter.MovieExportConfigure(exportSpec);
                mAltitudeImporter.MovieExportStart();

                mLatestStatus.ProcessState = Jobframework.ProcessState.Started;
                mLatestStatus.Message = "Began Exporting at " + DateTime.Now;
                Logger.LogInfo("Began Exporting at " + DateTime.Now);
            }
            catch (System.Exception E)
            {
                // Any failure during setup clears the export fields and returns the state to Idle
                // so the next job can run; the finally block then reports the Failed status.
                mExporting = false;
                mJobProcessing = null;
                mLatestStatus.ProcessState = Jobframework.ProcessState.Failed;
                mLatestStatus.Message = E.Message;                
                Interlocked.Exchange(ref mProcessingInterlocking, Idle);
            }
            finally
            {
                mAgent.UpdateStatus(mLatestStatus.JobId, mLatestStatus.Clone());
            }
		}
        /// <summary>
        /// The importer's end-of-export callback. It claims the Processing-to-Saving transition, so
        /// a late or repeated callback is logged and ignored. A success below 100 percent is
        /// reported as a user cancel, a success at 100 percent goes through JobCompleted, and a
        /// failure carries the importer's message. The state is set back to Idle in every case that
        /// gets past the first check.
        /// </summary>
        public void mAltitudeImporter_ImportCompleted(bool success, string msg)
        {
            if (Interlocked.CompareExchange(ref mProcessingInterlocking, Saving, Processing) != Processing)
            {
                Logger.LogWarning("Import Completed while not processing");
                return;
            }
            bool    finished = false;
            try
            {
                if (success)
                {
                    // Success with progress under 100 percent is treated as a cancel: the importer
                    // reported success but the last frame never arrived.
                    if (mLatestStatus.PercentComplete < 100) // safe enough for now
                    {
                        mLatestStatus.ProcessState = Jobframework.ProcessState.Cancelled;
                        mLatestStatus.Message = "User cancelled Job";
                        finished = true;
                    }
                    else
                    {
                        finished = false;
                        mLatestStatus.ProcessState = Jobframework.ProcessState.Started;
                        mLatestStatus.Message = "Copying Audio Tracks";
                        mAgent.UpdateStatus(mLatestStatus.JobId, mLatestStatus.Clone());
                        // JobCompleted checks for the Saving state set above and clears the job
                        // fields itself, so finished stays false here.
                        JobCompleted();
                    }
                }
                else
                {
                    // log the message on completion
                    mLatestStatus.ProcessState = Jobframework.ProcessState.Failed;
                    mLatestStatus.Message = msg;
                    finished = true;
                }

                if (finished)
                {
                    lock (mAgent)
                    {
                        mExporting = false;
                        mJobProcessing = null;
                        mAgent.UpdateStatus(mLatestStatus.JobId, mLatestStatus.Clone());
                        mLatestStatus = null;
                    }
                }
            }
            catch (System.Exception e)
            {
                Logger.LogException(e);
            }
            finally
            {
                Interlocked.Exchange(ref mProcessingInterlocking, Idle);
            }
        }

        /// <summary>
        /// Builds a MovieExportJob from a group and export settings and queues it on the agent with
        /// priority. It returns false without queuing if any video element's file is missing or if
        /// any step throws, and the exception is logged. The group must have at least one video
        /// element.
        /// </summary>
        public bool CreateExportJob(Renlerix.Solsavel.Shared.RepositoryCommon.ElementGroup eg, string exportPath, string fileName, VideoExportDetails data, AudioExportDetails audioDetails)
        {
            try
            {
                foreach (VideoElement vElement in eg.VideoElements)
                {

                    if (vElement != null)
                    {
                        if (!File.Exists(vElement.Filename))
                        {
                            Logger.LogError(string.Format("Failed to Export Group {0}. The LTV file for VideoElement '{1}' does not exist", eg.Label, vElement.Name));
                            return false;
                        }
                    }
                }
                MovieExportJob MEJ = new MovieExportJob();
                VideoElement v = eg.VideoElements[0] as VideoElement;
                MEJ.VideoFile = v.Filename;

                // A second video element supplies the alpha file; with only one element, the video
                // file is also passed as the alpha file.
                if (eg.VideoElements.Count > 1)
                {
                    VideoElement av = eg.VideoElements[1] as VideoElement;
                    MEJ.AlphaFile = av.Filename;
                }
                else
                    MEJ.AlphaFile = v.Filename;

                if (v.HasVideo)
                {
                    if (v.HasKey)
                        MEJ.Content = ElementContent.ContainsKeyAndVideo;
                    else
                        MEJ.Content = ElementContent.ContainsVideo;
                }
                else
                    MEJ.Content = ElementContent.ContainsKey;

                // Two video elements always count as key plus video, overriding what the first
                // element's flags chose.
                if (eg.VideoElements.Count > 1)
                    MEJ.Content = ElementContent.ContainsKeyAndVideo;

                MEJ.GroupDescription = eg.Description;
                ArrayList ids = new ArrayList();
                ids.Add(eg.Label);
                MEJ.GroupId = ids;
                MEJ.ExportFolder = exportPath;
                // An empty name gives a default from the group, e.g. Name "Intro" and Label "7"
                // give "Intro_GP-7.mov"; a null name is used as given.
                if (fileName == string.Empty)
                    MEJ.OutputFile = eg.Name + "_GP-" + eg.Label + ".mov";
                else
                    MEJ.OutputFile = fileName;

                MEJ.Name = MEJ.OutputFile;
                MEJ.Codec = data.codec;
                // Parsing the quality's name and turning it back into a string throws if that name
                // is not in CodecQuality, which makes the method return false.
                MEJ.CodecQuality = Enum.Parse(typeof(CodecQuality), data.quality.ToString()).ToString();

                // A width or height of zero means the source element's own size is used.
                if (data.width != 0)
                    MEJ.Width = data.width;
                else
                    MEJ.Width = v.Width;

                if (data.height != 0)
                    MEJ.Height = data.height;
                else
                    MEJ.Height = v.Height;

                // A zero frame rate means the source rate is used: 30 and 60 non-integer rates map
                // to 29.97 and 59.94, and other rates go through the timecode conversion.
                if (data.exportFrameRate == 0)
                {
                    if (v.FrameRate == FrameRates.NIFPS30)
                        MEJ.ExportFrameRate = 29.97d;
                    else if (v.FrameRate == FrameRates.NIFPS60)
                        MEJ.ExportFrameRate = 59.94d;
                    else
                        MEJ.ExportFrameRate = Renlerix.Utility.TimeCode.GetFrameRateAsDouble(v.FrameRate);
                }
                else
                {
                    MEJ.ExportFrameRate = data.exportFrameRate;
                }


                MEJ.FieldInfo = data.fieldData;
                MEJ.ExportAlpha = data.useAlpha;

                int vStand = mAltitudeImporter.GetVideoStandard(v.Filename);

                // The integer the importer returns is parsed by its number, so the enum takes that
                // value directly.
                MEJ.VStandard = (VideoStandard)Enum.Parse(typeof(VideoStandard), vStand.ToString());

                MEJ.AudioFormat = audioDetails.format;
                MEJ.Frequency = audioDetails.frequency;
                MEJ.AudioChannels = audioDetails.channels;
                MEJ.SampleSize = audioDetails.sampleSize;
                Jobframework.Job j = MEJ as Jobframework.Job;
                mAgent.AddPrioritizedJob(j);
                return true;
            }
            catch (System.Exception ex)
            {
                Logger.LogException(ex);
                return false;
            }
        }
	}
}
