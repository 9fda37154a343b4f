using System;
using System.Threading;

namespace Renlerix.Time
{
	/// <summary>
	/// Delegate for the timer event
	/// </summary>
	public delegate void Tick();
	
	public class ThreadTimer
	{
		//Timer object that will spawn a separate thread
	    private System.Threading.Timer mTimer;

		//Function pointer to call upon tick
		public event Tick Tick;

		//Timer duration
		protected int mDuration  = 100;

		//Timing flag
		protected bool        mTiming;

		protected Thread mCallbackThread;

		protected Renlerix.Logging.ILogger mLogger;

		protected int mInterlocked;
		protected int mStopInterlocked;

		//The time in milliseconds of the timer; default to 100ms (10 ticks/sec) if not set
		/// <summary>
		/// Gets/Sets the tick duration of the thread
		/// </summary>
		public int Duration
		{
			get
			{
				return mDuration;
			}
			set
			{
				//Set up the duration timer for the next run
				int oldDuration = mDuration;
				mDuration = value;

				try
				{
					if( mTiming)
					{
						// The flag shared with TimerCallback keeps a duration change from
						// rescheduling while a tick is running; that tick restarts with the new
						// duration itself.
						if( Interlocked.Exchange( ref mInterlocked, 1 ) == 0 )
						{
							try
							{
								Start();
							}
							finally
							{
								Interlocked.Exchange( ref mInterlocked, 0 );
							}
						}
					}		
				}
				catch( System.Exception )
				{
					// A failed reschedule restores the previous duration.
					mDuration = oldDuration;
				}
			}
		}
	    
		/// <Summary>Constructor</Summary>
		public ThreadTimer()
		{
			mTimer = new Timer( new TimerCallback( TimerCallback ), null, Timeout.Infinite, Timeout.Infinite );
			mTiming = false;
			mLogger = Renlerix.Logging.DefaultLoggingFactory.GetFromMORepo().CreateNewLogger( "Utility", "ThreadTimer");
		}

		public void Stop()
		{
			if( mTimer == null )
			{
				return;
			}

			// Spins until it owns the stop/start flag, so Stop always takes effect, unlike Start,
			// which gives up if the flag is held.
			do 
			{
			} while( Interlocked.Exchange( ref mStopInterlocked, 1 ) != 0 );
			
			try
			{
				mTiming = false;
				mTimer.Change( System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite );
			}
			catch( System.Exception exception )
			{
				mLogger.LogException( exception );
			}

			Interlocked.Exchange( ref mStopInterlocked, 0 );
			
		}
		
		public void Start()
		{
			if( mTimer == null )
			{
				return;
			}

			// If Stop holds the flag, Start returns without rescheduling, letting a concurrent
			// Stop win.
			if( Interlocked.Exchange( ref mStopInterlocked, 1 ) != 0 )
			{
				return;
			}

			try 
			{
				mTimer.Change( mDuration, mDuration );
				mTiming = true;
			}
			catch( System.NullReferenceException )
			{
				//probably already been disposed
			}
			catch( System.Exception )
			{
				Interlocked.Exchange( ref mStopInterlocked, 0 );
				throw;
			}
			
			Interlocked.Exchange( ref mStopInterlocked, 0 );			
		}

		protected void TimerCallback( Object state )
		{
			if( mTiming == false)
				return;

			bool currentCallBack = false;

			// Only one tick runs at a time; a callback arriving while another is active returns
			// without calling Tick.
			if( Interlocked.Exchange( ref mInterlocked, 1 ) != 0 )
			{
				return;
			}
			
			currentCallBack = true;
			mCallbackThread = Thread.CurrentThread;

			try
			{
				// The timer is halted before Tick so that a long handler cannot cause overlapping
				// callbacks; Start afterwards counts the next interval from the end of this tick.
				mTimer.Change(Timeout.Infinite, Timeout.Infinite);

				if (mTiming && Tick != null)
				{
					Tick();
				}

				if( mTiming )
				{	//Setup the timer
					Start();
				}
			}
			catch( System.Threading.ThreadAbortException exception )
			{
				mLogger.LogInfo( exception.ToString() );
			}
			catch( System.Exception exception )
			{
				mLogger.LogException( exception );
				// After a failing handler the timer is still rescheduled, so a single exception
				// does not stop ticking.
				if( mTiming )
				{	//Setup the timer
					Start();
				}
			}
			finally
			{
				mCallbackThread = null;
				if( currentCallBack == true )
				{
					Interlocked.Exchange( ref mInterlocked, 0 );
				}
			}
		}

		public void Dispose()
		{
			try
			{
				// Aborting the thread inside a tick ends that handler; the ThreadAbortException is
				// only logged in the callback.
				if( mCallbackThread != null )
				{
					mCallbackThread.Abort(); 
				}
			}
			catch( System.Exception )
			{
				//just in case it aint that kind of thread
			}

			if( mTimer != null )
			{
				mTimer.Dispose();
				mTimer = null;
			}

		}
	}
}
