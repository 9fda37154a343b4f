/*
 * Receives repository change payloads and exposes an identifying ID string.
 */
namespace Renlerix.Solsavel.Shared.RepositoryCommon
{
	public interface IRepositoryListener
	{
		void RepositoryChange(RepositoryChangeArg args);
		string ID{get;}
	}
}
