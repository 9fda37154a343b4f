namespace Renlerix.Isq.Utilities.Logging
{
    /// <summary>
    /// The module and case a logger writes to; equal descriptions share one logger.
    /// </summary>
    class SingleLoggerDescription
    {
        public string Module { get; set; }

        public string Case { get; set; }

        public override bool Equals(object obj)
        {
            SingleLoggerDescription other = obj as SingleLoggerDescription;
            return other != null && other.Module == Module && other.Case == Case;
        }

        public override int GetHashCode()
        {
            return (Module ?? string.Empty).GetHashCode() ^ (Case ?? string.Empty).GetHashCode();
        }
    }
}
