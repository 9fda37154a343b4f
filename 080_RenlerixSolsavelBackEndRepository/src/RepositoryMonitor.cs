using System;
using System.Collections;
using Renlerix.Solsavel.Shared.RepositoryCommon;

namespace Renlerix.Solsavel.BackEnd.Repository
{
	/// <summary>
	/// Tells the registered listeners of changes that the Repository writes, published as
	/// "RepositoryMonitor". SupressRefresh drops the next change notice.
	/// </summary>
	public class RepositoryMonitor : MarshalByRefObject, IRepositoryMonitor
	{
		private static readonly RepositoryMonitor mInstance = new RepositoryMonitor();
		private readonly ArrayList mListeners = ArrayList.Synchronized(new ArrayList());
		private readonly string mID = Guid.NewGuid().ToString();
		private bool mSupressed;

		public static RepositoryMonitor Instance
		{
			get { return mInstance; }
		}

		public override object InitializeLifetimeService()
		{
			return null;
		}

		public string ID
		{
			get { return mID; }
		}

		public void RegisterRepositoryListener(IRepositoryListener listener)
		{
			if (!mListeners.Contains(listener))
				mListeners.Add(listener);
		}

		public void UnRegisterRepositoryListener(IRepositoryListener listener)
		{
			mListeners.Remove(listener);
		}

		public void SupressRefresh()
		{
			mSupressed = true;
		}

		/// <summary>
		/// A listener that can't be reached is dropped.
		/// </summary>
		public void Notify(RepositoryChangeArg args)
		{
			if (mSupressed)
			{
				mSupressed = false;
				return;
			}
			foreach (IRepositoryListener listener in mListeners.ToArray())
			{
				try
				{
					listener.RepositoryChange(args);
				}
				catch (Exception)
				{
					mListeners.Remove(listener);
				}
			}
		}
	}
}
