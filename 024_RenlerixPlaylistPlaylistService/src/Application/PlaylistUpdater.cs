/*
 * Applies an incoming playlist to the running order named by its RunningOrderId. The lookup and
 * update run under a lock object borrowed from a per-channel pool, and nothing changes when no
 * running order is found.
 */
namespace Renlerix.Playlist.PlaylistService.Application
{
	using Renlerix.Playlist.PlaylistService.Domain;
	using Renlerix.Playlist.PlaylistService.Infrastructure;

	public class PlaylistUpdater
	{
		private readonly IRunningOrderRepository runningOrderRepository;


		public PlaylistUpdater(IRunningOrderRepository runningOrderRepository)
		{
			this.runningOrderRepository = runningOrderRepository;
		}


		public void Handle(IPlaylist playlist)
		{
			lock (PlayoutChannelLockPool.Instance.Borrow(playlist.GetChannel())) {
				var runningOrder = this.runningOrderRepository.Find(playlist.RunningOrderId);

				if (runningOrder != null) {
					runningOrder.Update(playlist);
				}
			}
		}
	}
}
