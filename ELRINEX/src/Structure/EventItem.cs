/*
 * Holds one event definition tied to a database object: its location as catalog, schema, table and
 * column, its EventGroup and event name, an attribute collection, and two action collections for
 * display and input. Every member is a field-backed property with no validation or other logic, so
 * any value, null included, can be assigned.
 */
using ELRINEX.Common;

namespace ELRINEX.Structure
{
    public class EventItem
    {
        /// <summary>
        /// Only the two action collections are created here. Attributes and every string property
        /// start as null, so Attributes must be assigned before anything is added to it.
        /// </summary>
        public EventItem()
        {
            DisplayAction = new ActionCollection();
            InputAction = new ActionCollection();
        }

        private string _catalog;

        public string Catalog
        {
            get { return _catalog; }
            set { _catalog = value; }
        }

        private string _schema;

        public string Schema
        {
            get { return _schema; }
            set { _schema = value; }
        }

        private string _table;

        public string Table
        {
            get { return _table; }
            set { _table = value; }
        }

        private string _column;

        public string Column
        {
            get { return _column; }
            set { _column = value; }
        }

        private EventGroup _group;

        public EventGroup Group
        {
            get { return _group; }
            set { _group = value; }
        }

        private string _event;

        public string Event
        {
            get { return _event; }
            set { _event = value; }
        }

        /// <summary>
        /// Unlike the action collections, this is not created in the constructor and stays null
        /// until set.
        /// </summary>
        private AttributeCollection _attributes;

        public AttributeCollection Attributes
        {
            get { return _attributes; }
            set { _attributes = value; }
        }

        /// <summary>
        /// The setter accepts any collection, including null, and replaces the empty one the
        /// constructor made.
        /// </summary>
        private ActionCollection _displayActions;

        public ActionCollection DisplayAction
        {
            get { return _displayActions; }
            set { _displayActions = value; }
        }

        /// <summary>
        /// Initialised to an empty collection in the constructor. Like DisplayAction, it can be
        /// replaced or set to null through its setter.
        /// </summary>
        private ActionCollection _inputAction;

        public ActionCollection InputAction
        {
            get { return _inputAction; }
            set { _inputAction = value; }
        }


    }
}
