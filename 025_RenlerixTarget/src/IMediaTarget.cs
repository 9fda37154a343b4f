/*
 * Declares the contract for targets that expose their supported media types.
 */
namespace Renlerix.Target {
    using Renlerix.Asset;
    public interface IMediaTarget {
        MediaTypeCollection MediaTypeCollection { get; }
    }
}
