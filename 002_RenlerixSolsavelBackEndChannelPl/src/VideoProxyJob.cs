/*
 * Describes one video proxy job as a serializable Job. Construction sets its job type and a
 * MovieExportJobStatusObject. The job holds the source and output file names, the group and
 * element names, and the proxy codec, quality, size and frame rate. The file properties ignore
 * assignments while IsEditable is false, whereas the codec properties always accept them. Clone
 * copies these values into a new job so one request can be published to several destinations.
 */
using System;
using Renlerix.Jobframework;
using Renlerix.Utility;
using Renlerix.Solsavel.Shared.RepositoryCommon;
using Renlerix.Utility.Options;
using System.ComponentModel;

namespace Renlerix.Solsavel.BackEnd.ChannelPlugIns.AltitudePlugIn
{
    /// <summary>
    /// The VideoProxyJob will contain information about a video proxy job
    /// that is being sent to createproxy for execution.
    /// </summary>
    [Serializable]
    public class VideoProxyJob : Job
    {
        protected string mVideoFile;
        protected string mOutputFile;
        protected string mExportFolder;
        protected string mGroupID;
        protected string mVideoElementName;
        private string mQuality;
        private long mWidth, mHeight;
        private string mCodec;
        private double mFrameRate;
        

        /// <summary>
        /// Status gets a fresh status object here, but Clone later replaces the whole Status, so a
        /// cloned job carries the status from its source job.
        /// </summary>
        public VideoProxyJob() : base()
		{
            JobType  = JobTypeGuids.VideoProxyJobGuid;
            Status.StatusObject = new MovieExportJobStatusObject();
		}

        /// <summary>
        /// Clones the job object to enable publishing to multiple destinations.
        /// </summary>
        /// <returns>a cloned object of the current object.</returns>
        public override Job Clone() 
        {
            VideoProxyJob job = new VideoProxyJob();          

            job.JobId = mJobId;
            job.JobType = mJobTypeId;
            job.Name = mName;
            job.Priority = mPriority;
            job.Source = mSource;           
            // VideoFile and OutputFile pass through setters that check IsEditable on the new job,
            // and these assignments run before State and Status are copied from this one.
            job.VideoFile = mVideoFile;
            job.OutputFile = mOutputFile;
            job.GroupID = mGroupID;
            job.VideoElementName = mVideoElementName;
            job.CodecQuality = mQuality;
            job.Width = mWidth;
            job.Height = mHeight;
            job.Codec = mCodec;
            job.FrameRate = mFrameRate;
            job.Status = mStatus.Clone();
            job.State = mState.Clone();

            return job;
        }

        //*****************************************************************
        // File section
        [Category("File Settings")]
        public string VideoFile
        {
            get { return mVideoFile; }
            set 
            { 
                // When the job is not editable the assignment is silently dropped, leaving the
                // previous path in place, and no error is raised.
                if (IsEditable)
                    mVideoFile = value; 
            }
        }

        [Category("File Settings")]
        public string OutputFile
        {
            get { return mOutputFile; }
            set 
            {
                if (IsEditable)
                    mOutputFile = value; 
            }
        }

        //*****************************************************************
        //Codec section
        [Category("Proxy Video Settings")]
        public string Codec
        {
            // Unlike the file settings, the proxy settings below accept changes regardless of
            // IsEditable.
            get { return mCodec; }
            set { mCodec = value; }
        }

        [Category("Proxy Video Settings")]
        public string CodecQuality
        {
            get { return mQuality; }
            set { mQuality = value; }
        }

        [Category("Proxy Video Settings")]
        public long Width
        {
            get { return mWidth; }
            set { mWidth = value; }
        }

        [Category("Proxy Video Settings")]
        public long Height
        {
            get { return mHeight; }
            set { mHeight = value; }
        }

        [Category("Proxy Video Settings")]
        public double FrameRate
        {
            get { return mFrameRate; }
            set { mFrameRate = value; }
        }

        /// <summary>
        /// Browsable(false) hides GroupID and VideoElementName from property grids, which otherwise
        /// group the visible properties by their Category names.
        /// </summary>
        [Browsable(false)]
        public string GroupID
        {
            get {return mGroupID;}
            set { mGroupID = value; }
        }

        [Browsable(false)]
        public string VideoElementName
        {
            get { return mVideoElementName; }
            set { mVideoElementName = value; }
        }

    }
}
