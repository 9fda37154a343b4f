/*
 * Declares a callback type that takes one ElementGroup and returns nothing.
 */
using Renlerix.Solsavel.Shared.RepositoryCommon;

namespace Renlerix.Solsavel.Shared.AppUtility
{
    public delegate void GroupDelegate(ElementGroup theGroup);
}
