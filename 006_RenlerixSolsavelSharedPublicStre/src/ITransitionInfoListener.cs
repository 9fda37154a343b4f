/*
 * Callback receiving a transition's mode, duration, softness and wipe file.
 */
namespace Renlerix.Solsavel.Shared.PublicStreams
{
    public interface ITransitionInfoListener
    {
        void UpdateTransitionInfo(TransitionModes mode, int duration, int softness, string wipeFile);
    }
}
