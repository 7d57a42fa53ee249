namespace ELRINEX.Cache {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class CacheXmlKeywords {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal CacheXmlKeywords() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ELRINEX.Cache.CacheXmlKeywords", typeof(CacheXmlKeywords).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string ALIAS {
            get {
                return ResourceManager.GetString("ALIAS", resourceCulture);
            }
        }
        
        internal static string ALL_ALIASES {
            get {
                return ResourceManager.GetString("ALL_ALIASES", resourceCulture);
            }
        }
        
        internal static string ALL_CATALOGS {
            get {
                return ResourceManager.GetString("ALL_CATALOGS", resourceCulture);
            }
        }
        
        internal static string ALL_CHIELDREN {
            get {
                return ResourceManager.GetString("ALL_CHIELDREN", resourceCulture);
            }
        }

        internal static string ALL_COLUMNS {
            get {
                return ResourceManager.GetString("ALL_COLUMNS", resourceCulture);
            }
        }
        
        internal static string ALL_DATA {
            get {
                return ResourceManager.GetString("ALL_DATA", resourceCulture);
            }
        }
        
        internal static string ALL_FOREIGN_KEYS {
            get {
                return ResourceManager.GetString("ALL_FOREIGN_KEYS", resourceCulture);
            }
        }

        internal static string ALL_PRIMARY_KEYS {
            get {
                return ResourceManager.GetString("ALL_PRIMARY_KEYS", resourceCulture);
            }
        }
        
        internal static string ALL_PROCEDURE_PARAMETERS {
            get {
                return ResourceManager.GetString("ALL_PROCEDURE_PARAMETERS", resourceCulture);
            }
        }
        
        internal static string ALL_PROCEDURES {
            get {
                return ResourceManager.GetString("ALL_PROCEDURES", resourceCulture);
            }
        }
        
        internal static string ALL_SCHEMES {
            get {
                return ResourceManager.GetString("ALL_SCHEMES", resourceCulture);
            }
        }
        
        internal static string ALL_SYNONYMS {
            get {
                return ResourceManager.GetString("ALL_SYNONYMS", resourceCulture);
            }
        }
        
        internal static string ALL_SYSTEM_TABLES {
            get {
                return ResourceManager.GetString("ALL_SYSTEM_TABLES", resourceCulture);
            }
        }
        
        internal static string ALL_SYSTEM_VIEWS {
            get {
                return ResourceManager.GetString("ALL_SYSTEM_VIEWS", resourceCulture);
            }
        }

        internal static string ALL_TABLES {
            get {
                return ResourceManager.GetString("ALL_TABLES", resourceCulture);
            }
        }
        
        internal static string ALL_VIEWS {
            get {
                return ResourceManager.GetString("ALL_VIEWS", resourceCulture);
            }
        }
        
        internal static string CALLATION_CATALOG {
            get {
                return ResourceManager.GetString("CALLATION_CATALOG", resourceCulture);
            }
        }

        internal static string CATALOG_ELEMENT {
            get {
                return ResourceManager.GetString("CATALOG_ELEMENT", resourceCulture);
            }
        }
        
        internal static string CATALOG_NAME {
            get {
                return ResourceManager.GetString("CATALOG_NAME", resourceCulture);
            }
        }
        
        internal static string CHARACTER_MAXIMUM_LENGHT {
            get {
                return ResourceManager.GetString("CHARACTER_MAXIMUM_LENGHT", resourceCulture);
            }
        }
        
        internal static string CHARACTER_OCTET_LENGTH {
            get {
                return ResourceManager.GetString("CHARACTER_OCTET_LENGTH", resourceCulture);
            }
        }
        
        internal static string CHARACTER_SET_CATALOG {
            get {
                return ResourceManager.GetString("CHARACTER_SET_CATALOG", resourceCulture);
            }
        }

        internal static string CHARACTER_SET_NAME {
            get {
                return ResourceManager.GetString("CHARACTER_SET_NAME", resourceCulture);
            }
        }
        
        internal static string CHARACTER_SET_SCHEMA {
            get {
                return ResourceManager.GetString("CHARACTER_SET_SCHEMA", resourceCulture);
            }
        }
        
        internal static string CHECK_OPTION {
            get {
                return ResourceManager.GetString("CHECK_OPTION", resourceCulture);
            }
        }

        internal static string COLUMN_DEFAULT {
            get {
                return ResourceManager.GetString("COLUMN_DEFAULT", resourceCulture);
            }
        }
        
        internal static string COLUMN_ELEMENT {
            get {
                return ResourceManager.GetString("COLUMN_ELEMENT", resourceCulture);
            }
        }
        
        internal static string COLUMN_GUID {
            get {
                return ResourceManager.GetString("COLUMN_GUID", resourceCulture);
            }
        }
        
        internal static string CREATED {
            get {
                return ResourceManager.GetString("CREATED", resourceCulture);
            }
        }

        internal static string DATA_SOURCE {
            get {
                return ResourceManager.GetString("DATA_SOURCE", resourceCulture);
            }
        }
        
        internal static string DATABASE_ELEMENT {
            get {
                return ResourceManager.GetString("DATABASE_ELEMENT", resourceCulture);
            }
        }
        
        internal static string DATASOURCE_PROCEDURE {
            get {
                return ResourceManager.GetString("DATASOURCE_PROCEDURE", resourceCulture);
            }
        }
        
        internal static string DATASOURCE_SQL {
            get {
                return ResourceManager.GetString("DATASOURCE_SQL", resourceCulture);
            }
        }
        
        internal static string DATASOURCE_TABLE {
            get {
                return ResourceManager.GetString("DATASOURCE_TABLE", resourceCulture);
            }
        }

        internal static string DATASOURCE_TYPE {
            get {
                return ResourceManager.GetString("DATASOURCE_TYPE", resourceCulture);
            }
        }
        
        internal static string DATE_TIME_PRECISION {
            get {
                return ResourceManager.GetString("DATE_TIME_PRECISION", resourceCulture);
            }
        }
        
        internal static string DEFAULT_CHARACTER_SET {
            get {
                return ResourceManager.GetString("DEFAULT_CHARACTER_SET", resourceCulture);
            }
        }

        internal static string DEFAULT_CHARACTER_SET_NAME {
            get {
                return ResourceManager.GetString("DEFAULT_CHARACTER_SET_NAME", resourceCulture);
            }
        }
        
        internal static string DEFAULT_CHARACTER_SET_SCHEMA {
            get {
                return ResourceManager.GetString("DEFAULT_CHARACTER_SET_SCHEMA", resourceCulture);
            }
        }
        
        internal static string DEFAULT_SAVED_COLLECTION {
            get {
                return ResourceManager.GetString("DEFAULT_SAVED_COLLECTION", resourceCulture);
            }
        }

        internal static string DEFAULT_VALUE {
            get {
                return ResourceManager.GetString("DEFAULT_VALUE", resourceCulture);
            }
        }

        internal static string DESCRIPTION {
            get {
                return ResourceManager.GetString("DESCRIPTION", resourceCulture);
            }
        }
        
        internal static string DISPLAY_NAME {
            get {
                return ResourceManager.GetString("DISPLAY_NAME", resourceCulture);
            }
        }
        
        internal static string ELEMENT_NAME {
            get {
                return ResourceManager.GetString("ELEMENT_NAME", resourceCulture);
            }
        }
        
        internal static string FIELD_NAME {
            get {
                return ResourceManager.GetString("FIELD_NAME", resourceCulture);
            }
        }
        
        internal static string FIELDS {
            get {
                return ResourceManager.GetString("FIELDS", resourceCulture);
            }
        }
        
        internal static string FOREIGN_KEY_ELEMENT {
            get {
                return ResourceManager.GetString("FOREIGN_KEY_ELEMENT", resourceCulture);
            }
        }

        internal static string FULL_DATA {
            get {
                return ResourceManager.GetString("FULL_DATA", resourceCulture);
            }
        }
        
        internal static string HAS_DEFAULT {
            get {
                return ResourceManager.GetString("HAS_DEFAULT", resourceCulture);
            }
        }
        
        internal static string ID {
            get {
                return ResourceManager.GetString("ID", resourceCulture);
            }
        }
        
        internal static string IS_COMPUTED {
            get {
                return ResourceManager.GetString("IS_COMPUTED", resourceCulture);
            }
        }
        
        internal static string IS_CUSTOM {
            get {
                return ResourceManager.GetString("IS_CUSTOM", resourceCulture);
            }
        }
        
        internal static string IS_NULLABLE {
            get {
                return ResourceManager.GetString("IS_NULLABLE", resourceCulture);
            }
        }
        
        internal static string IS_VISIBLE {
            get {
                return ResourceManager.GetString("IS_VISIBLE", resourceCulture);
            }
        }

        internal static string JOIN_TABLES {
            get {
                return ResourceManager.GetString("JOIN_TABLES", resourceCulture);
            }
        }
        
        internal static string NAME {
            get {
                return ResourceManager.GetString("NAME", resourceCulture);
            }
        }
        
        internal static string NUMERIC_PRECISION {
            get {
                return ResourceManager.GetString("NUMERIC_PRECISION", resourceCulture);
            }
        }

        internal static string NUMERIC_PRECISION_RADIX {
            get {
                return ResourceManager.GetString("NUMERIC_PRECISION_RADIX", resourceCulture);
            }
        }
        
        internal static string NUMERIC_SCALE {
            get {
                return ResourceManager.GetString("NUMERIC_SCALE", resourceCulture);
            }
        }
        
        internal static string ORDINAL_POSITION {
            get {
                return ResourceManager.GetString("ORDINAL_POSITION", resourceCulture);
            }
        }
        
        internal static string OWNER {
            get {
                return ResourceManager.GetString("OWNER", resourceCulture);
            }
        }

        internal static string PARAMETER_ELEMENT {
            get {
                return ResourceManager.GetString("PARAMETER_ELEMENT", resourceCulture);
            }
        }
        
        internal static string PRIMARY_KEY_ELEMENT {
            get {
                return ResourceManager.GetString("PRIMARY_KEY_ELEMENT", resourceCulture);
            }
        }
        
        internal static string PROCEDURE_DATE_CREATED {
            get {
                return ResourceManager.GetString("PROCEDURE_DATE_CREATED", resourceCulture);
            }
        }
        
        internal static string PROCEDURE_DATE_MODIFIED {
            get {
                return ResourceManager.GetString("PROCEDURE_DATE_MODIFIED", resourceCulture);
            }
        }
        
        internal static string PROCEDURE_DESCRIPTION {
            get {
                return ResourceManager.GetString("PROCEDURE_DESCRIPTION", resourceCulture);
            }
        }

        internal static string PROCEDURE_ELEMENT {
            get {
                return ResourceManager.GetString("PROCEDURE_ELEMENT", resourceCulture);
            }
        }
        
        internal static string PROCEDURE_ORIGINAL_NAME {
            get {
                return ResourceManager.GetString("PROCEDURE_ORIGINAL_NAME", resourceCulture);
            }
        }
        
        internal static string PROCEDURE_TYPE {
            get {
                return ResourceManager.GetString("PROCEDURE_TYPE", resourceCulture);
            }
        }
        
        internal static string PROCEDURES_COLLECTION {
            get {
                return ResourceManager.GetString("PROCEDURES_COLLECTION", resourceCulture);
            }
        }

        internal static string PROP_ID {
            get {
                return ResourceManager.GetString("PROP_ID", resourceCulture);
            }
        }
        
        internal static string ROOT_ELEMENT {
            get {
                return ResourceManager.GetString("ROOT_ELEMENT", resourceCulture);
            }
        }
        
        internal static string SCHEMA_ELEMENT {
            get {
                return ResourceManager.GetString("SCHEMA_ELEMENT", resourceCulture);
            }
        }
        
        internal static string SCHEMA_NAME {
            get {
                return ResourceManager.GetString("SCHEMA_NAME", resourceCulture);
            }
        }
        
        internal static string SOURCE_TYPE {
            get {
                return ResourceManager.GetString("SOURCE_TYPE", resourceCulture);
            }
        }
        
        internal static string TABLE_ELEMENT {
            get {
                return ResourceManager.GetString("TABLE_ELEMENT", resourceCulture);
            }
        }
        
        internal static string TABLE_NAME {
            get {
                return ResourceManager.GetString("TABLE_NAME", resourceCulture);
            }
        }
        
        internal static string TYPE {
            get {
                return ResourceManager.GetString("TYPE", resourceCulture);
            }
        }
    }
}
