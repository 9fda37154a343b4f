/*
 * An empty public class with no members, state or behavior.
 */
namespace Renlerix.Solsavel.Shared.AppUtility
{
    public class NamespaceDoc
    {
    }
}
