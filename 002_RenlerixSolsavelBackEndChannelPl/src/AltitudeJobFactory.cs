/*
 * Builds configured jobs from an option collection: one factory for movie export, one for Altitude
 * ingest. Each BuildJob reads options by GUID key and casts them with as, so an option that is
 * missing or of a different type yields null and a default (or no assignment at all) applies. When
 * no start file is given, the file is found by scanning the job folder for a name beginning with
 * the job name, and BuildJob returns null if nothing matches. Order matters: name and folder are
 * set before that search, and the start file before the end file, which is derived from it.
 */
using System;
using System.IO;
using System.Collections;
using Renlerix.Jobframework;
using Renlerix.Jobframework.HardwareManager;
using Renlerix.Utility.Options;
using Renlerix.Solsavel.Shared.BackEndCommon;
using Renlerix.Solsavel.Shared.RepositoryCommon;

namespace Renlerix.Solsavel.BackEnd.ChannelPlugIns.AltitudePlugIn
{
	/// <summary>
	/// Produces MovieExportJob instances through the IJobFactory contract.
	/// </summary>
	public class MovieExportJobFactory : IJobFactory
	{
		public MovieExportJobFactory()
		{
		}

        /// <summary>
        /// Returns null only when the start file must be searched for and none is found; every
        /// other missing option falls back to a default or is left unassigned.
        /// </summary>
        public Job BuildJob(OptionCollection options)
        {
            MovieExportJob job = new MovieExportJob();

            StringOption sName = options[OptionTypeGuids.NameGuid] as StringOption;
            if (sName != null)
            {
                job.Name = sName.Value;
            }
            else
            {
                // A single space, not an empty string, is the fallback name; it also becomes the
                // prefix for the start-file search, which then matches only file names beginning
                // with a space.
                job.Name = " ";
            }

            // When the option is absent, priority falls back to 10.
            IntOption iPriority = options[OptionTypeGuids.PriorityTypeGuid] as IntOption;
            if (iPriority != null)
            {
                job.Priority = iPriority.Value;
            }
            else
            {
                // default priority
                job.Priority = 10;
            }
			
            // No default is applied here; this folder feeds both the start-file search and the
            // end-file path below.
            StringOption sJobFolder = options[OptionTypeGuids.JobFolderGuid] as StringOption;
            if (sJobFolder != null)
            {
                job.ExportFolder = sJobFolder.Value;
            }

            StringOption sStartFile = options[OptionTypeGuids.StartFileGuid] as StringOption;
            if (sStartFile != null)
            {
                job.VideoFile = sStartFile.Value;
            }
            else
            {
                // If I don't get a Start File passed in look in the Folder for a file w/ the specified Channel Name 
                job.VideoFile = GetStartFileFromName(job.ExportFolder, job.Name);
                // Bail out with no job rather than build one with no video file.
                if (job.VideoFile == null)
                {
                    return null;
                }
            }

            StringOption sEndFile = options[OptionTypeGuids.EndFileGuid] as StringOption;
            if (sEndFile != null)
            {
                job.OutputFile = sEndFile.Value;
            }
            else
            {
                // The start file is joined to the export folder before the lookup, and only the
                // file-name part of the result is kept, so OutputFile, like VideoFile, is a bare
                // name relative to ExportFolder.
                string s_temp = Renlerix.Utility.FileUtility.GetHighestFileNameFromStartFile(Path.Combine(job.ExportFolder, job.VideoFile));
                job.OutputFile = Path.GetFileName(s_temp);
            }

            ArrayListOption alGroupID = options[OptionTypeGuids.GroupIdGuid] as ArrayListOption;
            if (alGroupID != null)
            {
                job.GroupId = alGroupID.Value;
            }
            else
            {
                // default is "0", meaning not part of any group
                job.GroupId = new ArrayList();
                // The fallback group list holds the single string "0".
                job.GroupId.Add("0");
            }

            StringOption sGroupDescription = options[OptionTypeGuids.DescriptionGuid] as StringOption;
            if (sGroupDescription != null)
            {
                job.GroupDescription = sGroupDescription.Value;
            }
            else
            {
                // default is empty
                job.GroupDescription = " ";
            }

            StringListOption sContent = options[OptionTypeGuids.FileContentGuid] as StringListOption;
            if (sContent != null)
            {
                // ObjectValue is unboxed straight to ElementContent; if the boxed value is any
                // other type the cast throws InvalidCastException.
                job.Content = (ElementContent)sContent.ObjectValue;
            }

            // Unlike the ingest factory, no fallback video standard or content is set when these
            // options are missing.
            StringListOption sVideoStandard = options[OptionTypeGuids.VideoStandardGuid] as StringListOption;
            if (sVideoStandard != null)
            {
                job.VStandard = (VideoStandard)sVideoStandard.ObjectValue;
            }

            return job;
        }


        /// <summary>
        /// Walks the folder's files in the order GetFiles returns them and gives back the first
        /// whose name starts with leadingName (ordinal-insensitive, culture-sensitive StartsWith),
        /// or null if none do. Example: leadingName "Promo" matches both "Promo_0001.tga" and
        /// "PromoB.tga", and whichever comes first wins. An empty prefix matches any file; a
        /// missing folder makes GetFiles throw DirectoryNotFoundException.
        /// </summary>
        protected string GetStartFileFromName(string folder, string leadingName)
        {
            DirectoryInfo dirInfo = new DirectoryInfo(folder);
            foreach (FileInfo fi in dirInfo.GetFiles())
            {
                string s_filename = fi.Name;
                if (s_filename.StartsWith(leadingName))
                {
                    return fi.Name;
                }
            }
            return null;
        }
	}

    /// <summary>
    /// Produces AltitudeIngestJob instances, reading many more options than the export factory and
    /// supplying defaults for older saved option sets.
    /// </summary>
    public class AltitudeIngestJobFactory : IJobFactory
    {
        public AltitudeIngestJobFactory()
        {
        }

        /// <summary>
        /// Same null-return rule as the export factory: null only when no start file is given and
        /// none is found in JobFolder.
        /// </summary>
        public Job BuildJob(OptionCollection options) 
        {
            AltitudeIngestJob job = new AltitudeIngestJob();

            StringOption sName = options[OptionTypeGuids.NameGuid] as StringOption;
            if (sName != null)
            {
                job.Name = sName.Value;
            }
            else
            {
                job.Name = " ";
            }

            IntOption iPriority = options[OptionTypeGuids.PriorityTypeGuid] as IntOption;
            if (iPriority != null)
            {
                job.Priority = iPriority.Value;
            }
            else
            {
                // default priority
                job.Priority = 10;
            }

            // Field inversion, frame stamping and group creation each default to false when their
            // option is absent.
            BoolOption boolInvertFields = options[OptionTypeGuids.InvertFieldsGuid] as BoolOption;
            if (boolInvertFields != null)
            {
                job.InvertFields = boolInvertFields.Value;
            }
            else
            {
                job.InvertFields = false; // default is false
            }

            BoolOption boolBurnFrames = options[OptionTypeGuids.StampFramesGuid] as BoolOption;
            if (boolBurnFrames != null)
            {
                job.StampFrames = boolBurnFrames.Value;
            }
            else
            {
                job.StampFrames = false; // default is false
            }

            BoolOption boolCreateGroup = options[OptionTypeGuids.CreateGroupGuid] as BoolOption;
            if (boolCreateGroup != null)
            {
                job.CreateGroup = boolCreateGroup.Value;
            }
            else
            {
                job.CreateGroup = false;
            }
			
            StringOption sJobFolder = options[OptionTypeGuids.JobFolderGuid] as StringOption;
            if (sJobFolder != null)
            {
                job.JobFolder = sJobFolder.Value;
            }

            StringOption sStartFile = options[OptionTypeGuids.StartFileGuid] as StringOption;
            if (sStartFile != null)
            {
                job.StartFile = sStartFile.Value;
            }
            else
            {
                // If I don't get a Start File passed in look in the Folder for a file w/ the specified Channel Name 
                job.StartFile = GetStartFileFromName(job.JobFolder, job.Name);
                if (job.StartFile == null)
                {
                    return null;
                }
            }

            StringOption sEndFile = options[OptionTypeGuids.EndFileGuid] as StringOption;
            if (sEndFile != null)
            {
                job.EndFile = sEndFile.Value;
            }
            else
            {
                // End file is derived from the folder-qualified start file and stored as a bare
                // file name.
                string s_temp = Renlerix.Utility.FileUtility.GetHighestFileNameFromStartFile(Path.Combine(job.JobFolder, job.StartFile));
                job.EndFile = Path.GetFileName(s_temp);
            }

            ArrayListOption alGroupID = options[OptionTypeGuids.GroupIdGuid] as ArrayListOption;
            if (alGroupID != null)
            {
                job.GroupId = alGroupID.Value;
            }
            else
            {
                // default is "0", meaning not part of any group
                job.GroupId = new ArrayList();
                job.GroupId.Add("0");
            }

            StringOption sGroupDescription = options[OptionTypeGuids.DescriptionGuid] as StringOption;
            if (sGroupDescription != null)
            {
                job.GroupDescription = sGroupDescription.Value;
            }
            else
            {
                // default is empty
                job.GroupDescription = " ";
            }
            
            DateTimeOption dateExpirationDate = options[OptionTypeGuids.ExpirationDateGuid] as DateTimeOption;
            if (dateExpirationDate != null)
            {
                job.ExpirationDate = dateExpirationDate.Value;
            }
            else
            {
                // Get the default expirate date from AppMOFactory
                job.ExpirationDate = AppMOFactory.Instance.ExpirationDate;
            }

            StringOption sCamioVirtualChannel = options[OptionTypeGuids.CamioVirtualChannelGuid] as StringOption;
            if (sCamioVirtualChannel != null)
            {
                job.CamioVirtualChannel = sCamioVirtualChannel.Value;
            }
            else
            {
                // default virtual channel
                job.CamioVirtualChannel = "A";
            }

            // No default is assigned when the option is absent, so CompressionEnabled keeps
            // whatever value the job already holds.
            BoolOption boolCompressionEnabled = options[OptionTypeGuids.CompressionEnabledGuid] as BoolOption;
            if (boolCompressionEnabled != null)
            {
                job.CompressionEnabled = boolCompressionEnabled.Value;
            }

            IntOption iAlphaCompression;
            IntOption iVideoCompression;
            // Compression levels are read only when compression is enabled; otherwise
            // AlphaCompression and VideoCompression are not touched even if the options exist.
            if (job.CompressionEnabled)
            {
                iAlphaCompression = options[OptionTypeGuids.AlphaCompressionGuid] as IntOption;
                if (iAlphaCompression != null)
                {
                    job.AlphaCompression = iAlphaCompression.Value;
                }

                //Null check for backwards compatibility.  Channels/tasks saved in prior versions may not have this option
                iVideoCompression = options[OptionTypeGuids.VideoCompressionGuid] as IntOption;
                if (iVideoCompression != null)
                {
                    job.VideoCompression = iVideoCompression.Value;
                }
            }

            //Null check for backwards compatability.  Checks for the existance of the setting are boolean checks.
            BoolOption boolAlphaInSeperateFile = options[OptionTypeGuids.AlphaInSeperateFile] as BoolOption;
            // Alpha-in-separate-file, video/alpha side storage and hold-last-frame are assigned
            // only when present; otherwise the job keeps its existing values.
            if (boolAlphaInSeperateFile != null)
            {
                job.AlphaInSeperateFile = boolAlphaInSeperateFile.Value;
            }
            
            BoolOption boolStoreVideoAlphaSide = options[OptionTypeGuids.StoreVideoAlphaSideGuid] as BoolOption;
            if (boolStoreVideoAlphaSide != null)
            {
                job.StoreVideoAlphaSide = boolStoreVideoAlphaSide.Value;
            }

            IntOption iBitDepth = options[OptionTypeGuids.BitDepthGuid] as IntOption;
            if (iBitDepth != null)
            {
                // The integer is cast directly to AltitudeBitDepth; C# does not check that it
                // names a defined member, so any int passes through.
                job.BitDepth = (AltitudeBitDepth)iBitDepth.Value;
            }
            else
            {
                // Backwards compatabiltiy when this option did not exist.  Default is 8 Bit.
                job.BitDepth = AltitudeBitDepth.EightBit;
            }

            StringListOption sContent = options[OptionTypeGuids.FileContentGuid] as StringListOption;
            if (sContent != null)
            {
                // Same unboxing as in the export factory; a mismatched boxed type throws
                // InvalidCastException.
                job.Content = (ElementContent)sContent.ObjectValue;
            }
            else
            {
                // Backwards compatibility, before networks we always processed as normal
                job.Content = ElementContent.Normal;
            }

            StringListOption sVideoStandard = options[OptionTypeGuids.VideoStandardGuid] as StringListOption;
            if (sVideoStandard != null)
            {
                // No fallback is set for the video standard.
                job.VStandard = (VideoStandard)sVideoStandard.ObjectValue;
            }

            LongOption longThumbnail = options[OptionTypeGuids.ThumbnailFrameGuid] as LongOption;
            if (longThumbnail != null)
            {
                job.ThumbnailFrame = longThumbnail.Value;
            }
            else
            {
                // Backwards compatibility, no thumbnail frame value defaults to the first frame
                job.ThumbnailFrame = 0;
            }

            IntOption iLoopIn = options[OptionTypeGuids.LoopInGuid] as IntOption;
            if (iLoopIn != null)
            {
                job.LoopInFrame = iLoopIn.Value;
            }
            else
            {
                // -1 marks loop points that were not supplied, and the LoopEnabled fallback below
                // tests for that marker.
                job.LoopInFrame = -1;
            }

            IntOption iLoopOut = options[OptionTypeGuids.LoopOutGuid] as IntOption;
            if (iLoopOut != null)
            {
                job.LoopOutFrame = iLoopOut.Value;
            }
            else
            {
                job.LoopOutFrame = -1;
            }

            // Must run after both loop frames are set. Example: no LoopEnabled option, LoopIn 30,
            // LoopOut absent (so -1): 30 differs from -1, so looping is enabled; with both frames
            // at -1 it stays disabled.
            BoolOption boolLoopEnabled = options[OptionTypeGuids.LoopEnabledGuid] as BoolOption;
            if (boolLoopEnabled != null)
            {
                job.LoopEnabled = boolLoopEnabled.Value;
            }
            // backwards compatibility, if we don't get this option, but we do have Loop In/Out, enable looping.
            // it used to be based on those flags instead of this boolean choice
            else if ((job.LoopInFrame != -1) || (job.LoopOutFrame != -1))
            {
                job.LoopEnabled = true;
            }
            else
            {
                job.LoopEnabled = false;
            }
            
            BoolOption boolHoldLastFrame = options[OptionTypeGuids.HoldLastFrameGuid] as BoolOption;
            if (boolHoldLastFrame != null)
            {
                job.HoldLastFrame = boolHoldLastFrame.Value;
            }

            return job;
        }

        /// <summary>
        /// Identical prefix search to the export factory's helper: the first file in enumeration
        /// order whose name starts with leadingName, or null.
        /// </summary>
        protected string GetStartFileFromName(string folder, string leadingName)
        {
            DirectoryInfo dirInfo = new DirectoryInfo(folder);
            foreach (FileInfo fi in dirInfo.GetFiles())
            {
                string s_filename = fi.Name;
                if (s_filename.StartsWith(leadingName))
                {
                    return fi.Name;
                }
            }
            return null;
        }
    }
}
