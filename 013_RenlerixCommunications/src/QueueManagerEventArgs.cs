using System;

namespace Renlerix.Communications
{
	/// <summary>
	/// Carries the fetcher that a QueueManager event is about; null for the start, stop and idle events.
	/// </summary>
	public class QueueManagerEventArgs : EventArgs
	{
		private object mItem;

		public object Item
		{
			get { return mItem; }
			set { mItem = value; }
		}
	}
}
