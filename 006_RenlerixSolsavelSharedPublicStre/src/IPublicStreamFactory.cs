/*
 * Creates one stream instance and exposes the StreamInfo that describes it.
 */
namespace Renlerix.Solsavel.Shared.PublicStreams
{
    public interface IPublicStreamFactory
    {
        IPublicStream CreatePublicStream();
        StreamInfo Info { get; }
    }
}
