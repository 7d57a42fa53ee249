/*
 * Gathers string constants naming database server types, one per engine. Several values differ
 * from their constant names in spelling or case, so matching a server type must use the value
 * strings, not the constant names.
 */
namespace CCDB
{
    public static class DBTypeNames
    {
        public const string ANSI_SQL_92 = "ANSI SQL-92";
        public const string DB2 = "DB2";
        public const string HYPERSONC_SQL = "HSQLDB";
        public const string INFORMIX = "Informix";
        public const string INTERBASE = "InterBase";
        public const string FIREBIRD = "Firebird";
        public const string MS_ACCESS = "ACCESS";
        public const string MSQL = "mSQL";
        public const string MYSQL = "MySQL";
        public const string NEXUSDB = "NexusDB";
        public const string ORACLE = "Oracle";
        public const string POSTGRESQL = "PostgreSQL";
        public const string R_BASE = "R:BASE";
        public const string MSSQL = "Microsoft SQL Server";
        public const string SQLITE = "SQLite";
        public const string SYBASE = "Sybase";
        public const string VFP_DBC = "FoxPro";
    }
}
