/*
 * Adapts a MySQL connection to the provider base class. It opens the connection, reads server
 * information, reserved words and type metadata, and turns MySQL schema collections into the
 * provider's fixed-shape tables. Open must run first: it creates the column and primary-key
 * strategies and loads DataTypes, which the type lookups in ConvertToMySqlType and
 * GetDataTypeInformation search, and Close drops the strategies again. The Fetch methods call
 * GetSchemaNatural with a collection name and a restriction array, then pass the raw table to a
 * Parse or Prepare method that copies only rows whose key fields are not DBNull. Several parallel
 * switch tables map MySqlDbType values to OLE DB types, simple types and procedure parameter
 * types, and these maps do not agree in every case.
 */
using System.Data;
using System.Data.Common;
using System;
using ELRINEX.Common;
using MySql.Data.MySqlClient;

namespace ELRINEX.MySqlNative
{
  internal class MySqlNativeElrinexProvider : CommonElrinexProvider
  {
    #region Private fields

    /// <summary>
    /// Fallback written to DATE_TIME_PRECISION in PrepareColumns when a date or time column has no
    /// NUMERIC_PRECISION value.
    /// </summary>
    private const int DateTimeDefaultSize = 19;  // "yyyy-MM-dd hh:mm:ss".Lenght;

    /// <summary>
    /// The one connection shared with the command factory and the column and primary-key
    /// strategies; Open applies ConnectionString to it and Dispose disposes it.
    /// </summary>
    private MySqlConnection _connection;

    /// <summary>
    /// Used only to parse ConnectionString so the database name can be read from it; it never opens
    /// anything.
    /// </summary>
    private MySqlConnectionStringBuilder builder = new MySqlConnectionStringBuilder();
    private DataTable _dataTypes;
    /// <summary>
    /// Built in the constructor around _connection and used by CreateCommandInternal for every new
    /// command.
    /// </summary>
    private ElrinexCommandFactory commandFactory;
    /// <summary>
    /// Created by InitProvider during Open and set to null by Close; FetchColumns returns null
    /// while it is null.
    /// </summary>
    private ELRINEX.MySqlNative.IMySqlNativeGetColumnsStrategy getColumnsStrategy;
    /// <summary>
    /// Same lifetime as getColumnsStrategy: FetchPrimaryKeys returns null before Open and after
    /// Close.
    /// </summary>
    private ELRINEX.MySqlNative.IMySqlNativeGetPrimaryKeysStrategy getPrimaryKeyStrategy;

    #endregion Private fields

    #region Initialization

    /// <summary>
    /// Consctructor.
    /// </summary>
    /// <param name="connection">Connection</param>
    /// <param name="connectionName">Connection name</param>
    public MySqlNativeElrinexProvider(MySqlConnection connection, string connectionName)
      : base(connectionName)
    {
      // The connection string is not copied here; Open assigns ConnectionString to this connection
      // just before opening it.
      _connection = connection;
      // The factory receives both this provider and the raw connection, so the commands it creates
      // run on the same connection as the metadata queries.
      commandFactory = new MySqlElrinexCommandFactory(this, _connection);

      // Sets the base class's data-type resolution strategy to the MySQL-specific one.
      ResolveDataTypeStrategyObject = new ResolveDatatypeMysqlStrategy();
    }

    /// <summary>
    /// Analog of <i>Dispose</i> method of <see cref="IDisposable"/> interface.
    /// </summary>
    public override void Dispose()
    {
      base.Dispose();
      _connection.Dispose();
    }

    #endregion Initialization

    /// <summary>
    /// Gives base-class code the shared connection typed as DbConnection.
    /// </summary>
    protected override DbConnection Connection
    {
      get { return _connection; }
    }

    internal override ElrinexCommandFactory CommandFactory
    {
      get { throw new Exception("The method or operation is not implemented."); }
    }

    /// <summary>
    /// Exposes the same _connection as Connection, but typed as MySqlConnection, so derived classes
    /// can use MySQL-specific members without a cast.
    /// </summary>
    protected virtual MySqlConnection NativeConnection
    {
      get { return _connection; }
    }

    #region Override members

    /// <summary>
    /// Gets or sets connection string.
    /// Connection string is a string full connection options that required
    /// to open connection to the database (in databases compliant to ODBC or  such as Oracle),
    /// or filename of the physical database in embedded databases.
    /// </summary>
    public override string ConnectionString
    {
      get
      {
        return base.ConnectionString;
      }
      set
      {
        // The base keeps the raw string; Open later copies it onto the connection.
        base.ConnectionString = value;
        // The builder parses the string so that its Database value can be read on the next line.
        builder.ConnectionString = value;
        // The database named in the connection string becomes the schema, because MySQL databases
        // act as schemas here; for example "Server=x;Database=shop" sets Schema to "shop".
        Schema = builder.Database;
      }
    }

    /// <summary>
    /// Gets or sets database schema name.
    /// </summary>
    public override string Schema
    {
      // Reads the live connection's current database, not the value the setter stores in
      // base.Schema; Open's schema check also reads it through here.
      get { return Connection.Database; }
      set
      {
   
        // Only base.Schema is written, so assigning string.Empty later in Open does not change
        // what the getter above reports.
        base.Schema = value;
      }
    }


    /// <summary>
    /// Gets or sets database catalog name.
    /// For some databases this property may be empty value.
    /// </summary>
    public override string Catalog
    {
      get
      {
        // MySQL natively doesn't supports "Catalog" abstraction,
        // in MS ADO access this properry 
        // via special MYSQLPROV provider
        // but this provider is ovberkill for our task
        return null;
      }
      set
      {
        // The value is stored in the base class, but the getter above ignores it and still returns
        // null.
        base.Catalog = value;
      }
    }

    #endregion Override members

    #region Internal abstract methods implementation

    protected override ElrinexCommand CreateCommandInternal()
    {
      // Delegates to the factory built in the constructor; no connection state is checked here.
      return commandFactory.CreateCommand();
    }

    protected override ElrinexDataAdapter CreateDataAdapterInternal()
    {
      // A new adapter is created on each call, and it is not given the connection here.
      return new MySqlNativeElrinexDataAdapter();
    }

#endregion Internal abstract methods implementation

    #region Conversion procedures

    /// <summary>
    /// This reads the DataTypes table that Open fills; before that every name gives Binary.
    /// </summary>
    protected virtual MySqlDbType ConvertToMySqlType(string typeName)
    {
      if (DataTypes != null)
      {
        foreach (DataRowEx row in DataTypes.Rows)
        {
          // Matching is exact against the upper-cased name, so "varchar" becomes "VARCHAR" and
          // matches only a row whose TypeName is exactly "VARCHAR"; the first row that passes
          // either test wins.
          if (typeName.ToUpper().Equals(row["TypeName"]))
          {
            return (MySqlDbType)row["ProviderDbType"];
          }
          else if ("INTEGER".Equals(typeName.ToUpper())
            && "INT".Equals(row["TypeName"]))
          {
            return (MySqlDbType)row["ProviderDbType"];
          }
        }
      }
      // ConvertToProcParamType maps Binary to RecordSet, so a parameter whose type name is not
      // found ends up reported as RecordSet.
      return MySqlDbType.Binary;
    }

    protected virtual ElrinexSimpleTypes ConvertToSimpleType(MySqlDbType mysqlType)
    {
      // Passes size 0, so every string type, whose result depends on size, comes back as CCMemo
      // from this overload.
      return ConvertToSimpleType(mysqlType, 0);
    }

    /// <summary>
    /// Size matters only for the string group; binary, set, geometry, GUID, medium and long text
    /// always become CCMemo whatever the size.
    /// </summary>
    protected virtual ElrinexSimpleTypes ConvertToSimpleType(MySqlDbType mysqlType, long size)
    {
      switch (mysqlType)
      {
        case MySqlDbType.Set:
        case MySqlDbType.TinyBlob:
        case MySqlDbType.MediumBlob:
        case MySqlDbType.LongBlob:
        case MySqlDbType.Blob:
        case MySqlDbType.Geometry:
        case MySqlDbType.Binary:
        case MySqlDbType.VarBinary:
        case MySqlDbType.MediumText:
        case MySqlDbType.LongText:
        case MySqlDbType.Guid:
          {
            return ElrinexSimpleTypes.CCMemo;
          }
        // Bit is treated as a boolean whatever its width.
        case MySqlDbType.Bit:
          {
            return ElrinexSimpleTypes.CCBoolean;
          }
        case MySqlDbType.Byte:
        case MySqlDbType.Int16:
        case MySqlDbType.Int24:
        case MySqlDbType.Int32:
        case MySqlDbType.Int64:
        case MySqlDbType.UByte:
        case MySqlDbType.UInt16:
        case MySqlDbType.UInt24:
        case MySqlDbType.UInt32:
        case MySqlDbType.UInt64:
          {
            return ElrinexSimpleTypes.CCInteger;
          }
        // Year is grouped with Date, while Time is grouped below with the date-time types.
        case MySqlDbType.Year:
        case MySqlDbType.Date:
          {
            return ElrinexSimpleTypes.CCDate;
          }
        case MySqlDbType.Timestamp:
        case MySqlDbType.DateTime:
        case MySqlDbType.Newdate:
        case MySqlDbType.Time:
          {
            return ElrinexSimpleTypes.CCDateTime;
          }
        case MySqlDbType.String:
        // Enum values are text labels, so Enum is classed with the text types.
        case MySqlDbType.Enum:
        case MySqlDbType.VarChar:
        case MySqlDbType.VarString:
        case MySqlDbType.TinyText:
        case MySqlDbType.Text:
          {
            // Only a positive length under 256 counts as short text: size 100 gives CCText, while
            // 0 (unknown), 256 or more gives CCMemo.
            if (size > 0 && size < 256)
              return ElrinexSimpleTypes.CCText;
            return ElrinexSimpleTypes.CCMemo;
          }

        // Exact and approximate numerics all collapse to CCFloat, so the simple type does not
        // reflect decimal scale.
        case MySqlDbType.Decimal:
        case MySqlDbType.NewDecimal:
        case MySqlDbType.Float:
        case MySqlDbType.Double:
          {
            return ElrinexSimpleTypes.CCFloat;
          }

        default:
          // Any value not listed above falls back to CCMemo.
          return ElrinexSimpleTypes.CCMemo;
      }
    }

    /// <summary>
    /// Unlike the simple-type map, Enum and the binary and blob types become RecordSet here, and
    /// any unlisted type becomes Text.
    /// </summary>
    protected ElrinexProcParamTypes ConvertToProcParamType(MySqlDbType dtype)
    {
      switch (dtype)
      {
        case MySqlDbType.Bit:
          {
            return ElrinexProcParamTypes.Bit;
          }
        case MySqlDbType.Byte:
        case MySqlDbType.UByte:
          {
            // good old 1-byte "char"
            return ElrinexProcParamTypes.Char;
          }
        case MySqlDbType.String:
        case MySqlDbType.VarChar:
        case MySqlDbType.VarString:
        case MySqlDbType.TinyText:
        case MySqlDbType.MediumText:
        case MySqlDbType.LongText:
        case MySqlDbType.Text:
        case MySqlDbType.Guid:
          {
            // char[n]  and varchar[n]
            return ElrinexProcParamTypes.VarChar;
          }
        // Newdate is a Date here, whereas ConvertToSimpleType puts Newdate among the date-time
        // types.
        case MySqlDbType.Date:
        case MySqlDbType.Year:
        case MySqlDbType.Newdate:
          {
            return ElrinexProcParamTypes.Date;
          }
        case MySqlDbType.DateTime:
        case MySqlDbType.Time:
        case MySqlDbType.Timestamp:
          {
            return ElrinexProcParamTypes.DateTime;
          }
        case MySqlDbType.Decimal:
        case MySqlDbType.NewDecimal:
          {
            return ElrinexProcParamTypes.Decimal;
          }
        // Double maps to Double and Float to Real, keeping the precision split that CCFloat merges
        // in the simple-type map.
        case MySqlDbType.Double:
          {
            return ElrinexProcParamTypes.Double;
          }
        case MySqlDbType.Float:
          {
            return ElrinexProcParamTypes.Real;
          }
        case MySqlDbType.Int16:
        case MySqlDbType.UInt16:
          {
            return ElrinexProcParamTypes.SmallInt;
          }
        // 24-bit values do not fit in SmallInt.
        case MySqlDbType.Int24:
        case MySqlDbType.UInt24:
        case MySqlDbType.Int32:
        case MySqlDbType.UInt32:
          {
            return ElrinexProcParamTypes.Int;
          }
        // Signed and unsigned 64-bit values both become BigInt; the unsigned range is not told
        // apart.
        case MySqlDbType.Int64:
        case MySqlDbType.UInt64:
          {
            return ElrinexProcParamTypes.BigInt;
          }
        case MySqlDbType.Enum:
        case MySqlDbType.Set:
        case MySqlDbType.TinyBlob:
        case MySqlDbType.MediumBlob:
        case MySqlDbType.LongBlob:
        case MySqlDbType.Blob:
        case MySqlDbType.Geometry:
        case MySqlDbType.Binary:
        case MySqlDbType.VarBinary:
          {
            return ElrinexProcParamTypes.RecordSet;
          }
        default:
          {
            return ElrinexProcParamTypes.Text;
          }
      }
    }

    protected ElrinexParameterDirection ConvertParameterDirection(string paramDirection)
    {
      // Comparison is exact and case-sensitive: "IN" gives Input, "OUT" gives Output, and any
      // other text, including "INOUT" or lower-case "in", gives Unknown.
      if ("IN".Equals(paramDirection))
      {
        return ElrinexParameterDirection.Input;
      }
      else
      {
        if ("OUT".Equals(paramDirection))
        {
          return ElrinexParameterDirection.Output;
        }
        else
        {
          return ElrinexParameterDirection.Unknown;
        }
      }
    }
    #endregion Conversion procedures

    #region Public methods. Operations

    /// <summary>
    /// Open database connection.
    /// </summary>
    public override void Open()
    {
      // The steps run in a fixed order: connect, read server information, load reserved words,
      // restore the cache, mark the state open, create strategies and load data types, then check
      // catalog and schema. Each stage logs and rethrows, so a failure after _connection.Open
      // leaves the connection open while State has not yet been set to Open.
      Logger.WriteStartOperation(0, "CommonOleDbElrinexProvider.Open");
      try
      {
        // The string is applied on every Open, so a ConnectionString change made after
        // construction takes effect here.
        _connection.ConnectionString = ConnectionString;
        _connection.Open();
      }
      catch (Exception openEx)
      {
        Logger.WriteError(0, openEx);
        throw;
      }

      #region Define database version

      try
      {
        // DataSourceInformation is the standard ADO.NET metadata collection describing the server;
        // only its first row is read below.
        DataTable dataSourceInfo = _connection.GetSchema(DbMetaDataCollectionNames.DataSourceInformation);

        if (dataSourceInfo != null && dataSourceInfo.Rows.Count > 0)
        {
          // Database type
          if (dataSourceInfo.Columns.Contains(DbMetaDataColumnNames.DataSourceProductName)
            && !DBNull.Value.Equals(dataSourceInfo.Rows[0][DbMetaDataColumnNames.DataSourceProductName]))
          {
            string productName = dataSourceInfo.Rows[0][DbMetaDataColumnNames.DataSourceProductName].ToString();
            // DatabaseType is set only when the product-name column exists and holds a value;
            // otherwise it keeps its previous value.
            DatabaseType = DatabaseCommonTools.DetermineDatabaseType(productName);
          }
          // Database version
          if (dataSourceInfo.Columns.Contains(DbMetaDataColumnNames.DataSourceProductVersion)
            && !DBNull.Value.Equals(dataSourceInfo.Rows[0][DbMetaDataColumnNames.DataSourceProductVersion]))
          {
            // The cast expects the version cell to hold a string; the DbVersion derived from it
            // decides procedure support just below.
            string versionText = (string)dataSourceInfo.Rows[0][DbMetaDataColumnNames.DataSourceProductVersion];

            DbVersion = DatabaseCommonTools.DetermineVersion(versionText);
          }
          // Stored routines and their parameters are listed from server version 5 on; nothing
          // else sets these flags, and without them no procedure is ever fetched.
          SupportProcedures = SupportProcedureParameters = DbVersion != null && DbVersion.Major >= 5;
        }
      }
      catch (Exception exVersion)
      {
        Logger.WriteError(0, exVersion);
        throw;
      }

      #endregion Define database version

      #region Load SQL reserved word list

      try
      {
        // The reserved-word list is rebuilt on each Open and replaces any earlier list.
        DataTable reservedWordSchema = _connection.GetSchema(DbMetaDataCollectionNames.ReservedWords);
        if (reservedWordSchema != null)
        {
          // The array is sized to the row count before filling, so a row whose word is DBNull
          // leaves a null entry at its index rather than shortening the array.
          ReservedWords = new string[reservedWordSchema.Rows.Count];
          for (int i = 0; i < reservedWordSchema.Rows.Count; i++)
          {
            if (!Convert.IsDBNull(reservedWordSchema.Rows[i][DbMetaDataColumnNames.ReservedWord]))
              ReservedWords[i] = Convert.ToString(reservedWordSchema.Rows[i][DbMetaDataColumnNames.ReservedWord]);
          }
        }
      }
      catch (Exception openEx)
      {
        Logger.WriteError(0, openEx);
        throw;
      }

      #endregion Load SQL reserved word list

      #region Restore local cache

      try
      {
        // A null or empty CacheXmlPath skips the restore; a failing restore is logged and
        // rethrown, aborting Open.
        if (!string.IsNullOrEmpty(CacheXmlPath))
        {
          RestoreCacheFromFile(CacheXmlPath);
        }
      }
      catch (Exception cacheRestoreEx)
      {
        Logger.WriteError(0, cacheRestoreEx);
        throw;
      }

      #endregion Restore local cache

      // State is set to Open before InitProvider and GetDataTypes run; FetchDataTypes in this
      // class returns null unless State is Open and the provider is not offline.
      State = ConnectionState.Open;

      #region Moved from constructor

      // Strategies are created again on every Open because Close sets them to null.
      InitProvider();
      // PrepareColumns and PrepareProcedureParameters search DataTypes for type information; while
      // it is null they fall back to a variant memo or to Binary.
      DataTypes = GetDataTypes();

      #endregion Moved from constructor

      #region Check connection options

      // Catalog in this class always returns null, so this check takes effect only when a derived
      // class overrides Catalog.
      if (!string.IsNullOrEmpty(Catalog))
      {
        // ****************************************
        // NOTE that static DataTables
        // accepts NULL values and treat them as the most 
        // top parameters, in Catalogs table
        // all catalogs. And base custom class
        // replaces all nulls to empty strings.
        // Checking is here for provider that overrides
        // members substituting empty string to null
        DataTableEx catalogs = GetCatalogs();

        bool catalogFound = false;
        foreach (DataRowEx row in catalogs.Rows)
        {
          // Object.Equals compares the cell with the name exactly, so a difference in letter case
          // counts as a mismatch.
          catalogFound = Object.Equals(row["CATALOG_NAME"], Catalog);
          if (catalogFound)
            break;
        }

        // An unknown catalog is not an error; it is cleared so later calls run without a catalog.
        if (!catalogFound)
          Catalog = string.Empty;
      }

      {
        DataTableEx schemes;
        bool schemeFound;

        // Check schema name if it filled
        if (!string.IsNullOrEmpty(Schema))
        {
          schemes = GetSchemes();
          schemeFound = false;
          foreach (DataRowEx row in schemes.Rows)
          {
            schemeFound = Object.Equals(row["SCHEMA_NAME"], Schema);
            if (schemeFound)
              break;
          }

          // A schema that is not listed is cleared rather than reported as an error.
          if (!schemeFound)
            Schema = string.Empty;
        }

        #endregion Check connection options
      }

      Logger.WriteStopOperation(0, "CommonOleDbElrinexProvider.Open");
    }

    private void InitProvider()
    {
      // Schema and data-type queries use the generic strategies, while columns and primary keys
      // use MySQL-specific strategies bound to the shared connection.
      SetGetSchemaStrategy(new DefaultGetSchemaStrategy());
      SetGetDataTypeStrategy(new DefaultGetDataTypeStrategy());
      getColumnsStrategy = new MySqlNativeGetColumnsStrategy(this, _connection);
      getPrimaryKeyStrategy = new MySqlNativeGetPrimaryKeysStrategy(this, _connection);
    }

    public override void Close()
    {
      // Closes through the base-typed Connection property, which returns the same _connection.
      Connection.Close();
      // Dropping the strategies makes FetchColumns and FetchPrimaryKeys return null until the next
      // Open creates new ones; DataTypes is left as it was.
      getPrimaryKeyStrategy = null;
      getColumnsStrategy = null;
      State = ConnectionState.Closed;
    }

    protected override DataTableEx FetchCatalogs()
    {
      // Returns only the empty catalog template and sends no query, consistent with Catalog always
      // being null.
      return DataTablesTemplates.CreateCatalogs();
    }

    protected override DataTableEx FetchColumns(string catalog, string schema, string table)
    {
      // Returns null when called before Open or after Close, because the strategy is only set
      // between those calls.
      if (getColumnsStrategy != null)
        return getColumnsStrategy.GetColumns(catalog, schema, table);
      return null;
    }

    protected override DataTableEx FetchDataTypes()
    {
      DataTableEx result = null;
      // Offline mode or a connection that is not open yields null without any query.
      if ((State == ConnectionState.Open) && (!OfflineMode))
      {
        DataTable schema;

        try
        {
          // Any failure of the query is swallowed and treated as no data, so the caller gets null
          // rather than an exception.
          schema = GetSchemaNatural("datatypes", null);
        }
        catch
        {
          schema = null;
        }
        if (schema != null)
          result = new DataTableEx(schema);
      }
      return result;
    }

    public override DataTableEx GetForeignKeys(string catalog, string schema, string table)
    {
      ELRINEX.Cache.CacheResult cacheResult = new ELRINEX.Cache.CacheResult();
      cacheResult.Status = ELRINEX.Cache.RequestStatus.Error;

      // Reads and writes of the cache are locked on the cache object, so one call does not read it
      // while another is saving into it.
      lock (this.Cache)
      {
        cacheResult = this.Cache.GetForeignKeys(catalog, schema, table);
      }

      // The server is queried only when online and the cache did not answer Ok; in offline mode
      // whatever the cache returned, including an error result, is handed back.
      if ((!OfflineMode) &&
          (cacheResult.Status != ELRINEX.Cache.RequestStatus.Ok))
      {
        // FetchForeignKeys in this class always returns a table, possibly empty, and it fetches
        // the keys of the whole schema rather than of one table.
        DataTableEx freshTable = FetchForeignKeys(catalog, schema, table);
        if (freshTable != null)
        {
          lock (this.Cache)
          {
            // Saved with a null table because the fetched rows cover every table in the schema;
            // the cache is then queried again with the table filter, so the caller gets only the
            // requested table's keys.
            this.Cache.SaveForeignKeys(freshTable, catalog, schema, null);
            cacheResult = this.Cache.GetForeignKeys(catalog, schema, table);
            // Marks the result as freshly fetched, even though it was read back through the cache.
            cacheResult.Table.FromCache = false;
          }
        }
      }
      return cacheResult.Table;
    }

    protected override DataTableEx FetchForeignKeys(string catalog, string schema, string table)
    {
      DataTableEx freshResult = DataTablesTemplates.CreateForeignKeys();

      DataTable schemaTable;
      try
      {
        // Restrictions are catalog, then schema; the table argument is not passed, so the result
        // holds the keys of all tables in that schema.
        schemaTable = GetSchemaNatural("Foreign Key Columns", new string[] { catalog, schema });
      }
      catch (ArgumentException)
      {
        // Only ArgumentException is turned into an empty result here; other exceptions reach the
        // caller.
        schemaTable = null;
      }

      if (schemaTable != null)
        PrepareForeignKeys(freshResult, schemaTable);

      return freshResult;
    }

    protected override DataTableEx FetchProcedures(string catalog, string schema)
    {
      // The empty template is returned unchanged when SupportProcedures is false, which Open sets
      // when the server's major version is below 5.
      DataTableEx freshTable = DataTablesTemplates.CreateProcedures();
      if (SupportProcedures)
      {
        System.Data.DataTable schemaTable;
        try
        {
          // Restrictions are catalog, then schema, so every routine in that schema is listed.
          schemaTable = GetSchemaNatural("Procedures", new string[] { catalog, schema });
        }
        catch (ArgumentException)
        {
          schemaTable = null;
        }
        if (schemaTable != null)
          PrepareProcedures(freshTable, schemaTable);
      }
      return freshTable;
    }

    protected override DataTableEx FetchProcedureParameters(string catalog, string schema, string procedure)
    {
      DataTableEx freshTable = DataTablesTemplates.CreateProcedureParameters();
      // Controlled by the same version check in Open as SupportProcedures; when it is false the
      // empty template comes back.
      if (SupportProcedureParameters)
      {
        DataTable schemaTable;

        try
        {
          // The restriction order here differs from the other collections. The schema argument
          // (or the catalog when no schema is given) sits in the second slot and the procedure
          // name in the third.
          schemaTable = GetSchemaNatural("Procedure Parameters", new string[] { null, schema ?? catalog, procedure });
        }
        catch (ArgumentException)
        {
          schemaTable = null;
        }

        if (schemaTable != null)
          PrepareProcedureParameters(freshTable, schemaTable);
      }
      return freshTable;
    }

    protected override DataTableEx FetchPrimaryKeys(string catalog, string schema, string table)
    {
      // Same rule as FetchColumns: null before Open and after Close.
      if (getPrimaryKeyStrategy != null)
        return getPrimaryKeyStrategy.GetPrimaryKeys(catalog, schema, table);
      return null;
    }

    protected override DataTableEx FetchSchemes()
    {
      // The template is returned even on failure, so a failing query yields an empty or partly
      // filled list, and the error is not logged.
      DataTableEx result = DataTablesTemplates.CreateSchemes();
      try
      {
        // MySQL databases serve as schemas, so the "Databases" collection supplies the schema
        // list.
        DataTable schemes = GetSchemaNatural("Databases", null);
        ParseSchemes(schemes, result);
        return result;
      }
      catch (Exception)
      {
        return result;
      }
    }

    private void ParseSchemes(DataTable sourceTable, DataTableEx destTable)
    {
      // A null input leaves destTable unchanged.
      if ((sourceTable == null) || (destTable == null))
        return;

      DataRowEx destRow;
      foreach (DataRow sourceRow in sourceTable.Rows)
      {
        // Every source row adds a destination row, even when database_name is missing or DBNull;
        // in that case SCHEMA_NAME stays unset.
        destRow = destTable.NewRow();
        if ((sourceTable.Columns.Contains("database_name")) && (!DBNull.Value.Equals(sourceRow["database_name"])))
          destRow["SCHEMA_NAME"] = sourceRow["database_name"];
        destTable.Rows.Add(destRow);
      }
    }

    protected override DataTableEx FetchTables(string catalog, string schema)
    {
      // Tables and views go into one result; the catalog argument is not used, and each
      // restriction array has null in the catalog slot and the schema in the second slot.
      DataTableEx result = DataTablesTemplates.CreateTables();
      DataTable schemaTable;
      try
      {
        // Read pure tables
        schemaTable = GetSchemaNatural("Tables", new string[] { null, schema });
        ParseTables(schemaTable, result);

        // Read views
        schemaTable = GetSchemaNatural("Views", new string[] { null, schema });
        // Views are appended after tables; if the views query throws, the tables already parsed
        // are still returned and the error is logged.
        ParseView(schemaTable, result);

        return result;
      }
      catch (Exception ex)
      {
        Logger.WriteError(0, ex);
        return result;
      }
    }

    private void ParseTables(DataTable sourceTable, DataTableEx destTable)
    {
      if ((sourceTable == null) || (destTable == null))
        return;

      bool okToStore;
      DataRowEx destRow;
      foreach (DataRow sourceRow in sourceTable.Rows)
      {
        // Rows without a TABLE_NAME are skipped; every other field is optional.
        okToStore = sourceTable.Columns.Contains("TABLE_NAME")
                    && !DBNull.Value.Equals(sourceRow["TABLE_NAME"]);
        if (okToStore)
        {
          destRow = destTable.NewRow();

          if (sourceTable.Columns.Contains("TABLE_SCHEMA") && (!DBNull.Value.Equals(sourceRow["TABLE_SCHEMA"])))
            destRow["SCHEMA_NAME"] = sourceRow["TABLE_SCHEMA"];
          destRow["TABLE_NAME"] = sourceRow["TABLE_NAME"];
          if (sourceTable.Columns.Contains("TABLE_TYPE") && (!DBNull.Value.Equals(sourceRow["TABLE_TYPE"])))
          {
            // Only the exact value "BASE TABLE" counts as a user table; any other non-null type is
            // marked SystemTable, and a missing or DBNull type defaults to Table.
            if (string.Equals((string)sourceRow["TABLE_TYPE"], "BASE TABLE"))
              destRow["TABLE_TYPE"] = ElrinexTableTypes.Table;
            else
              destRow["TABLE_TYPE"] = ElrinexTableTypes.SystemTable;
          }
          else
            destRow["TABLE_TYPE"] = ElrinexTableTypes.Table;
          // The table comment becomes DESCRIPTION only when it is present.
          if (sourceTable.Columns.Contains("TABLE_COMMENT") && (!DBNull.Value.Equals(sourceRow["TABLE_COMMENT"])))
            destRow["DESCRIPTION"] = sourceRow["TABLE_COMMENT"];
          destTable.Rows.Add(destRow);
        }
      }
    }

    private void ParseView(DataTable sourceTable, DataTableEx destTable)
    {
      if ((sourceTable == null) || (destTable == null))
        return;

      bool okToStore;
      DataRowEx destRow;
      foreach (DataRow sourceRow in sourceTable.Rows)
      {
        okToStore = sourceTable.Columns.Contains("TABLE_NAME")
                    && !DBNull.Value.Equals(sourceRow["TABLE_NAME"]);
        if (okToStore)
        {
          destRow = destTable.NewRow();

          if (sourceTable.Columns.Contains("TABLE_SCHEMA") && (!DBNull.Value.Equals(sourceRow["TABLE_SCHEMA"])))
            destRow["SCHEMA_NAME"] = sourceRow["TABLE_SCHEMA"];
          destRow["TABLE_NAME"] = sourceRow["TABLE_NAME"];
          // Every row from the views collection is marked View, with no type check and no
          // description.
          destRow["TABLE_TYPE"] = ElrinexTableTypes.View;
          destTable.Rows.Add(destRow);
        }
      }
    }

    protected override ELRINEX.Strategy.IStrategyFactory InstanceStrategyFactory()
    {
      // A new factory object is returned on each call.
      return new ELRINEX.MySqlNative.Strategy.MySqlNativeStrategyFactory();
    }

    #endregion Public methods. Operations

    #region Parsers

    #region Get structure.

    public override DataTableEx GetTables(string catalog, string schema)
    {
      // Only null falls back to Schema; an explicit empty string stays empty.
      string useSchema = schema ?? Schema;

      // Without a schema this returns an empty template instead of querying; for example, schema
      // null while the connection has no current database gives zero rows.
      if (string.IsNullOrEmpty(useSchema))
        return DataTablesTemplates.CreateTables();

      return base.GetTables(catalog, useSchema);
    }

    /// <summary>
    /// Copies column metadata into destTable, deriving the type fields from the DataTypes row whose
    /// TypeName matches DATA_TYPE.
    /// </summary>
    protected virtual void PrepareColumns(DataTableEx destTable, DataTable sourceTable)
    {
      if ((destTable == null) || (sourceTable == null))
        return;

      bool exists =
        (sourceTable.Columns.Contains("TABLE_SCHEMA")) &&
        (sourceTable.Columns.Contains("TABLE_NAME")) &&
        (sourceTable.Columns.Contains("COLUMN_NAME")) &&
        (sourceTable.Columns.Contains("ORDINAL_POSITION")) &&
        (sourceTable.Columns.Contains("IS_NULLABLE")) &&
        (sourceTable.Columns.Contains("DATA_TYPE")) &&
        (sourceTable.Columns.Contains("CHARACTER_MAXIMUM_LENGTH")) &&
        (sourceTable.Columns.Contains("NUMERIC_PRECISION")) &&
        (sourceTable.Columns.Contains("NUMERIC_SCALE"));
      // If any of the nine required columns is missing, nothing is copied.
      if (!exists)
        return;

      DataRowEx destRow;
      DataRowEx dataTypeInformation;
      int providerType;

      bool okToStore;
      foreach (DataRow sourceRow in sourceTable.Rows)
      {
        okToStore =
          (!DBNull.Value.Equals(sourceRow["TABLE_SCHEMA"])) &&
          (!DBNull.Value.Equals(sourceRow["TABLE_NAME"])) &&
          (!DBNull.Value.Equals(sourceRow["COLUMN_NAME"]));
        // A row needs schema, table and column names; every other field is filled only when it is
        // not DBNull.
        if (okToStore)
        {
          // Any exception while filling a row, such as a missing COLUMN_DEFAULT or COLUMN_COMMENT
          // column or a failed cast, is logged, and only that row is dropped.
          try
          {
            destRow = destTable.NewRow();

            destRow["SCHEMA_NAME"] = sourceRow["TABLE_SCHEMA"];
            destRow["TABLE_NAME"] = sourceRow["TABLE_NAME"];
            destRow["COLUMN_NAME"] = sourceRow["COLUMN_NAME"];
            if (!DBNull.Value.Equals(sourceRow["ORDINAL_POSITION"]))
              destRow["ORDINAL_POSITION"] = Convert.ToUInt64(sourceRow["ORDINAL_POSITION"]);
            if (!DBNull.Value.Equals(sourceRow["IS_NULLABLE"]))
              destRow["IS_NULLABLE"] = ParseMySqlBool((string)sourceRow["IS_NULLABLE"]);
            if (!DBNull.Value.Equals(sourceRow["COLUMN_DEFAULT"]))
              destRow["DEFAULT_VALUE"] = sourceRow["COLUMN_DEFAULT"];
            if (!DBNull.Value.Equals(sourceRow["COLUMN_COMMENT"]))
              destRow["DESCRIPTION"] = sourceRow["COLUMN_COMMENT"];

            #region Table specific parts: get field data type.

            if (!DBNull.Value.Equals(sourceRow["DATA_TYPE"]))
            {
              // The lookup ignores case; while DataTypes is not loaded it returns null and the
              // else branch below applies.
              dataTypeInformation = GetDataTypeInformation((string)sourceRow["DATA_TYPE"]);
              if (dataTypeInformation != null)
              {
                providerType = Convert.ToInt32(dataTypeInformation["ProviderDbType"]);

                // Example: a "varchar" column whose type row has a VarChar ProviderDbType and
                // IsLong false gets DBTYPE_BSTR and CCText, and the switch below then fills
                // MAX_LENGTH from CHARACTER_MAXIMUM_LENGTH.
                destRow["DATA_TYPE"] = ToOleDbTypes(providerType);
                destRow["CCS_TYPE"] = ToSimpleType(providerType, (bool)dataTypeInformation["IsLong"]);
                // Type.GetType resolves the type-name string held in the DataType cell and returns
                // null for a name it cannot resolve.
                destRow["NATIVE_TYPE"] = Type.GetType((string)dataTypeInformation["DataType"]);

                // The simple type just stored decides which size fields apply; simple types not
                // listed get none.
                switch ((ElrinexSimpleTypes)destRow["CCS_TYPE"])
                {
                  case ElrinexSimpleTypes.CCInteger:
                    {
                      if (!DBNull.Value.Equals(sourceRow["NUMERIC_PRECISION"]))
                        destRow["NUMERIC_PRECISION"] = Convert.ToInt32(sourceRow["NUMERIC_PRECISION"]);
                      break;
                    }
                  case ElrinexSimpleTypes.CCFloat:
                  case ElrinexSimpleTypes.CCSingle:
                    {
                      if (!DBNull.Value.Equals(sourceRow["NUMERIC_PRECISION"]))
                        destRow["NUMERIC_PRECISION"] = Convert.ToInt32(sourceRow["NUMERIC_PRECISION"]);
                      if (!DBNull.Value.Equals(sourceRow["NUMERIC_SCALE"]))
                        destRow["NUMERIC_SCALE"] = Convert.ToInt32(sourceRow["NUMERIC_SCALE"]);
                      break;
                    }
                  case ElrinexSimpleTypes.CCText:
                  case ElrinexSimpleTypes.CCMemo:
                    {
                      if (!DBNull.Value.Equals(sourceRow["CHARACTER_MAXIMUM_LENGTH"]))
                        destRow["MAX_LENGTH"] = Convert.ToInt64(sourceRow["CHARACTER_MAXIMUM_LENGTH"]);
                      break;
                    }
                  case ElrinexSimpleTypes.CCDateTime:
                  case ElrinexSimpleTypes.CCDate:
                  case ElrinexSimpleTypes.CCTime:
                    {
                      // A date or time column without NUMERIC_PRECISION gets DateTimeDefaultSize,
                      // which is 19.
                      if (!DBNull.Value.Equals(sourceRow["NUMERIC_PRECISION"]))
                        destRow["DATE_TIME_PRECISION"] = Convert.ToInt64(sourceRow["NUMERIC_PRECISION"]);
                      else
                        destRow["DATE_TIME_PRECISION"] = DateTimeDefaultSize;
                      break;
                    }
                  case ElrinexSimpleTypes.CCBoolean:
                    {
                      // Boolean columns get a fixed precision of 1.
                      destRow["NUMERIC_PRECISION"] = 1;
                      break;
                    }
                }
              }
              else
              {
                // A DATA_TYPE with no matching row is stored as a variant memo holding bytes.
                destRow["DATA_TYPE"] = DBTYPEENUM.DBTYPE_VARIANT;
                destRow["CCS_TYPE"] = ElrinexSimpleTypes.CCMemo;
                destRow["NATIVE_TYPE"] = typeof(byte[]);
              }
            }

            #endregion Table specific parts: get field data type.

            destTable.Rows.Add(destRow);
          }
          catch (Exception ex)
          {
            Logger.WriteError(0, ex);
          }
        }
      }
    }

    private DataRowEx GetDataTypeInformation(string datatype)
    {
      // An empty name, or DataTypes not yet loaded, gives null.
      if (string.IsNullOrEmpty(datatype))
        return null;

      if (DataTypes == null)
        return null;

      foreach (DataRowEx row in DataTypes.Rows)
      {
        // The first row whose TypeName equals the name, ignoring case, wins; later rows with the
        // same name are never seen.
        if (datatype.Equals((string)row["TypeName"], StringComparison.OrdinalIgnoreCase))
        {
          return row;
        }
      }
      return null;
    }



    #region Conversion procedure

    /// <summary>
    /// The code comes from a DataTypes ProviderDbType value; any value not listed, or not a
    /// MySqlDbType at all, gives DBTYPE_VARIANT.
    /// </summary>
    public DBTYPEENUM ToOleDbTypes(int providerType)
    {
      switch ((MySqlDbType)providerType)
      {
        case MySqlDbType.Bit: return DBTYPEENUM.DBTYPE_BOOL;
        // Blob, set, geometry and binary types all map to DBTYPE_ARRAY.
        case MySqlDbType.Blob: return DBTYPEENUM.DBTYPE_ARRAY;
        case MySqlDbType.Byte: return DBTYPEENUM.DBTYPE_I1;
        case MySqlDbType.VarString: return DBTYPEENUM.DBTYPE_BSTR;
        case MySqlDbType.VarChar: return DBTYPEENUM.DBTYPE_BSTR;
        case MySqlDbType.Date: return DBTYPEENUM.DBTYPE_DATE;
        case MySqlDbType.DateTime: return DBTYPEENUM.DBTYPE_DBTIMESTAMP;
        case MySqlDbType.Time: return DBTYPEENUM.DBTYPE_DBTIME;
        case MySqlDbType.Timestamp: return DBTYPEENUM.DBTYPE_DBTIMESTAMP;
        case MySqlDbType.Decimal:
        case MySqlDbType.NewDecimal: return DBTYPEENUM.DBTYPE_DECIMAL;
        case MySqlDbType.Double: return DBTYPEENUM.DBTYPE_R8;
        case MySqlDbType.Int16: return DBTYPEENUM.DBTYPE_I2;
        case MySqlDbType.Float: return DBTYPEENUM.DBTYPE_R4;
        case MySqlDbType.Guid: return DBTYPEENUM.DBTYPE_GUID;
        // Enum values are text labels, so Enum is mapped as a string.
        case MySqlDbType.Enum: return DBTYPEENUM.DBTYPE_BSTR;
        // 24-bit integers widen to the 32-bit types, I4 and UI4.
        case MySqlDbType.Int24: return DBTYPEENUM.DBTYPE_I4;
        case MySqlDbType.Int32: return DBTYPEENUM.DBTYPE_I4;
        case MySqlDbType.Int64: return DBTYPEENUM.DBTYPE_I8;
        case MySqlDbType.Newdate: return DBTYPEENUM.DBTYPE_DATE;
        case MySqlDbType.Set: return DBTYPEENUM.DBTYPE_ARRAY;
        case MySqlDbType.String: return DBTYPEENUM.DBTYPE_BSTR;
        case MySqlDbType.TinyBlob: return DBTYPEENUM.DBTYPE_ARRAY;
        case MySqlDbType.MediumBlob: return DBTYPEENUM.DBTYPE_ARRAY;
        case MySqlDbType.LongBlob: return DBTYPEENUM.DBTYPE_ARRAY;
        case MySqlDbType.Geometry: return DBTYPEENUM.DBTYPE_ARRAY;
        case MySqlDbType.UByte: return DBTYPEENUM.DBTYPE_UI1;
        case MySqlDbType.UInt16: return DBTYPEENUM.DBTYPE_UI2;
        case MySqlDbType.UInt24: return DBTYPEENUM.DBTYPE_UI4;
        case MySqlDbType.UInt32: return DBTYPEENUM.DBTYPE_UI4;
        case MySqlDbType.UInt64: return DBTYPEENUM.DBTYPE_UI8;
        case MySqlDbType.Binary: return DBTYPEENUM.DBTYPE_ARRAY;
        case MySqlDbType.VarBinary: return DBTYPEENUM.DBTYPE_ARRAY;
        case MySqlDbType.TinyText: return DBTYPEENUM.DBTYPE_BSTR;
        case MySqlDbType.MediumText: return DBTYPEENUM.DBTYPE_BSTR;
        case MySqlDbType.LongText: return DBTYPEENUM.DBTYPE_BSTR;
        case MySqlDbType.Text: return DBTYPEENUM.DBTYPE_BSTR;
        // Year maps to DBTYPE_DBDATE, while Date and Newdate map to DBTYPE_DATE.
        case MySqlDbType.Year: return DBTYPEENUM.DBTYPE_DBDATE;
        default: return DBTYPEENUM.DBTYPE_VARIANT;
      }
    }

    /// <summary>
    /// PrepareColumns uses this map rather than ConvertToSimpleType. Here the string group depends
    /// on the IsLong flag instead of a size, Guid gives CCText rather than CCMemo, and Newdate
    /// gives CCDate rather than CCDateTime.
    /// </summary>
    public ElrinexSimpleTypes ToSimpleType(int providerType, bool isLong)
    {
      switch ((MySqlDbType)providerType)
      {
        case MySqlDbType.Bit: return ElrinexSimpleTypes.CCBoolean;
        case MySqlDbType.Byte: return ElrinexSimpleTypes.CCInteger;
        case MySqlDbType.VarString:
        case MySqlDbType.VarChar:
        case MySqlDbType.String:
        case MySqlDbType.TinyText:
        case MySqlDbType.MediumText:
        // A text type whose DataTypes row has IsLong true becomes CCMemo; with IsLong false it
        // becomes CCText.
        case MySqlDbType.Text: return isLong ? ElrinexSimpleTypes.CCMemo : ElrinexSimpleTypes.CCText;
        // LongText is always CCMemo, whatever isLong says.
        case MySqlDbType.LongText: return ElrinexSimpleTypes.CCMemo;
        case MySqlDbType.Date: return ElrinexSimpleTypes.CCDate;
        case MySqlDbType.Year: return ElrinexSimpleTypes.CCDate;
        case MySqlDbType.Newdate: return ElrinexSimpleTypes.CCDate;
        case MySqlDbType.Time: return ElrinexSimpleTypes.CCDateTime;
        case MySqlDbType.DateTime: return ElrinexSimpleTypes.CCDateTime;
        case MySqlDbType.Timestamp: return ElrinexSimpleTypes.CCDateTime;
        case MySqlDbType.Decimal:
        case MySqlDbType.NewDecimal: return ElrinexSimpleTypes.CCFloat;
        case MySqlDbType.Double: return ElrinexSimpleTypes.CCFloat;
        case MySqlDbType.Float: return ElrinexSimpleTypes.CCFloat;
        case MySqlDbType.Guid: return ElrinexSimpleTypes.CCText;
        case MySqlDbType.Enum: return ElrinexSimpleTypes.CCText;
        case MySqlDbType.Int16: return ElrinexSimpleTypes.CCInteger;
        case MySqlDbType.Int24:
        case MySqlDbType.Int32: return ElrinexSimpleTypes.CCInteger;
        case MySqlDbType.Int64: return ElrinexSimpleTypes.CCInteger;
        case MySqlDbType.UByte: return ElrinexSimpleTypes.CCInteger;
        case MySqlDbType.UInt16: return ElrinexSimpleTypes.CCInteger;
        case MySqlDbType.UInt24: return ElrinexSimpleTypes.CCInteger;
        case MySqlDbType.UInt32: return ElrinexSimpleTypes.CCInteger;
        case MySqlDbType.UInt64: return ElrinexSimpleTypes.CCInteger;
        // Blob, binary, set and geometry types are not listed, so they fall through to CCMemo.
        default: return ElrinexSimpleTypes.CCMemo;
      }
    }

    #endregion Conversion procedure

    private bool ParseMySqlBool(string value)
    {
      if (string.IsNullOrEmpty(value))
        return false;
      // Only "YES" in any letter case is true; "NO", null, empty or any other text gives false.
      return (value.Equals("YES", StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// Transfer structure information  to internal buffer
    /// </summary>
    /// <param name="result"></param>
    /// <param name="buffer"></param>
    private void PrepareViewColumns(DataTableEx result, DataTable buffer)
    {
      // Views reuse the column parsing of tables, so the same nine required columns apply.
      PrepareColumns(result, buffer);
    }

    private void PrepareViews(DataTableEx result, DataTable buffer)
    {
      // Nothing happens when either table is null.
      if (result != null && buffer != null)
      {
        string value;
        int countOfUnnamedFields = 0;

        foreach (DataRow row in buffer.Rows)
        {
          DataRowEx newRow = result.NewRow();

          // TABLE_SCHEMA is stored as CATALOG_NAME, and only when SupportCatalogs is true.
          if (SupportCatalogs && buffer.Columns.Contains("TABLE_SCHEMA") && (row["TABLE_SCHEMA"] != DBNull.Value))
          {
            value = (string)row["TABLE_SCHEMA"];
            newRow["CATALOG_NAME"] = value;
          }

          if (buffer.Columns.Contains("TABLE_NAME") && (row["TABLE_NAME"] != DBNull.Value))
          {
            value = (string)row["TABLE_NAME"];
            newRow["TABLE_NAME"] = value;
          }
          else
          {
            // Unnamed rows get generated names in order, and the counter advances only for them,
            // so rows named null, "v1", null become "table0", "v1", "table1".
            newRow["TABLE_NAME"] = ("table" + countOfUnnamedFields.ToString());
            ++countOfUnnamedFields;
          }

          newRow["TABLE_TYPE"] = ElrinexTableTypes.View;
          result.Rows.Add(newRow);
        }
      }
    }

    private void PrepareProcedures(DataTableEx destTable, DataTable sourceTable)
    {
      if ((destTable == null) || (sourceTable == null))
        return;

      // All four routine columns must exist, or nothing is copied.
      bool exists =
        (sourceTable.Columns.Contains("ROUTINE_SCHEMA")) &&
        (sourceTable.Columns.Contains("ROUTINE_NAME")) &&
        (sourceTable.Columns.Contains("ROUTINE_TYPE")) &&
        (sourceTable.Columns.Contains("ROUTINE_COMMENT"));
      if (!exists)
        return;

      bool okToStore;
      DataRowEx destRow;
      foreach (DataRow sourceRow in sourceTable.Rows)
      {
        // ROUTINE_COMMENT may be DBNull; the other three must hold values for a row to be kept.
        okToStore =
          (!DBNull.Value.Equals(sourceRow["ROUTINE_SCHEMA"])) &&
          (!DBNull.Value.Equals(sourceRow["ROUTINE_NAME"])) &&
          (!DBNull.Value.Equals(sourceRow["ROUTINE_TYPE"]));
        if (okToStore)
        {
          destRow = destTable.NewRow();

          destRow["SCHEMA_NAME"] = sourceRow["ROUTINE_SCHEMA"];
          destRow["PROCEDURE_NAME"] = sourceRow["ROUTINE_NAME"];
          // The routine type is copied as the server reports it, without conversion.
          destRow["PROCEDURE_TYPE"] = sourceRow["ROUTINE_TYPE"];
          if (!DBNull.Value.Equals(sourceRow["ROUTINE_COMMENT"]))
            destRow["DESCRIPTION"] = sourceRow["ROUTINE_COMMENT"];

          destTable.Rows.Add(destRow);
        }
      }
    }

    private void PrepareProcedureParameters(DataTableEx procedureParameters, DataTable buffer)
    {
      // Unlike the other Prepare methods, a null input throws instead of returning silently.
      if (procedureParameters == null)
        throw new ArgumentNullException("procedureParameters");

      if (buffer == null)
        throw new ArgumentNullException("buffer");

      string procedureName, paramName, schema;
      MySqlDbType dtype;
      ElrinexProcParamTypes simpleType;

      // Without the SPECIFIC_NAME and PARAMETER_NAME columns the result stays empty, and rows
      // lacking either value are skipped.
      if (buffer.Columns.Contains("SPECIFIC_NAME") &&
        buffer.Columns.Contains("PARAMETER_NAME"))
      {
        foreach (DataRow row in buffer.Rows)
        {
          if ((row["SPECIFIC_NAME"] != DBNull.Value) &&
            (row["PARAMETER_NAME"] != DBNull.Value))
          {
            DataRowEx prow = procedureParameters.NewRow();
            procedureName = (string)row["SPECIFIC_NAME"];
            paramName = (string)row["PARAMETER_NAME"];
            prow["PROCEDURE_NAME"] = procedureName;
            prow["PROC_PARAMETER_NAME"] = paramName;

            // The schema is set only when SPECIFIC_SCHEMA holds a value.
            if ((row["SPECIFIC_SCHEMA"] != DBNull.Value) &&
                (row["SPECIFIC_SCHEMA"] != DBNull.Value))
            {
              schema = (string)row["SPECIFIC_SCHEMA"];
              prow["SCHEMA_NAME"] = schema;
            }

            if (buffer.Columns.Contains("ORDINAL_POSITION") &&
              (row["ORDINAL_POSITION"] != DBNull.Value))
              prow["ORDINAL_POSITION"] = Convert.ToInt64(row["ORDINAL_POSITION"]);

            if (buffer.Columns.Contains("DATA_TYPE") &&
              (row["DATA_TYPE"] != DBNull.Value))
            {
              // The type name goes through DataTypes to a MySqlDbType and then to a parameter
              // type; "integer" resolves through the "INT" row, and a name not found gives Binary
              // and therefore RecordSet.
              dtype = ConvertToMySqlType((string)row["DATA_TYPE"]);
              simpleType = ConvertToProcParamType(dtype);
              prow["DATA_TYPE"] = TypeConverter.ToDbType(dtype);
              prow["CCS_TYPE"] = simpleType;
            }

            if (buffer.Columns.Contains("CHARACTER_MAXIMUM_LENGTH") &&
              (row["CHARACTER_MAXIMUM_LENGTH"] != DBNull.Value))
            {
              prow["MAX_LENGTH"] = Convert.ToInt64(row["CHARACTER_MAXIMUM_LENGTH"]);
            }

            // This is assigned after CHARACTER_MAXIMUM_LENGTH, so when both are present the octet
            // length wins: a character length of 10 with an octet length of 40 ends as MAX_LENGTH
            // 40.
            if (buffer.Columns.Contains("CHARACTER_OCTET_LENGTH") &&
              (row["CHARACTER_OCTET_LENGTH"] != DBNull.Value))
            {
              prow["MAX_LENGTH"] = Convert.ToInt64(row["CHARACTER_OCTET_LENGTH"]);
            }

            if (buffer.Columns.Contains("NUMERIC_PRECISION") &&
              (row["NUMERIC_PRECISION"] != DBNull.Value))
                prow["NUMERIC_PRECISION"] = Convert.ToInt64(row["NUMERIC_PRECISION"]);

            // NUMERIC_SCALE is copied without conversion, unlike precision, which goes through
            // Convert.ToInt64.
            if (buffer.Columns.Contains("NUMERIC_SCALE") &&
              (row["NUMERIC_SCALE"] != DBNull.Value))
              prow["NUMERIC_SCALE"] = row["NUMERIC_SCALE"];

            if (buffer.Columns.Contains("PARAMETER_MODE") &&
              (row["PARAMETER_MODE"] != DBNull.Value))
            {
              // Only the exact modes "IN" and "OUT" are recognised; any other mode is stored as
              // Unknown.
              prow["PROC_PARAMETER_DIRECTION"] = ConvertParameterDirection((string)row["PARAMETER_MODE"]);
            }
            procedureParameters.Rows.Add(prow);
          }
        }
      }
    }



    #endregion Get structure.

    #region Get data

    #region Get structure. ForeignKeys

    private void PrepareForeignKeys(DataTableEx destTable, DataTable sourceTable)
    {
      if ((destTable == null) || (sourceTable == null))
        return;

      // Unlike other providers MySQL\.NET provider gives all required information
      // in one table, so here we must check all that information
      bool exists =
        (sourceTable.Columns.Contains("REFERENCED_TABLE_SCHEMA")) &&
        (sourceTable.Columns.Contains("REFERENCED_TABLE_NAME")) &&
        (sourceTable.Columns.Contains("REFERENCED_COLUMN_NAME")) &&
        (sourceTable.Columns.Contains("CONSTRAINT_NAME")) &&
        (sourceTable.Columns.Contains("TABLE_SCHEMA")) &&
        (sourceTable.Columns.Contains("TABLE_NAME")) &&
        (sourceTable.Columns.Contains("COLUMN_NAME"));
      if (!exists)
        return;

      bool okToStore;
      DataRowEx destRow;
      foreach (DataRow sourceRow in sourceTable.Rows)
      {
        // All six name columns must hold values; the constraint name is checked in a second step.
        okToStore =
          (!DBNull.Value.Equals(sourceRow["REFERENCED_TABLE_SCHEMA"])) &&
          (!DBNull.Value.Equals(sourceRow["REFERENCED_TABLE_NAME"])) &&
          (!DBNull.Value.Equals(sourceRow["REFERENCED_COLUMN_NAME"])) &&
          (!DBNull.Value.Equals(sourceRow["TABLE_SCHEMA"])) &&
          (!DBNull.Value.Equals(sourceRow["TABLE_NAME"])) &&
          (!DBNull.Value.Equals(sourceRow["COLUMN_NAME"]));
        if (okToStore)
        {
          okToStore = (!DBNull.Value.Equals(sourceRow["CONSTRAINT_NAME"]));
        }
        if (!okToStore)
          continue;

        destRow = destTable.NewRow();
        // A failure while filling the row is logged, and only that row is skipped.
        try
        {
          // The referenced side becomes the PK_ fields and the referencing side the FK_ fields.
          // Each source row gives one row, so a key that the source lists over several rows
          // appears several times with the same KEY_NAME.
          destRow["PK_TABLE_SCHEMA"] = sourceRow["REFERENCED_TABLE_SCHEMA"];
          destRow["PK_TABLE_NAME"] = sourceRow["REFERENCED_TABLE_NAME"];
          destRow["PK_COLUMN_NAME"] = sourceRow["REFERENCED_COLUMN_NAME"];
          destRow["FK_TABLE_SCHEMA"] = sourceRow["TABLE_SCHEMA"];
          destRow["FK_TABLE_NAME"] = sourceRow["TABLE_NAME"];
          destRow["FK_COLUMN_NAME"] = sourceRow["COLUMN_NAME"];
          destRow["KEY_NAME"] = sourceRow["CONSTRAINT_NAME"];
        }
        catch (Exception ex)
        {
          Logger.WriteError(0, ex);
          continue;
        }
        destTable.Rows.Add(destRow);
      }
    }

    #endregion Get structure. ForeignKeys

    #endregion Get data
    #endregion Parsers
  }
}
