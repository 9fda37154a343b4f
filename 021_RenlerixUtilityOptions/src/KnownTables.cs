/*
 * Keeps a static, synchronized table of ITableData prototypes keyed by TableID, shared by every
 * KnownTables instance; RegisterTable adds or replaces an entry and CreateInstance returns a clone
 * or null.
 */
using System;
using System.Collections;

namespace Renlerix.Utility.Options
{
    /// <summary>
    /// Summary description for KnownTable.
    /// </summary>
    public class KnownTables
    {
        private static Hashtable mKnownTables;

        static KnownTables()
        {
            mKnownTables = Hashtable.Synchronized(new Hashtable());
        }
        public void RegisterTable(ITableData theTable)
        {
            if (theTable != null)
            {
                // A repeated TableID replaces the earlier entry; null is ignored.
                mKnownTables[theTable.TableID] = theTable;
            }
        }

        public ITableData CreateInstance(string id)
        {
            if (mKnownTables.Contains(id))
            {
                ITableData table = mKnownTables[id] as ITableData;
                return table.Clone();
            }
            else
            {
                return null;
            }
        }
    }
}
