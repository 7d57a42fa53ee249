using System;
using System.Linq;
using System.Threading.Tasks;
using ELRINEX;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>Metadata listing of the test schema through DatabaseManagerEx, as CCDB opens providers.</summary>
    public class ElrinexMetadataTests
    {
        internal static IDbProvider Open(ConnectionType type, string connectionString)
        {
            IDbProvider p = new DatabaseManagerEx().Add(type, "test", connectionString);
            p.ShowTables = true;
            p.ShowViews = true;
            p.Open();
            return p;
        }

        internal static string Column(DataTableEx t, string name)
        {
            return Column(t.Rows, name);
        }

        internal static string Column(System.Collections.Generic.IEnumerable<DataRowEx> rows, string name)
        {
            return string.Join(",", rows.Select(r => Convert.ToString(r[name])).OrderBy(s => s));
        }

        // PostgreSQL lists its database as catalog and "public" as schema; MySqlNative lists the
        // database as schema. ODBC MariaDB reports "MariaDB", which the provider runs as plain
        // ANSI SQL-92: no catalogs, schemas or foreign keys, and the driver returns no routine
        // parameters.
        [Theory]
        [InlineData("pg", true)]
        [InlineData("mysqlnative", true)]
        [InlineData("mariaodbc", false)]
        public void ListsTestSchemaMetadata(string server, bool listsForeignKeysAndParameters)
        {
            string cat = server == "pg" ? TestDb.Database : null;
            string sch = server == "pg" ? "public" : server == "mysqlnative" ? TestDb.Database : null;
            IDbProvider p = server == "pg" ? Open(ConnectionType.Odbc, TestDb.PgOdbc)
                : server == "mysqlnative" ? Open(ConnectionType.MySqlNative, TestDb.MySql) : Open(ConnectionType.Odbc, TestDb.MariaOdbc);
            try
            {
                if (cat != null) Assert.Contains(cat, Column(p.GetCatalogs(), "CATALOG_NAME").Split(','));
                if (sch != null) Assert.Contains(sch, Column(p.GetSchemes(), "SCHEMA_NAME").Split(','));
                DataTableEx tables = p.GetTables(cat, sch);
                Assert.Equal((int)ElrinexTableTypes.Table, (int)tables.Rows.Single(r => "orders".Equals(r["TABLE_NAME"]))["TABLE_TYPE"]);
                Assert.Equal((int)ElrinexTableTypes.View, (int)tables.Rows.Single(r => "customer_orders".Equals(r["TABLE_NAME"]))["TABLE_TYPE"]);
                DataTableEx columns = p.GetColumns(cat, sch, "orders");
                Assert.Equal("amount,customer_id,note,order_id", Column(columns, "COLUMN_NAME"));
                Assert.Equal(typeof(int), columns.Rows.Single(r => "order_id".Equals(r["COLUMN_NAME"]))["NATIVE_TYPE"]);
                Assert.Equal("order_id", Column(p.GetPrimaryKey(cat, sch, "orders"), "PK_COLUMN_NAME"));
                Assert.Contains("order_total", Column(p.GetProcedures(cat, sch), "PROCEDURE_NAME").Split(','));
                if (!listsForeignKeysAndParameters)
                    return;
                DataTableEx fks = p.GetForeignKeys(cat, sch, "orders");
                Assert.Equal("customers.customer_id", fks.Rows.Single()["PK_TABLE_NAME"] + "." + fks.Rows.Single()["PK_COLUMN_NAME"]);
                Assert.Contains("p_customer_id", Column(p.GetProcedureParameters(cat, sch, "order_total"), "PROC_PARAMETER_NAME"));
            }
            finally
            {
                p.Dispose();
            }
        }

        // PostgreSQL through ODBC: the driver's parameter kinds (2 input-output, 4 output) keep
        // their direction.
        [Fact]
        public void PgOutputParameterDirections()
        {
            TestDb.Execute(TestDb.PgOdbc, "CREATE FUNCTION elrinex_split(p_in integer, INOUT p_io integer, OUT p_out integer)"
                + " AS 'SELECT p_io, p_in' LANGUAGE sql");
            IDbProvider p = Open(ConnectionType.Odbc, TestDb.PgOdbc);
            try
            {
                DataTableEx parameters = p.GetProcedureParameters(TestDb.Database, "public", "elrinex_split");
                Assert.Equal("p_in:Input,p_io:InputOutput,p_out:Output", string.Join(",", parameters.Rows
                    .Select(r => r["PROC_PARAMETER_NAME"] + ":" + (ElrinexParameterDirection)r["PROC_PARAMETER_DIRECTION"]).OrderBy(s => s)));
            }
            finally
            {
                p.Dispose();
                TestDb.Execute(TestDb.PgOdbc, "DROP FUNCTION elrinex_split(integer, integer)");
            }
        }

        // The SQLite column strategy reads the driver's column catalog, whose ORDINAL_POSITION is
        // a 32-bit integer (here PostgreSQL's driver).
        [Fact]
        public void SqliteColumnStrategyReadsOrdinals()
        {
            IDbProvider p = Open(ConnectionType.Odbc, TestDb.PgOdbc);
            Type type = typeof(IDbProvider).Assembly.GetType("ELRINEX.Odbc.Metadata.OdbcSqliteColumnsStrategy");
            object strategy = Activator.CreateInstance(type, p, p.GetType().GetProperty("NativeConnection").GetValue(p));
            DataTableEx columns = (DataTableEx)type.GetMethod("GetColumns").Invoke(strategy, new object[] { null, null, "orders" });
            p.Dispose();
            Assert.Equal("1,2,3,4", Column(columns, "ORDINAL_POSITION"));
        }

        // MariaDB through ODBC (the ANSI column strategy): a varchar's length is its size in
        // characters, not in bytes; a datetime or time column's date-time precision is its size,
        // not the radix of its digits.
        [Fact]
        public void MariaOdbcColumnSizes()
        {
            TestDb.Execute(TestDb.MariaOdbc, "CREATE TABLE elrinex_sizes (v varchar(50), dt datetime, t time)");
            IDbProvider p = Open(ConnectionType.Odbc, TestDb.MariaOdbc);
            try
            {
                DataTableEx columns = p.GetColumns(null, null, "elrinex_sizes");
                Assert.Equal("dt::19,t::8,v:50:", string.Join(",", columns.Rows
                    .Select(r => r["COLUMN_NAME"] + ":" + r["MAX_LENGTH"] + ":" + r["DATE_TIME_PRECISION"]).OrderBy(s => s)));
            }
            finally
            {
                p.Dispose();
                TestDb.Execute(TestDb.MariaOdbc, "DROP TABLE elrinex_sizes");
            }
        }

        // OLE DB numeric, decimal and currency columns, such as an amount with a scale, are not
        // integers or text.
        [Fact]
        public void OleDbNumericColumnsKeepFractions()
        {
            var convert = new ELRINEX.OleDb.Strategy.OleDbStrategyFactory().InstanceConvertDataTypeStrategy();
            Assert.Equal(ElrinexSimpleTypes.CCFloat, convert.ToSimpleType((int)System.Data.OleDb.OleDbType.Numeric, 19));
            Assert.Equal(ElrinexSimpleTypes.CCFloat, convert.ToSimpleType((int)System.Data.OleDb.OleDbType.Decimal, 19));
            Assert.Equal(ElrinexSimpleTypes.CCFloat, convert.ToSimpleType((int)System.Data.OleDb.OleDbType.Currency, 19));
            Assert.Equal(typeof(decimal), convert.ToNativeType((int)System.Data.OleDb.OleDbType.Numeric));
        }

        // The Firebird parameter strategy over PostgreSQL's driver rows: a numeric result keeps
        // its precision and scale, a time its fractional seconds.
        [Fact]
        public void FirebirdParameterStrategyReadsSizes()
        {
            TestDb.Execute(TestDb.PgOdbc, "CREATE FUNCTION elrinex_sizes(p_at time) RETURNS numeric AS 'SELECT 1.0' LANGUAGE sql");
            IDbProvider p = Open(ConnectionType.Odbc, TestDb.PgOdbc);
            try
            {
                Type type = typeof(IDbProvider).Assembly.GetType("ELRINEX.Odbc.Metadata.OdbcFireBirdProcedureParametersStrategy");
                var parameters = ((DataTableEx)type.GetMethod("GetProcedureParameters")
                    .Invoke(Activator.CreateInstance(type, p), new object[] { TestDb.Database, "public", "elrinex_sizes" })).Rows;
                DataRowEx result = parameters.Single(r => !"p_at".Equals(r["PROC_PARAMETER_NAME"]));
                Assert.Equal("28,6", result["NUMERIC_PRECISION"] + "," + result["NUMERIC_SCALE"]);
                Assert.Equal(6L, parameters.Single(r => "p_at".Equals(r["PROC_PARAMETER_NAME"]))["DATE_TIME_PRECISION"]);
            }
            finally
            {
                p.Dispose();
                TestDb.Execute(TestDb.PgOdbc, "DROP FUNCTION elrinex_sizes(time)");
            }
        }

        // Keyed background requests run on their own, with no catalogs, schemas or tables request
        // pending.
        [Fact]
        public void KeyedAsyncRequestsGiveRows()
        {
            IDbProvider p = Open(ConnectionType.Odbc, TestDb.PgOdbc);
            var procedures = new TaskCompletionSource<GetMetadataCompletedEventArgs>();
            var columns = new TaskCompletionSource<GetMetadataCompletedEventArgs>();
            p.GetProceduresCompleted += (s, e) => procedures.TrySetResult(e);
            p.GetColumnsCompleted += (s, e) => columns.TrySetResult(e);
            p.GetProcedureAsync("procedures", TestDb.Database, "public");
            p.GetColumnsAsync("columns", TestDb.Database, "public", "orders");
            Assert.True(Task.WaitAll(new Task[] { procedures.Task, columns.Task }, 30000));
            p.Dispose();
            Assert.False(procedures.Task.Result.Cancelled);
            Assert.Contains("order_total", Column(procedures.Task.Result.Result, "PROCEDURE_NAME").Split(','));
            Assert.False(columns.Task.Result.Cancelled);
            Assert.Equal("amount,customer_id,note,order_id", Column(columns.Task.Result.Result, "COLUMN_NAME"));
        }

        // A failed statement leaves the provider's own ODBC connection open for the next one.
        [Fact]
        public void FailedCommandKeepsConnectionOpen()
        {
            IDbProvider p = Open(ConnectionType.Odbc, TestDb.PgOdbc);
            ElrinexCommand cmd = p.CreateCommand();
            cmd.CommandText = "SELECT no_such_column FROM orders";
            Assert.ThrowsAny<Exception>(() => cmd.ExecuteReader());
            cmd.CommandText = "SELECT count(*) FROM orders";
            object count = cmd.ExecuteScalar();
            p.Dispose();
            Assert.Equal(3L, Convert.ToInt64(count));
        }

        // PostgreSQL through ODBC names a foreign key by its constraint, not by a column.
        [Fact]
        public void PgForeignKeyIsNamedByItsConstraint()
        {
            IDbProvider p = Open(ConnectionType.Odbc, TestDb.PgOdbc);
            DataTableEx fks = p.GetForeignKeys(TestDb.Database, "public", "orders");
            p.Dispose();
            Assert.Equal("orders_customer_id_fkey", fks.Rows.Single()["KEY_NAME"]);
        }

        // The MySQL tables strategy, here over MariaDB's driver, lists only the database asked for
        // as schema.
        [Fact]
        public void MysqlTablesStrategyKeepsToTheSchema()
        {
            IDbProvider p = Open(ConnectionType.Odbc, TestDb.MariaOdbc);
            Type type = typeof(IDbProvider).Assembly.GetType("ELRINEX.Odbc.Metadata.MysqlOdbcGetTablesStrategy");
            object strategy = Activator.CreateInstance(type);
            type.GetProperty("Context").SetValue(strategy, p);
            DataTableEx tables = (DataTableEx)type.GetMethod("GetTables").Invoke(strategy, new object[] { null, TestDb.Database });
            p.Dispose();
            Assert.Equal("customer_orders,customers,orders", Column(tables, "TABLE_NAME"));
        }
    }
}
