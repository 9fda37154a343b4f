/*
 * Describes one export of an element group to an image sequence folder: the video and alpha source
 * files, group ID and description, content type, video standard, loop points and field data.
 * ImageExportJobProcessor.CreateExportJob fills it in, and the processor reads it when the job
 * runs. Clone copies it through the properties and clones Status and State. The nested status
 * object carries a thumbnail that is copied image by image.
 */
using System.Collections;
using System.ComponentModel;
using System.Drawing;

using Renlerix.Jobframework;
using Renlerix.Solsavel.Shared.RepositoryCommon;

namespace Renlerix.Solsavel.BackEnd.ChannelPlugIns.AltitudePlugIn
{
	/// <summary>
	/// Summary description for ImageExportJob.
	/// </summary>
	[System.Serializable]
	public class ImageExportJob : Job
	{
		protected string mVideoFile, mAlphaFile, mJobFolder, mSequenceFolder, mGroupDescription;
		protected ArrayList mGroupId;
		protected ElementContent mContent;

		protected VideoStandard mVideoStandard;
		protected bool mloopEnabled;
		protected int mloopInFrame,mloopOutFrame;
		
		
		/// <summary>
		/// Passed to the importer as text through ToString when the export is configured.
		/// </summary>
		protected FieldData fieldInfo;

	  

		/// <summary>
		/// Gives the job its type GUID, which the processor matches when polling, and a status
		/// object that can hold a thumbnail.
		/// </summary>
		public ImageExportJob()
		{
			JobType = JobTypeGuids.ImageExportJobGuid; 
			Status.StatusObject = new ImageExportJobStatusObject();
		}

		public override Job Clone()
		{
			// Values pass through the property setters, so the IsEditable-guarded ones reach the
			// clone only if the new job is editable; the GroupId ArrayList is shared, not copied.
			ImageExportJob clone = new ImageExportJob();

			clone.JobId = mJobId;
			clone.JobType = mJobTypeId;
			clone.Name = mName;
			clone.Priority = mPriority;
			clone.Source = mSource;
			clone.VideoFile = mVideoFile;
			clone.AlphaFile = mAlphaFile;
			clone.GroupId = mGroupId;

			clone.JobFolder = mJobFolder;
			clone.GroupDescription = mGroupDescription;
			clone.Content = mContent;
			clone.VStandard = mVideoStandard;
			clone.LoopEnabled = mloopEnabled;
			clone.LoopInFrame = mloopInFrame;
			clone.LoopOutFrame = mloopOutFrame;
			clone.SequenceFolder = mSequenceFolder;
			clone.FieldInfo = fieldInfo;

			clone.Status = mStatus.Clone();
			clone.State = mState.Clone();
			return clone;
		}

        /// <summary>
        /// The file, folder, description and group ID setters ignore new values unless IsEditable
        /// is true.
        /// </summary>
        [Category("Settings")]
		public string VideoFile
		{
			get { return mVideoFile; }
			set 
			{
				if( IsEditable )
					mVideoFile = value;
			}
		}

        [Category("Settings")]
		public string AlphaFile
		{
			get { return mAlphaFile; }
			set 
			{
				if( IsEditable )
					mAlphaFile = value;
			}
		}

		[Category("Settings")]
		public string JobFolder
		{
			get { return mJobFolder; }
			set
			{
				if( IsEditable )
					mJobFolder = value;
			}
		}

		[Category("Settings")]
		public string GroupDescription
		{
			get { return mGroupDescription; }
			set
			{
				if( IsEditable )
					mGroupDescription = value;
			}
		}

		[Category("Settings")]
		public ArrayList GroupId
		{
			get { return mGroupId; }
			set
			{
				if( IsEditable )
					mGroupId = value;
			}
		}
		
		/// <summary>
		/// Content, standard, loop and field settings can be changed at any time.
		/// </summary>
		[Category("Settings")]
		public ElementContent Content
		{
			get {return mContent; }
			set { mContent = value; }
		}

		[Category("Settings")]
		public VideoStandard VStandard
		{
			get { return mVideoStandard; }
			set { mVideoStandard = value; }
		}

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
		
		[Category("Settings")]
		public string SequenceFolder
		{
			get { return mSequenceFolder; }
			set
			{
				if( IsEditable )
					mSequenceFolder = value;
			}
		}

		[Category("Settings")]
		public FieldData FieldInfo
		{
			get { return fieldInfo; }
			set { fieldInfo = value; } 
		}


		/// <summary>
		/// Holds the status of an ImageExportJob
		/// </summary>
		[System.Serializable]
		public class ImageExportJobStatusObject : Renlerix.Jobframework.StatusObject
		{
			//Image object to hold the thumb
			protected Image mThumb;

			public Image Thumb
			{
				get { return mThumb; }
				set { mThumb = value; }
			}
			/// <summary>
			/// Copies the thumbnail with Image.Clone so each status has its own image; a null
			/// thumbnail stays null.
			/// </summary>
			public override StatusObject Clone()
			{
				ImageExportJobStatusObject clone = new ImageExportJobStatusObject();
				if (mThumb != null)
				{
					clone.Thumb = (Image)mThumb.Clone();
				}
				return clone;
			}
		}
	}
}
