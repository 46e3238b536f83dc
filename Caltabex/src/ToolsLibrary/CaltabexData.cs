/*
 * A typed DataSet with one table, Protect, whose single string column PASSWORD is read through
 * ProtectRow. It is the shape the encrypted data file's XML is read into.
 */
using System;
using System.Data;

namespace ToolsLibrary
{
    public class CaltabexData : DataSet
    {
        public CaltabexData()
        {
            DataSetName = "CaltabexData";
            Protect = new ProtectDataTable();
            Tables.Add(Protect);
        }

        public ProtectDataTable Protect { get; private set; }

        public class ProtectDataTable : TypedTableBase<ProtectRow>
        {
            public ProtectDataTable()
            {
                TableName = "Protect";
                Columns.Add("PASSWORD", typeof(string));
            }

            protected override Type GetRowType()
            {
                return typeof(ProtectRow);
            }

            /// <summary>
            /// Together with GetRowType, this makes the table create a ProtectRow for every row, so
            /// rows added by Rows.Add or ReadXml can be used as ProtectRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new ProtectRow(builder);
            }
        }

        public class ProtectRow : DataRow
        {
            internal ProtectRow(DataRowBuilder builder) : base(builder)
            {
            }

            public string PASSWORD
            {
                // A DBNull value makes this cast throw, so a row without a password cannot be read
                // through this property.
                get { return (string)this["PASSWORD"]; }
            }
        }
    }
}
