/*
 * Watches one folder for BMML files and queues each completed file for processing. Start hooks all
 * four FileSystemWatcher events into OnFileEvent. OnFileEvent first tells FileEventRaised
 * subscribers, then, for created or renamed files only, reads the file with retries and enqueues
 * it on the RunningOrderProcessor as an UnparsedRunningOrder. Stop turns the watcher off and
 * disposes it.
 */
using System;
using System.IO;
using System.Threading;
using Renlerix.Isq.Service.Plugins.CamioIngestion.Model;

namespace Renlerix.Isq.Service.Plugins.CamioIngestion.FileWatcher
{
    /// <summary>
    /// Watches the BMML folder; each file created or changed there is read once it is free and
    /// handed on as an unparsed running order.
    /// </summary>
    public class BmmlFileWatcher
    {
        /// <summary>
        /// Twenty attempts 250 ms apart give a writer about five seconds to finish the file.
        /// </summary>
        private const int ReadAttempts = 20;
        private const int ReadRetryDelay = 250;

        private readonly RunningOrderProcessor mProcessor;
        private FileSystemWatcher mWatcher;

        public event Action<FileEvent> FileEventRaised;

        public BmmlFileWatcher(RunningOrderProcessor processor)
        {
            mProcessor = processor;
        }

        public void Start(string folder)
        {
            // The folder must exist or the FileSystemWatcher constructor throws. Only files
            // directly in the folder are watched, with no name filter.
            mWatcher = new FileSystemWatcher(folder);
            mWatcher.Created += (s, e) => OnFileEvent(new FileEvent(FileEventType.Created, e.FullPath));
            mWatcher.Changed += (s, e) => OnFileEvent(new FileEvent(FileEventType.Changed, e.FullPath));
            mWatcher.Deleted += (s, e) => OnFileEvent(new FileEvent(FileEventType.Deleted, e.FullPath));
            mWatcher.Renamed += (s, e) => OnFileEvent(new FileEvent(FileEventType.Renamed, e.FullPath));
            mWatcher.EnableRaisingEvents = true;
            CamioLogger.LogInfo("watching BMML folder " + folder);
        }

        public void Stop()
        {
            if (mWatcher != null)
            {
                mWatcher.EnableRaisingEvents = false;
                mWatcher.Dispose();
                mWatcher = null;
            }
        }

        private void OnFileEvent(FileEvent fileEvent)
        {
            if (FileEventRaised != null)
                FileEventRaised(fileEvent);

            // Changed and Deleted events are reported but never read; a renamed file is read at
            // its new path.
            if (fileEvent.EventType != FileEventType.Created && fileEvent.EventType != FileEventType.Renamed)
                return;

            // A file being written may still be locked or half written; retry until it reads whole.
            for (int attempt = 0; attempt < ReadAttempts; attempt++)
            {
                try
                {
                    string bmml = File.ReadAllText(fileEvent.Path);
                    // The closing root tag marks a whole file; text without it counts as
                    // unfinished and is read again.
                    if (bmml.Contains("</bmml:bmml>"))
                    {
                        mProcessor.Enqueue(new UnparsedRunningOrder(bmml));
                        return;
                    }
                }
                catch (IOException)
                {
                }
                Thread.Sleep(ReadRetryDelay);
            }
            CamioLogger.LogInfo("could not read BMML file " + fileEvent.Path);
        }
    }
}
