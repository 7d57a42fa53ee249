/*
 * Describes one action by the database object it targets (catalog down to column), the event it
 * belongs to, and a name. Only derived classes can set the target and event through the protected
 * properties, while the public name is also copied into the attribute collection.
 */
using System;
using System.Runtime.InteropServices;

namespace CCDB
{
    [Guid("1B3F0252-314F-49f5-880A-F57E91B96178")]
    [ProgId("CCDB5.DefActionEx")]
    public class DefActionEx : IDefAction
    {
        protected EventType Type
        {
            get { return eventType; }
            set { eventType = value; }
        }

        protected string CatalogName
        {
            get { return catalog; }
            set { catalog = value; }
        }

        protected string SchemaName
        {
            get { return schema; }
            set { schema = value; }
        }

        protected string TableName
        {
            get { return table; }
            set { table = value; }
        }

        protected string ColumnName
        {
            get { return column; }
            set { column = value; }
        }

        protected string EventName
        {
            get { return eventName; }
            set { eventName = value; }
        }

        public String Name
        {
            get { return name; }
            // Setting the name also writes it to the "name" attribute, so Name and
            // Attributes["name"] stay equal. An existing entry is updated in place and must be a
            // DefAttributeEx for the cast to work; otherwise a new entry is added.
            set
            {
                name = value;
                if (actionAttributes.Contains("name"))
                    ((DefAttributeEx)actionAttributes["name"]).Value = value;
                else
                    actionAttributes.Add(new DefAttributeEx("name", value));
            }
        }

        public IDefAttributes Attributes
        {
            get { return actionAttributes; }
        }

        private EventType eventType;

        private string catalog = null;

        private string schema = null;

        private string table = null;

        private string column = null;

        private string name = null;

        private string eventName = null;

        /// <summary>
        /// This field is created with the action and only assigned here, so the reference returned
        /// by Attributes stays the same for the object's life.
        /// </summary>
        private DefAttributesEx actionAttributes = new DefAttributesEx();
    }
}
