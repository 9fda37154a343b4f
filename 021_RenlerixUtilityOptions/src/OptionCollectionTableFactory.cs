/*
 * Turns a list of OptionCollections into a DataTable: the table's columns come from the active
 * options' column data, and each collection becomes one row. TableData is created on first use
 * with a new GUID name and the columns of every collection. AddTableToDataSet then finds or
 * creates the table named by TableID and adds the columns included for TableType.
 * AddOptionsToDataTable fills or updates the rows. The column pass must run before the row pass,
 * because options are written only into columns that already exist in the table.
 */
using System;
using System.Collections.Generic;
using System.Data;

using System.Collections;

namespace Renlerix.Utility.Options
{
  //Table will be used to provide the datatable facilities for the optioncollections
  [Serializable]
  public class OptionCollectionTableFactory : IOptionCollectionTableFactory
  {
    private OptionTableType mTableType;
    private ITableData mTableData;
    private System.Collections.IList mOptionCollections;

    public OptionCollectionTableFactory(System.Collections.IList theOptionCollections)
    {
      mOptionCollections = theOptionCollections;
    }

    public OptionTableType TableType
    {
      get { return mTableType; }
      set { mTableType = value; }
    }
    public ITableData TableData
    {
      get
      {
        // The lock keeps two threads from each creating and filling a separate TableData; only
        // creation is guarded.
        lock (this)
        {
          if (mTableData == null)  //create default.
          {
            mTableData = new TableData();
            (TableData as TableData).TableName = Guid.NewGuid().ToString();
            AddColumns();
          }
        }
        return mTableData;
      }
      set
      {
        mTableData = value;
        // An assigned TableData with no columns receives the columns of the stored collections,
        // while one that already has columns is kept as supplied.
        if ((mTableData.ColumnData == null) || (mTableData.ColumnData.Count == 0))
        {
          AddColumns();
        }
      }
    }

    private void AddColumns()
    {
      if (mOptionCollections == null)
      {
        return;
      }
      // Each list item is cast to OptionCollection, so an item of any other type throws an
      // InvalidCastException.
      foreach (OptionCollection collection in mOptionCollections)
      {
        mTableData.AddColumnsFromOptionCollection(collection);
      }
    }

    public System.Data.DataTable AddTableToDataSet(System.Data.DataSet theDataSet)
    {
      return AddTableToDataSet(theDataSet, true);
    }

    public System.Data.DataTable AddTableToDataSet(System.Data.DataSet theDataSet, bool addPrimaryKey)
    {
      // Reading TableData here creates it on first use, and looking the table up by TableID lets
      // repeated calls reuse one table in the set.
      System.Data.DataTable aTable = theDataSet.Tables[TableData.TableID];
      if (aTable == null)
      {
        aTable = new DataTable(TableData.TableID);
        theDataSet.Tables.Add(aTable);
      }
      return AddColumnsToDataTable(aTable, addPrimaryKey);
    }
    
    public System.Data.DataTable AddColumnsToDataTable(System.Data.DataTable theTable, bool addPrimaryKey)
    {
      if (theTable == null)
      {
        return null;
      }

      System.Data.DataColumn col = null;
      foreach (IColumnData column in TableData.ColumnData)
      {
        AddColumnToTable(theTable, col, column, addPrimaryKey);
      }
      return theTable;
    }
    
    void AddColumnToTable(System.Data.DataTable theTable, DataColumn col, IColumnData columnData, bool addPrimaryKey)
    {
      // Columns already in the table are skipped, so the method can run again on the same table
      // without adding duplicates. The primary key is set only when the identifier column is added
      // in this call.
      if ((columnData != null) && columnData.GetColumnIncluded(mTableType))
      {
        if (!theTable.Columns.Contains(columnData.DataColumnName))
        {
          col = columnData.CreateDataColumn(mTableType);
          if (col != null)
          {
            theTable.Columns.Add(col);
          }
          if (addPrimaryKey)
          {
            if (columnData.DataColumnName == KnownOptions.IdentifierGuid.ToString())
            {
              theTable.PrimaryKey = new DataColumn[] { col };
            }
          }
        }
      }
    } 

    /// <summary>
    /// Creates a DataSet holding a single table for the options.
    /// </summary>
    /// <returns></returns>
    public System.Data.DataSet CreateDataSet()
    {
      return AddToDataSet(new System.Data.DataSet());
    }

    /// <summary>
    /// Adds the table for the options to the supplied DataSet.
    /// </summary>
    /// <param name="theData"></param>
    /// <returns></returns>
    public System.Data.DataSet AddToDataSet(System.Data.DataSet theData)
    {
      return AddToDataSet(theData, true);
    }

    //Supports a datatable with no unique keys if desired.
    public System.Data.DataSet AddToDataSet(System.Data.DataSet theData, bool addPrimaryKey)
    {
      DataTable table = AddTableToDataSet(theData, addPrimaryKey);
      AddOptionsToDataTable(table);

      return theData;
    }

    public void AddOptionsToDefaultTable(System.Data.DataSet theSet, System.Collections.IList theCollections)
    {
      if (theSet == null)
      {
        return;
      }
      AddOptionsToDataTable(theSet.Tables[TableData.TableID], theCollections);
    }

    public void AddOptionsToDataTable(System.Data.DataTable theTable)
    {
      AddOptionsToDataTable(theTable, mOptionCollections);
    }

    public void AddOptionsToDataTable(System.Data.DataTable theTable, System.Collections.IList theCollections)
    {
      if (theTable == null)
      {
        return;
      }
      if (theCollections == null)
      {
        return;
      }
      foreach (OptionCollection collection in theCollections)
      {
        AddOptionsToDataTable(theTable, collection);
      }
    }

    public virtual void AddOptionsToDataTable(System.Data.DataTable theTable, OptionCollection theCollection)
    {
      if (theCollection == null)
      {
        return;
      }
      if (theTable == null)
      {
        return;
      }

      DataRow row = null;
      string anID = null;
      bool rowAdded = false;
      if (theCollection[KnownOptions.IdentifierGuid] != null)
      {
        anID = (theCollection[KnownOptions.IdentifierGuid].OptionValue) as string;
      }

      // When there is an identifier and the table has a primary key, an existing row with that key
      // is updated in place. Otherwise a new row is made, so a table without a key gains one row
      // per call. Example: a collection whose identifier is already in the keyed table changes
      // that row and adds none.
      if ((anID != null) && (theTable.PrimaryKey != null) && (theTable.PrimaryKey.Length > 0))
      {
        row = theTable.Rows.Find(anID);
      }
      if (row == null)
      {
        row = theTable.NewRow();
        rowAdded = true;
      } 
      foreach (IOption option in theCollection)
      {
        if (option.Active)
        {
          if( (option.ColumnData != null) && (row.Table.Columns.Contains(option.ColumnData.DataColumnName)) )
          {
            option.AddToRow(row);
          }
        }
      }
      // The new row is added only after all values are set, so the table's constraints check the
      // complete row.
      if(rowAdded)
      {
        theTable.Rows.Add(row);
      }
    }
  }
}
