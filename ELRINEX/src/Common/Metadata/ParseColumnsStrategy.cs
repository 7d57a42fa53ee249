/*
 * Base for strategies that turn a provider's column description table into DataTableEx column
 * rows, using a DataTypesStrategy to fill each row's type fields.
 */
using System.Data;

namespace ELRINEX.Common.Metadata
{
    internal abstract class ParseColumnsStrategy
    {
        private DataTypesStrategy dataTypeParser;

        public abstract void ParseColumns(DataTableEx dest, DataTable source);

        public abstract DataTableEx ParseColumns(DataTable source);

        public DataTypesStrategy DataTypeParser
        {
            get { return dataTypeParser; }
            set { dataTypeParser = value; }
        }
    }
}
