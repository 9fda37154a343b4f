namespace Renlerix.Isq.HealthStatusLib
{
    /// <summary>
    /// The overall level an ingest plugin reports for its health.
    /// </summary>
    public enum HealthStatusLevel { Normal, Warning, Error }
}
