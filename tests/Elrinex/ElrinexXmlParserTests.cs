/*
 * Tests that run QueryParser and DataDictionaryXmlParser against the test databases. Each test
 * opens a provider with ElrinexMetadataTests.Open, hands the parser its XML and calls Read. It
 * then checks the tables the parser filled, turning a column into a comma list with
 * ElrinexMetadataTests.Column. The provider is disposed after Read and before the asserts, so the
 * checks only use data Read has already stored. One test creates a PostgreSQL function and drops
 * it in a finally block, so a failed read still removes it.
 */
using System.Linq;
using ELRINEX;
using ELRINEX.Xml;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>The query and data dictionary XML parsers, reading against the PostgreSQL test schema.</summary>
    public class ElrinexXmlParserTests
    {
        /// <summary>
        /// Two queries in one document: the SQL query gets its fields from its statement, and the
        /// table query gets its tables from JoinTables. The checked field list is
        /// "amount,order_id", which is not the SELECT's order.
        /// </summary>
        [Fact]
        public void QueryParserReadsTableAndSqlQueries()
        {
            IDbProvider p = ElrinexMetadataTests.Open(ConnectionType.Odbc, TestDb.PgOdbc);
            QueryParser parser = new QueryParser(p) { Catalog = TestDb.Database, Schema = "public" };
            parser.QueryXml = "<queries>"
                + "<Query name='big' sourceType='SQL'><dataSource><![CDATA[SELECT order_id, amount FROM orders]]></dataSource></Query>"
                + "<Query name='ord' sourceType='Table'><JoinTables><Table tableName='orders' schemaName='public'/></JoinTables></Query>"
                + "</queries>";
            // Read runs while the provider is still open, because the SQL query's columns are
            // found through it.
            parser.Read();
            p.Dispose();
            Assert.Equal("big,ord", ElrinexMetadataTests.Column(parser.Query, "TABLE_NAME"));
            Assert.Equal("orders", ElrinexMetadataTests.Column(parser.QueryTables, "TABLE_NAME"));
            // QueryFields holds the fields of every query, keyed by the query name in TABLE_NAME,
            // so only the rows of "big" are kept.
            Assert.Equal("amount,order_id", ElrinexMetadataTests.Column(parser.QueryFields.Rows.Where(r => "big".Equals(r["TABLE_NAME"])), "COLUMN_NAME"));
        }

        [Fact]
        public void DataDictionaryParserReadsTablesColumnsAndRelations()
        {
            IDbProvider p = ElrinexMetadataTests.Open(ConnectionType.Odbc, TestDb.PgOdbc);
            DataDictionaryXmlParser parser = new DataDictionaryXmlParser(p);
            // The dictionary lists only the amount column of orders. The user-defined relation
            // pairs columns that are not listed, and it is still expected to become exactly one
            // foreign key row.
            parser.DataDictionaryXml = "<DataDictionary name='Pg'><catalogs><catalog name='" + TestDb.Database + "'><schemas><schema name='public'><tables>"
                + "<table name='orders'><column name='amount'/></table></tables></schema></schemas></catalog></catalogs>"
                + "<relations><relation LeftCatalog='" + TestDb.Database + "' LeftSchema='public' LeftTable='orders' RightCatalog='" + TestDb.Database
                + "' RightSchema='public' RightTable='customers' UserDefined='true'><columnpair Left='note' Right='name'/></relation></relations></DataDictionary>";
            parser.Read();
            p.Dispose();
            Assert.Equal("Pg", parser.ConnectionName);
            Assert.Equal("orders", ElrinexMetadataTests.Column(parser.Tables, "TABLE_NAME"));
            Assert.Equal("amount", ElrinexMetadataTests.Column(parser.Fields, "COLUMN_NAME"));
            DataRowEx fk = parser.ForeignKeys.Rows.Single();
            // The relation's left table and column land in the FK_ columns, and the right ones
            // land in the PK_ columns.
            Assert.Equal("orders.note -> customers.name", fk["FK_TABLE_NAME"] + "." + fk["FK_COLUMN_NAME"] + " -> " + fk["PK_TABLE_NAME"] + "." + fk["PK_COLUMN_NAME"]);
        }

        // A procedure query runs its procedure with the saved parameters to read the result
        // columns; a timestamp parameter is bound with its date.
        [Fact]
        public void QueryParserRunsProcedureWithTimestampParameter()
        {
            // The function is created before the provider opens, and it returns one text column
            // named v.
            TestDb.Execute(TestDb.PgOdbc, "CREATE FUNCTION elrinex_stamp(p_at timestamp) RETURNS TABLE(v text) AS 'SELECT p_at::text' LANGUAGE sql");
            IDbProvider p = ElrinexMetadataTests.Open(ConnectionType.Odbc, TestDb.PgOdbc);
            try
            {
                QueryParser parser = new QueryParser(p) { Catalog = TestDb.Database, Schema = "public" };
                // The parameter's designDefaultValue is the value bound when the procedure runs,
                // typed by dataType Timestamp.
                parser.QueryXml = "<Query name='st' sourceType='Procedure'><dataSource>elrinex_stamp</dataSource><SPParameters>"
                    + "<SPParameter parameterName='p_at' dataType='Timestamp' dataSize='0' designDefaultValue='2024-05-06 07:08:09' direction='Input'/></SPParameters></Query>";
                parser.Read();
                Assert.Equal("v", ElrinexMetadataTests.Column(parser.QueryFields, "COLUMN_NAME"));
            }
            finally
            {
                p.Dispose();
                // The drop names the same timestamp signature the function was created with.
                TestDb.Execute(TestDb.PgOdbc, "DROP FUNCTION elrinex_stamp(timestamp)");
            }
        }

        // Parsers read a document that opens with an XML declaration and holds comments.
        [Fact]
        public void ParsersReadDocumentsWithDeclarationAndComments()
        {
            IDbProvider p = ElrinexMetadataTests.Open(ConnectionType.Odbc, TestDb.PgOdbc);
            DataDictionaryXmlParser dd = new DataDictionaryXmlParser(p);
            // An XML declaration and a comment come before the root, and a comment sits beside the
            // Event inside Events.
            dd.DataDictionaryXml = "<?xml version='1.0'?><!-- saved --><DataDictionary name='Pg'><catalogs><catalog name='" + TestDb.Database
                + "'><schemas><schema name='public'><tables><table name='orders'><inputEvents><Events><!-- checks --><Event name='OnValidate'/></Events>"
                + "</inputEvents></table></tables></schema></schemas></catalog></catalogs></DataDictionary>";
            dd.Read();
            QueryParser query = new QueryParser(p) { Catalog = TestDb.Database, Schema = "public" };
            query.QueryXml = "<?xml version='1.0'?><queries><Query name='big' sourceType='SQL'><dataSource><![CDATA[SELECT order_id FROM orders]]></dataSource></Query></queries>";
            query.Read();
            p.Dispose();
            Assert.Equal("orders", ElrinexMetadataTests.Column(dd.Tables, "TABLE_NAME"));
            Assert.Equal("OnValidate", ElrinexMetadataTests.Column(dd.TableEvents, "EVENT_NAME"));
            Assert.Equal("big", ElrinexMetadataTests.Column(query.Query, "TABLE_NAME"));
        }

        // An expression field gets its type from a query that leaves the connection free for the
        // next command; a decimal stays a double-precision type.
        [Fact]
        public void QueryParserTypesExpressionFieldAndFreesConnection()
        {
            // This test uses the MySQL native provider, where the database name is passed as
            // Schema and no Catalog is set.
            IDbProvider p = ElrinexMetadataTests.Open(ConnectionType.MySqlNative, TestDb.MySql);
            QueryParser parser = new QueryParser(p) { Schema = TestDb.Database };
            parser.QueryXml = "<Query name='q' sourceType='Table'><JoinTables><Table tableName='orders' schemaName='" + TestDb.Database + "'/></JoinTables>"
                + "<Fields><Field fieldName='amount * 2' alias='twice' isExpression='true'/></Fields></Query>";
            parser.Read();
            // A second command on the same provider right after Read fails if Read leaves the
            // connection busy.
            DataSetEx set = new SelectQueryExecuter { Provider = p }.Execute("SELECT name FROM customers WHERE customer_id = 1");
            p.Dispose();
            // For the expression amount * 2, CCS_TYPE is compared as an int with CCFloat.
            Assert.Equal((int)ElrinexSimpleTypes.CCFloat, (int)parser.QueryFields.Rows.Single(r => "twice".Equals(r["ALIAS"]))["CCS_TYPE"]);
            Assert.Equal("Alice", ElrinexMetadataTests.Column(set.Tables[0], "name"));
        }
    }
}
