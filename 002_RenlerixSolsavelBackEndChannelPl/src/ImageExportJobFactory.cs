using System;
using System.IO;
using System.Collections;
using Renlerix.Utility.Options;
using Renlerix.Jobframework;
using Renlerix.Utility;
using Renlerix.Solsavel.Shared.RepositoryCommon;

namespace Renlerix.Solsavel.BackEnd.ChannelPlugIns.AltitudePlugIn
{
    public class ImageExportJobFactory : IJobFactory
    {
        public ImageExportJobFactory() 
        {
        }

        /// <summary>
        /// When the orbit IVR system sends a request over to use to make an image export
        /// job, this is the function that is called.
        /// </summary>
        /// <param name="options">The collection of Options that define the job</param>
        /// <returns>The job that is made from the given option collection</returns>
        public Job BuildJob(OptionCollection options)
        {
            // Every option is looked up with "as", so a missing option or one of the wrong type is
            // treated the same way and falls back to the default below.
            ImageExportJob job = new ImageExportJob();

            StringOption jobName = options[OptionTypeGuids.NameGuid] as StringOption;
            if (jobName != null)
                job.Name = jobName.Value;
            else
                job.Name = " ";

            IntOption priority = options[OptionTypeGuids.PriorityTypeGuid] as IntOption;
            if (priority != null)
                job.Priority = priority.Value;
            else
                job.Priority = 10;

            // JobFolder, Content and VStandard have no fallback and keep the job's own defaults
            // when their option is absent.
            StringOption jobFolder = options[OptionTypeGuids.JobFolderGuid] as StringOption;
            if (jobFolder != null)
                job.JobFolder = jobFolder.Value;

            ArrayListOption groupID = options[OptionTypeGuids.GroupIdGuid] as ArrayListOption;
            if (groupID != null)
                job.GroupId = groupID.Value;
            else
            {
                // With no group option, the job goes into a single group "0".
                job.GroupId = new ArrayList();
                job.GroupId.Add("0");
            }

            StringOption groupDescr = options[OptionTypeGuids.DescriptionGuid] as StringOption;
            if (groupDescr != null)
                job.GroupDescription = groupDescr.Value;
            else
                job.GroupDescription = " ";

            StringListOption content = options[OptionTypeGuids.FileContentGuid] as StringListOption;
            // ObjectValue is cast directly, so it must hold an ElementContent value or the cast
            // throws.
            if (content != null)
                job.Content = (ElementContent)content.ObjectValue;

            StringListOption vstd = options[OptionTypeGuids.VideoStandardGuid] as StringListOption;
            if (vstd != null)
                job.VStandard = (VideoStandard)vstd.ObjectValue;

            BoolOption loopEnabled = options[OptionTypeGuids.LoopEnabledGuid] as BoolOption;
            if (loopEnabled != null)
                job.LoopEnabled = loopEnabled.Value;
            else
                job.LoopEnabled = false;

            IntOption loopInFrame = options[OptionTypeGuids.LoopInGuid] as IntOption;
            if (loopInFrame != null)
                job.LoopInFrame = loopInFrame.Value;
            else
                job.LoopInFrame = 0;

            IntOption loopOutFrame = options[OptionTypeGuids.LoopOutGuid] as IntOption;
            if (loopOutFrame != null)
                job.LoopOutFrame = loopOutFrame.Value;
            else
                job.LoopOutFrame = 0;

            return job;
        }

        /// <summary>
        /// This function will take the leading name of the group of image files
        /// and return the name of the file that starts the group which makes it
        /// the file that is displayed in the orbit client when the element is
        /// selected in the media tree.
        /// </summary>
        /// <param name="folder">The folder that contains all of the still files.</param>
        /// <param name="leadingName">The name that is used to match all of the still
        /// files with each other.  It will have to match the first part of all 
        /// the name of the stills that ar epart of the same element.</param>
        /// <returns>If the "folder" passed in does exist and there is at least 1
        /// file that matches the "leadingName" pattern, then the first file name
        /// that matches is returned.  If there are no files in the folder or none
        /// of the files match the "leadingName" pattern, then null is returned.</returns>
        protected string GetStartFileFromName(string folder, string leadingName)
        {
            // This throws if the folder does not exist, because GetFiles is called without a
            // check.
            DirectoryInfo directory = new DirectoryInfo(@folder);
            // GetFiles does not promise any order, so "first match" depends on the order the file
            // system returns. The name comparison is case-sensitive and culture-sensitive.
            foreach (FileInfo file in directory.GetFiles())
            {
                string name = file.Name;
                if (name.StartsWith(leadingName))
                {
                    return file.Name;
                }
            }

            return null;
        }
    }
}
