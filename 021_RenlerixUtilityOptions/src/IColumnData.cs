using System;

namespace Renlerix.Utility.Options
{
    /// <summary>
    /// Which table layout a column is set up for.
    /// </summary>
    public enum OptionTableType
    {
        Summary,
        Common,
        Detail,
        Compact,
        AddInTable,
        MediaTable,
        OtherTable,
        PresentationTable,
        eChildTable,
        eObjectTable,
        ePageTable,
        eStringOptionTable,
        DefaultSession,
        Elements,
        Global,
        Messages,
        Media,
        Play,
        Playlist,
        Spot,
        PlaylistItem,
        AssetCriteria,
        ContentCriteria,
        ContentTable,
        /// <summary>
        /// All includes every layout's columns.
        /// </summary>
        All
    }

    /// <summary>
    /// This interface is for data that the options table columns told be about.
    /// The OptionDataColumn class will get this data so it can configure itself and
    /// also cast sorting comparisons
    /// </summary>
    public interface IColumnData
    {
        /// <summary>
        /// Builds a column for the given layout. Include and visible flags are kept per layout.
        /// </summary>
        OptionDataColumn CreateDataColumn(OptionTableType theType); 
        bool GetColumnIncluded(OptionTableType theType);
        bool GetColumnVisible(OptionTableType theType);
        void SetColumnTableInfo(OptionTableType theType, bool included, bool visible);
        /// <summary>
        /// Takes the column settings from another source.
        /// </summary>
        void CopyColumnData(IColumnData theData);
        Type TableColumnType { get; }		
        string DataColumnName { get; }
        bool TableEdit { get; set; }
		int DefaultHeight{get;set;}
		int DefaultWidth{get;set;}
    }
}
