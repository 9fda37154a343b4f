using System;
using System.Data;

namespace Renlerix.Utility.Options
{
    /// <summary>
    /// A DataTable column set up from an option's column data for one table layout.
    /// </summary>
    public class OptionDataColumn : DataColumn
    {
        public const string VisibleProperty = "Visible";
        public const string WidthProperty = "Width";

        public OptionDataColumn(IColumnData theData, OptionTableType theType)
        {
            ColumnName = theData.DataColumnName;
            DataType = theData.TableColumnType;
            ReadOnly = !theData.TableEdit;
            if (theData is IOption)
            {
                Caption = (theData as IOption).Name;
            }
            ExtendedProperties[VisibleProperty] = theData.GetColumnVisible(theType);
            ExtendedProperties[WidthProperty] = theData.DefaultWidth;
        }
    }
}
