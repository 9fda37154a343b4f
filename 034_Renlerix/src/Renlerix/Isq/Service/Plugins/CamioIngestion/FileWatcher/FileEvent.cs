namespace Renlerix.Isq.Service.Plugins.CamioIngestion.FileWatcher
{
    /// <summary>
    /// Pairs a file event kind with its path; both are set by the constructor and are read-only
    /// outside the class.
    /// </summary>
    public class FileEvent
    {
        public FileEvent(FileEventType fileEventType, string path)
        {
            EventType = fileEventType;
            Path = path;
        }

        public FileEventType EventType { get; private set; }
        public string Path { get; private set; }
    }
}
