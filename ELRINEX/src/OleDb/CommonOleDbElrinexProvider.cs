using System;
using System.Data;
using System.Data.OleDb;
using System.Data.Common;
using ELRINEX.Strategy;
using ELRINEX.OleDb.Strategy;
using ELRINEX.OleDb.Metadata;
using ELRINEX.Common;

namespace ELRINEX.OleDb
{
    /// <summary>
    /// Общий класс работы с СУБД через OleDb.
    /// </summary>
    internal class CommonOleDbElrinexProvider : CommonElrinexProvider
    {
        #region Внутренние константы и переменные.

        /// <summary>Имя коллекции <c>Каталогов</c> системного словаря базы данных.</summary>
        const string COLLECTION_CATALOG = "Catalogs";

        /// <summary>Имя коллекции <c>Таблиц</c> системного словаря базы данных.</summary>
        const string COLLECTION_TABLE = "Tables";

        /// <summary>Имя коллекции <c>Колонок</c> системного словаря базы данных.</summary>
        const string COLLECTION_COLUMNS = "Columns";

        /// <summary>Имя коллекции <c>Служебных слов</c> системного словаря базы данных.</summary>
        const string COLLECTION_RESERVED_WORDS = "ReservedWords";

        /// <summary>Имя коллекции <c>Индексов</c> системного словаря базы данных.</summary>
        const string COLLECTION_INDEXES = "Indexes";

        /// <summary>Имя коллекции <c>Процедур</c> системного словаря базы данных.</summary>
        const string COLLECTION_PROCEDURES = "Procedures";

        /// <summary>Имя коллекции <c>Параметров процедур</c> системного словаря базы данных.</summary>
        const string COLLECTION_PROCEDURE_PARAMETERS = "ProcedureParameters";

        /// <summary>Имя коллекции <c>Описания источника данных</c> системного словаря базы данных.</summary>
        const string COLLECTION_DATA_SOURCE_INFORMATION = "DataSourceInformation";

        /// <summary>Имя коллекции <c>Типов данных</c> системного словаря базы данных.</summary>
        const string COLLECTION_DATATYPES = "datatypes";

        /// <summary>Имя поля таблицы, содержащий тип таблицы <c>Обычная таблица</c>.</summary>
        const string TYPE_TABLE = "TABLE";

        /// <summary>Имя поля таблицы, содержащий тип таблицы <c>Вью</c>.</summary>
        const string TYPE_VIEW = "VIEW";

        /// <summary>Имя поля таблицы, содержащий тип таблицы <c>Вью системного словаря базы данных</c>.</summary>
        const string TYPE_SYSTEM_VIEW = "SYSTEM VIEW";

        /// <summary>Имя поля таблицы, содержащий тип таблицы <c>Таблица системного словаря</c>.</summary>
        const string TYPE_SYSTEM_TABLE = "SYSTEM TABLE";

        /// <summary>Имя поля таблицы, содержащий тип таблицы <c>Синоним</c>.</summary>
        const string TYPE_SYNONYM = "SYNONYM";

        /// <summary>Неопределенное имя таблицы. Таблица с таким именем возвращается если в базе
        /// данных нет определенной таблицы.</summary>
        const string UNDEFINED_TABLE_NAME = "table";

        /// <summary>Неопределенное имя поля. Поле с таким именем
        /// возвращается если в базе данных нет определенной колонки.</summary>
        const string UNDEFINED_COLUMN_NAME = "field";

        /// <summary>Неопределенное имя источника данных. Используется для
        /// обозначения структуру одного источника данных.</summary>
        const string UNDEFINED_CATALOG = "catalog";

        /// <summary>Неопределенное имя схемы данных. Используется для
        /// обозначения структуру одной схемы данных.</summary>
        const string UNDEFINED_SCHEMA = "schema";

        #endregion

        #region Внутренние колонки.

        /// <summary>Колонка таблицы, содержащая имя источника данных, в котором определена
        /// данная таблица.</summary>
        const string COLUMN_TABLE_CATALOG = "TABLE_CATALOG";

        /// <summary>Колонка таблицы, содержащая имя схемы, в которой определена
        /// данная таблица.</summary>
        const string COLUMN_TABLE_SCHEMA = "TABLE_SCHEMA";

        /// <summary>Колонка таблицы, содержащая имя таблицы.</summary>
        const string COLUMN_TABLE_NAME = "TABLE_NAME";

        /// <summary>Колонка таблицы, содержащая имя колонки таблицы.</summary>
        const string COLUMN_NAME = "COLUMN_NAME";

        /// <summary>Колонка таблицы, 
        /// содержащая целочисленный номер колонки, упорядоченной с
        /// колонкой первичного ключа (начинается с 1).</summary>
        const string COLUMN_ORDINAL_POSITION = "ORDINAL_POSITION";

        /// <summary>Колонка таблицы, содержащая
        /// значение по умолчанию для колонки или <c>NULL</c>.</summary>
        const string COLUMN_COLUMN_DEFAULT = "COLUMN_DEFAULT";

        /// <summary>Колонка таблицы, в которой установлено TRUE, если колонка имеет
        /// значение по умолчанию, и FALSE, если колонка имеет символ NULL.</summary>
        const string COLUMN_HAS_DEFAULT = "COLUMN_HASDEFAULT";

        /// <summary>Колонка таблицы, содержащая true или false,
        /// в зависимости от того, допускает колонка NULL.</summary>
        const string COLUMN_IS_NULLABLE = "IS_NULLABLE";

        /// <summary>Колонка таблицы, содержащая тип данных колонки INT для числовых данных.</summary>
        const string COLUMN_DATA_TYPE = "DATA_TYPE";

        /// <summary>Колонка таблицы, содержащая количество символов
        /// в строковом значении или двоичных данных в текстовом поле.</summary>
        const string COLUMN_CHARACTER_MAXIMUM_LENGTH = "CHARACTER_MAXIMUM_LENGTH";

        /// <summary>Колонка таблицы, содержащая максимальный размер, в байтах, строкового значения.</summary>
        const string COLUMN_CHARACTER_OCTET_LENGTH = "CHARACTER_OCTET_LENGTH";

        /// <summary>Колонка представления схемы INFORMATION_SCHEMA, для определения метаданных таблицы,
        /// содержащая точность числового значения.</summary>
        const string COLUMN_NUMERIC_PRECISION = "NUMERIC_PRECISION";

        /// <summary>Колонка таблицы, содержащая количество чисел в дробной части числа.</summary>
        const string COLUMN_NUMERIC_SCALE = "NUMERIC_SCALE";

        /// <summary>Колонка таблицы, отображающая количество знаков в секунде.</summary>
        const string COLUMN_DATETIME_PRECISION = "DATETIME_PRECISION";

        /// <summary>Описание таблицы или атрибута таблицы.</summary>
        const string COLUMN_DESCRIPTION = "DESCRIPTION";

        /// <summary>Имя источника данных</summary>
        const string PK_TABLE_CATALOG = "TABLE_CATALOG";

        /// <summary>Имя схемы данных</summary>
        const string PK_TABLE_SCHEMA = "TABLE_SCHEMA";

        /// <summary>Колонка таблицы, содержащая имя таблицы, в которой определен основной ключ.</summary>
        const string PK_TABLE_NAME = "TABLE_NAME";

        /// <summary>Колонка таблицы, содержащая имя колонки, в которой определен основной ключ.</summary>
        const string PK_COLUMN_NAME = "COLUMN_NAME";

        /// <summary>Колонка таблицы, содержащая ID GUID колонки, в которой определен основной ключ.</summary>
        const string PK_COLUMN_GUID = "COLUMN_GUID";

        /// <summary>Колонка таблицы, содержащая ID PROPID колонки, в которой определен основной ключ.</summary>
        const string PK_COLUMN_PROPID = "COLUMN_PROPID";

        /// <summary>Колонка таблицы, содержащая порядковый номер колонки в основном ключе.</summary>
        const string PK_ORDINAL = "ORDINAL";

        /// <summary>Колонка таблицы, содержащая имя основного ключа.</summary>
        const string PK_NAME = "PK_NAME";

        /// <summary>Колонка таблицы, содержащая имя источника данных, в котором определена данная таблица</summary>
        const string TABLE_CATALOG = "TABLE_CATALOG";

        /// <summary>Колонка таблицы, содержащая имя схемы, в которой определена данная таблица</summary>
        const string TABLE_SCHEMA = "TABLE_SCHEMA";

        /// <summary>Колонка таблицы, содержащая имя колонки таблицы</summary>
        const string TABLE_NAME = "TABLE_NAME";

        /// <summary>Колонка таблицы, содержащая тип таблицы</summary>
        const string TABLE_TYPE = "TABLE_TYPE";

        /// <summary>Колонка таблицы, содержащая описание таблицы или атрибута таблицы.</summary>
        const string TABLE_DESCRIPTION = "DESCRIPTION";

        /// <summary>Колонка таблицы, содержащая наименование провайдера данных</summary>
        const string DSI_DATASOURCE_NAME = "DataSourceProductName";

        /// <summary>Колонка таблицы, содержащая номер версии провайдера данных</summary>
        const string DSI_DATASOURCE_VERSION = "DataSourceProductVersion";
        
        #endregion Внутренние колонки.

        #region Внутренние поля.
        
        /// <summary>Коннекшн OleDb</summary>
        private OleDbConnection _connection;

        /// <summary>
        /// Creates ELRINEX commands bound to this provider and its OleDb connection; built once in the
        /// constructor and returned by CommandFactory and CreateCommandInternal.
        /// </summary>
        private ElrinexCommandFactory commandFactory;
        
        /// <summary>Стратегия для          загрузки источников данных</summary>
        private OleDbGetMetadataStrategy catalogStrategy;
        
        /// <summary>Стратегия для          загрузки схем данных</summary>
        private OleDbGetMetadataStrategy schemaStrategy;
        
        /// <summary>Стратегия для          загрузки таблиц</summary>
        private OleDbGetMetadataStrategy tableStrategy;
        
        /// <summary>Стратегия для          разбора типов данных</summary>
        private OleDbDataTypeStrategy dataTypeParser;
        
        /// <summary>Стратегия для          загрузки полей таблицы</summary>
        private OleDbGetMetadataStrategy columnStrategy;
        
        /// <summary>Стратегия для          загрузки основных ключей таблицы</summary>
        private OleDbGetMetadataStrategy primaryKeyStrategy;

        /// <summary>Стратегия для          загрузки вторичных ключей таблицы</summary>
        private OleDbGetMetadataStrategy foreignKeyStrategy;
        
        /// <summary>Стратегия для          загрузки процедур</summary>
        private OleDbGetMetadataStrategy getProcedureStrategy;
        
        /// <summary>Стратегия для          загрузки параметров процедуры</summary>
        private OleDbGetMetadataStrategy getParameterStrategy;
        
        #endregion Внутренние поля.

        #region Конструкторы/Деструкторы.

        /// <summary>
        /// Создает экземпляр класса
        /// </summary>
        /// <param name="connection"><see cref="OleDbConnection">Объект соединения OleDb</see>.</param>
        /// <param name="connectionName">Имя соединения</param>
        public CommonOleDbElrinexProvider(OleDbConnection connection, string connectionName)
            : base( connectionName)
        {
            _connection = connection;
            // The factory receives NativeConnection, so a subclass that overrides NativeConnection
            // must be able to return it during base construction, before its own fields are set.
            commandFactory = new OleDbElrinexCommandFactory(this, NativeConnection);
        }

        /// <summary>
        /// Создает экземпляр класса
        /// </summary>
        /// <param name="connection"><see cref="OleDbConnection">Объект соединения OleDb</see>.</param>
        /// <param name="connectionName">Имя соединения</param>
        /// <param name="connectionString">строка соединения с базой данных</param>
        public CommonOleDbElrinexProvider(OleDbConnection connection, string connectionName, string connectionString)
            : this(connection, connectionName)
        {
            // Stored only here; Open copies it onto the OleDb connection, so a change after Open
            // takes effect on the next Open.
            ConnectionString = connectionString;
        }

        /// <summary>
        /// Освобождает ресурсы, занятые объектом.
        /// </summary>
        public override void Dispose()
        {
            // The base is disposed before the OleDb connection, so base cleanup can still reach an
            // undisposed connection.
            base.Dispose();
            // The provider owns the connection passed to its constructor and disposes it; callers
            // must not reuse that connection afterwards.
            _connection.Dispose();
        }

        #endregion Конструкторы/Деструкторы.

        #region Общие свойства.

        /// <summary>Собственный коннекшн провайдера.</summary>
        protected override DbConnection Connection
        {
            get
            {
                return NativeConnection;
            }
        }

        internal override ElrinexCommandFactory CommandFactory
        {
            get
            {
                return commandFactory;
            }
        }

        /// <summary>Собственный коннекшн провайдера OleDb.</summary>
        protected virtual OleDbConnection NativeConnection
        {
            get
            {
                return _connection;
            }
        }

        #endregion Общие свойства.

        #region Общие методы.

        public bool ProviderSupportCatalogs
        {
            get
            {
                return SupportCatalogs;
            }
        }

        public bool ProviderSupportSchemes
        {
            get
            {
                return SupportSchemes;
            }
        }

        /// <summary>Открывает соединение с базой данных.</summary>
        public override void Open()
        {
            // The matching stop record is written only at the end of a successful Open; any thrown
            // exception leaves the operation unclosed in the log.
            Logger.WriteStartOperation(0, "CommonOleDbElrinexProvider.Open");

            try
            {
                // The connection string is applied on every Open, so the provider's
                // ConnectionString always overrides whatever the passed connection held.
                _connection.ConnectionString = ConnectionString;
                _connection.Open();
            }
            catch (Exception e)
            {
                Logger.WriteError(0, e);
                // Errors are logged and rethrown unchanged, so callers see the original exception
                // type.
                throw;
            }

            #region Определение типа базы.

            try
            {
                //Получение информации о источнике данных
                DataTable dataSourceInformation = _connection.GetSchema(DbMetaDataCollectionNames.DataSourceInformation);

                // With no rows or missing columns DatabaseType and DbVersion keep their previous
                // values, and the strategy factories fall back to their default (Ansi) branches.
                if (dataSourceInformation != null && dataSourceInformation.Rows.Count > 0)
                {
                    if (dataSourceInformation.Columns.Contains(DbMetaDataColumnNames.DataSourceProductName)
                        && !DBNull.Value.Equals(dataSourceInformation.Rows[0][DbMetaDataColumnNames.DataSourceProductName]))
                    {
                        // ToString is used for the product name, but the version below is cast to
                        // string; a non-string version value would throw InvalidCastException
                        // there.
                        string ProductName = dataSourceInformation.Rows[0][DbMetaDataColumnNames.DataSourceProductName].ToString();

                        DatabaseType = DatabaseCommonTools.DetermineDatabaseType(ProductName);
                    }

                    if (dataSourceInformation.Columns.Contains(DbMetaDataColumnNames.DataSourceProductVersion)
                        && !DBNull.Value.Equals(dataSourceInformation.Rows[0][DbMetaDataColumnNames.DataSourceProductVersion]))
                    {
                        string Version = (string)dataSourceInformation.Rows[0][DbMetaDataColumnNames.DataSourceProductVersion];

                        DbVersion = DatabaseCommonTools.DetermineVersion(Version);
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteError(0, e);
                throw;
            }

            #endregion Определение типа базы.

            #region Чтение служебных слов.

            try
            {
                DataTable reservedWords = _connection.GetSchema(DbMetaDataCollectionNames.ReservedWords);
                if (reservedWords != null)
                {
                    // The array has one slot per row; rows whose word is DBNull leave a null
                    // entry, so consumers must tolerate null elements.
                    ReservedWords = new string[reservedWords.Rows.Count];
                    for (int i = 0; i < reservedWords.Rows.Count; i++)
                    {
                        if (!Convert.IsDBNull(reservedWords.Rows[i][DbMetaDataColumnNames.ReservedWord]))
                        {
                            ReservedWords[i] = Convert.ToString(reservedWords.Rows[i][DbMetaDataColumnNames.ReservedWord]);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteError(0, e);
                throw;
            }

            #endregion Чтение служебных слов.

            #region Загрузка кеша админки.

            try
            {
                // The cache is restored only when a path is set; an empty path skips it without
                // error.
                if (!String.IsNullOrEmpty(CacheXmlPath))
                {
                    RestoreCacheFromFile(CacheXmlPath);
                }
            }
            catch (Exception e)
            {
                Logger.WriteError(0, e);
                throw;
            }

            #endregion Загрузка кеша админки.

            // State must be Open before InitProvider and GetDataTypes, because FetchDataTypes
            // returns null unless State is Open.
            State = ConnectionState.Open;

            // Strategies are chosen from DatabaseType, so this must run after the product
            // detection above.
            InitProvider();

            // Called after InitProvider, which also reads the data types when building
            // dataTypeParser; both calls go through GetDataTypes.
            DataTypes = GetDataTypes();

            #region Проверка Catalog'a.

            if (!String.IsNullOrEmpty(Catalog))
            {
                DataTableEx catalogs = GetCatalogs();
                bool IsFind = false;
                foreach (DataRowEx row in catalogs.Rows)
                {
                    // Comparison is exact and case-sensitive via Object.Equals; a catalog
                    // differing only in case is treated as absent and reset.
                    IsFind = Object.Equals(row["CATALOG_NAME"], Catalog);
                    if (IsFind)
                    {
                        break;
                    }
                }

                // Если Catalog, подключенный к провайдеру из строки соединения не содержится в списке catalog'ов,
                // значит он не верный, и его необходимо обнулить для того, чтобы он был сброшен.
                if (!IsFind)
                {
                    // An unknown catalog from the connection string is cleared rather than raising
                    // an error, so later metadata calls run without that catalog.
                    Catalog = String.Empty;
                }
            }
            #endregion Проверка Catalog'a.

            {
                #region Проверка Schema.

                // Runs after the catalog check, so the schema list is fetched with the catalog
                // possibly already cleared.
                if (!String.IsNullOrEmpty(Schema))
                {
                    DataTableEx schemes = GetSchemes();
                    bool IsFind = false;
                    foreach (DataRowEx row in schemes.Rows)
                    {
                        // Same exact, case-sensitive match as for catalogs, against the
                        // SCHEMA_NAME column.
                        IsFind = Object.Equals(row["SCHEMA_NAME"], Schema);
                        if (IsFind)
                        {
                            break;
                        }
                    }

                    // Если Schema, подключенный к провайдеру из строки соединения не содержится в списке schema,
                    // значит он не верный, и его необходимо обнулить для того, чтобы он был сброшен.
                    if (!IsFind)
                    {
                        Schema = String.Empty;
                    }
                }

                #endregion Проверка Schema.

                Logger.WriteStopOperation(0, "CommonOleDbElrinexProvider.Open");
            }
        }

        private void InitProvider()
        {
            // The base schema and data type strategies are set before the OleDb ones, since the
            // data type strategy below reads the data types through them.
            SetGetSchemaStrategy(new DefaultGetSchemaStrategy());
            SetGetDataTypeStrategy(new DefaultGetDataTypeStrategy());

            // Инициализация объектов работы с метадаными.
            // Инициализация стратегии получения списка Catalogs.
            catalogStrategy = CreateGetCatalogsStrategy();

            // Инициализация стратегии получения списка Schemas.
            schemaStrategy = CreateGetSchemasStrategy();

            // Инициализация стратегии получения списка таблиц.
            tableStrategy = CreateGetTablesStrategy();

            // Инициализация стратегии получения списка типов данных
            dataTypeParser = InstanceDataTypeStrategy(GetDataTypes().UnWrap());

            // Инициализация стратегии получения списка полей таблиц.
            columnStrategy = CreateGetColumnsStrategy();

            // Инициализация стратегии получения списка Primary Keys.
            primaryKeyStrategy = CreateGetPrimaryKeysStrategy();

            // Инициализация стратегии получения списка Foreign Keys.
            foreignKeyStrategy = CreateGetForeignKeysStrategy();

            // Инициализация стратегии получения списка процедур.
            getProcedureStrategy = CreateGetProceduresStrategy();

            // Инициализация стратегии получения списка параметров процедур.
            getParameterStrategy = CreateGetProcedureParametersStrategy();

            // A fresh strategy instance is used only to probe support; the rows are discarded and
            // only non-emptiness is kept.
            OleDbGetMetadataStrategy s = CreateGetCatalogsStrategy();
            DataTableEx catalogs = s.GetMetadata();

            // A provider that returns no catalog rows is treated as not supporting catalogs, and
            // FetchCatalogs then returns an empty template table.
            SupportCatalogs = catalogs != null && catalogs.Rows.Count > 0;

            OleDbGetMetadataStrategy sh = CreateGetSchemasStrategy();
            DataTableEx schemas = sh.GetMetadata();
            // Same rule for schemas: zero rows means schemas are reported as unsupported.
            SupportSchemes = schemas != null && schemas.Rows.Count > 0;
        }

        /// <summary>Закрывает соединение с базой данных.</summary>
        public override void Close()
        {
            // State is set to Closed before closing, so FetchDataTypes already returns null even
            // if Connection.Close throws.
            State = ConnectionState.Closed;
            Connection.Close();

            // Уничтожение стратегии получения списка процедур.
            getProcedureStrategy = null;

            // Уничтожение стратегии получения списка параметров процедур.
            getParameterStrategy = null;

            // Уничтожение стратегии получения списка Foreign Keys.
            foreignKeyStrategy = null;

            // Уничтожение стратегии получения списка Primary Keys.
            primaryKeyStrategy = null;

            // Уничтожение стратегии получения списка атрибутов.
            columnStrategy = null;

            // Уничтожение стратегии получения списка типов данных
            dataTypeParser = null;

            // Уничтожение стратегии получения списка таблиц.
            tableStrategy = null;

            // Уничтожение стратегии получения списка Schemas.
            schemaStrategy = null;

            // Уничтожение стратегии получения списка Catalogs.
            catalogStrategy = null;

            // The strategies are cleared after the connection is closed; afterwards FetchTables,
            // FetchProcedures and FetchProcedureParameters throw InvalidOperationException until
            // the next Open.
            SetGetSchemaStrategy(null);
            SetGetDataTypeStrategy(null);
        }

        /// <summary>
        /// Производит конвертацию типа параметра из типа, который пришел от провайдера OleDb,
        /// в тип параметра ELRINEX.
        /// </summary>
        /// <param name="p">Тип параметра, который пришел от провайдера OleDb.</param>
        /// <returns>Тип данных, в том виде, в котором его ожидает увидеть ELRINEX.</returns>
        private ElrinexProcParamTypes ConvertToProcParamType(int p)
        {
            // Unknown type codes map to Text. Binary maps to RecordSet, Currency to Decimal, and
            // all unsigned integer kinds map to Int.
            switch (p)
            {
                case (int)OleDbType.BSTR:
                    return ElrinexProcParamTypes.Text;
                case (int)OleDbType.BigInt:
                    return ElrinexProcParamTypes.BigInt;
                case (int)OleDbType.Binary:
                    return ElrinexProcParamTypes.RecordSet;
                case (int)OleDbType.Boolean:
                    return ElrinexProcParamTypes.Bit;
                case (int)OleDbType.Char:
                    return ElrinexProcParamTypes.Char;
                case (int)OleDbType.Currency:
                    return ElrinexProcParamTypes.Decimal;
                case (int)OleDbType.Date:
                case (int)OleDbType.DBDate:
                    return ElrinexProcParamTypes.Date;
                case (int)OleDbType.DBTime:
                    return ElrinexProcParamTypes.Time;
                case (int)OleDbType.DBTimeStamp:
                    return ElrinexProcParamTypes.DateTime;
                case (int)OleDbType.Decimal:
                    return ElrinexProcParamTypes.Decimal;
                case (int)OleDbType.Double:
                    return ElrinexProcParamTypes.Double;
                case (int)OleDbType.Guid:
                    return ElrinexProcParamTypes.Text;
                case (int)OleDbType.Integer:
                    return ElrinexProcParamTypes.Int;
                case (int)OleDbType.LongVarChar:
                case (int)OleDbType.LongVarWChar:
                    return ElrinexProcParamTypes.VarChar;
                case (int)OleDbType.Numeric:
                    return ElrinexProcParamTypes.Numeric;
                case (int)OleDbType.Single:
                    return ElrinexProcParamTypes.Real;
                case (int)OleDbType.SmallInt:
                    return ElrinexProcParamTypes.Int;
                case (int)OleDbType.TinyInt:
                    return ElrinexProcParamTypes.Int;
                case (int)OleDbType.UnsignedBigInt:
                    return ElrinexProcParamTypes.Int;
                case (int)OleDbType.UnsignedInt:
                    return ElrinexProcParamTypes.Int;
                case (int)OleDbType.UnsignedSmallInt:
                    return ElrinexProcParamTypes.Int;
                case (int)OleDbType.UnsignedTinyInt:
                    return ElrinexProcParamTypes.Int;
                case (int)OleDbType.VarChar:
                    return ElrinexProcParamTypes.VarChar;
                case (int)OleDbType.VarNumeric:
                    return ElrinexProcParamTypes.Numeric;
                case (int)OleDbType.VarWChar:
                    return ElrinexProcParamTypes.VarChar;
                case (int)OleDbType.WChar:
                    return ElrinexProcParamTypes.Char;
                default:
                    return ElrinexProcParamTypes.Text;
            }
        }

        /// <summary>
        /// Size 0 means unknown, so every character type falls into CCMemo through the two-argument
        /// overload.
        /// </summary>
        protected virtual ElrinexSimpleTypes ConvertToSimpleType(int p)
        {
            return ConvertToSimpleType(p, 0);
        }

        /// <summary>
        /// Производит конвертацию типа параметра из типа, который пришел от провайдера OleDb,
        /// в тип параметра ELRINEX.
        /// </summary>
        /// <param name="p">Тип параметра, который пришел от провайдера OleDb.</param>
        /// <param name="size">размер поля.</param>
        /// <returns>Тип данных, в том виде, в котором его ожидает увидеть ELRINEX.</returns>
        protected virtual ElrinexSimpleTypes ConvertToSimpleType(int p, long size)
        {
            switch (p)
            {
                case (int)OleDbType.BSTR:
                case (int)OleDbType.Char:
                case (int)OleDbType.WChar:
                case (int)OleDbType.VarChar:
                case (int)OleDbType.VarWChar:
                    // Only sizes 1 to 255 give CCText; size 0, negative or 256 and above give
                    // CCMemo. For example VarChar of size 255 is CCText and of size 256 is CCMemo.
                    if (size > 0 && size < 256)
                    {
                        return ElrinexSimpleTypes.CCText;
                    }
                    else
                    {
                        return ElrinexSimpleTypes.CCMemo;
                    }
                case (int)OleDbType.SmallInt:
                case (int)OleDbType.Integer:
                case (int)OleDbType.TinyInt:
                case (int)OleDbType.UnsignedTinyInt:
                case (int)OleDbType.UnsignedSmallInt:
                case (int)OleDbType.UnsignedInt:
                case (int)OleDbType.BigInt:
                case (int)OleDbType.UnsignedBigInt:
                // VarNumeric is classed as integer here, while Numeric and Decimal below are
                // float.
                case (int)OleDbType.VarNumeric:
                    return ElrinexSimpleTypes.CCInteger;
                case (int)OleDbType.Empty:
                case (int)OleDbType.IDispatch:
                case (int)OleDbType.Error:
                case (int)OleDbType.Variant:
                case (int)OleDbType.IUnknown:
                case (int)OleDbType.Guid:
                case (int)OleDbType.Binary:
                case (int)OleDbType.PropVariant:
                case (int)OleDbType.LongVarChar:
                case (int)OleDbType.LongVarWChar:
                case (int)OleDbType.VarBinary:
                case (int)OleDbType.LongVarBinary:
                    return ElrinexSimpleTypes.CCMemo;
                case (int)OleDbType.Boolean:
                    return ElrinexSimpleTypes.CCBoolean;
                case (int)OleDbType.Single:
                case (int)OleDbType.Double:
                case (int)OleDbType.Currency:
                case (int)OleDbType.Decimal:
                case (int)OleDbType.Numeric:
                    return ElrinexSimpleTypes.CCFloat;
                case (int)OleDbType.Date:
                case (int)OleDbType.DBDate:
                    return ElrinexSimpleTypes.CCDate;
                case (int)OleDbType.Filetime:
                case (int)OleDbType.DBTime:
                case (int)OleDbType.DBTimeStamp:
                    return ElrinexSimpleTypes.CCDateTime;
                default:
                    return ElrinexSimpleTypes.CCMemo;
            }
        }

        #endregion Общие методы.

        #region Загрузка метаданных.

        /// <summary>
        /// Загружает таблицу список источников данных.
        /// </summary>
        /// <returns>Таблица, содержащая список источников данных.</returns>
        protected override DataTableEx FetchCatalogs()
        {
            // Without a strategy (before Open or after Close) or without catalog support, an empty
            // catalog table from the template is returned instead of an error.
            if (catalogStrategy != null && SupportCatalogs)
            {
                try
                {
                    return catalogStrategy.GetMetadata(null);
                }
                catch (Exception ex)
                {
                    Logger.WriteError(0, ex);
                    throw;
                }
            }
            return DataTablesTemplates.CreateCatalogs();
        }
        
        /// <summary>
        /// Возвращает информацию о колонках указанной таблицы.
        /// </summary>
        /// <param name="catalog">Имя источника данных.</param>
        /// <param name="schema">Имя схемы.</param>
        /// <param name="table">Имя таблицы, колонки которой необходимо получить.</param>
        /// <returns>Таблица, содержащая список колонок указанной таблицы.</returns>
        protected override DataTableEx FetchColumns(string catalog, string schema, string table)
        {
            // A new strategy is built on every call, so this works even after Close; it uses
            // dataTypeParser, which is null after Close.
            OleDbGetMetadataStrategy getColumns = CreateGetColumnsStrategy();
            return getColumns.GetMetadata(catalog, schema, table);
        }

        /// <summary>
        /// Загружает таблицу, содержащую список типов данных.
        /// </summary>
        /// <returns>Таблица, содержащая список типов данных.</returns>
        protected override DataTableEx FetchDataTypes()
        {
            DataTableEx result = null;
            // Returns null when closed or offline, and also when the provider fails to supply the
            // collection, since that exception is swallowed.
            if (State == ConnectionState.Open && !OfflineMode)
            {
                DataTable src;
                try
                {
                    src = GetSchemaNatural(DbMetaDataCollectionNames.DataTypes, null);
                }
                catch
                {
                    src = null;
                }
                if (src != null)
                {
                    result = new DataTableEx(src);
                }
            }
            return result;
        }
        
        /// <summary>
        /// Возвращает информацию о внешних ключах по указанной таблице.
        /// </summary>
        /// <param name="catalog">Имя источника данных.</param>
        /// <param name="schema">Имя схемы.</param>
        /// <param name="table">Имя таблицы, внешние ключи которой
        /// необходимо получить.</param>
        /// <returns>Таблица, содержащая список внешних ключей указанной таблицы.</returns>
        protected override DataTableEx FetchForeignKeys(string catalog, string schema, string table)
        {
            // A new strategy per call, chosen from the current DatabaseType, so it does not depend
            // on Open having run.
            OleDbGetMetadataStrategy getForeignKeys = CreateGetForeignKeysStrategy();
            return getForeignKeys.GetMetadata(catalog, schema, table);
        }

        /// <summary>
        /// Загружает список процедур, описанных в системном словаре схемы.
        /// </summary>
        /// <param name="catalog">Имя источника данных. <c>null</c>
        /// для определения набора метаданных без источника данных.</param>
        /// <param name="schema">Имя схемы. <c>null</c>
        /// для определения набора метаданных вне схемы.</param>
        /// <returns>Таблица, содержащая информацию о множестве хранимых
        /// процедур, определенных в системном каталоге.</returns>
        protected override DataTableEx FetchProcedures(string catalog, string schema)
        {
            // Requires Open: the strategy is created in InitProvider and cleared in Close.
            if (getProcedureStrategy == null)
            {
                throw new InvalidOperationException();
            }
            return getProcedureStrategy.GetMetadata(catalog, schema);
        }

        /// <summary>
        /// Загружает список параметров одной указанной процедуры.
        /// </summary>
        /// <param name="catalog">Источник данных</param>
        /// <param name="schema">Имя схемы.  <c>null</c>
        /// для определения набора метаданных вне схемы.</param>
        /// <param name="procedure">Имя процедуры, чьи параметры требуется
        /// возвратить.</param>
        /// <returns>Таблица, содержащая параметры
        /// хранимой процедуры, определенной в системном каталоге.</returns>
        protected override DataTableEx FetchProcedureParameters(string catalog, string schema, string procedure)
        {
            if (getParameterStrategy == null)
            {
                throw new InvalidOperationException();
            }
            return getParameterStrategy.GetMetadata(catalog, schema, procedure);
        }

        /// <summary>
        /// Возвращает информацию о первичных ключах по указанной таблице.
        /// </summary>
        /// <param name="catalog">Имя источника данных.</param>
        /// <param name="schema">Имя схемы.</param>
        /// <param name="table">Имя таблицы, первичные ключи которой
        /// необходимо получить.</param>
        /// <returns>Таблица, содержащая список первичных ключей указанной таблицы.</returns>
        protected override DataTableEx FetchPrimaryKeys(string catalog, string schema, string table)
        {
            // Built per call like the foreign key strategy; the Sybase variant also receives the
            // raw connection.
            OleDbGetMetadataStrategy getPrimaryKeys = CreateGetPrimaryKeysStrategy();
            return getPrimaryKeys.GetMetadata(catalog, schema, table);
        }

        /// <summary>
        /// Загружает таблицу, содержащую список всех схем.
        /// </summary>
        /// <returns>Список схем данных</returns>
        protected override DataTableEx FetchSchemes()
        {
            // Called without restrictions, so all schemas are listed regardless of the current
            // catalog.
            OleDbGetMetadataStrategy getSchemas = CreateGetSchemasStrategy();
            return getSchemas.GetMetadata();
        }

        /// <summary>
        /// Загружает список таблиц, описанных в системном словаре схемы.
        /// </summary>
        /// <param name="catalog">Имя источника данных. <c>null</c>
        /// для определения набора метаданных без источника данных.</param>
        /// <param name="schema">Имя схемы. <c>null</c>
        /// для определения набора метаданных вне схемы.</param>
        /// <returns>Таблица, содержащая информацию о множестве таблиц,
        /// определенных в системном каталоге.</returns>
        protected override DataTableEx FetchTables(string catalog, string schema)
        {
            // Requires Open: the strategy is created in InitProvider and cleared in Close.
            if (tableStrategy == null)
            {
                throw new InvalidOperationException();
            }
            return tableStrategy.GetMetadata(catalog, schema);
        }
        #endregion Загрузка метаданных.

        #region Абстрактные методы.

        /// <summary>
        /// Создает стратегию обработки получения метаданных.
        /// </summary>
        /// <returns>Экземпляр <c>IStrategyFactory</c>.</returns>
        protected override IStrategyFactory InstanceStrategyFactory()
        {
            return new OleDbStrategyFactory();
        }

        protected override ElrinexCommand CreateCommandInternal()
        {
            return commandFactory.CreateCommand();
        }

        protected override ElrinexDataAdapter CreateDataAdapterInternal()
        {
            return new OleDbElrinexDataAdapter();
        }

        #endregion Абстрактные методы.

        #region Приватные методы

        protected OleDbGetMetadataStrategy CreateGetCatalogsStrategy()
        {
            switch (DatabaseType)
            {
                case DatabaseType.DB2:
                    return new OleDbGetCatalogsDb2(this);
                case DatabaseType.INFORMIX:
                    return new OleDbGetCatalogsInformix(this);
                case DatabaseType.SYBASE:
                case DatabaseType.MSSQL:
                case DatabaseType.MYSQL:
                case DatabaseType.ORACLE:
                case DatabaseType.POSTGRESQL:
                case DatabaseType.HYPERSONC_SQL:
                default:
                    return new OleDbGetCatalogsAnsi(this);
            }
        }

        protected OleDbGetMetadataStrategy CreateGetSchemasStrategy()
        {
            switch (DatabaseType)
            {
                case DatabaseType.DB2:
                    return new OleDbGetSchemasDb2(this);
                case DatabaseType.SYBASE:
                    return new OleDbGetSchemasSybase(this);
                case DatabaseType.POSTGRESQL:
                    return new OleDbGetSchemasPostgres(this);
                case DatabaseType.MSSQL:
                case DatabaseType.MYSQL:
                case DatabaseType.ORACLE:
                case DatabaseType.HYPERSONC_SQL:
                case DatabaseType.INFORMIX:
                default:
                    return new OleDbGetSchemasAnsi(this);
            }
        }

        protected OleDbGetMetadataStrategy CreateGetTablesStrategy()
        {
            switch (DatabaseType)
            {
                case DatabaseType.DB2:
                    return new OleDbGetTablesDb2(this);
                case DatabaseType.ORACLE:
                    return new OleDbGetTablesOracle(this);
                case DatabaseType.MS_ACCESS:
                    return new OleDbGetTablesAccess(this);
                case DatabaseType.MSSQL:
                case DatabaseType.MYSQL:
                case DatabaseType.SYBASE:
                case DatabaseType.POSTGRESQL:
                case DatabaseType.HYPERSONC_SQL:
                case DatabaseType.INFORMIX:
                default:
                    return new OleDbGetTablesAnsi(this);
            }
        }

        protected OleDbGetMetadataStrategy CreateGetColumnsStrategy()
        {
            switch (DatabaseType)
            {
                case DatabaseType.INTERBASE:
                    return new OleDbGetColumnsInterbase(this);
                case DatabaseType.ORACLE:
                    // The Oracle2 column reader is used only for the provider name in
                    // OleDbConst.ORACLE_NATIVE_PROVIDER; other providers on Oracle use the Ansi
                    // reader.
                    if (OleDbConst.ORACLE_NATIVE_PROVIDER.Equals(_connection.Provider))
                    {
                        return new OleDbGetColumnsOracle2(this, dataTypeParser);
                    }
                    else
                    {
                        return new OleDbGetColumnsAnsi(this, dataTypeParser);
                    }
                case DatabaseType.MSSQL:
                case DatabaseType.MYSQL:
                case DatabaseType.SYBASE:
                case DatabaseType.POSTGRESQL:
                case DatabaseType.HYPERSONC_SQL:
                case DatabaseType.DB2:
                case DatabaseType.INFORMIX:
                case DatabaseType.MS_ACCESS:
                default:
                    return new OleDbGetColumnsAnsi(this, dataTypeParser);
            }

        }

        protected OleDbGetMetadataStrategy CreateGetPrimaryKeysStrategy()
        {
            switch (DatabaseType)
            {
                case DatabaseType.DB2:
                    return new OleDbGetPrimaryKeysDb2(this);
                case DatabaseType.ORACLE:
                    return new OleDbGetPrimaryKeysOracle2(this);
                case DatabaseType.SYBASE:
                    return new OleDbGetPrimaryKeysSybase(this, _connection, true, true);
                case DatabaseType.MSSQL:
                case DatabaseType.MYSQL:
                case DatabaseType.POSTGRESQL:
                case DatabaseType.HYPERSONC_SQL:
                case DatabaseType.INFORMIX:
                case DatabaseType.MS_ACCESS:
                default:
                    return new OleDbGetPrimaryKeysAnsi(this);
            }
        }

        protected OleDbGetMetadataStrategy CreateGetForeignKeysStrategy()
        {
            switch (DatabaseType)
            {
                case DatabaseType.DB2:
                    return new OleDbGetForeignKeysDb2(this);
                default:
                    return new OleDbGetForeignKeysAnsi(this);
            }
        }

        protected OleDbGetMetadataStrategy CreateGetProceduresStrategy()
        {
            return new OleDbGetProceduresAnsi(this);
        }

        protected OleDbGetMetadataStrategy CreateGetProcedureParametersStrategy()
        {
            switch (DatabaseType)
            {
                case DatabaseType.ORACLE:
                    return new OleDbGetProcedureParametersOracle(this);
                default:
                    return new OleDbGetProcedureParametersAnsi(this);
            }
        }

        /// <summary>
        /// Инициализация стратегии получения списка типов данных
        /// </summary>
        /// <param name="dataTypes">Таблица, содержащая типы данных.</param>
        /// <returns></returns>
        protected OleDbDataTypeStrategy InstanceDataTypeStrategy(DataTable dataTypes)
        {
            switch (DatabaseType)
            {
                case DatabaseType.MS_ACCESS:
                    return new AccessOleDbDataTypeStrategy(this, _connection, dataTypes);
                case DatabaseType.MSSQL:
                    return new MsSqlOleDbDataTypeStrategy(this, _connection, dataTypes);
                case DatabaseType.DB2:
                    return new DB2OleDbDataTypeStrategy(this, _connection, dataTypes);
                case DatabaseType.ORACLE:
                    return new AnsiOleDbDataTypeStrategy(this, _connection, dataTypes);
                default:
                    return new AnsiOleDbDataTypeStrategy(this, _connection, dataTypes);
            }
        }

        #endregion Приватные методы

        #region Internal Methods

        public DataTable GetSchema(string collection, string[] restrictions)
        {
            return GetSchemaNatural(collection, restrictions);
        }

        public DataTable GetOleDbSchema(Guid collection, string[] restrictions)
        {
            DataTable table = null;
            // In offline state no call reaches the database and null is returned.
            if ((State & ConnectionState.Offline) == ConnectionState.Offline)
            {
                return table;
            }

            if (restrictions != null && restrictions.Length > 0)
            {
                // Restrictions are copied into an object array, as GetOleDbSchemaTable expects;
                // null entries stay null and mean no restriction at that position.
                object[] restr = new object[restrictions.Length];

                for (int i = 0; i < restrictions.Length; i++)
                {
                    restr[i] = restrictions[i];
                }

                try
                {
                    table = NativeConnection.GetOleDbSchemaTable(collection, restr);
                }
                catch
                {
                    // One retry after TryToFixConnection; a second failure is not retried.
                    TryToFixConnection();
                    try
                    {
                        table = NativeConnection.GetOleDbSchemaTable(collection, restr);
                    }
                    catch (ArgumentException)
                    {
                        // ArgumentException passes through unwrapped, so callers can tell bad
                        // collection or restriction arguments from other failures, which become
                        // ElrinexException.
                        throw;
                    }
                    catch (Exception e)
                    {
                        throw new ElrinexException(e.Message, e);
                    }
                }
            }
            else
            {
                try
                {
                    // An empty restriction array is passed as null, the same as no restrictions.
                    table = NativeConnection.GetOleDbSchemaTable(collection, null);
                }
                catch
                {
                    TryToFixConnection();
                    try
                    {
                        table = NativeConnection.GetOleDbSchemaTable(collection, null);
                    }
                    catch (ArgumentException)
                    {
                        throw;
                    }
                    catch (Exception e)
                    {
                        throw new ElrinexException(e.Message, e);
                    }
                }

            }
            return table;
        }

        internal DataTable GetSchema(string p)
        {
            return GetSchema(p, null);
        }
        #endregion
    }
}
