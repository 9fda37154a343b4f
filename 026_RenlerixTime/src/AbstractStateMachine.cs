/*
 * Runs a derived class's states one at a time on one worker thread, where each state is a delegate
 * picked by an int state number. The constructor checks that both enum types are int-backed. It
 * then builds one ManualResetEvent per event value and one delegate per state value, and keeps a
 * per-state table of the event numbers each state waits on. Start runs CursorLoop asynchronously;
 * the loop begins at StartState and calls the current state's delegate while mStarted stays
 * Started, and each delegate sets CurrentState for the next pass. mStarted is shared across
 * threads and moves Stopped, Started, Stopping, Stopped through Interlocked calls, or to Disposed,
 * after which Start is refused.
 */
using System;
using System.Threading;

using Renlerix.Logging;

namespace Renlerix.Time
{
	public abstract class AbstractStateMachine : IDisposable
	{
		#region SubTypes
		public enum StateMachineState
		{
			Stopped			= 0,
			Stopping		= 1,
			Started			= 2,
			Disposed		= 3
		}
		#endregion

		#region Private Members
		private ILogger mLogger;
		private Type mStateEnumerationType;
		private Type mEventEnumerationType;
		/// <summary>
		/// Used as an index into mStateDelegates and mStateEvents, so state values must lie in
		/// 0..StateCount-1; it is written only from the loop thread.
		/// </summary>
		private int mCurrentState;
		/// <summary>
		/// Holds a StateMachineState value as an int so Interlocked can compare and swap it.
		/// </summary>
		private int mStarted;
		private ManualResetEvent[] mEvents;
		/// <summary>
		/// One row per state listing the event numbers that state waits on; the row order matters
		/// because WaitAny returns a position in the row, which GetWaitResult maps back to an event
		/// number.
		/// </summary>
		private int[][] mStateEvents;
		private EmptyDelegate[] mStateDelegates;
		private Thread mLoopThread;
		#endregion

		#region Protected Members
		protected string mCase = "Renlerix.Time";
		protected string mModule = "StateMachine";
		#endregion

		#region Construction
		protected AbstractStateMachine( int[][] theStateEvents, Type stateEnumerationType, Type eventEnumerationType )
		{
			if( Enum.GetUnderlyingType( stateEnumerationType ) != typeof( System.Int32 ) )
			{
				throw new Exception( "State enumeration must be of type int" );
			}

			mStateEnumerationType = stateEnumerationType;

			if( Enum.GetUnderlyingType( eventEnumerationType ) != typeof( System.Int32 ) )
			{
				throw new Exception( "Event enumeration must be of type int" );
			}

			mEventEnumerationType = eventEnumerationType;

			// One row per state enum member is needed; for example, a three-member state enum
			// needs three rows.
			if( theStateEvents.GetLength( 0 ) != StateCount )
			{
				throw new Exception( "State event array dimention 0 must be equal to the number of events" );
			}

			mStateEvents = theStateEvents;

			// GetStateDelegate is called here for each state 0..StateCount-1, so it runs before
			// the derived class's constructor body.
			CreateResetEvents();
			CreateStateDelegates();

			mStarted = (int) StateMachineState.Stopped;
		}
		#endregion
		#region Derived Classes Must Implement
		/// <summary>Get the delegate that is executed in a state</summary>
		/// <returns>EmptyDelegate associated with a state</returns>
		protected abstract EmptyDelegate GetStateDelegate( int theState );

		/// <summary>Derived classes should indentify the event that will stop the event (or else ensure that the message Stop will cause the event to stop the loop</summary>
		protected abstract void SetStopEvent();

		protected abstract int StartState
		{ get; }
		
		/// <summary>
		/// Gets the used logger
		/// </summary>
		/// <returns>The logger used</returns>
		protected ILogger Logger
		{
			get
			{
				lock( this )
				{
					// The logger is created lazily, once, under the lock.
					if( mLogger == null )
					{
						mLogger = DefaultLoggingFactory.GetFromMORepo().CreateNewLogger( mCase, mModule );
					}
				}

				return mLogger;
			}
		}
		#endregion

		#region Super Class Properties
		protected int EventCount
		{ 
			get { return Enum.GetValues(mEventEnumerationType).Length; } 
		}
		
		protected int StateCount
		{
			get { return Enum.GetValues(mStateEnumerationType).Length; }
		}

		#endregion

		#region Construction Helpers
		private void CreateStateDelegates()
		{
			lock( this )
			{
				if( mStateDelegates != null )
				{
					throw new Exception( "State delegates already created" );
				}

				mStateDelegates = new EmptyDelegate[ StateCount ];

				for( int i = 0; i < mStateDelegates.Length; ++i )
				{
					mStateDelegates[i] = GetStateDelegate(i);
				}
			}
		}

		protected void CreateResetEvents()
		{
			lock( this )
			{
				if( mEvents != null )
				{
					throw new Exception( "Cursor Events already created" );
				}

				mEvents = new ManualResetEvent[ EventCount ];
			
				for( int i = 0; i < mEvents.Length; ++i )
				{
					mEvents[i] = CreateResetEvent(i);
				}
			}
		}

		protected virtual ManualResetEvent CreateResetEvent( int theState)
		{
			return new ManualResetEvent( false );
		}
		#endregion

		protected void ResetAllEvents()
		{
			CheckForLoopThread();

			foreach( ManualResetEvent eventItem in mEvents )
			{
				eventItem.Reset();
			}
		}

		#region Start
		public void Start()
		{
			if( Disposed )
			{
				Logger.LogInfo( "Start called after disposed" );
				return;
			}

			EmptyDelegate startDelegate = new EmptyDelegate( CursorLoop );
			// CursorLoop runs on a thread-pool thread; the delegate is passed as the async state
			// so CallbackMethod can call EndInvoke on it.
			startDelegate.BeginInvoke( new AsyncCallback( CallbackMethod ), startDelegate );

		}

		private void CallbackMethod( IAsyncResult r )
		{
			try
			{
				EmptyDelegate invokeDelegate = r.AsyncState as EmptyDelegate;
				invokeDelegate.EndInvoke( r );
			}
			catch( Exception exception )
			{
				mLogger.LogException( exception );
			}
		}
		#endregion

		#region Stop
		public void StopExecution()
		{
			// Only a running machine moves to Stopping, so repeated calls, or calls before Start,
			// return without effect. SetStopEvent has to wake the current state so the loop can
			// see the new value.
			if( Interlocked.CompareExchange( ref mStarted, (int) StateMachineState.Stopping, (int) StateMachineState.Started ) != (int) StateMachineState.Started )
			{
				return;
			}

			mLogger.LogInfo( "Stop Execution received" );

			SetStopEvent();
		}
		#endregion

		#region Binary thread loop
		protected virtual void CursorLoop()
		{
			// A second Start while the loop runs, or a Start after Dispose, fails this swap and
			// returns.
			if( Interlocked.CompareExchange( ref mStarted, (int) StateMachineState.Started, (int) StateMachineState.Stopped ) != (int) StateMachineState.Stopped )
			{
				return;
			}

			try
			{
				Logger.LogInfo( "State machine started" );
				// This must be set before CurrentState is assigned, because the setter checks that
				// it runs on the loop thread.
				mLoopThread = Thread.CurrentThread;
				CurrentState = StartState;
				
				// A volatile read of the field sees a Stopping or Disposed value set by another
				// thread, which ends the loop after the current state returns.
				while( Thread.VolatileRead( ref mStarted ) == (int) StateMachineState.Started  )
				{
					string currentStateString = Enum.GetName( mStateEnumerationType, CurrentState );
					Logger.LogInfo( "BeforeExecuteState: " + currentStateString );
					
					// The delegate is expected to set CurrentState; if it does not, the same state
					// runs again on the next pass.
					ExecuteCurrentState();

					Logger.LogInfo( "AfterExecuteState: " + currentStateString + "; NextState: " + Enum.GetName( mStateEnumerationType, CurrentState ) );
				}
			}
			catch( Exception exception )
			{
				Logger.LogException( exception );
			}
			finally
			{
				mLoopThread = null;
				// Only Stopping, or Started left by an exception, goes back to Stopped; a Disposed
				// value is left in place so Start stays refused.
				Interlocked.CompareExchange( ref mStarted, (int) StateMachineState.Stopped, (int) StateMachineState.Started );
				Interlocked.CompareExchange( ref mStarted, (int) StateMachineState.Stopped, (int) StateMachineState.Stopping );
			}
		}

		private void ExecuteCurrentState()
		{
			CheckForLoopThread();
			mStateDelegates[CurrentState]();
		}
		
		protected void CheckForLoopThread()
		{
			if( Thread.CurrentThread != mLoopThread )
			{
				throw new Exception( "Can only execute method in loop thread" );
			}
		}
		#endregion

		#region Accessors
		protected bool Started
		{
			get	{ return( Thread.VolatileRead( ref mStarted ) == (int) StateMachineState.Started ); }
		}

		protected int CurrentState
		{
			// Exchanging the field with its own value gives an atomic, fenced read.
			get { return( Interlocked.Exchange( ref mCurrentState, mCurrentState ) ); }
			set 
			{ 
				CheckForLoopThread();
				Interlocked.Exchange( ref mCurrentState, value );
				// Runs on the loop thread after every assignment, including the first one to
				// StartState.
				AfterStateChange(value);
			}
		}

		protected virtual void AfterStateChange( int theNewState)
		{
		}
		#endregion

		#region Wait Helpers
		protected void SetEvent( int theState )
		{
			if( !Started )
			{
				// Start is asynchronous, so the loop may not be running yet; the manual-reset
				// event stays set until a wait consumes it.
				Start();
			}

			mEvents[theState].Set();
		}

		protected void ResetEvent( int theState )
		{
			mEvents[theState].Reset();
		}
		
		/// <summary>Waits for an event in the event Waitlist of the current state</summary>
		/// <param name="currentState">Not used; the events of the current state are waited on</param>
		/// <returns>The item in the EventList chosen. (remember that this is an identifier and not a zero based index)</returns>
		protected int DoWait( int currentState )
		{
			// For example, if the current state's row is {5, 3} and event 3 is set, WaitAny
			// returns 1 and GetWaitResult maps it to 3. Only event 3 is then reset, and any other
			// set events stay set for later waits.
			int returnIndex = WaitHandle.WaitAny( GetWaitList( CurrentState ) );
			int returnValue = GetWaitResult( CurrentState, returnIndex ); 

			ResetEvent( returnValue );

			return( returnValue );
		}

		protected ManualResetEvent[] GetWaitList( int currentState )
		{
			return( GetWaitList( mStateEvents[currentState] ) );
		}

		protected ManualResetEvent[] GetWaitList( int[] theEvents )
		{
			ManualResetEvent[] waitList = new ManualResetEvent[theEvents.Length];

			for( int i = 0; i < theEvents.Length; ++i )
			{
				waitList[i] = mEvents[theEvents[i]];
			}

			return( waitList );
		}

		protected int GetWaitResult( int currentState, int returnIndex )
		{
			return( mStateEvents[currentState][returnIndex] );
		}

		#endregion

		#region Dispose
		private bool Disposed
		{
			get { return Thread.VolatileRead( ref mStarted ) == (int) StateMachineState.Disposed; }
		}

		public void Dispose()
		{
			// The swap is unconditional, so a running loop fails its condition and the finally
			// block leaves Disposed in place; SetStopEvent wakes the state that is blocked.
			Interlocked.Exchange( ref mStarted, (int) StateMachineState.Disposed );
			Logger.LogInfo( "State machine disposed" );
			SetStopEvent();
		}
		#endregion
	}
}
