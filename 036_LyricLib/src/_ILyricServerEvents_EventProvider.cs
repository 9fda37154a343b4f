/*
 * Connects .NET event handlers to a COM connection point found on the container object given to
 * the constructor. Each add_ method finds the connection point on first use, advises a new sink
 * helper that holds the handler, and stores the sink with its cookie in a shared list. Each
 * remove_ method unadvises the first sink whose delegate of the matching kind equals the handler,
 * and releases the connection point when the last sink goes. Dispose unadvises all remaining
 * sinks. Init, the remove_ methods and ReleaseSinks set or clear the connection point and the sink
 * list together, so when one is null the other is too, and every access to them runs under a
 * monitor on the instance.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
namespace LyricLib
{
    internal sealed partial class _ILyricServerEvents_EventProvider : LyricLib._ILyricServerEvents_Event, IDisposable
    {
        /// <summary>
        /// Held from construction on and used only by Init to look up the connection point; it is
        /// never released or cleared here.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// One entry per successful Advise. Each entry holds the cookie needed to unadvise it and
        /// exactly one non-null delegate field, the one its add_ method set. Null until the first
        /// add_ and again after the last sink is removed or the sinks are released.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Null until the first handler is added, and again after the last sink is removed or the
        /// sinks are released. Add methods test this field, not the list, to decide whether Init
        /// must run.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
        public void add_Event(_ILyricServerEvents_EventEventHandler Event_Event)
        {
            // The lock is taken on this instance, so any outside code that locks the same object
            // will contend with subscribe and unsubscribe calls.
            System.Threading.Monitor.Enter(this);
            try
            {
                // Init runs here, under the lock, so two threads adding the first handler at once
                // cannot both look up the connection point.
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                // Every subscription gets its own sink and its own Advise, so adding the same
                // handler twice creates two sinks, and each one needs its own remove call.
                _ILyricServerEvents_SinkHelper item = new _ILyricServerEvents_SinkHelper();
                int pdwCookie = 0;
                // Advise registers the sink with the COM source and returns a cookie. If it
                // throws, the sink is never added to the list, but the connection point found by
                // Init stays in place.
                this.m_ConnectionPoint.Advise((object)item, out pdwCookie);
                item.m_dwCookie = pdwCookie;
                item.m_EventDelegate = Event_Event;
                // The sink is recorded only after Advise succeeds, so every entry in the list has
                // a valid cookie for Unadvise.
                this.m_aEventSinkHelpers.Add(item);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Takes out at most one matching subscription. A handler that was never added, or a call
        /// when no sinks exist, does nothing.
        /// </summary>
        public void remove_Event(_ILyricServerEvents_EventEventHandler Event_Event)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // The list is null both before the first add and after the last removal, so this
                // guard also covers a connection point that is null.
                if (this.m_aEventSinkHelpers != null)
                {
                    // The count is taken before any removal, so it is the size of the list
                    // including the sink about to be removed.
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    checked
                    {
                        if (0 < count)
                        {
                            do
                            {
                                _ILyricServerEvents_SinkHelper _ILyricServerEvents_SinkHelper = (_ILyricServerEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                                // Sinks created for other event kinds leave this field null, so
                                // they are skipped. Delegate Equals matches handlers that have the
                                // same target and method.
                                if (_ILyricServerEvents_SinkHelper.m_EventDelegate != null && _ILyricServerEvents_SinkHelper.m_EventDelegate.Equals(Event_Event))
                                {
                                    // The entry is removed from the list before Unadvise. If
                                    // Unadvise throws, the sink is already gone from the list, and
                                    // the exception passes through the finally block.
                                    this.m_aEventSinkHelpers.RemoveAt(index);
                                    this.m_ConnectionPoint.Unadvise(_ILyricServerEvents_SinkHelper.m_dwCookie);
                                    // Worked case: with sinks [Status, Event] and remove_Event
                                    // called, count is 2, so the Event sink at index 1 is removed
                                    // and the connection point is kept. A later remove_Status sees
                                    // count 1, removes the Status sink and releases the connection
                                    // point.
                                    if (count <= 1)
                                    {
                                        Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                        this.m_ConnectionPoint = null;
                                        this.m_aEventSinkHelpers = null;
                                        break;
                                    }
                                    break;
                                }
                                else
                                {
                                    // Only a non-matching entry advances the index. A match always
                                    // leaves the loop, so at most one sink is removed per call.
                                    index++;
                                }
                            }
                            while (index < count);
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Same subscribe steps as add_Event, but the handler goes into the sink's EventEx delegate
        /// field, which remove_EventEx matches against.
        /// </summary>
        public void add_EventEx(_ILyricServerEvents_EventExEventHandler EventEx_Event)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _ILyricServerEvents_SinkHelper item = new _ILyricServerEvents_SinkHelper();
                int pdwCookie = 0;
                this.m_ConnectionPoint.Advise((object)item, out pdwCookie);
                item.m_dwCookie = pdwCookie;
                item.m_EventExDelegate = EventEx_Event;
                this.m_aEventSinkHelpers.Add(item);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Same search and release rules as remove_Event, but it compares only the EventEx delegate
        /// field, so it never removes a sink added by a different add_ method.
        /// </summary>
        public void remove_EventEx(_ILyricServerEvents_EventExEventHandler EventEx_Event)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    checked
                    {
                        if (0 < count)
                        {
                            do
                            {
                                _ILyricServerEvents_SinkHelper _ILyricServerEvents_SinkHelper = (_ILyricServerEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                                if (_ILyricServerEvents_SinkHelper.m_EventExDelegate != null && _ILyricServerEvents_SinkHelper.m_EventExDelegate.Equals(EventEx_Event))
                                {
                                    this.m_aEventSinkHelpers.RemoveAt(index);
                                    this.m_ConnectionPoint.Unadvise(_ILyricServerEvents_SinkHelper.m_dwCookie);
                                    if (count <= 1)
                                    {
                                        Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                        this.m_ConnectionPoint = null;
                                        this.m_aEventSinkHelpers = null;
                                        break;
                                    }
                                    break;
                                }
                                else
                                {
                                    index++;
                                }
                            }
                            while (index < count);
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Subscribes a Status handler in the same way; the sink's Status delegate field is the one
        /// later matched by remove_Status.
        /// </summary>
        public void add_Status(_ILyricServerEvents_StatusEventHandler Status_Event)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _ILyricServerEvents_SinkHelper item = new _ILyricServerEvents_SinkHelper();
                int pdwCookie = 0;
                this.m_ConnectionPoint.Advise((object)item, out pdwCookie);
                item.m_dwCookie = pdwCookie;
                item.m_StatusDelegate = Status_Event;
                this.m_aEventSinkHelpers.Add(item);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Removes the first sink whose Status delegate equals the handler, and releases the
        /// connection point if that sink was the only one left.
        /// </summary>
        public void remove_Status(_ILyricServerEvents_StatusEventHandler Status_Event)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    checked
                    {
                        if (0 < count)
                        {
                            do
                            {
                                _ILyricServerEvents_SinkHelper _ILyricServerEvents_SinkHelper = (_ILyricServerEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                                if (_ILyricServerEvents_SinkHelper.m_StatusDelegate != null && _ILyricServerEvents_SinkHelper.m_StatusDelegate.Equals(Status_Event))
                                {
                                    this.m_aEventSinkHelpers.RemoveAt(index);
                                    this.m_ConnectionPoint.Unadvise(_ILyricServerEvents_SinkHelper.m_dwCookie);
                                    if (count <= 1)
                                    {
                                        Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                        this.m_ConnectionPoint = null;
                                        this.m_aEventSinkHelpers = null;
                                        break;
                                    }
                                    break;
                                }
                                else
                                {
                                    index++;
                                }
                            }
                            while (index < count);
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Subscribes a TransitionEvent handler through a new sink advised on the shared connection
        /// point.
        /// </summary>
        public void add_TransitionEvent(_ILyricServerEvents_TransitionEventEventHandler TransitionEvent_Event)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _ILyricServerEvents_SinkHelper item = new _ILyricServerEvents_SinkHelper();
                int pdwCookie = 0;
                this.m_ConnectionPoint.Advise((object)item, out pdwCookie);
                item.m_dwCookie = pdwCookie;
                item.m_TransitionEventDelegate = TransitionEvent_Event;
                this.m_aEventSinkHelpers.Add(item);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Matches only the TransitionEvent delegate field and follows the same last-sink release
        /// rule as the other remove methods.
        /// </summary>
        public void remove_TransitionEvent(_ILyricServerEvents_TransitionEventEventHandler TransitionEvent_Event)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    checked
                    {
                        if (0 < count)
                        {
                            do
                            {
                                _ILyricServerEvents_SinkHelper _ILyricServerEvents_SinkHelper = (_ILyricServerEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                                if (_ILyricServerEvents_SinkHelper.m_TransitionEventDelegate != null && _ILyricServerEvents_SinkHelper.m_TransitionEventDelegate.Equals(TransitionEvent_Event))
                                {
                                    this.m_aEventSinkHelpers.RemoveAt(index);
                                    this.m_ConnectionPoint.Unadvise(_ILyricServerEvents_SinkHelper.m_dwCookie);
                                    if (count <= 1)
                                    {
                                        Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                        this.m_ConnectionPoint = null;
                                        this.m_aEventSinkHelpers = null;
                                        break;
                                    }
                                    break;
                                }
                                else
                                {
                                    index++;
                                }
                            }
                            while (index < count);
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Subscribes a FrameEvent handler through a new sink advised on the shared connection
        /// point.
        /// </summary>
        public void add_FrameEvent(_ILyricServerEvents_FrameEventEventHandler FrameEvent_Event)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _ILyricServerEvents_SinkHelper item = new _ILyricServerEvents_SinkHelper();
                int pdwCookie = 0;
                this.m_ConnectionPoint.Advise((object)item, out pdwCookie);
                item.m_dwCookie = pdwCookie;
                item.m_FrameEventDelegate = FrameEvent_Event;
                this.m_aEventSinkHelpers.Add(item);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Matches only the FrameEvent delegate field and follows the same last-sink release rule
        /// as the other remove methods.
        /// </summary>
        public void remove_FrameEvent(_ILyricServerEvents_FrameEventEventHandler FrameEvent_Event)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    checked
                    {
                        if (0 < count)
                        {
                            do
                            {
                                _ILyricServerEvents_SinkHelper _ILyricServerEvents_SinkHelper = (_ILyricServerEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                                if (_ILyricServerEvents_SinkHelper.m_FrameEventDelegate != null && _ILyricServerEvents_SinkHelper.m_FrameEventDelegate.Equals(FrameEvent_Event))
                                {
                                    this.m_aEventSinkHelpers.RemoveAt(index);
                                    this.m_ConnectionPoint.Unadvise(_ILyricServerEvents_SinkHelper.m_dwCookie);
                                    if (count <= 1)
                                    {
                                        Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                        this.m_ConnectionPoint = null;
                                        this.m_aEventSinkHelpers = null;
                                        break;
                                    }
                                    break;
                                }
                                else
                                {
                                    index++;
                                }
                            }
                            while (index < count);
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Callers hold the lock and call this only while the connection point is null. If
        /// FindConnectionPoint throws, neither field is set, and the next add tries again.
        /// </summary>
        private void Init()
        {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint connectionPoint = null;
            // The interface ID of the outgoing event interface whose connection point the
            // container is asked for.
            Guid g = new Guid(new byte[]
            {
                224,
                43,
                146,
                82,
                224,
                201,
                27,
                74,
                137,
                203,
                98,
                63,
                244,
                118,
                37,
                99
            });
            this.m_ConnectionPointContainer.FindConnectionPoint(ref g, out connectionPoint);
            this.m_ConnectionPoint = (System.Runtime.InteropServices.ComTypes.IConnectionPoint)connectionPoint;
            // A fresh empty list goes with each newly found connection point, which keeps the two
            // fields non-null together.
            this.m_aEventSinkHelpers = new ArrayList();
        }
        /// <summary>
        /// The cast runs at construction, so an object that does not expose a connection point
        /// container fails here rather than on the first subscription. A null container passes the
        /// cast, and the first add then fails in Init.
        /// </summary>
        public _ILyricServerEvents_EventProvider(object pContainer)
        {
            this.m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)pContainer;
        }
        public void Dispose()
        {
            this.ReleaseSinks();
            // After the sinks are released above, this keeps the garbage collector from running
            // finalization on this object.
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Unlike the remove methods, this unadvises every sink at once, whatever its event kind,
        /// then drops both fields so that a later add starts again through Init.
        /// </summary>
        private void ReleaseSinks()
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // When the connection point is set, the list is also set, so the count below
                // cannot be read from a null list. Disposing twice finds null and does nothing.
                if (this.m_ConnectionPoint != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; index < count; index++)
                    {
                        _ILyricServerEvents_SinkHelper helper = (_ILyricServerEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                        // Each sink's own cookie is passed back, because the source tracks every
                        // Advise separately.
                        this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                    }
                    // The connection point is released only after all sinks are unadvised, since
                    // Unadvise is called on it.
                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                    this.m_ConnectionPoint = null;
                    this.m_aEventSinkHelpers = null;
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
    }
}
