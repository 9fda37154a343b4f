/*
 * Shows and edits one channel's Altitude plug-in settings and reports every user change to the
 * owner through parameterless events. The owner writes values in through string, number and flag
 * properties, and reads them back either as text or as enum values. The enum values are found by
 * position in the lists the constructor loaded into each combo box. Most control handlers raise
 * their matching event only when a subscriber is attached, and some also enable, disable or hide
 * related controls. Each slider is kept in step with its numeric box in both directions. The
 * constructor reads a system type from a licensing reader and uses it to choose which video
 * standards both format lists offer.
 */
using System;
using Renlerix.Solsavel.Shared.ChannelPlugIn;
using System.Windows.Forms;
using System.ComponentModel;

namespace Renlerix.Solsavel.BackEnd.ChannelPlugIns.AltitudePlugIn
{
	/// <summary>
	/// The UserControl used to display and edit Altitude channel plug-in
	/// configuration data.
	/// </summary>
	public class AltitudePlugInConfigControl : System.Windows.Forms.UserControl
	{
        /// <summary>
        /// Range of the genlock timing sliders and numeric boxes. The constructor also uses the
        /// nominal values as their start position, and the Default button restores them.
        /// </summary>
        public const int NomGenlockHorizontalTiming = 0;
        public const int NomGenlockVerticalTiming   = 0;
        public const int MaxGenlockHorizontalTiming = 4095;
        public const int MaxGenlockVerticalTiming   = 2047;

        /// <summary>
        /// Lower bounds of the VGA scale and position controls. The constructor applies them, and
        /// the Vga property setters check against them.
        /// </summary>
        public const int MinVgaHorizontalScale      = 0;
        public const int MinVgaHorizontalPosition   = 0;
        public const int MinVgaVerticalPosition     = 0;

        public const int NomVgaHorizontalPosition   = 128;
        public const int NomVgaVerticalPosition     = 128;
        public const int MaxVgaHorizontalScale      = 256;
        public const int MaxVgaHorizontalPosition   = 255;
        public const int MaxVgaVerticalPosition     = 255;

        /// <summary>
        /// Matches the initial value of the poller duration numeric box, which allows 30 to 1000
        /// ms.
        /// </summary>
        public const int DefaultProxyPollerDuration = 100;

		/// <summary>
		/// Compared against SystemTypes values cast to int. It is -1 when the licensing read fails,
		/// which falls into the default branch and offers every video standard.
		/// </summary>
		protected int mSystemType;
		/// <summary>
		/// Read together with mSystemType. When the channel count is 1, the transition mode box is
		/// hidden for HD formats unless it is already checked.
		/// </summary>
		protected int mNumChannels;

		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.CheckBox cbEnableKeyer;
		private System.Windows.Forms.Button btnResetHardware;
		private System.Windows.Forms.Label lblVideoFormat;
		private System.Windows.Forms.ComboBox cbVideoFormats;
		private System.Windows.Forms.GroupBox gbReference;
		private System.Windows.Forms.GroupBox gbSDIOutput;
		private System.Windows.Forms.Label lblOutput1Source;
		private System.Windows.Forms.Label lblOutput2Source;
		private System.Windows.Forms.ComboBox cbOutput1Source;
		private System.Windows.Forms.ComboBox cbOutput2Source;
		private System.Windows.Forms.GroupBox gbDownconverter;
		private System.Windows.Forms.Label lblDownconverterSource;
		private System.Windows.Forms.ComboBox cbDownconverterSource;
		private System.Windows.Forms.Label lblDownconverterVideoFormat;
		private System.Windows.Forms.ComboBox cbDownconverterVideoFormats;
		private System.Windows.Forms.Label lblDownconverterRasterMode;
		private System.Windows.Forms.ComboBox cbDownconverterRasterModes;
		private System.Windows.Forms.Label lblReferenceSource;
		private System.Windows.Forms.ComboBox cbReferenceSource;
		private System.Windows.Forms.GroupBox gbTimingControls;
		private System.Windows.Forms.Label lblHorizontalTiming;
		private System.Windows.Forms.Label lblVerticalTiming;
		private System.Windows.Forms.Button btnDefault;
		private System.Windows.Forms.Timer tLockStatusUpdate;
		private System.Windows.Forms.Label lblSystemLockStatus;
		private System.Windows.Forms.Label lblHorizontalLockStatus;
		private System.Windows.Forms.Label lblVerticalLockStatus;
		private Renlerix.Utility.LEDControl LEDSystemLock;
		private Renlerix.Utility.LEDControl LEDHorizontalLock;
		private Renlerix.Utility.LEDControl LEDVerticalLock;
		private System.Windows.Forms.GroupBox gbVgaOutput;
		private System.Windows.Forms.ComboBox cbFrameFactor;
		private System.Windows.Forms.Label lblFrameFactor;
        private System.Windows.Forms.RadioButton rbRGBMode;
		private System.Windows.Forms.RadioButton rbYUVMode;
        private System.Windows.Forms.Label lblVerticalPosition;
		private System.Windows.Forms.Label lblHorizontalPosition;
		private System.Windows.Forms.Label lblHorizontalScale;
		private System.Windows.Forms.CheckBox ckbEnableProxy;
		private System.Windows.Forms.NumericUpDown nudProxyPollerDuration;
		private System.Windows.Forms.Label lblDurationUnit;
		private System.Windows.Forms.ComboBox cbProxySource;
        private ComboBox cbVgaSource;
        private Label lblVgaSource;
		private NumericUpDown nudDefaultCompressionRate;
		private Label lblDefaultCompressionRate;
		private ComboBox cbDefaultVideoFormats;
		private Label lblDefaultVideoFormat;
		private CheckBox cbDefaultCompressVideo;
		private Renlerix.TimeCode.TimeCodeEditor tceRecordPreallocate;
		private Label lblRecordPreallocate;
		private NumericUpDown nudHorizontalScale;
		private NumericUpDown nudHorizontalPosition;
		private NumericUpDown nudVerticalPosition;
		private TrackBar trkVerticalPosition;
		private TrackBar trkHorizontalPosition;
		private TrackBar trkHorizontalScale;
		private TrackBar trkVerticalTiming;
		private TrackBar trkHorizontalTiming;
		private NumericUpDown nudHorizontalTiming;
		private NumericUpDown nudVerticalTiming;
		private CheckBox chkTransitionMode;
        private CheckBox chkSwitchToLiveOption;
        private Label lblIngestThumbnailFrame;
        private TimeCode.TimeCodeEditor tceIngestThumbnailFrame;
        private CheckBox chkGraphicsDisabled;
        private GroupBox grpDefaultDialogSettings;
        private GroupBox grpBehaviorSettings;
        private Label lblVideoReadAlgorithm;
        private ComboBox cbVideoReadAlgorithms;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Each event is raised only when it has a subscriber. Values are not passed, so
		/// subscribers read them back through the properties.
		/// </summary>
		public event EmptyDelegate ResetHardwareEvent;
		public event EmptyDelegate ReferenceSourceChangedEvent;
		public event EmptyDelegate VideoStandardChangedEvent;
		public event EmptyDelegate Output1SourceChangedEvent;
		public event EmptyDelegate Output2SourceChangedEvent;
		public event EmptyDelegate DownconverterVideoStandardChangedEvent;
		public event EmptyDelegate DownconverterSourceChangedEvent;
		public event EmptyDelegate DownconverterRasterModeChangedEvent;
		public event EmptyDelegate HorizontalTimingChangedEvent;
		public event EmptyDelegate VerticalTimingChangedEvent;
		public event EmptyDelegate HorizontalScaleChangedEvent;
		public event EmptyDelegate HorizontalPositionChangedEvent;
		public event EmptyDelegate VerticalPositionChangedEvent;
		public event EmptyDelegate FrameFactorChangedEvent;
		public event EmptyDelegate VgaOutputModeChangedEvent;
        public event EmptyDelegate VgaSourceChangedEvent;
        public event EmptyDelegate UpdateLockStatusEvent;
		public event EmptyDelegate EnableKeyerChangedEvent;
		public event EmptyDelegate EnableProxyEvent;
		public event EmptyDelegate ProxyPollerDurationChangedEvent;
		public event EmptyDelegate ProxySourceChangedEvent;
		public event EmptyDelegate CompressionRateChangedEvent;
		public event EmptyDelegate DefaultVideoStandardChangedEvent;
		public event EmptyDelegate DefaultCompressVideoChangedEvent;
		public event EmptyDelegate RecordPreallocateChangedEvent;
        public event EmptyDelegate SwitchToLiveOptionChangeEvent;
        public event EmptyDelegate IngestThumbnailFrameChangedEvent;
        public event EmptyDelegate GraphicsDisabledChangedEvent;
        public event EmptyDelegate VideoReadAlgorithmChangedEvent;

		/// <summary>
		/// The setter enables the poller duration box directly. Changing Checked also raises
		/// CheckedChanged, whose handler enables or disables the proxy source and switch-to-live
		/// boxes as well.
		/// </summary>
		public bool EnableProxy
		{
			get
			{
				return this.ckbEnableProxy.Checked;
			}
			set
			{
				this.ckbEnableProxy.Checked = value;
				if (value)
				{
					this.nudProxyPollerDuration.Enabled = true;
				}
				else
				{
					this.nudProxyPollerDuration.Enabled = false;
				}
			}
		}

        public bool ProxySwitchToLiveOption
        {
            get
            {
                return this.chkSwitchToLiveOption.Checked;
            }
            set
            {
                this.chkSwitchToLiveOption.Checked = value;
            }
        }

		public String ChannelName
		{
			get{ return this.lblName.Text;}
			set{ this.lblName.Text = value;}
		}

		public String DownconverterRasterMode
		{
			get{ return this.cbDownconverterRasterModes.Text;}
			set{ this.cbDownconverterRasterModes.Text = value;}
		}
		
		/// <summary>
		/// Maps the selected index into RasterModeList. This works because the constructor filled
		/// the combo box from that same array in the same order. With no selection, index -1
		/// throws.
		/// </summary>
		public RasterMode DownconverterRasterModeEnumValue
		{
			get{ return (RasterMode)RasterModeList[this.cbDownconverterRasterModes.SelectedIndex];}
		}

		public String DownconverterSource
		{
			get{ return this.cbDownconverterSource.Text;}
			set{ this.cbDownconverterSource.Text = value;}
		}

		/// <summary>
		/// The downconverter source combo box was filled from SourceList, so index 0 gives Key and
		/// index 1 gives Program.
		/// </summary>
		public VideoSource DownconverterSourceEnumValue
		{
			get{ return (VideoSource)SourceList[this.cbDownconverterSource.SelectedIndex];}
		}

		public String DownconverterVideoFormat
		{
			get{ return this.cbDownconverterVideoFormats.Text;}
			set{ this.cbDownconverterVideoFormats.Text = value;}
		}

		/// <summary>
		/// Relies on the downconverter format combo box holding DownconverterVideoStandardList in
		/// the same order.
		/// </summary>
		public VideoStandard DownconverterVideoFormatEnumValue
		{
			get{ return (VideoStandard)DownconverterVideoStandardList[this.cbDownconverterVideoFormats.SelectedIndex];}
		}
		
		public bool EnableKeyer
		{
			get{ return this.cbEnableKeyer.Checked;}
			set{ this.cbEnableKeyer.Checked = value;}
		}

		/// <summary>
		/// Starts or stops the one-second timer, whose ticks raise UpdateLockStatusEvent.
		/// </summary>
		public bool EnableTimer
		{
			set{ this.tLockStatusUpdate.Enabled = value;}
		}

		public String FrameFactor
		{
			get{ return this.cbFrameFactor.Text;}
			set{ this.cbFrameFactor.Text = value;}
		}

		/// <summary>
		/// Indexes VgaFrameFactorList by the frame factor combo box selection, so index 0 is Quad,
		/// 1 is Triple and 2 is Double.
		/// </summary>
		public VgaFrameFactor FrameFactorEnumValue
		{
			get{ return (VgaFrameFactor)VgaFrameFactorList[this.cbFrameFactor.SelectedIndex];}
		}

		/// <summary>
		/// Returns false whenever the box is hidden, even if it is checked. The video format
		/// handler hides it for HD formats on a single-channel system.
		/// </summary>
		public bool TransitionMode
		{
			get{ return this.chkTransitionMode.Visible && this.chkTransitionMode.Checked;}
			set{ chkTransitionMode.Checked = value;}
		}

        public long IngestThumbnailFrame
        {
            get
            {
                return this.tceIngestThumbnailFrame.Frame;
            }
            set
            {
                // Negative frame counts are stored as 0, so the editor never holds a value below
                // zero.
                if (value >= 0)
                {
                    this.tceIngestThumbnailFrame.Frame = value;
                }
                else
                {
                    this.tceIngestThumbnailFrame.Frame = 0;
                }
            }
        }

		/// <summary>
		/// True sets the horizontal lock LED's on color to yellow and false sets it to red. Whether
		/// the LED is lit is controlled elsewhere.
		/// </summary>
		public bool LEDHorizontalLockColor
		{
			set
			{
				if (value)
				{
					this.LEDHorizontalLock.OnColor = Renlerix.Utility.LEDControl.LEDColors.Yellow;
				}
				else
				{
					this.LEDHorizontalLock.OnColor = Renlerix.Utility.LEDControl.LEDColors.Red;
				}
			}
		}

		public String Output1Source
		{
			get{ return this.cbOutput1Source.Text;}
			// Setting Text on a drop-down list selects the item whose text matches. If nothing
			// matches, SelectedIndex stays -1 and Program, which is SourceList[1], is chosen
			// instead.
			set
            {
                this.cbOutput1Source.Text = value;
                if (this.cbOutput1Source.SelectedIndex < 0)
                {
                    this.cbOutput1Source.Text = this.SourceList[1].ToString();
                }
            }
		}

		public VideoSource Output1SourceEnumValue
		{
			get{ return (VideoSource)SourceList[this.cbOutput1Source.SelectedIndex];}
		}

		public String Output2Source
		{
			get{ return this.cbOutput2Source.Text;}
			// Same fallback as Output1Source, but the default here is Key, which is SourceList[0].
			set
            {
                this.cbOutput2Source.Text = value;
                if (this.cbOutput2Source.SelectedIndex < 0)
                {
                    this.cbOutput2Source.Text = this.SourceList[0].ToString();
                }
            }
		}

		public VideoSource Output2SourceEnumValue
		{
			get{ return (VideoSource)SourceList[this.cbOutput2Source.SelectedIndex];}
		}

		public int ProxyPollerDuration
		{
			get{ return (int)this.nudProxyPollerDuration.Value;}
			// Values outside the box's 30 to 1000 range are ignored rather than clamped, so the
			// previous value stays.
			set 
			{
				if (value >= nudProxyPollerDuration.Minimum && value <= nudProxyPollerDuration.Maximum)
				{
					this.nudProxyPollerDuration.Value = value;
				}
			}
		}

		public string ProxySource
		{
			get{ return this.cbProxySource.Text;}
			// An unmatched name falls back to Program, which is the first entry of
			// ProxySourceList.
			set 
            {
                this.cbProxySource.Text = value;
                if (this.cbProxySource.SelectedIndex < 0)
                {
                    this.cbProxySource.Text = this.ProxySourceList[0].ToString();
                }
            }
		}

		public VideoSource ProxySourceEnumValue
		{
			get{ return (VideoSource)ProxySourceList[this.cbProxySource.SelectedIndex];}
		}

		public long RecordPreallocate
		{
			get{ return this.tceRecordPreallocate.Frame; }
			// Clamps negative frame counts to 0, the same way as IngestThumbnailFrame.
			set
			{
				if (value >= 0)
				{
					this.tceRecordPreallocate.Frame = value;
				}
				else
				{
					this.tceRecordPreallocate.Frame = 0;
				
				}
			}
		}

		public int ReferenceHorizontalTime
		{
			get{ return this.trkHorizontalTiming.Value;}
			// Values outside 0 to 4095 are silently ignored. For example, 5000 leaves both
			// controls unchanged. Writing the numeric box raises its ValueChanged handler, which
			// also raises HorizontalTimingChangedEvent when the value actually changes.
			set
			{
				if (value >= 0 && value <= MaxGenlockHorizontalTiming)
				{
					this.trkHorizontalTiming.Value = value;
					this.nudHorizontalTiming.Value = value;
				}
			}
		}

		public string ReferenceSource
		{
			get{ return this.cbReferenceSource.Text;}
			// Timing controls are disabled while the free-run source is chosen, because the
			// comparison uses the enum's text. The selection change handler applies the same rule
			// when the user picks a source.
			set
			{
				this.cbReferenceSource.Text = value;
				if (value == GenlockSource.FreeRun.ToString())
				{
					this.gbTimingControls.Enabled = false;
				}
				else
				{
					this.gbTimingControls.Enabled = true;
				}
			}
		}

		public int ReferenceVerticalTime
		{
			get{ return this.trkVerticalTiming.Value;}
			set
			{
				// Accepts 0 to 2047. Anything outside that range is dropped without changing the
				// slider or the numeric box.
				if (value >= 0 && value <= MaxGenlockVerticalTiming)
				{
					this.trkVerticalTiming.Value = value;
					this.nudVerticalTiming.Value = value;
				}
			}
		}

		public GenlockSource ReferenceSourceEnumValue
		{
			// Indexes GenlockSourceList, where FreeRun is the last of the four entries.
			get{ return (GenlockSource)GenlockSourceList[cbReferenceSource.SelectedIndex];}
		}

		/// <summary>
		/// True shows the system lock LED as yellow when on, and false shows it as red.
		/// </summary>
		public bool LEDSystemLockColor
		{
			set
			{
				if (value)
				{
					this.LEDSystemLock.OnColor = Renlerix.Utility.LEDControl.LEDColors.Yellow;
				}
				else
				{
					this.LEDSystemLock.OnColor = Renlerix.Utility.LEDControl.LEDColors.Red;
				}
			}
		}

		/// <summary>
		/// True shows the vertical lock LED as yellow when on, and false shows it as red.
		/// </summary>
		public bool LEDVerticalLockColor
		{
			set
			{
				if (value)
				{
					this.LEDVerticalLock.OnColor = Renlerix.Utility.LEDControl.LEDColors.Yellow;
				}
				else
				{
					this.LEDVerticalLock.OnColor = Renlerix.Utility.LEDControl.LEDColors.Red;
				}
			}
		}

		public int VgaHorizontalPosition
		{
			get{ return this.trkHorizontalPosition.Value;}
			// Accepts 0 to 255 and ignores other values. Setting the numeric box raises
			// HorizontalPositionChangedEvent through its handler.
			set
			{
				if (value >= MinVgaHorizontalPosition && value <= MaxVgaHorizontalPosition)
				{
					this.trkHorizontalPosition.Value = value;
					this.nudHorizontalPosition.Value = value;
				}
			}
		}

		public int VgaHorizontalScale
		{
			get{ return this.trkHorizontalScale.Value;}
			// The scale range is 0 to 256, one more than the position controls allow.
			set
			{
				if (value >= MinVgaHorizontalScale && value <= MaxVgaHorizontalScale)
				{
					this.trkHorizontalScale.Value = value;
					this.nudHorizontalScale.Value = value;
				}
			}
		}

		/// <summary>
		/// The RGB and YUV radio buttons share a group, so checking one unchecks the other.
		/// </summary>
		public bool VgaRgbOutputMode
		{
			get{ return this.rbRGBMode.Checked;}
			set{ this.rbRGBMode.Checked = value;}
		}

		public string VgaSource
		{
			get{ return this.cbVgaSource.Text;}
			set{ this.cbVgaSource.Text = value;}
		}

		/// <summary>
		/// The VGA source combo box shares SourceList with both outputs and the downconverter.
		/// </summary>
		public VideoSource VgaSourceEnumValue
		{
			get{ return (VideoSource)this.SourceList[this.cbVgaSource.SelectedIndex];}
		}

		public int VgaVerticalPosition
		{
			get{ return this.trkVerticalPosition.Value;}
			// Values outside 0 to 255 are ignored, and an accepted value raises
			// VerticalPositionChangedEvent through the numeric box handler.
			set
			{
				if (value >= MinVgaVerticalPosition && value <= MaxVgaVerticalPosition)
				{
					this.trkVerticalPosition.Value = value;
					this.nudVerticalPosition.Value = value;
				}
			}
		}

		public bool VgaYuvOutputMode
		{
			get{ return this.rbYUVMode.Checked;}
			set{ this.rbYUVMode.Checked = value;}
		}

		public string VideoFormat
		{
			get{ return this.cbVideoFormats.Text;}
			set{ this.cbVideoFormats.Text = value;}
		}

		/// <summary>
		/// Matches a string against VideoStandards using a temporary combo box, whose Text setter
		/// selects the item with the same display text. With no match, SelectedItem is null and
		/// unboxing it to the enum throws, so the catch returns Unrecognized. For example,
		/// "VS625_PAL" returns VS625_PAL, while an unknown string returns Unrecognized.
		/// </summary>
		public static VideoStandard GetStandardFromString(string strStandard)
		{
			try
			{
				ComboBox cb = new ComboBox();
				cb.Items.AddRange(AltitudePlugInConfigControl.VideoStandards);
				cb.Text = strStandard;
				return (VideoStandard)cb.SelectedItem;
			}
			catch
			{
				return VideoStandard.Unrecognized;
			}

		}
		/// <summary>
		/// When nothing is selected, the getter picks the second entry of the list matching the
		/// system type and selects it in the combo box. That is VS525_NTSC for SD-only, and
		/// VS1920x1080_59I for HD-only, mixed or unknown systems. Selecting it raises the selection
		/// change handler, so reading this property can raise VideoStandardChangedEvent.
		/// </summary>
		public VideoStandard VideoFormatEnumValue
		{
			get
			{ 
				if (this.cbVideoFormats.SelectedItem != null)
				{
					return (VideoStandard)this.cbVideoFormats.SelectedItem;
				}

				switch (mSystemType)
				{
					case (int)SystemTypes.SystemSD:
					this.cbVideoFormats.SelectedItem = VideoStandardListSDOnly[1];
					return (VideoStandard)VideoStandardListSDOnly[1];

					case (int)SystemTypes.SystemHD:
					this.cbVideoFormats.SelectedItem = VideoStandardListHDOnly[1];
					return (VideoStandard)VideoStandardListHDOnly[1];

					case (int)SystemTypes.SystemHDSD:
					this.cbVideoFormats.SelectedItem = VideoStandardListAll[1];
					return (VideoStandard)VideoStandardListAll[1];

					default:
					this.cbVideoFormats.SelectedItem = VideoStandardListAll[1]; 
					return (VideoStandard)VideoStandardListAll[1];
				}
			}
		}

		public string DefaultVideoFormat
		{
			get{ return this.cbDefaultVideoFormats.Text;}
			set{ this.cbDefaultVideoFormats.Text = value;}
		}

		/// <summary>
		/// Uses the same fallback as VideoFormatEnumValue, applied to the default format combo box.
		/// It writes the chosen standard back, which raises DefaultVideoStandardChangedEvent if
		/// anyone is subscribed.
		/// </summary>
		public VideoStandard DefaultVideoFormatEnumValue
		{
			get
			{
				if (this.cbDefaultVideoFormats.SelectedItem != null)
				{
					return (VideoStandard)this.cbDefaultVideoFormats.SelectedItem;
				}

				switch (mSystemType)
				{
					case (int)SystemTypes.SystemSD:
						this.cbDefaultVideoFormats.SelectedItem = VideoStandardListSDOnly[1];
						return (VideoStandard) VideoStandardListSDOnly[1];

					case (int)SystemTypes.SystemHD:
						this.cbDefaultVideoFormats.SelectedItem = VideoStandardListHDOnly[1];
						return (VideoStandard) VideoStandardListHDOnly[1];

					case (int)SystemTypes.SystemHDSD:
						this.cbDefaultVideoFormats.SelectedItem = VideoStandardListAll[1];
						return (VideoStandard) VideoStandardListAll[1];

					default:
						this.cbDefaultVideoFormats.SelectedItem = VideoStandardListAll[1];
						return (VideoStandard)VideoStandardListAll[1];
				}
			}
		}

		public int CompressionRate
		{
			get{ return (int)this.nudDefaultCompressionRate.Value;}
			// Setting a value outside the numeric box's 1 to 1000 range throws, because this
			// setter has no range check.
			set{ this.nudDefaultCompressionRate.Value = value;}
		}

		public bool DefaultCompressVideo
		{
			get{  return this.cbDefaultCompressVideo.Checked;}
			set{ this.cbDefaultCompressVideo.Checked = value;}
		}

        public bool GraphicsDisabled
        {
            get { return this.chkGraphicsDisabled.Checked; }
            set { this.chkGraphicsDisabled.Checked = value; }
        }

        /// <summary>
        /// The combo box is bound to every ReadAlgorithms value, so SelectedItem unboxes directly
        /// to the enum.
        /// </summary>
        public ReadAlgorithms VideoReadAlgorithmEnumValue
        {
            get { return (ReadAlgorithms)this.cbVideoReadAlgorithms.SelectedItem; }
            set { this.cbVideoReadAlgorithms.SelectedItem = value; }
        }
		/// <summary>
		/// The enum getters depend on position in these arrays. Entry [1] is the fallback chosen
		/// when a format combo box has no selection.
		/// </summary>
		protected object[] VideoStandardListAll = new object[] {
																 VideoStandard.VS1920x1080_60I,
																 VideoStandard.VS1920x1080_59I,
                                                                 VideoStandard.VS1920x1080_50I,
                                                                 VideoStandard.VS1920x1080_30PSF,
                                                                 VideoStandard.VS1920x1080_29PSF,
                                                                 VideoStandard.VS1920x1080_25PSF,
                                                                 VideoStandard.VS1920x1080_24PSF,
                                                                 VideoStandard.VS1920x1080_23PSF,
                                                                 VideoStandard.VS1280x720_60P,
                                                                 VideoStandard.VS1280x720_59P,
                                                                 VideoStandard.VS1280x720_50P,
                                                                 VideoStandard.VS1280x720_24P,
                                                                 VideoStandard.VS1280x720_23P,
                                                                 VideoStandard.VS625_PAL,
                                                                 VideoStandard.VS525_NTSC,
                                                                 VideoStandard.VS720x486_24PSF,
                                                                 VideoStandard.VS720x486_23PSF,
                                                                 VideoStandard.VS720x576_24PSF };

        /// <summary>
        /// Only the two SD standards are here, so its entry [1] is VS525_NTSC.
        /// </summary>
        protected object[] VideoStandardListSDOnly = new object[]{ VideoStandard.VS625_PAL,
                                                                   VideoStandard.VS525_NTSC };

        protected object[] VideoStandardListHDOnly = new object[]{ VideoStandard.VS1920x1080_60I,
                                                                   VideoStandard.VS1920x1080_59I,
                                                                   VideoStandard.VS1920x1080_50I,
                                                                   VideoStandard.VS1920x1080_30PSF,
                                                                   VideoStandard.VS1920x1080_29PSF,
                                                                   VideoStandard.VS1920x1080_25PSF,
                                                                   VideoStandard.VS1920x1080_24PSF,
                                                                   VideoStandard.VS1920x1080_23PSF,
                                                                   VideoStandard.VS1280x720_60P,
                                                                   VideoStandard.VS1280x720_59P,
                                                                   VideoStandard.VS1280x720_50P,
                                                                   VideoStandard.VS1280x720_24P,
                                                                   VideoStandard.VS1280x720_23P  };

        /// <summary>
        /// Order matters: Key is index 0 and Program is index 1. The output setters fall back to
        /// these indexes, and the EnumValue getters use them.
        /// </summary>
        protected object[] SourceList = new object[]{ VideoSource.Key,
                                                      VideoSource.Program };

        /// <summary>
        /// Uses a different order from SourceList and adds LiveVideo. The constructor selects index
        /// 0, Program, as the starting proxy source.
        /// </summary>
        protected object[] ProxySourceList = new object[]{ VideoSource.Program,
                                                           VideoSource.Key,
														   VideoSource.LiveVideo	};

        /// <summary>
        /// Holds only the two SD standards that the downconverter can output.
        /// </summary>
        protected object[] DownconverterVideoStandardList = new object[]{ VideoStandard.VS625_PAL,
                                                                          VideoStandard.VS525_NTSC };

        protected object[] RasterModeList = new object[]{ RasterMode.Anamorphic,
                                                          RasterMode.Letterbox14x9,
                                                          RasterMode.Letterbox16x9,
                                                          RasterMode.LetterboxCinema	};

        /// <summary>
        /// FreeRun is matched by name to disable the timing controls.
        /// </summary>
        protected object[] GenlockSourceList = new object[]{ GenlockSource.SDVideo,
                                                             GenlockSource.HDTriLevel,
                                                             GenlockSource.SDIInput,
                                                             GenlockSource.FreeRun	};

        protected object[] VgaFrameFactorList = new object[]{ VgaFrameFactor.Quad,
                                                              VgaFrameFactor.Triple,
                                                              VgaFrameFactor.Double	}; 

		/// <summary>
		/// Starts true and is cleared the first time the video format handler finishes.
		/// </summary>
		protected bool mStartupFlag = true;

		/// <summary>
		/// The designer controls must exist before the lists and limits below are applied, so
		/// InitializeComponent runs first.
		/// </summary>
		public AltitudePlugInConfigControl()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();

			// Stays -1 unless the licensing read below succeeds, so any failure selects the full
			// video standard list.
			mSystemType = -1;
			try
			{
				// Gets the licensing reader from the channel definer's repository by type name and
				// ID, then reads the system type and channel count as unsigned integers by key.
				// Any exception leaves mSystemType at -1.
				Renlerix.Licensing.ILicensingReader licenseReader = (Renlerix.Licensing.ILicensingReader) AltitudeChannelDefiner.Instance.MORepository.GetManagedObjectByID("LicensingReader", "7F39D15A-DECC-4d49-9859-C270C0FC79C4");
				mSystemType = (int)licenseReader.GetUnsignedInteger(65550);
				mNumChannels = (int)licenseReader.GetUnsignedInteger(65549);
			}
			catch(Exception) 
			{
				mSystemType = -1;
			}

			// Both the live and the default format combo boxes get the same list, so their allowed
			// standards always match.
			switch (mSystemType)
			{
				case (int)SystemTypes.SystemSD:
					this.cbVideoFormats.Items.AddRange(VideoStandardListSDOnly);
					this.cbDefaultVideoFormats.Items.AddRange(VideoStandardListSDOnly);
					break;

				case (int)SystemTypes.SystemHD:
					this.cbVideoFormats.Items.AddRange(VideoStandardListHDOnly);
					this.cbDefaultVideoFormats.Items.AddRange(VideoStandardListHDOnly);
					break;

				case (int)SystemTypes.SystemHDSD:
					this.cbVideoFormats.Items.AddRange(VideoStandardListAll);
					this.cbDefaultVideoFormats.Items.AddRange(VideoStandardListAll);
					break;
				default:
					this.cbVideoFormats.Items.AddRange(VideoStandardListAll);
					this.cbDefaultVideoFormats.Items.AddRange(VideoStandardListAll);
					break;
			}
            
			// The order of items added here must match the arrays that the EnumValue getters index
			// into.
			this.cbOutput1Source.Items.AddRange(this.SourceList);
			this.cbOutput2Source.Items.AddRange(this.SourceList);
            this.cbVgaSource.Items.AddRange(this.SourceList);
			this.cbProxySource.Items.AddRange(this.ProxySourceList);
			// Selecting an index here raises the selection handler before any owner can subscribe,
			// so no event reaches the owner.
			this.cbProxySource.SelectedIndex = 0;
			this.cbDownconverterVideoFormats.Items.AddRange(this.DownconverterVideoStandardList);
			this.cbDownconverterRasterModes.Items.AddRange(this.RasterModeList);
			this.cbDownconverterSource.Items.AddRange(this.SourceList);
			this.cbReferenceSource.Items.AddRange(this.GenlockSourceList);
			this.cbFrameFactor.Items.AddRange(this.VgaFrameFactorList);
            // Binding to the enum values lists every ReadAlgorithms member in declaration order.
            cbVideoReadAlgorithms.DataSource = Enum.GetValues(typeof(ReadAlgorithms));

			// The designer leaves each slider's Maximum at 0. Maximum must be raised before values
			// go above 0, and the numeric box limits must be set before syncing, or the value
			// setters throw.
			this.trkHorizontalTiming.Value = NomGenlockHorizontalTiming;
			this.trkHorizontalTiming.Maximum = MaxGenlockHorizontalTiming;
			this.nudHorizontalTiming.Maximum = MaxGenlockHorizontalTiming;
			this.nudHorizontalTiming.Value	= this.trkHorizontalTiming.Value;
			this.trkVerticalTiming.Value = NomGenlockVerticalTiming;
			this.trkVerticalTiming.Maximum = MaxGenlockVerticalTiming;
			this.nudVerticalTiming.Maximum = MaxGenlockVerticalTiming;
			this.nudVerticalTiming.Value	= this.trkVerticalTiming.Value;
			// The numeric boxes default to a maximum of 100, so the VGA limits are set before each
			// box is synced to its slider.
			this.trkHorizontalScale.Minimum = MinVgaHorizontalScale;
			this.trkHorizontalScale.Maximum = MaxVgaHorizontalScale;
			this.nudHorizontalScale.Minimum = MinVgaHorizontalScale;
			this.nudHorizontalScale.Maximum = MaxVgaHorizontalScale;
			this.nudHorizontalScale.Value	= this.trkHorizontalScale.Value;
			this.trkHorizontalPosition.Minimum = MinVgaHorizontalPosition;
			this.trkHorizontalPosition.Maximum = MaxVgaHorizontalPosition;
			this.nudHorizontalPosition.Minimum = MinVgaHorizontalPosition;
			this.nudHorizontalPosition.Maximum = MaxVgaHorizontalPosition;
			this.nudHorizontalPosition.Value   = this.trkHorizontalPosition.Value;
			this.trkVerticalPosition.Minimum = MinVgaVerticalPosition;
			this.trkVerticalPosition.Maximum = MaxVgaVerticalPosition;
			this.nudVerticalPosition.Minimum = MinVgaVerticalPosition;
			this.nudVerticalPosition.Maximum = MaxVgaVerticalPosition;
			this.nudVerticalPosition.Value   = this.trkVerticalPosition.Value;
		}

		/// <summary>
		/// Recording preallocation is shown as timecode, so the editor needs the channel frame rate
		/// to turn frames into time.
		/// </summary>
		public void SetFrameRate( Renlerix.TimeCode.TimeCodeEditor.TCFrameRate frameRate )
		{
			tceRecordPreallocate.FrameRate = frameRate;
		}

        /// <summary>
        /// Sets the frame rate of the thumbnail timecode editor separately from the preallocate
        /// editor.
        /// </summary>
        public void SetIngestFrameRate(Renlerix.TimeCode.TimeCodeEditor.TCFrameRate frameRate)
        {
            tceIngestThumbnailFrame.FrameRate = frameRate;
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The two timecode editors are disposed explicitly, along with the components
			// container that owns the lock status timer.
			if( disposing )
			{
				if( this.tceRecordPreallocate != null )
					this.tceRecordPreallocate.Dispose();
				if (this.tceIngestThumbnailFrame != null) 
					this.tceIngestThumbnailFrame.Dispose();
				if( components != null )
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.btnResetHardware = new System.Windows.Forms.Button();
            this.lblName = new System.Windows.Forms.Label();
            this.cbEnableKeyer = new System.Windows.Forms.CheckBox();
            this.lblVideoFormat = new System.Windows.Forms.Label();
            this.cbVideoFormats = new System.Windows.Forms.ComboBox();
            this.gbReference = new System.Windows.Forms.GroupBox();
            this.gbTimingControls = new System.Windows.Forms.GroupBox();
            this.trkVerticalTiming = new System.Windows.Forms.TrackBar();
            this.nudVerticalTiming = new System.Windows.Forms.NumericUpDown();
            this.nudHorizontalTiming = new System.Windows.Forms.NumericUpDown();
            this.btnDefault = new System.Windows.Forms.Button();
            this.trkHorizontalTiming = new System.Windows.Forms.TrackBar();
            this.lblVerticalTiming = new System.Windows.Forms.Label();
            this.lblHorizontalTiming = new System.Windows.Forms.Label();
            this.LEDVerticalLock = new Renlerix.Utility.LEDControl();
            this.LEDHorizontalLock = new Renlerix.Utility.LEDControl();
            this.LEDSystemLock = new Renlerix.Utility.LEDControl();
            this.lblVerticalLockStatus = new System.Windows.Forms.Label();
            this.lblSystemLockStatus = new System.Windows.Forms.Label();
            this.cbReferenceSource = new System.Windows.Forms.ComboBox();
            this.lblReferenceSource = new System.Windows.Forms.Label();
            this.lblHorizontalLockStatus = new System.Windows.Forms.Label();
            this.gbSDIOutput = new System.Windows.Forms.GroupBox();
            this.cbOutput2Source = new System.Windows.Forms.ComboBox();
            this.cbOutput1Source = new System.Windows.Forms.ComboBox();
            this.lblOutput2Source = new System.Windows.Forms.Label();
            this.lblOutput1Source = new System.Windows.Forms.Label();
            this.gbDownconverter = new System.Windows.Forms.GroupBox();
            this.cbDownconverterRasterModes = new System.Windows.Forms.ComboBox();
            this.cbDownconverterSource = new System.Windows.Forms.ComboBox();
            this.cbDownconverterVideoFormats = new System.Windows.Forms.ComboBox();
            this.lblDownconverterRasterMode = new System.Windows.Forms.Label();
            this.lblDownconverterVideoFormat = new System.Windows.Forms.Label();
            this.lblDownconverterSource = new System.Windows.Forms.Label();
            this.tLockStatusUpdate = new System.Windows.Forms.Timer(this.components);
            this.gbVgaOutput = new System.Windows.Forms.GroupBox();
            this.nudVerticalPosition = new System.Windows.Forms.NumericUpDown();
            this.nudHorizontalPosition = new System.Windows.Forms.NumericUpDown();
            this.nudHorizontalScale = new System.Windows.Forms.NumericUpDown();
            this.cbVgaSource = new System.Windows.Forms.ComboBox();
            this.lblVgaSource = new System.Windows.Forms.Label();
            this.rbYUVMode = new System.Windows.Forms.RadioButton();
            this.rbRGBMode = new System.Windows.Forms.RadioButton();
            this.trkVerticalPosition = new System.Windows.Forms.TrackBar();
            this.trkHorizontalPosition = new System.Windows.Forms.TrackBar();
            this.trkHorizontalScale = new System.Windows.Forms.TrackBar();
            this.lblVerticalPosition = new System.Windows.Forms.Label();
            this.lblHorizontalPosition = new System.Windows.Forms.Label();
            this.lblHorizontalScale = new System.Windows.Forms.Label();
            this.cbFrameFactor = new System.Windows.Forms.ComboBox();
            this.lblFrameFactor = new System.Windows.Forms.Label();
            this.ckbEnableProxy = new System.Windows.Forms.CheckBox();
            this.nudProxyPollerDuration = new System.Windows.Forms.NumericUpDown();
            this.lblDurationUnit = new System.Windows.Forms.Label();
            this.cbProxySource = new System.Windows.Forms.ComboBox();
            this.nudDefaultCompressionRate = new System.Windows.Forms.NumericUpDown();
            this.lblDefaultCompressionRate = new System.Windows.Forms.Label();
            this.cbDefaultVideoFormats = new System.Windows.Forms.ComboBox();
            this.lblDefaultVideoFormat = new System.Windows.Forms.Label();
            this.cbDefaultCompressVideo = new System.Windows.Forms.CheckBox();
            this.lblRecordPreallocate = new System.Windows.Forms.Label();
            this.tceRecordPreallocate = new Renlerix.TimeCode.TimeCodeEditor();
            this.chkTransitionMode = new System.Windows.Forms.CheckBox();
            this.chkSwitchToLiveOption = new System.Windows.Forms.CheckBox();
            this.lblIngestThumbnailFrame = new System.Windows.Forms.Label();
            this.tceIngestThumbnailFrame = new Renlerix.TimeCode.TimeCodeEditor();
            this.chkGraphicsDisabled = new System.Windows.Forms.CheckBox();
            this.grpDefaultDialogSettings = new System.Windows.Forms.GroupBox();
            this.grpBehaviorSettings = new System.Windows.Forms.GroupBox();
            this.cbVideoReadAlgorithms = new System.Windows.Forms.ComboBox();
            this.lblVideoReadAlgorithm = new System.Windows.Forms.Label();
            this.gbReference.SuspendLayout();
            this.gbTimingControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trkVerticalTiming)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudVerticalTiming)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudHorizontalTiming)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkHorizontalTiming)).BeginInit();
            this.gbSDIOutput.SuspendLayout();
            this.gbDownconverter.SuspendLayout();
            this.gbVgaOutput.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudVerticalPosition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudHorizontalPosition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudHorizontalScale)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkVerticalPosition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkHorizontalPosition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkHorizontalScale)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudProxyPollerDuration)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDefaultCompressionRate)).BeginInit();
            this.grpDefaultDialogSettings.SuspendLayout();
            this.grpBehaviorSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnResetHardware
            // 
            this.btnResetHardware.Location = new System.Drawing.Point(455, 560);
            this.btnResetHardware.Name = "btnResetHardware";
            this.btnResetHardware.Size = new System.Drawing.Size(96, 24);
            this.btnResetHardware.TabIndex = 11;
            this.btnResetHardware.Text = "Reset Hardware";
            this.btnResetHardware.Click += new System.EventHandler(this.btnResetHardware_Click);
            // 
            // lblName
            // 
            this.lblName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblName.Location = new System.Drawing.Point(14, -2);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(68, 24);
            this.lblName.TabIndex = 14;
            this.lblName.Text = "Channel 1";
            this.lblName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbEnableKeyer
            // 
            this.cbEnableKeyer.Location = new System.Drawing.Point(468, 8);
            this.cbEnableKeyer.Name = "cbEnableKeyer";
            this.cbEnableKeyer.Size = new System.Drawing.Size(96, 24);
            this.cbEnableKeyer.TabIndex = 13;
            this.cbEnableKeyer.Text = "Enable Keyer";
            this.cbEnableKeyer.CheckedChanged += new System.EventHandler(this.cbEnableKeyer_CheckedChanged);
            // 
            // lblVideoFormat
            // 
            this.lblVideoFormat.BackColor = System.Drawing.Color.Transparent;
            this.lblVideoFormat.Location = new System.Drawing.Point(7, 16);
            this.lblVideoFormat.Name = "lblVideoFormat";
            this.lblVideoFormat.Size = new System.Drawing.Size(80, 24);
            this.lblVideoFormat.TabIndex = 12;
            this.lblVideoFormat.Text = "Video Format";
            this.lblVideoFormat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbVideoFormats
            // 
            this.cbVideoFormats.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbVideoFormats.Location = new System.Drawing.Point(78, 17);
            this.cbVideoFormats.Name = "cbVideoFormats";
            this.cbVideoFormats.Size = new System.Drawing.Size(136, 21);
            this.cbVideoFormats.TabIndex = 15;
            this.cbVideoFormats.SelectedIndexChanged += new System.EventHandler(this.cbVideoFormats_SelectedIndexChanged);
            // 
            // gbReference
            // 
            this.gbReference.Controls.Add(this.gbTimingControls);
            this.gbReference.Controls.Add(this.LEDVerticalLock);
            this.gbReference.Controls.Add(this.LEDHorizontalLock);
            this.gbReference.Controls.Add(this.LEDSystemLock);
            this.gbReference.Controls.Add(this.lblVerticalLockStatus);
            this.gbReference.Controls.Add(this.lblSystemLockStatus);
            this.gbReference.Controls.Add(this.cbReferenceSource);
            this.gbReference.Controls.Add(this.lblReferenceSource);
            this.gbReference.Controls.Add(this.lblHorizontalLockStatus);
            this.gbReference.Location = new System.Drawing.Point(16, 130);
            this.gbReference.Name = "gbReference";
            this.gbReference.Size = new System.Drawing.Size(539, 145);
            this.gbReference.TabIndex = 16;
            this.gbReference.TabStop = false;
            this.gbReference.Text = "Reference";
            // 
            // gbTimingControls
            // 
            this.gbTimingControls.Controls.Add(this.trkVerticalTiming);
            this.gbTimingControls.Controls.Add(this.nudVerticalTiming);
            this.gbTimingControls.Controls.Add(this.nudHorizontalTiming);
            this.gbTimingControls.Controls.Add(this.btnDefault);
            this.gbTimingControls.Controls.Add(this.trkHorizontalTiming);
            this.gbTimingControls.Controls.Add(this.lblVerticalTiming);
            this.gbTimingControls.Controls.Add(this.lblHorizontalTiming);
            this.gbTimingControls.Enabled = false;
            this.gbTimingControls.Location = new System.Drawing.Point(10, 41);
            this.gbTimingControls.Name = "gbTimingControls";
            this.gbTimingControls.Size = new System.Drawing.Size(519, 94);
            this.gbTimingControls.TabIndex = 6;
            this.gbTimingControls.TabStop = false;
            this.gbTimingControls.Text = "Timing Controls";
            // 
            // trkVerticalTiming
            // 
            this.trkVerticalTiming.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.trkVerticalTiming.Location = new System.Drawing.Point(58, 48);
            this.trkVerticalTiming.Maximum = 0;
            this.trkVerticalTiming.Name = "trkVerticalTiming";
            this.trkVerticalTiming.Size = new System.Drawing.Size(308, 45);
            this.trkVerticalTiming.TabIndex = 7;
            this.trkVerticalTiming.TickFrequency = 256;
            this.trkVerticalTiming.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            this.trkVerticalTiming.Scroll += new System.EventHandler(this.trkVerticalTiming_Scroll);
            // 
            // nudVerticalTiming
            // 
            this.nudVerticalTiming.Location = new System.Drawing.Point(364, 56);
            this.nudVerticalTiming.Name = "nudVerticalTiming";
            this.nudVerticalTiming.Size = new System.Drawing.Size(64, 20);
            this.nudVerticalTiming.TabIndex = 33;
            this.nudVerticalTiming.ValueChanged += new System.EventHandler(this.nudVerticalTiming_ValueChanged);
            // 
            // nudHorizontalTiming
            // 
            this.nudHorizontalTiming.Location = new System.Drawing.Point(364, 24);
            this.nudHorizontalTiming.Name = "nudHorizontalTiming";
            this.nudHorizontalTiming.Size = new System.Drawing.Size(64, 20);
            this.nudHorizontalTiming.TabIndex = 32;
            this.nudHorizontalTiming.ValueChanged += new System.EventHandler(this.nudHorizontalTiming_ValueChanged);
            // 
            // btnDefault
            // 
            this.btnDefault.Location = new System.Drawing.Point(442, 24);
            this.btnDefault.Name = "btnDefault";
            this.btnDefault.Size = new System.Drawing.Size(69, 52);
            this.btnDefault.TabIndex = 10;
            this.btnDefault.Text = "Default Timing Settings";
            this.btnDefault.Click += new System.EventHandler(this.btnDefault_Click);
            // 
            // trkHorizontalTiming
            // 
            this.trkHorizontalTiming.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.trkHorizontalTiming.Location = new System.Drawing.Point(58, 16);
            this.trkHorizontalTiming.Maximum = 0;
            this.trkHorizontalTiming.Name = "trkHorizontalTiming";
            this.trkHorizontalTiming.Size = new System.Drawing.Size(310, 45);
            this.trkHorizontalTiming.TabIndex = 6;
            this.trkHorizontalTiming.TickFrequency = 256;
            this.trkHorizontalTiming.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            this.trkHorizontalTiming.Scroll += new System.EventHandler(this.trkHorizontalTiming_Scroll);
            // 
            // lblVerticalTiming
            // 
            this.lblVerticalTiming.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblVerticalTiming.Location = new System.Drawing.Point(2, 56);
            this.lblVerticalTiming.Name = "lblVerticalTiming";
            this.lblVerticalTiming.Size = new System.Drawing.Size(60, 24);
            this.lblVerticalTiming.TabIndex = 5;
            this.lblVerticalTiming.Text = "Vertical";
            this.lblVerticalTiming.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblHorizontalTiming
            // 
            this.lblHorizontalTiming.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblHorizontalTiming.Location = new System.Drawing.Point(2, 24);
            this.lblHorizontalTiming.Name = "lblHorizontalTiming";
            this.lblHorizontalTiming.Size = new System.Drawing.Size(60, 24);
            this.lblHorizontalTiming.TabIndex = 4;
            this.lblHorizontalTiming.Text = "Horizontal";
            this.lblHorizontalTiming.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LEDVerticalLock
            // 
            this.LEDVerticalLock.Active = false;
            this.LEDVerticalLock.BlinkTime = 500;
            this.LEDVerticalLock.Location = new System.Drawing.Point(473, 18);
            this.LEDVerticalLock.Name = "LEDVerticalLock";
            this.LEDVerticalLock.OffColor = Renlerix.Utility.LEDControl.LEDColors.Off;
            this.LEDVerticalLock.OnColor = Renlerix.Utility.LEDControl.LEDColors.Yellow;
            this.LEDVerticalLock.Size = new System.Drawing.Size(16, 16);
            this.LEDVerticalLock.TabIndex = 12;
            // 
            // LEDHorizontalLock
            // 
            this.LEDHorizontalLock.Active = false;
            this.LEDHorizontalLock.BlinkTime = 500;
            this.LEDHorizontalLock.Location = new System.Drawing.Point(376, 18);
            this.LEDHorizontalLock.Name = "LEDHorizontalLock";
            this.LEDHorizontalLock.OffColor = Renlerix.Utility.LEDControl.LEDColors.Off;
            this.LEDHorizontalLock.OnColor = Renlerix.Utility.LEDControl.LEDColors.Yellow;
            this.LEDHorizontalLock.Size = new System.Drawing.Size(16, 16);
            this.LEDHorizontalLock.TabIndex = 11;
            // 
            // LEDSystemLock
            // 
            this.LEDSystemLock.Active = false;
            this.LEDSystemLock.BlinkTime = 500;
            this.LEDSystemLock.Location = new System.Drawing.Point(265, 18);
            this.LEDSystemLock.Name = "LEDSystemLock";
            this.LEDSystemLock.OffColor = Renlerix.Utility.LEDControl.LEDColors.Off;
            this.LEDSystemLock.OnColor = Renlerix.Utility.LEDControl.LEDColors.Yellow;
            this.LEDSystemLock.Size = new System.Drawing.Size(16, 16);
            this.LEDSystemLock.TabIndex = 10;
            // 
            // lblVerticalLockStatus
            // 
            this.lblVerticalLockStatus.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblVerticalLockStatus.Location = new System.Drawing.Point(398, 14);
            this.lblVerticalLockStatus.Name = "lblVerticalLockStatus";
            this.lblVerticalLockStatus.Size = new System.Drawing.Size(80, 24);
            this.lblVerticalLockStatus.TabIndex = 9;
            this.lblVerticalLockStatus.Text = "Vertical Lock";
            this.lblVerticalLockStatus.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblSystemLockStatus
            // 
            this.lblSystemLockStatus.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblSystemLockStatus.Location = new System.Drawing.Point(187, 14);
            this.lblSystemLockStatus.Name = "lblSystemLockStatus";
            this.lblSystemLockStatus.Size = new System.Drawing.Size(80, 24);
            this.lblSystemLockStatus.TabIndex = 7;
            this.lblSystemLockStatus.Text = "System Lock";
            this.lblSystemLockStatus.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cbReferenceSource
            // 
            this.cbReferenceSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbReferenceSource.Location = new System.Drawing.Point(48, 17);
            this.cbReferenceSource.Name = "cbReferenceSource";
            this.cbReferenceSource.Size = new System.Drawing.Size(136, 21);
            this.cbReferenceSource.TabIndex = 4;
            this.cbReferenceSource.SelectedIndexChanged += new System.EventHandler(this.cbReferenceSource_SelectedIndexChanged);
            // 
            // lblReferenceSource
            // 
            this.lblReferenceSource.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblReferenceSource.Location = new System.Drawing.Point(7, 16);
            this.lblReferenceSource.Name = "lblReferenceSource";
            this.lblReferenceSource.Size = new System.Drawing.Size(50, 24);
            this.lblReferenceSource.TabIndex = 3;
            this.lblReferenceSource.Text = "Source";
            this.lblReferenceSource.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblHorizontalLockStatus
            // 
            this.lblHorizontalLockStatus.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblHorizontalLockStatus.Location = new System.Drawing.Point(282, 14);
            this.lblHorizontalLockStatus.Name = "lblHorizontalLockStatus";
            this.lblHorizontalLockStatus.Size = new System.Drawing.Size(96, 24);
            this.lblHorizontalLockStatus.TabIndex = 8;
            this.lblHorizontalLockStatus.Text = "Horizontal Lock";
            this.lblHorizontalLockStatus.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // gbSDIOutput
            // 
            this.gbSDIOutput.Controls.Add(this.cbOutput2Source);
            this.gbSDIOutput.Controls.Add(this.cbOutput1Source);
            this.gbSDIOutput.Controls.Add(this.cbVideoFormats);
            this.gbSDIOutput.Controls.Add(this.lblOutput2Source);
            this.gbSDIOutput.Controls.Add(this.lblOutput1Source);
            this.gbSDIOutput.Controls.Add(this.lblVideoFormat);
            this.gbSDIOutput.Location = new System.Drawing.Point(16, 32);
            this.gbSDIOutput.Name = "gbSDIOutput";
            this.gbSDIOutput.Size = new System.Drawing.Size(539, 49);
            this.gbSDIOutput.TabIndex = 17;
            this.gbSDIOutput.TabStop = false;
            this.gbSDIOutput.Text = "SDI Output";
            // 
            // cbOutput2Source
            // 
            this.cbOutput2Source.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbOutput2Source.Location = new System.Drawing.Point(426, 17);
            this.cbOutput2Source.Name = "cbOutput2Source";
            this.cbOutput2Source.Size = new System.Drawing.Size(100, 21);
            this.cbOutput2Source.TabIndex = 15;
            this.cbOutput2Source.SelectedIndexChanged += new System.EventHandler(this.cbOutput2Source_SelectedIndexChanged);
            // 
            // cbOutput1Source
            // 
            this.cbOutput1Source.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbOutput1Source.Location = new System.Drawing.Point(270, 17);
            this.cbOutput1Source.Name = "cbOutput1Source";
            this.cbOutput1Source.Size = new System.Drawing.Size(100, 21);
            this.cbOutput1Source.TabIndex = 15;
            this.cbOutput1Source.SelectedIndexChanged += new System.EventHandler(this.cbOutput1Source_SelectedIndexChanged);
            // 
            // lblOutput2Source
            // 
            this.lblOutput2Source.BackColor = System.Drawing.Color.Transparent;
            this.lblOutput2Source.Location = new System.Drawing.Point(377, 16);
            this.lblOutput2Source.Name = "lblOutput2Source";
            this.lblOutput2Source.Size = new System.Drawing.Size(49, 24);
            this.lblOutput2Source.TabIndex = 17;
            this.lblOutput2Source.Text = "Output 2";
            this.lblOutput2Source.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblOutput1Source
            // 
            this.lblOutput1Source.BackColor = System.Drawing.Color.Transparent;
            this.lblOutput1Source.Location = new System.Drawing.Point(222, 16);
            this.lblOutput1Source.Name = "lblOutput1Source";
            this.lblOutput1Source.Size = new System.Drawing.Size(50, 24);
            this.lblOutput1Source.TabIndex = 12;
            this.lblOutput1Source.Text = "Output 1";
            this.lblOutput1Source.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbDownconverter
            // 
            this.gbDownconverter.Controls.Add(this.cbDownconverterRasterModes);
            this.gbDownconverter.Controls.Add(this.cbDownconverterSource);
            this.gbDownconverter.Controls.Add(this.cbDownconverterVideoFormats);
            this.gbDownconverter.Controls.Add(this.lblDownconverterRasterMode);
            this.gbDownconverter.Controls.Add(this.lblDownconverterVideoFormat);
            this.gbDownconverter.Controls.Add(this.lblDownconverterSource);
            this.gbDownconverter.Location = new System.Drawing.Point(16, 81);
            this.gbDownconverter.Name = "gbDownconverter";
            this.gbDownconverter.Size = new System.Drawing.Size(539, 49);
            this.gbDownconverter.TabIndex = 18;
            this.gbDownconverter.TabStop = false;
            this.gbDownconverter.Text = "Downconverter";
            // 
            // cbDownconverterRasterModes
            // 
            this.cbDownconverterRasterModes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDownconverterRasterModes.Location = new System.Drawing.Point(429, 17);
            this.cbDownconverterRasterModes.Name = "cbDownconverterRasterModes";
            this.cbDownconverterRasterModes.Size = new System.Drawing.Size(100, 21);
            this.cbDownconverterRasterModes.TabIndex = 23;
            this.cbDownconverterRasterModes.SelectedIndexChanged += new System.EventHandler(this.cbDownconverterRasterModes_SelectedIndexChanged);
            // 
            // cbDownconverterSource
            // 
            this.cbDownconverterSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDownconverterSource.Location = new System.Drawing.Point(258, 17);
            this.cbDownconverterSource.Name = "cbDownconverterSource";
            this.cbDownconverterSource.Size = new System.Drawing.Size(100, 21);
            this.cbDownconverterSource.TabIndex = 19;
            this.cbDownconverterSource.SelectedIndexChanged += new System.EventHandler(this.cbDownconverterSource_SelectedIndexChanged);
            // 
            // cbDownconverterVideoFormats
            // 
            this.cbDownconverterVideoFormats.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDownconverterVideoFormats.Location = new System.Drawing.Point(78, 17);
            this.cbDownconverterVideoFormats.Name = "cbDownconverterVideoFormats";
            this.cbDownconverterVideoFormats.Size = new System.Drawing.Size(136, 21);
            this.cbDownconverterVideoFormats.TabIndex = 21;
            this.cbDownconverterVideoFormats.SelectedIndexChanged += new System.EventHandler(this.cbDownconverterVideoFormats_SelectedIndexChanged);
            // 
            // lblDownconverterRasterMode
            // 
            this.lblDownconverterRasterMode.BackColor = System.Drawing.Color.Transparent;
            this.lblDownconverterRasterMode.Location = new System.Drawing.Point(362, 16);
            this.lblDownconverterRasterMode.Name = "lblDownconverterRasterMode";
            this.lblDownconverterRasterMode.Size = new System.Drawing.Size(80, 24);
            this.lblDownconverterRasterMode.TabIndex = 22;
            this.lblDownconverterRasterMode.Text = "Raster Mode";
            this.lblDownconverterRasterMode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblDownconverterVideoFormat
            // 
            this.lblDownconverterVideoFormat.BackColor = System.Drawing.Color.Transparent;
            this.lblDownconverterVideoFormat.Location = new System.Drawing.Point(7, 16);
            this.lblDownconverterVideoFormat.Name = "lblDownconverterVideoFormat";
            this.lblDownconverterVideoFormat.Size = new System.Drawing.Size(80, 24);
            this.lblDownconverterVideoFormat.TabIndex = 20;
            this.lblDownconverterVideoFormat.Text = "Video Format";
            this.lblDownconverterVideoFormat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblDownconverterSource
            // 
            this.lblDownconverterSource.BackColor = System.Drawing.Color.Transparent;
            this.lblDownconverterSource.Location = new System.Drawing.Point(218, 16);
            this.lblDownconverterSource.Name = "lblDownconverterSource";
            this.lblDownconverterSource.Size = new System.Drawing.Size(50, 24);
            this.lblDownconverterSource.TabIndex = 18;
            this.lblDownconverterSource.Text = "Source";
            this.lblDownconverterSource.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tLockStatusUpdate
            // 
            this.tLockStatusUpdate.Interval = 1000;
            this.tLockStatusUpdate.Tick += new System.EventHandler(this.tLockStatusUpdate_Tick);
            // 
            // gbVgaOutput
            // 
            this.gbVgaOutput.Controls.Add(this.nudVerticalPosition);
            this.gbVgaOutput.Controls.Add(this.nudHorizontalPosition);
            this.gbVgaOutput.Controls.Add(this.nudHorizontalScale);
            this.gbVgaOutput.Controls.Add(this.cbVgaSource);
            this.gbVgaOutput.Controls.Add(this.lblVgaSource);
            this.gbVgaOutput.Controls.Add(this.rbYUVMode);
            this.gbVgaOutput.Controls.Add(this.rbRGBMode);
            this.gbVgaOutput.Controls.Add(this.trkVerticalPosition);
            this.gbVgaOutput.Controls.Add(this.trkHorizontalPosition);
            this.gbVgaOutput.Controls.Add(this.trkHorizontalScale);
            this.gbVgaOutput.Controls.Add(this.lblVerticalPosition);
            this.gbVgaOutput.Controls.Add(this.lblHorizontalPosition);
            this.gbVgaOutput.Controls.Add(this.lblHorizontalScale);
            this.gbVgaOutput.Controls.Add(this.cbFrameFactor);
            this.gbVgaOutput.Controls.Add(this.lblFrameFactor);
            this.gbVgaOutput.Location = new System.Drawing.Point(16, 275);
            this.gbVgaOutput.Name = "gbVgaOutput";
            this.gbVgaOutput.Size = new System.Drawing.Size(539, 167);
            this.gbVgaOutput.TabIndex = 19;
            this.gbVgaOutput.TabStop = false;
            this.gbVgaOutput.Text = "Vga Output";
            // 
            // nudVerticalPosition
            // 
            this.nudVerticalPosition.Location = new System.Drawing.Point(438, 129);
            this.nudVerticalPosition.Name = "nudVerticalPosition";
            this.nudVerticalPosition.Size = new System.Drawing.Size(56, 20);
            this.nudVerticalPosition.TabIndex = 33;
            this.nudVerticalPosition.ValueChanged += new System.EventHandler(this.nudVerticalPosition_ValueChanged);
            // 
            // nudHorizontalPosition
            // 
            this.nudHorizontalPosition.Location = new System.Drawing.Point(438, 97);
            this.nudHorizontalPosition.Name = "nudHorizontalPosition";
            this.nudHorizontalPosition.Size = new System.Drawing.Size(56, 20);
            this.nudHorizontalPosition.TabIndex = 32;
            this.nudHorizontalPosition.ValueChanged += new System.EventHandler(this.nudHorizontalPosition_ValueChanged);
            // 
            // nudHorizontalScale
            // 
            this.nudHorizontalScale.Location = new System.Drawing.Point(438, 65);
            this.nudHorizontalScale.Name = "nudHorizontalScale";
            this.nudHorizontalScale.Size = new System.Drawing.Size(56, 20);
            this.nudHorizontalScale.TabIndex = 31;
            this.nudHorizontalScale.ValueChanged += new System.EventHandler(this.nudHorizontalScale_ValueChanged);
            // 
            // cbVgaSource
            // 
            this.cbVgaSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbVgaSource.Location = new System.Drawing.Point(183, 27);
            this.cbVgaSource.Name = "cbVgaSource";
            this.cbVgaSource.Size = new System.Drawing.Size(100, 21);
            this.cbVgaSource.TabIndex = 30;
            this.cbVgaSource.SelectedIndexChanged += new System.EventHandler(this.cbVgaSource_SelectedIndexChanged);
            // 
            // lblVgaSource
            // 
            this.lblVgaSource.Location = new System.Drawing.Point(135, 26);
            this.lblVgaSource.Name = "lblVgaSource";
            this.lblVgaSource.Size = new System.Drawing.Size(63, 24);
            this.lblVgaSource.TabIndex = 29;
            this.lblVgaSource.Text = "Source";
            this.lblVgaSource.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // rbYUVMode
            // 
            this.rbYUVMode.Location = new System.Drawing.Point(11, 34);
            this.rbYUVMode.Name = "rbYUVMode";
            this.rbYUVMode.Size = new System.Drawing.Size(120, 24);
            this.rbYUVMode.TabIndex = 28;
            this.rbYUVMode.Text = "YUV Output Mode";
            this.rbYUVMode.CheckedChanged += new System.EventHandler(this.rbnVgaOutputMode_Changed);
            // 
            // rbRGBMode
            // 
            this.rbRGBMode.Location = new System.Drawing.Point(11, 16);
            this.rbRGBMode.Name = "rbRGBMode";
            this.rbRGBMode.Size = new System.Drawing.Size(120, 24);
            this.rbRGBMode.TabIndex = 27;
            this.rbRGBMode.Text = "RGB Output Mode";
            this.rbRGBMode.CheckedChanged += new System.EventHandler(this.rbnVgaOutputMode_Changed);
            // 
            // trkVerticalPosition
            // 
            this.trkVerticalPosition.Location = new System.Drawing.Point(63, 121);
            this.trkVerticalPosition.Maximum = 0;
            this.trkVerticalPosition.Name = "trkVerticalPosition";
            this.trkVerticalPosition.Size = new System.Drawing.Size(369, 45);
            this.trkVerticalPosition.TabIndex = 23;
            this.trkVerticalPosition.TickFrequency = 5;
            this.trkVerticalPosition.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            this.trkVerticalPosition.Scroll += new System.EventHandler(this.trkVerticalPosition_Scroll);
            // 
            // trkHorizontalPosition
            // 
            this.trkHorizontalPosition.Location = new System.Drawing.Point(63, 89);
            this.trkHorizontalPosition.Maximum = 0;
            this.trkHorizontalPosition.Name = "trkHorizontalPosition";
            this.trkHorizontalPosition.Size = new System.Drawing.Size(369, 45);
            this.trkHorizontalPosition.TabIndex = 22;
            this.trkHorizontalPosition.TickFrequency = 5;
            this.trkHorizontalPosition.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            this.trkHorizontalPosition.Scroll += new System.EventHandler(this.trkHorizontalPosition_Scroll);
            // 
            // trkHorizontalScale
            // 
            this.trkHorizontalScale.Location = new System.Drawing.Point(63, 57);
            this.trkHorizontalScale.Maximum = 0;
            this.trkHorizontalScale.Name = "trkHorizontalScale";
            this.trkHorizontalScale.Size = new System.Drawing.Size(369, 45);
            this.trkHorizontalScale.TabIndex = 21;
            this.trkHorizontalScale.TickFrequency = 5;
            this.trkHorizontalScale.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            this.trkHorizontalScale.Scroll += new System.EventHandler(this.trkHorizontalScale_Scroll);
            // 
            // lblVerticalPosition
            // 
            this.lblVerticalPosition.Location = new System.Drawing.Point(7, 124);
            this.lblVerticalPosition.Name = "lblVerticalPosition";
            this.lblVerticalPosition.Size = new System.Drawing.Size(56, 35);
            this.lblVerticalPosition.TabIndex = 20;
            this.lblVerticalPosition.Text = "Vertical Position";
            this.lblVerticalPosition.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblHorizontalPosition
            // 
            this.lblHorizontalPosition.Location = new System.Drawing.Point(7, 93);
            this.lblHorizontalPosition.Name = "lblHorizontalPosition";
            this.lblHorizontalPosition.Size = new System.Drawing.Size(56, 32);
            this.lblHorizontalPosition.TabIndex = 19;
            this.lblHorizontalPosition.Text = "Horizontal Position";
            this.lblHorizontalPosition.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblHorizontalScale
            // 
            this.lblHorizontalScale.Location = new System.Drawing.Point(7, 61);
            this.lblHorizontalScale.Name = "lblHorizontalScale";
            this.lblHorizontalScale.Size = new System.Drawing.Size(56, 32);
            this.lblHorizontalScale.TabIndex = 18;
            this.lblHorizontalScale.Text = "Horizontal Scale";
            this.lblHorizontalScale.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cbFrameFactor
            // 
            this.cbFrameFactor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFrameFactor.Location = new System.Drawing.Point(365, 27);
            this.cbFrameFactor.Name = "cbFrameFactor";
            this.cbFrameFactor.Size = new System.Drawing.Size(136, 21);
            this.cbFrameFactor.TabIndex = 17;
            this.cbFrameFactor.SelectedIndexChanged += new System.EventHandler(this.cbFrameFactor_SelectedIndexChanged);
            // 
            // lblFrameFactor
            // 
            this.lblFrameFactor.Location = new System.Drawing.Point(292, 26);
            this.lblFrameFactor.Name = "lblFrameFactor";
            this.lblFrameFactor.Size = new System.Drawing.Size(87, 24);
            this.lblFrameFactor.TabIndex = 16;
            this.lblFrameFactor.Text = "Frame Factor";
            this.lblFrameFactor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ckbEnableProxy
            // 
            this.ckbEnableProxy.Location = new System.Drawing.Point(88, 1);
            this.ckbEnableProxy.Name = "ckbEnableProxy";
            this.ckbEnableProxy.Size = new System.Drawing.Size(104, 24);
            this.ckbEnableProxy.TabIndex = 20;
            this.ckbEnableProxy.Text = "Enable Proxy";
            this.ckbEnableProxy.CheckedChanged += new System.EventHandler(this.ckbEnableProxy_CheckedChanged);
            // 
            // nudProxyPollerDuration
            // 
            this.nudProxyPollerDuration.Enabled = false;
            this.nudProxyPollerDuration.Location = new System.Drawing.Point(336, 9);
            this.nudProxyPollerDuration.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.nudProxyPollerDuration.Minimum = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.nudProxyPollerDuration.Name = "nudProxyPollerDuration";
            this.nudProxyPollerDuration.Size = new System.Drawing.Size(56, 20);
            this.nudProxyPollerDuration.TabIndex = 21;
            this.nudProxyPollerDuration.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.nudProxyPollerDuration.ValueChanged += new System.EventHandler(this.nudProxyPollerDuration_ValueChanged);
            // 
            // lblDurationUnit
            // 
            this.lblDurationUnit.BackColor = System.Drawing.Color.Transparent;
            this.lblDurationUnit.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDurationUnit.Location = new System.Drawing.Point(392, 8);
            this.lblDurationUnit.Name = "lblDurationUnit";
            this.lblDurationUnit.Size = new System.Drawing.Size(31, 24);
            this.lblDurationUnit.TabIndex = 22;
            this.lblDurationUnit.Text = "ms";
            this.lblDurationUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbProxySource
            // 
            this.cbProxySource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbProxySource.Enabled = false;
            this.cbProxySource.Location = new System.Drawing.Point(258, 8);
            this.cbProxySource.Name = "cbProxySource";
            this.cbProxySource.Size = new System.Drawing.Size(72, 21);
            this.cbProxySource.TabIndex = 23;
            this.cbProxySource.SelectedIndexChanged += new System.EventHandler(this.cbProxySource_SelectedIndexChanged);
            // 
            // nudDefaultCompressionRate
            // 
            this.nudDefaultCompressionRate.Increment = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.nudDefaultCompressionRate.Location = new System.Drawing.Point(224, 16);
            this.nudDefaultCompressionRate.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.nudDefaultCompressionRate.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudDefaultCompressionRate.Name = "nudDefaultCompressionRate";
            this.nudDefaultCompressionRate.Size = new System.Drawing.Size(64, 20);
            this.nudDefaultCompressionRate.TabIndex = 0;
            this.nudDefaultCompressionRate.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.nudDefaultCompressionRate.Value = new decimal(new int[] {
            120,
            0,
            0,
            0});
            this.nudDefaultCompressionRate.ValueChanged += new System.EventHandler(this.numericUpDown1_ValueChanged);
            // 
            // lblDefaultCompressionRate
            // 
            this.lblDefaultCompressionRate.BackColor = System.Drawing.Color.Transparent;
            this.lblDefaultCompressionRate.Location = new System.Drawing.Point(120, 13);
            this.lblDefaultCompressionRate.Name = "lblDefaultCompressionRate";
            this.lblDefaultCompressionRate.Size = new System.Drawing.Size(102, 24);
            this.lblDefaultCompressionRate.TabIndex = 24;
            this.lblDefaultCompressionRate.Text = "Compression Rate";
            this.lblDefaultCompressionRate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cbDefaultVideoFormats
            // 
            this.cbDefaultVideoFormats.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDefaultVideoFormats.Location = new System.Drawing.Point(369, 14);
            this.cbDefaultVideoFormats.Name = "cbDefaultVideoFormats";
            this.cbDefaultVideoFormats.Size = new System.Drawing.Size(136, 21);
            this.cbDefaultVideoFormats.TabIndex = 25;
            this.cbDefaultVideoFormats.SelectedIndexChanged += new System.EventHandler(this.cbDefaultVideoFormats_SelectedIndexChanged);
            // 
            // lblDefaultVideoFormat
            // 
            this.lblDefaultVideoFormat.BackColor = System.Drawing.Color.Transparent;
            this.lblDefaultVideoFormat.Location = new System.Drawing.Point(296, 13);
            this.lblDefaultVideoFormat.Name = "lblDefaultVideoFormat";
            this.lblDefaultVideoFormat.Size = new System.Drawing.Size(85, 24);
            this.lblDefaultVideoFormat.TabIndex = 25;
            this.lblDefaultVideoFormat.Text = "Video Format";
            this.lblDefaultVideoFormat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbDefaultCompressVideo
            // 
            this.cbDefaultCompressVideo.Checked = true;
            this.cbDefaultCompressVideo.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbDefaultCompressVideo.Location = new System.Drawing.Point(11, 14);
            this.cbDefaultCompressVideo.Name = "cbDefaultCompressVideo";
            this.cbDefaultCompressVideo.Size = new System.Drawing.Size(120, 24);
            this.cbDefaultCompressVideo.TabIndex = 26;
            this.cbDefaultCompressVideo.Text = "Compress Video";
            this.cbDefaultCompressVideo.CheckedChanged += new System.EventHandler(this.cbDefaultCompressVideo_CheckedChanged);
            // 
            // lblRecordPreallocate
            // 
            this.lblRecordPreallocate.Location = new System.Drawing.Point(211, 42);
            this.lblRecordPreallocate.Name = "lblRecordPreallocate";
            this.lblRecordPreallocate.Size = new System.Drawing.Size(115, 23);
            this.lblRecordPreallocate.TabIndex = 27;
            this.lblRecordPreallocate.Text = "Record Preallocate";
            this.lblRecordPreallocate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tceRecordPreallocate
            // 
            this.tceRecordPreallocate.Address = "00:00:00.00";
            this.tceRecordPreallocate.Frame = ((long)(0));
            this.tceRecordPreallocate.FrameRate = Renlerix.TimeCode.TimeCodeEditor.TCFrameRate.RATE_30FPS;
            this.tceRecordPreallocate.Location = new System.Drawing.Point(313, 43);
            this.tceRecordPreallocate.Name = "tceRecordPreallocate";
            this.tceRecordPreallocate.Size = new System.Drawing.Size(100, 20);
            this.tceRecordPreallocate.TabIndex = 0;
            this.tceRecordPreallocate.NewTimeCode += new System.EventHandler(this.tceRecordPreallocate_NewTimeCode);
            // 
            // chkTransitionMode
            // 
            this.chkTransitionMode.Location = new System.Drawing.Point(11, 14);
            this.chkTransitionMode.Name = "chkTransitionMode";
            this.chkTransitionMode.Size = new System.Drawing.Size(128, 24);
            this.chkTransitionMode.TabIndex = 28;
            this.chkTransitionMode.Text = "Transition Mode";
            // 
            // chkSwitchToLiveOption
            // 
            this.chkSwitchToLiveOption.Enabled = false;
            this.chkSwitchToLiveOption.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkSwitchToLiveOption.Location = new System.Drawing.Point(110, 20);
            this.chkSwitchToLiveOption.Name = "chkSwitchToLiveOption";
            this.chkSwitchToLiveOption.Size = new System.Drawing.Size(147, 17);
            this.chkSwitchToLiveOption.TabIndex = 29;
            this.chkSwitchToLiveOption.Text = "Switch To Live On Record";
            this.chkSwitchToLiveOption.CheckedChanged += new System.EventHandler(this.chkSwitchToLiveOption_CheckedChanged);
            // 
            // lblIngestThumbnailFrame
            // 
            this.lblIngestThumbnailFrame.BackColor = System.Drawing.Color.Transparent;
            this.lblIngestThumbnailFrame.Location = new System.Drawing.Point(6, 41);
            this.lblIngestThumbnailFrame.Name = "lblIngestThumbnailFrame";
            this.lblIngestThumbnailFrame.Size = new System.Drawing.Size(98, 24);
            this.lblIngestThumbnailFrame.TabIndex = 30;
            this.lblIngestThumbnailFrame.Text = "Thumbnail Frame";
            this.lblIngestThumbnailFrame.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tceIngestThumbnailFrame
            // 
            this.tceIngestThumbnailFrame.Address = "00:00:00.00";
            this.tceIngestThumbnailFrame.Frame = ((long)(0));
            this.tceIngestThumbnailFrame.FrameRate = Renlerix.TimeCode.TimeCodeEditor.TCFrameRate.RATE_30FPS;
            this.tceIngestThumbnailFrame.Location = new System.Drawing.Point(98, 43);
            this.tceIngestThumbnailFrame.Name = "tceIngestThumbnailFrame";
            this.tceIngestThumbnailFrame.Size = new System.Drawing.Size(100, 20);
            this.tceIngestThumbnailFrame.TabIndex = 31;
            this.tceIngestThumbnailFrame.NewTimeCode += new System.EventHandler(this.tceIngestThumbnailFrame_NewTimeCode);
            // 
            // chkGraphicsDisabled
            // 
            this.chkGraphicsDisabled.Location = new System.Drawing.Point(116, 14);
            this.chkGraphicsDisabled.Name = "chkGraphicsDisabled";
            this.chkGraphicsDisabled.Size = new System.Drawing.Size(176, 24);
            this.chkGraphicsDisabled.TabIndex = 32;
            this.chkGraphicsDisabled.Text = "Disable Graphics Functionality";
            this.chkGraphicsDisabled.CheckedChanged += new System.EventHandler(this.chkGraphicsDisabled_CheckedChanged);
            // 
            // grpDefaultDialogSettings
            // 
            this.grpDefaultDialogSettings.Controls.Add(this.nudDefaultCompressionRate);
            this.grpDefaultDialogSettings.Controls.Add(this.lblDefaultCompressionRate);
            this.grpDefaultDialogSettings.Controls.Add(this.tceRecordPreallocate);
            this.grpDefaultDialogSettings.Controls.Add(this.lblRecordPreallocate);
            this.grpDefaultDialogSettings.Controls.Add(this.tceIngestThumbnailFrame);
            this.grpDefaultDialogSettings.Controls.Add(this.cbDefaultVideoFormats);
            this.grpDefaultDialogSettings.Controls.Add(this.lblDefaultVideoFormat);
            this.grpDefaultDialogSettings.Controls.Add(this.lblIngestThumbnailFrame);
            this.grpDefaultDialogSettings.Controls.Add(this.cbDefaultCompressVideo);
            this.grpDefaultDialogSettings.Location = new System.Drawing.Point(16, 442);
            this.grpDefaultDialogSettings.Name = "grpDefaultDialogSettings";
            this.grpDefaultDialogSettings.Size = new System.Drawing.Size(539, 72);
            this.grpDefaultDialogSettings.TabIndex = 33;
            this.grpDefaultDialogSettings.TabStop = false;
            this.grpDefaultDialogSettings.Text = "Default Dialog Settings";
            // 
            // grpBehaviorSettings
            // 
            this.grpBehaviorSettings.Controls.Add(this.cbVideoReadAlgorithms);
            this.grpBehaviorSettings.Controls.Add(this.lblVideoReadAlgorithm);
            this.grpBehaviorSettings.Controls.Add(this.chkGraphicsDisabled);
            this.grpBehaviorSettings.Controls.Add(this.chkTransitionMode);
            this.grpBehaviorSettings.Location = new System.Drawing.Point(16, 514);
            this.grpBehaviorSettings.Name = "grpBehaviorSettings";
            this.grpBehaviorSettings.Size = new System.Drawing.Size(539, 39);
            this.grpBehaviorSettings.TabIndex = 34;
            this.grpBehaviorSettings.TabStop = false;
            this.grpBehaviorSettings.Text = "Behavior Settings";
            // 
            // cbVideoReadAlgorithms
            // 
            this.cbVideoReadAlgorithms.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbVideoReadAlgorithms.FormattingEnabled = true;
            this.cbVideoReadAlgorithms.Location = new System.Drawing.Point(430, 14);
            this.cbVideoReadAlgorithms.Name = "cbVideoReadAlgorithms";
            this.cbVideoReadAlgorithms.Size = new System.Drawing.Size(100, 21);
            this.cbVideoReadAlgorithms.TabIndex = 34;
            this.cbVideoReadAlgorithms.SelectedIndexChanged += new System.EventHandler(this.cbVideoReadAlgorithms_SelectedIndexChanged);
            // 
            // lblVideoReadAlgorithm
            // 
            this.lblVideoReadAlgorithm.AutoSize = true;
            this.lblVideoReadAlgorithm.Location = new System.Drawing.Point(318, 18);
            this.lblVideoReadAlgorithm.Name = "lblVideoReadAlgorithm";
            this.lblVideoReadAlgorithm.Size = new System.Drawing.Size(109, 13);
            this.lblVideoReadAlgorithm.TabIndex = 33;
            this.lblVideoReadAlgorithm.Text = "Video Read Algorithm";
            // 
            // AltitudePlugInConfigControl
            // 
            this.Controls.Add(this.grpBehaviorSettings);
            this.Controls.Add(this.grpDefaultDialogSettings);
            this.Controls.Add(this.chkSwitchToLiveOption);
            this.Controls.Add(this.cbProxySource);
            this.Controls.Add(this.nudProxyPollerDuration);
            this.Controls.Add(this.ckbEnableProxy);
            this.Controls.Add(this.gbVgaOutput);
            this.Controls.Add(this.gbDownconverter);
            this.Controls.Add(this.gbSDIOutput);
            this.Controls.Add(this.gbReference);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.cbEnableKeyer);
            this.Controls.Add(this.btnResetHardware);
            this.Controls.Add(this.lblDurationUnit);
            this.Name = "AltitudePlugInConfigControl";
            this.Size = new System.Drawing.Size(570, 584);
            this.gbReference.ResumeLayout(false);
            this.gbTimingControls.ResumeLayout(false);
            this.gbTimingControls.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trkVerticalTiming)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudVerticalTiming)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudHorizontalTiming)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkHorizontalTiming)).EndInit();
            this.gbSDIOutput.ResumeLayout(false);
            this.gbDownconverter.ResumeLayout(false);
            this.gbVgaOutput.ResumeLayout(false);
            this.gbVgaOutput.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudVerticalPosition)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudHorizontalPosition)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudHorizontalScale)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkVerticalPosition)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkHorizontalPosition)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkHorizontalScale)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudProxyPollerDuration)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDefaultCompressionRate)).EndInit();
            this.grpDefaultDialogSettings.ResumeLayout(false);
            this.grpBehaviorSettings.ResumeLayout(false);
            this.grpBehaviorSettings.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Raises ResetHardwareEvent; the button itself does nothing else.
		/// </summary>
		private void btnResetHardware_Click(object sender, System.EventArgs e)
		{
			// Fire off Reset Hardware Event
			if (this.ResetHardwareEvent != null)
			{
				this.ResetHardwareEvent();
			}
		}

		/// <summary>
		/// Resets both timing sliders and numeric boxes to the nominal 0. Writing the numeric boxes
		/// can already raise the timing events through their handlers, and both events are then
		/// raised again.
		/// </summary>
		private void btnDefault_Click(object sender, System.EventArgs e)
		{
			// Set values to default for genlock timing
			this.trkHorizontalTiming.Value	= NomGenlockHorizontalTiming;
			this.nudHorizontalTiming.Value  = NomGenlockHorizontalTiming;;
			this.trkVerticalTiming.Value	= NomGenlockVerticalTiming;
			this.nudVerticalTiming.Value	= NomGenlockVerticalTiming;;

			if (this.HorizontalTimingChangedEvent != null)
			{
				this.HorizontalTimingChangedEvent();
			}

			if (this.VerticalTimingChangedEvent != null)
			{
				this.VerticalTimingChangedEvent();
			}
		}

		/// <summary>
		/// SD formats, NotSpecified and Unrecognized disable the downconverter group and show
		/// transition mode. HD formats enable the downconverter, and on a single-channel system
		/// they hide transition mode unless it is already checked. For example, with one channel,
		/// VS1920x1080_59I and the box unchecked, the box is hidden and TransitionMode reads false.
		/// </summary>
		private void cbVideoFormats_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Disable downconverter for SD video standards
			switch ( (VideoStandard)this.cbVideoFormats.SelectedItem )
			{
				case VideoStandard.VS720x576_24PSF:
				case VideoStandard.VS720x486_23PSF:
				case VideoStandard.VS720x486_24PSF:
				case VideoStandard.VS525_NTSC:
				case VideoStandard.VS625_PAL:
				case VideoStandard.NotSpecified:
				case VideoStandard.Unrecognized:
					this.gbDownconverter.Enabled = false;
					this.chkTransitionMode.Visible = true;
					break;
				default:
					// If hd active enable downconverter
					this.gbDownconverter.Enabled = true;
					if (this.mNumChannels == 1 && !this.chkTransitionMode.Checked)
					{
						this.chkTransitionMode.Visible = false;
					}
					else
					{
						this.chkTransitionMode.Visible = true;
					}
					break;
			}

			// Fire off Video Standard Changed Event
			if (this.VideoStandardChangedEvent != null)
			{
				this.VideoStandardChangedEvent();
			}

			// Cleared after the first format change, including the one caused by the
			// VideoFormatEnumValue fallback.
			mStartupFlag = false;
		}

		/// <summary>
		/// Raises Output1SourceChangedEvent; the owner reads the new value from Output1Source or
		/// Output1SourceEnumValue.
		/// </summary>
		private void cbOutput1Source_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Fire off Output 1 Source Changed Event
			if (this.Output1SourceChangedEvent != null)
			{
				this.Output1SourceChangedEvent();
			}
		}

		/// <summary>
		/// Raises Output2SourceChangedEvent for every selection change, including those caused by
		/// the Output2Source setter.
		/// </summary>
		private void cbOutput2Source_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Fire off Output 2 Source Changed Event
			if (this.Output2SourceChangedEvent != null)
			{
				this.Output2SourceChangedEvent();
			}
		}

		/// <summary>
		/// Raises DownconverterVideoStandardChangedEvent; the new value comes from
		/// DownconverterVideoFormatEnumValue.
		/// </summary>
		private void cbDownconverterVideoFormats_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Fire off Downconverter Video Standard Changed Event
			if (this.DownconverterVideoStandardChangedEvent != null)
			{
				this.DownconverterVideoStandardChangedEvent();
			}
		}

		/// <summary>
		/// Raises DownconverterRasterModeChangedEvent when the raster mode selection changes.
		/// </summary>
		private void cbDownconverterRasterModes_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Fire off Downconverter Raster Mode Changed Event
			if (this.DownconverterRasterModeChangedEvent != null)
			{
				this.DownconverterRasterModeChangedEvent();
			}
		}

		/// <summary>
		/// Raises DownconverterSourceChangedEvent when the downconverter source selection changes.
		/// </summary>
		private void cbDownconverterSource_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Fire off Downconverter Source Changed Event
			if (this.DownconverterSourceChangedEvent != null)
			{
				this.DownconverterSourceChangedEvent();
			}
		}
		/// <summary>
		/// The timing controls are enabled or disabled by the FreeRun text match only when a
		/// subscriber is attached.
		/// </summary>
		private void cbReferenceSource_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.ReferenceSourceChangedEvent != null)
			{
				if (this.cbReferenceSource.Text == GenlockSource.FreeRun.ToString())
				{
					this.gbTimingControls.Enabled = false;
				}
				else
				{
					this.gbTimingControls.Enabled = true;
				}
				
				this.ReferenceSourceChangedEvent();
			}
		}
		
		/// <summary>
		/// Raises FrameFactorChangedEvent; FrameFactorEnumValue turns the new selection into the
		/// enum.
		/// </summary>
		private void cbFrameFactor_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Fire off Frame Factor Changed Event
			if (this.FrameFactorChangedEvent != null)
			{
				this.FrameFactorChangedEvent();
			}
		}
		/// <summary>
		/// Copies the box value into the slider. Scroll fires only on user movement, so this write
		/// does not call back into the slider handler.
		/// </summary>
		private void nudHorizontalTiming_ValueChanged(object sender, System.EventArgs e)
		{
			this.trkHorizontalTiming.Value	= (int)nudHorizontalTiming.Value;
			// Fire off Horizontal Timing Changed Event
			if (this.HorizontalTimingChangedEvent != null)
			{
				this.HorizontalTimingChangedEvent();
			}
		}

		/// <summary>
		/// Copies the vertical box value into its slider, then raises VerticalTimingChangedEvent.
		/// </summary>
		private void nudVerticalTiming_ValueChanged(object sender, System.EventArgs e)
		{
			this.trkVerticalTiming.Value	= (int)nudVerticalTiming.Value;
			// Fire off Vertical Timing Changed Event
			if (this.VerticalTimingChangedEvent != null)
			{
				this.VerticalTimingChangedEvent();
			}
		}

		/// <summary>
		/// Writing the numeric box raises its ValueChanged handler, which raises
		/// HorizontalTimingChangedEvent too, so a drag to a new value reaches subscribers twice.
		/// </summary>
		private void trkHorizontalTiming_Scroll(object sender, System.EventArgs e)
		{
			nudHorizontalTiming.Value = trkHorizontalTiming.Value;
			// Fire off Horizontal Timing Changed Event
			if (this.HorizontalTimingChangedEvent != null)
			{
				this.HorizontalTimingChangedEvent();
			}
		}

		/// <summary>
		/// As with the horizontal slider, the numeric box write triggers its own vertical timing
		/// event before this one.
		/// </summary>
		private void trkVerticalTiming_Scroll(object sender, System.EventArgs e)
		{
			nudVerticalTiming.Value = trkVerticalTiming.Value;
			// Fire off Vertical Timing Changed Event
			if (this.VerticalTimingChangedEvent != null)
			{
				this.VerticalTimingChangedEvent();
			}
		}
		/// <summary>
		/// Keeps the scale slider in step with the numeric box, then raises
		/// HorizontalScaleChangedEvent.
		/// </summary>
		private void nudHorizontalScale_ValueChanged(object sender, System.EventArgs e)
		{
			this.trkHorizontalScale.Value	= (int)nudHorizontalScale.Value;
			// Fire off Horizontal Scale Changed Event
			if (this.HorizontalScaleChangedEvent != null)
			{
				this.HorizontalScaleChangedEvent();
			}
		}

		/// <summary>
		/// Keeps the horizontal position slider in step with the numeric box, then raises
		/// HorizontalPositionChangedEvent.
		/// </summary>
		private void nudHorizontalPosition_ValueChanged(object sender, System.EventArgs e)
		{
			this.trkHorizontalPosition.Value	= (int)nudHorizontalPosition.Value;
			// Fire off Horizontal Position Changed Event
			if (this.HorizontalPositionChangedEvent != null)
			{
				this.HorizontalPositionChangedEvent();
			}
		}

		/// <summary>
		/// Keeps the vertical position slider in step with the numeric box, then raises
		/// VerticalPositionChangedEvent.
		/// </summary>
		private void nudVerticalPosition_ValueChanged(object sender, System.EventArgs e)
		{
			this.trkVerticalPosition.Value	= (int)nudVerticalPosition.Value;
			// Fire off Vertical Position Changed Event
			if (this.VerticalPositionChangedEvent != null)
			{
				this.VerticalPositionChangedEvent();
			}
		}
		/// <summary>
		/// Updating the numeric box also raises HorizontalScaleChangedEvent through that box's
		/// handler.
		/// </summary>
		private void trkHorizontalScale_Scroll(object sender, System.EventArgs e)
		{
			this.nudHorizontalScale.Value = trkHorizontalScale.Value;
			// Fire off Horizontal Scale Changed Event
			if (this.HorizontalScaleChangedEvent != null)
			{
				this.HorizontalScaleChangedEvent();
			}
		}

		/// <summary>
		/// Updating the numeric box also raises HorizontalPositionChangedEvent through that box's
		/// handler.
		/// </summary>
		private void trkHorizontalPosition_Scroll(object sender, System.EventArgs e)
		{
			this.nudHorizontalPosition.Value = trkHorizontalPosition.Value;
			// Fire off Horizontal Position Changed Event
			if (this.HorizontalPositionChangedEvent != null)
			{
				this.HorizontalPositionChangedEvent();
			}
		}

		/// <summary>
		/// Updating the numeric box also raises VerticalPositionChangedEvent through that box's
		/// handler.
		/// </summary>
		private void trkVerticalPosition_Scroll(object sender, System.EventArgs e)
		{
			this.nudVerticalPosition.Value = trkVerticalPosition.Value;
			// Fire off Vertical Position Changed Event
			if (this.VerticalPositionChangedEvent != null)
			{
				this.VerticalPositionChangedEvent();
			}
		}
		
		/// <summary>
		/// Raises EnableKeyerChangedEvent for user clicks and for changes made through the
		/// EnableKeyer setter.
		/// </summary>
		private void cbEnableKeyer_CheckedChanged(object sender, System.EventArgs e)
		{

			if (this.EnableKeyerChangedEvent != null)
			{
				this.EnableKeyerChangedEvent();
			}
		}

		/// <summary>
		/// Runs once per second while EnableTimer is on, and hands each tick to
		/// UpdateLockStatusEvent.
		/// </summary>
		private void tLockStatusUpdate_Tick(object sender, System.EventArgs e)
		{
			if (this.UpdateLockStatusEvent != null)
			{
				this.UpdateLockStatusEvent();
			}
		}

		/// <summary>
		/// Both radio buttons share this handler, so switching modes raises
		/// VgaOutputModeChangedEvent twice: once for the button being cleared and once for the
		/// button being checked.
		/// </summary>
		private void rbnVgaOutputMode_Changed(object sender, System.EventArgs e)
		{
			if (VgaOutputModeChangedEvent != null)
			{
				this.VgaOutputModeChangedEvent();
			}
		}

		/// <summary>
		/// The event is raised before the related controls are enabled or disabled, so subscribers
		/// run while those controls still have their old state.
		/// </summary>
		private void ckbEnableProxy_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.EnableProxyEvent != null)
			{
				this.EnableProxyEvent();
			}

			// Enable and disable the poller controls only if proxy is enabled
			bool enabled = this.ckbEnableProxy.Checked;
            this.nudProxyPollerDuration.Enabled = enabled;
            this.cbProxySource.Enabled = enabled;
            this.chkSwitchToLiveOption.Enabled = enabled;
		}

		/// <summary>
		/// Raises ProxyPollerDurationChangedEvent whenever the duration value changes.
		/// </summary>
		private void nudProxyPollerDuration_ValueChanged(object sender, System.EventArgs e)
		{
			if (this.ProxyPollerDurationChangedEvent != null)
			{
				this.ProxyPollerDurationChangedEvent();
			}
		}

		/// <summary>
		/// Raises ProxySourceChangedEvent, including once during construction before any subscriber
		/// exists.
		/// </summary>
		private void cbProxySource_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.ProxySourceChangedEvent != null)
			{
				this.ProxySourceChangedEvent();
			}
		}

        /// <summary>
        /// Raises VgaSourceChangedEvent when the VGA source selection changes.
        /// </summary>
        private void cbVgaSource_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.VgaSourceChangedEvent != null)
            {
                this.VgaSourceChangedEvent();
            }
        }

		/// <summary>
		/// Handles the default compression rate box and raises CompressionRateChangedEvent.
		/// </summary>
		private void numericUpDown1_ValueChanged(object sender, EventArgs e)
		{
			if (this.CompressionRateChangedEvent != null)
			{
				this.CompressionRateChangedEvent();
			}
		}

		/// <summary>
		/// Raises DefaultVideoStandardChangedEvent, including when DefaultVideoFormatEnumValue
		/// selects its fallback.
		/// </summary>
		private void cbDefaultVideoFormats_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (this.DefaultVideoStandardChangedEvent != null)
			{
				this.DefaultVideoStandardChangedEvent();
			}
		}

		/// <summary>
		/// The compression rate box is only editable while compression is checked, and it is
		/// updated before the event is raised.
		/// </summary>
		private void cbDefaultCompressVideo_CheckedChanged(object sender, EventArgs e)
		{
			this.nudDefaultCompressionRate.Enabled = this.cbDefaultCompressVideo.Checked;

			if (this.DefaultCompressVideoChangedEvent != null)
			{
				this.DefaultCompressVideoChangedEvent();
			}
		}

        /// <summary>
        /// Raises SwitchToLiveOptionChangeEvent; the box is only enabled while proxy is enabled.
        /// </summary>
        private void chkSwitchToLiveOption_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.SwitchToLiveOptionChangeEvent != null)
            {
                this.SwitchToLiveOptionChangeEvent();
            }
        }

        /// <summary>
        /// Raises GraphicsDisabledChangedEvent when the graphics box is toggled.
        /// </summary>
        private void chkGraphicsDisabled_CheckedChanged(object sender, EventArgs e)
        {
            if (this.GraphicsDisabledChangedEvent != null)
            {
                this.GraphicsDisabledChangedEvent();
            }
        }
        /// <summary>
        /// Raises IngestThumbnailFrameChangedEvent when the thumbnail timecode editor reports a new
        /// timecode.
        /// </summary>
        private void tceIngestThumbnailFrame_NewTimeCode(object sender, EventArgs e)
        {
            if (this.IngestThumbnailFrameChangedEvent != null)
            {
                this.IngestThumbnailFrameChangedEvent();
            }
        }

		/// <summary>
		/// Raises RecordPreallocateChangedEvent when the preallocate timecode editor reports a new
		/// timecode.
		/// </summary>
		private void tceRecordPreallocate_NewTimeCode(object sender, EventArgs e)
		{
			if (this.RecordPreallocateChangedEvent != null)
			{
				this.RecordPreallocateChangedEvent();
			}
		}

        /// <summary>
        ///  Fires off VideoReadAlgorithmChangedEvent.
        /// </summary>
        private void cbVideoReadAlgorithms_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Raised for selection changes caused by the VideoReadAlgorithmEnumValue setter as
            // well as by the user.
            if (this.VideoReadAlgorithmChangedEvent != null)
            {
                this.VideoReadAlgorithmChangedEvent();
            }
        }

        /// <summary>
        /// A static list used by GetStandardFromString, holding the same entries in the same order
        /// as VideoStandardListAll.
        /// </summary>
        protected static object[] VideoStandards = new object[]{ VideoStandard.VS1920x1080_60I,
                                                                 VideoStandard.VS1920x1080_59I,
                                                                 VideoStandard.VS1920x1080_50I,
                                                                 VideoStandard.VS1920x1080_30PSF,
                                                                 VideoStandard.VS1920x1080_29PSF,
                                                                 VideoStandard.VS1920x1080_25PSF,
                                                                 VideoStandard.VS1920x1080_24PSF,
                                                                 VideoStandard.VS1920x1080_23PSF,
                                                                 VideoStandard.VS1280x720_60P,
                                                                 VideoStandard.VS1280x720_59P,
                                                                 VideoStandard.VS1280x720_50P,
                                                                 VideoStandard.VS1280x720_24P,
                                                                 VideoStandard.VS1280x720_23P,
                                                                 VideoStandard.VS625_PAL,
                                                                 VideoStandard.VS525_NTSC,
                                                                 VideoStandard.VS720x486_24PSF,
                                                                 VideoStandard.VS720x486_23PSF,
                                                                 VideoStandard.VS720x576_24PSF };
	}
}
