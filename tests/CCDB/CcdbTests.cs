/*
 * Integration tests for the CCDB connection layer. They run against the PostgreSQL ODBC source and
 * the MySQL host that TestDb describes. Most tests open a named connection through OpenPg. They
 * then read catalog metadata, run SQL or procedures, and check field counts, types and values.
 * Tests that add functions or rows to the shared database remove them in a finally block, so a
 * failed assertion does not leave objects that would break the next run. The later tests cover
 * XML-described queries, the table parser and lexer, data dictionary overlays with their cache
 * file, and DSN browsing.
 */
using System;
using System.IO;
using System.Linq;
using CCDB;
using CCDB.ConvertingTools;
using Host;
using Xunit;

namespace BackEnd.Tests
{
    public class CcdbTests
    {
        /// <summary>
        /// Adds a connection named "pg" to the given collection and opens it. Open's outcome is
        /// checked through LastException on the concrete Connection, so a failed open stops the
        /// test here rather than showing up later as missing metadata. The cast requires Add to
        /// return a Connection.
        /// </summary>
        static IConnection OpenPg(Connections connections)
        {
            IConnection connection = connections.Add("pg", TestDb.PgDsn, TestDb.User, TestDb.Password, DBConnectionType.ctODBC);
            connection.Open();
            Assert.Null(((Connection)connection).LastException);
            return connection;
        }

        [Fact]
        public void TestChecksOdbcDsnAndMySqlHostAndRejectsWrongDsn()
        {
            Connections connections = new Connections();
            // No owner is passed (null). A valid ODBC DSN passes without throwing. With ctMySQL
            // the same argument carries a host address instead of a DSN.
            connections.Test(null, TestDb.PgDsn, TestDb.User, TestDb.Password, DBConnectionType.ctODBC);
            connections.Test(null, "127.0.0.1", TestDb.User, TestDb.Password, DBConnectionType.ctMySQL);
            // An unknown DSN makes Test throw a plain Exception. Its InnerException must be set,
            // so the driver's own error stays reachable.
            Exception error = Assert.Throws<Exception>(() => connections.Test(null, "NoSuchDsn", TestDb.User, TestDb.Password, DBConnectionType.ctODBC));
            Assert.NotNull(error.InnerException);
        }

        [Fact]
        public void NamedConnectionReadsMetadataAndTableSchema()
        {
            IConnection connection = OpenPg(new Connections());
            // Catalogs, schemas and tables are filled by Open alone. Procedures need the separate
            // OpenSchema call further down.
            Assert.True(connection.Catalogs.Count > 0);
            Assert.True(connection.Schemas.Contains("public"));
            Assert.True(connection.Tables.Contains("orders"));
            // A changed setting rebuilds the provider on Open, and the tables load again.
            connection.Password = "";
            connection.Password = TestDb.Password;
            connection.Open();
            Assert.True(connection.Tables.Contains("orders"));
            // Procedures are not part of what Open loads, so they are requested explicitly before
            // the lookup.
            connection.OpenSchema(OpenSchemaType.DBSchemaProcedures);
            Assert.True(connection.Procedures.Contains("order_total"));

            // The collection item is cast to IDefTable to reach table-level schema. OpenSchema
            // loads the columns and primary keys, and FetchForeignKeys loads the foreign keys;
            // both run before any field is checked.
            IDefTable orders = (IDefTable)connection.Tables["orders"];
            orders.OpenSchema();
            orders.FetchForeignKeys();
            Assert.Equal(4, orders.Fields.Count);
            Assert.Equal(CCParameterTypes.CCInteger, orders.Fields["order_id"].SimpleType);
            // A key column reports -1, the COM-style true, not 1.
            Assert.Equal(-1, orders.Fields["order_id"].IsPrimaryKey);
            Assert.Equal("order_id", orders.PrimaryKeys[0].PKColumnName);
            Assert.Equal("customers", orders.ForeignKeys[0].FKTable);
            Assert.Equal("customer_id", orders.ForeignKeys[0].FKColumnName);
        }

        [Fact]
        public void SqlReadsSelectSchemaAndRunsStatements()
        {
            IConnection connection = OpenPg(new Connections());
            IDefSQL sql = connection.SQL;
            sql.SQLStatment = "SELECT customer_id, name FROM customers ORDER BY customer_id";
            // OpenSchema reads the result columns of SQLStatment. Success leaves Exception as an
            // empty string, not null.
            sql.OpenSchema();
            Assert.Equal("", sql.Exception);
            Assert.Equal(2, sql.Fields.Count);
            // Values are read only after positioning with MoveFirst and then MoveNext. The same
            // pair comes before every row read in this file.
            sql.MoveFirst();
            sql.MoveNext();
            Assert.Equal("Alice", sql.Fields["name"].Value);
            try
            {
                // Both statements go in one string and run in order, so the UPDATE finds the row
                // the INSERT just added.
                sql.BatchExecute("INSERT INTO customers VALUES (9, 'Tmp', NULL, NULL); UPDATE customers SET name = 'Tmp2' WHERE customer_id = 9", 0);
                sql.Execute("SELECT name FROM customers WHERE customer_id = 9");
                sql.MoveFirst();
                sql.MoveNext();
                Assert.Equal("Tmp2", sql.Fields["name"].Value);
            }
            finally
            {
                // The cleanup goes through TestDb's own PgOdbc connection, independent of the CCDB
                // connection under test.
                TestDb.Execute(TestDb.PgOdbc, "DELETE FROM customers WHERE customer_id = 9");
            }
        }

        [Fact]
        public void ProcedureReadsParametersRunsWithValuesAndGivesResultFields()
        {
            // CREATE FUNCTION without OR REPLACE fails if the function exists, so it is created
            // per test and dropped in the finally block.
            TestDb.Execute(TestDb.PgOdbc, "CREATE FUNCTION ccdb_orders(p_customer_id integer) RETURNS TABLE(order_id integer, amount numeric)"
                + " AS 'SELECT order_id, amount FROM orders WHERE customer_id = p_customer_id ORDER BY order_id' LANGUAGE sql");
            try
            {
                IConnection connection = OpenPg(new Connections());
                connection.OpenSchema(OpenSchemaType.DBSchemaProcedures);
                IDefProcedure procedure = connection.Procedures["ccdb_orders"];
                procedure.OpenSchema();
                Assert.Equal(DBSPParameterType.INPUT, procedure.Parameters["p_customer_id"].Direction);
                Assert.Equal(CCParameterTypes.CCInteger, procedure.Parameters["p_customer_id"].SimpleType);
                // Values are given as strings, even for an integer parameter. Results come back as
                // strings too ("10").
                procedure.Parameters["p_customer_id"].Value = "1";
                procedure.Execute();
                Assert.Equal("", procedure.Exception);
                Assert.Equal(2, procedure.Fields.Count);
                procedure.MoveFirst();
                procedure.MoveNext();
                Assert.Equal("10", procedure.Fields["order_id"].Value);
                // Customer 99 has no orders, so after a new Execute and MoveFirst, Eof is nonzero.
                // Eof is an integer flag, not a bool.
                procedure.Parameters["p_customer_id"].Value = "99";
                procedure.Execute();
                procedure.MoveFirst();
                Assert.NotEqual(0, procedure.Eof);
            }
            finally
            {
                TestDb.Execute(TestDb.PgOdbc, "DROP FUNCTION ccdb_orders(integer)");
            }
        }

        [Fact]
        public void ProcedureTimestampParameterFromXmlKeepsItsDate()
        {
            TestDb.Execute(TestDb.PgOdbc, "CREATE FUNCTION ccdb_stamp(p_at timestamp) RETURNS TABLE(v text) AS 'SELECT p_at::text' LANGUAGE sql");
            try
            {
                IConnection connection = OpenPg(new Connections());
                connection.OpenSchema(OpenSchemaType.DBSchemaProcedures);
                IDefProcedure procedure = connection.Procedures["ccdb_stamp"];
                // AttachXml supplies the parameter list from an XML description instead of reading
                // it from the database. Its dataType 'Timestamp' gives the CCDateTime simple type.
                procedure.AttachXml("<SPParameters><SPParameter parameterName='p_at' dataType='Timestamp' direction='Input'/></SPParameters>");
                Assert.Equal(CCParameterTypes.CCDateTime, procedure.Parameters["p_at"].SimpleType);
                procedure.Parameters["p_at"].Value = "2024-05-06 07:08:09";
                procedure.Execute();
                Assert.Equal("", procedure.Exception);
                procedure.MoveFirst();
                procedure.MoveNext();
                // The function returns p_at::text, so getting the same text back shows the date
                // and time were bound without being shifted or reformatted.
                Assert.Equal("2024-05-06 07:08:09", procedure.Fields["v"].Value);
            }
            finally
            {
                TestDb.Execute(TestDb.PgOdbc, "DROP FUNCTION ccdb_stamp(timestamp)");
            }
        }

        [Fact]
        public void QueryFieldsKeepTheirOriginalTableName()
        {
            IConnection connection = OpenPg(new Connections());
            // The Query XML joins one table and selects '*'. Each field's OriginalName carries its
            // source table as a prefix, for example "orders.order_id".
            IDefTable query = connection.GetQuery("undefined", "public", "<Query name='ord' sourceType='Table'><JoinTables><Table tableName='orders' schemaName='public'/></JoinTables>"
                + "<Fields><Field fieldName='*'/></Fields></Query>");
            Assert.Equal("orders.order_id", query.Fields["order_id"].OriginalName);
        }

        [Fact]
        public void QueryXmlGivesFieldsAndKeysAndTokenisersSplitStatements()
        {
            IConnection connection = OpenPg(new Connections());
            // The PKFields element alone supplies the primary key list. It marks the field with
            // -1, the same as a key read from the database.
            IDefTable query = connection.GetQuery("undefined", "public", "<Query name='ord' sourceType='Table'><JoinTables><Table tableName='orders' schemaName='public'/></JoinTables>"
                + "<Fields><Field fieldName='*'/></Fields><PKFields><PKField tableName='orders' fieldName='order_id'/></PKFields></Query>");
            Assert.Equal(4, query.Fields.Count);
            Assert.Equal("order_id", query.PrimaryKeys[0].PKColumnName);
            Assert.Equal(-1, query.Fields["order_id"].IsPrimaryKey);

            // ParametersSearcher binds the {name} marker, so the statement runs.
            IDefSQL sql = connection.SQL;
            sql.SQLStatment = "SELECT name, email FROM customers WHERE name = {name}";
            sql.OpenSchema();
            Assert.Equal("", sql.Exception);
            Assert.Equal(2, sql.Fields.Count);

            // For "public.orders o, customers" the output lists customers before orders, not in
            // input order. The schema prefix and the alias 'o' are split off onto the orders
            // entry.
            TablesParser tables = new TablesParser("public.orders o, customers");
            tables.Parse();
            Assert.Equal(new[] { "customers", "orders" }, tables.Output.Select(t => t.Name));
            Assert.Equal("public", tables.Output[1].Schema);
            Assert.Equal("o", tables.Output[1].Alias);

            Lexis lexis = new Lexis("public.orders");
            string tokens = "";
            // Next is called once before the first read, and reading stops at EOF. The dot between
            // the two names is a token of its own.
            for (lexis.Next(); lexis.TokenType != CCDB.ConvertingTools.TokenType.EOF; lexis.Next())
                tokens += lexis.TokenType + ":" + lexis.Token + " ";
            Assert.Equal("ID:public DOT:. ID:orders ", tokens);
            // TypeConvert maps DbType.Binary to the OLE DB bytes type.
            Assert.Equal(ELRINEX.DBTYPEENUM.DBTYPE_BYTES, TypeConvert.ToOleDbTypes(System.Data.DbType.Binary));
        }

        [Fact]
        public void DataDictionaryChangesReachTablesAndCacheServesOffline()
        {
            HostProject project = TestProject.Load("<application><project path=\"test.ccs\">" + TestProject.Connections + "<component type=\"Site\" connection=\"Pg\"/></project></application>");
            // The connection is opened through the project's connection collection, given a
            // component's proxy; the only component declared is the Site that uses Pg.
            IConnection connection = ((Connections)project.connections).Open(project.components[1].Proxy);
            // The overlay attaches a label to column amount and an OnValidate event with one
            // action under the table's Input group.
            connection.SetDataDictionaryChanges("<DataDictionary name='Pg'><catalogs><catalog name='" + TestDb.Database + "'><schemas><schema name='public'><tables>"
                + "<table name='orders'><column name='amount' label='Sum'/><Input><Events><Event name='OnValidate' kind='check'><actions><action actionName='notEmpty' id='1'/></actions></Event></Events></Input></table>"
                + "</tables></schema></schemas></catalog></catalogs></DataDictionary>");
            // The overlay shows only after ReOpenSchema, and only on table objects fetched and
            // opened again after it.
            connection.ReOpenSchema();
            IDefTable orders = (IDefTable)connection.Tables["orders"];
            orders.OpenSchema();
            Assert.Equal("Sum", orders.Fields["amount"].ExtProps["label"].Data);
            IDefEvent onValidate = orders.Events["OnValidate"];
            Assert.Equal("Input", onValidate.EventGroup);
            Assert.Equal("check", onValidate.GetAttribute("kind"));
            Assert.Equal("notEmpty", onValidate.Actions[0].Name);

            // A document that fails partway (a catalog without a name) changes nothing.
            connection.SetDataDictionaryChanges("<DataDictionary name='Pg'><catalogs><catalog name='" + TestDb.Database + "'><schemas><schema name='public'><tables>"
                + "<table name='orders'><column name='amount' label='Half'/></table></tables></schema></schemas></catalog><catalog/></catalogs></DataDictionary>");
            connection.ReOpenSchema();
            orders = (IDefTable)connection.Tables["orders"];
            orders.OpenSchema();
            // The label and the event attribute from the first document are both still present.
            Assert.Equal("Sum", orders.Fields["amount"].ExtProps["label"].Data);
            Assert.Equal("check", orders.Events["OnValidate"].GetAttribute("kind"));

            // Closing the connection leaves a cache file named pg_cache.xml in the project's
            // directory.
            connection.Close();
            string cache = Path.Combine(Path.GetDirectoryName(project.Path), "pg_cache.xml");
            Assert.True(File.Exists(cache));

            // The DSN does not exist, so the four fields read below can only come from the cache
            // file.
            IConnection offline = new Connections().Add("Pg", "NoSuchDsn", "", "", DBConnectionType.ctODBC);
            // OfflineMode and PathToCacheXml are both set before Open so that it reads the cache
            // instead of connecting.
            offline.OfflineMode = true;
            offline.PathToCacheXml = cache;
            offline.Open();
            IDefTable cached = (IDefTable)offline.Tables["orders"];
            cached.OpenSchema();
            Assert.Equal(4, cached.Fields.Count);
        }

        [Fact]
        public void DsnBrowserListsUnixOdbcDsns()
        {
            // DBNavigate is available on a fresh Connections with nothing opened. FetchDSN fills
            // the list that CountDSN and ItemDSN read.
            IDBBrowser browser = new Connections().DBNavigate;
            browser.FetchDSN();
            Assert.Contains(TestDb.PgDsn, Enumerable.Range(0, browser.CountDSN).Select(browser.ItemDSN));
        }
    }
}
