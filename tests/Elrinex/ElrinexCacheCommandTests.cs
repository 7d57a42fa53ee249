/*
 * Exercises ELRINEX providers made by DatabaseManagerEx against the PostgreSQL (through ODBC) and
 * MySQL test databases. The tests cover metadata cached to XML and restored with no server,
 * commands with {name} parameter tags, stored procedures, paged adapter fills, open failures,
 * per-table reset of data dictionary properties, and cached foreign keys. Providers come from
 * ElrinexMetadataTests.Open, which shows tables and views and opens the connection. Rows are
 * compared as sorted, comma-joined values through its Column helper. The expected orders are 10
 * and 11 for customer 1 and 12 for customer 2.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using ELRINEX;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>Metadata cache kept as XML, and commands, through providers made by DatabaseManagerEx.</summary>
    public class ElrinexCacheCommandTests
    {
        [Fact]
        public void CacheSavedToXmlAnswersOfflineWithoutServer()
        {
            // A unique temp file name keeps repeated or parallel runs apart.
            string file = Path.Combine(Path.GetTempPath(), "elrinex-cache-" + Guid.NewGuid() + ".xml");
            IDbProvider online = ElrinexMetadataTests.Open(ConnectionType.Odbc, TestDb.PgOdbc);
            // Both lists are read online first, so the cache holds them when it is saved to the
            // file.
            string tables = ElrinexMetadataTests.Column(online.GetTables(TestDb.Database, "public"), "TABLE_NAME");
            string columns = ElrinexMetadataTests.Column(online.GetColumns(TestDb.Database, "public", "orders"), "COLUMN_NAME");
            online.SaveCacheToFile(file);
            online.Dispose();

            // The DSN does not exist, so any answer must come from the restored cache rather than
            // from a server.
            IDbProvider offline = new DatabaseManagerEx().Add(ConnectionType.Odbc, "test", "DSN=NoSuchDsn;");
            offline.ShowTables = true;
            offline.ShowViews = true;
            // Offline mode is on before the restore, and the file is deleted before the reads, so
            // the data must already be in memory.
            offline.SwitchToOfflineMode();
            offline.RestoreCacheFromFile(file);
            File.Delete(file);
            Assert.Equal(tables, ElrinexMetadataTests.Column(offline.GetTables(TestDb.Database, "public"), "TABLE_NAME"));
            Assert.Equal(columns, ElrinexMetadataTests.Column(offline.GetColumns(TestDb.Database, "public", "orders"), "COLUMN_NAME"));
        }

        [Fact]
        public void CommandWithParameterReadsRows()
        {
            IDbProvider p = ElrinexMetadataTests.Open(ConnectionType.Odbc, TestDb.PgOdbc);
            ElrinexCommand cmd = p.CreateCommand();
            // {cust} is the provider's parameter tag; it is matched by a ParameterName given
            // without braces.
            cmd.CommandText = "SELECT order_id FROM orders WHERE customer_id = {cust} ORDER BY order_id";
            ElrinexParameter par = cmd.CreateParameter();
            par.ParameterName = "cust";
            par.DbType = DbType.Int32;
            par.Value = 1;
            cmd.Parameters.Add(par);
            DataTableEx rows = new DataTableEx();
            using (var reader = cmd.ExecuteReader())
                reader.FillTableData(rows);
            Assert.Equal("10,11", ElrinexMetadataTests.Column(rows, "order_id"));

            // A value changed after Prepare is the one the next run binds.
            cmd.Prepare();
            par.Value = 2;
            DataTableEx again = new DataTableEx();
            using (var reader = cmd.ExecuteReader())
                reader.FillTableData(again);
            Assert.Equal("12", ElrinexMetadataTests.Column(again, "order_id"));

            // SelectQueryExecuter runs plain SQL through the same provider. It runs before
            // Dispose, and only its result is checked afterwards.
            DataSetEx set = new SelectQueryExecuter { Provider = p }.Execute("SELECT name FROM customers WHERE customer_id < 3");
            p.Dispose();
            Assert.Equal("Alice,Bob", ElrinexMetadataTests.Column(set.Tables[0], "name"));
        }

        // Over MySqlNative a prepared text command still gets its {name} tags rewritten and binds a
        // value changed after Prepare, a stored procedure runs twice with the same parameters, a
        // mediumint parameter is typed Int, and the adapter pages from startRec once.
        [Fact]
        public void MySqlNativePreparedCommandProcedureAndPagedFill()
        {
            IDbProvider p = ElrinexMetadataTests.Open(ConnectionType.MySqlNative, TestDb.MySql);
            try
            {
                ElrinexCommand cmd = p.CreateCommand();
                cmd.CommandText = "SELECT order_id FROM orders WHERE customer_id = {cust} ORDER BY order_id";
                cmd.Parameters.Add(new ElrinexParameter { ParameterName = "cust", DbType = DbType.Int32, Value = 1 });
                cmd.Prepare();
                DataTableEx rows = new DataTableEx();
                using (var reader = cmd.ExecuteReader())
                    reader.FillTableData(rows);
                Assert.Equal("10,11", ElrinexMetadataTests.Column(rows, "order_id"));
                // The value is changed through the collection after Prepare, so the next run must
                // bind 2; customer 2 has only order 12.
                cmd.Parameters[0].Value = 2;
                DataTableEx again = new DataTableEx();
                using (var reader = cmd.ExecuteReader())
                    reader.FillTableData(again);
                Assert.Equal("12", ElrinexMetadataTests.Column(again, "order_id"));

                ElrinexCommand proc = p.CreateCommand();
                proc.CommandText = "order_total";
                proc.CommandType = CommandType.StoredProcedure;
                proc.Parameters.Add(new ElrinexParameter { ParameterName = "p_customer_id", DbType = DbType.Int32, Value = 1 });
                proc.Parameters.Add(new ElrinexParameter { ParameterName = "p_total", DbType = DbType.Decimal, Direction = ParameterDirection.Output });
                // Run twice, so the same parameter objects have to bind again on the second run.
                proc.ExecuteNonQuery();
                proc.ExecuteNonQuery();
                ElrinexCommand create = p.CreateCommand();
                // CREATE OR REPLACE overwrites a procedure left behind by an earlier failed run.
                create.CommandText = "CREATE OR REPLACE PROCEDURE elrinex_medium(IN p_m mediumint) SELECT p_m";
                create.ExecuteNonQuery();
                DataTableEx parameters = p.GetProcedureParameters(null, TestDb.Database, "elrinex_medium");
                // Dropped before the assertion, so a failure does not leave the procedure behind.
                create.CommandText = "DROP PROCEDURE elrinex_medium";
                create.ExecuteNonQuery();
                Assert.Equal(ElrinexProcParamTypes.Int, (ElrinexProcParamTypes)parameters.Rows.Single()["CCS_TYPE"]);

                ElrinexDataAdapter adapter = p.CreateDataAdapter();
                ElrinexCommand select = p.CreateCommand();
                select.CommandText = "SELECT order_id FROM orders ORDER BY order_id";
                adapter.SelectCommand = select;
                DataTableEx all = new DataTableEx();
                // Fill(0, 0, ...) returns all three rows, so a zero count places no limit here.
                adapter.Fill(0, 0, all);
                Assert.Equal("10,11,12", ElrinexMetadataTests.Column(all, "order_id"));
                DataTableEx page = new DataTableEx();
                // Fill(1, 1, ...) skips one row and takes one: 10 is skipped and 11 is returned.
                adapter.Fill(1, 1, page);
                Assert.Equal("11", ElrinexMetadataTests.Column(page, "order_id"));
            }
            finally
            {
                p.Dispose();
            }
        }

        // Over ODBC the adapter pages from startRec up to maxRec, and a statement that fails while
        // its rows are made reaches the caller.
        [Fact]
        public void OdbcPagedFillGivesThePageOrTheError()
        {
            IDbProvider p = ElrinexMetadataTests.Open(ConnectionType.Odbc, TestDb.PgOdbc);
            try
            {
                ElrinexDataAdapter adapter = p.CreateDataAdapter();
                ElrinexCommand select = p.CreateCommand();
                select.CommandText = "SELECT order_id FROM orders ORDER BY order_id";
                select.Prepare();
                adapter.SelectCommand = select;
                DataTableEx page = new DataTableEx();
                // Fill(0, 2, ...) takes the first two rows, 10 and 11.
                adapter.Fill(0, 2, page);
                Assert.Equal("10,11", ElrinexMetadataTests.Column(page, "order_id"));

                // For order 11 the divisor is zero, so the statement fails only while its rows are
                // made, after row 10. The error must reach the caller as a DbException.
                select.CommandText = "SELECT 10 / (order_id - 11) AS x FROM orders ORDER BY order_id";
                select.Prepare();
                Assert.ThrowsAny<System.Data.Common.DbException>(() => adapter.Fill(0, 3, new DataTableEx()));
            }
            finally
            {
                p.Dispose();
            }
        }

        // Open passes the driver's error on after tracing it; the provider stays closed.
        [Theory]
        [InlineData(ConnectionType.Odbc, "DSN=NoSuchDsn;")]
        [InlineData(ConnectionType.MySqlNative, "Server=127.0.0.1;Port=1;Uid=backend;Pwd=backend;")]
        public void UnreachableServerGivesDriverError(ConnectionType type, string connectionString)
        {
            // Neither connection string reaches a server: one names a DSN that does not exist, the
            // other uses port 1 on the local machine.
            IDbProvider p = new DatabaseManagerEx().Add(type, "test", connectionString);
            Assert.ThrowsAny<System.Data.Common.DbException>(() => p.Open());
            // Uses ELRINEX's ConnectionState, qualified because System.Data has a type of the same
            // name.
            Assert.NotEqual(ELRINEX.ConnectionState.Open, p.State);
        }

        // Only the tables passed in lose their data dictionary properties.
        [Fact]
        public void ResetTablesDataDictionaryResetsOnlyGivenTables()
        {
            IDbProvider p = ElrinexMetadataTests.Open(ConnectionType.Odbc, TestDb.PgOdbc);
            DataTableEx tables = p.GetTables(TestDb.Database, "public");
            foreach (DataRowEx row in tables.Rows)
                row.ExtProps.Add("Caption", "x");
            // Appending the marked rows to the cache makes the next GetTables return them with
            // their properties.
            p.AppendCachedTables(tables);
            // A new table in the standard tables layout, holding only the orders row, names the
            // one table to reset.
            DataTableEx orders = DataTablesTemplates.CreateTables();
            orders.ImportRow(tables.Rows.Single(r => "orders".Equals(r["TABLE_NAME"])));
            p.ResetTablesDataDictionary(orders);
            DataTableEx after = p.GetTables(TestDb.Database, "public");
            p.Dispose();
            Assert.Empty(after.Rows.Single(r => "orders".Equals(r["TABLE_NAME"])).ExtProps);
            Assert.Equal("x", after.Rows.Single(r => "customers".Equals(r["TABLE_NAME"])).ExtProps["Caption"]);
        }

        // A second lookup of the same foreign keys is answered from the cache.
        [Fact]
        public void MySqlNativeForeignKeysAreCached()
        {
            IDbProvider p = ElrinexMetadataTests.Open(ConnectionType.MySqlNative, TestDb.MySql);
            // The first call goes to the server; the second, with the same arguments, must be
            // flagged FromCache.
            Assert.False(p.GetForeignKeys(null, TestDb.Database, "orders").FromCache);
            DataTableEx again = p.GetForeignKeys(null, TestDb.Database, "orders");
            p.Dispose();
            Assert.True(again.FromCache);
            // orders has exactly one foreign key, and it points to customers.
            Assert.Equal("customers", again.Rows.Single()["PK_TABLE_NAME"]);
        }
    }
}
