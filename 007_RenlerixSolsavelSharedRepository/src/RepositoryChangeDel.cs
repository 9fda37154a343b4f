/*
 * A callback shape that matches IRepositoryListener.RepositoryChange, taking the change payload.
 */
namespace Renlerix.Solsavel.Shared.RepositoryCommon
{
	public delegate void RepositoryChangeDel(RepositoryChangeArg args);
}
