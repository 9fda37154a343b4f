/*
 * Contract for one controllable stream. It exposes read-only state such as group, timecode, status
 * and frame rate, along with cue, play, jog, stop and group-management operations that report a
 * PublicStreamResult. COMPublicStream drives it through SetGroup, CueGroup, PlayGroup,
 * StartFromCue and the JogBegin, JogLocate and JogEnd calls.
 */
using System.Runtime.InteropServices;
using System.Collections;
using static Renlerix.Utility.TimeCode;
using Renlerix.Solsavel.Shared.RepositoryCommon;


namespace Renlerix.Solsavel.Shared.PublicStreams
{
    /// <summary>
    /// Keeps this interface out of COM exposure; COM callers use ICOMPublicStream.
    /// </summary>
    [ComVisible(false)]
    public interface IPublicStream
    {
        ElementGroup Group { get; set; }
        FrameRates FrameRate { get; }
        int DefaultCompression { get; }
        string CurrentGroupLabel { get; }
        int Timecode { get; }
        StreamStatus Status { get; }
        ArrayList GroupIdList { get; }
        StreamInfo Info { get; }
        bool TransitionEnabledChannel { get; }
        PublicStreamResult CueTransition();
        PublicStreamResult CueTransitionWithData(TransitionModes mode, int duration, int softness, string wipeFile);
        PublicStreamResult CueGroup();
        PublicStreamResult StartFromCue();
        PublicStreamResult UpdateSpeed(double speed);
        PublicStreamResult PlayGroup();
        PublicStreamResult CueWithData(double speed, int startFrame, int stopFrame, int position);
        PublicStreamResult Play(double speed, int startFrame, int stopFrame, int position);
        PublicStreamResult JogBegin();
        PublicStreamResult JogLocate(int frame);
        PublicStreamResult JogEnd();


        /// <summary>
        /// Reports its outcome as the result and delivers the group through the ref argument.
        /// </summary>
        PublicStreamResult GetGroup(string id, ref ElementGroup theGroup);
        /// <summary>
        /// Takes the group ID as a string; COMPublicStream passes an integer's decimal text.
        /// </summary>
        PublicStreamResult SetGroup(string id);

        PublicStreamResult Stop();
        PublicStreamResult GoToBlack();
        PublicStreamResult Pause();
        PublicStreamResult UnPause();
        PublicStreamResult Save(ElementGroup group);
        PublicStreamResult SaveAs(string originalLabel, string newLabel);
        PublicStreamResult SetLabel(string oldLabel, string newLabel);
        PublicStreamResult DeleteGroup(string groupLabel);
        PublicStreamResult DeleteGroup(string groupLabel, bool deleteElements);

        int CurrentFrameRate();
        int GetFrameCount(string groupLabel);
        bool HasGroup(string groupLabel);

    }
}
