/*
 * Connects one stream's monitor to a set of optional WinForms controls and keeps them in step with
 * it. The monitor's events drive the handlers, which update the status, time, speed, meter and
 * scrubber controls and raise this class's own group and transition events only when a value
 * differs from the one cached in a field. UpdateStream moves all five subscriptions to another
 * monitor, and handlers that still fire from an old monitor unsubscribe themselves. SetUpProxy
 * places a proxy control from a factory inside a parent control, and StartDragDrop drags the
 * current group out of that proxy.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;


using Renlerix.Utility.Logging;
using static Renlerix.Utility.TimeCode;

using Renlerix.Solsavel.Shared.ChannelPlugIn;
using Renlerix.Solsavel.Shared.RepositoryCommon;
using Renlerix.Solsavel.Shared.PublicStreams;
using Renlerix.Solsavel.Shared.AppUtility;

using Utility = Renlerix.Utility;
using ColorProgressBar;

namespace Renlerix.Solsavel.Shared.ElementEngineCommon
{
    public class StreamUIController : IDisposable, IDragDropHandler
    {
        /// <summary>
        /// Signature used to re-post mStreamMonitor_StreamUpdate onto the UI thread through
        /// BeginInvoke.
        /// </summary>
        public delegate void StreamUpdateDelegate(IStreamMonitor sender);
        /// <summary>
        /// Raised from mStreamMonitor_StreamUpdate when the monitor reports a group other than the
        /// one last seen.
        /// </summary>
        public GroupUpdate GroupUpdateEvent;
        public GroupUpdate PrePendingGroupUpdateEvent;
        public GroupUpdate PendingGroupUpdateEvent;
        public TransitionInfoUpdate TransitionInfoUpdateEvent;

        IStreamMonitor mStreamMonitor = null;
        StartStopControl mStatusControl = null;
        Utility.TimeCodeDisplay mTimeControl = null;
        TrackBar mScrubber = null;
        ColorProgressBar.MeterBank mMeterBank = null;
        ElementGroup mCurrentGroup = null;
        ElementGroup mPendingGroup = null;
        ElementGroup mPrePendingGroup = null;

        protected Logger mLogger = new Logger("FrontEndCommon", "StreamUIController");

        /// <summary>
        /// Last transition settings passed on, so TransitionInfoUpdateEvent fires only when one of
        /// them differs.
        /// </summary>
        private TransitionArguments mTransitionInfoLastValues = new TransitionArguments();

        NumericUpDown mSpeedControl = null;
        /// <summary>
        /// Last speed pushed to mSpeedControl. Because it starts at 100, a stream reporting 100
        /// percent on the first update leaves the control's value untouched.
        /// </summary>
        protected int mSpeedControlLastValue = 100;
        IProxyControl mProxyControl;

        /// <summary>
        /// The group from the most recent stream update that saw a change, or null before any such
        /// update.
        /// </summary>
        public ElementGroup Group
        {
            get
            {
                return mCurrentGroup;
            }
        }

        public IStream Stream
        {
            get
            {
                return mStreamMonitor.Stream;
            }
        }

        /// <summary>
        /// Each constructor funnels into SetUpController; the shorter overloads pass null for the
        /// meter bank and speed control, and every update path skips a null control.
        /// </summary>
        public StreamUIController(IStream stream,
            StartStopControl statusControl, Utility.TimeCodeDisplay timeControl,
            TrackBar scrubber, MeterBank meterbank,
            NumericUpDown SpeedIndicator)
        {
            SetUpController(stream, statusControl, timeControl, scrubber, meterbank, SpeedIndicator);
        }

        public StreamUIController(IStream stream,
            StartStopControl statusControl, Utility.TimeCodeDisplay timeControl,
            TrackBar scrubber, MeterBank meterbank)
        {
            SetUpController(stream, statusControl, timeControl, scrubber, meterbank, null);
        }

        public StreamUIController(IStream stream,
            StartStopControl statusControl, Utility.TimeCodeDisplay timeControl,
            TrackBar scrubber)
        {
            SetUpController(stream, statusControl, timeControl, scrubber, null, null);
        }

        /// <summary>
        /// Subscribes to all five monitor events and stores the controls. A Disposed handler is
        /// attached to each non-null control except the scrubber, which sets the field to null so
        /// that later updates stop touching a disposed control.
        /// </summary>
        protected void SetUpController(IStream stream,
            StartStopControl statusControl, Utility.TimeCodeDisplay timeControl,
            TrackBar scrubber, MeterBank meterbank, NumericUpDown speedindicator)
        {
            mStreamMonitor = stream.StreamMonitor;
            mStreamMonitor.StreamTransitionInfoUpdate += new StreamUpdate(mStreamMonitor_StreamTransitionInfoUpdate);
            mStreamMonitor.StreamPrePendingUpdate += new StreamUpdate(mStreamMonitor_StreamPrePendingUpdate);
            mStreamMonitor.StreamPendingUpdate += new StreamUpdate(mStreamMonitor_StreamPendingUpdate);
            mStreamMonitor.StreamUpdate += new StreamUpdate(mStreamMonitor_StreamUpdate);
            mStreamMonitor.StreamConfigurationUpdated += new StreamConfigurationDel(mStreamMonitor_StreamConfigurationUpdated);
            mCurrentGroup = null;
            mPendingGroup = null;

            mStatusControl = statusControl;
            if (mStatusControl != null)
            {
                mStatusControl.Disposed += mStatusControl_Disposed;
            }
            mTimeControl = timeControl;
            if (mTimeControl != null)
            {
                mTimeControl.Disposed += mTimeControl_Disposed;
            }
            mScrubber = scrubber;
            mMeterBank = meterbank;
            if (mMeterBank != null)
            {
                mMeterBank.Disposed += new EventHandler(mMeterBank_Disposed);
            }
            mSpeedControl = speedindicator;
            if (mSpeedControl != null)
                mSpeedControl.Disposed += new EventHandler(mSpeedControl_Disposed);
        }

        /// <summary>
        /// Each handler first checks that the sender is still the current monitor. An event from a
        /// monitor this controller has moved away from detaches this handler from that monitor and
        /// returns.
        /// </summary>
        void mStreamMonitor_StreamTransitionInfoUpdate(IStreamMonitor sender)
        {
            if (mStreamMonitor != sender)
            {
                sender.StreamTransitionInfoUpdate -= mStreamMonitor_StreamTransitionInfoUpdate;
                return;
            }
            bool updated = false;

            // The checks are chained, so one call stores at most one differing field. The event
            // still carries all four current values from the sender.
            if (mTransitionInfoLastValues.Mode != sender.TransitionMode)
            {
                updated = true;
                mTransitionInfoLastValues.Mode = sender.TransitionMode;
            }
            else if (mTransitionInfoLastValues.Duration != sender.TransitionDuration)
            {
                updated = true;
                mTransitionInfoLastValues.Duration = sender.TransitionDuration;
            }
            else if (mTransitionInfoLastValues.Softness != sender.TransitionSoftness)
            {
                updated = true;
                mTransitionInfoLastValues.Softness = sender.TransitionSoftness;
            }
            else if (!mTransitionInfoLastValues.WipeFilename.Equals(sender.TransitionWipeFilename))
            {
                updated = true;
                mTransitionInfoLastValues.WipeFilename = sender.TransitionWipeFilename;
            }
            if (updated && TransitionInfoUpdateEvent != null)
            {
                TransitionInfoUpdateEvent(
                    sender.TransitionMode,
                    sender.TransitionDuration,
                    sender.TransitionSoftness,
                    sender.TransitionWipeFilename);
            }
        }

        void mStreamMonitor_StreamPrePendingUpdate(IStreamMonitor sender)
        {
            if (mStreamMonitor != sender)
            {
                sender.StreamPrePendingUpdate -= mStreamMonitor_StreamPrePendingUpdate;
                return;
            }
            // Compares by reference. The event fires only when the monitor holds a different group
            // object, including a change to or from null.
            if (sender.PrePendingGroup != mPrePendingGroup)
            {
                mPrePendingGroup = sender.PrePendingGroup;
                if (PrePendingGroupUpdateEvent != null)
                {
                    PrePendingGroupUpdateEvent(sender.PrePendingGroup);
                }
            }
        }

        void mStreamMonitor_StreamPendingUpdate(IStreamMonitor sender)
        {
            if (mStreamMonitor != sender)
            {
                sender.StreamPendingUpdate -= mStreamMonitor_StreamPendingUpdate;
                return;
            }
            // Same reference check and caching as the pre-pending handler, applied to the pending
            // group.
            if (sender.PendingGroup != mPendingGroup)
            {
                mPendingGroup = sender.PendingGroup;
                if (PendingGroupUpdateEvent != null)
                {
                    PendingGroupUpdateEvent(sender.PendingGroup);
                }
            }
        }

        /// <summary>
        /// Refreshes every attached control from the monitor's current state and raises
        /// GroupUpdateEvent on a group change. The status block and the time, speed, meter and
        /// scrubber block each have their own try, so a failure in one is logged without skipping
        /// the other.
        /// </summary>
        void mStreamMonitor_StreamUpdate(IStreamMonitor sender)
        {
            try
            {
                // Only the scrubber is checked for the UI thread. When it is present and the call
                // comes from another thread, the call is re-queued on its thread with the same
                // sender and this pass returns. The other controls are then touched on whatever
                // thread raised the event.
                if (mScrubber != null && mScrubber.InvokeRequired)
                {
                    StreamUpdateDelegate sd = new StreamUpdateDelegate(mStreamMonitor_StreamUpdate);
                    mScrubber.BeginInvoke(sd, sender);
                    return;
                }

                // This check comes after the thread hop, so a queued call from a monitor that has
                // since been replaced still detaches itself here.
                if (mStreamMonitor != sender)
                {
                    sender.StreamUpdate -= mStreamMonitor_StreamUpdate;
                    return;
                }

                // Created is false before the control's window handle exists and after it is
                // destroyed, so status is not pushed to a control that cannot show it.
                if (mStatusControl != null && mStatusControl.Created)
                {
                    switch (sender.Status)
                    {
                        case StreamStatus.StartedUpdating:
                        case Renlerix.Solsavel.Shared.PublicStreams.StreamStatus.StartingStream:
                        case Renlerix.Solsavel.Shared.PublicStreams.StreamStatus.PlayingOut:
                            mStatusControl.TransportState = TransportState.Ready;
                            break;
                        case StreamStatus.NotConnected:
                        case StreamStatus.Connected:
                            mStatusControl.TransportState = TransportState.None;
                            break;
                        // Park maps on the standby flag: when InStandBy is true the control shows
                        // NotReady, otherwise Playing.
                        case Renlerix.Solsavel.Shared.PublicStreams.StreamStatus.Park:
                            if (sender.InStandBy)
                            {
                                mStatusControl.TransportState = TransportState.NotReady;
                            }
                            else
                            {
                                mStatusControl.TransportState = TransportState.Playing;

                            }
                            break;
                        case Renlerix.Solsavel.Shared.PublicStreams.StreamStatus.GoingToStand:
                            {
                                mStatusControl.TransportState = TransportState.Starting;
                            }
                            break;
                        case Renlerix.Solsavel.Shared.PublicStreams.StreamStatus.Stopping:
                            {
                                mStatusControl.TransportState = TransportState.Stopping;
                            }
                            break;
                        case Renlerix.Solsavel.Shared.PublicStreams.StreamStatus.Stopped:
                            {
                                mStatusControl.TransportState = TransportState.Finished;
                            }
                            break;
                        // Statuses not listed here leave the control's state as it was.
                        default:
                            break;
                    }
                }


            }
            catch (Exception e)
            {
                mLogger.LogException(e);
            }

            try
            {
                if (mTimeControl != null && mTimeControl.Created)
                {
                    // Without a group, length and start stay 0 and the display shows just the
                    // stream timecode against zero.
                    int PlayerLength = 0;
                    int PlayerStart = 0;
                    if (mStreamMonitor.Group != null)
                    {
                        Renlerix.Utility.TimeCode.FrameRates frameRate = sender.FrameRate;
                        if (mStreamMonitor.Group.LoopEnabled)
                        {
                            // A negative iteration count measures from the primary element's start
                            // to the group's loop-out frame. For example, a loop-out of 500 and a
                            // start of 100 give a length of 400. Any other loop setup, and no
                            // loop, use the element's own length.
                            if (mStreamMonitor.Group.NumLoopIterations < 0)
                                PlayerLength = mStreamMonitor.Group.LoopOutFrame() - mStreamMonitor.Group.PrimaryElement.StartFrame(frameRate);
                            else
                                PlayerLength = mStreamMonitor.Group.PrimaryElement.Length(frameRate);
                        }
                        else
                            PlayerLength = mStreamMonitor.Group.PrimaryElement.Length(frameRate);

                        PlayerStart = mStreamMonitor.Group.PrimaryElement.StartFrame(frameRate);
                    }
                    // Length, current timecode and start are passed together; all three are in
                    // frames at the sender's frame rate.
                    mTimeControl.SetFrame(PlayerLength, sender.Timecode, PlayerStart);

                    //without this code, the fps in the UI does not update when a new template with a different frame rate is loaded (show-control mode)
                    if (mTimeControl.FrameRate != sender.FrameRate)
                        mTimeControl.FrameRate = sender.FrameRate; 

                    
                }

                // Update the speed percentage control
                if (mSpeedControl != null && mSpeedControl.Created && !(mSpeedControlLastValue == sender.SpeedPercent))
                {
                    mSpeedControlLastValue = sender.SpeedPercent;
                    mSpeedControl.Value = (decimal)sender.SpeedPercent;
                }

                if (mMeterBank != null && mMeterBank.Created)
                {
                    // AudioBars is passed by ref to SetValuesDBFS; a null array skips the meter
                    // update for this pass.
                    int[] values = sender.AudioBars;

                    if (values != null)
                    {
                        mMeterBank.SetValuesDBFS(ref values);
                    }
                }

                // The scrubber is left alone while the stream is starting and while it is
                // disabled.
                if (mScrubber != null && mScrubber.Created && sender.Status != StreamStatus.StartingStream && mScrubber.Enabled)
                {
                    // TrackBar.Value throws outside Minimum..Maximum, so the timecode is clamped
                    // first. With a range of 0 to 1000, a timecode of 1200 sets 1000 and -5 sets
                    // 0.
                    if (mScrubber.Maximum < sender.Timecode)
                        mScrubber.Value = mScrubber.Maximum;
                    else if (mScrubber.Minimum > sender.Timecode)
                        mScrubber.Value = mScrubber.Minimum;
                    else
                        mScrubber.Value = sender.Timecode;
                }

            }
            catch (Exception e)
            {
                mLogger.LogException(e);
            }

            // Sits outside both try blocks, so the group check and GroupUpdateEvent still run
            // after a logged failure above.
            if (sender.Group != mCurrentGroup)
            {
                mCurrentGroup = sender.Group;
                // A new group with a primary video sets the time display's frame rate to that
                // video's rate. The per-update frame-rate sync above uses the stream's rate
                // instead.
                if (mTimeControl != null && mCurrentGroup != null && mCurrentGroup.PrimaryVideo != null)
                {
                    mTimeControl.FrameRate = mCurrentGroup.PrimaryVideo.FrameRate;
                }

                if (GroupUpdateEvent != null)
                {
                    GroupUpdateEvent(mCurrentGroup);
                }
            }
        }

        /// <summary>
        /// Detaches from the current monitor and attaches to the new stream's monitor, or to none
        /// when stream is null. The proxy's provider is cleared while switching. When a proxy
        /// control exists and there is a new monitor, it is rebuilt from the new stream's factory
        /// in the same parent.
        /// </summary>
        public void UpdateStream(IStream stream, bool unRegisterWithPrevious)
        {
            // un register from current stream
            if (mStreamMonitor != null)
            {
                // Removing a freshly created delegate works because delegates compare equal when
                // they share the same target object and method.
                mStreamMonitor.StreamTransitionInfoUpdate -= new StreamUpdate(mStreamMonitor_StreamTransitionInfoUpdate);
                mStreamMonitor.StreamPrePendingUpdate -= new StreamUpdate(mStreamMonitor_StreamPrePendingUpdate);
                mStreamMonitor.StreamPendingUpdate -= new StreamUpdate(mStreamMonitor_StreamPendingUpdate);
                mStreamMonitor.StreamUpdate -= new StreamUpdate(mStreamMonitor_StreamUpdate);
                mStreamMonitor.StreamConfigurationUpdated -= new StreamConfigurationDel(mStreamMonitor_StreamConfigurationUpdated);
                // disconnect the proxy control
                if (mProxyControl != null)
                {
                    mProxyControl.ProxyProvider = null;
                }
            }

            // obtain new stream monitor
            if (stream == null)
            {
                mStreamMonitor = null;
            }
            else
            {
                mStreamMonitor = stream.StreamMonitor;
            }

            // register with new streammonitor
            if (mStreamMonitor != null)
            {
                mStreamMonitor.StreamTransitionInfoUpdate += new StreamUpdate(mStreamMonitor_StreamTransitionInfoUpdate);
                mStreamMonitor.StreamPrePendingUpdate += new StreamUpdate(mStreamMonitor_StreamPrePendingUpdate);
                mStreamMonitor.StreamPendingUpdate += new StreamUpdate(mStreamMonitor_StreamPendingUpdate);
                mStreamMonitor.StreamUpdate += new StreamUpdate(mStreamMonitor_StreamUpdate);
                mStreamMonitor.StreamConfigurationUpdated += new StreamConfigurationDel(mStreamMonitor_StreamConfigurationUpdated);
                // attempt to update the proxy control
                if (mProxyControl != null)
                {
                    // SetUpProxy compares the new candidate with the existing proxy: a candidate
                    // of the same type under the same parent only gets its provider swapped in;
                    // any other candidate replaces the control.
                    SetUpProxy(stream.GetProxyControlFactory(), mProxyControl.ProxyUserControl.Parent);
                }
            }



        }

        #region IDisposable Members

        /// <summary>
        /// Detaches only from the monitor. The control fields and the proxy control are left as
        /// they are.
        /// </summary>
        public void Dispose()
        {
            if (mStreamMonitor != null)
            {
                mStreamMonitor.StreamTransitionInfoUpdate -= new StreamUpdate(mStreamMonitor_StreamTransitionInfoUpdate);
                mStreamMonitor.StreamPrePendingUpdate -= new StreamUpdate(mStreamMonitor_StreamPrePendingUpdate);
                mStreamMonitor.StreamPendingUpdate -= new StreamUpdate(mStreamMonitor_StreamPendingUpdate);
                mStreamMonitor.StreamUpdate -= new StreamUpdate(mStreamMonitor_StreamUpdate);
                mStreamMonitor.StreamConfigurationUpdated -= new StreamConfigurationDel(mStreamMonitor_StreamConfigurationUpdated);
            }
        }

        #endregion

        /// <summary>
        /// These Disposed handlers null the field so that each update's null check skips the
        /// control from then on.
        /// </summary>
        private void mStatusControl_Disposed(object sender, EventArgs e)
        {
            mStatusControl = null;
        }

        private void mTimeControl_Disposed(object sender, EventArgs e)
        {
            mTimeControl = null;
        }

        void mSpeedControl_Disposed(object sender, EventArgs e)
        {
            mSpeedControl = null;
        }

        void mMeterBank_Disposed(object sender, EventArgs e)
        {
            mMeterBank = null;
        }

        #region IDragDropHandler Members

        /// <summary>
        /// Places the factory's proxy control inside proxyParent, filling it. When called from a
        /// thread other than the parent's, the same call is re-queued on the parent's thread. A
        /// null factory or parent removes any existing proxy. Exceptions from the factory or from
        /// adding the control are logged and not rethrown.
        /// </summary>
        public void SetUpProxy(IProxyControlFactory fac, Control proxyParent)
        {
            if (proxyParent != null && proxyParent.InvokeRequired)
            {
                proxyParent.BeginInvoke(new UpdateProxy(SetUpProxy), fac, proxyParent);
            }
            else
            {
                if (fac == null || proxyParent == null)
                {
                    if (mProxyControl != null)
                    {
                        RemoveProxy();
                    }
                }
                else
                {
                    try
                    {
                        IProxyControl candidate = fac.GetProxyControl();
                        if (mProxyControl != null)
                        {
                            // Reuse requires both the same runtime type and the same parent. Then
                            // only the provider moves to the existing control, and the candidate's
                            // own user control is neither added nor disposed.
                            if (candidate.GetType() == mProxyControl.GetType() && proxyParent == mProxyControl.ProxyUserControl.Parent)
                            {
                                mProxyControl.ProxyProvider = candidate.ProxyProvider;
                            }
                            else
                            {
                                // typecast is different so we have to create a new control
                                RemoveProxy();
                                // The candidate may be null. In that case the old control is
                                // already removed and no proxy remains.
                                mProxyControl = candidate;
                                if (mProxyControl != null)
                                {
                                    proxyParent.Controls.Add(candidate.ProxyUserControl);
                                    if (mProxyControl.ProxyUserControl != null)
                                    {
                                        // The handler and docking are set only when the candidate
                                        // has a user control, so StartDragDrop works only through
                                        // a proxy that has one.
                                        candidate.DragDropHandler = this;
                                        candidate.ProxyUserControl.Dock = DockStyle.Fill;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // no current control, set it
                            mProxyControl = candidate;
                            if (mProxyControl != null)
                            {
                                proxyParent.Controls.Add(candidate.ProxyUserControl);
                                if (mProxyControl.ProxyUserControl != null)
                                {
                                    candidate.DragDropHandler = this;
                                    candidate.ProxyUserControl.Dock = DockStyle.Fill;
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        mLogger.LogException(e);
                    }
                }
            }
        }

        /// <summary>
        /// Order matters: the control is detached from its parent and its drag handler is cleared
        /// before it is disposed, and the field is cleared last so a repeated call does nothing.
        /// </summary>
        private void RemoveProxy()
        {
            if (mProxyControl != null)
            {
                mProxyControl.ProxyUserControl.Parent.Controls.Remove(mProxyControl.ProxyUserControl);
                mProxyControl.DragDropHandler = null;
                mProxyControl.ProxyUserControl.Dispose();
                mProxyControl = null;
            }
        }

        /// <summary>
        /// A configuration change rebuilds the proxy from the monitor's current factory under the
        /// same parent. Nothing happens when no proxy is shown yet.
        /// </summary>
        void mStreamMonitor_StreamConfigurationUpdated(StreamConfiguration config)
        {
            try
            {
                if (mProxyControl != null)
                {
                    // trigger re-load of proxy control
                    SetUpProxy(mStreamMonitor.ProxyControlFactory, mProxyControl.ProxyUserControl.Parent);
                }
            }
            catch (Exception e)
            {
                mLogger.LogException(e);
            }
        }

        /// <summary>
        /// Starts a drag from the proxy's user control with the current group object as the data
        /// and Link as the only allowed effect. Without a group or a proxy user control the call
        /// does nothing, and any exception is logged.
        /// </summary>
        public void StartDragDrop()
        {
            try
            {
                if (mCurrentGroup != null && mProxyControl != null && mProxyControl.ProxyUserControl != null)
                {
                    mProxyControl.ProxyUserControl.DoDragDrop(mCurrentGroup, DragDropEffects.Link);
                }
            }
            catch (Exception e)
            {
                mLogger.LogException(e);
            }
        }

        #endregion

        /// <summary>
        /// Copies the stream's frame rate onto the time display.
        /// </summary>
        void stream_FrameRateChanged(object sender, EventArgs e)
        {
            mTimeControl.FrameRate = mStreamMonitor.Stream.FrameRate;
        }
    }
}
