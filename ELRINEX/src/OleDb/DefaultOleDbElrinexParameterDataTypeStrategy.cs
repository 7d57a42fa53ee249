/*
 * Fills parameter metadata for OLE DB providers that describe a parameter by its TYPE_NAME. The
 * name is looked up in the DataTypes table to set DATA_TYPE and CCS_TYPE through the base
 * conversions. The length, octet length, precision and scale are copied as they are.
 */
using System;
using System.Data;
using System.Data.OleDb;

using ELRINEX.Common;
using ELRINEX.OleDb.Metadata;

namespace ELRINEX.OleDb
{
    class DefaultOleDbElrinexParameterDataTypeStrategy : OleDbDataTypeStrategy
    {
        public DefaultOleDbElrinexParameterDataTypeStrategy(CommonOleDbElrinexProvider provider, OleDbConnection connection)
            : base(provider, connection)
        { }

        public DefaultOleDbElrinexParameterDataTypeStrategy(CommonOleDbElrinexProvider provider, OleDbConnection connection, DataTable dataTypes)
            : base(provider, connection, dataTypes)
        { }

        public override void FillDataType(DataRow sourceRow, DataRowEx destRow)
        {
            if (sourceRow == null || destRow == null)
                return;

            // Without a TYPE_NAME nothing is copied, not even the length or numeric fields.
            if (sourceRow.Table.Columns.Contains("TYPE_NAME")
                && !DBNull.Value.Equals(sourceRow["TYPE_NAME"]))
            {
                DataRow typeInfo = this.GetDataTypeInfo((string)sourceRow["TYPE_NAME"]);
                // If the name is not found, DATA_TYPE and CCS_TYPE stay unset, but the size fields
                // below are still copied.
                if (typeInfo != null && !DBNull.Value.Equals(typeInfo["ProviderDbType"]))
                {
                    // ProviderDbType must hold the boxed integer code so it can be unboxed as
                    // OleDbType.
                    destRow["DATA_TYPE"] = ToDbType((OleDbType)typeInfo["ProviderDbType"]);
                    destRow["CCS_TYPE"] = (int) ToProcParamType((OleDbType) typeInfo["ProviderDbType"]);
                }

                if (sourceRow.Table.Columns.Contains("CHARACTER_MAXIMUM_LENGTH")
                    && !DBNull.Value.Equals(sourceRow["CHARACTER_MAXIMUM_LENGTH"]))
                {
                    destRow["MAX_LENGTH"] = sourceRow["CHARACTER_MAXIMUM_LENGTH"];
                }

                if (sourceRow.Table.Columns.Contains("CHARACTER_OCTET_LENGTH")
                    && !DBNull.Value.Equals(sourceRow["CHARACTER_OCTET_LENGTH"]))
                {
                    destRow["OCTET_LENGTH"] = sourceRow["CHARACTER_OCTET_LENGTH"];
                }

                if (sourceRow.Table.Columns.Contains("NUMERIC_PRECISION")
                    && !DBNull.Value.Equals(sourceRow["NUMERIC_PRECISION"]))
                {
                    destRow["NUMERIC_PRECISION"] = sourceRow["NUMERIC_PRECISION"];
                }

                if (sourceRow.Table.Columns.Contains("NUMERIC_SCALE")
                    && !DBNull.Value.Equals(sourceRow["NUMERIC_SCALE"]))
                {
                    destRow["NUMERIC_SCALE"] = sourceRow["NUMERIC_SCALE"];
                }
                
            }
        }

        /// <summary>
        /// Returns the first DataTypes row whose TypeName equals typeName exactly, case included; a
        /// null table, an empty name or no match gives null.
        /// </summary>
        private DataRow GetDataTypeInfo(string typeName)
        {
            if (this.DataTypes == null) return null;
            if (string.IsNullOrEmpty(typeName)) return null;

            foreach (DataRow row in this.DataTypes.Rows)
            {
                bool valid = !DBNull.Value.Equals(row["TypeName"])
                                && object.Equals(row["TypeName"], typeName);

                if (valid) return row;
            }

            return null;
        }

        /// <summary>
        /// This strategy supplies no type dictionary of its own, so lookups rely on whatever
        /// DataTypes already holds.
        /// </summary>
        protected override DataTable GetDataTypeDictionary()
        {
            return null;
        }
    }
}
