using System.Collections;
using System.Windows.Forms;

namespace Renlerix.Utility
{
	/// <summary>
	/// A control that the time server ticks at its own interval, for flashing indicators.
	/// </summary>
	public interface ISystemTimeServerConsumer
	{
		/// <summary>Milliseconds between ticks, read when the consumer is added.</summary>
		int TickInterval { get; }

		/// <summary>Called on the thread that added the consumer, with the ticks counted so far.</summary>
		void Tick(int count);
	}

	/// <summary>
	/// Ticks each added consumer on a UI timer of its own interval, counting from one.
	/// </summary>
	public class SystemTimeServer
	{
		public static readonly SystemTimeServer Instance = new SystemTimeServer();

		private Hashtable mTimers = new Hashtable();

		public void AddConsumer(ISystemTimeServerConsumer consumer)
		{
			RemoveConsumer(consumer);
			Timer timer = new Timer();
			int count = 0;
			timer.Interval = consumer.TickInterval;
			timer.Tick += delegate { consumer.Tick(++count); };
			mTimers[consumer] = timer;
			timer.Start();
		}

		public void RemoveConsumer(ISystemTimeServerConsumer consumer)
		{
			Timer timer = (Timer)mTimers[consumer];
			if (timer != null)
			{
				mTimers.Remove(consumer);
				timer.Dispose();
			}
		}
	}
}
