/*
 * Queues Fetcher items and runs them on the thread pool, with at most MaxThreads fetches in flight
 * at once. Enqueue adds to a synchronized queue and signals eventQueued. A background dispatcher
 * thread waits on that signal and hands items to FetchBegin. FetchEnd raises FetchComplete and
 * releases the slot. The stop, pause and queued wait handles, plus the active-fetch counter, are
 * shared between callers, the dispatcher and pool threads. Create through CreateQueueManager, then
 * call Start before queued items are dispatched.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Renlerix.Communications
{
	public class QueueManager
	{
		// Events exposed to the outside world

		public delegate void FetchCompleteEventHandler(object sender, QueueManagerEventArgs e);
		public event FetchCompleteEventHandler FetchComplete;

		public delegate void QueueManagerIdleEventHandler(object sender, QueueManagerEventArgs e);
		public event QueueManagerIdleEventHandler QueueManagerIdle;

		public delegate void QueueManagerStartedEventHandler(object sender, QueueManagerEventArgs e);
		public event QueueManagerStartedEventHandler QueueManagerStarted;

		public delegate void QueueManagerStoppedEventHandler(object sender, QueueManagerEventArgs e);
		public event QueueManagerStoppedEventHandler QueueManagerStopped;

		private Queue _queue = Queue.Synchronized(new Queue());
		private AutoResetEvent eventQueued = new AutoResetEvent(false);
		private AutoResetEvent eventStop = new AutoResetEvent(false);
		/// <summary>
		/// Starts set, so the dispatcher runs freely until Pause resets it.
		/// </summary>
		private ManualResetEvent eventRunning = new ManualResetEvent(true);

		private Thread _qm_thread;

		private int _idle_timeout;
		/// <summary>
		/// Changed only through Interlocked: raised per dispatched item, lowered in FetchEnd.
		/// </summary>
		private int _active_threads;
		private int _max_threads;
		private Type _fetcher_type;

		#region Thread Control/Properties

		public object NextInQueue
		{
			// Queue.Peek throws InvalidOperationException when the queue is empty.
			get {return _queue.Peek();}
		}

		public int QueueSize
		{
			get {return _queue.Count;}
		}

		/// <summary>
		/// Must be at least 1; at zero or below the dispatcher waits forever at its slot check.
		/// </summary>
		public int MaxThreads
		{
			get {return _max_threads;}
			set {_max_threads = value;}
		}

		/// <summary>
		/// These thread properties track whichever dispatcher thread is current, which Start may
		/// have replaced.
		/// </summary>
		public ThreadState State
		{
			get {return _qm_thread.ThreadState;}
		}

		public ThreadPriority Priority
		{
			get {return _qm_thread.Priority;}
			set {_qm_thread.Priority = value;}
		}

		public string Name
		{
			get {return _qm_thread.Name;}
			set {_qm_thread.Name = value;}
		}

		/// <summary>
		/// Milliseconds passed to WaitAny; Timeout.Infinite (-1) means the idle event is never
		/// raised.
		/// </summary>
		public int IdleTimeout
		{
			get {return _idle_timeout;}
			set {_idle_timeout = value;}
		}

		public void Start()
		{
			try 
			{
				// A live thread that fails the zero-wait test is paused, so opening the gate is
				// enough.
				if (_qm_thread.IsAlive && !eventRunning.WaitOne(0, false))
				{
					eventRunning.Set();
				}
				else 
				{
					// A stopped Thread object cannot be started again, so a fresh one takes its
					// name and background flag.
					if ((_qm_thread.ThreadState & ThreadState.Stopped) != 0)
					{
						Thread t = new Thread(new ThreadStart(this.QueueMainLoop));
						t.Name = _qm_thread.Name;
						t.IsBackground = true;
						_qm_thread = t;
					}
					eventRunning.Set();
					_qm_thread.Start();
				}
				
				// Bug: If this event occurs simultaneously with QueueMainLoop setting
				// the thread to stopped, the event won't be handled correctly.
				if (QueueManagerStarted != null) QueueManagerStarted(this, new QueueManagerEventArgs());
			}
			catch
			{
				// thread already started?
			}
		}

		public void Pause()
		{
			try 
			{
				// The dispatcher blocks at its gate before the next dequeue; fetches already on
				// the pool keep running.
				eventRunning.Reset();
				QueueManagerStopped(this, new QueueManagerEventArgs());
			}
			catch
			{
				// thread already suspended
			}
		}

		// Bug: A call to Start after this method returns immediately may not work correctly
		// if the thread hasn't had a chance to stop yet.  
		public void Stop()
		{
			// Auto-reset: a single loop check consumes it and makes QueueMainLoop return.
			eventStop.Set();
		}

		#endregion

		#region Queue manipulation helper methods

		public void Enqueue(Fetcher item)
		{
			// Null items are dropped silently and never reach the queue.
			if (item == null) return;
			_queue.Enqueue(item);

			// Signal that the queue has new entries
			eventQueued.Set();
		}
		#endregion

		#region Thread Procedure/Handlers

		private void QueueMainLoop()
		{
			while(true)
			{
				// Polls stop for up to 10 ms every pass, so Stop works even while items keep
				// arriving.
				if (WaitHandle.WaitAny(new WaitHandle[] {eventStop}, 10, true) != WaitHandle.WaitTimeout) return;
				// Held here while paused, outside any queue operation.
				if (WaitHandle.WaitAny(new WaitHandle[] {eventStop, eventRunning}) == 0) return;
				
				// eventQueued is auto-reset, so one signal may stand for several Enqueue calls;
				// the count check and re-signal below drain them. For example, three items queued
				// before a wake give one signal; after one is dispatched the count is 2, the event
				// is set again, and the next pass dispatches without waiting.
				if (WaitHandle.WaitAny(new WaitHandle[] {eventQueued}, _idle_timeout, true) == WaitHandle.WaitTimeout)
				{
					// Timeout while waiting for queued item
					if (QueueManagerIdle != null) QueueManagerIdle(this, new QueueManagerEventArgs());
					continue;
				}

				// Holds the dequeue in 10 ms steps until FetchEnd frees a slot.
				while (_active_threads >= _max_threads)
				{
					_qm_thread.Join(10);
				}

				if (_queue.Count == 0) continue;
				Fetcher f = (Fetcher) _queue.Dequeue();
				Interlocked.Increment(ref _active_threads);
				ThreadPool.QueueUserWorkItem(new WaitCallback(this.FetchBegin), f);
				// If the queue is not empty, make sure the waiting thread
				// knows.
				if (_queue.Count > 0) eventQueued.Set();
			}
		}

		private void FetchBegin(Object state)
		{
			// Runs on a pool thread; FetchEnd becomes the callback that Fetcher invokes when done.
			if ( !(state is Fetcher) ) 
				return;
			
			((Fetcher) state).Fetch(new Fetcher.FetchDoneCallback(this.FetchEnd));
		}

		private void FetchEnd(Fetcher item)
		{
			if (FetchComplete != null)
			{
				QueueManagerEventArgs e = new QueueManagerEventArgs();
				e.Item = item;
				FetchComplete(this, e);
			}

			// Decrementing after the handlers means a slot stays taken until FetchComplete
			// subscribers return.
			Interlocked.Decrement(ref _active_threads);
		}

		public static QueueManager CreateQueueManager(string name, int idleTimeout, int maxThreads)
		{
			return new QueueManager(name, idleTimeout, maxThreads);
		}
		#endregion

		#region Destructors/Constructors
		private QueueManager(string name, int idleTimeout, int maxThreads)
		{
			_idle_timeout = idleTimeout;
			_max_threads = maxThreads;
			// Built unstarted; as a background thread it does not keep the process alive.
			_qm_thread = new Thread(new ThreadStart(this.QueueMainLoop));
			_qm_thread.Name = name;
			_qm_thread.IsBackground = true;
		}

		~QueueManager()
		{
			
		}
		#endregion
	}
}
