/*
 * Declares an empty public class inside the channel plug-in namespace.
 */
namespace Renlerix.Solsavel.Shared.ChannelPlugIn
{
    public class NamespaceDoc
    {
    }
}
