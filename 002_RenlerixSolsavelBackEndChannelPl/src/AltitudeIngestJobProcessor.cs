/*
 * Runs one still-image-sequence ingest job at a time on the importer and saves the result as
 * repository elements and groups. When the job list changes, CheckForJobs validates and starts a
 * job, and ProcessJob builds a video element and an ImportSpec and starts the import. The importer
 * then raises NewFrame for progress and thumbnails and ImportCompleted when it ends. On a finished
 * import, ConvertAudio copies the job's WAV files and calls JobCompleted, which saves the clip,
 * creates or overwrites groups, and handles the source files. An Idle, Processing, Saving state on
 * mProcessingInterlocking, together with mIngesting and locks on the agent, keeps these steps in
 * order across the caller's and the importer's threads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Threading;
using Renlerix.Solsavel.FileIngest;
using Renlerix.Jobframework;
using ALTITUDEIMPORTERLib;
using Renlerix.Solsavel.Shared.RepositoryCommon;
using Renlerix.InformationDataStructures;
using Renlerix.InformationServices;
using Renlerix.Utility;
using Renlerix.Solsavel.Shared.BackEndCommon;
using Renlerix.Solsavel.Shared.ChannelPlugIn;
using FrameRates = Renlerix.Utility.TimeCode.FrameRates;

namespace Renlerix.Solsavel.BackEnd.ChannelPlugIns.AltitudePlugIn
{
    /// <summary>
    /// Summary description for AltitudeIngestJobProcessor.
    /// </summary>
    public class AltitudeIngestJobProcessor : IJobProcessor
    {
        protected const int mFullFrameThumbInterval = 6; //do one full frame thumb every so many thumb refreshes
        /// <summary>
        /// Values for mProcessingInterlocking. A job moves Idle to Processing in ProcessJob,
        /// Processing to Saving in mAltitudeImporter_ImportCompleted, and Saving back to Idle in
        /// that handler's finally block.
        /// </summary>
        protected const int Idle = 0;
        protected const int Processing = 1;
        protected const int Saving = 2;
        protected RepositoryClient mRepoClient;
        protected JobListAgent mAgent;
        protected AltitudeIngestJob mJobProcessing;
        /// <summary>
        /// True from the start of ProcessJob until a completion or error path clears it under
        /// lock(mAgent). CheckForJobs uses it to pick between checking for a cancel and scanning
        /// for a new job.
        /// </summary>
        protected bool mIngesting = false;
        protected AltitudeImporter mAltitudeImporter = null;
        /// <summary>
        /// The element for the fill output, or for the only output when the content is alpha-only
        /// or combined. It is built in ProcessJob and saved in JobCompleted, then set to null on
        /// every finishing path.
        /// </summary>
        protected VideoElement mVideoElementCreated;
        /// <summary>
        /// Set only when video and alpha go to separate files; it then holds the alpha-only key
        /// element, which shares its frame count and size with the fill element.
        /// </summary>
        protected VideoElement mVideoElementCreated2;
        protected JobStatus mLatestStatus = null;
        /// <summary>
        /// Group audio clips that ConvertAudio builds from the job folder's WAV files and that
        /// JobCompleted adds to each new group. JobCompleted clears the list after use.
        /// </summary>
        protected ArrayList audioElements;
        /// <summary>
        /// Counts down once per frame to the next thumbnail request and read. A value of 1 requests
        /// a thumbnail and 0 reads it on the next frame; see mAltitudeImporter_NewFrame for a
        /// trace.
        /// </summary>
        protected int mNextThumbCount;
        /// <summary>
        /// Changed only through Interlocked calls, because ProcessJob runs on the job list's thread
        /// while completion arrives from the importer.
        /// </summary>
        protected int mProcessingInterlocking = Idle;
        /// <summary>
        /// Frame the job asks to use for the saved thumbnail, copied from the job in ProcessJob and
        /// read again in JobCompleted.
        /// </summary>
        protected long mThumbnailFrame = 0;
        protected static IJobProcessor mInstance = null;
        protected IProxyManager mProxyGen = null;
        /// <summary>
        /// Packets are created once in the constructor and reused. Only their Message changes
        /// before each log call, one for group deletions and one for group saves.
        /// </summary>
        protected IInfoPacket mDeletionInfoPacket = null;
        protected IInfoPacket mSavingInfoPacket = null;
        private ILogger mLogger = null;
        protected string mCase = null;
        protected string mModule = null;
        protected ILogger Logger
        {
            get
            {
                // Creates the logger on first use only. The constructor already sets mLogger, so
                // this branch matters only if that call left it null.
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

        static AltitudeIngestJobProcessor()
        {
            // The static constructor creates the one instance that Instance hands out, so the
            // importer and its event handlers exist before any caller asks for it.
            mInstance = new AltitudeIngestJobProcessor();
        }

        /// <summary>
        /// Creates the importer and takes its frame and completion events, the proxy manager
        /// that makes the new clip's proxies, and the packets that record group deletions and
        /// saves.
        /// </summary>
        public AltitudeIngestJobProcessor()
        {
            mCase = "AltitudePlugIn";
            mModule = "AltitudeIngestJobProcessor";
            mLogger = EmptyLoggerFactory.GetFromMORepo().CreateNewLogger(mCase, mModule);
            mAltitudeImporter = new AltitudeImporterClass();
            // Both importer events may be raised on the importer's own thread, which is why the
            // handlers below use Interlocked and locks.
            mAltitudeImporter.NewFrame += new _IAltitudeImporterEvents_NewFrameEventHandler(mAltitudeImporter_NewFrame);
            mAltitudeImporter.ImportCompleted += new _IAltitudeImporterEvents_ImportCompletedEventHandler(mAltitudeImporter_ImportCompleted);
            mProxyGen = AltitudeChannelDefiner.Instance.ProxyManager;

            // Both packets share the same destination list, so they are sent to the same two
            // loggers.
            IList<InformationDestination> infoRecipients = new List<InformationDestination>();
            infoRecipients.Add(InformationDestination.AMPLogger);
            infoRecipients.Add(InformationDestination.CentralInformationLogger);
            mDeletionInfoPacket = PacketFactory.Instance.CreateDeletionPacket();
            mDeletionInfoPacket.Module = mCase;
            mDeletionInfoPacket.Case = mModule;
            mDeletionInfoPacket.MessageDestinations = infoRecipients;
            mSavingInfoPacket = PacketFactory.Instance.CreateSavingPacket();
            mSavingInfoPacket.Module = mCase;
            mSavingInfoPacket.Case = mModule;
            mSavingInfoPacket.MessageDestinations = infoRecipients;
        }

        public static IJobProcessor Instance
        {
            get
            {
                return mInstance;
            }
        }

        ~AltitudeIngestJobProcessor()
        {
            // Calls ReleaseComObject until its reference count reaches zero, so every runtime
            // wrapper reference to the importer is dropped when this object is finalized.
            if (mAltitudeImporter != null && Marshal.IsComObject(mAltitudeImporter))
            {
                do
                {
                }
                while (Marshal.ReleaseComObject(mAltitudeImporter) > 0);
                mAltitudeImporter = null;
            }
        }

        public RepositoryClient RepoClient
        {
            get
            {
                return mRepoClient;
            }
            set
            {
                mRepoClient = value;
            }
        }

        /// <summary>
        /// Handler for the agent's ListChanged event, used only for the ingest job type. While a
        /// job runs it checks whether that job was asked to stop and cancels the import. Otherwise
        /// it scans the list under lock(mAgent) and starts the first job that passes ValidateJob.
        /// The break after ProcessJob stops the scan once a job is running, so a job that failed to
        /// start lets the next candidate try.
        /// </summary>
        protected void CheckForJobs(Object sender, EventArgs e)
        {
            JobArgs jobArgs = (JobArgs)e;
            if (jobArgs.JobType == JobTypeGuids.AltitudeIngestJobGuid)
            {
                if (mIngesting)
                {
                    // The running job's status is fetched from the agent again, because a stop
                    // request arrives as a change in the list and not through this object.
                    JobStatus status = mAgent.GetJobStatus(mJobProcessing.JobId);
                    if (status.ProcessState == ProcessState.StopProcessing)
                    {
                        mAltitudeImporter.ImportCancel();
                    }
                }
                else
                {
                    // This lock is the same one the completion paths take to clear mIngesting, so
                    // a scan never sees a half-finished reset.
                    lock (mAgent)
                    {
                        JobList jobs = mAgent.GetJobList();
                        foreach (Job j in jobs)
                        {
                            if (j.JobType == JobTypeGuids.AltitudeIngestJobGuid && ValidateJob(j))
                            {
                                ProcessJob(j);
                                if (mIngesting)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }

        public void Start()
        {
            mAgent.StartPolling();
        }

        public bool Busy
        {
            get
            {
                return mIngesting;
            }
        }

        /// <summary>
        /// Returns true only for a job still in Setup when nothing is ingesting. Any exception
        /// inside the try, from the type check, the file range check or the group ID check, marks
        /// the job Invalid with that exception's message and returns false.
        /// </summary>
        public bool ValidateJob(Job j)
        {
            try
            {
                if (j.Status.ProcessState != ProcessState.Setup || mIngesting)
                {
                    return false;
                }

                AltitudeIngestJob ingestJob = j as AltitudeIngestJob;
                if (ingestJob == null)
                {
                    throw new Exception("Job not an EFXIngestJob");
                }

                // Start and end files are resolved inside the job folder. Any exception from the
                // range check falls through to the catch below and makes the job Invalid.
                string startfile = Path.Combine(ingestJob.JobFolder, ingestJob.StartFile);
                string endfile = Path.Combine(ingestJob.JobFolder, ingestJob.EndFile);
                FileUtility.CheckFileRange(startfile, endfile);

                bool overWrite = AppMOFactory.Instance.OverwriteModeEnabled;

                // error starts true and becomes false as soon as one group ID is missing from the
                // repository. The exception is therefore raised only when every ID already exists.
                // For example, with IDs 10 and 11 and only 10 present, the job passes. With no IDs
                // at all the loop never runs and the job is rejected.
                bool error = true;
                // check all IDs
                if (ingestJob.CreateGroup & !overWrite)
                {
                    for (int i = 0; i < ingestJob.GroupId.Count; i++)
                    {
                        if (!RepoClient.IDExists(ingestJob.GroupId[i].ToString()))
                        {
                            error = false;
                        }
                    }

                    if (error)
                    {
                        throw new Exception("Group ID already exists");
                    }
                }

                return true;
            }
            catch (Exception e)
            {
                // A job that is already Invalid is not updated again, so repeated scans of the
                // list do not post the same failure each time.
                if (j.Status.ProcessState == ProcessState.Invalid)
                {
                    return false;
                }
                JobStatus status = j.Status.Clone();
                status.ProcessState = ProcessState.Invalid;
                status.Message = e.Message;
                mAgent.UpdateStatus(j.JobId, status);
                return false;
            }
        }

        /// <summary>
        /// Stops polling first so no new job starts during shutdown, then cancels any import that
        /// is running and reports it as Stopped. All exceptions are swallowed, so shutdown always
        /// returns.
        /// </summary>
        public void Shutdown()
        {
            try
            {
                mAgent.StopPolling();
                if (mIngesting)
                {
                    mAltitudeImporter.ImportCancel();
                    mLatestStatus.ProcessState = ProcessState.Stopped;
                    mAgent.UpdateStatus(mLatestStatus.JobId, mLatestStatus.Clone());
                }
            }
            catch (Exception)
            {
            }
        }

        public JobListAgent Agent
        {
            set
            {
                // The agent must be set before Start or CheckForJobs is used, because both
                // dereference mAgent. Each assignment subscribes CheckForJobs to ListChanged.
                mAgent = value;
                mAgent.ListChanged += new ListChangedEventHandler(CheckForJobs);
            }
        }

        /// <summary>
        /// Sets up and starts one import and returns without waiting for it. Entry is allowed from
        /// Idle, or from Saving when the previous job has already cleared mIngesting but has not
        /// yet left its completion handler. Any exception before ImportStart returns the state to
        /// Idle and marks the job Invalid. The finally block always sends the status clone to the
        /// agent.
        /// </summary>
        public void ProcessJob(Job jobToProcess)
        {
            // Check to see if we're idle. If we are, then move to the Processing state. A job that
            // has ended (no longer ingesting) may still be Saving until its completion returns.
            if (Interlocked.CompareExchange(ref mProcessingInterlocking, Processing, Idle) != Idle
                && Interlocked.CompareExchange(ref mProcessingInterlocking, Processing, Saving) != Saving)
            {
                Logger.LogWarning("Processing attempted when not in idle state.");
                return;
            }
           
            try
            {
                // mLatestStatus holds the job's own status object and is changed in place from
                // here on; the agent only ever gets clones.
                mLatestStatus = jobToProcess.Status;

                // Starting at 1 makes the first NewFrame request a thumbnail right away.
                mNextThumbCount = 1;
                mIngesting = true;
                mJobProcessing = jobToProcess as AltitudeIngestJob;
                mThumbnailFrame = mJobProcessing.ThumbnailFrame;
                mVideoElementCreated = new VideoElement();
                mVideoElementCreated.Description = mJobProcessing.GroupDescription;
                mVideoElementCreated.Name = mJobProcessing.Name;
                VideoElement primary = mVideoElementCreated;

                // Set Guid       
                primary.Identifier = Guid.NewGuid().ToString();

                // Set output file name.
                string filename = primary.Identifier + ".ltv";
                // The clip is written to the secondary drive only when secondary storage is on and
                // creation is set to SecondaryIfAvailable. Every other setting writes to the
                // primary drive, and JobCompleted later copies the file when the setting is
                // PrimaryAndSecondary.
                string outFilePath;

                // Add Check for each operational setting.
                if (BasicItem.SecondaryStorageEnabled == true)
                {
                    OperationalBehavior ob = BasicItem.Creation;
                    if (ob == OperationalBehavior.SecondaryIfAvailable)
                    {
                        outFilePath = Path.Combine(VideoElement.SecondaryDrive, filename);
                    }
                    else
                    {
                        outFilePath = Path.Combine(VideoElement.Drive, filename);
                    }
                }
                else
                {
                    outFilePath = Path.Combine(VideoElement.Drive, filename);
                }     

                // The element keeps only the file name, a new GUID plus ".ltv"; the drive is
                // chosen separately in outFilePath.
                mVideoElementCreated.Filename = filename;

                //Start Registering
                mVideoElementCreated.X = 0;
                mVideoElementCreated.Y = 0;
                mVideoElementCreated.Width = 0;
                mVideoElementCreated.Height = 0;

                // Get the size from the channel definer.
                System.Drawing.Size size = AltitudeChannelDefiner.Instance.VideoFormatSize(mJobProcessing.VStandard);
                // Size comes from the channel definer for the standard, replacing the zeros set
                // just above.
                mVideoElementCreated.Height = size.Height;
                mVideoElementCreated.Width = size.Width;

                // Set the framerate, progressive flag, and media type based upon the standard.
                switch (mJobProcessing.VStandard)
                {
                    // HD set these.             
                    case VideoStandard.VS1920x1080_23PSF:
                        // Each standard fixes media type, frame rate and scan mode. For example,
                        // 1920x1080 50I is HD at 25 frames per second, interlaced, and 720p 50P is
                        // HD at 50, progressive. A standard not listed here leaves these three
                        // properties at whatever the new VideoElement holds by default.
                        mVideoElementCreated.MediaType = AltitudeChannelDefiner.HDLtvFormat;
                        mVideoElementCreated.FrameRate = FrameRates.FR23_98;
                        mVideoElementCreated.IsProgressive = true;
                        break;
                    case VideoStandard.VS1920x1080_24PSF:
                        mVideoElementCreated.MediaType = AltitudeChannelDefiner.HDLtvFormat;
                        mVideoElementCreated.FrameRate = FrameRates.FR24;
                        mVideoElementCreated.IsProgressive = true;
                        break;
                    case VideoStandard.VS1920x1080_25PSF:
                        mVideoElementCreated.MediaType = AltitudeChannelDefiner.HDLtvFormat;
                        mVideoElementCreated.FrameRate = FrameRates.FR25;
                        mVideoElementCreated.IsProgressive = true;
                        break;
                    case VideoStandard.VS1920x1080_50I:
                        mVideoElementCreated.MediaType = AltitudeChannelDefiner.HDLtvFormat;
                        mVideoElementCreated.FrameRate = FrameRates.FR25;
                        mVideoElementCreated.IsProgressive = false;
                        break;
                    case VideoStandard.VS1920x1080_59I:
                        mVideoElementCreated.MediaType = AltitudeChannelDefiner.HDLtvFormat;
                        mVideoElementCreated.FrameRate = FrameRates.FR29_97;
                        mVideoElementCreated.IsProgressive = false;
                        break;
                    case VideoStandard.VS1920x1080_60I:
                        mVideoElementCreated.MediaType = AltitudeChannelDefiner.HDLtvFormat;
                        mVideoElementCreated.FrameRate = FrameRates.FR30_00;
                        mVideoElementCreated.IsProgressive = false;
                        break;

                    case VideoStandard.VS1280x720_23P:
                        mVideoElementCreated.MediaType = AltitudeChannelDefiner.HDLtvFormat;
                        mVideoElementCreated.FrameRate = FrameRates.FR23_98;
                        mVideoElementCreated.IsProgressive = true;
                        break;
                    case VideoStandard.VS1280x720_24P:
                        mVideoElementCreated.MediaType = AltitudeChannelDefiner.HDLtvFormat;
                        mVideoElementCreated.FrameRate = FrameRates.FR24;
                        mVideoElementCreated.IsProgressive = true;
                        break;
                    case VideoStandard.VS1280x720_50P:
                        mVideoElementCreated.MediaType = AltitudeChannelDefiner.HDLtvFormat;
                        mVideoElementCreated.FrameRate = FrameRates.FR50;
                        mVideoElementCreated.IsProgressive = true;
                        break;
                    case VideoStandard.VS1280x720_59P:
                        mVideoElementCreated.MediaType = AltitudeChannelDefiner.HDLtvFormat;
                        mVideoElementCreated.FrameRate = FrameRates.FR59;
                        mVideoElementCreated.IsProgressive = true;
                        break;
                    case VideoStandard.VS1280x720_60P:
                        mVideoElementCreated.MediaType = AltitudeChannelDefiner.HDLtvFormat;
                        mVideoElementCreated.FrameRate = FrameRates.FR60;
                        mVideoElementCreated.IsProgressive = true;
                        break;

                    case VideoStandard.VS1920x1080_29PSF:
                        mVideoElementCreated.MediaType = AltitudeChannelDefiner.HDLtvFormat;
                        mVideoElementCreated.FrameRate = FrameRates.FR29_97;
                        mVideoElementCreated.IsProgressive = true;
                        break;

                    case VideoStandard.VS1920x1080_30PSF:
                        mVideoElementCreated.MediaType = AltitudeChannelDefiner.HDLtvFormat;
                        mVideoElementCreated.FrameRate = FrameRates.FR30_00;
                        mVideoElementCreated.IsProgressive = true;
                        break;

                    // SD set these.
                    case VideoStandard.VS525_NTSC:
                        // SD standards use the standard media type. NTSC and PAL are interlaced at
                        // 29.97 and 25, and the 720-wide PsF modes are progressive.
                        mVideoElementCreated.MediaType = AltitudeChannelDefiner.StandardLtvFormat;
                        mVideoElementCreated.IsProgressive = false;
                        mVideoElementCreated.FrameRate = FrameRates.FR29_97;
                        break;
                    case VideoStandard.VS625_PAL:
                        mVideoElementCreated.MediaType = AltitudeChannelDefiner.StandardLtvFormat;
                        mVideoElementCreated.IsProgressive = false;
                        mVideoElementCreated.FrameRate = FrameRates.FR25;
                        break;
                    case VideoStandard.VS720x486_23PSF:
                        mVideoElementCreated.MediaType = AltitudeChannelDefiner.StandardLtvFormat;
                        mVideoElementCreated.FrameRate = FrameRates.FR23_98;
                        mVideoElementCreated.IsProgressive = true;
                        break;
                    case VideoStandard.VS720x486_24PSF:
                        mVideoElementCreated.MediaType = AltitudeChannelDefiner.StandardLtvFormat;
                        mVideoElementCreated.FrameRate = FrameRates.FR24;
                        mVideoElementCreated.IsProgressive = true;
                        break;
                    case VideoStandard.VS720x576_24PSF:
                        mVideoElementCreated.MediaType = AltitudeChannelDefiner.StandardLtvFormat;
                        mVideoElementCreated.FrameRate = FrameRates.FR24;
                        mVideoElementCreated.IsProgressive = true;
                        break;
                }

                // The importer gets the same start and end paths that ValidateJob checked, plus
                // the job's compression, bit depth, field and stamping options as they stand.
                string startfile = Path.Combine(mJobProcessing.JobFolder, mJobProcessing.StartFile);
                string endfile = Path.Combine(mJobProcessing.JobFolder, mJobProcessing.EndFile);
                ImportSpec importSpec = new ImportSpec();
                importSpec.AlphaCompressionMBPS = mJobProcessing.AlphaCompression;
                importSpec.AlphaInSeparateFile = mJobProcessing.AlphaInSeperateFile;
                importSpec.BitDepth = ((int)mJobProcessing.BitDepth);
                importSpec.CompressionEnabled = mJobProcessing.CompressionEnabled;
                importSpec.EndFilePath = endfile;
                importSpec.FlipFields = mJobProcessing.InvertFields;
                importSpec.StampFrameWithFileName = mJobProcessing.StampFrames;
                importSpec.StartFilePath = startfile;
                importSpec.StoreVideoOnAlphaSide = mJobProcessing.StoreVideoAlphaSide;
                importSpec.VideoCompressionMBPS = mJobProcessing.VideoCompression;
                importSpec.VideoStandard = (int)mJobProcessing.VStandard;
                
                // The content type chooses the import mode and where fill and alpha are written.
                // Alpha-only and combined content write both outputs to the one path. Video-only
                // sends alpha to a fixed placeholder name. Video and alpha in separate files
                // creates a second key element with its own GUID file.
                switch (mJobProcessing.Content)
                {
                    case ElementContent.AlphaOnly:
                        importSpec.ImportType = ImportVideoType.importAlphaKeyOnly;
                        importSpec.OutputFilePath = outFilePath;
                        importSpec.AlphaOutputFileName = outFilePath;
                        mVideoElementCreated.SetElementContent(ElementContent.AlphaOnly);
                        break;
                    case ElementContent.VideoOnly:
                        importSpec.ImportType = ImportVideoType.importVideoFill;
                        importSpec.AlphaOutputFileName = "dummy.ltv";
                        importSpec.OutputFilePath = outFilePath;
                        mVideoElementCreated.SetElementContent(ElementContent.VideoOnly);

                        break;
                    case ElementContent.VideoAndAlpha:
                        if (mJobProcessing.AlphaInSeperateFile)
                        {
                            importSpec.ImportType = ImportVideoType.importVideoFillKeyExt;

                            // The key element copies frame rate and scan mode from the fill
                            // element and gets "[key]" added to its name, so the pair can be told
                            // apart in the group.
                            mVideoElementCreated2 = new VideoElement();
                            mVideoElementCreated2.FrameRate = mVideoElementCreated.FrameRate;
                            mVideoElementCreated2.IsProgressive = mVideoElementCreated.IsProgressive;
                            mVideoElementCreated2.Description = mJobProcessing.GroupDescription;
                            mVideoElementCreated2.Name = mJobProcessing.Name + "[key]";
                            mVideoElementCreated2.Identifier = Guid.NewGuid().ToString();
                            string fileName2 = mVideoElementCreated2.Identifier + ".ltv";
                            string outFilePath2;

                            // Add Check for each operational setting.
                            if (BasicItem.SecondaryStorageEnabled == true)
                            {
                                OperationalBehavior ob = BasicItem.Creation;
                                if (ob == OperationalBehavior.SecondaryIfAvailable)
                                {
                                    outFilePath2 = Path.Combine(VideoElement.SecondaryDrive, fileName2);
                                }
                                else
                                {
                                    outFilePath2 = Path.Combine(VideoElement.Drive, fileName2);
                                }
                            }
                            else
                            {
                                outFilePath2 = Path.Combine(VideoElement.Drive, fileName2);
                            } 

                            mVideoElementCreated2.Filename = fileName2;

                            mVideoElementCreated2.X = 0;
                            mVideoElementCreated2.Y = 0;
                            mVideoElementCreated2.Width = 0;
                            mVideoElementCreated2.Height = 0;

                            mVideoElementCreated2.Height = size.Height;
                            mVideoElementCreated2.Width = size.Width;

                            // Set the media types and flags from the video standard.
                            switch (mJobProcessing.VStandard)
                            {
                                    // SD set these.
                                case VideoStandard.VS525_NTSC:
                                case VideoStandard.VS625_PAL:
                                case VideoStandard.VS720x486_23PSF:
                                case VideoStandard.VS720x486_24PSF:
                                case VideoStandard.VS720x576_24PSF:
                                    mVideoElementCreated2.MediaType = AltitudeChannelDefiner.StandardLtvFormat;
                                    break;
                                    // HD set these.             
                                default:
                                    mVideoElementCreated2.MediaType = AltitudeChannelDefiner.HDLtvFormat;
                                    break;
                            }

                            // In the split case the fill element is marked video-only and the key
                            // element alpha-only, instead of one element marked as both.
                            mVideoElementCreated.SetElementContent(ElementContent.VideoOnly);
                            mVideoElementCreated2.SetElementContent(ElementContent.AlphaOnly);

                            importSpec.OutputFilePath = outFilePath;
                            importSpec.AlphaOutputFileName = outFilePath2;
                        }
                        else
                        {
                            mVideoElementCreated.SetElementContent(ElementContent.VideoAndAlpha);
                            importSpec.ImportType = ImportVideoType.importVideoFillKeyInt;

                            importSpec.AlphaOutputFileName = outFilePath;
                            importSpec.OutputFilePath = outFilePath;
                        }

                        break;
                }

                // ImportConfigure returns the clip's frame count. NewFrame uses it as the divisor
                // for the percentage, so it must be set before ImportStart.
                mVideoElementCreated.Frames = mAltitudeImporter.ImportConfigure(importSpec);
                // Assume Video and Alpha Videos are the same length.
                if (mVideoElementCreated2 != null)
                {
                    mVideoElementCreated2.Frames = mVideoElementCreated.Frames;
                }

                // Update the state first: the import's own thread may end the job at once.
                mLatestStatus.ProcessState = ProcessState.Processing;
                mLatestStatus.Message = "Began Processing at " + System.DateTime.Now.ToString();

                mAltitudeImporter.ImportStart();
            }
            catch (Exception e)
            {
                // Clearing these lets the next CheckForJobs scan start another job even though
                // this one failed.
                mIngesting = false;
                mJobProcessing = null;
                mVideoElementCreated = null;
                mVideoElementCreated2 = null;

                // Set state to error and set interlocking to idle.                
                mLatestStatus.ProcessState = ProcessState.Invalid;
                mLatestStatus.Message = e.Message;
                // Forces the state back to Idle, whether ProcessJob entered from Idle or from
                // Saving.
                Interlocked.Exchange(ref mProcessingInterlocking, Idle);
            }
            finally
            {
                // After every update, update the agent.
                mAgent.UpdateStatus(mLatestStatus.JobId, mLatestStatus.Clone());
            }
        }

        /// <summary>
        /// Runs on each imported frame under lock(mJobProcessing). It updates the percentage and,
        /// when thumbnails are on, alternates between asking the importer to write a thumbnail file
        /// and reading that file into the status object. Each call sends a status clone to the
        /// agent.
        /// </summary>
        private void mAltitudeImporter_NewFrame(int theCurrentFrameNumber)
        {
            lock (mJobProcessing)
            {
                // Example: frame 50 of a 200-frame clip gives 25. The float division does not
                // throw, so a zero frame count gives infinity or NaN instead of an exception.
                mLatestStatus.PercentComplete = ((float)theCurrentFrameNumber / (float)mVideoElementCreated.Frames) * 100.0f;

                if (JobListViewControl.IsThumbnailEnabled)
                {
                    string filepath = "C:\\injest.jpg";

                    // Worked cycle with an interval of 6. Frame 1 sees 1, requests a thumbnail and
                    // counts down to 0. Frame 2 sees 0, reads the file and resets to 6, then
                    // counts down to 5. Frames 3 to 6 count down to 1, and frame 7 requests again.
                    // Reads therefore happen on frames 2, 8, 14 and so on.
                    if (mNextThumbCount == 0)
                    {
                        try
                        { // Altitude puts the thumbnail at c:\injest.jpg.
                            // The importer writes the thumbnail here after
                            // ImportGenerateThumbOnNextFrame. If the file is missing or not yet
                            // readable, the catch keeps the count at 0 so the read is tried again
                            // on the next frame.
                            FileStream ingestFile = new FileStream(filepath, FileMode.Open, FileAccess.Read);
                            AltitudeIngestJobStatusObject statusObject = (AltitudeIngestJobStatusObject)mLatestStatus.StatusObject;
                            using (Image streamImage = Image.FromStream(ingestFile))
                            {
                                // Copy so the thumbnail no longer depends on the file, which is closed below.
                                statusObject.Thumb = new Bitmap(streamImage);
                            }
                            ingestFile.Close();
                            // Deleting the file after reading means a later read only succeeds
                            // once the importer has written a new thumbnail.
                            File.Delete(filepath);

                            mNextThumbCount = mFullFrameThumbInterval;
                        }
                        catch (Exception)
                        {
                            mNextThumbCount = 0;
                        }
                    }
                    // An old file is removed before the request, so the read on the next frame
                    // cannot pick up a stale image.
                    if (mNextThumbCount == 1)
                    {
                        // Delete the old version
                        if (File.Exists(filepath))
                        {
                            File.Delete(filepath);
                        }
                        mAltitudeImporter.ImportGenerateThumbOnNextFrame(192, 108, filepath, 75);
                    }
                    if (mNextThumbCount > 0)
                    {
                        mNextThumbCount--;
                    }
                }
                else
                {
                    // With thumbnails turned off, any thumbnail left from earlier frames is
                    // cleared so the status no longer shows it.
                    if (((AltitudeIngestJobStatusObject)mLatestStatus.StatusObject).Thumb != null)
                    {
                        ((AltitudeIngestJobStatusObject)mLatestStatus.StatusObject).Thumb = null;
                    }
                }
                mAgent.UpdateStatus(mLatestStatus.JobId, mLatestStatus.Clone());
            }

        }

        /// <summary>
        /// Runs once when the importer stops, and only when the state is Processing, which it moves
        /// to Saving. A reported success with progress under 100 percent is treated as a user
        /// cancel. A full success goes on to ConvertAudio and through it JobCompleted on this same
        /// thread. A failure marks the job Invalid with the importer's message.
        /// </summary>
        public void mAltitudeImporter_ImportCompleted(bool success, string msg)
        {
            // Check to see if we're done processing. If so, then move to a saving state.
            if (Interlocked.CompareExchange(ref mProcessingInterlocking, Saving, Processing) != Processing)
            {
                Logger.LogWarning("Import Completed while not processing");
                return;
            }

            bool updateAgent = false;
            try
            {
                // Success
                if (success)
                {
                    // Check if the percent complete is less than 100%. If so, the job was stopped prematurely.
                    if (mLatestStatus.PercentComplete < 100.0f)
                    {
                        mLatestStatus.ProcessState = ProcessState.Stopped;
                        mLatestStatus.Message = "User cancelled Job";
                        updateAgent = true;
                    }
                    else
                    {
                        updateAgent = false;
                        mLatestStatus.ProcessState = ProcessState.Processing;
                        mLatestStatus.Message = "Copying Audio Tracks";

                        // The agent is told about the audio step before ConvertAudio runs, because
                        // the final update happens only inside JobCompleted.
                        mAgent.UpdateStatus(mLatestStatus.JobId, mLatestStatus.Clone());

                        ConvertAudio();
                    }
                }
                else
                {
                    mLatestStatus.ProcessState = ProcessState.Invalid;
                    mLatestStatus.Message = msg;
                    updateAgent = true;
                }

                // This is only a short section, where we actually finish the job, but don't update the agent until after the saves. 
                if (updateAgent)
                {
                    // Kludge: need to update the agent within one call.
                    lock (mAgent)
                    {
                        mIngesting = false;
                        mVideoElementCreated = null;
                        mVideoElementCreated2 = null;
                        mJobProcessing = null;
                        mAgent.UpdateStatus(mLatestStatus.JobId, mLatestStatus.Clone());
                        // Clearing mLatestStatus marks the job as finished; the catch below checks
                        // it before touching the status again.
                        mLatestStatus = null;
                    }
                }
            }
            catch (Exception e)
            {
                mLogger.LogException(e);
                lock (mAgent)
                {
                    mIngesting = false;
                    mVideoElementCreated = null;
                    mVideoElementCreated2 = null;
                    mJobProcessing = null;
                    // mLatestStatus is null if the exception came after a finish path had already
                    // cleared it, and then the agent is not updated again.
                    if (mLatestStatus != null)
                    {
                        mLatestStatus.ProcessState = ProcessState.Invalid;
                        mLatestStatus.Message = e.Message;
                        mAgent.UpdateStatus(mLatestStatus.JobId, mLatestStatus.Clone());
                        mLatestStatus = null;
                    }
                }
            }
            finally
            {
                // This resets the state to Idle only after ConvertAudio, and through it
                // JobCompleted, have run synchronously inside the try block. It runs on success,
                // on cancel and on failure alike, unless the next job has already started.
                Interlocked.CompareExchange(ref mProcessingInterlocking, Idle, Saving);
            }
        }

        /// <summary>
        /// Saves the imported clip and its groups and sets the final status; it does nothing unless
        /// the state is Saving. A failure in the thumbnail step is only logged. Any other exception
        /// marks the job Invalid and still clears the shared fields and sends the status under
        /// lock(mAgent), so CheckForJobs can start the next job.
        /// </summary>
        protected void JobCompleted()
        {
            // Check to see if we're done processing. If so, then move to a saving state.
            if (Thread.VolatileRead(ref mProcessingInterlocking) != Saving)
            {
                Logger.LogWarning("Saving in JobCompleted when not in saving state");
                return;
            }

            try
            {
                // Save the element into the DB
                ArrayList failedGroups = new ArrayList();
                string ltvPath = mVideoElementCreated.Filename;
                byte[] data;
                try
                {
                    // The thumbnail is taken from the saved clip at the requested frame. A null
                    // result from a failed call is still passed to SetThumbnail below.
                    data = (byte[])mAltitudeImporter.GetThumbFromLTVAndReturnJPG(ltvPath, (float)mThumbnailFrame, !mAltitudeImporter.HasVideoData(ltvPath), (short)75, (short)VideoElement.ThumbWidth, (short)VideoElement.ThumbHeight, 1);   //flag HasVideoData to show alpha if no fill
                }
                catch (Exception thumbException)
                {
                    mLogger.LogException(thumbException);
                    data = null;
                }
                mVideoElementCreated.SetThumbnail(data, (int)mThumbnailFrame);         //we get one thumbnail automatically with the importer, but maybe need a different frame

                // It not secondary storage only, copy the file manually after element creation. 
                if (BasicItem.SecondaryStorageEnabled == true && BasicItem.Creation == OperationalBehavior.PrimaryAndSecondary)
                {
                    string fileName = Path.GetFileName(mVideoElementCreated.Filename);
                    string secondaryFileName = Path.Combine(VideoElement.SecondaryDrive, fileName);
                    File.Copy(mVideoElementCreated.Filename, secondaryFileName);
                }
                // The element is passed by ref, so the repository may replace it, and the groups
                // built below use the saved instance.
                mRepoClient.SaveVideoElement(ref mVideoElementCreated);

                // If we're doing a proxy ingest, then we  need to create the proxy file for it.
                if (AppMOFactory.AppMO.CreateProxyOnGroupCreation)
                {
                    mProxyGen.CreateVideoProxy(mVideoElementCreated);
                }

                if (mJobProcessing.CreateGroup)
                {
                    // Check for overwriting element Groups
                    bool overwriteEnabled = AppMOFactory.Instance.OverwriteModeEnabled;
                    // Each group ID is handled on its own. With overwrite on, an existing group is
                    // deleted first, so the existence check below finds it gone and recreates it.
                    // With overwrite off, an existing ID goes to failedGroups.
                    for (int i = 0; i < mJobProcessing.GroupId.Count; i++)
                    {
                        if (RepoClient.IDExists(mJobProcessing.GroupId[i].ToString()) && overwriteEnabled)
                        {
                            // Delete the group
                            ElementGroup deleteGroup = RepoClient.GetGroupByUserDefinedID(mJobProcessing.GroupId[i].ToString(), FrameRates.FR29_97);
                            // The single group is wrapped in a list because both the deletion log
                            // loop and DeleteElementGroups take a list of groups.
                            ArrayList groupExclude = new ArrayList();
                            groupExclude.Add(deleteGroup);

                            foreach (ElementGroup g in groupExclude)
                            {
                                mDeletionInfoPacket.Message = string.Format("Initiated on Group {0} (Group Name - {1}) by Current System through Job Completed", g.Label, g.Name);
                                CentralInfoRecorder.Instance.LogMessage(mDeletionInfoPacket);
                            }

                            // The DB call doesn't actually delete old videoelements, so we need to call DeleteOrphanedElements here.
                            ArrayList deleted = RepoClient.DeleteElementGroups(groupExclude, null);
                            // The deleted groups returned by the repository are checked for
                            // elements that no group uses any more, and those elements are
                            // removed.
                            DeleteOrphanedElements(deleted, false);

                        }

                        ElementGroup group;
                        if (!RepoClient.IDExists(mJobProcessing.GroupId[i].ToString()))
                        {
                            // A new group is built around the saved clip with a fresh GUID. The
                            // user's ID becomes its label unless that ID is "0".
                            group = new ElementGroup(mVideoElementCreated);
                            group.Identifier = Guid.NewGuid().ToString();
                            group.ExpirationDate = mJobProcessing.ExpirationDate;
                            group.CamioVirtualChannel = mJobProcessing.CamioVirtualChannel;

                            if (mJobProcessing.GroupId[i].ToString() != "0")
                            {// Don't set	Label	to	a	string	of zero.
                                group.Label = mJobProcessing.GroupId[i].ToString();
                            }

                            group.AddVideoClip(new GroupVideoElement(mVideoElementCreated));

                            // In the split case the key clip joins the group as a second video
                            // clip, and it gets the same secondary-drive copy the fill clip got.
                            if (mVideoElementCreated2 != null)
                            {
                                // It not secondary storage only, copy the file manually after element creation.  
                                if (BasicItem.SecondaryStorageEnabled == true && BasicItem.Creation == OperationalBehavior.PrimaryAndSecondary)
                                {
                                    string fileName2 = Path.GetFileName(mVideoElementCreated2.Filename);
                                    string secondaryFileName2 = Path.Combine(VideoElement.SecondaryDrive, fileName2);
                                    File.Copy(mVideoElementCreated2.Filename, secondaryFileName2);
                                }
                                group.AddVideoClip(new GroupVideoElement(mVideoElementCreated2));
                            }

                            group.SetThumbnail(data, (int)mThumbnailFrame);

                            if (audioElements != null)
                            {
                                // Every group gets the same audio list, whose tracks ConvertAudio
                                // has already assigned.
                                for (int c = 0; c < audioElements.Count; c++)
                                {
                                    group.AddAudioClip((GroupAudioElement)audioElements[c]);
                                }
                            }

                            group.LoopEnabled = mJobProcessing.LoopEnabled;
                            if (mJobProcessing.LoopEnabled)
                            {
                                // Loop points are clamped to the clip. Example with EndFrame 299:
                                // in -1 and out 500 become 0 and 299, and both are set. In 350
                                // with out 299 is past the end, so looping is turned off and
                                // logged. When in is past out but still within the clip, neither
                                // branch runs and no points are set here.
                                if (mJobProcessing.LoopInFrame <= -1)
                                {
                                    mJobProcessing.LoopInFrame = 0;
                                }
                                if (mJobProcessing.LoopOutFrame <= -1 ||
                                    mJobProcessing.LoopOutFrame > group.PrimaryVideo.EndFrame)
                                {
                                    mJobProcessing.LoopOutFrame = group.PrimaryVideo.EndFrame;
                                }
                                if (mJobProcessing.LoopInFrame <= mJobProcessing.LoopOutFrame)
                                {
                                    group.LoopInFrame(mJobProcessing.LoopInFrame, mVideoElementCreated.FrameRate);
                                    group.LoopOutFrame(mJobProcessing.LoopOutFrame, mVideoElementCreated.FrameRate);
                                }
                                else if (mJobProcessing.LoopInFrame > group.PrimaryVideo.EndFrame)
                                {
                                    group.LoopEnabled = false;
                                    mLogger.LogError(string.Format("Loop points that were specified were invalid (Loop in- {0}, Loop out- {1}), looping was disabled for group {2}.", mJobProcessing.LoopInFrame, mJobProcessing.LoopOutFrame, group.Label));
                                }
                            }
                            // Hold-last-frame is applied to every video clip in the group, fill
                            // and key alike.
                            foreach (GroupVideoElement f in group.VideoElements)
                            {
                                f.HoldLastFrame = mJobProcessing.HoldLastFrame;
                            }

                            mSavingInfoPacket.Message = string.Format("Initiated on Group {0} (Group Name - {1}) by Current System through Job Completed", group.Label, group.Name);
                            CentralInfoRecorder.Instance.LogMessage(mSavingInfoPacket);

                            // This creates the group.
                            mRepoClient.SaveElementGroup(ref group);

                            // If we're doing a proxy ingest, then we  need to create the proxy file for it.
                            if (AppMOFactory.AppMO.CreateProxyOnGroupCreation)
                            {
                                mProxyGen.CreateGroupProxy(group);
                            }
                        }
                        else
                        {
                            failedGroups.Add(mJobProcessing.GroupId[i]);
                        }
                    }

                    // Outcome. If every ID failed, the saved clip is deleted again and the job is
                    // Invalid. If some failed, the job is Done with the failed IDs listed, for
                    // example "Failed to create the following groups: 10 11. Overwrite not
                    // enabled". If none failed, or no groups were asked for, it is Done with a
                    // timestamp.
                    if (failedGroups.Count == mJobProcessing.GroupId.Count)
                    {
                        RepoClient.DeleteVideoElement(mVideoElementCreated);
                        mLatestStatus.ProcessState = ProcessState.Invalid;
                        mLatestStatus.Message = "Failed to create any groups. Overwrite not enabled";
                    } 
                    else if (failedGroups.Count > 0)
                    {
                        mLatestStatus.ProcessState = ProcessState.Done;
                        mLatestStatus.Message = "Failed to create the following groups:";
                        for (int i = 0; i < failedGroups.Count; i++)
                        {
                            mLatestStatus.Message += " " + failedGroups[i].ToString();
                        }
                        mLatestStatus.Message += ". Overwrite not enabled";
                    }
                }

                if (failedGroups.Count == 0)
                {
                    mLatestStatus.ProcessState = ProcessState.Done;
                    mLatestStatus.Message = "Job completed at " + System.DateTime.Now;
                }

                // Post-process the file move/delete.
                if (mJobProcessing.SourceFileAction != null && mLatestStatus.ProcessState == ProcessState.Done)
                {
                    PostProcessJobSource();
                }

                // The final reset happens under the same lock CheckForJobs takes while scanning.
                // The state stays Saving until the completion handler's finally block sets it to
                // Idle.
                lock (mAgent)
                {
                    mIngesting = false;
                    mVideoElementCreated = null;
                    mVideoElementCreated2 = null;
                    audioElements.Clear();
                    mJobProcessing = null;
                    mAgent.UpdateStatus(mLatestStatus.JobId, mLatestStatus.Clone());
                    mLatestStatus = null;
                }
            }
            catch (Exception e)
            {
                // Set job to done, along with an error message.
                mLatestStatus.ProcessState = ProcessState.Invalid;
                mLatestStatus.Message = e.Message;
                mLogger.LogException(e);
                lock (mAgent)
                {
                    mIngesting = false;
                    mVideoElementCreated = null;
                    mVideoElementCreated2 = null;
                    audioElements.Clear();
                    mJobProcessing = null;
                    mAgent.UpdateStatus(mLatestStatus.JobId, mLatestStatus.Clone());
                    mLatestStatus = null;
                }
            }
        }

        /// <summary>
        /// Copies every WAV file in the job folder to fresh GUID names on the configured drives,
        /// reads each primary copy's format, and builds a group audio clip for each file. An error
        /// stops the loop and is only logged, keeping the clips already built. JobCompleted is
        /// always called at the end, so audio problems never block the save.
        /// </summary>
        public void ConvertAudio()
        {

            string[] files = Directory.GetFiles(mJobProcessing.JobFolder, "*.wav");
            audioElements = new ArrayList();
            if (files.Length > 0)
            {
                try
                {
                    for (int i = 0; i < files.Length; i++)
                    {
                        int trackNum = -1;
                        // Grab the file and parse its name.
                        string file = files[i];

                        // The file name is taken after the last backslash, and any trailing '.',
                        // 'w', 'a' or 'v' characters are trimmed. Example: "clip_AT-3.wav" gives
                        // "clip_AT-3", split into "clip" and "AT-3". The second token starts with
                        // "AT-" in any case, so track 3 is parsed.
                        string[] Txt = file.Split('\\');
                        string filename = Txt[Txt.Length - 1].TrimEnd('.', 'w', 'a', 'v');
                        string[] Words = filename.Split('_');
                        for (int j = 0; j < Words.Length; j++)
                        {
                            // Tokens of three characters or fewer are skipped, so a bare "AT-"
                            // sets no track. A later matching token overrides an earlier one, and
                            // a non-numeric suffix throws from int.Parse into the catch below.
                            if (Words[j].Length > 3)
                            {
                                string temp = Words[j].ToUpper().Substring(0, 3);
                                if (temp == "AT-")
                                {
                                    trackNum = int.Parse(Words[j].Substring(3, Words[j].Length - 3));
                                }
                            }
                        }
                        
                        string audioFilename = Guid.NewGuid().ToString() + ".wav";
                        List <string> newFilePathsList = new List<string>();

                        // Add Check for each operational setting.
                        if (BasicItem.SecondaryStorageEnabled == true)
                        {
                            // PrimaryIfAvailable and unknown settings use the primary drive,
                            // SecondaryIfAvailable uses the secondary drive, and
                            // PrimaryAndSecondary writes both. The first entry is the copy read
                            // below.
                            switch (BasicItem.Creation)
                            {
                                case OperationalBehavior.PrimaryIfAvailable:
                                    newFilePathsList.Add(Path.Combine(AudioElement.Drive, audioFilename));
                                    break;
                                case OperationalBehavior.SecondaryIfAvailable:
                                    newFilePathsList.Add(Path.Combine(AudioElement.SecondaryDrive, audioFilename));
                                    break;
                                case OperationalBehavior.PrimaryAndSecondary:
                                    newFilePathsList.Add(Path.Combine(AudioElement.Drive, audioFilename));
                                    newFilePathsList.Add(Path.Combine(AudioElement.SecondaryDrive, audioFilename));
                                    break;
                                default:
                                    newFilePathsList.Add(Path.Combine(AudioElement.Drive, audioFilename));
                                    break;
                            }
                        }
                        else
                        {
                            newFilePathsList.Add(Path.Combine(AudioElement.Drive, audioFilename));
                        }
                        // Create both secondary and primary audio files as needed.
                        foreach (string loopPath in newFilePathsList)
                        {
                            File.Copy(file, loopPath);
                            // The read-only flag is cleared on each copy; the copy may keep the
                            // source file's attributes.
                            File.SetAttributes(loopPath, File.GetAttributes(loopPath) & ~FileAttributes.ReadOnly);
                        }

                        // Check to see if we can write to the primary file.
                        bool isBusy = true;
                        // Tries to open the first copy for writing until it succeeds, with no
                        // delay or limit, so the WAV file is read only once the copy is
                        // accessible.
                        while (isBusy == true)
                        {                           
                            Stream stream = null;
                            try
                            {
                                isBusy = false;
                                stream = File.OpenWrite(newFilePathsList[0]);
                            }
                            catch (Exception)
                            {
                                isBusy = true;
                            }
                            finally
                            {
                                if (stream != null)
                                {
                                    stream.Close();
                                    stream.Dispose();
                                }
                            }
                        }

                        // Constructor reads the track into a 
                        // Memory mapped file, so we don't 
                        // have to store the whole wav file in memory.
                        WaveFile wave = new WaveFile(newFilePathsList[0]);
                        // The header gives sample count, rate, width and channel count, which are
                        // copied onto the new audio element.
                        wave.Read();

                        AudioElement audioElementCreated = new AudioElement();
                        // Audio elements take their name and description from the video element;
                        // only the file name differs.
                        audioElementCreated.Name = mVideoElementCreated.Name;
                        audioElementCreated.Description = mVideoElementCreated.Description;
                        audioElementCreated.Samples = wave.NumSamples;
                        audioElementCreated.SamplesPerSecond = wave.SamplesPerSecond;
                        audioElementCreated.SampleWidth = wave.SampleWidth;
                        audioElementCreated.Tracks = wave.NumChannels;

                        audioElementCreated.Filename = audioFilename;

                        // Finally, create the group AudioElement
                        GroupAudioElement groupAudioElementCreated = new GroupAudioElement(audioElementCreated);

                        // Set the audio track
                        if (trackNum >= 0 && trackNum <= 7)
                        {
                            if (trackNum % 2 == 1)
                            {
                                trackNum = trackNum - 1;
                            }
                            groupAudioElementCreated.Track = trackNum;
                        }
                        else
                        {
                            groupAudioElementCreated.Track = i * 2;
                        }
                        audioElements.Add(groupAudioElementCreated);
                    }
                }
                catch (Exception e)
                {
                    mLogger.LogException(e);
                }
            }
            JobCompleted();
        }

        /// <summary>
        /// Handles the job's source files after a successful save. "move" and "delete" act on the
        /// whole job folder when the start and end files differ, and on the single start file when
        /// they are the same. Any other action does nothing. Failures are logged as warnings and
        /// never change the job status.
        /// </summary>
        public void PostProcessJobSource()
        {
            try
            {
                switch (mJobProcessing.SourceFileAction)
                {
                    case "move":
                        // If start file does not equal end file, move the container folder. 
                        if (mJobProcessing.StartFile != mJobProcessing.EndFile)
                        {
                            string newFolderPath;
                            try
                            {
                                // The folder's last path segment, with its leading backslash, is
                                // appended to MoveFolder. Example: a job folder ending in "\shots"
                                // moves to MoveFolder + "\shots".
                                newFolderPath = mJobProcessing.MoveFolder + mJobProcessing.JobFolder.Substring(mJobProcessing.JobFolder.LastIndexOf("\\"));
                                Directory.Move(mJobProcessing.JobFolder, newFolderPath);
                            }
                            // Directory already exists as a file a version.
                            catch (IOException)
                            {
                                // When the move fails with an IOException, the folder is moved to
                                // the first free versioned name instead.
                                string version = versionedFolderName(mJobProcessing.MoveFolder + mJobProcessing.JobFolder.Substring(mJobProcessing.JobFolder.LastIndexOf("\\")));
                                Directory.Move(mJobProcessing.JobFolder, version);
                            }
                        }
                        // Just move a single file.
                        else
                        {
                            // String for the new file path
                            string newFilePath = Path.Combine(mJobProcessing.MoveFolder, Path.GetFileName(mJobProcessing.StartFile));
                            // Only the start file is moved, under its own name, into MoveFolder.
                            File.Move(Path.Combine(mJobProcessing.JobFolder, mJobProcessing.StartFile), newFilePath);
                        }
                        break;
                    case "delete":
                        // If start file does not equal end file, delete the container folder. 
                        if (mJobProcessing.StartFile != mJobProcessing.EndFile)
                        {
                            //  Delete the whole folder.
                            Directory.Delete(mJobProcessing.JobFolder, true);
                        }
                        // Otherwise, delete the single file.
                        else
                        {
                            // Just delete a single file.
                            File.Delete(Path.Combine(mJobProcessing.JobFolder, mJobProcessing.StartFile));
                        }
                        break;
                }                
            }
            catch (Exception e)
            {
                // Log folder or file delete failures.
                if (mJobProcessing.StartFile == mJobProcessing.EndFile)
                {
                    mLogger.LogWarning("Unable to move source/delete file: " + mJobProcessing.StartFile + "\n" + e.Message);
                }
                else
                {
                    mLogger.LogWarning("Unable to move/delete folder: " + mJobProcessing.JobFolder + "\n" + e.Message);
                }
            }
        }
        
        // Function to build a version of a folder to complete the move
        private string versionedFolderName(string foldername)
        {
            // Appends an increasing bracketed number until no directory has that name. Example: if
            // "D:\out\shots" and "D:\out\shots[0]" exist, it returns "D:\out\shots[1]". A name
            // that does not exist is returned unchanged.
            int i = 0;
            string newPath = foldername;
            string noPath = foldername;

            while (Directory.Exists(newPath))
            {
                newPath = noPath + "[" + i.ToString() + "]";
                i++;
            }
            return newPath;
        }

        /// <summary>
        /// Given groups the repository reports as deleted, collects each video and audio element
        /// that no remaining group uses and deletes them in one repository call. An empty list, or
        /// no orphans, returns without a call. Errors are logged and never thrown back to the
        /// caller.
        /// </summary>
        public void DeleteOrphanedElements(ArrayList deleted, bool query)
        {
            try
            {
                if (deleted.Count == 0)
                {
                    return;
                }

                ArrayList orphanedElements = new ArrayList();

                foreach (ElementGroup g in deleted)
                {
                    foreach (VideoElement v in g.VideoElements)
                    {
                        // A count of zero groups means no remaining group refers to the element,
                        // so it can be deleted.
                        if (RepoClient.GetNumGroupsForVideo(v) == 0)
                        {
                            orphanedElements.Add(v);
                        }
                    }

                    foreach (AudioElement a in g.AudioElements)
                    {
                        if (RepoClient.GetNumGroupsForAudio(a) == 0)
                        {
                            orphanedElements.Add(a);
                        }
                    }
                }

                if (orphanedElements.Count == 0)
                {
                    return;
                }

                // All orphans go in one call, video and audio together.
                RepoClient.DeleteElements(orphanedElements, null);
            }
            catch (Exception e)
            {
                mLogger.LogException(e);
            }
        }
    }
}
