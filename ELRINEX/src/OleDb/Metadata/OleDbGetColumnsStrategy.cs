/*
 * Abstract base for OLE DB column strategies: subclasses implement FetchColumns for a catalog,
 * schema and table, and can use the column parser this class holds.
 */
using System.Data.OleDb;
using ELRINEX.Common.Metadata;
using ELRINEX.Common;

namespace ELRINEX.OleDb.Metadata
{
    internal abstract class OleDbGetColumnsStrategy : OleDbGetMetadataStrategy
    {
        private ParseColumnsStrategy columnsParser;

        public abstract DataTableEx FetchColumns(string catalog, string schema, string table);

        public ParseColumnsStrategy ColumnsParser
        {
            get { return columnsParser; }
            set { columnsParser = value; }
        }


        /// <summary>
        /// The parser is stored without a null check, so it may stay null until assigned through
        /// ColumnsParser.
        /// </summary>
        public OleDbGetColumnsStrategy(OleDbConnection connection, ParseColumnsStrategy columnsParser)
            : base()
        {
             this.columnsParser = columnsParser;
        }
    }
}
