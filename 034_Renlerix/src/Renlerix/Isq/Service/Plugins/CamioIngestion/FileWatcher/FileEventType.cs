/*
 * Kinds of folder change, one for each FileSystemWatcher event that BmmlFileWatcher forwards.
 */
namespace Renlerix.Isq.Service.Plugins.CamioIngestion.FileWatcher
{
    public enum FileEventType { Created, Changed, Deleted, Renamed }
}
