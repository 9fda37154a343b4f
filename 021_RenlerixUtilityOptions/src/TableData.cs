/*
 * Describes a table by ID, name and a set of column definitions kept in a hashtable keyed by
 * DataColumnName. Adding a column whose name already exists replaces the earlier one. After
 * deserialization the columns stay in mStoredColumnData until Columns is first read, which copies
 * them into the hashtable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Runtime.Serialization;

namespace Renlerix.Utility.Options
{
  [Serializable]
  public class TableData : ITableData, ISerializable
  {
    //constructors.
    public TableData()
      : this(Guid.NewGuid().ToString())
    {
    }

    public TableData(string id)
    {
      ID = id;
    }


    //De-serialization Constructor
    const string TableNameString = "name";
    const string TableIDName = "tableid";
    const string ColumnDataName = "columnData";

    string ID;

    protected TableData(SerializationInfo info, StreamingContext context)
    {
      ID = info.GetString(TableIDName);
      TableName = info.GetString(TableNameString);
      // Stored as the hashtable's value collection; that hashtable is filled only after the
      // whole graph is read, so the columns are copied in on first use.
      mStoredColumnData = (ICollection)info.GetValue(ColumnDataName, typeof(ICollection));
    }

    public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      info.AddValue(TableNameString, TableName);
      info.AddValue(TableIDName, TableID);
      info.AddValue(ColumnDataName, ColumnData);
    }
    
    //Copy Constructor
    public TableData(TableData theData)
    {
      // The column objects are shared with the source, but the new instance gets its own
      // hashtable, filled by the ColumnData setter.
      ID = theData.TableID;
      TableName = theData.TableName;
      ColumnData = theData.ColumnData;
    }

    public void AddColumnsFromOptionCollection(OptionCollection theCollection)
    {
      foreach (IOption option in theCollection)
      {
        // Inactive options add no columns.
        if (option.Active)
        {
          AddColumnData(option.ColumnData);
        }
      }
    }

    ICollection mStoredColumnData;
    Hashtable mColumnData = new Hashtable();
    Hashtable Columns
    {
      get
      {
        // Assigning through ColumnData clears mStoredColumnData, so the copy happens only once.
        if (mStoredColumnData != null)
        {
          ColumnData = mStoredColumnData;
        }
        return mColumnData;
      }
    }

    public void AddColumnData(IColumnData theData)
    {
      Columns[theData.DataColumnName] = theData;
    }

    #region ITableFactory Members

    public string TableID
    {
      get { return ID; }
      set { ID = value; }
    }

    public string TableName
    {
      get;
      set;
    }

    public ICollection ColumnData
    {
      get
      {
        // Hashtable.Values is a live view, so columns added later also appear in a collection
        // obtained earlier, in no set order.
        return Columns.Values;
      }
      set
      {
        // Assignment replaces all columns, and assigning null leaves the table with none.
        mStoredColumnData = null;
        mColumnData = new Hashtable();
        if (value == null)
        {
          return;
        }
        foreach (IColumnData data in value)
        {
          AddColumnData(data);
        }
      }
    }

    public ITableData Clone()
    {
      return new TableData(this);
    }
    #endregion
  }
}
