using System.Collections;
using System.Runtime.Serialization;

namespace Renlerix.Utility.Options
{
    /// <summary>
    /// Interface for meta-data that needed to recreate an option
    /// collection table.
    /// </summary>
    public interface ITableData : ISerializable
    {
        /// <summary>
        /// Column metadata needed to rebuild an option table, and serializable.
        /// </summary>
        string TableID { get; set; }
        string TableName { get; }
        ICollection ColumnData{ get; set; }
        ITableData Clone();
        /// <summary>
        /// Adds a column for each option in the collection.
        /// </summary>
        void AddColumnsFromOptionCollection(OptionCollection theCollection);
        void AddColumnData(IColumnData theData);
    }
}
