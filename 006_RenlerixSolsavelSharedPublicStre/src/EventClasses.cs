/*
 * Callback sinks for stream notifications. Each class derives from MarshalByRefObject, so a
 * remoting caller reaches the instance by reference. Each Set or Update method only raises its
 * matching event to local subscribers. StreamUser relays transition, pre-pending, pending and
 * status notifications, and each of the three listeners relays a single integer.
 */
using System;
using Renlerix.Solsavel.Shared.RepositoryCommon;

namespace Renlerix.Solsavel.Shared.PublicStreams
{
    /// <summary>
    /// StreamUser
    /// </summary>
    [Serializable()]
    public class StreamUser : MarshalByRefObject, IStreamUser
    {
        public event Pending PrePendingEvent;
        public event Pending PendingEvent;
        public event StatusChange StreamStatusEvent;
        public event TransitionInfoChange TransitionInfoEvent;

        public StreamUser()
        {
        }

        /// <summary>
        /// Passes mode, duration, softness and wipe file on unchanged. Because of the null check, a
        /// call with no subscriber does nothing.
        /// </summary>
        public void SetTransitionInfo(TransitionModes mode, int duration, int softness, string wipeFile)
        {
            if (TransitionInfoEvent != null)
            {
                TransitionInfoEvent(mode, duration, softness, wipeFile);
            }
        }

        public void SetPrePending(ElementGroup group)
        {
            if (PrePendingEvent != null)
            {
                PrePendingEvent(group);
            }
        }

        public void SetPending(ElementGroup group)
        {
            if (PendingEvent != null)
            {
                PendingEvent(group);
            }
        }

        /// <summary>
        /// Hands the status and the group to StatusChange handlers in one call. Like the other
        /// methods, it does nothing when no handler is attached.
        /// </summary>
        public void SetStatus(StreamStatus status, ElementGroup group)
        {
            if (StreamStatusEvent != null)
                StreamStatusEvent(status, group);
        }
    }


    /// <summary>
    /// TimeCodeListener
    /// </summary>
    [Serializable()]
    public class TimeCodeListener : MarshalByRefObject, ITimecodeListener
    {
        public event TimecodeChange TimecodeChangeEvent;

        public TimeCodeListener()
        {
        }

        /// <summary>
        /// Each listener follows the same pattern: the incoming int goes straight to its event, and
        /// the call is a no-op without a subscriber.
        /// </summary>
        public void UpdateTime(int timecode)
        {
            if (TimecodeChangeEvent != null)
                TimecodeChangeEvent(timecode);
        }
    }

    /// <summary>
    /// SpeedListener
    /// </summary>
    [Serializable()]
    public class SpeedListener : MarshalByRefObject, ISpeedListener
    {
        public event SpeedChange SpeedChangeEvent;

        public SpeedListener()
        {
        }

        public void UpdateSpeed(int speed)
        {
            if (SpeedChangeEvent != null)
                SpeedChangeEvent(speed);
        }

    }




    /// <summary>
    /// FramerateListener
    /// </summary>
    [Serializable()]
    public class FrameRateListener : MarshalByRefObject, IFrameRateListener
    {
        public event FrameRateChange FrameRateChangeEvent;

        public FrameRateListener()
        {
        }

        public void UpdateFrameRate(int frameRate)
        {
            if (FrameRateChangeEvent != null)
                FrameRateChangeEvent(frameRate);
        }
    }
}
