/*
 * Oracle OLE DB provider with no members of its own: both constructors pass their arguments
 * unchanged to CommonOleDbElrinexProvider, which supplies all behavior.
 */
using System.Data.OleDb;
using ELRINEX.OleDb.Metadata;
using ELRINEX.DataDictionary;

namespace ELRINEX.OleDb
{
   internal class OracleOleDbElrinexProvider : CommonOleDbElrinexProvider
    {
       public OracleOleDbElrinexProvider(OleDbConnection connection, string connectionName)
            : base(connection, connectionName)
        {            
        }

       public OracleOleDbElrinexProvider(OleDbConnection connection, string connectionName, string connectionString)
            : base(connection, connectionName, connectionString)
        {            
        }
    }
}
