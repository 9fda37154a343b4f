/*
 * Runs video proxy jobs one at a time through a COM importer and reports their state back to the
 * job list agent. The agent's ListChanged event drives CheckForJobs. It either passes on a cancel
 * request for the running job, or picks the first valid pending proxy job and hands it to
 * ProcessJob. ProcessJob starts the importer and returns; the importer's ImportCompleted event, or
 * a failure while starting, ends the job in Finish. mExporting, mJobProcessing and mLatestStatus
 * hold the running job between these calls, and Agent must be set before Start.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using ALTITUDEIMPORTERLib;
using Renlerix.Jobframework;
using Renlerix.Solsavel.Shared.RepositoryCommon;
using Renlerix.Utility;

namespace Renlerix.Solsavel.BackEnd.ChannelPlugIns.AltitudePlugIn
{
	/// <summary>
	/// Runs the video proxy jobs: the importer makes a small preview movie of a clip.
	/// </summary>
	public class VideoProxyJobProcessor : IJobProcessor
	{
		protected static IJobProcessor		mInstance;
		protected RepositoryClient			mRepoClient;
		protected JobListAgent				mAgent;
		protected VideoProxyJob				mJobProcessing;
		/// <summary>
		/// True from ProcessJob until Finish. While it is set, pending jobs wait and list changes
		/// only check for a cancel request.
		/// </summary>
		protected bool						mExporting;
		protected AltitudeImporter			mAltitudeImporter;
		/// <summary>
		/// The running job's own Status object, changed in place; the agent is sent clones of it.
		/// </summary>
		protected JobStatus					mLatestStatus;
		protected string mCase = "AltitudePlugIn";
		protected string mModule = "VideoProxyJobProcessor";
		private ILogger mLogger;

		static VideoProxyJobProcessor()
		{
			mInstance = new VideoProxyJobProcessor();
		}

		public VideoProxyJobProcessor()
		{
			mAltitudeImporter = new AltitudeImporterClass();
			mAltitudeImporter.ImportCompleted += new _IAltitudeImporterEvents_ImportCompletedEventHandler(mAltitudeImporter_ImportCompleted);
			mLogger = EmptyLoggerFactory.GetFromMORepo().CreateNewLogger(mCase, mModule);
		}

		~VideoProxyJobProcessor()
		{
			try
			{
				if (mAltitudeImporter != null)
				{
					// Releases until the runtime callable wrapper's count reaches zero, so the COM
					// object is freed even if references were added elsewhere.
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
			get { return mExporting; }
		}

		protected void CheckForJobs(object sender, EventArgs e)
		{
			JobArgs args = (JobArgs)e;
			if (args.JobType != JobTypeGuids.VideoProxyJobGuid)
				return;
			if (mExporting)
			{
				JobStatus current = mAgent.GetJobStatus(mJobProcessing.JobId);
				if (current.ProcessState == ProcessState.Cancelling)
					mAltitudeImporter.ImportCancel();
				return;
			}
			// Finish takes the same lock, so a completion cannot reset the running job while the
			// list is being scanned.
			lock (mAgent)
			{
				foreach (Job j in mAgent.GetJobList())
				{
					if (j.JobType == JobTypeGuids.VideoProxyJobGuid && ValidateJob(j))
					{
						ProcessJob(j);
						// If starting fails, ProcessJob clears mExporting again through Finish, so
						// the loop then tries the next pending job.
						if (mExporting)
							return;
					}
				}
			}
		}

		public bool ValidateJob(Job j)
		{
			try
			{
				if (j.Status.ProcessState != ProcessState.Pending || mExporting)
					return false;
				// Thrown only to reach the catch below, which aborts the job with this message.
				if (!(j is VideoProxyJob))
					throw new Exception("Job not a VideoProxyJob");
				return true;
			}
			catch (Exception e)
			{
				// An already aborted job gets no second status update.
				if (j.Status.ProcessState == ProcessState.Aborted)
					return false;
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
				if (mExporting)
				{
					mAltitudeImporter.ImportCancel();
					mLatestStatus.ProcessState = ProcessState.Cancelled;
					mAgent.UpdateStatus(mLatestStatus.JobId, mLatestStatus.Clone());
				}
			}
			catch (Exception e)
			{
				mLogger.LogException(e);
			}
		}

		/// <summary>
		/// Starts the proxy of the job's clip; the importer tells the end through ImportCompleted.
		/// </summary>
		public void ProcessJob(Job jobToProcess)
		{
			try
			{
				mLatestStatus = jobToProcess.Status;
				mExporting = true;
				mJobProcessing = jobToProcess as VideoProxyJob;
				ExportSpec spec = new ExportSpecClass();
				spec.videoFilePath = mJobProcessing.VideoFile;
				spec.OutputFilePath = mJobProcessing.OutputFile;
				spec.Codec = mJobProcessing.Codec;
				spec.Quality = mJobProcessing.CodecQuality;
				// Width and height are narrowed from long to int for the importer spec.
				spec.Width = (int)mJobProcessing.Width;
				spec.Height = (int)mJobProcessing.Height;
				spec.FrameRate = mJobProcessing.FrameRate;
				spec.Audio = false;
				mLatestStatus.ProcessState = ProcessState.Processing;
				mLatestStatus.Message = "Began creating video proxy at " + DateTime.Now;
				mAgent.UpdateStatus(mLatestStatus.JobId, mLatestStatus.Clone());
				mAltitudeImporter.CreateProxy(spec);
			}
			catch (Exception e)
			{
				mLogger.LogException(e);
				Finish(ProcessState.Aborted, e.Message);
			}
		}

		public void mAltitudeImporter_ImportCompleted(bool success, string msg)
		{
			// Ignores completions when no job is running, such as after Finish has cleared
			// mExporting.
			if (!mExporting)
				return;
			if (success)
				Finish(ProcessState.Completed, "Completed video proxy at " + DateTime.Now);
			else
				Finish(ProcessState.Aborted, msg);
		}

		protected void Finish(ProcessState state, string message)
		{
			lock (mAgent)
			{
				mLatestStatus.ProcessState = state;
				mLatestStatus.Message = message;
				// Only a completed job is set to 100%; an aborted one keeps the percentage it had.
				mLatestStatus.PercentComplete = state == ProcessState.Completed ? 100.0f : mLatestStatus.PercentComplete;
				mExporting = false;
				mJobProcessing = null;
				mAgent.UpdateStatus(mLatestStatus.JobId, mLatestStatus.Clone());
			}
		}

		/// <summary>
		/// Queues a preview proxy (192x108 Photo-JPEG at the clip's rate) of the clip into the
		/// proxy manager's path for it.
		/// </summary>
		public bool CreateVideoProxyJob(VideoElement vidElement)
		{
			try
			{
				VideoProxyJob job = new VideoProxyJob();
				// For example, a clip named Intro gives a job named "Video Proxy - Intro" that
				// writes a 192x108 Photo - JPEG proxy at the clip's frame rate.
				job.Name = "Video Proxy - " + vidElement.Name;
				job.VideoFile = vidElement.Filename;
				job.OutputFile = AltitudeChannelDefiner.Instance.ProxyManager.GetProxyPath(vidElement);
				job.VideoElementName = vidElement.Name;
				job.GroupID = vidElement.Identifier;
				job.Codec = "Photo - JPEG";
				job.CodecQuality = CodecQuality.Normal.ToString();
				job.Width = 192;
				job.Height = 108;
				job.FrameRate = Renlerix.Utility.TimeCode.GetFrameRateAsDouble(vidElement.FrameRate);
				mAgent.AddPrioritizedJob(job);
				mLogger.LogInfo("Created proxy job for video element: " + vidElement.Name);
				return true;
			}
			catch (Exception e)
			{
				mLogger.LogException(e);
				return false;
			}
		}
	}
}
