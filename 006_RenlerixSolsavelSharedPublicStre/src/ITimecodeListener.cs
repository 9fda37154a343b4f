namespace Renlerix.Solsavel.Shared.PublicStreams
{
    /// <summary>
    /// Summary description for ITimecodeListener.
    /// </summary>
    public interface ITimecodeListener
    {
        /// <summary>
        /// Called with the position as an integer frame count.
        /// </summary>
        void UpdateTime(int timecode);
    }
}
