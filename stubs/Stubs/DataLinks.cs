// Stand-ins for the OLE DB data link dialog (MSDASC) and the ADO connection it returns (ADODB): the dialog edits
// the connection string; the connection lists the string's name=value pairs as its properties.
using System.Collections.Generic;

namespace ADODB
{
    public class Property
    {
        public string Name { get; set; }
        public object Value { get; set; }
    }

    public class Properties
    {
        private readonly List<Property> _items = new List<Property>();
        internal Properties(string connectionString)
        {
            foreach (string part in (connectionString ?? "").Split(';'))
            {
                int i = part.IndexOf('=');
                if (i > 0) _items.Add(new Property { Name = part.Substring(0, i).Trim(), Value = part.Substring(i + 1).Trim() });
            }
        }
        public int Count => _items.Count;
        public Property this[int index] => _items[index];
    }

    public class Connection
    {
        public string ConnectionString { get; set; }
        public Properties Properties => new Properties(ConnectionString);
    }
}

namespace MSDASC
{
    public interface IDBProperties { }

    public class DataLinks
    {
        /// <summary>A new connection with the entered string, or null when the user cancels.</summary>
        public object PromptNew()
        {
            string s = Stubs.Prompt.Show("Data Link Properties", "Connection string:", "");
            return s == null ? null : new ADODB.Connection { ConnectionString = s };
        }

        public bool PromptEdit(ref object connection)
        {
            var c = (ADODB.Connection)connection;
            string s = Stubs.Prompt.Show("Data Link Properties", "Connection string:", c.ConnectionString);
            if (s == null) return false;
            c.ConnectionString = s;
            return true;
        }
    }
}
