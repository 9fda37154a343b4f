/*
 * Builds record controls for the Altitude channel and holds default settings that the host can
 * change through properties. CreateRecordControl first rejects a controller that lives in another
 * AppDomain, then constructs the control and copies the current default compression rate and
 * compress-video flag onto it. A changed default reaches only controls created afterwards, since
 * each value is copied at creation. The class is marked Serializable, so its default fields travel
 * with it when the factory is serialized.
 */
namespace Renlerix.Solsavel.BackEnd.ChannelPlugIns.AltitudePlugIn
{
    using System;
    using Renlerix.Solsavel.BackEnd.ChannelPlugIns.AltitudePlugIn;
    using Renlerix.Solsavel.Shared.ChannelPlugIn;

    [Serializable]
    public class AltitudeControlFactory : ChannelControlFactory
    {
        /// <summary>
        /// The field initializers set the same defaults that the constructor assigns again.
        /// </summary>
        protected int mDefaultCompressionRate = 0x6e;
        protected bool mDefaultCompressVideo = true;
        protected long mDefaultIngestThumbnailFrame;
        protected VideoStandard mDefaultVideoStandard = VideoStandard.VS1920x1080_59I;

        public AltitudeControlFactory()
        {
            this.mDefaultCompressionRate = 0x6e;
            this.mDefaultCompressVideo = true;
            this.mDefaultVideoStandard = VideoStandard.VS1920x1080_59I;
        }

        public override RecordControl CreateRecordControl(IRecordController controller, string theID, string theConfigurationFilePath)
        {
            // The check tells whether the controller is a remoting proxy for an object in another
            // AppDomain; if so, creation stops here and no control is built.
            if (System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(controller))
            {
                throw new Exception("Owner must not live outside AppDomain");
            }
            AltitudeRecordControl control = new AltitudeRecordControl(controller, theID, theConfigurationFilePath);
            // Both values are copied at this point, so a later change to the factory's defaults
            // leaves controls that already exist untouched.
            control.CompressionRate = this.mDefaultCompressionRate;
            control.CompressVideo = this.mDefaultCompressVideo;
            return control;
        }

        public int DefaultCompressionRate
        {
            get
            {
                return this.mDefaultCompressionRate;
            }
            set
            {
                this.mDefaultCompressionRate = value;
            }
        }

        public bool DefaultCompressVideo
        {
            get
            {
                return this.mDefaultCompressVideo;
            }
            set
            {
                this.mDefaultCompressVideo = value;
            }
        }

        public long DefaultIngestThumbnailFrame
        {
            get
            {
                return this.mDefaultIngestThumbnailFrame;
            }
            set
            {
                this.mDefaultIngestThumbnailFrame = value;
            }
        }

        public VideoStandard DefaultVideoStandard
        {
            get
            {
                return this.mDefaultVideoStandard;
            }
            set
            {
                this.mDefaultVideoStandard = value;
            }
        }
    }
}
