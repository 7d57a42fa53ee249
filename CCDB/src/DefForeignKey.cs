using System;
using System.Runtime.InteropServices;
using ELRINEX;

namespace CCDB
{
    /// <summary>
    /// A primary or foreign key column. Primary key rows carry no FK_* columns, so the foreign
    /// side of a primary key stays empty.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("4cac2d66-98c4-4e06-8a11-a2bc9a81d3f5")]
    [ProgId("CCDB5.DefForeignKey")]
    public class DefForeignKey : IDefForeignKey
    {
        private DataDictionary extProps = new DataDictionary();

        public DefForeignKey()
        {
            Name = PKColumnName = FKCatalog = FKSchema = FKTable = FKColumnName = string.Empty;
        }

        public DefForeignKey(IDbProvider provider, DataTableEx keys, DataRowEx key) : this()
        {
            Name = Read(key, "KEY_NAME");
            PKColumnName = Read(key, "PK_COLUMN_NAME");
            FKColumnName = Read(key, "FK_COLUMN_NAME");
            // A foreign key row names the table it refers to in PK_TABLE_*: that is the FK side
            // seen from the table that owns the key (FKColumnName is its own column).
            if (key.Table.Columns.Contains("FK_COLUMN_NAME"))
            {
                FKCatalog = Read(key, "PK_TABLE_CATALOG");
                FKSchema = Read(key, "PK_TABLE_SCHEMA");
                FKTable = Read(key, "PK_TABLE_NAME");
            }
            extProps.Initialize(key);
        }

        private static string Read(DataRowEx row, string column)
        {
            return row.Table.Columns.Contains(column) && !Convert.IsDBNull(row[column]) ? (string)row[column] : string.Empty;
        }

        public string Name { get; set; }
        public string PKColumnName { get; set; }
        public string FKSchema { get; set; }
        public string FKCatalog { get; set; }
        public string FKTable { get; set; }
        public string FKColumnName { get; set; }

        public IDataDictionary ExtProps
        {
            get { return extProps; }
        }
    }
}
