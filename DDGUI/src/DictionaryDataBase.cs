/*
 * In-memory model of a project's data dictionary: a tree of base entries created by
 * BaseEntryFactory, relations keyed by string, positions, removed items, and the catalog and
 * schema. The Initialize overloads reset it to a blank dictionary named after the connection, or
 * after a translated or default title. RelationExist and UpdateForeignKeyProperty match relations
 * by catalog, schema, table and field. UpdateForeignKeyProperty writes its result into the entry
 * tree through a SetForeignKeyVisitor. GetXmlPath builds the dictionary file path from the
 * connection name and the project path.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DD.GUI.CcsOM;
using DD.GUI.Database;
using System.IO;

namespace DD.GUI
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DictionaryDataBase
    {
        /// <summary>
        /// The base entry stays null until Initialize runs, and until then ConnectionName returns
        /// an empty string.
        /// </summary>
        public DictionaryDataBase()
        {
            this.connection = null;
        }

        /// <summary>
        /// Initializes the dictionary database for a blank default dictionary
        /// </summary>
        /// <param name="project">project represents the attached database</param>
        public void Initialize(IProject project)
        {
            this.project = project;
            // The base entry must exist before Clear runs, because Clear also clears the base
            // entry.
            _baseEntry = BaseEntryFactory.InstanceBaseEntryConnection(project);
            Clear();
            // Without translations both names fall back to "Data Dictionary", and the dictionary
            // name and the base entry's AccessName always receive the same text.
            _baseName = (_transl==null) ? "Data Dictionary" : _transl.GetString("DATA_DICTIONARY").ToString();
            _baseEntry.AccessName = (_transl == null) ? "Data Dictionary" : _transl.GetString("DATA_DICTIONARY").ToString();
        }

        /// <summary>
        /// Initializes the dictionary database for a blank dictionary if the dictionary is empty.
        /// </summary>
        /// <param name="project">project represents the attached database</param>
        /// <param name="connectionName">name of the connection</param>
        public void Initialize(IProject project, string connectionName)
        {
            // A null project throws here, while a null or empty connection name falls back to the
            // overload that uses the default name.
            if (project == null)
            {
                throw new ArgumentNullException("project");
            }
            if (string.IsNullOrEmpty(connectionName))
            {
                Initialize(project);
                return;
            }
            this.project = project;
            _baseEntry = BaseEntryFactory.InstanceBaseEntryConnection(project);
            Clear();
            // The connection name becomes both the dictionary name and the AccessName, which
            // ConnectionName and GetXmlPath later read.
            _baseName = connectionName;
            _baseEntry.AccessName = _baseName;
        }

        public IDdConnection Connection
        {
            get
            {
                return this.connection;
            }
            set
            {
                connection = value;
            }
        }

        public string ConnectionName
        {
            get
            {
                if (_baseEntry != null)
                {
                    return _baseEntry.AccessName;
                }
                return string.Empty;
            }
        }

        public IProject Project
        {
            get
            {
                return this.project;
            }
            set
            {
                this.project = value;
            }
        }

        /// <summary>
        /// Gets and sets the relations of the dictionary database
        /// </summary>
        public Dictionary<string,Relation> Relations
        {
            get
            {
                return this._relations;
            }
            set
            {
                this._relations = value;
            }
        }

        /// <summary>
        /// Gets and sets the name of the dictionary database
        /// </summary>
        public string Name
        {
            get
            {
                return this._baseName;
            }
            set
            {
                this._baseName = value;
            }
        }

        /// <summary>
        /// Gets and sets the positions of the given dictionary database
        /// </summary>
        public List<Position> Positions
        {
            get
            {
                return this._positions;
            }
            set
            {
                this._positions = value;
            }
        }

        /// <summary>
        /// Gets and sets the base entry of this dictionary database.
        /// The base entry is the entry where the connection is stored.
        /// </summary>
        public BaseEntry Base
        {
            get
            {
                return this._baseEntry;
            }
            set
            {
                this._baseEntry = value;
            }
        }

        public string Catalog
        {
            get
            {
                return this._baseCatalog;
            }
            set
            {
                this._baseCatalog = value;
            }
        }

        public string Schema
        {
            get
            {
                return this._baseScheme;
            }
            set
            {
                this._baseScheme = value;
            }
        }

        public List<RemovedItem> RemovedItems
        {
            get
            {
                return this._removedItems;
            }
            set
            {
                this._removedItems = value;
            }
        }

        public string XmlPath
        {
            get
            {
                return this.xmlPath;
            }
            set
            {
                this.xmlPath = value;
            }
        }

        /// <summary>
        /// Clears all entries of the dictionary database
        /// </summary>
        public void Clear()
        {
            // Relations can be set to null through its setter, so it is checked first; the
            // positions and the base entry are cleared directly.
            if (_relations != null)
            {
                _relations.Clear();
            }
            _positions.Clear();
            _baseEntry.Clear();
        }

        public TableIterator GetTableIterator()
        {
            return new TableIterator(this.Base);
        }

        private string _baseName;
        /// <summary>
        /// Public fields; when _transl is null, Initialize uses the untranslated default name.
        /// </summary>
        public string _baseType;
        private string _baseCatalog = "";
        private string _baseScheme = "";
        private BaseEntry _baseEntry;
        private List<RemovedItem> _removedItems = new List<RemovedItem>();       
        public Translations _transl;
        
        private Dictionary<string,Relation> _relations = new Dictionary<string,Relation>();
        private List<Position> _positions = new List<Position>();

        private IDdConnection connection;
        private IProject project;
        private string xmlPath;

        /// <summary>
        /// Returns true at the first relation whose left and right items match the key's catalog,
        /// schema and table and whose field lists contain the key's field names. The static
        /// string.Equals treats two nulls as equal. Relations marked Removed still count. Example:
        /// a key from orders.customer_id to customers.id matches a relation with left item orders
        /// [customer_id] and right item customers [id].
        /// </summary>
        public bool RelationExist(ForeignKeyInfo foreignKeyInfo)
        {
            bool exist = false;
            foreach(KeyValuePair<string, Relation> keyval in this.Relations)
            {
                exist = string.Equals(keyval.Value.LeftItem.Catalog, foreignKeyInfo.LeftTableCatalog) &&
                        string.Equals(keyval.Value.LeftItem.Schema, foreignKeyInfo.LeftTableSchema) &&
                        string.Equals(keyval.Value.LeftItem.TableName, foreignKeyInfo.LeftTableName) &&
                        keyval.Value.LeftItem.Fields.Contains(foreignKeyInfo.LeftFieldName) &&
                        string.Equals(keyval.Value.RightItem.Catalog, foreignKeyInfo.RightTableCatalog) &&
                        string.Equals(keyval.Value.RightItem.Schema, foreignKeyInfo.RightTableSchema) &&
                        string.Equals(keyval.Value.RightItem.TableName, foreignKeyInfo.RightTableName) &&
                        keyval.Value.RightItem.Fields.Contains(foreignKeyInfo.RightFieldName);
                if (exist)
                {
                    break;
                }
            }

            return exist;
        }

        /// <summary>
        /// Re-evaluates every left-side field of every relation, so a field listed in several
        /// relations is evaluated once per listing, with the same result each time.
        /// </summary>
        public void UpdateForeignKeysProperties()
        {
            if (this.Relations == null)
            {
                return;
            }
            foreach (KeyValuePair<string, Relation> keyval in this.Relations)
            {
                foreach (string fieldName in keyval.Value.LeftItem.Fields)
                {
                    string[] columnPath = new string[] { keyval.Value.LeftItem.Catalog,
                        keyval.Value.LeftItem.Schema, keyval.Value.LeftItem.TableName, fieldName };
                    this.UpdateForeignKeyProperty(columnPath);
                }
            }
        }

        /// <summary>
        /// columnPath is catalog, schema, table and column; null or shorter paths are ignored, and
        /// any elements after the fourth are unused.
        /// </summary>
        public void UpdateForeignKeyProperty(string[] columnPath)
        {
            if (columnPath == null)
            {
                return;
            }
            if (columnPath.Length < 4)
            {
                return;
            }
            if (this.Relations == null)
            {
                return;
            }
            bool isForeignKeyColumn = false;
            foreach (KeyValuePair<string, Relation> keyval in this.Relations)
            {
                bool equals = string.Equals(keyval.Value.LeftItem.Catalog, columnPath[0]) &&
                    string.Equals(keyval.Value.LeftItem.Schema, columnPath[1]) &&                        
                    string.Equals(keyval.Value.LeftItem.TableName, columnPath[2]);
                if (equals)
                {
                    foreach (string fieldName in keyval.Value.LeftItem.Fields)
                    {
                        if (string.Equals(fieldName, columnPath[3]))
                        {
                            // The column counts as a foreign key when any relation that lists it
                            // on the left is not Removed. A column found only in removed relations
                            // stays false, while one in both a removed and an active relation
                            // becomes true.
                            isForeignKeyColumn = isForeignKeyColumn || !keyval.Value.Removed;
                        }
                    }
                }
                if (isForeignKeyColumn)
                {
                    break;
                }
            }
            // The visitor is sent even when the result is false, so a column that no longer has an
            // active relation gets its flag cleared in the entry tree.
            BaseEntryVisitors.SetForeignKeyVisitor v = new BaseEntryVisitors.SetForeignKeyVisitor();
            v.IsForeignKey = isForeignKeyColumn;
            v.Fields.Add(columnPath[3]);
            v.Path = new string[] { columnPath[0], columnPath[1], columnPath[2] };

            this.Base.AcceptVisitor(v);            
        }

        /// <summary>
        /// For example, connection "Conn1" gives "Conn1_datadictionary.xml" in the project folder;
        /// the result is also stored in XmlPath, and a project must already be set.
        /// </summary>
        public string GetXmlPath()
        {
            string fileName = ConnectionName + "_datadictionary.xml";
            this.xmlPath = Path.Combine(this.project.Path, fileName);
            return xmlPath;
        }
    }

    /// <summary>
    /// Records the access path of an element removed from the dictionary. Both constructors copy
    /// the given list, so later changes to the caller's list do not affect it.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class RemovedItem
    {
        public string TableType = "";
        public List<string> RemovedItemPath;
        /// <summary>
        /// Stays false when the single-argument constructor is used.
        /// </summary>
        public bool IsCustom;

        public RemovedItem(List<string> accessPath)
        {
            this.RemovedItemPath = new List<string>(accessPath);
        }
        //added for extended properties, is it a user defined property
        public RemovedItem(List<string> accessPath, bool isCustom)
        {
            this.RemovedItemPath = new List<string>(accessPath);
            this.IsCustom = isCustom;
        }
    }
}
