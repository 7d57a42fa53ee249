using System;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using ELRINEX;

namespace CCDB
{
    /// <summary>
    /// Tables of a connection, laid out like DefProcedures.
    /// </summary>
    [Guid("0a360ba4-2f61-484b-bde0-0ab40ed534a1")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("CCDB5.DefTables")]
    public class DefTables : IDefTables
    {
        private Collection<DefTable> _tables = new Collection<DefTable>();

        public DefTables(IDbProvider provider) { }

        /// <summary>
        /// Points every table in the collection at the given provider.
        /// </summary>
        public void UseConnection(IDbProvider provider)
        {
            foreach (DefTable table in _tables)
                table.Provider = provider;
        }

        public void Add(DefTable table)
        {
            _tables.Add(table);
        }

        public void Clear()
        {
            _tables.Clear();
        }

        /// <summary>
        /// The first table whose Name, or "Schema.Name", equals name (case-sensitive).
        /// </summary>
        private DefTable Find(string name)
        {
            foreach (DefTable table in _tables)
            {
                if (name.Equals(table.Name) || string.Equals(string.Format("{0}.{1}", table.Schema, table.Name), name))
                    return table;
            }
            return null;
        }

        public int Count
        {
            get { return _tables.Count; }
        }

        /// <summary>
        /// A string key looks up by name, an int or short key by position; anything else, or an
        /// index out of range, gives null.
        /// </summary>
        public IDBObject this[object key]
        {
            get
            {
                if (key is string)
                    return Find((string)key);
                if (key is int || key is short)
                {
                    int index = Convert.ToInt32(key);
                    return (index >= 0 && index < _tables.Count) ? _tables[index] : null;
                }
                return null;
            }
        }

        public bool Contains(string tableName)
        {
            return null != Find(tableName);
        }
    }
}
