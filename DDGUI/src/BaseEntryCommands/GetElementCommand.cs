/*
 * Looks up an entry in a BaseEntry tree by an access path, using one GetElementVisitor that is
 * reset and walked from Root on every lookup. GetEntry and the typed getters GetCatalog,
 * GetSchema, GetTable and GetColumn run the same walk and differ only in which result property of
 * the visitor they read. Execute is the command form: it reads the AccessPath property and stores
 * the found entry in Entry. Root must be set before any lookup, or each call gives null.
 */
using DD.GUI.BaseEntryVisitors;

namespace DD.GUI.BaseEntryCommands
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class GetElementCommand : IGetElementCommand, IBaseEntryCommand
    {
        #region Private Instance Attributes
        /// <summary>
        /// Tree top that every lookup walks from; while it is null every lookup returns null
        /// without touching the visitor.
        /// </summary>
        private BaseEntry root;
        /// <summary>
        /// Result of the last Execute; reset to null at the start of each Execute.
        /// </summary>
        private BaseEntry entry;
        /// <summary>
        /// Path used only by Execute; the getters take their own path argument instead.
        /// </summary>
        private string[] accessPath;
        #endregion

        #region IGetElementEntryCommand Members

        public BaseEntry Root
        {
            get
            {
                return root;
            }
            set
            {
                root = value;
            }
        }

        public BaseEntry Entry
        {
            get
            {
                return entry;
            }
            set
            {
                entry = value;
            }
        }

        public string[] AccessPath
        {
            get
            {
                return accessPath;
            }
            set
            {
                accessPath = value;
            }
        }

        /// <summary>
        /// The accessPath parameter hides the field of the same name, so this walk uses the
        /// argument and not the AccessPath property.
        /// </summary>
        public BaseEntry GetEntry(string[] accessPath)
        {
            if (root == null)
            {
                return null;
            }

            if (accessPath == null)
            {
                return null;
            }

            // The visitor is shared by every lookup, so it is cleared before the new path is set
            // and the walk starts; results are read only after AcceptVisitor returns.
            getElementVisitor.Clear();
            getElementVisitor.AccessPath = accessPath;
            root.AcceptVisitor(getElementVisitor);

            return getElementVisitor.Entry;
        }

        public BaseEntryCatalog GetCatalog(string[] accessPath)
        {
            if (root == null)
            {
                return null;
            }

            if (accessPath == null)
            {
                return null;
            }

            getElementVisitor.Clear();
            getElementVisitor.AccessPath = accessPath;
            root.AcceptVisitor(getElementVisitor);

            // Same walk as GetEntry; reads the visitor's CatalogEntry result instead of Entry.
            return getElementVisitor.CatalogEntry;
        }

        public BaseEntrySchema GetSchema(string[] accessPath)
        {
            if (root == null)
            {
                return null;
            }

            if (accessPath == null)
            {
                return null;
            }

            getElementVisitor.Clear();
            getElementVisitor.AccessPath = accessPath;
            root.AcceptVisitor(getElementVisitor);

            return getElementVisitor.SchemaEntry;
        }

        public BaseEntryTable GetTable(string[] accessPath)
        {
            if (root == null)
            {
                return null;
            }

            if (accessPath == null)
            {
                return null;
            }

            getElementVisitor.Clear();
            getElementVisitor.AccessPath = accessPath;
            root.AcceptVisitor(getElementVisitor);

            return getElementVisitor.TableEntry;
        }

        public BaseEntryColumn GetColumn(string[] accessPath)
        {
            if (root == null)
            {
                return null;
            }

            if (accessPath == null)
            {
                return null;
            }

            getElementVisitor.Clear();
            getElementVisitor.AccessPath = accessPath;
            root.AcceptVisitor(getElementVisitor);

            return getElementVisitor.ColumnEntry;
        }


        #endregion

        #region IBaseEntryDcommand Members



        /// <summary>
        /// Entry is reset first so that a null AccessPath leaves Entry null rather than holding the
        /// previous result.
        /// </summary>
        public void Execute()
        {
            //Clear data.
            entry = null;
            if (accessPath != null)
            {
                entry = GetEntry(accessPath);
            }
        }

        #endregion

        /// <summary>
        /// getElementVisitor instance to retrive the data entry by access path.
        /// </summary>
        private GetElementVisitor getElementVisitor = new GetElementVisitor();
    }
}
