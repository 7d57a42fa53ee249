namespace ELRINEX {
    /// <summary>
    ///   Une classe de ressource fortement typée destinée, entre autres, à la consultation des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, comme ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis relancez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class DbConfigRes {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal DbConfigRes() {
        }
        /// <summary>
        ///   Retourne l'instance ResourceManager, mise en cache, utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ELRINEX.DbConfigRes", typeof(DbConfigRes).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressource à l'aide de cette classe de ressource fortement typée.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string DB_CATALOG_CONFIG {
            get {
                return ResourceManager.GetString("DB_CATALOG_CONFIG", resourceCulture);
            }
        }
        
        internal static string DB_CATALOG_CREATEDATE {
            get {
                return ResourceManager.GetString("DB_CATALOG_CREATEDATE", resourceCulture);
            }
        }
        
        internal static string DB_CATALOG_DBID {
            get {
                return ResourceManager.GetString("DB_CATALOG_DBID", resourceCulture);
            }
        }
        
        internal static string DB_CATALOG_FIELDNAME {
            get {
                return ResourceManager.GetString("DB_CATALOG_FIELDNAME", resourceCulture);
            }
        }
        
        internal static string DB_CATALOG_NAME {
            get {
                return ResourceManager.GetString("DB_CATALOG_NAME", resourceCulture);
            }
        }
        
        internal static string DB_COLUMN_CATALOG {
            get {
                return ResourceManager.GetString("DB_COLUMN_CATALOG", resourceCulture);
            }
        }
        
        internal static string DB_COLUMN_CATALOG_FIELD_NAME {
            get {
                return ResourceManager.GetString("DB_COLUMN_CATALOG_FIELD_NAME", resourceCulture);
            }
        }
        
        internal static string DB_COLUMN_CHARACTER_MAXIMUM_LENGTH {
            get {
                return ResourceManager.GetString("DB_COLUMN_CHARACTER_MAXIMUM_LENGTH", resourceCulture);
            }
        }
        
        internal static string DB_COLUMN_CHARACTER_OCTET_LENGTH {
            get {
                return ResourceManager.GetString("DB_COLUMN_CHARACTER_OCTET_LENGTH", resourceCulture);
            }
        }
        
        internal static string DB_COLUMN_CHARACTER_SET_CATALOG {
            get {
                return ResourceManager.GetString("DB_COLUMN_CHARACTER_SET_CATALOG", resourceCulture);
            }
        }
        
        internal static string DB_COLUMN_CHARACTER_SET_NAME {
            get {
                return ResourceManager.GetString("DB_COLUMN_CHARACTER_SET_NAME", resourceCulture);
            }
        }
        
        internal static string DB_COLUMN_CHARACTER_SET_SCHEMA {
            get {
                return ResourceManager.GetString("DB_COLUMN_CHARACTER_SET_SCHEMA", resourceCulture);
            }
        }
        
        internal static string DB_COLUMN_COLLATION_CATALOG {
            get {
                return ResourceManager.GetString("DB_COLUMN_COLLATION_CATALOG", resourceCulture);
            }
        }
        
        internal static string DB_COLUMN_COLLATION_NAME {
            get {
                return ResourceManager.GetString("DB_COLUMN_COLLATION_NAME", resourceCulture);
            }
        }
        
        internal static string DB_COLUMN_COLUMN_DEFAULT {
            get {
                return ResourceManager.GetString("DB_COLUMN_COLUMN_DEFAULT", resourceCulture);
            }
        }
        
        internal static string DB_COLUMN_COLUMN_GUID {
            get {
                return ResourceManager.GetString("DB_COLUMN_COLUMN_GUID", resourceCulture);
            }
        }
        
        internal static string DB_COLUMN_CONFIG {
            get {
                return ResourceManager.GetString("DB_COLUMN_CONFIG", resourceCulture);
            }
        }
        
        internal static string DB_COLUMN_DATA_TYPE {
            get {
                return ResourceManager.GetString("DB_COLUMN_DATA_TYPE", resourceCulture);
            }
        }
        
        internal static string DB_COLUMN_DATE_TIME_PRECISION {
            get {
                return ResourceManager.GetString("DB_COLUMN_DATE_TIME_PRECISION", resourceCulture);
            }
        }
        
        internal static string DB_COLUMN_DEFAULT_VALUE {
            get {
                return ResourceManager.GetString("DB_COLUMN_DEFAULT_VALUE", resourceCulture);
            }
        }
        
        internal static string DB_COLUMN_DESCRIPTION {
            get {
                return ResourceManager.GetString("DB_COLUMN_DESCRIPTION", resourceCulture);
            }
        }
        
        internal static string DB_COLUMN_HASDEFAULT {
            get {
                return ResourceManager.GetString("DB_COLUMN_HASDEFAULT", resourceCulture);
            }
        }
        
        internal static string DB_COLUMN_IS_COMPUTED {
            get {
                return ResourceManager.GetString("DB_COLUMN_IS_COMPUTED", resourceCulture);
            }
        }
        
        internal static string DB_COLUMN_IS_NULLABLE {
            get {
                return ResourceManager.GetString("DB_COLUMN_IS_NULLABLE", resourceCulture);
            }
        }
        
        internal static string DB_COLUMN_NAME {
            get {
                return ResourceManager.GetString("DB_COLUMN_NAME", resourceCulture);
            }
        }
        
        internal static string DB_COLUMN_NAME_FIELD_NAME {
            get {
                return ResourceManager.GetString("DB_COLUMN_NAME_FIELD_NAME", resourceCulture);
            }
        }
        
        internal static string DB_COLUMN_NUMERIC_PRECISION {
            get {
                return ResourceManager.GetString("DB_COLUMN_NUMERIC_PRECISION", resourceCulture);
            }
        }
        
        internal static string DB_COLUMN_NUMERIC_PRECISION_RADIX {
            get {
                return ResourceManager.GetString("DB_COLUMN_NUMERIC_PRECISION_RADIX", resourceCulture);
            }
        }
        
        internal static string DB_COLUMN_NUMERIC_SCALE {
            get {
                return ResourceManager.GetString("DB_COLUMN_NUMERIC_SCALE", resourceCulture);
            }
        }
        
        internal static string DB_COLUMN_ORDINAL_POSITION {
            get {
                return ResourceManager.GetString("DB_COLUMN_ORDINAL_POSITION", resourceCulture);
            }
        }
        
        internal static string DB_COLUMN_PROP_ID {
            get {
                return ResourceManager.GetString("DB_COLUMN_PROP_ID", resourceCulture);
            }
        }
        
        internal static string DB_COLUMN_SCHEMA {
            get {
                return ResourceManager.GetString("DB_COLUMN_SCHEMA", resourceCulture);
            }
        }
        
        internal static string DB_COLUMN_SCHEMA_FIELD_NAME {
            get {
                return ResourceManager.GetString("DB_COLUMN_SCHEMA_FIELD_NAME", resourceCulture);
            }
        }
        
        internal static string DB_COLUMN_TABLE_FIELD_NAME {
            get {
                return ResourceManager.GetString("DB_COLUMN_TABLE_FIELD_NAME", resourceCulture);
            }
        }
        
        internal static string DB_COLUMN_TABLE_NAME {
            get {
                return ResourceManager.GetString("DB_COLUMN_TABLE_NAME", resourceCulture);
            }
        }
        
        internal static string DB_PARAMETER_CATALOG {
            get {
                return ResourceManager.GetString("DB_PARAMETER_CATALOG", resourceCulture);
            }
        }
        
        internal static string DB_PARAMETER_CATALOG_FIELD_NAME {
            get {
                return ResourceManager.GetString("DB_PARAMETER_CATALOG_FIELD_NAME", resourceCulture);
            }
        }
        
        internal static string DB_PARAMETER_CHARACTER_MAXIMUM_LENGTH {
            get {
                return ResourceManager.GetString("DB_PARAMETER_CHARACTER_MAXIMUM_LENGTH", resourceCulture);
            }
        }
        
        internal static string DB_PARAMETER_CONFIG {
            get {
                return ResourceManager.GetString("DB_PARAMETER_CONFIG", resourceCulture);
            }
        }
        
        internal static string DB_PARAMETER_DATA_TYPE {
            get {
                return ResourceManager.GetString("DB_PARAMETER_DATA_TYPE", resourceCulture);
            }
        }
        
        internal static string DB_PARAMETER_DATE_TIME_PRECISION {
            get {
                return ResourceManager.GetString("DB_PARAMETER_DATE_TIME_PRECISION", resourceCulture);
            }
        }
        
        internal static string DB_PARAMETER_DEFAULT_VALUE {
            get {
                return ResourceManager.GetString("DB_PARAMETER_DEFAULT_VALUE", resourceCulture);
            }
        }
        
        internal static string DB_PARAMETER_HASDEFAULT {
            get {
                return ResourceManager.GetString("DB_PARAMETER_HASDEFAULT", resourceCulture);
            }
        }
        
        internal static string DB_PARAMETER_IS_NULLABLE {
            get {
                return ResourceManager.GetString("DB_PARAMETER_IS_NULLABLE", resourceCulture);
            }
        }
        
        internal static string DB_PARAMETER_IS_RESULT {
            get {
                return ResourceManager.GetString("DB_PARAMETER_IS_RESULT", resourceCulture);
            }
        }
        
        internal static string DB_PARAMETER_MODE {
            get {
                return ResourceManager.GetString("DB_PARAMETER_MODE", resourceCulture);
            }
        }
        
        internal static string DB_PARAMETER_NAME {
            get {
                return ResourceManager.GetString("DB_PARAMETER_NAME", resourceCulture);
            }
        }
        
        internal static string DB_PARAMETER_NAME_FIELD_NAME {
            get {
                return ResourceManager.GetString("DB_PARAMETER_NAME_FIELD_NAME", resourceCulture);
            }
        }
        
        internal static string DB_PARAMETER_NUMERIC_PRECISION {
            get {
                return ResourceManager.GetString("DB_PARAMETER_NUMERIC_PRECISION", resourceCulture);
            }
        }
        
        internal static string DB_PARAMETER_ORDINAL_POSITION {
            get {
                return ResourceManager.GetString("DB_PARAMETER_ORDINAL_POSITION", resourceCulture);
            }
        }
        
        internal static string DB_PARAMETER_PROCEDURE_FIELD_NAME {
            get {
                return ResourceManager.GetString("DB_PARAMETER_PROCEDURE_FIELD_NAME", resourceCulture);
            }
        }
        
        internal static string DB_PARAMETER_PROCEDURE_NAME {
            get {
                return ResourceManager.GetString("DB_PARAMETER_PROCEDURE_NAME", resourceCulture);
            }
        }
        
        internal static string DB_PARAMETER_SCHEMA {
            get {
                return ResourceManager.GetString("DB_PARAMETER_SCHEMA", resourceCulture);
            }
        }
        
        internal static string DB_PARAMETER_SCHEMA_FIELD_NAME {
            get {
                return ResourceManager.GetString("DB_PARAMETER_SCHEMA_FIELD_NAME", resourceCulture);
            }
        }
        
        internal static string DB_PK_CATALOG {
            get {
                return ResourceManager.GetString("DB_PK_CATALOG", resourceCulture);
            }
        }
        
        internal static string DB_PK_CONFIG {
            get {
                return ResourceManager.GetString("DB_PK_CONFIG", resourceCulture);
            }
        }
        
        internal static string DB_PK_NAME {
            get {
                return ResourceManager.GetString("DB_PK_NAME", resourceCulture);
            }
        }
        
        internal static string DB_PK_SCHEMA {
            get {
                return ResourceManager.GetString("DB_PK_SCHEMA", resourceCulture);
            }
        }
        
        internal static string DB_PK_TABLE {
            get {
                return ResourceManager.GetString("DB_PK_TABLE", resourceCulture);
            }
        }
        
        internal static string DB_PROCEDURE_CATALOG_FIELD_NAME {
            get {
                return ResourceManager.GetString("DB_PROCEDURE_CATALOG_FIELD_NAME", resourceCulture);
            }
        }
        
        internal static string DB_PROCEDURE_CONFIG {
            get {
                return ResourceManager.GetString("DB_PROCEDURE_CONFIG", resourceCulture);
            }
        }
        
        internal static string DB_PROCEDURE_CREATED {
            get {
                return ResourceManager.GetString("DB_PROCEDURE_CREATED", resourceCulture);
            }
        }
        
        internal static string DB_PROCEDURE_DESCRIPTION {
            get {
                return ResourceManager.GetString("DB_PROCEDURE_DESCRIPTION", resourceCulture);
            }
        }
        
        internal static string DB_PROCEDURE_LAST_ALTERED {
            get {
                return ResourceManager.GetString("DB_PROCEDURE_LAST_ALTERED", resourceCulture);
            }
        }
        
        internal static string DB_PROCEDURE_NAME_FIELD_NAME {
            get {
                return ResourceManager.GetString("DB_PROCEDURE_NAME_FIELD_NAME", resourceCulture);
            }
        }
        
        internal static string DB_PROCEDURE_ROUTINE_CATALOG {
            get {
                return ResourceManager.GetString("DB_PROCEDURE_ROUTINE_CATALOG", resourceCulture);
            }
        }
        
        internal static string DB_PROCEDURE_ROUTINE_NAME {
            get {
                return ResourceManager.GetString("DB_PROCEDURE_ROUTINE_NAME", resourceCulture);
            }
        }
        
        internal static string DB_PROCEDURE_ROUTINE_SCHEMA {
            get {
                return ResourceManager.GetString("DB_PROCEDURE_ROUTINE_SCHEMA", resourceCulture);
            }
        }
        
        internal static string DB_PROCEDURE_ROUTINE_TYPE {
            get {
                return ResourceManager.GetString("DB_PROCEDURE_ROUTINE_TYPE", resourceCulture);
            }
        }
        
        internal static string DB_PROCEDURE_SCHEMA_FIELD_NAME {
            get {
                return ResourceManager.GetString("DB_PROCEDURE_SCHEMA_FIELD_NAME", resourceCulture);
            }
        }
        
        internal static string DB_PROCEDURE_SPECIFIC_CATALOG {
            get {
                return ResourceManager.GetString("DB_PROCEDURE_SPECIFIC_CATALOG", resourceCulture);
            }
        }
        
        internal static string DB_PROCEDURE_SPECIFIC_NAME {
            get {
                return ResourceManager.GetString("DB_PROCEDURE_SPECIFIC_NAME", resourceCulture);
            }
        }
        
        internal static string DB_PROCEDURE_SPECIFIC_SCHEMA {
            get {
                return ResourceManager.GetString("DB_PROCEDURE_SPECIFIC_SCHEMA", resourceCulture);
            }
        }
        
        internal static string DB_PROP_COLLECTIONS {
            get {
                return ResourceManager.GetString("DB_PROP_COLLECTIONS", resourceCulture);
            }
        }
        
        internal static string DB_PROP_COMMON_SECTION {
            get {
                return ResourceManager.GetString("DB_PROP_COMMON_SECTION", resourceCulture);
            }
        }
        
        internal static string DB_PROP_GETMETHODS {
            get {
                return ResourceManager.GetString("DB_PROP_GETMETHODS", resourceCulture);
            }
        }
        
        internal static string DB_PROP_HEAD {
            get {
                return ResourceManager.GetString("DB_PROP_HEAD", resourceCulture);
            }
        }
        
        internal static string DB_SCHEMA_CATALOG {
            get {
                return ResourceManager.GetString("DB_SCHEMA_CATALOG", resourceCulture);
            }
        }
        
        internal static string DB_SCHEMA_CATALOG_FIELDNAME {
            get {
                return ResourceManager.GetString("DB_SCHEMA_CATALOG_FIELDNAME", resourceCulture);
            }
        }
        
        internal static string DB_SCHEMA_CONFIG {
            get {
                return ResourceManager.GetString("DB_SCHEMA_CONFIG", resourceCulture);
            }
        }
        
        internal static string DB_SCHEMA_DEFAULT_CHARACTER_SET_CATALOG {
            get {
                return ResourceManager.GetString("DB_SCHEMA_DEFAULT_CHARACTER_SET_CATALOG", resourceCulture);
            }
        }
        
        internal static string DB_SCHEMA_DEFAULT_CHARACTER_SET_NAME {
            get {
                return ResourceManager.GetString("DB_SCHEMA_DEFAULT_CHARACTER_SET_NAME", resourceCulture);
            }
        }
        
        internal static string DB_SCHEMA_DEFAULT_CHARACTER_SET_SCHEMA {
            get {
                return ResourceManager.GetString("DB_SCHEMA_DEFAULT_CHARACTER_SET_SCHEMA", resourceCulture);
            }
        }
        
        internal static string DB_SCHEMA_NAME_FIELDNAME {
            get {
                return ResourceManager.GetString("DB_SCHEMA_NAME_FIELDNAME", resourceCulture);
            }
        }
        
        internal static string DB_SCHEMA_OWNER {
            get {
                return ResourceManager.GetString("DB_SCHEMA_OWNER", resourceCulture);
            }
        }
        
        internal static string DB_SCHMA_DEFAULT_CHARACTER_SET_SCHEMA {
            get {
                return ResourceManager.GetString("DB_SCHMA_DEFAULT_CHARACTER_SET_SCHEMA", resourceCulture);
            }
        }
        
        internal static string DB_SCHMA_DEFAULTCHARACTER_SET_NAME {
            get {
                return ResourceManager.GetString("DB_SCHMA_DEFAULTCHARACTER_SET_NAME", resourceCulture);
            }
        }
        
        internal static string DB_SCHME_NAME {
            get {
                return ResourceManager.GetString("DB_SCHME_NAME", resourceCulture);
            }
        }
        
        internal static string DB_TABLE_CATALOG {
            get {
                return ResourceManager.GetString("DB_TABLE_CATALOG", resourceCulture);
            }
        }
        
        internal static string DB_TABLE_CATALOG_FIELD_NAME {
            get {
                return ResourceManager.GetString("DB_TABLE_CATALOG_FIELD_NAME", resourceCulture);
            }
        }
        
        internal static string DB_TABLE_CONFIG {
            get {
                return ResourceManager.GetString("DB_TABLE_CONFIG", resourceCulture);
            }
        }
        
        internal static string DB_TABLE_DESCRIPTION {
            get {
                return ResourceManager.GetString("DB_TABLE_DESCRIPTION", resourceCulture);
            }
        }
        
        internal static string DB_TABLE_NAME {
            get {
                return ResourceManager.GetString("DB_TABLE_NAME", resourceCulture);
            }
        }
        
        internal static string DB_TABLE_NAME_FIELD_NAME {
            get {
                return ResourceManager.GetString("DB_TABLE_NAME_FIELD_NAME", resourceCulture);
            }
        }
        
        internal static string DB_TABLE_SCHEMA {
            get {
                return ResourceManager.GetString("DB_TABLE_SCHEMA", resourceCulture);
            }
        }
        
        internal static string DB_TABLE_SCHEMA_FIELD_NAME {
            get {
                return ResourceManager.GetString("DB_TABLE_SCHEMA_FIELD_NAME", resourceCulture);
            }
        }
        
        internal static string DB_TABLE_TYPE {
            get {
                return ResourceManager.GetString("DB_TABLE_TYPE", resourceCulture);
            }
        }
        
        internal static string DB_VIEW_ADVANCED_CONFIG {
            get {
                return ResourceManager.GetString("DB_VIEW_ADVANCED_CONFIG", resourceCulture);
            }
        }
        
        internal static string DB_VIEW_ADVANCED_CONFIG_ADD_VIEW_TO_TABLE {
            get {
                return ResourceManager.GetString("DB_VIEW_ADVANCED_CONFIG_ADD_VIEW_TO_TABLE", resourceCulture);
            }
        }
        
        internal static string DB_VIEW_ADVANCED_CONFIG_CATALOG {
            get {
                return ResourceManager.GetString("DB_VIEW_ADVANCED_CONFIG_CATALOG", resourceCulture);
            }
        }
        
        internal static string DB_VIEW_ADVANCED_CONFIG_DESCRIPTION {
            get {
                return ResourceManager.GetString("DB_VIEW_ADVANCED_CONFIG_DESCRIPTION", resourceCulture);
            }
        }
        
        internal static string DB_VIEW_ADVANCED_CONFIG_NAME {
            get {
                return ResourceManager.GetString("DB_VIEW_ADVANCED_CONFIG_NAME", resourceCulture);
            }
        }
        
        internal static string DB_VIEW_ADVANCED_CONFIG_SCHEMA {
            get {
                return ResourceManager.GetString("DB_VIEW_ADVANCED_CONFIG_SCHEMA", resourceCulture);
            }
        }
        
        internal static string DB_VIEW_ADVANCED_CONFIG_TYPE {
            get {
                return ResourceManager.GetString("DB_VIEW_ADVANCED_CONFIG_TYPE", resourceCulture);
            }
        }
        
        internal static string DB_VIEW_CATALOG {
            get {
                return ResourceManager.GetString("DB_VIEW_CATALOG", resourceCulture);
            }
        }
        
        internal static string DB_VIEW_CATALOG_FIELD_NAME {
            get {
                return ResourceManager.GetString("DB_VIEW_CATALOG_FIELD_NAME", resourceCulture);
            }
        }
        
        internal static string DB_VIEW_CHECK_OPTION {
            get {
                return ResourceManager.GetString("DB_VIEW_CHECK_OPTION", resourceCulture);
            }
        }
        
        internal static string DB_VIEW_CONFIG {
            get {
                return ResourceManager.GetString("DB_VIEW_CONFIG", resourceCulture);
            }
        }
        
        internal static string DB_VIEW_IS_UPDATEABLE {
            get {
                return ResourceManager.GetString("DB_VIEW_IS_UPDATEABLE", resourceCulture);
            }
        }
        
        internal static string DB_VIEW_NAME {
            get {
                return ResourceManager.GetString("DB_VIEW_NAME", resourceCulture);
            }
        }
        
        internal static string DB_VIEW_NAME_FIELD_NAME {
            get {
                return ResourceManager.GetString("DB_VIEW_NAME_FIELD_NAME", resourceCulture);
            }
        }
        
        internal static string DB_VIEW_SCHEMA {
            get {
                return ResourceManager.GetString("DB_VIEW_SCHEMA", resourceCulture);
            }
        }
        
        internal static string DB_VIEW_SCHEMA_FIELD_NAME {
            get {
                return ResourceManager.GetString("DB_VIEW_SCHEMA_FIELD_NAME", resourceCulture);
            }
        }
        
        internal static string DB_VIEW_TABLE_TYPE {
            get {
                return ResourceManager.GetString("DB_VIEW_TABLE_TYPE", resourceCulture);
            }
        }
        
        internal static string DBC_CACHE_ENABLED {
            get {
                return ResourceManager.GetString("DBC_CACHE_ENABLED", resourceCulture);
            }
        }
        
        internal static string DBC_DBNAME {
            get {
                return ResourceManager.GetString("DBC_DBNAME", resourceCulture);
            }
        }
        
        internal static string DBG_CATALOGS {
            get {
                return ResourceManager.GetString("DBG_CATALOGS", resourceCulture);
            }
        }
        
        internal static string DBG_COLUMNS {
            get {
                return ResourceManager.GetString("DBG_COLUMNS", resourceCulture);
            }
        }
        
        internal static string DBG_PARAMETERS {
            get {
                return ResourceManager.GetString("DBG_PARAMETERS", resourceCulture);
            }
        }
        
        internal static string DBG_PROCEDURES {
            get {
                return ResourceManager.GetString("DBG_PROCEDURES", resourceCulture);
            }
        }
        
        internal static string DBG_SCHEMAS {
            get {
                return ResourceManager.GetString("DBG_SCHEMAS", resourceCulture);
            }
        }
        
        internal static string DBG_TABLES {
            get {
                return ResourceManager.GetString("DBG_TABLES", resourceCulture);
            }
        }
        
        internal static string DBG_VIEWS {
            get {
                return ResourceManager.GetString("DBG_VIEWS", resourceCulture);
            }
        }
        
        internal static string DBM_CATALOGS {
            get {
                return ResourceManager.GetString("DBM_CATALOGS", resourceCulture);
            }
        }
        
        internal static string DBM_COLUMNS {
            get {
                return ResourceManager.GetString("DBM_COLUMNS", resourceCulture);
            }
        }
        
        internal static string DBM_PARAMETERS {
            get {
                return ResourceManager.GetString("DBM_PARAMETERS", resourceCulture);
            }
        }
        
        internal static string DBM_PROCEDURES {
            get {
                return ResourceManager.GetString("DBM_PROCEDURES", resourceCulture);
            }
        }
        
        internal static string DBM_SCHEMAS {
            get {
                return ResourceManager.GetString("DBM_SCHEMAS", resourceCulture);
            }
        }
        
        internal static string DBM_TABLES {
            get {
                return ResourceManager.GetString("DBM_TABLES", resourceCulture);
            }
        }
        
        internal static string DBM_VIEWS {
            get {
                return ResourceManager.GetString("DBM_VIEWS", resourceCulture);
            }
        }
        
        internal static string DT_CATALOG_PARSE {
            get {
                return ResourceManager.GetString("DT_CATALOG_PARSE", resourceCulture);
            }
        }
        
        internal static string DT_CATALOG_PARSE_COLLECTION {
            get {
                return ResourceManager.GetString("DT_CATALOG_PARSE_COLLECTION", resourceCulture);
            }
        }
        
        internal static string DT_CATALOG_PARSE_ENABLED {
            get {
                return ResourceManager.GetString("DT_CATALOG_PARSE_ENABLED", resourceCulture);
            }
        }
        
        internal static string DT_CATALOG_PARSE_SQL_NATIVE_TYPE_COLUMN {
            get {
                return ResourceManager.GetString("DT_CATALOG_PARSE_SQL_NATIVE_TYPE_COLUMN", resourceCulture);
            }
        }
        
        internal static string DT_CATALOG_PARSE_TYPE_NAME_COLUMN {
            get {
                return ResourceManager.GetString("DT_CATALOG_PARSE_TYPE_NAME_COLUMN", resourceCulture);
            }
        }
        
        internal static string DT_COLUMNS_PARSE {
            get {
                return ResourceManager.GetString("DT_COLUMNS_PARSE", resourceCulture);
            }
        }
        
        internal static string DT_COLUMNS_PARSE_COLLECTION {
            get {
                return ResourceManager.GetString("DT_COLUMNS_PARSE_COLLECTION", resourceCulture);
            }
        }
        
        internal static string DT_COLUMNS_PARSE_ENABLED {
            get {
                return ResourceManager.GetString("DT_COLUMNS_PARSE_ENABLED", resourceCulture);
            }
        }
        
        internal static string DT_COLUMNS_PARSE_SQL_NATIVE_TYPE_COLUMN {
            get {
                return ResourceManager.GetString("DT_COLUMNS_PARSE_SQL_NATIVE_TYPE_COLUMN", resourceCulture);
            }
        }
        
        internal static string DT_COLUMNS_PARSE_TYPE_NAME_COLUMN {
            get {
                return ResourceManager.GetString("DT_COLUMNS_PARSE_TYPE_NAME_COLUMN", resourceCulture);
            }
        }
        
        internal static string DT_PARAMETER_PARSE {
            get {
                return ResourceManager.GetString("DT_PARAMETER_PARSE", resourceCulture);
            }
        }
        
        internal static string DT_PARAMETER_PARSE_COLLECTION {
            get {
                return ResourceManager.GetString("DT_PARAMETER_PARSE_COLLECTION", resourceCulture);
            }
        }
        
        internal static string DT_PARAMETER_PARSE_ENABLED {
            get {
                return ResourceManager.GetString("DT_PARAMETER_PARSE_ENABLED", resourceCulture);
            }
        }
        
        internal static string DT_PARAMETER_PARSE_SQL_NATIVE_TYPE_COLUMN {
            get {
                return ResourceManager.GetString("DT_PARAMETER_PARSE_SQL_NATIVE_TYPE_COLUMN", resourceCulture);
            }
        }
        
        internal static string DT_PARAMETER_PARSE_TYPE_NAME_COLUMN {
            get {
                return ResourceManager.GetString("DT_PARAMETER_PARSE_TYPE_NAME_COLUMN", resourceCulture);
            }
        }
        
        internal static string DT_PROCEDURE_PARSE {
            get {
                return ResourceManager.GetString("DT_PROCEDURE_PARSE", resourceCulture);
            }
        }
        
        internal static string DT_PROCEDURE_PARSE_COLLECTION {
            get {
                return ResourceManager.GetString("DT_PROCEDURE_PARSE_COLLECTION", resourceCulture);
            }
        }
        
        internal static string DT_PROCEDURE_PARSE_ENABLED {
            get {
                return ResourceManager.GetString("DT_PROCEDURE_PARSE_ENABLED", resourceCulture);
            }
        }
        
        internal static string DT_PROCEDURE_PARSE_SQL_NATIVE_TYPE_COLUMN {
            get {
                return ResourceManager.GetString("DT_PROCEDURE_PARSE_SQL_NATIVE_TYPE_COLUMN", resourceCulture);
            }
        }
        
        internal static string DT_PROCEDURE_PARSE_TYPE_NAME_COLUMN {
            get {
                return ResourceManager.GetString("DT_PROCEDURE_PARSE_TYPE_NAME_COLUMN", resourceCulture);
            }
        }
        
        internal static string DT_SCHEMA_PARSE {
            get {
                return ResourceManager.GetString("DT_SCHEMA_PARSE", resourceCulture);
            }
        }
        
        internal static string DT_SCHEMA_PARSE_COLLECTION {
            get {
                return ResourceManager.GetString("DT_SCHEMA_PARSE_COLLECTION", resourceCulture);
            }
        }
        
        internal static string DT_SCHEMA_PARSE_ENABLED {
            get {
                return ResourceManager.GetString("DT_SCHEMA_PARSE_ENABLED", resourceCulture);
            }
        }
        
        internal static string DT_SCHEMA_PARSE_SQL_NATIVE_TYPE_COLUMN {
            get {
                return ResourceManager.GetString("DT_SCHEMA_PARSE_SQL_NATIVE_TYPE_COLUMN", resourceCulture);
            }
        }
        
        internal static string DT_SCHEMA_PARSE_TYPE_NAME_COLUMN {
            get {
                return ResourceManager.GetString("DT_SCHEMA_PARSE_TYPE_NAME_COLUMN", resourceCulture);
            }
        }
        
        internal static string DT_TABLE_PARSE {
            get {
                return ResourceManager.GetString("DT_TABLE_PARSE", resourceCulture);
            }
        }
        
        internal static string DT_TABLE_PARSE_COLLECTION {
            get {
                return ResourceManager.GetString("DT_TABLE_PARSE_COLLECTION", resourceCulture);
            }
        }
        
        internal static string DT_TABLE_PARSE_ENABLED {
            get {
                return ResourceManager.GetString("DT_TABLE_PARSE_ENABLED", resourceCulture);
            }
        }
        
        internal static string DT_TABLE_PARSE_SQL_NATIVE_TYPE_COLUMN {
            get {
                return ResourceManager.GetString("DT_TABLE_PARSE_SQL_NATIVE_TYPE_COLUMN", resourceCulture);
            }
        }
        
        internal static string DT_TABLE_PARSE_TYPE_NAME_COLUMN {
            get {
                return ResourceManager.GetString("DT_TABLE_PARSE_TYPE_NAME_COLUMN", resourceCulture);
            }
        }
        
        internal static string DT_VIEW_PARSE {
            get {
                return ResourceManager.GetString("DT_VIEW_PARSE", resourceCulture);
            }
        }
        
        internal static string DT_VIEW_PARSE_COLLECTION {
            get {
                return ResourceManager.GetString("DT_VIEW_PARSE_COLLECTION", resourceCulture);
            }
        }
        
        internal static string DT_VIEW_PARSE_ENABLED {
            get {
                return ResourceManager.GetString("DT_VIEW_PARSE_ENABLED", resourceCulture);
            }
        }
        
        internal static string DT_VIEW_PARSE_SQL_NATIVE_TYPE_COLUMN {
            get {
                return ResourceManager.GetString("DT_VIEW_PARSE_SQL_NATIVE_TYPE_COLUMN", resourceCulture);
            }
        }
        
        internal static string DT_VIEW_PARSE_TYPE_NAME_COLUMN {
            get {
                return ResourceManager.GetString("DT_VIEW_PARSE_TYPE_NAME_COLUMN", resourceCulture);
            }
        }
        
        internal static string ERROR {
            get {
                return ResourceManager.GetString("ERROR", resourceCulture);
            }
        }
        
        internal static string RESTRICTION_CATALOG {
            get {
                return ResourceManager.GetString("RESTRICTION_CATALOG", resourceCulture);
            }
        }
        
        internal static string RESTRICTION_COLUMN {
            get {
                return ResourceManager.GetString("RESTRICTION_COLUMN", resourceCulture);
            }
        }
        
        internal static string RESTRICTION_METHOD {
            get {
                return ResourceManager.GetString("RESTRICTION_METHOD", resourceCulture);
            }
        }
        
        internal static string RESTRICTION_NUMBER {
            get {
                return ResourceManager.GetString("RESTRICTION_NUMBER", resourceCulture);
            }
        }
        
        internal static string RESTRICTION_PARAMEER {
            get {
                return ResourceManager.GetString("RESTRICTION_PARAMEER", resourceCulture);
            }
        }
        
        internal static string RESTRICTION_PROCEDURE {
            get {
                return ResourceManager.GetString("RESTRICTION_PROCEDURE", resourceCulture);
            }
        }
        
        internal static string RESTRICTION_SCHEMA {
            get {
                return ResourceManager.GetString("RESTRICTION_SCHEMA", resourceCulture);
            }
        }
        
        internal static string RESTRICTION_TABLE {
            get {
                return ResourceManager.GetString("RESTRICTION_TABLE", resourceCulture);
            }
        }
        
        internal static string RESTRICTION_VALUE {
            get {
                return ResourceManager.GetString("RESTRICTION_VALUE", resourceCulture);
            }
        }
        
        internal static string RESTRICTION_VIEW {
            get {
                return ResourceManager.GetString("RESTRICTION_VIEW", resourceCulture);
            }
        }
        
        internal static string TEXT_FALSE {
            get {
                return ResourceManager.GetString("TEXT_FALSE", resourceCulture);
            }
        }
        
        internal static string TEXT_TRUE {
            get {
                return ResourceManager.GetString("TEXT_TRUE", resourceCulture);
            }
        }
        
        internal static string VALUE {
            get {
                return ResourceManager.GetString("VALUE", resourceCulture);
            }
        }
    }
}
