using System;

using Renlerix.Solsavel.Shared.RepositoryCommon;
using Renlerix.Solsavel.Shared.ChannelPlugIn;
using Renlerix.Solsavel.Shared.BackEndCommon;

using Renlerix.Jobframework;
using Renlerix.Utility;
using Renlerix.ThrottledOperations;
using System.Threading;
using System.IO;

namespace Renlerix.Solsavel.BackEnd.ChannelPlugIns.AltitudePlugIn
{
    public class AltitudeProxyManager: IProxyManager
    {
        #region  Private Variables

        private const string MOVIE_EXTENSION = ".mov";

        private VideoProxyJobProcessor videoProcessor;
        private GroupProxyJobProcessor groupProcessor;
        private string mCase = "AltitudePlugin";
        private string mModule = "ProxyManager";
        private ILogger mLogger;

        FileCopy mCopier;

        AutoResetEvent mResetEvent;
        #endregion


        #region Public Functions

        /// <summary>
        /// Constructor
        /// </summary>
        public AltitudeProxyManager()
        {
            // The processors are shared single instances; the proxy jobs are only queued here, not
            // run.
            videoProcessor =  (VideoProxyJobProcessor) VideoProxyJobProcessor.Instance;
            groupProcessor =  (GroupProxyJobProcessor) GroupProxyJobProcessor.Instance;
            mLogger = EmptyLoggerFactory.GetFromMORepo().CreateNewLogger(mCase, mModule);
            // The copier throttles its writes using the application's chunk size and interval.
            mCopier = new FileCopy(AppMOFactory.AppMO.ThrottleChunkSize, AppMOFactory.AppMO.ThrottleInterval);

            mCopier.WriteComplete += new OperationEmptyDelegate(mCopier_WriteComplete);
            // Starts unsignalled; each copy waits on it until the copier raises WriteComplete.
            mResetEvent = new AutoResetEvent(false);
        }

        /// <summary>
        /// Cleans up any non-managed resources used in copying files.
        /// </summary>
        public void Close()
        {
            try
            {
                if (mCopier != null)
                {
                    // After Close, mCopier is null, so a later copy to secondary storage throws
                    // and returns false.
                    mCopier.Close();
                    mCopier = null;
                }
            }
            catch (Exception)
            { }
        }
        

        /// <summary>
        /// Creates two proxies - one for the group and one for it's video element.
        /// </summary>
        /// <param name="group">The group to create the proxies for.</param>
        public void CreateProxiesForGroup(ElementGroup group)
        {
            try
            {
                // The group proxy is queued even if the video proxy step fails, because that step
                // logs its errors and does not throw them.
                CreateVideoElementProxy(group);
                groupProcessor.CreateGroupProxyJob(group);
            }
            catch (System.Exception e)
            {
                mLogger.LogException(e);
            }
        }

        /// <summary>
        /// Creates the actual proxy for the passed group of the video proxy.
        /// </summary>
        /// <param name="group">The group of the video proxy - used to generate the file name.</param>
        public void CreateGroupProxy(ElementGroup group)
        {
            groupProcessor.CreateGroupProxyJob(group);  
        }

        /// <summary>
        /// Creates an actual video proxy for the passed video element.
        /// </summary>
        /// <param name="vidElement">The video element to create the proxy for.</param>
        public void CreateVideoProxy(VideoElement vidElement)
        {
            videoProcessor.CreateVideoProxyJob(vidElement); 
        }



        /// <summary>
        /// Creates a proxy for each video element of the group.
        /// </summary>
        /// <param name="group">The group whose video elements get proxies.</param>
        protected void CreateVideoElementProxy(ElementGroup group)
        {
            try
            {
                // Thrown only to be logged by the catch below; callers never see this exception.
                if (group.NumVideoElements == 0)
                    throw new Exception("Cannot create Video Proxy for Element Group " + group.Label +
                        ", it has no Video Elements");

                foreach (VideoElement vidElement in group.VideoElements)
                {
                    videoProcessor.CreateVideoProxyJob(vidElement); 
                }
            }
            catch (System.Exception e)
            {
                mLogger.LogException(e);
            }
        }

        /// <summary>
        /// Deletes the group proxy from its proxy drive.
        /// </summary>
        /// <param name="Group">The group whose proxy is being deleted.</param>
        public void DeleteGroupProxy(ElementGroup group)
        {
            try
            {
                string path = GetProxyPath(group);

                // Primary and secondary copies are removed independently, each according to the
                // Deletion setting.
                if (BasicItem.Deletion == OperationalBehavior.Primary ||
                    BasicItem.Deletion == OperationalBehavior.Both)
                {
                    if (File.Exists(path))
                    {
                        File.Delete(path);
                        mLogger.LogInfo(string.Format("Deleted proxy movie for Group: {0}. Location: {1}", 
                            group.Label, path));
                    }
                }

                if (BasicItem.Deletion == OperationalBehavior.Secondary ||
                    BasicItem.Deletion == OperationalBehavior.Both)
                {

                    // The path is reused, so an exception from the primary delete skips the
                    // secondary delete as well.
                    path = GetSecondaryProxyPath(group);
                    
                    if (File.Exists(path))
                    {
                        File.Delete(path);
                        mLogger.LogInfo(string.Format("Deleted proxy movie for Group: {0}. Location: {1}", 
                            group.Label, path));
                    }
                }
            }
            catch (Exception e)
            {
                mLogger.LogException(e);
            }
        }


        /// <summary>
        /// Deletes the video proxy from its proxy drive.
        /// </summary>
        /// <param name="vidElement">The video element whose proxy is being deleted.</param>
        public void DeleteVideoProxy(VideoElement vidElement)
        {
            try
            {
                string path = GetProxyPath(vidElement);

                if (BasicItem.Deletion == OperationalBehavior.Primary ||
                    BasicItem.Deletion == OperationalBehavior.Both)
                {
                    if (File.Exists(path))
                    {
                        File.Delete(path);
                        mLogger.LogInfo(string.Format("Deleted proxy movie for VideoElement: {0}. Location: {1}", 
                            vidElement.Name, path));
                    }
                }

                if (BasicItem.Deletion == OperationalBehavior.Secondary ||
                    BasicItem.Deletion == OperationalBehavior.Both)
                {
                    path = GetSecondaryProxyPath(vidElement);

                    if (File.Exists(path))
                    {
                        File.Delete(path);
                        mLogger.LogInfo(String.Format("Deleted proxy movie for VideoElement: {0}. Location: {1}",
                            vidElement.Name, path));
                    }
                }
            }
            catch (Exception e)
            {
                mLogger.LogException(e);
            }
        }

        /// <summary>
        /// Returns a true of false value whether the proxy exists for the passed group.
        /// </summary>
        /// <param name="group">The group to return the existance of the proxy.</param>
        public bool ProxyExists(ElementGroup group)
        {
            string pPath = GetProxyPath(group);
            string sPath = GetSecondaryProxyPath(group);

            // Looks only where Creation says proxies are made; with Both, a copy on either drive
            // counts.
            switch (BasicItem.Creation)
            {
                case OperationalBehavior.Primary:
                    return File.Exists(pPath);
                case OperationalBehavior.Secondary:
                    return File.Exists(sPath);
                case OperationalBehavior.Both:
                    if (File.Exists(pPath))
                    {
                        return true;
                    }
                    return File.Exists(sPath);
            }
            // Any other Creation value is treated as having no proxy.
            return false;
        }

        /// <summary>
        /// Returns a true of false value whether the proxy exists for the passed Video Element.
        /// </summary>
        /// <param name="vidElement">The video element to return the existance of the proxy.</param>
        public bool ProxyExists(VideoElement vidElement)
        {
            string pPath = GetProxyPath(vidElement);
            string sPath = GetSecondaryProxyPath(vidElement);

            switch (BasicItem.Creation)
            {
                case OperationalBehavior.Primary:
                    return File.Exists(pPath);
                case OperationalBehavior.Secondary:
                    return File.Exists(sPath);
                case OperationalBehavior.Both:
                    if (File.Exists(pPath))
                    {
                        return true;
                    }
                    return File.Exists(sPath);
            }
            return false;
        }

        /// <summary>
        /// Generates the path to the Proxy by using the passed Group's unique identifier.  The 
        /// proxy file is located in the Proxy Drive.
        /// </summary>
        public string GetProxyPath(ElementGroup group)
        {
            string path = (group.Identifier + MOVIE_EXTENSION);
            // The proxy file name is the identifier plus ".mov", so two items with the same
            // identifier share one proxy file.
            return Path.Combine(ElementGroup.ProxyDrive, path);
        }

        /// <summary>
        /// Generates the path to the Proxy by using the passed video element's unique identifier.  The 
        /// proxy file is located in the Proxy Drive.
        /// </summary>
        public string GetProxyPath(VideoElement vidElement)
        {
            string path = (vidElement.Identifier + MOVIE_EXTENSION);
            return Path.Combine(VideoElement.ProxyDrive, path);
        }


        /// <summary>
        /// Generates the path to the Proxy by using the passed Group's unique identifier.  The 
        /// proxy file is located in the Secondary Proxy Drive.
        /// </summary>
        public string GetSecondaryProxyPath(ElementGroup group)
        {
            string path = (group.Identifier + MOVIE_EXTENSION);
            return Path.Combine(ElementGroup.SecondaryProxyDrive, path);
        }

        /// <summary>
        /// Generates the path to the Proxy by using the passed video element's unique identifier.  The 
        /// proxy file is located in the Secondary Proxy Drive.
        /// </summary>
        public string GetSecondaryProxyPath(VideoElement vidElement)
        {
            string path = (vidElement.Identifier + MOVIE_EXTENSION);
            return Path.Combine(VideoElement.SecondaryProxyDrive, path);
        }


        /// <summary>
        /// Signals that the copier has finished writing a file.
        /// </summary>
        private void mCopier_WriteComplete()
        {
            // Wakes the thread that is blocked in CopyProxyToSecondaryStorage.
            mResetEvent.Set();
        }
        #endregion

        /// <summary>
        /// Copies a proxy to the secondary proxy drive.
        /// </summary>
        /// <param name="vidElement">The video element of the originating proxy.</param>
        public void CopyProxyToSecondaryStorage(VideoElement vidElement)
        {
            this.CopyProxyToSecondaryStorage(
                GetProxyPath(vidElement),
                GetSecondaryProxyPath(vidElement)
                );
        }


        /// <summary>
        /// Copies a proxy to the secondary proxy drive.
        /// </summary>
        /// <param name="group">The group of the originating proxy.</param>
        public void CopyProxyToSecondaryStorage(ElementGroup group)
        {
            this.CopyProxyToSecondaryStorage(
                GetProxyPath(group),
                GetSecondaryProxyPath(group)
                );

        }


        /// <summary>
        /// Copies a proxy to the secondary proxy drive. When proxies are created
        /// on secondary storage only, the source file is removed afterwards.
        /// </summary>
        /// <param name="sourcePath">Proxy file to be copied.</param>
        /// <param name="destinationPath">Secondary proxy file.</param>
        public bool CopyProxyToSecondaryStorage(string sourcePath, string destinationPath)
        {
            try
            {
                if (BasicItem.SecondaryStorageEnabled)
                {
                    bool useSecondary;

                    switch (BasicItem.Creation)
                    {
                        case OperationalBehavior.Secondary:
                        case OperationalBehavior.Both:
                            useSecondary = true;
                            break;
                        default:
                            useSecondary = false;
                            break;
                    }


                    // Only the video element's secondary drive is checked, even when a group is
                    // being copied.
                    if (useSecondary && VideoElement.SecondaryProxyDrive != string.Empty)
                    {
                        // Reset before queuing so that a leftover signal from an earlier copy
                        // cannot end this wait too early.
                        mResetEvent.Reset();
                        mCopier.Add(sourcePath, destinationPath);
                        if (!mCopier.Reading)
                        {
                            // Reading starts only if it is not already running; a copy already in
                            // progress will pick up the new file.
                            mCopier.Read(true);
                        }
                        // Blocks the caller until a write finishes, with no timeout; if the copier
                        // never signals, this thread hangs.
                        mResetEvent.WaitOne();

                        if (BasicItem.Creation == OperationalBehavior.Secondary)
                        {
                            // With secondary-only creation the primary file is removed once the
                            // copy has signalled completion.
                            File.Delete(sourcePath);
                        }
                    }

                }
                // Also returns true when nothing was copied, for example when secondary storage is
                // disabled or unused.
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
