/*
 * A record control panel that builds its audio and video option controls from a record controller
 * and configuration path, offers setters for video compression, and adds audio sample settings to
 * the record arguments. Start and stop calls made off the UI thread are re-posted to it with
 * BeginInvoke before the base class runs. Starting copies the bundle's frame rate to the time
 * display first, and stopping refreshes the video options list item afterwards.
 */
using Renlerix.Solsavel.Shared.ChannelPlugIn;
using System.Windows.Forms;
using Renlerix.Utility.Logging;

namespace Renlerix.Solsavel.BackEnd.ChannelPlugIns.AltitudePlugIn
{
	public class AltitudeRecordControl : RecordControl
	{
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Empty constructor for WinForms designer
		/// </summary>
		public AltitudeRecordControl()
		{
			InitializeComponent();
			// The designer constructor sets only an empty ID and leaves the controller and option
			// controls unset.
			mID = string.Empty;
		}

		public AltitudeRecordControl(IRecordController theController, string theID, 
			string theConfigurationFilePath)
		{
			InitializeComponent();
			mConfigurationPath = theConfigurationFilePath;
			mID = theID;
			mRecordController = theController;
			mAudioControl = new AltitudeAudioRecordOptions();
			AltitudeVideoOptions videoOptions = new AltitudeVideoOptions();
			// The as-cast yields null if the record info is not an AltitudeRecordBundle, and that
			// null is what SetupRecordControl receives.
			videoOptions.SetupRecordControl(mRecordController.RecordInfo 
				as AltitudeRecordBundle);
			mVideoControl = new AltitudeVideoRecordOptions(
				AltitudeChannelDefiner.Instance.MaxVideoRecordElements, videoOptions);

			AddControls();
		}

		/// <summary>
		///  Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

	
		/// <summary>
		/// Sets the Altitude compression bitrate
		/// </summary>
		public int CompressionRate
		{
			set
			{
				((AltitudeVideoRecordOptions) mVideoControl).DataRate  = value;
			}
		}

		/// <summary>
		/// Sets whether to apply the compression bitrate when recording
		/// </summary>
		public bool CompressVideo
		{
			set
			{
				((AltitudeVideoRecordOptions) mVideoControl).CompressVideo = value;
			}
		}

		protected override ChannelRecordArgs CreateRecordArgs()
		{
			// Wraps the base arguments and adds the sample width and converter flag read from the
			// audio options control.
			AltitudeRecordArgs args = new AltitudeRecordArgs(base.CreateRecordArgs());
			args.SampleWidth = ((AltitudeAudioRecordOptions)mAudioControl).SampleWidth;
            args.DisableSampleConverter = ((AltitudeAudioRecordOptions)mAudioControl).DisableConverter;
			return args;
		}

		public override void StartRecord()
		{
			if (InvokeRequired)
			{
				EmptyDelegate emp = new EmptyDelegate(StartRecord);
				// BeginInvoke queues the call on the UI thread and returns at once, so the caller
				// does not wait for recording to start.
				BeginInvoke(emp);
				return;
			}

			AltitudeRecordBundle bundle = mRecordController.RecordInfo as AltitudeRecordBundle;
			mGeneralControl.TimeDisplay.FrameRate = bundle.FrameRate;
			base.StartRecord();
		}

		public override void StopRecord()
		{
			if (InvokeRequired)
			{
				EmptyDelegate emp = new EmptyDelegate(StopRecord);
				BeginInvoke(emp);
				return;
			}

			base.StopRecord();
			((AltitudeVideoRecordOptions) mVideoControl).TriggerUpdateListItem();
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// AltitudeRecordControl
			// 
			this.Name = "AltitudeRecordControl";
		}
		#endregion

	}
}
