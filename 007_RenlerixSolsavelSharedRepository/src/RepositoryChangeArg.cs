/*
 * A serializable change payload stamped with the ID of the monitor that sent it. Its three lists
 * start empty rather than null.
 */
using System;
using System.Collections;

namespace Renlerix.Solsavel.Shared.RepositoryCommon
{
	[Serializable]
	public class RepositoryChangeArg
	{
		public string MonitorID;
		public ArrayList UpdatedItems;
		public ArrayList NewItems;
		public ArrayList DeletedGroups;

		public RepositoryChangeArg(IRepositoryMonitor mon)
		{
			MonitorID = mon.ID;
			DeletedGroups = new ArrayList();
			NewItems = new ArrayList();
			UpdatedItems = new ArrayList();
		}
	}
}
