/*
 * Declares a COM-hidden connection contract that lists tables and columns and adds a table to the
 * object model, addressed by string path arrays.
 */
using System.Runtime.InteropServices;

using CCDB;

namespace DD.GUI.Database
{
    #region IDdConnection interface

    [ComVisible(false)]
    public interface IDdConnection
    {
        bool AddTableToOM(string[] path);
        TableList GetTables();
        string[] GetColumns(string[] tablePath);
    }

    #endregion

    public struct TableRecord
    {
        public string CatalogName;
        public string SchemaName;
        public string TableName;
    }
}
