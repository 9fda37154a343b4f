/*
 * Ingests movie files as clips, one job at a time, for jobs of the Altitude movie type in a polled
 * job list. The agent's ListChanged event drives CheckForJobs, which either passes on a stop
 * request for the running job or picks the first valid job in Setup and starts it. The COM
 * importer then reports frames and completion through events. Finish, called on success or
 * failure, clears the per-job fields and posts the final status. mIngesting marks a running job,
 * and the agent object is the lock shared by the job scan and Finish.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;
using ALTITUDEIMPORTERLib;
using Renlerix.Jobframework;
using Renlerix.Solsavel.Shared.RepositoryCommon;
using Renlerix.Utility;

namespace Renlerix.Solsavel.BackEnd.ChannelPlugIns.AltitudePlugIn
{
	/// <summary>
	/// Runs the movie ingest jobs: the importer turns the job's movie file into a clip on the
	/// video drive; the clip is saved as a video element and, when asked, as the job's groups.
	/// </summary>
	public class AltitudeMovieJobProcessor : IJobProcessor
	{
		protected static IJobProcessor		mInstance;
		protected RepositoryClient			mRepoClient;
		protected JobListAgent				mAgent;
		protected AltitudeMovieJob			mJobProcessing;
		protected bool						mIngesting;
		protected AltitudeImporter			mAltitudeImporter;
		protected JobStatus					mLatestStatus;
		protected VideoElement				mVideoElementCreated;
		protected string mCase = "AltitudePlugIn";
		protected string mModule = "AltitudeMovieJobProcessor";
		private ILogger mLogger;

		static AltitudeMovieJobProcessor()
		{
			mInstance = new AltitudeMovieJobProcessor();
		}

		public AltitudeMovieJobProcessor()
		{
			mAltitudeImporter = new AltitudeImporterClass();
			mAltitudeImporter.NewFrame += new _IAltitudeImporterEvents_NewFrameEventHandler(mAltitudeImporter_NewFrame);
			mAltitudeImporter.ImportCompleted += new _IAltitudeImporterEvents_ImportCompletedEventHandler(mAltitudeImporter_ImportCompleted);
			mLogger = EmptyLoggerFactory.GetFromMORepo().CreateNewLogger(mCase, mModule);
		}

		~AltitudeMovieJobProcessor()
		{
			try
			{
				if (mAltitudeImporter != null)
				{
					// Drops every runtime reference to the COM importer. Errors are swallowed,
					// since an exception escaping a finalizer would end the process.
					while (Marshal.ReleaseComObject(mAltitudeImporter) > 0){}
					mAltitudeImporter = null;
				}
			}
			catch (Exception)
			{
			}
		}

		public static IJobProcessor Instance
		{
			get { return mInstance; }
		}

		public RepositoryClient RepoClient
		{
			get { return mRepoClient; }
			set { mRepoClient = value; }
		}

		/// <summary>
		/// Must be set before Start, which calls StartPolling on it. Each assignment subscribes
		/// CheckForJobs to that agent's list changes.
		/// </summary>
		public JobListAgent Agent
		{
			set
			{
				mAgent = value;
				mAgent.ListChanged += new ListChangedEventHandler(CheckForJobs);
			}
		}

		public void Start()
		{
			mAgent.StartPolling();
		}

		public bool Busy
		{
			get { return mIngesting; }
		}

		protected void CheckForJobs(object sender, EventArgs e)
		{
			JobArgs args = (JobArgs)e;
			if (args.JobType != JobTypeGuids.AltitudeMovieJobGuid)
				return;
			// While a job runs, a list change only checks whether that job was asked to stop, and
			// if so cancels the import.
			if (mIngesting)
			{
				JobStatus current = mAgent.GetJobStatus(mJobProcessing.JobId);
				if (current.ProcessState == ProcessState.StopProcessing)
					mAltitudeImporter.ImportCancel();
				return;
			}
			// Shares its lock with Finish. The scan stops at the first job that starts; when
			// ProcessJob fails, Finish leaves mIngesting false and the scan goes on.
			lock (mAgent)
			{
				foreach (Job j in mAgent.GetJobList())
				{
					if (j.JobType == JobTypeGuids.AltitudeMovieJobGuid && ValidateJob(j))
					{
						ProcessJob(j);
						if (mIngesting)
							return;
					}
				}
			}
		}

		public bool ValidateJob(Job j)
		{
			try
			{
				// A job not in Setup, or any job while another is running, is refused without a
				// status change.
				if (j.Status.ProcessState != ProcessState.Setup || mIngesting)
					return false;
				AltitudeMovieJob movieJob = j as AltitudeMovieJob;
				if (movieJob == null)
					throw new Exception("Job not an AltitudeMovieJob");
				if (!File.Exists(Path.Combine(movieJob.JobFolder, movieJob.StartFile)))
					throw new Exception("Movie file not found: " + movieJob.StartFile);
				return true;
			}
			catch (Exception e)
			{
				// A job already marked Invalid is not updated again, so repeated polls do not post
				// the same failure each time.
				if (j.Status.ProcessState == ProcessState.Invalid)
					return false;
				JobStatus status = j.Status.Clone();
				status.ProcessState = ProcessState.Invalid;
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
				if (mIngesting)
				{
					mAltitudeImporter.ImportCancel();
					mLatestStatus.ProcessState = ProcessState.Stopped;
					mAgent.UpdateStatus(mLatestStatus.JobId, mLatestStatus.Clone());
				}
			}
			catch (Exception e)
			{
				mLogger.LogException(e);
			}
		}

		/// <summary>
		/// Configures the import of the movie into a new clip (named by a new identifier) and
		/// starts it; progress comes through NewFrame, the end through ImportCompleted.
		/// </summary>
		public void ProcessJob(Job jobToProcess)
		{
			try
			{
				// The processor is marked busy first, so ValidateJob refuses other jobs from here
				// on. Any failure below goes to Finish, which clears the flag and marks the job
				// Invalid.
				mLatestStatus = jobToProcess.Status;
				mIngesting = true;
				mJobProcessing = jobToProcess as AltitudeMovieJob;

				mVideoElementCreated = new VideoElement();
				mVideoElementCreated.Name = mJobProcessing.Name;
				mVideoElementCreated.Description = mJobProcessing.GroupDescription;
				mVideoElementCreated.Identifier = Guid.NewGuid().ToString();
				// The clip is named by a new GUID on the video drive, as in <Drive>\<guid>.ltv, so
				// repeated ingests of one movie do not share a file.
				mVideoElementCreated.Filename = Path.Combine(VideoElement.Drive, mVideoElementCreated.Identifier + ".ltv");
				System.Drawing.Size size = AltitudeChannelDefiner.Instance.VideoFormatSize(mJobProcessing.VStandard);
				mVideoElementCreated.Width = size.Width;
				mVideoElementCreated.Height = size.Height;
				mVideoElementCreated.FrameRate = AltitudeChannelDefiner.Instance.FrameRateFromStandard(mJobProcessing.VStandard);
				mVideoElementCreated.MediaType = AltitudeChannelController.IsHD(mJobProcessing.VStandard) ? AltitudeChannelDefiner.HDLtvFormat : AltitudeChannelDefiner.StandardLtvFormat;

				ImportSpec importSpec = new ImportSpecClass();
				importSpec.StartFilePath = Path.Combine(mJobProcessing.JobFolder, mJobProcessing.StartFile);
				importSpec.EndFilePath = importSpec.StartFilePath;
				importSpec.OutputFilePath = mVideoElementCreated.Filename;
				importSpec.AlphaOutputFileName = mVideoElementCreated.Filename;
				// Content picks the import: key only gives importAlphaKeyOnly, key and video gives
				// importVideoFillKeyInt, and anything else gives importVideoFill.
				importSpec.ImportType = mJobProcessing.Content == ElementContent.ContainsKey ? ImportVideoType.importAlphaKeyOnly :
					mJobProcessing.Content == ElementContent.ContainsKeyAndVideo ? ImportVideoType.importVideoFillKeyInt : ImportVideoType.importVideoFill;
				importSpec.AlphaCompressionMBPS = mJobProcessing.AlphaCompression;
				importSpec.VideoCompressionMBPS = mJobProcessing.VideoCompression;
				importSpec.CompressionEnabled = mJobProcessing.CompressionEnabled;
				importSpec.BitDepth = (int)mJobProcessing.BitDepth;
				importSpec.FlipFields = mJobProcessing.InvertFields;
				importSpec.StampFrameWithFileName = mJobProcessing.StampFrames;
				importSpec.StoreVideoOnAlphaSide = mJobProcessing.StoreVideoAlphaSide;
				importSpec.VideoStandard = (int)mJobProcessing.VStandard;

				// ImportConfigure returns the frame count, which NewFrame divides by to get
				// progress.
				mVideoElementCreated.Frames = mAltitudeImporter.ImportConfigure(importSpec);
				mLatestStatus.ProcessState = ProcessState.Processing;
				mLatestStatus.Message = "Began movie ingest at " + DateTime.Now;
				// The Processing status is posted before ImportStart, so it goes out ahead of the
				// first frame update.
				mAgent.UpdateStatus(mLatestStatus.JobId, mLatestStatus.Clone());
				mAltitudeImporter.ImportStart();
			}
			catch (Exception e)
			{
				mLogger.LogException(e);
				Finish(ProcessState.Invalid, e.Message);
			}
		}

		private void mAltitudeImporter_NewFrame(int theCurrentFrameNumber)
		{
			if (!mIngesting || mVideoElementCreated.Frames == 0)
				return;
			// Frame numbers count from 0, so frame 49 of a 200-frame clip gives (49 + 1) / 200 *
			// 100 = 25 percent. A zero frame count is skipped above so it is never divided by.
			mLatestStatus.PercentComplete = ((float)(theCurrentFrameNumber + 1) / (float)mVideoElementCreated.Frames) * 100.0f;
			mAgent.UpdateStatus(mLatestStatus.JobId, mLatestStatus.Clone());
		}

		/// <summary>
		/// Saves the clip as a video element and makes a group of it for each of the job's IDs
		/// that does not exist yet.
		/// </summary>
		public void mAltitudeImporter_ImportCompleted(bool success, string msg)
		{
			if (!mIngesting)
				return;
			try
			{
				if (!success)
				{
					Finish(ProcessState.Invalid, msg);
					return;
				}
				// The element is passed by ref, so whatever the repository leaves in the reference
				// is what the groups below are built from.
				mRepoClient.SaveVideoElement(ref mVideoElementCreated);
				int made = 0;
				if (mJobProcessing.CreateGroup)
				{
					foreach (object id in mJobProcessing.GroupId)
					{
						// An ID the repository already knows is skipped and not counted. ID "0"
						// makes a group without a label.
						if (mRepoClient.IDExists(id.ToString()))
							continue;
						ElementGroup group = new ElementGroup(mVideoElementCreated);
						group.Identifier = Guid.NewGuid().ToString();
						group.ExpirationDate = mJobProcessing.ExpirationDate;
						if (id.ToString() != "0")
							group.Label = id.ToString();
						group.AddVideoClip(new GroupVideoElement(mVideoElementCreated));
						mRepoClient.SaveElementGroup(ref group);
						made++;
					}
				}
				Finish(ProcessState.Done, String.Format("Completed movie ingest at {0}, {1} groups created", DateTime.Now, made));
			}
			catch (Exception e)
			{
				mLogger.LogException(e);
				Finish(ProcessState.Invalid, e.Message);
			}
		}

		protected void Finish(ProcessState state, string message)
		{
			lock (mAgent)
			{
				// Clears every per-job field under the agent lock and posts a copy of the final
				// status, which leaves the processor free for the next list change.
				mLatestStatus.ProcessState = state;
				mLatestStatus.Message = message;
				mIngesting = false;
				mJobProcessing = null;
				mVideoElementCreated = null;
				mAgent.UpdateStatus(mLatestStatus.JobId, mLatestStatus.Clone());
			}
		}
	}
}
