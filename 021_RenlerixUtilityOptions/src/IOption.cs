/*
 * Contract for every option type. It covers the value as text or object, the XML form, identity
 * and display fields, cloning, output to a table row, validation and editing hooks.
 */
using System;
using System.ComponentModel;
using System.Data;

namespace Renlerix.Utility.Options
{
    public interface IOption: IComparable
    {
        /// <summary>
        /// This pairs with SetValue(string). BlobOption, for example, writes its ID here and parses
        /// that same text back in SetValue.
        /// </summary>
        string GetOptionValueForXml();
        void SetValue(string val);
        void SetValue(object val);
        Guid OptionId { get; set; }
        string Name { get; set; }
        string Description { get; set; }
        string Category { get; set; }
        bool Active { get; set; }
        IOption Clone();
        object OptionValue {get; set;}
        object TableValue { get;}
        SimpleOptionDescriptor SimpleOptionDescriptor { get; set; }
        void AddToRow(DataRow theRow);
        TypeConverter GetTypeConverter();
        IColumnData ColumnData { get;}
        IOptionValidator OptionValidator { get; }
        object GetSpecializedEditor();
    }
}
