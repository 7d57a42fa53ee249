using System.Collections.Generic;

namespace DD.GUI
{
    /// <summary>   
    /// Stores data besed on inputed data.      
    /// Class that represents the information entry which is being edited.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class TableEntry
    {
        /// <summary>
        /// List of table fields.
        /// </summary>
        public List<TableField> _fields = new List<TableField>();
        /// <summary>
        /// Name and description of the table being edited.
        /// </summary>
        public string _tableName;
        public string _tableDescription;
        /// <summary>
        /// Describe properties of the fields in the dictionary.
        /// </summary>
        public Dictionary<string, FieldEntry> _fieldProperties = new Dictionary<string, FieldEntry>();
        /// <summary>
        /// Describe properties of table in the dictionary.
        /// </summary>
        public Dictionary<string, FieldEntry> _tableProperties = new Dictionary<string, FieldEntry>();

        /// <summary>
        /// Clear the table fields data.
        /// </summary>
        public void Clear()
        {
            _fieldProperties.Clear();
        }
    }
}
