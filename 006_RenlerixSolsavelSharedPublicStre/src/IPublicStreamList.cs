/*
 * Server-side catalogue of streams, reached through a remoting proxy. COMPublicStream reads
 * NumStreams and PublicStreams from it and looks up one stream by its ID string.
 */
namespace Renlerix.Solsavel.Shared.PublicStreams
{
    /// <summary>
    /// Summary description for IPublicStreamList.
    /// </summary>
    public interface IPublicStreamList
    {
        IStreamInfo[] PublicStreams
        {
            get;
        }

        IPublicStream GetPublicStream(string guid);

        IPublicStreamFactory GetPublicStreamFactory(string streamID);

        IPublicStreamFactory GetPublicStreamFactory(int streamID);

        int NumStreams
        {
            get;
        }
    }
}
