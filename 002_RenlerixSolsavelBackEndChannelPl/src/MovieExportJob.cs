/*
 * Describes a serializable QuickTime export of a group's clip and the status object that carries
 * its thumbnail. The job holds the source video and key files, the output movie and folder, the
 * group IDs, and the video and audio settings. File settings and the group list can be replaced
 * only while the job is editable; the other settings can change at any time. Cloning the job gives
 * it its own group list, and cloning the status object gives it its own thumbnail image.
 */
using System;
using System.Collections;
using System.ComponentModel;
using Renlerix.Jobframework;
using Renlerix.Solsavel.Shared.RepositoryCommon;

namespace Renlerix.Solsavel.BackEnd.ChannelPlugIns.AltitudePlugIn
{
	/// <summary>
	/// A QuickTime export of a group's clip: the source video and key files, the movie to write
	/// and its codec, size, rate and audio settings. Its status object carries the thumbnail.
	/// </summary>
	[Serializable]
	public class MovieExportJob : Job
	{
		/// <summary>
		/// These strings start null, unlike the empty strings of GroupProxyJob.
		/// </summary>
		protected string mVideoFile, mAlphaFile, mOutputFile, mExportFolder, mGroupDescription;
		protected string mCodec, mCodecQuality, mAudioFormat;
		/// <summary>
		/// Starts as an empty list, so GroupId is null only if a caller sets null while the job is
		/// editable.
		/// </summary>
		protected ArrayList mGroupId = new ArrayList();
		protected ElementContent mContent;
		protected VideoStandard mVideoStandard;
		protected long mWidth, mHeight, mFrequency;
		protected double mExportFrameRate;
		protected FieldData mFieldInfo;
		protected bool mExportAlpha;
		protected short mSampleSize, mAudioChannels;

		public MovieExportJob() : base()
		{
			JobType = JobTypeGuids.MovieExportJobGuid;
			// Status starts with a thumbnail-carrying status object whose Thumb is null until
			// something sets it.
			Status.StatusObject = new MovieExportJobStatusObject();
		}

		public override Job Clone()
		{
			MovieExportJob job = (MovieExportJob)base.Clone();
			// Replaces the copy's group list with a shallow copy of this one. The IDs are shared,
			// but adding or removing IDs on one job leaves the other's list as it was.
			job.mGroupId = (ArrayList)mGroupId.Clone();
			return job;
		}

		[Category("File Settings")]
		public string VideoFile { get { return mVideoFile; } set { if (IsEditable) mVideoFile = value; } }
		[Category("File Settings")]
		public string AlphaFile { get { return mAlphaFile; } set { if (IsEditable) mAlphaFile = value; } }
		[Category("File Settings")]
		public string OutputFile { get { return mOutputFile; } set { if (IsEditable) mOutputFile = value; } }
		[Category("File Settings")]
		public string ExportFolder { get { return mExportFolder; } set { if (IsEditable) mExportFolder = value; } }
		/// <summary>
		/// Only replacing the list checks IsEditable; the getter returns the list itself, not a
		/// copy.
		/// </summary>
		[Browsable(false)]
		public ArrayList GroupId { get { return mGroupId; } set { if (IsEditable) mGroupId = value; } }
		public string GroupDescription { get { return mGroupDescription; } set { mGroupDescription = value; } }
		public ElementContent Content { get { return mContent; } set { mContent = value; } }
		public VideoStandard VStandard { get { return mVideoStandard; } set { mVideoStandard = value; } }

		[Category("Video Settings")]
		public string Codec { get { return mCodec; } set { mCodec = value; } }
		[Category("Video Settings")]
		public string CodecQuality { get { return mCodecQuality; } set { mCodecQuality = value; } }
		[Category("Video Settings")]
		public long Width { get { return mWidth; } set { mWidth = value; } }
		[Category("Video Settings")]
		public long Height { get { return mHeight; } set { mHeight = value; } }
		[Category("Video Settings")]
		public double ExportFrameRate { get { return mExportFrameRate; } set { mExportFrameRate = value; } }
		[Category("Video Settings")]
		public FieldData FieldInfo { get { return mFieldInfo; } set { mFieldInfo = value; } }
		[Category("Video Settings")]
		public bool ExportAlpha { get { return mExportAlpha; } set { mExportAlpha = value; } }

		[Category("Audio Settings")]
		public string AudioFormat { get { return mAudioFormat; } set { mAudioFormat = value; } }
		[Category("Audio Settings")]
		public long Frequency { get { return mFrequency; } set { mFrequency = value; } }
		[Category("Audio Settings")]
		public short SampleSize { get { return mSampleSize; } set { mSampleSize = value; } }
		[Category("Audio Settings")]
		public short AudioChannels { get { return mAudioChannels; } set { mAudioChannels = value; } }
	}

	/// <summary>
	/// The status part of a movie export (and of the proxy jobs): the latest thumbnail.
	/// </summary>
	[Serializable]
	public class MovieExportJobStatusObject : StatusObject
	{
		protected System.Drawing.Image mThumb;

		public System.Drawing.Image Thumb { get { return mThumb; } set { mThumb = value; } }

		public override StatusObject Clone()
		{
			// Builds a fresh status object rather than calling the base Clone, and copies only the
			// thumbnail.
			MovieExportJobStatusObject obj = new MovieExportJobStatusObject();
			// Image.Clone gives the copy its own image, so disposing either thumbnail leaves the
			// other usable. With no thumbnail, the copy's Thumb stays null.
			if (mThumb != null)
				obj.Thumb = (System.Drawing.Image)mThumb.Clone();
			return obj;
		}
	}
}
