/*
 * Describes a serializable job that turns a group's video proxy into a preview proxy file,
 * carrying the group ID and the preview audio settings. Its status holds a movie-export status
 * object, and the two file paths can change only while the job is editable.
 */
using System;
using System.ComponentModel;
using Renlerix.Jobframework;

namespace Renlerix.Solsavel.BackEnd.ChannelPlugIns.AltitudePlugIn
{
	/// <summary>
	/// A group's preview proxy: the video proxy it starts from, the proxy file to write, the
	/// group's label and the preview audio format.
	/// </summary>
	[Serializable]
	public class GroupProxyJob : Job
	{
		/// <summary>
		/// The paths and group ID start empty rather than null; the audio format starts null.
		/// </summary>
		protected string mVideoProxyFile = String.Empty;
		protected string mOutputFile = String.Empty;
		protected string mGroupID = String.Empty;
		protected string mAudioFormat;
		protected short mAudioChannels, mSampleSize;
		protected long mFrequency;

		public GroupProxyJob() : base()
		{
			JobType = JobTypeGuids.GroupProxyJobGuid;
			Status.StatusObject = new MovieExportJobStatusObject();
		}

		/// <summary>
		/// A write while IsEditable is false is dropped without an error, and the old path stays.
		/// </summary>
		[Category("File Settings")]
		public string VideoProxyFile { get { return mVideoProxyFile; } set { if (IsEditable) mVideoProxyFile = value; } }
		[Category("File Settings")]
		public string OutputFile { get { return mOutputFile; } set { if (IsEditable) mOutputFile = value; } }
		[Browsable(false)]
		public string GroupID { get { return mGroupID; } set { mGroupID = value; } }
		[Category("Audio Settings")]
		public string AudioFormat { get { return mAudioFormat; } set { mAudioFormat = value; } }
		[Category("Audio Settings")]
		public short AudioChannels { get { return mAudioChannels; } set { mAudioChannels = value; } }
		[Category("Audio Settings")]
		public long Frequency { get { return mFrequency; } set { mFrequency = value; } }
		[Category("Audio Settings")]
		public short SampleSize { get { return mSampleSize; } set { mSampleSize = value; } }
	}
}
