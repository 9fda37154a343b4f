/*
 * Callback contract for pushing transition, pending-group and status changes. StreamUser
 * implements it by raising events.
 */
using Renlerix.Solsavel.Shared.RepositoryCommon;

namespace Renlerix.Solsavel.Shared.PublicStreams
{
    public interface IStreamUser
    {
        void SetTransitionInfo(TransitionModes mode, int duration, int softness, string wipeFile);
        void SetPrePending(ElementGroup group);
        void SetPending(ElementGroup group);
        void SetStatus(StreamStatus status, ElementGroup group);
    }
}
