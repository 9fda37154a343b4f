/*
 * Turns an availability notification for a running order into a Mos call when it is available and
 * an UnMos call otherwise.
 */
using Renlerix.Playlist.PlaylistService.Domain;

namespace Renlerix.Playlist.PlaylistService.Application
{
    public class RunningOrderMonitor
    {
        private readonly IRunningOrderRepository runningOrderRepository;

        public RunningOrderMonitor(IRunningOrderRepository runningOrderRepository)
        {
            this.runningOrderRepository = runningOrderRepository;
        }

        public void Handle(string runningOrderId, bool isAvailable) {
            var runningOrder = runningOrderRepository.Find(runningOrderId);
            // Unknown running order Ids are ignored, and no channel lock is taken here, unlike the
            // playout handlers.
            if (runningOrder != null) {
                if (isAvailable) {
                    runningOrder.Mos();
                }
                else {
                    runningOrder.UnMos();
                }
            }
        }
    }
}
