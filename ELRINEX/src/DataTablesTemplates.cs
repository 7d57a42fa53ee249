#region Using directives
using System;
#endregion

namespace ELRINEX
{
	/// <summary>
	/// Defines a set of factories for various DataTableEx-s of the root schema.
	/// </summary>
	public static class DataTablesTemplates
	{
		/********************************************************************************************/
		/// <summary>
		/// Catalogs collection name.
		/// </summary>
		public const string CATALOG_COLLECTION = "CATALOGS";
		/// <summary>
		/// Catalog name column name.
		/// </summary>
		public const string CATALOG_NAME = "CATALOG_NAME";
		
		/********************************************************************************************/
		/// <summary>
		/// Schemes collection name.
		/// </summary>
		public const string SCHEMES_COLLECTION = "SCHEMES";
		/// <summary>
		/// Schema name column name.
		/// </summary>
		public const string SCHEMA_NAME = "SCHEMA_NAME";
		/// <summary>
		/// Schema owner column name.
		/// </summary>
		public const string SCHEMA_OWNER = "SCHEMA_OWNER";
		
		/********************************************************************************************/
		/// <summary>
		/// Tables collection name.
		/// </summary>
		public const string TABLES_COLLECTION = "TABLES";
		/// <summary>
		/// Table name column name.
		/// </summary>
		public const string TABLE_NAME = "TABLE_NAME";
		/// <summary>
		/// Table type column name.
		/// </summary>
		public const string TABLE_TYPE = "TABLE_TYPE";
		/// <summary>
		/// Table description column name.
		/// </summary>
		public const string TABLE_DESCRIPTION = "DESCRIPTION";
		/// <summary>
		/// Table alias column name.
		/// </summary>
		public const string TABLE_ALIAS = "TABLE_ALIAS";
		
		/********************************************************************************************/
		/// <summary>
		/// Procedures collection name.
		/// </summary>
		public const string PROCEDURES_COLLECTION = "PROCEDURES";
		/// <summary>
		/// Procedures name column name.
		/// </summary>
		public const string PROCEDURE_NAME = "PROCEDURE_NAME";
		/// <summary>
		/// Procedures type column name.
		/// </summary>
		public const string PROCEDURE_TYPE = "PROCEDURE_TYPE";
		/// <summary>
		/// Procedure description column name.
		/// </summary>
		public const string PROCEDURE_DESCRIPTION = "DESCRIPTION";
		
		/********************************************************************************************/
		/// <summary>
		/// Columns collection name.
		/// </summary>
		public const string COLUMNS_COLLECTION = "COLUMNS";
		/// <summary>
		/// Column name column name.
		/// </summary>
		public const string COLUMN_NAME = "COLUMN_NAME";
		/// <summary>
		/// Column ordinal position column name.
		/// </summary>
		public const string COLUMN_ORDINAL_POSITION = "ORDINAL_POSITION";
		/// <summary>
		/// Column data type column name.
		/// </summary>
		public const string COLUMN_DATA_TYPE = "DATA_TYPE";
		/// <summary>
		/// Column simple type column name.
		/// </summary>
		public const string COLUMN_SIMPLE_TYPE = "CCS_TYPE";
		/// <summary>
		/// Column native type column name.
		/// </summary>
		public const string COLUMN_NATIVE_TYPE = "NATIVE_TYPE";
		/// <summary>
		/// Column character maximum length column name.
		/// </summary>
		public const string COLUMN_CHARACTER_MAX_LENGTH = "MAX_LENGTH";
		/// <summary>
		/// Column is nullable column name.
		/// </summary>
		public const string COLUMN_IS_NULLABLE = "IS_NULLABLE";
		/// <summary>
		/// Column character octet length column name.
		/// </summary>
		public const string COLUMN_CHARACTER_OCTET_LENGTH = "OCTET_LENGTH";
		/// <summary>
		/// Column numeric precision column name.
		/// </summary>
		public const string COLUMN_NUMERIC_PRECISION = "NUMERIC_PRECISION";
		/// <summary>
		/// Column numeric scale column name.
		/// </summary>
		public const string COLUMN_NUMERIC_SCALE = "NUMERIC_SCALE";
		/// <summary>
		/// Column date time precision column name.
		/// </summary>
		public const string COLUMN_DATETIME_PRECISION = "DATE_TIME_PRECISION";
		/// <summary>
		/// Column has default column name.
		/// </summary>
		public const string COLUMN_HAS_DEFAULT = "COLUMN_HAS_DEFAULT";
		/// <summary>
		/// Column default value column name.
		/// </summary>
		public const string COLUMN_DEFAULT_VALUE = "DEFAULT_VALUE";
		/// <summary>
		/// Column description column name.
		/// </summary>
		public const string COLUMN_DESCRIPTION = "DESCRIPTION";
		/// <summary>
		/// Column is expression column name.
		/// </summary>
		public const string COLUMN_IS_EXPRESSION = "IS_EXPRESSION";
		/// <summary>
		/// Column alias column name.
		/// </summary>
		public const string COLUMN_ALIAS = "ALIAS";
		/// <summary>
		/// Column flags column name.
		/// </summary>
		public const string COLUMN_FLAGS = "COLUMN_FLAGS";
	
		/********************************************************************************************/
		/// <summary>
		/// Procedure parameters collection name.
		/// </summary>
		public const string PROC_PARAMETERS_COLLECTION = "PROCEDURE_PARAMETERS";
		/// <summary>
		/// Parameter name column name.
		/// </summary>
		public const string PROC_PARAMETER_NAME = "PROC_PARAMETER_NAME";	
		/// <summary>
		/// Parameter ordinal position column name.
		/// </summary>
		public const string PROC_PARAMETER_ORDINAL_POSITION = "ORDINAL_POSITION";	
		/// <summary>
		/// Parameter data type column name.
		/// </summary>
		public const string PROC_PARAMETER_DATA_TYPE = "DATA_TYPE";
		/// <summary>
		/// Parameter CCS internal type column name.
		/// </summary>
		public const string PROC_PARAMETER_CCS_TYPE = "CCS_TYPE";
		/// <summary>
		/// Parameter character maximum length column name.
		/// </summary>
		public const string PROC_PARAMETER_CHARACTER_MAX_LENGTH = "MAX_LENGTH";
		/// <summary>
		/// Parameter is nullable column name.
		/// </summary>
		public const string PROC_PARAMETER_IS_NULLABLE = "IS_NULLABLE";	
		/// <summary>
		/// Parameter character octet length column name.
		/// </summary>
		public const string PROC_PARAMETER_CHARACTER_OCTET_LENGTH = "OCTET_LENGTH";
		/// <summary>
		/// Parameter numeric precision column name.
		/// </summary>
		public const string PROC_PARAMETER_NUMERIC_PRECISION = "NUMERIC_PRECISION";
		/// <summary>
		/// Parameter numeric precision radix column name.
		/// </summary>
		public const string PROC_PARAMETER_NUMERIC_PRECISION_RADIX = "NUMERIC_PRECISION_RADIX";	
		/// <summary>
		/// Parameter numeric scale column name.
		/// </summary>
		public const string PROC_PARAMETER_NUMERIC_SCALE = "NUMERIC_SCALE";
		/// <summary>
		/// Parameter date time precision column name.
		/// </summary>
		public const string PROC_PARAMETER_DATETIME_PRECISION = "DATE_TIME_PRECISION";
		/// <summary>
		/// Parameter has default column name.
		/// </summary>
		public const string PROC_PARAMETER_HAS_DEFAULT = "PROC_PARAMETER_HAS_DEFAULT";
		/// <summary>
		/// Parameter default value column name.
		/// </summary>
		public const string PROC_PARAMETER_DEFAULT_VALUE = "DEFAULT_VALUE";	
		/// <summary>
		/// Parameter description column name.
		/// </summary>
		public const string PROC_PARAMETER_DESCRIPTION = "DESCRIPTION";	
		/// <summary>
		/// Parameter is expression column name.
		/// </summary>
		public const string PROC_PARAMETER_IS_EXPRESSION = "IS_EXPRESSION";
		/// <summary>
		/// Parameter alias column name.
		/// </summary>
		public const string PROC_PARAMETER_ALIAS = "ALIAS";	
		/// <summary>
		/// Parameter direction column name.
		/// </summary>
		public const string PROC_PARAMETER_DIRECTION = "PROC_PARAMETER_DIRECTION";
		
		/********************************************************************************************/
		/// <summary>
		/// Primary keys collection name.
		/// </summary>
		public const string PRIMARY_KEYS_COLLECTION = "PRIMARY_KEYS";
		/// <summary>
		/// Primary key table catalog column name.
		/// </summary>
		public const string PK_TABLE_CATALOG = "PK_TABLE_CATALOG";
		/// <summary>
		/// Primary key table schema column name.
		/// </summary>
		public const string PK_TABLE_SCHEMA = "PK_TABLE_SCHEMA";
		/// <summary>
		/// Primary key table name column name.
		/// </summary>
		public const string PK_TABLE_NAME = "PK_TABLE_NAME";
		/// <summary>
		/// Primary key column name column name.
		/// </summary>
		public const string PK_COLUMN_NAME = "PK_COLUMN_NAME";
		/// <summary>
		/// Primary key column name column name.
		/// </summary>
		public const string KEY_NAME = "KEY_NAME";
		/// <summary>
		/// Primary key is enabled column name.
		/// </summary>
		public const string KEY_ENABLED = "ENABLED";
		
		/********************************************************************************************/
		/// <summary>
		/// Forign keys collection name.
		/// </summary>
		public const string FOREIGN_KEYS_COLLECTION = "FOREIGN_KEYS";
		/// <summary>
		/// Foreign key table catalog column name.
		/// </summary>
		public const string FK_TABLE_CATALOG = "FK_TABLE_CATALOG";
		/// <summary>
		/// Foreign key table schema column name.
		/// </summary>
		public const string FK_TABLE_SCHEMA = "FK_TABLE_SCHEMA";
		/// <summary>
		/// Foreign key table name column name.
		/// </summary>
		public const string FK_TABLE_NAME = "FK_TABLE_NAME";
		/// <summary>
		/// Foreign key column name column name.
		/// </summary>
		public const string FK_COLUMN_NAME = "FK_COLUMN_NAME";

		/********************************************************************************************/
		/// <summary>
		/// Table events collection name.
		/// </summary>
		public const string TABLE_EVENTS_COLLECTION = "TABLE_EVENTS";
		/// <summary>
		/// Event group column name.
		/// </summary>
		public const string EVENT_GROUP = "EVENT_GROUP";
		/// <summary>
		/// Event name column name.
		/// </summary>
		public const string EVENT_NAME = "EVENT_NAME";
		
		/********************************************************************************************/
		/// <summary>
		/// Table events actions collection name.
		/// </summary>
		public const string TABLE_ACTIONS_COLLECTION = "TABLE_ACTIONS";
		/// <summary>
		/// Action id column name.
		/// </summary>
		public const string ACTION_ID = "ACTION_ID";
		/// <summary>
		/// Action name column name.
		/// </summary>
		public const string ACTION_NAME = "ACTION_NAME";

		/********************************************************************************************/
		/// <summary>
		/// Column events collection name.
		/// </summary>
		public const string COLUMN_EVENTS_COLLECTION = "COLUMN_EVENTS";
		/// <summary>
		/// Column actions collection name.
		/// </summary>
		public const string COLUMN_ACTIONS_COLLECTION = "COLUMN_ACTIONS";
		
		/********************************************************************************************/
		/// <summary>
		/// DataSource product name column name.
		/// </summary>
		public const string DSI_DATASOURCE_PRODUCT_NAME = "DATASOURCE_PRODUCT_NAME";
		/// <summary>
		/// DataSource product version column name.
		/// </summary>
		public const string DSI_DATASOURCE_PRODUCT_VERSION = "DATASOURCE_PRODUCT_VERSION";
		/// <summary>
		/// DataSource product version normalized column name.
		/// </summary>
		public const string DSI_DATASOURCE_PRODUCT_VERSION_NORMALIZED = "DATASOURCE_PRODUCT_VERSION_NORMALIZED";
		/// <summary>
		/// DataSource identifier left delimet column name.
		/// </summary>
		public const string DSI_FIELD_LEFT_DELIM = "FIELD_LEFT_DELIM";
		/// <summary>
		/// DataSource identifier right delimet column name.
		/// </summary>
		public const string DSI_FIELD_RIGHT_DELIM = "FIELD_RIGHT_DELIM";
		/// <summary>
		/// DataSource date/time left delimet column name.
		/// </summary>
		public const string DSI_DATE_LEFT_DELIM = "DATE_LEFT_DELIM";
		/// <summary>
		/// DataSource date/time right delimet column name.
		/// </summary>
		public const string DSI_DATE_RIGHT_DELIM = "DATE_RIGHT_DELIM";
		/// <summary>
		/// DataSource field names casing mode column.
		/// </summary>
		public const string DSI_FIELD_NAME_CASE = "FIELD_NAME_CASE";
		/// <summary>
		/// Names of keywords column name.
		/// </summary>
		public const string DSI_KEYWORDS = "KEYWORDS";
		
		/********************************************************************************************/
		/// <summary>
		/// Creates a flexible DataTableEx of planned catalogs with named columns, but without rows.
		/// </summary>
		/// <returns>
		/// The DataTableEx of planned catalogs.
		/// </returns>
		public static DataTableEx CreateCatalogs()
		{
			// Each factory returns a new, unshared table, so callers may add rows or columns
			// without affecting other results.
			DataTableEx dataTable = new DataTableEx();
			// The table name is the collection constant, which lets a DataSet hold one table per
			// collection; DataSet table names must be unique within a set.
			dataTable.TableName = CATALOG_COLLECTION;
			// Catalogs carry only a name column; every other template repeats this column name so
			// rows can be matched across tables.
			dataTable.Columns.Add(CATALOG_NAME, typeof(string));
			return dataTable;
		}
		
		/// <summary>
		/// Creates a flexible DataTableEx of planned schemes with named columns, but without rows.
		/// </summary>
		/// <returns>
		/// The DataTableEx of planned schemes.
		/// </returns>
		public static DataTableEx CreateSchemes()
		{
			// Schemes share CATALOG_NAME with the catalogs table, so a scheme row is tied to its
			// catalog by that value alone.
			DataTableEx dataTable = new DataTableEx();
			dataTable.TableName = SCHEMES_COLLECTION;
			dataTable.Columns.Add(CATALOG_NAME, typeof(string));
			dataTable.Columns.Add(SCHEMA_NAME, typeof(string));
			// SCHEMA_OWNER is a plain string; no template ever fills or checks it.
			dataTable.Columns.Add(SCHEMA_OWNER, typeof(string));
			return dataTable;
		}
		
		/// <summary>
		/// Creates a flexible DataTableEx of planned tables with named columns, but without rows.
		/// </summary>
		/// <returns>
		/// The DataTableEx of planned tables.
		/// </returns>
		public static DataTableEx CreateTables()
		{
			// Tables are keyed by catalog, schema and name together; the same table name may
			// appear under several schemas.
			DataTableEx dataTable = new DataTableEx();
			dataTable.TableName = TABLES_COLLECTION;
			dataTable.Columns.Add(CATALOG_NAME, typeof(string));
			dataTable.Columns.Add(SCHEMA_NAME, typeof(string));
			dataTable.Columns.Add(TABLE_NAME, typeof(string));
			// TABLE_TYPE holds the ElrinexTableTypes enum rather than the driver's text, so code that
			// fills this table must map raw strings to enum values first.
			dataTable.Columns.Add(TABLE_TYPE, typeof(ElrinexTableTypes));
			// DESCRIPTION is shared by the tables, procedures and columns templates, so code that
			// reads it by name gets whichever table it holds.
			dataTable.Columns.Add(TABLE_DESCRIPTION, typeof(string));
			dataTable.Columns.Add(TABLE_ALIAS, typeof(string));
			return dataTable;
		}
	
		/// <summary>
		/// Creates a flexible DataTableEx of planned columns with named columns, but without rows.
		/// </summary>
		/// <returns>
		/// The DataTableEx of planned columns.
		/// </returns>
		public static DataTableEx CreateColumns()
		{
			// Column metadata is keyed by catalog, schema, table and column name together.
			DataTableEx dataTable = new DataTableEx();
			dataTable.TableName = COLUMNS_COLLECTION;
			dataTable.Columns.Add(CATALOG_NAME, typeof(string));
			dataTable.Columns.Add(SCHEMA_NAME, typeof(string));
			dataTable.Columns.Add(TABLE_NAME, typeof(string));
			dataTable.Columns.Add(COLUMN_NAME, typeof(string));
			// ORDINAL_POSITION is ulong, so assigning a negative or signed value may fail the
			// column's type conversion when a row is filled.
			dataTable.Columns.Add(COLUMN_ORDINAL_POSITION, typeof(ulong));
			// DATA_TYPE keeps the driver's numeric code; CCS_TYPE holds the library's own
			// simplified type for the same column.
			dataTable.Columns.Add(COLUMN_DATA_TYPE, typeof(int));
			dataTable.Columns.Add(COLUMN_SIMPLE_TYPE, typeof(ElrinexSimpleTypes));
			// NATIVE_TYPE stores a System.Type object, not a type name.
			dataTable.Columns.Add(COLUMN_NATIVE_TYPE, typeof(Type));
			// Lengths and date/time precision are long while precision and scale are int; a value
			// outside int range in the int columns fails on assignment.
			dataTable.Columns.Add(COLUMN_CHARACTER_MAX_LENGTH, typeof(long));
			dataTable.Columns.Add(COLUMN_CHARACTER_OCTET_LENGTH, typeof(long));
			dataTable.Columns.Add(COLUMN_NUMERIC_PRECISION, typeof(int));
			dataTable.Columns.Add(COLUMN_NUMERIC_SCALE, typeof(int));
			dataTable.Columns.Add(COLUMN_DATETIME_PRECISION, typeof(long));
			// COLUMN_FLAGS is int; the OLE DB flag helpers take long but compare within int, so
			// only the low 32 bits matter.
			dataTable.Columns.Add(COLUMN_FLAGS, typeof(int));
			dataTable.Columns.Add(COLUMN_IS_NULLABLE, typeof(bool));
			// The default value is kept as text whatever the column's type; COLUMN_HAS_DEFAULT
			// tells a null default apart from no default.
			dataTable.Columns.Add(COLUMN_DEFAULT_VALUE, typeof(string));
			dataTable.Columns.Add(COLUMN_HAS_DEFAULT, typeof(bool));
			dataTable.Columns.Add(COLUMN_DESCRIPTION, typeof(string));
			dataTable.Columns.Add(COLUMN_IS_EXPRESSION, typeof(bool));
			dataTable.Columns.Add(COLUMN_ALIAS, typeof(string));
			return dataTable;
		}
		
		/// <summary>
		/// Creates a flexible DataTableEx of planned procedures with named columns, but without rows.
		/// </summary>
		/// <returns>
		/// The DataTableEx of planned procedures.
		/// </returns>
		public static DataTableEx CreateProcedures()
		{
			// Procedures are keyed by catalog, schema and name together.
			DataTableEx dataTable = new DataTableEx();
			dataTable.TableName = PROCEDURES_COLLECTION;
			dataTable.Columns.Add(CATALOG_NAME, typeof(string));
			dataTable.Columns.Add(SCHEMA_NAME, typeof(string));
			dataTable.Columns.Add(PROCEDURE_NAME, typeof(string));
			// PROCEDURE_TYPE is a plain string, unlike TABLE_TYPE, which is an enum.
			dataTable.Columns.Add(PROCEDURE_TYPE, typeof(string));
			dataTable.Columns.Add(PROCEDURE_DESCRIPTION, typeof(string));
			return dataTable;
		}
		
		/// <summary>
		/// Creates a flexible DataTableEx of planned procedure parameters with named columns, but without rows.
		/// </summary>
		/// <returns>
		/// The DataTableEx of planned procedure parameters.
		/// </returns>
		public static DataTableEx CreateProcedureParameters()
		{
			// Procedure parameters are keyed by catalog, schema, procedure name and parameter name
			// together.
			DataTableEx dataTable = new DataTableEx();
			dataTable.TableName = PROC_PARAMETERS_COLLECTION;
			dataTable.Columns.Add(CATALOG_NAME, typeof(string));
			dataTable.Columns.Add(SCHEMA_NAME, typeof(string));
			dataTable.Columns.Add(PROCEDURE_NAME, typeof(string));
			dataTable.Columns.Add(PROC_PARAMETER_NAME, typeof(string));
			// Several parameter column names match the column template's names (ORDINAL_POSITION,
			// DATA_TYPE, CCS_TYPE and others), so shared code can read both tables by the same
			// names.
			dataTable.Columns.Add(PROC_PARAMETER_ORDINAL_POSITION, typeof(ulong));
			dataTable.Columns.Add(PROC_PARAMETER_IS_NULLABLE, typeof(bool));
			dataTable.Columns.Add(PROC_PARAMETER_DATA_TYPE, typeof(int));
			// Here CCS_TYPE holds ElrinexProcParamTypes, not ElrinexSimpleTypes as in the columns table,
			// so the same column name carries a different enum type.
			dataTable.Columns.Add(PROC_PARAMETER_CCS_TYPE, typeof(ElrinexProcParamTypes));
			dataTable.Columns.Add(PROC_PARAMETER_CHARACTER_MAX_LENGTH, typeof(long));
			dataTable.Columns.Add(PROC_PARAMETER_CHARACTER_OCTET_LENGTH, typeof(long));
			// NUMERIC_PRECISION is long here but int in the columns table.
			dataTable.Columns.Add(PROC_PARAMETER_NUMERIC_PRECISION, typeof(long));
			// The precision radix is short, which fits the small radix values drivers report.
			dataTable.Columns.Add(PROC_PARAMETER_NUMERIC_PRECISION_RADIX, typeof(short));
			dataTable.Columns.Add(PROC_PARAMETER_NUMERIC_SCALE, typeof(int));
			dataTable.Columns.Add(PROC_PARAMETER_DATETIME_PRECISION, typeof(long));
			dataTable.Columns.Add(PROC_PARAMETER_HAS_DEFAULT, typeof(bool));
			dataTable.Columns.Add(PROC_PARAMETER_DEFAULT_VALUE, typeof(string));
			dataTable.Columns.Add(PROC_PARAMETER_DESCRIPTION, typeof(string));
			dataTable.Columns.Add(PROC_PARAMETER_IS_EXPRESSION, typeof(bool));
			dataTable.Columns.Add(PROC_PARAMETER_ALIAS, typeof(string));
			// Direction holds the ElrinexParameterDirection enum.
			dataTable.Columns.Add(PROC_PARAMETER_DIRECTION, typeof(ElrinexParameterDirection));
			return dataTable;
		}
		
		/// <summary>
		/// Creates a flexible DataTableEx of planned primary keys with named columns, but without rows.
		/// </summary>
		/// <returns>
		/// The DataTableEx of planned primary keys.
		/// </returns>
		public static DataTableEx CreatePrimaryKeys()
		{
			// Each row pairs one key column with its table; a composite key takes one row per
			// column, all with the same KEY_NAME.
			DataTableEx dataTable = new DataTableEx();
			dataTable.TableName = PRIMARY_KEYS_COLLECTION;
			dataTable.Columns.Add(PK_TABLE_CATALOG, typeof(string));
			dataTable.Columns.Add(PK_TABLE_SCHEMA, typeof(string));
			dataTable.Columns.Add(PK_TABLE_NAME, typeof(string));
			dataTable.Columns.Add(PK_COLUMN_NAME, typeof(string));
			dataTable.Columns.Add(KEY_NAME, typeof(string));
			// ENABLED is bool, so a driver that gives no state must have a value chosen by the
			// code that fills the row.
			dataTable.Columns.Add(KEY_ENABLED, typeof(bool));
			return dataTable;
		}
		
		/// <summary>
		/// Creates a flexible DataTableEx of planned foreign keys with named columns, but without rows.
		/// </summary>
		/// <returns>
		/// The DataTableEx of planned foreign keys.
		/// </returns>
		public static DataTableEx CreateForeignKeys()
		{
			// Foreign keys reuse the primary-key columns for the referenced side and add FK_
			// columns for the referencing side, so one row links one column pair.
			DataTableEx dataTable = new DataTableEx();
			dataTable.TableName = FOREIGN_KEYS_COLLECTION;
			dataTable.Columns.Add(PK_TABLE_CATALOG, typeof(string));
			dataTable.Columns.Add(PK_TABLE_SCHEMA, typeof(string));
			dataTable.Columns.Add(PK_TABLE_NAME, typeof(string));
			dataTable.Columns.Add(PK_COLUMN_NAME, typeof(string));
			dataTable.Columns.Add(KEY_NAME, typeof(string));
			dataTable.Columns.Add(KEY_ENABLED, typeof(bool));
			dataTable.Columns.Add(FK_TABLE_CATALOG, typeof(string));
			dataTable.Columns.Add(FK_TABLE_SCHEMA, typeof(string));
			dataTable.Columns.Add(FK_TABLE_NAME, typeof(string));
			dataTable.Columns.Add(FK_COLUMN_NAME, typeof(string));
			return dataTable;
		}
		
		/// <summary>
		/// Creates a flexible DataTableEx of planned table events with named columns, but without rows.
		/// </summary>
		/// <returns>
		/// The DataTableEx of planned table events.
		/// </returns>
		public static DataTableEx CreateTableEvents()
		{
			// Table events are keyed by table plus EVENT_GROUP and EVENT_NAME.
			DataTableEx dataTable = new DataTableEx();
			// The space before the semicolon has no effect.
			dataTable.TableName = TABLE_EVENTS_COLLECTION ;
			dataTable.Columns.Add(CATALOG_NAME, typeof(string));
			dataTable.Columns.Add(SCHEMA_NAME, typeof(string));
			dataTable.Columns.Add(TABLE_NAME, typeof(string));
			dataTable.Columns.Add(EVENT_GROUP, typeof(string));
			dataTable.Columns.Add(EVENT_NAME, typeof(string));
			return dataTable;
		}
		
		/// <summary>
		/// Creates a flexible DataTableEx of planned table actions with named columns, but without rows.
		/// </summary>
		/// <returns>
		/// The DataTableEx of planned table actions.
		/// </returns>
		public static DataTableEx CreateTableAction()
		{
			// Table actions repeat the event key columns and add ACTION_ID and ACTION_NAME, so
			// each action row names the event it belongs to.
			DataTableEx dataTable = new DataTableEx();
			dataTable.TableName = TABLE_ACTIONS_COLLECTION;
			dataTable.Columns.Add(CATALOG_NAME, typeof(string));
			dataTable.Columns.Add(SCHEMA_NAME, typeof(string));
			dataTable.Columns.Add(TABLE_NAME, typeof(string));
			dataTable.Columns.Add(EVENT_GROUP, typeof(string));
			dataTable.Columns.Add(EVENT_NAME, typeof(string));
			// ACTION_ID is a string, not a number.
			dataTable.Columns.Add(ACTION_ID, typeof(string));
			dataTable.Columns.Add(ACTION_NAME, typeof(string));
			return dataTable;
		}

		/// <summary>
		/// Creates a flexible DataTableEx of planned column events with named columns, but without rows.
		/// </summary>
		/// <returns>
		/// The DataTableEx of planned column events.
		/// </returns>
		public static DataTableEx CreateColumnEvent()
		{
			// Column events add COLUMN_NAME to the table event key.
			DataTableEx dataTable = new DataTableEx();
			dataTable.TableName = COLUMN_EVENTS_COLLECTION;
			dataTable.Columns.Add(CATALOG_NAME, typeof(string));
			dataTable.Columns.Add(SCHEMA_NAME, typeof(string));
			dataTable.Columns.Add(TABLE_NAME, typeof(string));
			dataTable.Columns.Add(COLUMN_NAME, typeof(string));
			dataTable.Columns.Add(EVENT_GROUP, typeof(string));
			dataTable.Columns.Add(EVENT_NAME, typeof(string));
			return dataTable;
		}
		
		/// <summary>
		/// Creates a flexible DataTableEx of planned column actions with named columns, but without rows.
		/// </summary>
		/// <returns>
		/// The DataTableEx of planned column actions.
		/// </returns>
		public static DataTableEx CreateColumnAction()
		{
			// Column actions are column events with the action columns added, just as table
			// actions extend table events.
			DataTableEx dataTable = new DataTableEx();
			dataTable.TableName = COLUMN_ACTIONS_COLLECTION;
			dataTable.Columns.Add(CATALOG_NAME, typeof(string));
			dataTable.Columns.Add(SCHEMA_NAME, typeof(string));
			dataTable.Columns.Add(TABLE_NAME, typeof(string));
			dataTable.Columns.Add(COLUMN_NAME, typeof(string));
			dataTable.Columns.Add(EVENT_GROUP, typeof(string));
			dataTable.Columns.Add(EVENT_NAME, typeof(string));
			dataTable.Columns.Add(ACTION_ID, typeof(string));
			dataTable.Columns.Add(ACTION_NAME, typeof(string));
			return dataTable;
		}
	}
}
