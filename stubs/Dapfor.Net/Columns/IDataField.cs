// Stand-in for the Dapfor.Net grid library, written for this project (see README, stand-ins):
// the data field behind a cell.
using System;

namespace Dapfor.Net.Columns
{
    /// <summary>A named field of a row's data object (a DataTable column or a property).</summary>
    public interface IDataField
    {
        string Id { get; }
        Type FieldType { get; }
        bool IsReadOnly { get; }
        object Value { get; set; }
    }
}
