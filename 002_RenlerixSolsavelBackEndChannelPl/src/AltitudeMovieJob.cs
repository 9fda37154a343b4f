/*
 * Defines a job describing an Altitude movie: settings held as fields and exposed through
 * categorized properties, plus a status object carrying a thumbnail image. The constructor tags
 * the job with its type GUID and attaches a fresh status object. Clone rebuilds a copy setting by
 * setting through the public properties, then clones status and state. Several setters only store
 * a value while IsEditable is true, so writes to those settings are silently dropped otherwise,
 * while the compression, format, loop and hold settings always accept a write.
 */
namespace Renlerix.Solsavel.BackEnd.ChannelPlugIns.AltitudePlugIn
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Drawing.Design;
	using Renlerix.Solsavel.Shared.RepositoryCommon;
	using Renlerix.Jobframework;

	public class AltitudeMovieJob : Job
	{
		#region Member objects

		// Job Settings
		protected string			mStartFile;
		protected string			mJobFolder;
		protected string			mGroupDescription;
		protected string			mCamioVirtualChannel;
		protected DateTime			mExpirationDate;
		protected bool				mCreateGroup;
		protected bool				mStampFrames;
		protected bool				mInvertFields;
		protected ArrayList			mGroupId;
		protected int				mAlphaCompression;
		protected int				mVideoCompression;
		protected bool				mAlphaInSeperateFile;
		protected bool				mCompressionEnabled;
		protected bool				mStoreVideoAlphaSide;
		protected AltitudeBitDepth	mBitDepth;
		protected ElementContent	mContent;
		protected VideoStandard		mVideoStandard;
		protected long				mThumbnailFrame;
		protected bool				mloopEnabled;
		protected int				mloopInFrame;
		protected int				mloopOutFrame;
		protected int				mAudioTrack;
		private string				mSourceFileAction;
		private string				mMoveFolder;
		private string				mOutputFolder;
		private string				mJobCreator;
		// This member variable and the public accessor are used to support holding the last
		// frame of a sequence beyond the loop out point.
		private bool				mHoldLastFrame;

		#endregion
		
		#region Constructor, Clone

		public AltitudeMovieJob()
		{
			// Tag the job with the Altitude movie job type GUID and give its status an
			// AltitudeMovieJobStatusObject, whose Thumb holds an image.
			base.JobType = JobTypeGuids.AltitudeMovieJobGuid;
			base.Status.StatusObject = new AltitudeMovieJobStatusObject();
			// Holding the last frame is on by default; every other setting starts at its type
			// default until a setter changes it.
			mHoldLastFrame = true;
		}

		public override Job Clone()
		{
			// The copy starts from the constructor, so its type GUID, status object and
			// held-last-frame default are in place before being overwritten below.
			AltitudeMovieJob job = new AltitudeMovieJob();
			// Settings are copied through the public setters; those guarded by IsEditable take
			// effect only if the new job reports itself editable at this point.
			job.StartFile = mStartFile;

			job.JobId = mJobId;
			job.JobType = mJobTypeId;
			job.Name = mName;
			job.Priority = mPriority;
			job.Source = mSource;
			job.CreateGroup = mCreateGroup;
			job.CamioVirtualChannel = mCamioVirtualChannel;
			job.ExpirationDate = mExpirationDate;
			// GroupId copies the reference, so the clone and this job share one ArrayList and
			// edits to its items show in both.
			job.GroupId = mGroupId;
			job.StampFrames = mStampFrames;
			job.InvertFields = mInvertFields;
			job.JobFolder = mJobFolder;
			job.GroupDescription = mGroupDescription;
			job.AlphaCompression = mAlphaCompression;
			job.VideoCompression = mVideoCompression;
			job.AlphaInSeperateFile = mAlphaInSeperateFile;
			job.CompressionEnabled = mCompressionEnabled;
			job.StoreVideoAlphaSide = mStoreVideoAlphaSide;
			job.BitDepth = mBitDepth;
			job.Content = mContent;
			job.VStandard = mVideoStandard;
			job.ThumbnailFrame = mThumbnailFrame;
			job.LoopEnabled = mloopEnabled;
			job.LoopInFrame = mloopInFrame;
			job.LoopOutFrame = mloopOutFrame;
			job.AudioTrack = AudioTrack;
			job.SourceFileAction = mSourceFileAction;
			job.MoveFolder = mMoveFolder;
			job.OutputFolder = mOutputFolder;
			job.JobCreator = mJobCreator;
			job.HoldLastFrame = mHoldLastFrame;

			// Status and state are cloned last, after the settings, so what they hold replaces
			// what the constructor set on the copy.
			job.Status = mStatus.Clone();
			job.State = mState.Clone();

			return job;
		}

		#endregion
		#region Accessors

		[Category("Settings")]
		public string StartFile { get { return mStartFile; } set { if (this.IsEditable) mStartFile = value; } }
		[Category("Settings")]
		public string JobFolder { get { return mJobFolder; } set { if (this.IsEditable) mJobFolder = value; } }
		[Category("Settings")]
		public string GroupDescription { get { return mGroupDescription; } set { if (this.IsEditable) mGroupDescription = value; } }
		[Category("Settings")]
		public string CamioVirtualChannel { get { return mCamioVirtualChannel; } set { if (this.IsEditable) mCamioVirtualChannel = value; } }
		[Category("Settings")]
		public DateTime ExpirationDate { get { return mExpirationDate; } set { if (this.IsEditable) mExpirationDate = value; } }
		[Category("Settings")]
		public bool CreateGroup { get { return mCreateGroup; } set { if (this.IsEditable) mCreateGroup = value; } }
		[Category("Settings")]
		public bool StampFrames { get { return mStampFrames; } set { if (this.IsEditable) mStampFrames = value; } }
		[Category("Settings")]
		public bool InvertFields { get { return mInvertFields; } set { if (this.IsEditable) mInvertFields = value; } }
		/// <summary>
		/// The editor and serialization attributes let a designer edit the group id list item by
		/// item and serialize its contents rather than the reference.
		/// </summary>
		[Category("Settings")]
		[ReadOnly(false)]
		[Editor(typeof(CustomCollectionEditor), typeof(UITypeEditor))]
		[Description("This is an array of string")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ArrayList GroupId { get { return mGroupId; } set { if (this.IsEditable) mGroupId = value; } }
		/// <summary>
		/// From here to HoldLastFrame, apart from the four string settings further down, setters
		/// store the value with no IsEditable check.
		/// </summary>
		[Category("Settings")]
		public int AlphaCompression { get { return mAlphaCompression; } set { mAlphaCompression = value; } }
		[Category("Settings")]
		public int VideoCompression { get { return mVideoCompression; } set { mVideoCompression = value; } }
		[Category("Settings")]
		public bool AlphaInSeperateFile { get { return mAlphaInSeperateFile; } set { mAlphaInSeperateFile = value; } }
		[Category("Settings")]
		public bool CompressionEnabled { get { return mCompressionEnabled; } set { mCompressionEnabled = value; } }
		[Category("Settings")]
		public bool StoreVideoAlphaSide { get { return mStoreVideoAlphaSide; } set { mStoreVideoAlphaSide = value; } }
		[Category("Settings")]
		public AltitudeBitDepth BitDepth { get { return mBitDepth; } set { mBitDepth = value; } }
		[Category("Settings")]
		public ElementContent Content { get { return mContent; } set { mContent = value; } }
		[Category("Settings")]
		public VideoStandard VStandard { get { return mVideoStandard; } set { mVideoStandard = value; } }
		[Category("Settings")]
		public long ThumbnailFrame { get { return mThumbnailFrame; } set { mThumbnailFrame = value; } }
		[Category("Settings")]
		public bool LoopEnabled { get { return mloopEnabled; } set { mloopEnabled = value; } }
		[Category("Settings")]
		public int LoopInFrame { get { return mloopInFrame; } set { mloopInFrame = value; } }
		[Category("Settings")]
		public int LoopOutFrame { get { return mloopOutFrame; } set { mloopOutFrame = value; } }
		[Category("Settings")]
		public int AudioTrack { get { return mAudioTrack; } set { mAudioTrack = value; } }
		[Category("Settings")]
		public string SourceFileAction { get { return mSourceFileAction; } set { if (this.IsEditable) mSourceFileAction = value; } }
		[Category("Settings")]
		public string MoveFolder { get { return mMoveFolder; } set { if (this.IsEditable) mMoveFolder = value; } }
		[Category("Settings")]
		public string OutputFolder { get { return mOutputFolder; } set { if (this.IsEditable) mOutputFolder = value; } }
		[Category("Settings")]
		public string JobCreator { get { return mJobCreator; } set { if (this.IsEditable) mJobCreator = value; } }
		[Category("Settings")]
		public bool HoldLastFrame { get { return mHoldLastFrame; } set { mHoldLastFrame = value; } }

		#endregion
	}

	/// <summary>
	/// Status payload for a movie job, carrying a thumbnail image.
	/// </summary>
	public class AltitudeMovieJobStatusObject : StatusObject
	{
		#region Member objects

		protected System.Drawing.Image mThumb;

		#endregion

		#region Accessors

		public System.Drawing.Image Thumb { get { return mThumb; } set { mThumb = value; } }

		#endregion

		/// <summary>
		/// Builds a new status object with a clone of the thumbnail image when there is one; with
		/// no thumbnail the copy's Thumb stays null, and nothing else is copied here.
		/// </summary>
		public override StatusObject Clone()
		{
			AltitudeMovieJobStatusObject obj = new AltitudeMovieJobStatusObject();

			if (mThumb != null)
			{
				obj.Thumb = (System.Drawing.Image)mThumb.Clone();
			}
			
			return obj;
		}
	}
}
