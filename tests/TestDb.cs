using System;

// WinForms under Mono and the shared test databases take one test at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace BackEnd.Tests
{
    /// <summary>The test databases that .ci/run starts; names come from its environment, with its defaults.</summary>
    public static class TestDb
    {
        static string Env(string name, string fallback)
        {
            string value = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(value) ? fallback : value;
        }

        public static string Database => Env("BACKEND_DB", "backend_test");
        public static string User => Env("BACKEND_USER", "backend");
        public static string Password => Env("BACKEND_PASSWORD", "backend");
        public static string PgDsn => Env("BACKEND_PG_DSN", "BackEndPg");
        public static string MariaDsn => Env("BACKEND_MARIA_DSN", "BackEndMaria");
        public static string PgOdbc => "DSN=" + PgDsn + ";UID=" + User + ";PWD=" + Password + ";";
        public static string MariaOdbc => "DSN=" + MariaDsn + ";UID=" + User + ";PWD=" + Password + ";";
        public static string MySql => Env("BACKEND_MYSQL_CONNECTION",
            "Server=127.0.0.1;Port=3306;Database=" + Database + ";Uid=" + User + ";Pwd=" + Password + ";");

        /// <summary>Runs one statement over ODBC, such as a test's own table or function.</summary>
        public static void Execute(string odbc, string sql)
        {
            using (var connection = new System.Data.Odbc.OdbcConnection(odbc))
            {
                connection.Open();
                new System.Data.Odbc.OdbcCommand(sql, connection).ExecuteNonQuery();
            }
        }
    }
}
