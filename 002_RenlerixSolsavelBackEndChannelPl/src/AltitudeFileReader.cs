/*
 * Implements IVideoFileReader on top of one AltitudeImporter. GetVideoElementFromFile asks the
 * importer about a file's alpha and video data, frame count and video standard, and turns the
 * answers into a VideoElement. GetThumbFromFrame has the importer render one frame into a byte
 * array. After the content flags are set, the video standard decides everything else:
 * AltitudeChannelDefiner supplies its pixel size, and a switch picks the media type, frame rate
 * and scan mode. Both methods take only a filename, so the reader keeps no per-file state between
 * calls.
 */
using Renlerix.Solsavel.Shared.ChannelPlugIn;
using ALTITUDEIMPORTERLib;
using Renlerix.Solsavel.Shared.RepositoryCommon;
using static Renlerix.Utility.TimeCode;
using System.Drawing;
using Renlerix.Utility;


namespace Renlerix.Solsavel.BackEnd.ChannelPlugIns.AltitudePlugIn
{
    /// <summary>
    /// This class is what allows the Solsavel system to open Altitude files stored
    /// on the hard drive.  It can obtain a strip and supply information
    /// about video files.  Currently, information is only returned about LTV files.
    /// </summary>
    public class AltitudeFileReader : IVideoFileReader
    {
        /// <summary>
        /// The single importer shared by every call on this reader; it is created once in the
        /// constructor and never replaced, so all file queries go through it.
        /// </summary>
        AltitudeImporter mAltitudeImporter;

        public AltitudeFileReader()
        {
            mAltitudeImporter = new AltitudeImporter();
        }

        /// <summary>
        /// Builds the description from separate importer queries on the same filename; nothing is
        /// cached, so each call repeats every query.
        /// </summary>
        public VideoElement GetVideoElementFromFile(string filename)
        {
            VideoElement videoElement = new VideoElement();

            // Both flags are read up front because their four combinations map to four
            // ElementContent values below; for example, a file with alpha but no video becomes
            // Alpha.
            bool hasAlpha = mAltitudeImporter.HasAlphaData(filename);
            bool hasVideo = mAltitudeImporter.HasVideoData(filename);

            // determine what the content of the video file is based on whether it has alpha or not
            // and whether it has video or not.

            if (hasAlpha && hasVideo)
            {
                videoElement.SetElementContent(ElementContent.VideoAndAlpha);
            }
            else if (hasVideo)
            {
                videoElement.SetElementContent(ElementContent.Video);
            }
            else if (hasAlpha)
            {
                videoElement.SetElementContent(ElementContent.Alpha);
            }
            else
            {
                // A file that reports neither kind of data is still described: frames, size and
                // the format fields below are filled in even when the content is Undefined.
                videoElement.SetElementContent(ElementContent.Undefined);
            }

            videoElement.Frames = mAltitudeImporter.GetNumFrames(filename);
            // The importer's numeric standard is cast straight to VideoStandard, so the two
            // numberings must agree; a value with no matching case still reaches the size lookup
            // and the switch unchanged.
            VideoStandard videoStandard = (VideoStandard)mAltitudeImporter.GetVideoStandard(filename);
            // Height and width come from this lookup for every standard, including any that the
            // switch below does not handle.
            Size videoSize = AltitudeChannelDefiner.Instance.VideoFormatSize(videoStandard);

            videoElement.Height = videoSize.Height;
            videoElement.Width = videoSize.Width;
            // There is no default branch, so for a standard with no case this method never sets
            // MediaType, FrameRate or IsProgressive.
            switch (videoStandard)
            {
                // Cases with the same picture rate share one FrameRates constant: RateSD serves
                // 1080i50, 1080psf25 and PAL, so those cases differ only in IsProgressive and
                // MediaType.
                case VideoStandard.VS1920x1080_50I: // 1920x1080i50
                    videoElement.MediaType = AltitudeChannelDefiner.HDLtvFormat;
                    videoElement.FrameRate = FrameRates.RateSD;
                    videoElement.IsProgressive = false;
                    break;
                case VideoStandard.VS1920x1080_59I:
                    videoElement.MediaType = AltitudeChannelDefiner.HDLtvFormat;
                    videoElement.FrameRate = FrameRates.RateGBR;
                    videoElement.IsProgressive = false;
                    break;
                case VideoStandard.VS1920x1080_60I: // 1920x1080i60
                    videoElement.MediaType = AltitudeChannelDefiner.HDLtvFormat;
                    videoElement.FrameRate = FrameRates.RateSmpte;
                    videoElement.IsProgressive = false;
                    break;
                // Every PsF case sets IsProgressive to true, the same as the 720p cases.
                case VideoStandard.VS1920x1080_23PSF: // 1920x1080psf23.98
                    videoElement.MediaType = AltitudeChannelDefiner.HDLtvFormat;
                    videoElement.FrameRate = FrameRates.RateCinema;
                    videoElement.IsProgressive = true;
                    break;
                case VideoStandard.VS1920x1080_24PSF: // 1920x1080psf24
                    videoElement.MediaType = AltitudeChannelDefiner.HDLtvFormat;
                    videoElement.FrameRate = FrameRates.RateEBU;
                    videoElement.IsProgressive = true;
                    break;
                case VideoStandard.VS1920x1080_25PSF: // 1920x1080psf25
                    videoElement.MediaType = AltitudeChannelDefiner.HDLtvFormat;
                    videoElement.FrameRate = FrameRates.RateSD;
                    videoElement.IsProgressive = true;
                    break;
                case VideoStandard.VS1920x1080_29PSF: // 1920x1080psf29.97
                    videoElement.MediaType = AltitudeChannelDefiner.HDLtvFormat;
                    videoElement.FrameRate = FrameRates.RateGBR;
                    videoElement.IsProgressive = true;
                    break;
                case VideoStandard.VS1920x1080_30PSF: // 1920x1080psf30
                    videoElement.MediaType = AltitudeChannelDefiner.HDLtvFormat;
                    videoElement.FrameRate = FrameRates.RateSmpte;
                    videoElement.IsProgressive = true;
                    break;
                // The 720p cases still use HDLtvFormat; only the 720-wide standard-definition
                // cases further down switch to StandardLtvFormat.
                case VideoStandard.VS1280x720_23P: // 1280x720p23.98
                    videoElement.MediaType = AltitudeChannelDefiner.HDLtvFormat;
                    videoElement.FrameRate = FrameRates.RateCinema;
                    videoElement.IsProgressive = true;
                    break;
                case VideoStandard.VS1280x720_24P: // 1280x720p24
                    videoElement.MediaType = AltitudeChannelDefiner.HDLtvFormat;
                    videoElement.FrameRate = FrameRates.RateEBU;
                    videoElement.IsProgressive = true;
                    break;
                // The 50, 59.94 and 60 progressive cases use their own FrameRates constants
                // instead of reusing those of the interlaced 1080 cases.
                case VideoStandard.VS1280x720_50P: // 1280x720p50
                    videoElement.MediaType = AltitudeChannelDefiner.HDLtvFormat;
                    videoElement.FrameRate = FrameRates.RateSDP50;
                    videoElement.IsProgressive = true;
                    break;
                case VideoStandard.VS1280x720_59P: // 1280x720p59.94
                    videoElement.MediaType = AltitudeChannelDefiner.HDLtvFormat;
                    videoElement.FrameRate = FrameRates.RateSDP60;
                    videoElement.IsProgressive = true;
                    break;
                case VideoStandard.VS1280x720_60P: // 1280x720p60
                    videoElement.MediaType = AltitudeChannelDefiner.HDLtvFormat;
                    videoElement.FrameRate = FrameRates.RateSmpteP60;
                    videoElement.IsProgressive = true;
                    break;
                case VideoStandard.VS525_NTSC: // 720x486i29.97
                    videoElement.MediaType = AltitudeChannelDefiner.StandardLtvFormat;
                    // These two standard-definition cases set IsProgressive to false, the same as
                    // the other interlaced cases.
                    videoElement.IsProgressive = false;
                    videoElement.FrameRate = FrameRates.RateGBR;
                    break;
                case VideoStandard.VS625_PAL: // 720x576i25
                    videoElement.MediaType = AltitudeChannelDefiner.StandardLtvFormat;
                    videoElement.IsProgressive = false;
                    videoElement.FrameRate = FrameRates.RateSD;
                    break;
                // The widescreen standard-definition cases pair StandardLtvFormat with the 23.98
                // and 24 rates; 720x486 and 720x576 at 24 both get RateEBU, so they differ only in
                // the size taken from the lookup above.
                case VideoStandard.VS720x486_23PSF: // NTSC_Widescreen_SD
                    videoElement.MediaType = AltitudeChannelDefiner.StandardLtvFormat;
                    videoElement.FrameRate = FrameRates.RateCinema;
                    videoElement.IsProgressive = true;
                    break;
                case VideoStandard.VS720x486_24PSF:  // NTSC_60Hz_Widescreen_SD
                    videoElement.MediaType = AltitudeChannelDefiner.StandardLtvFormat;
                    videoElement.FrameRate = FrameRates.RateEBU;
                    videoElement.IsProgressive = true;
                    break;
                case VideoStandard.VS720x576_24PSF: // PAL_60Hz_Widescreen_SD
                    videoElement.MediaType = AltitudeChannelDefiner.StandardLtvFormat;
                    videoElement.FrameRate = FrameRates.RateEBU;
                    videoElement.IsProgressive = true;
                    break;
            }

            return videoElement;
        }

        /// <summary>
        /// Renders one frame as an image byte array; the frame number is narrowed to float and the
        /// thumbnail dimensions to short for the importer call.
        /// </summary>
        public byte[] GetThumbFromFrame(string theFile, long theFrame)
        {
            // A file without video data is passed to the importer as alpha or matte only; a file
            // that has both video and alpha counts as video here.
            bool isAlphaOrMatteOnly = !mAltitudeImporter.HasVideoData(theFile);
            // The thumbnail size always comes from VideoElement.ThumbWidth and ThumbHeight,
            // whatever the source size, and the result is cast to byte[], so any other returned
            // type throws InvalidCastException.
            return (byte[])mAltitudeImporter.GetThumbFromLTVAndReturnJPG(theFile, (float)theFrame, isAlphaOrMatteOnly, (short)75, (short)VideoElement.ThumbWidth, (short)VideoElement.ThumbHeight, 1);
        }
    }
}
