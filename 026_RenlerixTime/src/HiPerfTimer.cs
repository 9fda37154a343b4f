using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Renlerix.Time
{
	public class HiPerfTimer
	{
		[DllImport("Kernel32.dll")]
		private static extern bool QueryPerformanceCounter(
			out long lpPerformanceCount);

		[DllImport("Kernel32.dll")]
		private static extern bool QueryPerformanceFrequency(
			out long lpFrequency);

		private long startTime, stopTime;
		private long freq;

		/// <summary>
		/// String that can be used to dump out info with
		/// </summary>
		protected string mDumpString;

		/// <summary>
		/// Hack method setter and getter for string dump
		/// </summary>
		public string DumpString
		{
			get
			{
				return mDumpString;
			}
			set
			{
				mDumpString = value;
			}
		}

		// Constructor
		public HiPerfTimer()
		{
			startTime = 0;
			stopTime  = 0;

			// A zero frequency would make Duration divide by zero, so a machine without the
			// counter fails here rather than later.
			if (QueryPerformanceFrequency(out freq) == false)
			{
				// high-performance counter not supported
				throw new Win32Exception();
			}
		}

		// Start the timer
		public void Start()
		{
			QueryPerformanceCounter(out startTime);
		}

		// Stop the timer
		public void Stop()
		{
			QueryPerformanceCounter(out stopTime);
		}

		// Returns the duration of the timer (in seconds)
		public double Duration
		{
			get
			{
				// Ticks over ticks per second gives seconds; 3,000,000 ticks at a frequency of
				// 10,000,000 is 0.3. Before Start and Stop both run the result is 0, and calling
				// Stop before Start gives a value from the raw counter.
				return (double) (stopTime - startTime) / (double) freq;
			}
		}
	    
		public override string ToString()
		{
			return Duration.ToString();
		}

		/// <summary>
		/// Stops the timer; the passed in string is not used.
		/// </summary>
		/// <param name="outstring"></param>
		public void DumpOutput(string outstring)
		{
			// Only the stop time is updated, so Duration afterwards behaves as if Stop had been
			// called.
			QueryPerformanceCounter(out stopTime);
		}
	}
}
