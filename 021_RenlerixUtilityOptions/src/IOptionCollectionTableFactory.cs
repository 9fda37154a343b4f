using System.Data;

namespace Renlerix.Utility.Options
{

    #region Public Interfaces
    /// <summary>
    /// This interfac addes table representation capabilitie to the OptionCollection
    /// First you create a table data in the proper format using my Column Attribute.
    /// Then you select the Table type you want to use.
    /// Then you add the option collection to the data set.
    /// </summary>
    public interface IOptionCollectionTableFactory
    {
        /// <summary>
        /// The meaning of supported options. I broke the options
        /// into Summary, Common, and Detail.  Common and Detail
        /// displays a combination of both, with the Detail category
        /// taking precedence.
        /// </summary>
        OptionTableType TableType { get; set;}
       
        /// <summary>
        /// Gets and sets the ITableObject.  The ITableObject
        /// provides all meta-data needed to display the table.
        /// </summary>
        ITableData TableData {get; set; }
        
        /// <summary>
        /// This creates a new table using this option collections 
        /// meta-data
        /// </summary>
        /// <param name="theData">The data Set</param>
        /// <returns>The table create</returns>
        DataTable AddTableToDataSet(DataSet theData);
        
        /// <summary>
        /// Creates a data set using the ITableData of this collection
        /// </summary>
        /// <returns></returns>
        DataSet CreateDataSet();

        /// <summary>
        /// Adds a table to the data set
        /// </summary>
        /// <param name="theData">The data set</param>
        /// <returns>The data set</returns>
        DataSet AddToDataSet(DataSet theData);

    }
    #endregion
}
