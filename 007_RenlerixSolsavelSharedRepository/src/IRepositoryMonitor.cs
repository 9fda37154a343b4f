/*
 * Registers and unregisters change listeners, can suppress refreshes, and exposes an ID.
 */
namespace Renlerix.Solsavel.Shared.RepositoryCommon
{
	public interface IRepositoryMonitor
	{
		void RegisterRepositoryListener(IRepositoryListener listener);
		void UnRegisterRepositoryListener(IRepositoryListener listener);
		void SupressRefresh();
		string ID{get;}
	}
}
