#pragma warning disable 1591

namespace CCDB {
    
    
    /// <summary>
    ///   Strongly-typed and parameterized string resources.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class DbConfigRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal DbConfigRes() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("CCDB.DbConfigRes", typeof(DbConfigRes).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread&apos;s CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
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
        
        /// <summary>
        ///   Looks up a localized string similar to AS.
        /// </summary>
        internal static string AS_FOR_FIELDS {
            get {
                return ResourceManager.GetString("AS_FOR_FIELDS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to AS.
        /// </summary>
        internal static string AS_FOR_TABLES {
            get {
                return ResourceManager.GetString("AS_FOR_TABLES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CAPTION.
        /// </summary>
        internal static string CAPTION {
            get {
                return ResourceManager.GetString("CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CASE_SENSATIVE_SEARCH.
        /// </summary>
        internal static string CASE_SENSATIVE_SEARCH {
            get {
                return ResourceManager.GetString("CASE_SENSATIVE_SEARCH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CONCAT_OPERATOR.
        /// </summary>
        internal static string CONCAT_OPERATOR {
            get {
                return ResourceManager.GetString("CONCAT_OPERATOR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CURRENT_DATE_SQL.
        /// </summary>
        internal static string CURRENT_DATE_SQL {
            get {
                return ResourceManager.GetString("CURRENT_DATE_SQL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CURRENT_DATE_TIME_SQL.
        /// </summary>
        internal static string CURRENT_DATE_TIME_SQL {
            get {
                return ResourceManager.GetString("CURRENT_DATE_TIME_SQL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CURRENT_TIME_SQL.
        /// </summary>
        internal static string CURRENT_TIME_SQL {
            get {
                return ResourceManager.GetString("CURRENT_TIME_SQL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DATE_LEFT_DELIM.
        /// </summary>
        internal static string DATE_LEFT_DELIM {
            get {
                return ResourceManager.GetString("DATE_LEFT_DELIM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DATE_RIGHT_DELIM.
        /// </summary>
        internal static string DATE_RIGHT_DELIM {
            get {
                return ResourceManager.GetString("DATE_RIGHT_DELIM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DB_CONFIG_ACCESS.
        /// </summary>
        internal static string DB_CONFIG_ACCESS {
            get {
                return ResourceManager.GetString("DB_CONFIG_ACCESS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DB_CONFIG_ANSI.
        /// </summary>
        internal static string DB_CONFIG_ANSI {
            get {
                return ResourceManager.GetString("DB_CONFIG_ANSI", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DB_CONFIG_DB2.
        /// </summary>
        internal static string DB_CONFIG_DB2 {
            get {
                return ResourceManager.GetString("DB_CONFIG_DB2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DB_CONFIG_FOXPRO.
        /// </summary>
        internal static string DB_CONFIG_FOXPRO {
            get {
                return ResourceManager.GetString("DB_CONFIG_FOXPRO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DB_CONFIG_HYPERSONIC.
        /// </summary>
        internal static string DB_CONFIG_HYPERSONIC {
            get {
                return ResourceManager.GetString("DB_CONFIG_HYPERSONIC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DB_CONFIG_INFORMIX.
        /// </summary>
        internal static string DB_CONFIG_INFORMIX {
            get {
                return ResourceManager.GetString("DB_CONFIG_INFORMIX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DB_CONFIG_INTERBASE.
        /// </summary>
        internal static string DB_CONFIG_INTERBASE {
            get {
                return ResourceManager.GetString("DB_CONFIG_INTERBASE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DB_CONFIG_MSQL.
        /// </summary>
        internal static string DB_CONFIG_MSQL {
            get {
                return ResourceManager.GetString("DB_CONFIG_MSQL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DB_CONFIG_MSSQL.
        /// </summary>
        internal static string DB_CONFIG_MSSQL {
            get {
                return ResourceManager.GetString("DB_CONFIG_MSSQL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DB_CONFIG_MYSQL.
        /// </summary>
        internal static string DB_CONFIG_MYSQL {
            get {
                return ResourceManager.GetString("DB_CONFIG_MYSQL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DB_CONFIG_NEXUS.
        /// </summary>
        internal static string DB_CONFIG_NEXUS {
            get {
                return ResourceManager.GetString("DB_CONFIG_NEXUS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DB_CONFIG_ORACLE.
        /// </summary>
        internal static string DB_CONFIG_ORACLE {
            get {
                return ResourceManager.GetString("DB_CONFIG_ORACLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DB_CONFIG_POSTGRES.
        /// </summary>
        internal static string DB_CONFIG_POSTGRES {
            get {
                return ResourceManager.GetString("DB_CONFIG_POSTGRES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DB_CONFIG_RBASE.
        /// </summary>
        internal static string DB_CONFIG_RBASE {
            get {
                return ResourceManager.GetString("DB_CONFIG_RBASE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DB_CONFIG_SQLITE.
        /// </summary>
        internal static string DB_CONFIG_SQLITE {
            get {
                return ResourceManager.GetString("DB_CONFIG_SQLITE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DB_CONFIG_SYBASE.
        /// </summary>
        internal static string DB_CONFIG_SYBASE {
            get {
                return ResourceManager.GetString("DB_CONFIG_SYBASE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DEFAULT_DB_BOOL_FORMAT.
        /// </summary>
        internal static string DEFAULT_DB_BOOL_FORMAT {
            get {
                return ResourceManager.GetString("DEFAULT_DB_BOOL_FORMAT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DEFAULT_DB_DATE_FORMAT.
        /// </summary>
        internal static string DEFAULT_DB_DATE_FORMAT {
            get {
                return ResourceManager.GetString("DEFAULT_DB_DATE_FORMAT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FIELD_LEFT_DELIM.
        /// </summary>
        internal static string FIELD_LEFT_DELIM {
            get {
                return ResourceManager.GetString("FIELD_LEFT_DELIM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FIELD_NAME_CACHE.
        /// </summary>
        internal static string FIELD_NAME_CACHE {
            get {
                return ResourceManager.GetString("FIELD_NAME_CACHE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FIELD_RIGHT_DELIM.
        /// </summary>
        internal static string FIELD_RIGHT_DELIM {
            get {
                return ResourceManager.GetString("FIELD_RIGHT_DELIM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ITEM.
        /// </summary>
        internal static string ITEM {
            get {
                return ResourceManager.GetString("ITEM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to JOIN_IS_NULL.
        /// </summary>
        internal static string JOIN_IS_NULL {
            get {
                return ResourceManager.GetString("JOIN_IS_NULL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to JOIN_SYNTAX.
        /// </summary>
        internal static string JOIN_SYNTAX {
            get {
                return ResourceManager.GetString("JOIN_SYNTAX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to JOIN_TYPE.
        /// </summary>
        internal static string JOIN_TYPE {
            get {
                return ResourceManager.GetString("JOIN_TYPE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to KEYWORDS.
        /// </summary>
        internal static string KEYWORDS {
            get {
                return ResourceManager.GetString("KEYWORDS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to LAST_INSERT_ID.
        /// </summary>
        internal static string LAST_INSERT_ID {
            get {
                return ResourceManager.GetString("LAST_INSERT_ID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to NAME.
        /// </summary>
        internal static string NAME {
            get {
                return ResourceManager.GetString("NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to NUMERAL_PREFIX_SUPPORN.
        /// </summary>
        internal static string NUMERAL_PREFIX_SUPPORN {
            get {
                return ResourceManager.GetString("NUMERAL_PREFIX_SUPPORN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to QUERY_DELIM.
        /// </summary>
        internal static string QUERY_DELIM {
            get {
                return ResourceManager.GetString("QUERY_DELIM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SQL_COMMENT.
        /// </summary>
        internal static string SQL_COMMENT {
            get {
                return ResourceManager.GetString("SQL_COMMENT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SUPPORT_RELATIONSHIP.
        /// </summary>
        internal static string SUPPORT_RELATIONSHIP {
            get {
                return ResourceManager.GetString("SUPPORT_RELATIONSHIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SUPPORT_SELECT_FROM_SELECT.
        /// </summary>
        internal static string SUPPORT_SELECT_FROM_SELECT {
            get {
                return ResourceManager.GetString("SUPPORT_SELECT_FROM_SELECT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TOP_RECORDS_CLAUSE.
        /// </summary>
        internal static string TOP_RECORDS_CLAUSE {
            get {
                return ResourceManager.GetString("TOP_RECORDS_CLAUSE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TOP_RECORDS_PLACE.
        /// </summary>
        internal static string TOP_RECORDS_PLACE {
            get {
                return ResourceManager.GetString("TOP_RECORDS_PLACE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TOP_RECORDS_SYNTAX.
        /// </summary>
        internal static string TOP_RECORDS_SYNTAX {
            get {
                return ResourceManager.GetString("TOP_RECORDS_SYNTAX", resourceCulture);
            }
        }
    }
}

#pragma warning restore 1591
