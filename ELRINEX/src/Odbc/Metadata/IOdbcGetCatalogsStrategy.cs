/*
 * Declares one strategy contract per ODBC metadata read: catalogs, schemas, tables, columns,
 * primary keys, foreign keys and procedure parameters, plus a data-type conversion strategy. Each
 * read strategy takes an OdbcConnection and the OdbcElrinexProvider context as settable properties
 * instead of method arguments, and returns its result as a DataTableEx. The columns strategy also
 * carries a data-type conversion strategy, which has a context but no connection.
 */
using System.Data.Odbc;

namespace ELRINEX.Odbc.Metadata
{
    internal interface IOdbcConvertDataTypesStrategy
    {
        OdbcElrinexProvider Context { get; set; }

        /// <summary>
        /// Works on one row at a time: it receives the whole data-type table plus one source row
        /// and writes into one destination row. Converting a result set therefore takes one call
        /// per source row.
        /// </summary>
        void FillDataType(DataTableEx dataTypes, System.Data.DataRow sourceRow, DataRowEx destRow);
    }

    internal interface IOdbcGetCatalogsStrategy
    {
        OdbcConnection Connection { get; set; }

        OdbcElrinexProvider Context { get; set; }

        DataTableEx GetCatalogs();
    }

    internal interface IOdbcGetColumnsStrategy
    {
        OdbcConnection Connection { get; set; }

        OdbcElrinexProvider Context { get; set; }

        IOdbcConvertDataTypesStrategy ConvertDataTypesStrategy { get; set; }

        DataTableEx GetColumns(string catalog, string schema, string table);
    }

    internal interface IOdbcGetForeignKeysStrategy
    {
        OdbcConnection Connection { get; set; }

        OdbcElrinexProvider Context { get; set; }

        DataTableEx GetForeignKeys(string catalog, string schema, string table);
    }

    internal interface IOdbcGetPrimaryKeysStrategy
    {
        OdbcConnection Connection { get; set; }

        OdbcElrinexProvider Context { get; set; }

        DataTableEx GetPrimaryKeys(string catalog, string schema, string table);
    }

    internal interface IOdbcGetSchemasStrategy
    {
        OdbcConnection Connection { get; set; }

        OdbcElrinexProvider Context { get; set; }

        DataTableEx GetSchemes();
    }

    internal interface IOdbcGetSpParamStrategy
    {
        OdbcConnection Connection { get; set; }

        OdbcElrinexProvider Context { get; set; }

        DataTableEx GetProcedureParameters(string catalog, string schema, string table);

    }
    
    internal interface IOdbcGetTablesStrategy
    {
        OdbcConnection Connection { get; set; }
        OdbcElrinexProvider Context { get; set; }
        /// <summary>
        /// The view filters are properties set on the strategy, not arguments, so they stay in
        /// effect for every GetTables call until changed.
        /// </summary>
        bool ShowViews { get; set; }
        bool ShowSystemViews { get; set; }
        DataTableEx GetTables(string catalog, string schema);
    }

    /// <summary>
    /// Only Input is declared, with the value 1, so the enum's default value 0 matches no named
    /// member.
    /// </summary>
    public enum MySqlParameterType
    {
        Input = 1
    }
}
