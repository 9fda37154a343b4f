using Renlerix.Isq.Utilities.Logging;

namespace Renlerix.Isq.Service.Plugins.CamioIngestion
{
    /// <summary>
    /// Writes the CAMIO ingest's lines to the service log.
    /// </summary>
    public static class CamioLogger
    {
        public static void LogInfo(string message)
        {
            MasterLogger.Instance.LogInfo("CAMIO: " + message);
        }
    }
}
