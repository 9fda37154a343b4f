/*
 * Keeps one channel's video, VGA, proxy and recording settings in fields and moves them between a
 * settings file, an AltitudePlugInConfigControl and an AltitudeChannelController. LoadConfig reads
 * the shared Channels key into the AltitudeChannelDefiner singleton and the channel's own key into
 * the fields, then pushes the fields into the control. SaveConfig runs the reverse path: it pulls
 * control values back into the fields and then writes them. Create builds the tree item and its
 * control once and subscribes a handler to each control event; each handler forwards the new value
 * straight to the controller or to the record and ingest factories, so a change takes effect
 * before any save. Shutdown writes the shared settings and detaches the handlers. Most methods
 * catch and log their own exceptions, so a failure ends that method early and leaves the fields it
 * had not reached unchanged.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Star.SettingsXpress;
using Renlerix.Configuration;
using Renlerix.Configuration.Dockable;
using Renlerix.Utility;

namespace Renlerix.Solsavel.BackEnd.ChannelPlugIns.AltitudePlugIn
{
    /// <summary>
    /// One instance serves one channel, identified by mGuid. Its state is shared with other
    /// channels only through the AltitudeChannelDefiner singleton and the Channels settings key.
    /// </summary>
    public class AltitudeConfigManager : IConfigExplorerClient
    {
        #region Variables and Locks....................................
        /// <summary>
        /// ReadSettings replaces this from the stored Name value, and GetControlValues replaces it
        /// from the control's ChannelName. Name therefore reports whichever of the two ran last.
        /// </summary>
        protected string mName = string.Empty;
        /// <summary>
        /// ReadSettings can replace this from the stored Guid value. Because the Key property
        /// builds its path from this field on every access, a changed guid redirects later reads
        /// and writes to a different subkey.
        /// </summary>
        protected string mGuid = string.Empty;

        // XML string constants
        protected const string ReferenceSourceXML = "Source";
        /// <summary>
        /// Each constant is the element name that ReadSettings and SaveSettings pair with one
        /// field. If a string changes, values saved under the old name are no longer read, and the
        /// field falls back to its default.
        /// </summary>
        protected const string ReferenceHTimeXML = "HorizontalTime";
        protected const string ReferenceVTimeXML = "VerticalTime";
        protected const string EnableKeyingXML = "Keying";
        protected const string NameXML = "Name";
        protected const string GuidXML = "Guid";

        protected const string VgaRgbOutputModeXML = "RGBOutputMode";
        protected const string VgaFrameFactorXML = "FrameFactor";
        protected const string VgaHScaleXML = "HorizontalScale";
        protected const string VgaHPositionXML = "HorizontalPosition";
        protected const string VgaSourceXML = "VgaSource";
        protected const string VgaVPositionXML = "VerticalPosition";

        protected const string VideoFormatXML = "VideoFormat";
        protected const string CurrentlyHDXML = "CurrentlyHD";
        protected const string Output1SourceXML = "Output1Source";
        protected const string Output2SourceXML = "Output2Source";
        protected const string DownconverterVideoFormatXML = "DownconverterVideoFormat";
        protected const string DownconverterSourceXML = "DownconverterSource";
        protected const string DownconverterRasterModeXML = "DownconverterRasterMode";
        protected const string EnableProxyXML = "EnableProxy";
        protected const string ProxySwitchToLiveXML = "ProxySwitchToLiveEnabled";
        protected const string ProxySourceXML = "ProxySource";
        protected const string ProxyPollerDurationXML = "ProxyPollerDuration";
        protected const string DefaultCompressionRateXML = "DefaultCompressionRate";
        protected const string DefaultVideoFormatXML = "DefaultVideoFormat";
        protected const string DefaultCompressVideoXML = "DefaultCompressVideo";
        protected const string RecordPreallocateXML = "RecordPreallocate";
        protected const string IngestThumbnailFrameXML = "IngestThumbnailFrame";
        protected const string GraphicsDisabledXML = "GraphicsDisabled";
        protected const string VideoReadAlgorithmXML = "VideoReadAlgorithm";
        /// <summary>
        /// These six names are read and written on the shared Channels key by
        /// ReadGlobalChannelSettings and SaveGlobalChannelSettings, not on the per-channel key, so
        /// every channel sees the same values.
        /// </summary>
        protected const string PlayQueueLimitXML = "PlayQueueLimit";
        protected const string BufferSizeXML = "BufferSize";
        protected const string PrefetcherXML = "Prefetcher";
        protected const string PredictorXML = "Predictor";
        protected const string EBufferSizeXML = "EBufferSize";
        protected const string EMegabytesPerReadXML = "EMegabytesPerRead";

        /// <summary>
        /// TransitionModeXML is a per-channel value. HDTransitionEnabledSystemXML lives on the
        /// shared key: SaveGlobalChannelSettings can only set it to true, and ChangeGlobalSettings
        /// can only set it to false.
        /// </summary>
        protected const string TransitionModeXML = "HDTransitionMode";
        protected const string HDTransitionEnabledSystemXML = "HDTransitionEnabledSystem";
        
        protected const int VSBeginning = 2;
        protected const int FpsNumberLength = 2;
        protected const int Pixel1920 = 1920;
        protected const int Pixel1280 = 1280;
        /// <summary>
        /// GetControlValues sets this flag when any of seven settings changes: video format,
        /// compression rate, default video format, default compress video, record preallocate,
        /// ingest thumbnail frame or transition mode. SaveConfig shows the restart message while
        /// the flag is set and then clears it. The other fields are copied without touching the
        /// flag.
        /// </summary>
        protected Boolean mChannelConfigChanged;

        protected int mReferenceHTime = 0;
        protected int mReferenceVTime = 0;
        protected int mVgaHScale = 0;
        protected bool mEnableKeying;
        protected bool mEnableProxy;
        protected bool mProxySwitchToLiveOption;
        protected long mRecordPreallocate = 0;
        protected long mIngestThumbnailFrame = 0;
        protected bool mTransitionMode;
        protected bool mGraphicsDisabled;

        /// <summary>
        /// Source, format and mode fields hold enum member names. That is the form in which they
        /// are stored and handed to the control's string properties. These initial values apply
        /// until ReadSettings or GetControlValues replaces them.
        /// </summary>
        protected string mReferenceSource = GenlockSource.FreeRun.ToString();
        protected string mVgaFrameFactor = VgaFrameFactor.Quad.ToString();
        /// <summary>
        /// Both positions start at 128, and ReadSettings falls back to the same literal 128 when
        /// the element is missing.
        /// </summary>
        protected int mVgaHPosition = 128;
        protected int mVgaVPosition = 128;
        protected string mVgaSource = VideoSource.Program.ToString();
        protected string mVideoFormat = VideoStandard.VS1920x1080_59I.ToString();
        protected string mOutput1Source = VideoSource.Program.ToString();
        protected String mOutput2Source = VideoSource.Key.ToString();
        protected String mDownconverterVideoFormat = VideoStandard.VS625_PAL.ToString();
        protected String mDownconverterSource = VideoSource.Program.ToString();
        protected String mDownconverterRasterMode = RasterMode.Anamorphic.ToString();
        protected Boolean mVgaRgbOutputMode = true;
        /// <summary>
        /// ReadSettings uses the same literal 110 as its fallback, so a channel with no stored rate
        /// keeps 110.
        /// </summary>
        protected int mCompressionRate = 110;
        protected string mDefaultVideoFormat = VideoStandard.VS1920x1080_59I.ToString();
        protected bool mDefaultCompressVideo = true;
        /// <summary>
        /// Records whether the routing last applied by the video standard handler was HD. That
        /// handler compares the new standard's class against this flag and reconfigures routing
        /// only when the class changes.
        /// </summary>
        protected bool mCurrentlyHDMode = true;
        /// <summary>
        /// Stays true from construction until the first video standard event has reconfigured
        /// routing. It forces that first reconfiguration whatever mCurrentlyHDMode holds.
        /// </summary>
        protected Boolean mStartup;
        protected string mProxySource = VideoSource.Program.ToString();
        /// <summary>
        /// The field starts at 100, but ReadSettings falls back to 30 when the key has no
        /// ProxyPollerDuration. A loaded channel without that element therefore ends up with 30,
        /// not 100.
        /// </summary>
        protected int mProxyPollerDuration = 100;
        /// <summary>
        /// Stored and read back as its integer value, so renumbering ReadAlgorithms members would
        /// change the meaning of saved settings.
        /// </summary>
        protected ReadAlgorithms mVideoReadAlgorithm = ReadAlgorithms.Block;

        /// <summary>
        /// Stays null until Create runs. Every method that touches the control returns early while
        /// it is null, so they are all harmless to call before Create.
        /// </summary>
        protected ConfigItemDef mItem = null;
        /// <summary>
        /// Replaced on every Create call with the server passed in.
        /// </summary>
        protected IConfigExplorerServer mConfigServer = null;
        protected AltitudeChannelController mAltitudeController = null;

        protected ILogger mLogger;

        public ConfigItemDef Item
        {
            get
            {
                return mItem;
            }
        }

        public ILogger Logger
        {
            get
            {
                return mLogger;
            }
            set
            {
                mLogger = value;
            }
        }

        /// <summary>
        /// Gets the Name of this instance
        /// </summary>
        public string Name
        {
            get
            {
                return mName;
            }
        }

        /// <summary>
        /// Gets the GUID for this instance
        /// </summary>
        public string MOID
        {
            get
            {
                return mGuid;
            }
        }

        /// <summary>
        /// Resolved from SettingsFile.Settings on every access, so it follows whichever file the
        /// last SettingsFile.Create call set up. Reads and writes on this key are shared by all
        /// channels.
        /// </summary>
        protected SettingsKey GlobalChannelKey
        {
            get
            {
                return   SettingsFile.Settings.CreateSubKey("System").CreateSubKey("Channels");
            }
        }

        /// <summary>
        /// Gets the Settings access key for this object
        /// </summary>
        protected SettingsKey Key
        {
            get
            {
                // Appends "c" to the guid to form the subkey name; for example, guid "1234" gives
                // System/Channels/c1234. The path is rebuilt on each get from the current mGuid.
                return SettingsFile.Settings.CreateSubKey("System").CreateSubKey("Channels").CreateSubKey("c" + mGuid);
            }
        }
        #endregion
        #region Public Methods ....................................... 
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name"></param>
        /// <param name="guid"></param>
        public AltitudeConfigManager(string name, string guid, AltitudeChannelController altitudeController)
        {
            mName = name;
            mGuid = guid;
            mAltitudeController = altitudeController;
            // Both flags are set to true. mStartup guarantees that the first video standard event
            // after construction reconfigures routing and output.
            mCurrentlyHDMode = true;
            mStartup = true;

            // A logger is always created here, so every catch block has one to use even if the
            // Logger property is never set.
            this.mLogger = EmptyLoggerFactory.GetFromMORepo().CreateNewLogger("EFXPlugIn", "ConfigManager");
        }

        /// <summary>
        /// Get the transition mode boolean
        /// </summary>
        /// <returns>Transition Mode</returns>
        public bool GetTransitionEnabled()
        {
            // Returns the field that ReadSettings derives or loads and GetControlValues updates
            // from the control. It does not reflect an unsaved change still sitting in the
            // control.
            return mTransitionMode;
        }

        /// <summary>
        /// Get the Video Standard 
        /// </summary>
        /// <returns>VideoStandard</returns>
        public VideoStandard GetVideoStandard()
        {
            try 
            {
                // Parses the stored format name rather than reading the control, so the result
                // reflects the last load or save. Any exception from the conversion, for example a
                // name that is not a VideoStandard member, yields VideoStandard.Unrecognized
                // instead.
                return AltitudePlugInConfigControl.GetStandardFromString(this.mVideoFormat);
            }
            catch (Exception)
            {
                return VideoStandard.Unrecognized;
            }
        }

        /// <summary>
        /// Get the size and frame rate info from the video standard
        /// </summary>
        public void GetDataRateInfo()
        {
            try
            {
                // Before Create there is no control to read the format from. The method then
                // leaves the controller's RecordInfo and offset untouched; LoadConfig relies on
                // this when it runs before Create.
                if (mItem == null)
                    return;

                // Takes the standard from the control, not from mVideoFormat. While the user is
                // editing, the result therefore follows the selection in the control even before
                // it is saved.
                AltitudePlugInConfigControl altitudeControl = (AltitudePlugInConfigControl)mItem.mUserControl;
                VideoStandard standard = altitudeControl.VideoFormatEnumValue;
                Size size = AltitudeChannelDefiner.Instance.VideoFormatSize(standard);
               
                // A fresh bundle is filled and handed to the controller only at the end. If
                // anything throws part way, the controller keeps its previous RecordInfo, although
                // SetOffset may already have been applied.
                AltitudeRecordBundle info = new AltitudeRecordBundle(null, 0);
                info.Height = size.Height;
                info.Width = size.Width;
                info.FrameRate = AltitudeChannelDefiner.Instance.FrameRateFromStandard(standard);

                // The scan-type test looks for a capital "I" anywhere in the enum member name.
                // With no "I", and not NTSC or PAL, the format counts as progressive and the offset
                // is 1. With an "I", or for NTSC and PAL, it counts as interlaced and the offset is
                // 2. For example, VS1920x1080_59I gives offset 2. A new member name that contains
                // "I" for another reason would be classed as interlaced.
                int index = standard.ToString().IndexOf("I");
                if (index == -1 && standard != VideoStandard.VS525_NTSC && standard != VideoStandard.VS625_PAL)
                {
                    info.IsProgressive = true;
                    mAltitudeController.SetOffset(1);
                }
                else
                {
                    info.IsProgressive = false;
                    mAltitudeController.SetOffset(2);
                }

                // Only the five listed members count as standard definition. Every other value,
                // including Unrecognized and any member added later, falls to the HD branch.
                switch (standard)
                {
                    // SD container
                    case VideoStandard.VS720x486_23PSF:
                    case VideoStandard.VS720x486_24PSF:
                    case VideoStandard.VS525_NTSC:
                    case VideoStandard.VS720x576_24PSF:
                    case VideoStandard.VS625_PAL:
                        info.IsHighDefinition = false;
                        break;

                    // HD container
                    default:
                        info.IsHighDefinition = true;
                        break;
                }

                // The controller receives a new bundle on every call; callers invoke this after
                // each load, save, Create and video standard change.
                mAltitudeController.RecordInfo = info;
            }
            catch( Exception e )
            {
                mLogger.LogException( e );
            }
        }

        #endregion
        #region Implementation of IConfigExplorerClient ..............
        /// <summary>
        /// Create the configuration item and its user control and add it to the server's tree
        /// </summary>
        public bool Create(IConfigExplorerServer server)
        {
            // The item, the control and the event subscriptions are built only on the first call.
            // Later calls reuse the same item and reach only the lines after this block.
            if (mItem == null)
            {
                mItem = new ConfigItemDef();
                mItem.mCaption = mName;

                AltitudePlugInConfigControl altitudeControl = new AltitudePlugInConfigControl();
                // Each control event is bound to the matching handler below. Shutdown must remove
                // exactly this set, so a new event added here also needs a matching removal there.
                altitudeControl.ResetHardwareEvent += new EmptyDelegate(altitudeControl_ResetHardwareEvent);
                altitudeControl.ReferenceSourceChangedEvent += new EmptyDelegate(altitudeControl_ReferenceSourceChangedEvent);
                altitudeControl.VideoStandardChangedEvent += new EmptyDelegate(altitudeControl_VideoStandardChangedEvent);
                altitudeControl.Output1SourceChangedEvent += new EmptyDelegate(altitudeControl_Output1SourceChangedEvent);
                altitudeControl.Output2SourceChangedEvent += new EmptyDelegate(altitudeControl_Output2SourceChangedEvent);
                altitudeControl.DownconverterVideoStandardChangedEvent += new EmptyDelegate(altitudeControl_DownconverterVideoStandardChangedEvent);
                altitudeControl.DownconverterRasterModeChangedEvent += new EmptyDelegate(altitudeControl_DownconverterRasterModeChangedEvent);
                altitudeControl.DownconverterSourceChangedEvent += new EmptyDelegate(altitudeControl_DownconverterSourceChangedEvent);
                altitudeControl.HorizontalTimingChangedEvent += new EmptyDelegate(altitudeControl_HorizontalTimingChangedEvent);
                altitudeControl.VerticalTimingChangedEvent += new EmptyDelegate(altitudeControl_VerticalTimingChangedEvent);
                altitudeControl.UpdateLockStatusEvent += new EmptyDelegate(altitudeControl_UpdateLockStatusEvent);
                altitudeControl.EnableKeyerChangedEvent += new EmptyDelegate(altitudeControl_EnableKeyerChangedEvent);
                altitudeControl.VgaOutputModeChangedEvent += new EmptyDelegate(altitudeControl_VgaOutputModeChangedEvent);
                altitudeControl.VgaSourceChangedEvent += new EmptyDelegate(altitudeControl_VgaSourceChangedEvent);
                altitudeControl.FrameFactorChangedEvent += new EmptyDelegate(altitudeControl_FrameFactorChangedEvent);
                altitudeControl.HorizontalScaleChangedEvent += new EmptyDelegate(altitudeControl_HorizontalScaleChangedEvent);
                altitudeControl.HorizontalPositionChangedEvent += new EmptyDelegate(altitudeControl_HorizontalPositionChangedEvent);
                altitudeControl.VerticalPositionChangedEvent += new EmptyDelegate(altitudeControl_VerticalPositionChangedEvent);
                altitudeControl.EnableProxyEvent += new EmptyDelegate(altitudeControl_EnableProxyEvent);
                altitudeControl.ProxyPollerDurationChangedEvent += new EmptyDelegate(altitudeControl_ProxyPollerDurationChangedEvent);
                altitudeControl.ProxySourceChangedEvent += new EmptyDelegate(altitudeControl_ProxySourceChangedEvent);
                altitudeControl.CompressionRateChangedEvent += new EmptyDelegate(altitudeControl_CompressionRateChangedEvent);
                altitudeControl.DefaultVideoStandardChangedEvent += new EmptyDelegate(altitudeControl_DefaultVideoStandardChangedEvent);
                altitudeControl.DefaultCompressVideoChangedEvent += new EmptyDelegate(altitudeControl_DefaultCompressVideoChangedEvent);
                altitudeControl.RecordPreallocateChangedEvent += new EmptyDelegate(altitudeControl_RecordPreallocateChangedEvent);
                altitudeControl.SwitchToLiveOptionChangeEvent += new EmptyDelegate(altitudeControl_SwitchToLiveOptionChangeEvent);
                altitudeControl.IngestThumbnailFrameChangedEvent += new EmptyDelegate(altitudeControl_IngestThumbnailFrameChangedEvent);
                altitudeControl.GraphicsDisabledChangedEvent += new EmptyDelegate(altitudeControl_GraphicsDisabledChangedEvent);
                altitudeControl.VideoReadAlgorithmChangedEvent += new EmptyDelegate(altitudeControl_VideoReadAlgorithmChangedEvent);

                mItem.mClient = this;
                // The control is kept only inside the item. Every other method reaches it by
                // casting mItem.mUserControl back to AltitudePlugInConfigControl.
                mItem.mUserControl = altitudeControl;
                mItem.mUserControl.Height = altitudeControl.Height;
                mItem.mUserControl.Width = altitudeControl.Width;

                mItem.mId = mGuid;
                mItem.mImage = Renlerix.Utility.IconFactory.Channel;
                mItem.mImageLarge = Renlerix.Utility.IconFactory.Channel;
                mItem.mToolTip = "Configure EFX Stream";

                // Copies the current field values into the new control. If LoadConfig ran before
                // Create, the loaded settings appear in it; otherwise the field defaults do.
                SetUpControls();
            }

            mConfigServer = server;
            // Runs on every Create call, so the controller's RecordInfo and offset are refreshed
            // even when the item already existed.
            GetDataRateInfo();

            // The result of this call is the method's return value. Repeated Create calls hand the
            // server the same item object again.
            return server.AddTreeItemToGroup("STREAM_1E9E5C9A-2340-433e-B42F-4DDD8B10BC3F", "", mItem);
        }

        /// <summary>
        /// A chance to remove the User Control from the data store
        /// </summary>
        public void Shutdown()
        {
            // Nothing was created, so nothing can be destroyed
            if (mItem == null)
                return;

            // Writes the shared buffer settings and the HD transition flag before the handlers are
            // detached. A channel whose Create never ran returns above without writing anything.
            SaveGlobalChannelSettings(GlobalChannelKey);

            AltitudePlugInConfigControl altitudeControl = (AltitudePlugInConfigControl)mItem.mUserControl;
            // Removing a handler with a newly built delegate works because delegates compare equal
            // when target and method match. mItem is not cleared, so a later Create skips the
            // subscription block.
            altitudeControl.ResetHardwareEvent -= new EmptyDelegate(altitudeControl_ResetHardwareEvent);
            altitudeControl.ReferenceSourceChangedEvent -= new EmptyDelegate(altitudeControl_ReferenceSourceChangedEvent);
            altitudeControl.VideoStandardChangedEvent -= new EmptyDelegate(altitudeControl_VideoStandardChangedEvent);
            altitudeControl.Output1SourceChangedEvent -= new EmptyDelegate(altitudeControl_Output1SourceChangedEvent);
            altitudeControl.Output2SourceChangedEvent -= new EmptyDelegate(altitudeControl_Output2SourceChangedEvent);
            altitudeControl.DownconverterVideoStandardChangedEvent -= new EmptyDelegate(altitudeControl_DownconverterVideoStandardChangedEvent);
            altitudeControl.DownconverterRasterModeChangedEvent -= new EmptyDelegate(altitudeControl_DownconverterRasterModeChangedEvent);
            altitudeControl.DownconverterSourceChangedEvent -= new EmptyDelegate(altitudeControl_DownconverterSourceChangedEvent);
            altitudeControl.HorizontalTimingChangedEvent -= new EmptyDelegate(altitudeControl_HorizontalTimingChangedEvent);
            altitudeControl.VerticalTimingChangedEvent -= new EmptyDelegate(altitudeControl_VerticalTimingChangedEvent);
            altitudeControl.UpdateLockStatusEvent -= new EmptyDelegate(altitudeControl_UpdateLockStatusEvent);
            altitudeControl.EnableKeyerChangedEvent -= new EmptyDelegate(altitudeControl_EnableKeyerChangedEvent);
            altitudeControl.VgaOutputModeChangedEvent -= new EmptyDelegate(altitudeControl_VgaOutputModeChangedEvent);
            altitudeControl.VgaSourceChangedEvent -= new EmptyDelegate(altitudeControl_VgaSourceChangedEvent);
            altitudeControl.FrameFactorChangedEvent -= new EmptyDelegate(altitudeControl_FrameFactorChangedEvent);
            altitudeControl.HorizontalScaleChangedEvent -= new EmptyDelegate(altitudeControl_HorizontalScaleChangedEvent);
            altitudeControl.HorizontalPositionChangedEvent -= new EmptyDelegate(altitudeControl_HorizontalPositionChangedEvent);
            altitudeControl.VerticalPositionChangedEvent -= new EmptyDelegate(altitudeControl_VerticalPositionChangedEvent);
            altitudeControl.EnableProxyEvent -= new EmptyDelegate(altitudeControl_EnableProxyEvent);
            altitudeControl.ProxyPollerDurationChangedEvent -= new EmptyDelegate(altitudeControl_ProxyPollerDurationChangedEvent);
            altitudeControl.ProxySourceChangedEvent -= new EmptyDelegate(altitudeControl_ProxySourceChangedEvent);
            altitudeControl.CompressionRateChangedEvent -= new EmptyDelegate(altitudeControl_CompressionRateChangedEvent);
            altitudeControl.DefaultVideoStandardChangedEvent -= new EmptyDelegate(altitudeControl_DefaultVideoStandardChangedEvent);
            altitudeControl.DefaultCompressVideoChangedEvent -= new EmptyDelegate(altitudeControl_DefaultCompressVideoChangedEvent);
            altitudeControl.RecordPreallocateChangedEvent -= new EmptyDelegate(altitudeControl_RecordPreallocateChangedEvent);
            altitudeControl.SwitchToLiveOptionChangeEvent -= new EmptyDelegate(altitudeControl_SwitchToLiveOptionChangeEvent);
            altitudeControl.IngestThumbnailFrameChangedEvent -= new EmptyDelegate(altitudeControl_IngestThumbnailFrameChangedEvent);
            altitudeControl.GraphicsDisabledChangedEvent -= new EmptyDelegate(altitudeControl_GraphicsDisabledChangedEvent);
            altitudeControl.VideoReadAlgorithmChangedEvent -= new EmptyDelegate(altitudeControl_VideoReadAlgorithmChangedEvent);


        }

        /// <summary>
        /// Read the data from the XML key
        /// </summary>
        /// <param name="key"></param>
        public void ReadSettings(SettingsKey key)
        {
            try
            {
                // Where the fallback is the current field, a missing element keeps the field's
                // earlier value. Where the fallback is a literal, such as true for Keying or 0 for
                // the reference times, a missing element resets the field to that literal.
                mReferenceSource = key.GetSetting(ReferenceSourceXML, mReferenceSource);
                mReferenceHTime = key.GetSetting(ReferenceHTimeXML, 0);
                mReferenceVTime = key.GetSetting(ReferenceVTimeXML, 0);
                mEnableKeying = key.GetSetting(EnableKeyingXML, true);
                mName = key.GetSetting(NameXML, mName);
                // Replacing mGuid here changes the subkey that Key resolves to on later accesses.
                // Only this call already holds the key that was passed in.
                mGuid = key.GetSetting(GuidXML, mGuid);
                mVideoFormat = key.GetSetting(VideoFormatXML, mVideoFormat);
                // If the stored name is not a VideoStandard member, Enum.Parse throws and the
                // catch logs it. Every field read after this line then keeps its previous value.
                // For example, an empty VideoFormat element stops the read before Output1Source.
                VideoStandard videoFormat = (VideoStandard)Enum.Parse(typeof(VideoStandard), this.mVideoFormat);

                // This gives the transition mode a starting value of false for HD formats and true
                // for the others. That derived value survives only if the key has no
                // HDTransitionMode element, because it serves as the fallback further down.
                bool isHD = AltitudeChannelController.IsHD(videoFormat);
                if (isHD)
                    mTransitionMode = false;
                else
                    mTransitionMode = true;

                // The stored value is negated as it is read, so a channel saved with CurrentlyHD
                // true starts with this field false. The first video standard event after
                // construction reconfigures routing in any case, because mStartup is still true.
                mCurrentlyHDMode = !key.GetSetting(CurrentlyHDXML, mCurrentlyHDMode);
                mOutput1Source = key.GetSetting(Output1SourceXML, mOutput1Source);
                mOutput2Source = key.GetSetting(Output2SourceXML, mOutput2Source);
                mDownconverterVideoFormat = key.GetSetting(DownconverterVideoFormatXML, mDownconverterVideoFormat);
                mDownconverterRasterMode = key.GetSetting(DownconverterRasterModeXML, mDownconverterRasterMode);
                mDownconverterSource = key.GetSetting(DownconverterSourceXML, mDownconverterSource);
                mVgaSource = key.GetSetting(VgaSourceXML, mVgaSource);

                mVgaRgbOutputMode = key.GetSetting(VgaRgbOutputModeXML, true);
                mVgaFrameFactor = key.GetSetting(VgaFrameFactorXML, mVgaFrameFactor);
                mVgaHScale = key.GetSetting(VgaHScaleXML, 0);
                mVgaHPosition = key.GetSetting(VgaHPositionXML, 128);
                mVgaVPosition = key.GetSetting(VgaVPositionXML, 128);
                mEnableProxy = key.GetSetting(EnableProxyXML, false);
                mProxySwitchToLiveOption = key.GetSetting(ProxySwitchToLiveXML, false);
                mProxySource = key.GetSetting(ProxySourceXML, mProxySource);
                // Falls back to 30, not to the field's initial 100.
                mProxyPollerDuration = key.GetSetting(ProxyPollerDurationXML, 30);
                mCompressionRate = key.GetSetting(DefaultCompressionRateXML, 110);
                mDefaultVideoFormat = key.GetSetting(DefaultVideoFormatXML, mDefaultVideoFormat);
                mDefaultCompressVideo = key.GetSetting(DefaultCompressVideoXML, true);
                mRecordPreallocate = key.GetSetting(RecordPreallocateXML, 0);
                mIngestThumbnailFrame = key.GetSetting(IngestThumbnailFrameXML, 0);
                mGraphicsDisabled = key.GetSetting(GraphicsDisabledXML, false);

                // A stored value here overrides the HD-derived mode set above. For example, an HD
                // channel saved with HDTransitionMode true loads as true.
                mTransitionMode = key.GetSetting(TransitionModeXML, mTransitionMode);
                // Read as an int and cast back. A stored number that is not a member still
                // converts without error.
                mVideoReadAlgorithm = (ReadAlgorithms)key.GetSetting(VideoReadAlgorithmXML, (int)mVideoReadAlgorithm);
            } 
            catch (Exception e) 
            {
                mLogger.LogException(e);
            }
        }

        /// <summary>
        /// Reads the global channel settings
        /// </summary>
        /// <param name="globalKey"></param>
        protected void ReadGlobalChannelSettings(SettingsKey globalKey)
        {
            try
            {
                // Each fallback is the singleton's current value, so a missing element leaves the
                // in-memory value as it was. If any read throws, SetPlayBuffer below is skipped
                // and the values already read stay in the singleton without being applied.
                AltitudeChannelDefiner.Instance.PlayQueueLimit = globalKey.GetSetting(PlayQueueLimitXML, AltitudeChannelDefiner.Instance.PlayQueueLimit);
                AltitudeChannelDefiner.Instance.BufferSize = globalKey.GetSetting(BufferSizeXML, AltitudeChannelDefiner.Instance.BufferSize);
                AltitudeChannelDefiner.Instance.Prefetcher = globalKey.GetSetting(PrefetcherXML, AltitudeChannelDefiner.Instance.Prefetcher);
                AltitudeChannelDefiner.Instance.Predictor = globalKey.GetSetting(PredictorXML, AltitudeChannelDefiner.Instance.Predictor);
                AltitudeChannelDefiner.Instance.EBufferSize = globalKey.GetSetting(EBufferSizeXML, AltitudeChannelDefiner.Instance.EBufferSize);
                AltitudeChannelDefiner.Instance.EMegabytesPerRead = globalKey.GetSetting(EMegabytesPerReadXML, AltitudeChannelDefiner.Instance.EMegabytesPerRead);

                // must apply settings if changes
                mAltitudeController.SetPlayBuffer( );
            }
            catch (Exception e)
            {
                mLogger.LogException(e);
            }
        }

        /// <summary>
        /// Set up the slectors and indicators in the User Control
        /// </summary>
        public void SetUpControls()
        {
            if (mItem == null)
                return;

            try
            {
                // Pushes every field into the control. Setting these properties may raise the
                // control's change events, and those reach the handlers below if Create has
                // already subscribed them.
                AltitudePlugInConfigControl altitudeControl = (AltitudePlugInConfigControl)mItem.mUserControl;
                altitudeControl.ReferenceSource = mReferenceSource;
                altitudeControl.ReferenceHorizontalTime = mReferenceHTime;
                altitudeControl.ReferenceVerticalTime = mReferenceVTime;
                altitudeControl.EnableKeyer = mEnableKeying;
                altitudeControl.ChannelName = mName;
                altitudeControl.VideoFormat = mVideoFormat;
                altitudeControl.Output1Source = mOutput1Source;
                altitudeControl.Output2Source = mOutput2Source;
                altitudeControl.DownconverterVideoFormat = mDownconverterVideoFormat;
                altitudeControl.DownconverterRasterMode = mDownconverterRasterMode;
                altitudeControl.DownconverterSource = mDownconverterSource;
                altitudeControl.VgaSource = mVgaSource;
                altitudeControl.VgaRgbOutputMode = mVgaRgbOutputMode;
                // The control has separate RGB and YUV flags, so both are set from the single
                // stored flag as opposites. GetControlValues reads back only the RGB flag.
                altitudeControl.VgaYuvOutputMode = !mVgaRgbOutputMode;
                altitudeControl.FrameFactor = mVgaFrameFactor;
                altitudeControl.VgaHorizontalScale = mVgaHScale;
                altitudeControl.VgaHorizontalPosition = mVgaHPosition;
                altitudeControl.VgaVerticalPosition = mVgaVPosition;
                altitudeControl.EnableProxy = mEnableProxy;
                altitudeControl.ProxySwitchToLiveOption = mProxySwitchToLiveOption;
                altitudeControl.ProxySource = mProxySource;
                altitudeControl.ProxyPollerDuration = mProxyPollerDuration;
                altitudeControl.CompressionRate = mCompressionRate;
                altitudeControl.DefaultVideoFormat = mDefaultVideoFormat;
                altitudeControl.DefaultCompressVideo = mDefaultCompressVideo;
                altitudeControl.RecordPreallocate = mRecordPreallocate;
                altitudeControl.TransitionMode = mTransitionMode;
                altitudeControl.IngestThumbnailFrame = mIngestThumbnailFrame;
                altitudeControl.GraphicsDisabled = mGraphicsDisabled;
                // The read algorithm is handed over as an enum value here, while the other
                // selectors receive member names.
                altitudeControl.VideoReadAlgorithmEnumValue = mVideoReadAlgorithm;
            }
            catch (Exception e)
            {
                mLogger.LogException(e);
            }
        }

        /// <summary>
        /// The channel is now visible in the channel bank on a NON-modal dialog.
        /// </summary>
        /// <remarks> This is a chance to start things going (i.e. timers, play/record states)</remarks>
        public void BecomingActive()
        {
            if (mItem == null)
                return;

            try
            {
                AltitudePlugInConfigControl altitudeControl = (AltitudePlugInConfigControl)mItem.mUserControl;
                // Only switches the control's timer on; what the timer drives is handled inside
                // the control.
                altitudeControl.EnableTimer = true;
            }
            catch (Exception e)
            {
                mLogger.LogException(e);
            }
        }

        /// <summary>
        /// The channel is no longer visible in the channel bank
        /// </summary>
        /// <remarks>This is a chance to stop things going (i.e. timers, play/record states)</remarks>
        public void BecomingInactive()
        {
            if (mItem == null)
                return;

            try
            {
                AltitudePlugInConfigControl altitudeControl = (AltitudePlugInConfigControl)mItem.mUserControl;
                // Mirrors BecomingActive and switches the control's timer off again.
                altitudeControl.EnableTimer = false;
            }
            catch (Exception e)
            {
                mLogger.LogException(e);
            }
        }

        /// <summary>
        /// Handle a single click on this client
        /// </summary>
        public void Clicked(ConfigItemDef theInfo, Control theParentControl, Point theClickPoint)
        {
            //
            //  No implementation required
            //
        }

        /// <summary>
        /// Load the configuration
        /// </summary>
        /// <param name="theConfigurationFilePath"></param>
        /// <param name="theID"></param>
        /// <returns>True on success, else false</returns>
        public bool LoadConfig(string theConfigurationFilePath, string theID)
        {
            try
            {
                // GlobalChannelKey and Key are only evaluated after this call, so they resolve
                // against the settings file at this path.
                SettingsFile.Create(theConfigurationFilePath);

                // The shared settings are applied first because this call also pushes the buffer
                // settings to the controller through SetPlayBuffer, independent of the per-channel
                // values read next.
                ReadGlobalChannelSettings(GlobalChannelKey);
                ReadSettings(Key);
                // Must come before GetDataRateInfo. That method reads the video standard from the
                // control, so the control has to hold the loaded format first.
                SetUpControls();
                GetDataRateInfo();
                // Returns true even if the inner reads logged exceptions, because those methods
                // catch their own errors. Only a failure in SettingsFile.Create or in the key
                // lookups reaches the catch and returns false.
                return true;
            }
            catch (Exception e)
            {
                mLogger.LogException(e);
                return false;
            }
        }

        /// <summary>
        /// Handle a right click on this client
        /// </summary>
        public void RightClicked(ConfigItemDef theInfo, Control theParentControl, Point theClickPoint)
        {
            //
            //  No implementation required
            //
        }

        /// <summary>
        /// Save the configuration managed by this
        /// </summary>
        /// <param name="theConfigurationFilePath"></param>
        /// <param name="theID"></param>
        /// <returns>True on success, else false</returns>
        public bool SaveConfig(string theConfigurationFilePath, string theID)
        {
            try
            {
                // Selects the file that GlobalChannelKey and Key resolve against for the writes
                // below.
                SettingsFile.Create(theConfigurationFilePath);
                // Pulls the control values into the fields before anything is written. This step
                // also sets mChannelConfigChanged, which the restart message below depends on.
                GetControlValues();
                // Not wrapped in its own try. If it throws, the catch here returns false and
                // SaveSettings is skipped, so nothing from this channel is written.
                ChangeGlobalSettings(GlobalChannelKey);
                SaveSettings(Key);
                // Refreshes the controller's record info from the control after the save, so the
                // controller matches what was just stored.
                GetDataRateInfo();

                if (mChannelConfigChanged)
                {
                    // Shown only when one of the seven tracked settings changed since the last
                    // load or save; clearing the flag afterwards keeps the next save from
                    // repeating it.
                    MessageBox.Show("For the following settings to be applied, please restart the XClyps application.", "Application Restart Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation); 
                    mChannelConfigChanged = false;
                }
                return true;
            }
            catch (Exception e)
            {
                mLogger.LogException(e);
                return false;
            }
        }

        protected void ChangeGlobalSettings(SettingsKey global)
        {
            // Classifies the channel from the saved format name. A name that cannot be converted
            // makes this line throw, and that exception propagates out of the method.
            bool isHD = AltitudeChannelController.IsHD(AltitudePlugInConfigControl.GetStandardFromString(this.mVideoFormat));

            // Clears the shared HD transition flag whenever this channel has transition mode off
            // or is not HD. Example: an SD channel with transition mode on still clears it,
            // because isHD is false.
            if ((!this.mTransitionMode || !isHD))
            {
                global.StoreSetting(HDTransitionEnabledSystemXML, false);
                SettingsFile.Update();
            }
        }

        /// <summary>
        /// Get the control values from the embedded control
        /// </summary>
        protected void GetControlValues()
        {
            if (mItem == null)
                return;

            try
            {
                // Copies control values into the fields. The seven comparisons below mark the
                // channel as changed only when the control differs from the field.
                AltitudePlugInConfigControl altitudeControl = (AltitudePlugInConfigControl)mItem.mUserControl;
                mReferenceSource = altitudeControl.ReferenceSource;
                mReferenceHTime = altitudeControl.ReferenceHorizontalTime;
                mReferenceVTime = altitudeControl.ReferenceVerticalTime;
                mEnableKeying = altitudeControl.EnableKeyer;
                mName = altitudeControl.ChannelName;

                // The format is compared as a member-name string. For example, switching the
                // control from VS1920x1080_59I to VS625_PAL sets the restart flag.
                if (mVideoFormat != altitudeControl.VideoFormat)
                {
                    mVideoFormat = altitudeControl.VideoFormat;
                    mChannelConfigChanged = true;
                }

                mOutput1Source = altitudeControl.Output1Source;
                mOutput2Source = altitudeControl.Output2Source;
                mDownconverterVideoFormat = altitudeControl.DownconverterVideoFormat;
                mDownconverterRasterMode = altitudeControl.DownconverterRasterMode;
                mDownconverterSource = altitudeControl.DownconverterSource;
                mVgaSource = altitudeControl.VgaSource;
                // Only the RGB flag is stored. The control's YUV flag is derived from it again on
                // the next SetUpControls.
                mVgaRgbOutputMode = altitudeControl.VgaRgbOutputMode;
                mVgaFrameFactor = altitudeControl.FrameFactor;
                mVgaHScale = altitudeControl.VgaHorizontalScale;
                mVgaHPosition = altitudeControl.VgaHorizontalPosition;
                mVgaVPosition = altitudeControl.VgaVerticalPosition;
                mEnableProxy = altitudeControl.EnableProxy;
                mProxySwitchToLiveOption = altitudeControl.ProxySwitchToLiveOption;
                mProxySource = altitudeControl.ProxySource;
                mProxyPollerDuration = altitudeControl.ProxyPollerDuration;

                if (mCompressionRate != altitudeControl.CompressionRate)
                {
                    mCompressionRate = altitudeControl.CompressionRate;
                    mChannelConfigChanged = true;
                }

                if (mDefaultVideoFormat != altitudeControl.DefaultVideoFormat)
                {
                    mDefaultVideoFormat = altitudeControl.DefaultVideoFormat;
                    mChannelConfigChanged = true;
                }

                if (mDefaultCompressVideo != altitudeControl.DefaultCompressVideo)
                {
                    mDefaultCompressVideo = altitudeControl.DefaultCompressVideo;
                    mChannelConfigChanged = true;
                }

                if (mRecordPreallocate != altitudeControl.RecordPreallocate)
                {
                    mRecordPreallocate = altitudeControl.RecordPreallocate;
                    mChannelConfigChanged = true;
                }

                if (mIngestThumbnailFrame != altitudeControl.IngestThumbnailFrame)
                {
                    mIngestThumbnailFrame = altitudeControl.IngestThumbnailFrame;
                    mChannelConfigChanged = true;
                }

                // Copied without setting the restart flag; the graphics handler has already
                // applied the change to the controller.
                mGraphicsDisabled = altitudeControl.GraphicsDisabled;

                if (mTransitionMode != altitudeControl.TransitionMode)
                {
                    mTransitionMode = altitudeControl.TransitionMode;
                    mChannelConfigChanged = true;
                }

                // Copied without setting the restart flag; the read algorithm handler has already
                // passed it to SetCallbackMode.
                mVideoReadAlgorithm = altitudeControl.VideoReadAlgorithmEnumValue;
            }
            catch (Exception e)
            {
                mLogger.LogException(e);
            }
        }

        /// <summary>
        /// Save the values to the XML key
        /// </summary>
        /// <param name="key"></param>
        protected void SaveSettings(SettingsKey key)
        {
            try
            {
                // Writes every field under the element name that ReadSettings reads it from, so
                // the two lists must stay in step.
                key.StoreSetting(ReferenceSourceXML, mReferenceSource);
                key.StoreSetting(ReferenceHTimeXML, mReferenceHTime);
                key.StoreSetting(ReferenceVTimeXML, mReferenceVTime);
                key.StoreSetting(EnableKeyingXML, mEnableKeying);
                key.StoreSetting(GuidXML, mGuid);
                key.StoreSetting(NameXML, mName);
                key.StoreSetting(VideoFormatXML, mVideoFormat);
                // Stored as is. ReadSettings negates this value when it loads it.
                key.StoreSetting(CurrentlyHDXML, mCurrentlyHDMode);
                key.StoreSetting(Output1SourceXML, mOutput1Source);
                key.StoreSetting(Output2SourceXML, mOutput2Source);
                key.StoreSetting(DownconverterVideoFormatXML, mDownconverterVideoFormat);
                key.StoreSetting(DownconverterRasterModeXML, mDownconverterRasterMode);
                key.StoreSetting(DownconverterSourceXML, mDownconverterSource);
                key.StoreSetting(VgaSourceXML, mVgaSource);
                key.StoreSetting(VgaRgbOutputModeXML, mVgaRgbOutputMode);
                key.StoreSetting(VgaFrameFactorXML, mVgaFrameFactor);
                key.StoreSetting(VgaHScaleXML, mVgaHScale);
                key.StoreSetting(VgaHPositionXML, mVgaHPosition);
                key.StoreSetting(VgaVPositionXML, mVgaVPosition);
                key.StoreSetting(EnableProxyXML, mEnableProxy);
                key.StoreSetting(ProxySwitchToLiveXML, mProxySwitchToLiveOption);
                key.StoreSetting(ProxySourceXML, mProxySource);
                key.StoreSetting(ProxyPollerDurationXML, mProxyPollerDuration);
                key.StoreSetting(DefaultCompressionRateXML, mCompressionRate);
                key.StoreSetting(DefaultVideoFormatXML, mDefaultVideoFormat);
                key.StoreSetting(DefaultCompressVideoXML, mDefaultCompressVideo);
                key.StoreSetting(RecordPreallocateXML, mRecordPreallocate);
                key.StoreSetting(IngestThumbnailFrameXML, mIngestThumbnailFrame);
                key.StoreSetting(GraphicsDisabledXML, mGraphicsDisabled);
                key.StoreSetting(TransitionModeXML, mTransitionMode);
                // Written as an int to match the cast in ReadSettings.
                key.StoreSetting(VideoReadAlgorithmXML, (int)mVideoReadAlgorithm);

                // The settings file is updated only after all values are stored. An exception part
                // way through leaves the earlier StoreSetting calls unsaved by this method.
                SettingsFile.Update();
            }
            catch (Exception e)
            {
                mLogger.LogException(e);
            }
        }

        /// <summary>
        /// Save the global channel settings
        /// </summary>
        /// <param name="globalKey"></param>
        protected void SaveGlobalChannelSettings(SettingsKey globalKey)
        {
            try
            {
                // Writes back the current singleton values, including any that
                // ReadGlobalChannelSettings loaded or other code has since changed.
                globalKey.StoreSetting(PlayQueueLimitXML, AltitudeChannelDefiner.Instance.PlayQueueLimit);
                globalKey.StoreSetting(BufferSizeXML, AltitudeChannelDefiner.Instance.BufferSize);
                globalKey.StoreSetting(PrefetcherXML, AltitudeChannelDefiner.Instance.Prefetcher);
                globalKey.StoreSetting(PredictorXML, AltitudeChannelDefiner.Instance.Predictor);
                globalKey.StoreSetting(EBufferSizeXML, AltitudeChannelDefiner.Instance.EBufferSize);
                globalKey.StoreSetting(EMegabytesPerReadXML, AltitudeChannelDefiner.Instance.EMegabytesPerRead);

                bool isHD = AltitudeChannelController.IsHD(AltitudePlugInConfigControl.GetStandardFromString(this.mVideoFormat));
                // Reads the old shared flag before deciding, so it is written only when it moves
                // from false to true.
                bool oldHDTransitionMode = globalKey.GetSetting(HDTransitionEnabledSystemXML, false);
                // Sets the shared flag only for an HD channel with transition mode on; it is never
                // cleared here. Example: shared flag false, format VS1920x1080_59I, transition on
                // gives true; the same channel with transition off leaves it false.
                if (oldHDTransitionMode == false && isHD && mTransitionMode)
                    globalKey.StoreSetting(HDTransitionEnabledSystemXML, true);

                SettingsFile.Update();
            }
            catch (Exception e)
            {
                mLogger.LogException(e);
            }
        }
        #endregion
        #region UI Event handlers......................................
        private void altitudeControl_ResetHardwareEvent()
        {
            // Unlike the other handlers, this one neither checks mItem nor catches exceptions, so
            // a failure in ResetHardware propagates to the control that raised the event.
            mAltitudeController.ResetHardware();
        }

        private void altitudeControl_ReferenceSourceChangedEvent()
        {
            if (mItem == null)
                return;

            try
            {
                AltitudePlugInConfigControl altitudeControl = (AltitudePlugInConfigControl)mItem.mUserControl;
                // Passes the control's enum value, not the stored string; the field
                // mReferenceSource itself is updated only by GetControlValues.
                mAltitudeController.SetReferenceSource(altitudeControl.ReferenceSourceEnumValue);
            }
            catch (Exception e)
            {
                mLogger.LogException(e);
            }
        }

        private void altitudeControl_VideoStandardChangedEvent()
        {
            if (mItem == null)
                return;

            try
            {
                AltitudePlugInConfigControl ctrl = (AltitudePlugInConfigControl)mItem.mUserControl;
                // The new standard is sent to the controller before the routing decision below,
                // whether or not routing is then reconfigured.
                mAltitudeController.SetVideoStandard(ctrl.VideoFormatEnumValue);

                switch (ctrl.VideoFormatEnumValue)
                {
                    // SD container
                    case VideoStandard.VS720x486_23PSF:
                    case VideoStandard.VS720x486_24PSF:
                    case VideoStandard.VS525_NTSC:
                    case VideoStandard.VS720x576_24PSF:
                    case VideoStandard.VS625_PAL:
                        // Routing and output are reconfigured only when moving from HD to SD, or
                        // on the first event. Example: a change from PAL to NTSC with
                        // mCurrentlyHDMode already false and mStartup false does nothing here.
                        if(mCurrentlyHDMode || mStartup == true)
                        {
                            mAltitudeController.ConfigureRouting();
                            mAltitudeController.ConfigureOutput();
                            mCurrentlyHDMode = false;
                            mStartup = false;
                        }
                        break;

                    // HD container
                    default:
                        // The same rule applies in the other direction. A change from
                        // VS1920x1080_59I to another HD standard keeps mCurrentlyHDMode true and
                        // skips reconfiguration.
                        if(!mCurrentlyHDMode || mStartup == true)
                        {
                            mAltitudeController.ConfigureRouting();
                            mAltitudeController.ConfigureOutput();
                            mCurrentlyHDMode = true;
                            mStartup = false;
                        }
                        break;
                }

                // Refreshes the size, frame rate, scan type and offset for the new standard after
                // routing has been settled.
                GetDataRateInfo();
                // Re-sends the proxy source through its handler. That handler acts only while
                // mEnableProxy is true.
                altitudeControl_ProxySourceChangedEvent();
                // Sets the control's displayed frame rate from the timecode rate of the standard
                // just selected.
                ctrl.SetFrameRate(AltitudeChannelDefiner.Instance.TCFrameRateFromStandard(ctrl.VideoFormatEnumValue));
            }
            catch (Exception e)
            {
                mLogger.LogException(e);
            }
        }

        private void altitudeControl_Output1SourceChangedEvent()
        {
            if (mItem == null)
                return;

            try
            {
                AltitudePlugInConfigControl altitudeControl = (AltitudePlugInConfigControl)mItem.mUserControl;
                // Like the other simple handlers here, this forwards the control's current value
                // to one controller call and does not update the matching field. GetControlValues
                // updates that field on save.
                mAltitudeController.SetOutput1Source(altitudeControl.Output1SourceEnumValue);
            }
            catch (Exception e)
            {
                mLogger.LogException(e);
            }
        }

        private void altitudeControl_Output2SourceChangedEvent()
        {
            if (mItem == null)
                return;

            try
            {
                AltitudePlugInConfigControl altitudeControl = (AltitudePlugInConfigControl)mItem.mUserControl;
                mAltitudeController.SetOutput2Source(altitudeControl.Output2SourceEnumValue);
            }
            catch (Exception e)
            {
                mLogger.LogException(e);
            }
        }

        private void altitudeControl_DownconverterVideoStandardChangedEvent()
        {
            if (mItem == null)
                return;

            try
            {
                AltitudePlugInConfigControl altitudeControl = (AltitudePlugInConfigControl)mItem.mUserControl;
                mAltitudeController.SetDownconverterVideoStandard(altitudeControl.DownconverterVideoFormatEnumValue);
            }
            catch (Exception e)
            {
                mLogger.LogException(e);
            }
        }

        private void altitudeControl_DownconverterRasterModeChangedEvent()
        {
            if (mItem == null)
                return;

            try
            {
                AltitudePlugInConfigControl altitudeControl = (AltitudePlugInConfigControl)mItem.mUserControl;
                mAltitudeController.SetDownconverterRasterMode(altitudeControl.DownconverterRasterModeEnumValue);
            }
            catch (Exception e)
            {
                mLogger.LogException(e);
            }
        }

        private void altitudeControl_DownconverterSourceChangedEvent()
        {
            if (mItem == null)
                return;

            try
            {
                AltitudePlugInConfigControl altitudeControl = (AltitudePlugInConfigControl)mItem.mUserControl;
                mAltitudeController.SetDownconverterSource(altitudeControl.DownconverterSourceEnumValue);
            }
            catch (Exception e)
            {
                mLogger.LogException(e);
            }
        }

        private void altitudeControl_HorizontalTimingChangedEvent()
        {
            if (mItem == null)
                return;

            try
            {
                AltitudePlugInConfigControl altitudeControl = (AltitudePlugInConfigControl)mItem.mUserControl;
                mAltitudeController.SetReferenceHTiming(altitudeControl.ReferenceHorizontalTime);
            }
            catch (Exception e)
            {
                mLogger.LogException(e);
            }
        }

        private void altitudeControl_VerticalTimingChangedEvent()
        {
            if (mItem == null)
                return;

            try
            {
                AltitudePlugInConfigControl altitudeControl = (AltitudePlugInConfigControl)mItem.mUserControl;
                mAltitudeController.SetReferenceVTiming(altitudeControl.ReferenceVerticalTime);
            }
            catch (Exception e)
            {
                mLogger.LogException(e);
            }
        }

        private void altitudeControl_UpdateLockStatusEvent()
        {
            if (mItem == null)
                return;

            try
            {
                AltitudePlugInConfigControl altitudeControl = (AltitudePlugInConfigControl)mItem.mUserControl;
                // Fills the three indicator colours from the controller's lock status calls each
                // time the control raises this event.
                altitudeControl.LEDHorizontalLockColor = mAltitudeController.GetHorizontalLockStatus();
                altitudeControl.LEDSystemLockColor = mAltitudeController.GetSystemLockStatus();
                altitudeControl.LEDVerticalLockColor = mAltitudeController.GetVerticalLockStatus();
            }
            catch (Exception e)
            {
                mLogger.LogException(e);
            }
        }

        private void altitudeControl_EnableKeyerChangedEvent()
        {
            if (mItem == null)
                return;

            try
            {
                AltitudePlugInConfigControl altitudeControl = (AltitudePlugInConfigControl)mItem.mUserControl;
                // Passes the checkbox state directly; mEnableKeying itself changes only on save.
                mAltitudeController.Keyer(altitudeControl.EnableKeyer);
            }
            catch (Exception e)
            {
                mLogger.LogException(e);
            }
        }

        private void altitudeControl_VgaOutputModeChangedEvent()
        {
            if (mItem == null)
                return;

            try
            {
                AltitudePlugInConfigControl altitudeControl = (AltitudePlugInConfigControl)mItem.mUserControl;
                // The two flags are tested separately. If both are true, YUV is sent last and
                // wins; if neither is true, nothing is sent.
                if (altitudeControl.VgaRgbOutputMode == true)
                    mAltitudeController.SetVgaOutputMode(VgaOutputMode.Rgb);
                if (altitudeControl.VgaYuvOutputMode == true)
                    mAltitudeController.SetVgaOutputMode(VgaOutputMode.Yuv);
            }
            catch (Exception e)
            {
                mLogger.LogException(e);
            }
        }

        private void altitudeControl_FrameFactorChangedEvent()
        {
            if (mItem == null)
                return;

            try
            {
                AltitudePlugInConfigControl altitudeControl = (AltitudePlugInConfigControl)mItem.mUserControl;
                // Uses the control's enum value for the frame factor; mVgaFrameFactor keeps the
                // string form until the next save.
                mAltitudeController.SetVgaFrameFactor(altitudeControl.FrameFactorEnumValue);
            }
            catch (Exception e)
            {
                mLogger.LogException(e);
            }
        }

        private void altitudeControl_HorizontalScaleChangedEvent()
        {
            if (mItem == null)
                return;

            try
            {
                AltitudePlugInConfigControl altitudeControl = (AltitudePlugInConfigControl)mItem.mUserControl;
                // Forwards the new horizontal scale at once; the saved mVgaHScale is refreshed
                // only by GetControlValues.
                mAltitudeController.SetVgaHScale(altitudeControl.VgaHorizontalScale);
            }
            catch (Exception e)
            {
                mLogger.LogException(e);
            }
        }

        private void altitudeControl_HorizontalPositionChangedEvent()
        {
            if (mItem == null)
                return;

            try
            {
                AltitudePlugInConfigControl altitudeControl = (AltitudePlugInConfigControl)mItem.mUserControl;
                mAltitudeController.SetVgaHPosition(altitudeControl.VgaHorizontalPosition);
            }
            catch (Exception e)
            {
                mLogger.LogException(e);
            }
        }

        private void altitudeControl_VerticalPositionChangedEvent()
        {
            if (mItem == null)
                return;

            try
            {
                AltitudePlugInConfigControl altitudeControl = (AltitudePlugInConfigControl)mItem.mUserControl;
                mAltitudeController.SetVgaVPosition(altitudeControl.VgaVerticalPosition);
            }
            catch (Exception e)
            {
                mLogger.LogException(e);
            }
        }

        private void altitudeControl_EnableProxyEvent()
        {
            if (mItem == null)
                return;

            try
            {
                AltitudePlugInConfigControl ctrl = (AltitudePlugInConfigControl)mItem.mUserControl;
                // Updates the field immediately because the proxy source handler tests it.
                // Enabling the proxy does not re-send the proxy source.
                mEnableProxy = ctrl.EnableProxy;
                mAltitudeController.EnableProxy( mEnableProxy );
            }
            catch( Exception e )
            {
                mLogger.LogException( e );
            }
        }

        private void altitudeControl_ProxySourceChangedEvent()
        {
            if (mItem == null)
                return;

            try
            {
                // While the proxy is disabled, a source change is not sent to the controller and
                // is not queued for later.
                if (mEnableProxy)
                {
                    AltitudePlugInConfigControl ctrl = (AltitudePlugInConfigControl)mItem.mUserControl;
                    VideoSource source = ctrl.ProxySourceEnumValue;
                    mAltitudeController.ChangeProxySource(source);
                }
            }
            catch( Exception e )
            {
                mLogger.LogException( e );
            }
        }

        private void altitudeControl_ProxyPollerDurationChangedEvent()
        {
            if (mItem == null)
                return;

            try
            {
                AltitudePlugInConfigControl ctrl = (AltitudePlugInConfigControl)mItem.mUserControl;
                // Forwarded at once; the stored duration changes only on save.
                mAltitudeController.SetProxyPollerDuration( ctrl.ProxyPollerDuration );
            }
            catch( Exception e )
            {
                mLogger.LogException( e );
            }
        }

        private void altitudeControl_VgaSourceChangedEvent()
        {
            if (mItem == null)
                return;

            try
            {
                AltitudePlugInConfigControl altitudeControl = (AltitudePlugInConfigControl)mItem.mUserControl;
                // Forwards the VGA source as an enum value; mVgaSource is refreshed only by
                // GetControlValues.
                mAltitudeController.SetVgaSource(altitudeControl.VgaSourceEnumValue);
            }
            catch (Exception e)
            {
                mLogger.LogException(e);
            }
        }

        private void altitudeControl_CompressionRateChangedEvent()
        {
            if (mItem == null)
                return;

            try
            {
                AltitudePlugInConfigControl ctrl = (AltitudePlugInConfigControl)mItem.mUserControl;
                // The rate goes to the controller and to each factory. An 'as' cast that yields
                // null, because a factory is absent or of another type, skips only that factory.
                mAltitudeController.DefaultCompression = ctrl.CompressionRate;

                AltitudeControlFactory recordFactory = AltitudeChannelDefiner.Instance.RecordFactory as AltitudeControlFactory;
                if (recordFactory != null)
                    recordFactory.DefaultCompressionRate = ctrl.CompressionRate;

                AltitudeIngestFactory ingestFactory = AltitudeChannelDefiner.Instance.IngestFactory as AltitudeIngestFactory;
                if (ingestFactory != null)
                    ingestFactory.DefaultCompressionRate = ctrl.CompressionRate;
            }
            catch (Exception e)
            {
                mLogger.LogException(e);
            }
        }

        private void altitudeControl_DefaultVideoStandardChangedEvent()
        {
            if (mItem == null)
                return;

            try
            {
                AltitudePlugInConfigControl ctrl = (AltitudePlugInConfigControl)mItem.mUserControl;
                // Same pattern as the compression rate: the controller and both factories receive
                // the new default standard.
                mAltitudeController.DefaultVideoStandard = ctrl.DefaultVideoFormatEnumValue;

                AltitudeControlFactory recordFactory = AltitudeChannelDefiner.Instance.RecordFactory as AltitudeControlFactory;
                if (recordFactory != null)
                    recordFactory.DefaultVideoStandard = ctrl.DefaultVideoFormatEnumValue;

                AltitudeIngestFactory ingestFactory = AltitudeChannelDefiner.Instance.IngestFactory as AltitudeIngestFactory;
                if (ingestFactory != null)
                    ingestFactory.DefaultVideoStandard = ctrl.DefaultVideoFormatEnumValue;

                // Also updates the control's ingest frame rate from the timecode rate of the new
                // default standard.
                ctrl.SetIngestFrameRate(AltitudeChannelDefiner.Instance.TCFrameRateFromStandard(ctrl.DefaultVideoFormatEnumValue));
            }
            catch (Exception e)
            {
                mLogger.LogException(e);
            }
        }

        private void altitudeControl_DefaultCompressVideoChangedEvent()
        {
            if (mItem == null)
                return;

            try
            {
                AltitudePlugInConfigControl ctrl = (AltitudePlugInConfigControl)mItem.mUserControl;
                // Same pattern as the compression rate: the controller and both factories receive
                // the new default compress-video setting.
                mAltitudeController.DefaultCompressVideo = ctrl.DefaultCompressVideo;

                AltitudeControlFactory recordFactory = AltitudeChannelDefiner.Instance.RecordFactory as AltitudeControlFactory;
                if (recordFactory != null)
                    recordFactory.DefaultCompressVideo = ctrl.DefaultCompressVideo;

                AltitudeIngestFactory ingestFactory = AltitudeChannelDefiner.Instance.IngestFactory as AltitudeIngestFactory;
                if (ingestFactory != null)
                    ingestFactory.DefaultCompressVideo = ctrl.DefaultCompressVideo;
            }
            catch (Exception e)
            {
                mLogger.LogException(e);
            }
        }

        private void altitudeControl_RecordPreallocateChangedEvent()
        {
            if (mItem == null)
                return;

            try
            {
                AltitudePlugInConfigControl ctrl = (AltitudePlugInConfigControl)mItem.mUserControl;
                // Forwarded at once; this is one of the settings whose change on save also
                // triggers the restart message.
                mAltitudeController.SetRecordPreallocate(ctrl.RecordPreallocate);
            }
            catch (Exception e)
            {
                mLogger.LogException(e);
            }
        }

        private void altitudeControl_SwitchToLiveOptionChangeEvent()
        {
            if (mItem == null)
                return;

            try
            {
                AltitudePlugInConfigControl ctrl = (AltitudePlugInConfigControl)mItem.mUserControl;
                // Updates the field as well as the controller property, so a later save stores the
                // value already applied.
                mProxySwitchToLiveOption = ctrl.ProxySwitchToLiveOption;
                mAltitudeController.ProxySwitchToLiveOption = mProxySwitchToLiveOption;
            }
            catch (Exception e)
            {
                mLogger.LogException(e);
            }
        }

        private void altitudeControl_IngestThumbnailFrameChangedEvent()
        {
            if (mItem == null)
                return;

            try
            {
                 AltitudePlugInConfigControl ctrl = (AltitudePlugInConfigControl)mItem.mUserControl;

                 // Unlike the compression handlers, this one sets only the two factories; the
                 // controller receives nothing. The two factory properties carry different names.
                 AltitudeControlFactory recordFactory = AltitudeChannelDefiner.Instance.RecordFactory as AltitudeControlFactory;
                 if (recordFactory != null)
                     recordFactory.DefaultIngestThumbnailFrame = ctrl.IngestThumbnailFrame;

                 AltitudeIngestFactory ingestFactory = AltitudeChannelDefiner.Instance.IngestFactory as AltitudeIngestFactory;
                 if (ingestFactory != null)
                     ingestFactory.DefaultThumbnailFrame = ctrl.IngestThumbnailFrame;
             }
             catch (Exception e)
             {
                 mLogger.LogException(e);
             }
        }

        private void altitudeControl_GraphicsDisabledChangedEvent()
        {
            if (mItem == null)
                return;

            try
            {
                AltitudePlugInConfigControl ctrl = (AltitudePlugInConfigControl)mItem.mUserControl;
                // Updates the field before applying it, so mGraphicsDisabled matches the
                // controller even without a save.
                mGraphicsDisabled = ctrl.GraphicsDisabled;
                mAltitudeController.DisableGraphics(mGraphicsDisabled);
            }
            catch (Exception e)
            {
                mLogger.LogException(e);
            }
        }

        private void altitudeControl_VideoReadAlgorithmChangedEvent()
        {
            if (mItem == null)
                return;

            try
            {
                AltitudePlugInConfigControl ctrl = (AltitudePlugInConfigControl)mItem.mUserControl;
                mVideoReadAlgorithm = ctrl.VideoReadAlgorithmEnumValue;
                // The field is updated first and then sent to SetCallbackMode as its integer
                // value, the same number that SaveSettings stores.
                mAltitudeController.SetCallbackMode((int)this.mVideoReadAlgorithm);
            }
            catch (Exception e)
            {
                mLogger.LogException(e);
            }
       }
        #endregion
    }
}
