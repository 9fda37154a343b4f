/*
 * Holds the settings for one Altitude ingest as a serializable Job: source start and end files,
 * target group details, compression and alpha options, loop points, and what to do with the source
 * file afterwards. The constructor tags the job with its type GUID and gives it a status object
 * that can carry a thumbnail. Clone builds a new job through the public properties and clones
 * Status and State, so the copy has its own status. Reference-typed settings such as the GroupId
 * list are shared between the two jobs.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using ALTITUDEIMPORTERLib;
using Renlerix.Jobframework;
using Renlerix.Solsavel.Shared.RepositoryCommon;

namespace Renlerix.Solsavel.BackEnd.ChannelPlugIns.AltitudePlugIn
{
	/// <summary>
	/// Job object for Altitude ingests.
	/// </summary>
	[Serializable]
	public class AltitudeIngestJob : Job
	{
		/// <summary>
		/// Marks the job as user selected and holds the last frame by default; every other setting
		/// starts at its type's default until set.
		/// </summary>
		public AltitudeIngestJob()
		{
			JobType = JobTypeGuids.AltitudeIngestJobGuid;
			Status.StatusObject = new AltitudeIngestJobStatusObject();
            mJobCreator = "User Selected Ingest";

			mHoldLastFrame = true;
		}

		/// <summary>
		/// Clone of the job with a shallow copy
		/// </summary>
		/// <returns>Cloned Job</returns>
		public override Job Clone()
		{
			// Every setting is copied through its property setter, so the IsEditable-guarded ones
			// reach the clone only if IsEditable holds on the new job.
			AltitudeIngestJob retval = new AltitudeIngestJob();

			retval.JobId = mJobId;
			retval.JobType = mJobTypeId;
			retval.Name = mName;
			retval.Priority = mPriority;
			retval.Source = mSource;

			retval.StartFile = mStartFile;
			retval.EndFile = mEndFile;
			
			retval.CreateGroup = mCreateGroup;
			retval.CamioVirtualChannel = mCamioVirtualChannel;
			retval.ExpirationDate = mExpirationDate;
			// Only the ArrayList reference is assigned, so the clone and this job share one
			// GroupId list and changes to its items show in both.
			retval.GroupId = mGroupId;
			retval.StampFrames = mStampFrames;
			retval.InvertFields = mInvertFields;
			retval.JobFolder = mJobFolder;
			retval.GroupDescription = mGroupDescription;

			retval.AlphaCompression = mAlphaCompression;
			retval.VideoCompression = mVideoCompression;
			retval.AlphaInSeperateFile = mAlphaInSeperateFile;
			retval.CompressionEnabled = mCompressionEnabled;
			retval.StoreVideoAlphaSide = mStoreVideoAlphaSide;
			retval.BitDepth = mBitDepth;
			retval.Content = mContent;
			retval.VStandard = mVideoStandard;
			retval.ThumbnailFrame = mThumbnailFrame;

            retval.LoopEnabled = mloopEnabled;
            retval.LoopInFrame = mloopInFrame;
            retval.LoopOutFrame = mloopOutFrame;

            retval.SourceFileAction = mSourceFileAction;
            retval.MoveFolder = mMoveFolder;
            retval.OutputFolder = mOutputFolder;

            retval.JobCreator = mJobCreator;

            retval.HoldLastFrame = mHoldLastFrame;

            // Status and State are cloned rather than shared, so progress written to the copy does
            // not touch this job.
            retval.Status = mStatus.Clone();
			retval.State = mState.Clone();
			return retval;
		}

		// Data members
		protected string		mStartFile;
		protected string		mEndFile;
		protected string		mJobFolder;
		protected string		mGroupDescription;
		protected string		mCamioVirtualChannel;
		protected DateTime		mExpirationDate;
		protected bool			mCreateGroup;
		protected bool			mStampFrames;
		protected bool			mInvertFields;
		/// <summary>
		/// User-defined group IDs, edited in the property grid as a collection of strings.
		/// </summary>
		protected ArrayList		mGroupId;
		protected int			mAlphaCompression;
		protected int			mVideoCompression;
		protected bool			mAlphaInSeperateFile;
		protected bool			mCompressionEnabled;
		protected bool			mStoreVideoAlphaSide;
		protected AltitudeBitDepth	mBitDepth;
		protected ElementContent		mContent;
		protected VideoStandard		mVideoStandard;
		protected long			mThumbnailFrame;

  
        // Sequence Loop Info
        private bool mloopEnabled;
        protected int mloopInFrame;
        protected int mloopOutFrame;

        // SourceFile Management variables
        private string mSourceFileAction;
        private string mMoveFolder;
        private string mOutputFolder;
        
        private string mJobCreator;
        
        // Determines if hold last frame.
        private bool mHoldLastFrame;

		#region Properties

		/// <summary>
		/// Setters in this group change the field only while IsEditable is true and otherwise drop
		/// the value without error.
		/// </summary>
		[Category("Settings")]
		public string StartFile
		{
			get {return mStartFile;}
			set
			{
				if(IsEditable)
					mStartFile = value;
			}
		}

		[Category("Settings")]
		public string EndFile
		{
			get {return mEndFile;}
			set
			{
				if(IsEditable)
					mEndFile = value;
			}
		}

		[Category("Settings")]
		public string JobFolder
		{
			get {return mJobFolder;}
			set
			{
				if(IsEditable)
					mJobFolder = value;
			}
		}

		[Category("Settings")]
		public string GroupDescription
		{
			get {return mGroupDescription;}
			set
			{
				if(IsEditable)
					mGroupDescription = value;
			}
		}

		[Category("Settings")]
		public string CamioVirtualChannel
		{
			get {return mCamioVirtualChannel;}
			set
			{
				if(IsEditable)
					mCamioVirtualChannel = value;
			}
		}
 
		[Category("Settings")]
		public DateTime ExpirationDate
		{
			get {return mExpirationDate;}
			set
			{
				if(IsEditable)
					mExpirationDate = value;
			}
		}

		[Category("Settings")]
		public bool CreateGroup
		{
			get {return mCreateGroup;}
			set
			{
				if(IsEditable)
					mCreateGroup = value;
			}
		}

		[Category("Settings")]
		public bool StampFrames
		{
			get {return mStampFrames;}
			set
			{
				if(IsEditable)
					mStampFrames = value;
			}
		}

		[Category("Settings")]
		public bool InvertFields
		{
			get {return mInvertFields;}
			set
			{
				if(IsEditable)
					mInvertFields = value;
			}
		}

		/// <summary>
		/// These attributes let a PropertyGrid edit the list with CustomCollectionEditor, and make
		/// designer serialization write the list's items rather than the reference.
		/// </summary>
		[Category("Settings"), ReadOnly(false)]
		[Description("This is an array of string")]
		[Editor(typeof(CustomCollectionEditor), typeof(UITypeEditor))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ArrayList GroupId
		{
			get {return mGroupId;}
			set
			{
				if(IsEditable)
					mGroupId = value;
			}
		}
		/// <summary>
		/// From here the setters assign without checking IsEditable, so compression, bit depth,
		/// content, standard and thumbnail frame can be changed at any time.
		/// </summary>
		[Category("Settings")]
		public int AlphaCompression
		{
			get {return mAlphaCompression;}
			set { mAlphaCompression = value;}
		}
		[Category("Settings")]
		public int VideoCompression
		{
			get {return mVideoCompression;}
			set { mVideoCompression = value;}
		}
		[Category("Settings")]
		public bool AlphaInSeperateFile
		{
			get {return mAlphaInSeperateFile;}
			set { mAlphaInSeperateFile = value;}
		}
		[Category("Settings")]
		public bool CompressionEnabled
		{
			get {return mCompressionEnabled;}
			set { mCompressionEnabled = value;}
		}
		[Category("Settings")]
		public bool StoreVideoAlphaSide
		{
			get {return mStoreVideoAlphaSide;}
			set { mStoreVideoAlphaSide = value;}
		}
		[Category("Settings")]
		public AltitudeBitDepth BitDepth
		{
			get {return mBitDepth;}
			set { mBitDepth = value;}
		}
		[Category("Settings")]
		public ElementContent Content
		{
			get {return mContent;}
			set { mContent = value;}
		}
		[Category("Settings")]
		public VideoStandard VStandard
		{
			get {return mVideoStandard;}
			set { mVideoStandard = value;}
		}
		[Category("Settings")]
		public long ThumbnailFrame
		{
			get {return mThumbnailFrame;}
			set { mThumbnailFrame = value;}
		}
		#endregion

        /// <summary>
        /// Loop settings, like the block above, ignore IsEditable.
        /// </summary>
        [Category("Settings")]
        public bool LoopEnabled
        {
            get { return mloopEnabled; }
            set { mloopEnabled = value; }
        }
        [Category("Settings")]
        public int LoopInFrame
        {
            get { return mloopInFrame; }
            set { mloopInFrame = value; }
        }

        [Category("Settings")]
        public int LoopOutFrame
        {
            get { return mloopOutFrame; }
            set { mloopOutFrame = value; }
        }

        #region SourceFile Management Properties

        /// <summary>
        /// Source file handling is guarded by IsEditable again; the values are plain strings with
        /// no checking here.
        /// </summary>
        [Category("Settings")]
        public string SourceFileAction
        {
            get { return mSourceFileAction; }
            set
            {
                if (IsEditable)
                    mSourceFileAction = value;
            }
        }

        [Category("Settings")]
        public string MoveFolder
        {
            get { return mMoveFolder; }
            set
            {
                if (IsEditable)
                    mMoveFolder = value;
            }
        }

        [Category("Settings")]
        public string OutputFolder
        {
            get { return mOutputFolder; }
            set
            {
                if (IsEditable)
                    mOutputFolder = value;
            }
        }
        #endregion

        [Category("Settings")]
        public string JobCreator
        {
            get { return mJobCreator; }
            set
            {
                if (IsEditable)
                    mJobCreator = value;
            }
        }

        /// <summary>
        /// Sets if hold last frame for ingest.
        /// </summary>
        [Category("Settings")]
        public bool HoldLastFrame
        {
            // Unlike JobCreator, this setter ignores IsEditable.
            get { return mHoldLastFrame;}
            set 
            {
                mHoldLastFrame = value;
            }
        }
	}


	/// <summary>
	/// Status payload for an ingest job; it carries only an optional thumbnail image.
	/// </summary>
	[Serializable]
	public class AltitudeIngestJobStatusObject : StatusObject
	{
		public AltitudeIngestJobStatusObject()
		{
		}

		protected Image mThumb;

		public Image Thumb
		{
			get{ return mThumb;}
			set{ mThumb = value;}
		}

		/// <summary>
		/// Only the thumbnail is carried over, and it is copied with Image.Clone so the two status
		/// objects never share one image; a null thumbnail stays null.
		/// </summary>
		public override StatusObject Clone()
		{
			AltitudeIngestJobStatusObject retval = new AltitudeIngestJobStatusObject();
			if(mThumb != null)
				retval.Thumb = (Image) mThumb.Clone();
			return retval;
		}
	}
}
