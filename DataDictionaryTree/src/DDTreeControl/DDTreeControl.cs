/*
 * A WinForms user control, exposed to COM, that shows a host project's database connections in a
 * combo box and their cached tables, fields and queries in a tree view. Setting CCSProject
 * subscribes to the project's state and object-change events. Load and NewCreated states build one
 * BaseCacheConnection per connection; Closed unloads them. Connection edits are dispatched to
 * per-change handlers. The object-model wrapper is created on first use. Its events and callback
 * delegates are wired to this control, so the wrapper and the tree call into each other. The
 * project should be assigned first, because the wrapper is built with the components folder path
 * that the setter computes.
 */
using System;
using System.Windows.Forms;
using CCLANGLib;
using CCPROJECTLib;
using CCOPTIONSLib;
using System.Runtime.InteropServices;
using AxXtremeSuiteControls;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Linq.Expressions;
using System.Reflection;

using DataDictionaryTree.Database;
using DataDictionaryTree.Properties;
using DD;
using DD.GUI;

namespace DataDictionaryTree.DDTreeControl
{
    // This class implements the actual 
    // active tree control for the add-in.
    // ----------------------------------

    // This attribute sets the COM visible name for this control. 
    // When a client app creates an instance of this control, this 
    // is the name that will be supplied to the CreateObject method,
    // or equivalent.
    [ProgId("DataDictionaryTree.DDTreeControl")]
    // GuidAttibute can be used to supply a specific GUID 
    // for a control. If not provided, a GUID will be generated.
    [Guid("15FB3FFE-A31B-4733-A97B-EE67C1C156C1")]
    // The DLL that hosts controls for the Common Controls SDK
    // can host instances of many different controls. 
    // In order for the CRL to display the custom interface and events
    // for the control, it needs to be marked as ComVisible and
    // the events sink and control interfaces
    // need to be supplied via the ComSourceInterfacesAttribute.
    // This allows the CLR to supply IProvideClassInfo and expose the
    // correct type information to the 
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces(typeof(_IOnClickEvent), typeof(_DDTreeControlEvents))]
    public partial class DDTreeControl : UserControl, _DDTreeControl
    {
        #region XML PARSING FIELDS
        
        #region XML_TAGS
       
        private const string XmlTagQuery = "query";

        #endregion

        #region XML_ATTRIBUTES

        private const string XmlAttributeName = "name";

        #endregion

        #endregion

        #region CLR FIELDS FOR CCS PROJECT AND CONTROL STATE

        /// <summary>
        /// Cache object created once per control and never replaced, which is why the field is
        /// readonly.
        /// </summary>
        private readonly BaseCache _baseChache = new BaseCache();
        private CCProject _currentProject;
        private COblectModelWrapper _OMWrapper;
        /// <summary>
        /// Connection names last passed to the Connections setter, in the order they were added to
        /// the combo box.
        /// </summary>
        private List<string> _connections;
        /// <summary>
        /// Cached data for each project connection, matched by exact name. LoadConnections adds
        /// only names that are not already present, and UnLoadConnections empties the list.
        /// </summary>
        private List<BaseCacheConnection> connections;
        /// <summary>
        /// Reset to null whenever the project's connections are unloaded, so it never refers to a
        /// connection from a closed project.
        /// </summary>
        private BaseCacheConnection lastUsedConnection;
        private BaseCacheConnection connectionForRename;
        private Translations _translations;
        private TreeNode _sourceNode;
        private TreeNode _clickedNode;
        private TreeNode queriesNode;
        private string _folderPath;
        private OptionsData _options = null;
        private string _themeStylePath;
        private string _themeStyleIni;
        /// <summary>
        /// Name last accepted by the CurrentConnection setter; it is null until a connection is set
        /// or after null is assigned.
        /// </summary>
        private string _currentConnection = null;
        private bool _isActive;
        private bool _isUpdateProperty;
        private bool _refreshing = false;
        /// <summary>
        /// When true, MoveDDXml skips its overwrite prompt and behaves as if the user had answered
        /// Yes.
        /// </summary>
        private bool silent = false; // suppress confirmation dialogs
        private bool _lockSaving;
        private int _cursors;
        private bool _openedInMouseDown;

        #endregion

        #region CONTROLS

        private System.ComponentModel.IContainer components;
        private TreeView treeView;
        private ComboBox comboBox;
        private ToolStripMenuItem mnuAddEntry;
        public ContextMenuStrip _cmRootStrip;
        private ToolStripMenuItem mnuRemoveTable;
        public ContextMenuStrip _cmTableNode;
        private ToolStripMenuItem mnuRename;
        private ToolStripSeparator sepAdd;
        private ToolStripMenuItem mnuAddField;
        private ImageList imageList;
        private ContextMenuStrip mnuQueryItem;
        private ToolStripMenuItem mnuItemOpen;
        private ToolStripSeparator sepQueriesOpen;
        private ToolStripMenuItem mnuItemQRename;
        private ToolStripMenuItem mnuItemQDelete;
        private ContextMenuStrip mnuQueriesGroup;
        private ToolStripMenuItem mnuItemQGAdd;
        private ToolStripMenuItem mnuIsPK;
        private ToolStripMenuItem resetDataDictionaryToolStripMenuItem;
        private ContextMenuStrip mnuTableItem;
        private ToolStripMenuItem resetDataDictionaryToolStripMenuItem1;

        #endregion

        #region CONTROLS GENERATED CLICK EVENT 

        public event TreeViewItemClick OnClickItem;

        public event TreeViewItemClick AllDDTabsClosed;

        public event TreeViewItemClick ResizeTree;

        #endregion

        #region CLR  CONTROL CONSTRUCTOR

        /// <summary>
        /// .Ctor
        /// </summary>
        public DDTreeControl()
        {
            Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.DDTreeControl()");
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            // The connection cache must exist before any project is assigned, because
            // LoadConnections enumerates it as soon as the project reports Loaded or NewCreated.
            connections = new List<BaseCacheConnection>();
            lastUsedConnection = null;
            connectionForRename = null;
            queriesNode = null;
            _isUpdateProperty = false;
        }

        #endregion

        #region CCS INTERFACE METHODS

        #region CLR PROPERTY GETTERS/SETTERS FOR COM INTEROP

        /// <summary>
        /// The host project whose connections the tree shows
        /// </summary>
        [DispId(1610744174)]
        public CCProject CCSProject
        {
            get
            {
                return _currentProject;
            }
            set
            {
                // The previous project's and options' events are unhooked first, so they no
                // longer reach this control.
                if (_currentProject != null)
                {
                    _currentProject.ObjectStateChanged -= CCProject_objectStateChanged;
                    _currentProject.CCObjectChanged -= CCProject_CCObjectChanged;
                    _currentProject.ProjectGenerating -= _currentProjectClass_ProjectGenerating;
                }
                // Options handlers are detached even when the new project is null, so a detached
                // control gets no option changes at all.
                if (_options != null)
                {
                    _options.Changed -= _options_Changed;
                    _options = null;
                }
                // Assigning null stops here: the old folder path and translations are kept, and
                // the wrapper stays bound to the previous project.
                _currentProject = value;
                if (_currentProject == null)
                {
                    return;
                }
                _currentProject.ObjectStateChanged += CCProject_objectStateChanged;
                _currentProject.CCObjectChanged += CCProject_CCObjectChanged;
                _currentProject.ProjectGenerating += _currentProjectClass_ProjectGenerating;
                // The editor reads its components (TypeLib.xml, one file per control) from the
                // components folder that ships beside the program.
                _folderPath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "components");
                // The 'as' cast yields null for options of any other type, and in that case no
                // Changed handler is attached.
                _options = _currentProject.Application.options as OptionsData;
                if (_options != null)
                {
                    _options.Changed += _options_Changed;
                }
                // A wrapper created earlier is bound to the new project; a new one binds it when
                // it is created.
                if (_OMWrapper != null)
                {
                    _OMWrapper.Project.WrapProject(_currentProject);
                }
                // Reading OMWrapper creates the wrapper if needed; this happens after _folderPath
                // is set, so a new wrapper receives the components folder path.
                _translations = OMWrapper.Translations;
            }
        }

        /// <summary>
        /// Create full Object Model
        /// </summary>
        [DispId(1610744176)]
        public COblectModelWrapper OMWrapper
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            get
            {
                // Lazy creation: the first read builds the wrapper and wires the same event
                // handlers and callbacks that the setter wires. A new event or callback must be
                // added here, in the setter's unhook block and in its rehook block, so the three
                // lists stay identical.
                if ( _OMWrapper == null)
                {
                    _OMWrapper = new COblectModelWrapper(_folderPath, _themeStylePath, _themeStyleIni);
                    // The back reference lets the wrapper reach this control directly, in addition
                    // to the delegates assigned below.
                    _OMWrapper.TreeControl = this;
                    _OMWrapper.FieldNameChanged += OMWrapper_EntryNameChanged;
                    _OMWrapper.AddEntry += OMWrapper_NewEntryAdded;
                    _OMWrapper.EntryRemoved += OMWrapper_EntryRemoved;
                    _OMWrapper.AttributeChanged += _OMWrapper_AttributeChanged;
                    _OMWrapper.SelectedItemChanged += _OMWrapper_SelectedItemChanged;
                    _OMWrapper.TableRequired += _OMWrapper_TableRequired;
                    _OMWrapper.BaseModified += _OMWrapper_BaseModified;
                    _OMWrapper.TabSwitched += _OMWrapper_TabSwitched;
                    _OMWrapper.SaveClick += _OMWrapper_SaveClick;
                    _OMWrapper.OriginNameChanged += _OMWrapper_OriginNameChanged;
                    _OMWrapper.QueryXMLChanged += _OMWrapper_QueryXMLChanged;
                    _OMWrapper.QueryXMLChangedGlobal += _OMWrapper_QueryXMLChangedGlobal;
                    _OMWrapper.CreateNewQuery += _OMWrapper_CreateNewQuery;
                    _OMWrapper.UpdateOMEvent += _OMWrapper_UpdateOMEvent;
                    #region FULL OM CALLBACK PROVIDER METHODS

                    // These delegates point the other way from the events above: the wrapper calls
                    // them to pull tree, table, foreign key and file data from this control.
                    _OMWrapper.GetTableList = GetChildList;

                    _OMWrapper.GetProperties = GetProperties;
                    _OMWrapper.GetFKInfo = GetFKInfo;
                    _OMWrapper.CallBackGetOpenedFK = GetOpenedFKInfo;
                    
                    _OMWrapper.CheckIfOpened = CheckIfTableOpened;
                    
                    _OMWrapper.GetFileState = GetState;
                    _OMWrapper.FileName = GetFileName;
                    _OMWrapper.TableFullPath = GetTableFullPath;
                    _OMWrapper.GetAllTablesList = GetAllTables;
                    _OMWrapper.CanCloseDD = CanCloseDD;
                    _OMWrapper.GetProjectObj = GetProjectObject;
                    _OMWrapper.CollapseNode = CollapseTreeNode;
                    _OMWrapper.ImportHandler = OMWrapper_ImportFile;
                    _OMWrapper.ExportHandler = OMWrapper_ExportFile;
                    _OMWrapper.ExportToStringHandler = OMWrapper_ExportString;
                    _OMWrapper.ImportFromStringHandler = OMWrapper_ImportFromString;
                    _OMWrapper.AllTabsClosed = _OMWrapper_AllTabsClosed;
                    #endregion
                    #region FIELDS TO CALL BACK HOST PROJECT

                    // Callbacks through which changes made in the data dictionary editor are
                    // applied to the host project or checked against it.
                    _OMWrapper.ApplyDDChanges = ApplyDDChanges;
                    _OMWrapper.IsFileEditable = IsFileEditableByConnection;
                    _OMWrapper.SetDDChangesDelegate = _OMWrapper_SetDDChanges;
                    _OMWrapper.SetDDChangesDelegate2Params = _OMWrapper_SetDDChanges2;
                  
                    #endregion

                    // Binds whatever project is current when the wrapper is first read. The
                    // CCSProject setter rebinds an existing wrapper later.
                    _OMWrapper.Project.WrapProject(_currentProject);

                    _OMWrapper.RefreshTreeDelegate = _OMWrapper_RefreshTree;
                }
                return _OMWrapper;
            }
            set
            {
                // An outgoing wrapper is fully detached, with every event unhooked and every
                // callback set to null, so it can no longer call into this control or keep it
                // alive through delegates.
                if ( _OMWrapper != null )
                {
                    _OMWrapper.FieldNameChanged -= OMWrapper_EntryNameChanged;
                    _OMWrapper.AddEntry -= OMWrapper_NewEntryAdded;
                    _OMWrapper.EntryRemoved -= OMWrapper_EntryRemoved;
                    _OMWrapper.AttributeChanged -= _OMWrapper_AttributeChanged;
                    _OMWrapper.SelectedItemChanged -= _OMWrapper_SelectedItemChanged;
                    _OMWrapper.TableRequired -= _OMWrapper_TableRequired;
                    _OMWrapper.BaseModified -= _OMWrapper_BaseModified;
                    _OMWrapper.TabSwitched -= _OMWrapper_TabSwitched;
                    _OMWrapper.SaveClick -= _OMWrapper_SaveClick;
                    _OMWrapper.OriginNameChanged -= _OMWrapper_OriginNameChanged;
                    _OMWrapper.QueryXMLChanged -= _OMWrapper_QueryXMLChanged;
                    _OMWrapper.QueryXMLChangedGlobal -= _OMWrapper_QueryXMLChangedGlobal;
                    _OMWrapper.CreateNewQuery -= _OMWrapper_CreateNewQuery;
                    _OMWrapper.UpdateOMEvent -= _OMWrapper_UpdateOMEvent;
                    #region FULL OM CALLBACK PROVIDER METHODS

                    _OMWrapper.GetTableList = null;
                    _OMWrapper.GetProperties = null;
                    _OMWrapper.GetFKInfo = null;
                    _OMWrapper.CallBackGetOpenedFK = null;
					
                    _OMWrapper.CheckIfOpened = null;
                    
                    _OMWrapper.GetFileState = null;
                    _OMWrapper.FileName = null;
                    _OMWrapper.TableFullPath = null;
                    _OMWrapper.GetAllTablesList = null;
                    _OMWrapper.CanCloseDD = null;
                    _OMWrapper.GetProjectObj = null;
                    _OMWrapper.CollapseNode = null;
                    _OMWrapper.AllTabsClosed = null;
                    #endregion
                    #region FIELDS TO CALL BACK HOST PROJECT

                    _OMWrapper.ApplyDDChanges = null;
                    _OMWrapper.IsFileEditable = null;
                    _OMWrapper.SetDDChangesDelegate = null;
                    _OMWrapper.SetDDChangesDelegate2Params = null;
                    _OMWrapper.ImportHandler = null;
                    _OMWrapper.ExportHandler = null;
                    _OMWrapper.ExportToStringHandler = null;
                    _OMWrapper.ImportFromStringHandler = null;
                    #endregion

                    _OMWrapper.RefreshTreeDelegate = null;
                }
                _OMWrapper = value;

                // A null value leaves the control with no wrapper, and the next read of the getter
                // builds a fresh one.
                if ( _OMWrapper != null )
                {
                    _OMWrapper.FieldNameChanged += OMWrapper_EntryNameChanged;
                    _OMWrapper.AddEntry += OMWrapper_NewEntryAdded;
                    _OMWrapper.EntryRemoved += OMWrapper_EntryRemoved;
                    _OMWrapper.AttributeChanged += _OMWrapper_AttributeChanged;
                    _OMWrapper.SelectedItemChanged += _OMWrapper_SelectedItemChanged;
                    _OMWrapper.TableRequired += _OMWrapper_TableRequired;
                    _OMWrapper.BaseModified += _OMWrapper_BaseModified;
                    _OMWrapper.TabSwitched += _OMWrapper_TabSwitched;
                    _OMWrapper.SaveClick += _OMWrapper_SaveClick;
                    _OMWrapper.OriginNameChanged += _OMWrapper_OriginNameChanged;
                    _OMWrapper.QueryXMLChanged += _OMWrapper_QueryXMLChanged;
                    _OMWrapper.QueryXMLChangedGlobal += _OMWrapper_QueryXMLChangedGlobal;
                    _OMWrapper.CreateNewQuery += _OMWrapper_CreateNewQuery;
                    _OMWrapper.UpdateOMEvent += _OMWrapper_UpdateOMEvent;
                    #region FULL OM CALLBACK PROVIDER METHODS

                    _OMWrapper.GetTableList = GetChildList;
                    
                    _OMWrapper.GetProperties = GetProperties;
                    _OMWrapper.GetFKInfo = GetFKInfo;
                    _OMWrapper.CallBackGetOpenedFK = GetOpenedFKInfo;
                    
                    _OMWrapper.CheckIfOpened = CheckIfTableOpened;
                    
                    _OMWrapper.GetFileState = GetState;
                    _OMWrapper.FileName = GetFileName;
                    _OMWrapper.TableFullPath = GetTableFullPath;
                    _OMWrapper.GetAllTablesList = GetAllTables;
                    _OMWrapper.CanCloseDD = CanCloseDD;
                    _OMWrapper.GetProjectObj = GetProjectObject;
                    _OMWrapper.CollapseNode = CollapseTreeNode;
                    _OMWrapper.ImportHandler = OMWrapper_ImportFile;
                    _OMWrapper.ExportHandler = OMWrapper_ExportFile;
                    _OMWrapper.ExportToStringHandler = OMWrapper_ExportString;
                    _OMWrapper.ImportFromStringHandler = OMWrapper_ImportFromString;
                    _OMWrapper.AllTabsClosed = _OMWrapper_AllTabsClosed;
                    #endregion
                    #region FIELDS TO CALL BACK HOST PROJECT

                    _OMWrapper.ApplyDDChanges = ApplyDDChanges;
                    _OMWrapper.IsFileEditable = IsFileEditableByConnection;
                  
                    _OMWrapper.SetDDChangesDelegate = _OMWrapper_SetDDChanges;
                    _OMWrapper.SetDDChangesDelegate2Params = _OMWrapper_SetDDChanges2;
                  
                    #endregion

                    _OMWrapper.RefreshTreeDelegate = _OMWrapper_RefreshTree;

                    // Unlike the getter, the setter binds the project last, after all handlers and
                    // callbacks are in place.
                    _OMWrapper.Project.WrapProject(_currentProject);
                }
            }
        }

        
        /// <summary>
        /// Name of the connection the tree currently shows, settable over COM.
        /// </summary>
        [DispId(1610744178)]
        public string CurrentConnection
        {
            get { return _currentConnection; }
            set
            {
                // The base is loaded before the name is stored, so if LoadCurrentBase throws, the
                // previous name is kept. Assigning null only clears the name and loads or unloads
                // nothing.
                if (value != null)
                {

                    LoadCurrentBase(value, true);
                    _currentConnection = value;
                }
                else
                {
                    _currentConnection = null;
                }
              

            }
        }

        #endregion

        //Move the .dd.XML if the connection name is changed
        private bool MoveDDXml(BaseCacheConnection connection, string newPath)
        {
            // Returns false when there is nothing to move, when the path is unchanged or when the
            // user cancels; it returns true after a move or an accepted overwrite, and also after
            // a No answer.
            Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.MoveDDXml(Database.BaseCacheConnection, string)");
            // A connection with no DD file or with an empty current path has nothing to move, so
            // it is rejected before any project file is touched.
            if(connection == null || connection.DDFile == null || string.IsNullOrEmpty(connection.XmlPath))
            {
                return false;            
            }
            // The comparison is ordinal and case-sensitive, so paths that differ only in letter
            // case are treated as a move.
            if (string.Equals(newPath, connection.XmlPath))
            {
                return false; // already exists in correct path
            }


            bool res = true;

            bool fileNamesRequireRemoval = false;
            
            // The target path is added to the project's resource files before the overwrite
            // question is asked; the Cancel branch removes it again.
            ICCSFile file = _currentProject.Resources.Files.AddFile(newPath);
            if (file.Exists)
            {
                // Defaulting to Yes is what lets silent mode overwrite without a dialog.
                DialogResult ret = DialogResult.Yes;

                if (!silent)
                {
                    string dataDictionary = (string)_translations.GetString("DATA_DICTIONARY");
                    string overwriteXmlFileMessage = (string)_translations.GetString("ALERT_OVERWRITE_DD_XML_MSG");

                    ret = MessageBox.Show(overwriteXmlFileMessage, dataDictionary, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                }

                // On Yes, the old file's content replaces the target's content and the old file is
                // deleted. If the old file is missing, the target is emptied instead. A target
                // whose content ends up empty is not saved.
                if (ret == DialogResult.Yes)
                {
                    if (connection.DDFile.Exists)
                    {
                        file.TemplateContent = connection.DDFile.TemplateContent;
                        if (!string.IsNullOrEmpty(file.TemplateContent))
                        {
                            file.Save();
                        }
                        connection.DDFile.Delete();
                    }
                    else
                    {
                        file.TemplateContent = string.Empty;
                    }
                }
                else if(ret == DialogResult.Cancel)
                {
                    res = false; // return false to revert the connection name
                    fileNamesRequireRemoval = true; // remove the just added file afterwards to revert the change
                    // RemoveFile if failed
                    _currentProject.Resources.Files.RemoveFile(file);
                }

            }
            else
            {
                // With no existing target, the content is carried over and the old file is
                // deleted, with no prompt even when silent is false.
                file.TemplateContent = connection.DDFile.TemplateContent;
                if (!string.IsNullOrEmpty(file.TemplateContent))
                {
                    file.Save();
                }
                connection.DDFile.Delete();
            }

            // The connection is repointed on every path except Cancel, so after Yes, No or a plain
            // move, both DDFile and XmlPath refer to newPath.
            if (!fileNamesRequireRemoval)
            {
                connection.DDFile = new CcsFileWrapper(file, _currentProject);
                connection.XmlPath = newPath;
            }


            return res;
        }

        #region IMPLEMENTATION BY CSC OF THE _DDTreeControl INTERFACE

        /// <summary>
        /// Requried to handle creating this COM object in assemblies marked as ComVisible.
        /// During the custom control's registration, this method is invoked and the appropriate 
        /// IProvideClassInfo/IProvideClassInfo2 objects are supplied to the object's CoClass. 
        /// This alows the CLR's registration function to infer all of the object's metadata information
        /// from the control's attributes.
        /// </summary>
        /// <param name="key"></param>
        [ComRegisterFunction]
        public static void RegisterClass(string key)
        {
            // Strip off HKEY_CLASSES_ROOT\ from the passed key as I don't need it.
            StringBuilder sb = new StringBuilder(key);
            // The key arrives as HKEY_CLASSES_ROOT\CLSID\{guid}; removing the prefix leaves a path
            // that can be opened relative to Registry.ClassesRoot.
            sb.Replace(@"HKEY_CLASSES_ROOT\", "");

            // Open the CLSID\{guid} key for write access.
            Microsoft.Win32.RegistryKey k
                = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(sb.ToString(), true);

            // If the CLSID key was not created, registration writes nothing and returns quietly.
            if (k != null)
            {
                // And create the 'Control' key - this allows it to show up in
                // the ActiveX control container.
                Microsoft.Win32.RegistryKey ctrl = k.CreateSubKey("Control");
                if (ctrl != null) ctrl.Close();

                // Next create the CodeBase entry - needed if not string named and GACced.
                Microsoft.Win32.RegistryKey inprocServer32 = k.OpenSubKey("InprocServer32", true);
                if (inprocServer32 != null)
                {
                    // CodeBase is the assembly's file URI, so COM can find the DLL from its
                    // current location.
                    inprocServer32.SetValue("CodeBase", Assembly.GetExecutingAssembly().CodeBase);
                    inprocServer32.Close();
                }

                // Finally close the main key
                k.Close();
            }
        }

        /// <summary>
        /// Called to unregister the control.
        /// </summary>
        /// <param name="key"></param>
        [ComUnregisterFunction]
        public static void UnregisterClass(string key)
        {
            // Strip off HKEY_CLASSES_ROOT\ from the passed key as I don't need it
            StringBuilder sb = new StringBuilder(key);
            // Same prefix removal as in RegisterClass, so both methods open the same CLSID key.
            sb.Replace(@"HKEY_CLASSES_ROOT\", "");

            // Open HKCR\CLSID\{guid} for write access
            Microsoft.Win32.RegistryKey k
                = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(sb.ToString(), true);

            // Passing false to DeleteSubKey makes a missing Control key harmless, so unregistering
            // a control whose keys are already gone does not throw.
            if (k != null)
            {
                // Delete the 'Control' key.
                k.DeleteSubKey("Control", false);

                // Delete the forward binding
                k.OpenSubKey("InprocServer32", true);
                k.DeleteSubKey("CodeBase", false);

                // Finally close the main key
                k.Close();
            }
        }
        #endregion

        #endregion

        #region CLR METHODS
        /// <summary>
        /// Updates the control with the same image as command buttons
        /// </summary>
        public void UpdateKeys()
        {
            // Key status is first recomputed on the cached items of the current connection; then a
            // second visitor walks the tree view, so the node images follow the updated cache.
            Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.UpdateKeys()");

            BaseCacheConnection bcc = GetCurrentBase();
            // The updater visits the current base and its descendants through Accept; the tree is
            // not touched in this step.
            BaseCacheVisitorKeyStatusUpdater updater = new BaseCacheVisitorKeyStatusUpdater();
            bcc.Accept(updater);

            // BeginUpdate and EndUpdate bracket the walk, so the tree repaints once rather than
            // once per changed node.
            treeView.BeginUpdate();
            UpdateTreeViewVisitor visitor = new UpdateTreeViewVisitor();
            visitor.Visit(treeView);
            treeView.EndUpdate();
        }

        // на входе - имена таблиц, структура в том случае если запрос вложенный внутри Group
        private void UpdateQueryInTree(string[] accessPath, CCDB.IDefTable query)
        {
            // The comment above, in Russian, says the input is the table names, plus the structure
            // when the query is nested in a group. The path needs at least three entries, and the
            // query name is taken from index 2.
            Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.UpdateQueryInTree(string[], IDefTable)");
            if (query == null)
                return;
            if (accessPath == null || accessPath.Length < 3)
            {
                return;
            }
            // Only the current connection is searched. Within it, the first child named
            // GROUP_CAPTION_QUERY is the queries group, and the first of its children whose name
            // matches exactly is the query.
            Database.BaseCacheItem rootNode = GetCurrentBase();
            string queryName = accessPath[2];
            Database.BaseCacheItem queryNode = null;
            if (rootNode != null)
            {
                foreach (Database.BaseCacheItem item in rootNode.Children)
                {
                    if (string.Equals(item.Name, "GROUP_CAPTION_QUERY"))
                    {
                        foreach (Database.BaseCacheItem child in item.Children)
                        {
                            if (string.Equals(child.Name, queryName))
                            {
                                queryNode = child;
                                break;
                            }
                        }
                        // The search ends at the first queries group even when the query was not
                        // found in it, and queryNode then stays null.
                        break;
                    }
                }
            }
            if (queryNode == null)
                return;
            // The query's columns are rebuilt from scratch from the new definition, so fields that
            // were removed from the query vanish from the cache.
            queryNode.Children.Clear();
            // Each field is marked as a foreign key if its name equals the FK column of any of the
            // query's foreign keys. Example: fields ID and CUST_ID with one foreign key on CUST_ID
            // give ID false and CUST_ID true.
            for (int i = 0; i < query.Fields.Count; i++)
            {
                CCDB.IDefField field = query.Fields[i];
                bool isFK = false;
                for (int j = 0; j < query.ForeignKeys.Count; j++)
                {
                    isFK |= string.Equals(field.Name, query.ForeignKeys[j].FKColumnName);
                    if (isFK)
                        break;
                }
                BaseCacheColumn column = new BaseCacheColumn(field, queryNode, isFK);
                queryNode.Children.Add(column);
            }
            // load query into tree
            TreeNode queriesNode = GetQueriesNode();
            if (queriesNode == null)
                return;
            // The visitor receives the same context menus and object model used for the rest of
            // the tree, so the rebuilt nodes get the right menus.
            BaseCacheVisitorShowTree visitor = new BaseCacheVisitorShowTree();
            visitor.MnuColumnItem = _cmTableNode;
            visitor.MnuQueryItem = mnuQueryItem;
            visitor.MnuTableItem = mnuTableItem;
            visitor.MnuQueryGroup = mnuQueriesGroup;
            visitor.ObjectModel = OMWrapper;
            visitor.TreeView = treeView;
            // StartFrom is given the queries tree node, and only the updated query item is passed
            // to Accept, so only that query's branch is visited.
            visitor.StartFrom(queriesNode);
            treeView.BeginUpdate();
            queryNode.Accept(visitor);
            treeView.EndUpdate();
        }
        #endregion

        #region TREEVIEW INTERACTION WITH SHELL
        /// <summary>
        /// Fills the image list used by the tree view
        /// </summary>
        /// <param Name="sender"></param>
        /// <param Name="e"></param>
        private void DDTreeControl_Load(object sender, EventArgs e)
        {
            Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.DDTreeControl_Load(object, EventArgs)");
            // Images are registered under string keys; the tree's nodes refer to them by key, so
            // renaming a key here breaks the icon of every node that uses it.
            imageList.Images.Add("TABLE", DataDictionaryTree.Properties.DDTreeResource.table);
            imageList.Images.Add("VIEW", DataDictionaryTree.Properties.DDTreeResource.Views);
            imageList.Images.Add("SYSTEM", DataDictionaryTree.Properties.DDTreeResource.System);
            imageList.Images.Add("SYSTEM VIEW", DataDictionaryTree.Properties.DDTreeResource.SystemViews);
            imageList.Images.Add("base", DataDictionaryTree.Properties.DDTreeResource.connection);
            
            imageList.Images.Add("field", DataDictionaryTree.Properties.DDTreeResource.field);
            imageList.Images.Add("primarykey", DataDictionaryTree.Properties.DDTreeResource.key);
            imageList.Images.Add("foreignkey", DataDictionaryTree.Properties.DDTreeResource.ForeignKey);
                            
            // Schema and catalog nodes share the same folder image under two different keys.
            imageList.Images.Add("SCHEMA", DataDictionaryTree.Properties.DDTreeResource.Folder);
            imageList.Images.Add("CATALOG", DataDictionaryTree.Properties.DDTreeResource.Folder);

            imageList.Images.Add("Query", DataDictionaryTree.Properties.DDTreeResource.Queries);
            
            // The list is attached only after it has been filled.
            treeView.ImageList = imageList;
        }
        #endregion

        # region PROJECT INTERACTIONS

        /// <summary>
        /// Sets list of CCSI_Connection names into combo box
        /// </summary>
        [ComVisible(false)]
        public List<string> Connections
        {
            get
            {
                return _connections;
            }
            set
            {
                // The value is enumerated directly, so it must not be null. The combo box always
                // ends with at least one item, which keeps SelectedIndex = 0 valid.
                _connections = value;
				
                comboBox.Items.Clear();
				
                foreach (String s in _connections)
                {
                    comboBox.Items.Add(s);
                }

                if (comboBox.Items.Count == 0)
                {
                    // The placeholder comes from _translations, so an empty list must not be
                    // assigned before a project has set the translations.
                    comboBox.Items.Add(_translations.GetString("NO_SELECTED_CONNECTION"));
                }
				
                comboBox.SelectedIndex = 0;
            }
        }

        //Unbox the delimited string. Strip off odd characters around table names which is what the Workbench does too.
        public string Undelimiter(string keyword, string leftDelimiter, string rightDelimiter)
        {
            Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.Undelimiter(string, string, string)");
            // Null or empty input is returned unchanged, as is any keyword when either delimiter
            // is null or empty.
            if (string.IsNullOrEmpty(keyword))return keyword;
            if (string.IsNullOrEmpty(leftDelimiter) || string.IsNullOrEmpty(rightDelimiter))return keyword;
            // Both delimiters must be present to be stripped. Example: "[Orders]" with "[" and "]"
            // gives "Orders", "[Orders" is returned as it is, and "[]" gives an empty string.
            if (keyword.StartsWith(leftDelimiter) && keyword.EndsWith(rightDelimiter))
            {
                return keyword.Substring(leftDelimiter.Length,
                                         keyword.Length - leftDelimiter.Length -
                                         rightDelimiter.Length);
            }
            return keyword;
        }

        #endregion

        #region CONNECTION MANAGEMENT

        public void LoadConnections()
        {
            Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.LoadConnections()");
            
                // Reads the host project's Connections collection; every entry adds its name to
                // the combo list, cached or not.
                CCCollection coll = _currentProject.get_Collection(@"Connections");
                
                List<string> collection = new List<string>();
                bool haveName;
                foreach (ICCBase obj in coll)
                {
                    collection.Add(obj.Name);
                    haveName = false;
                    string connName = obj.Name;

                    foreach (BaseCacheConnection c in connections)
                    {
                        // haveName takes the result of each comparison, which is exact and
                        // case-sensitive, and the loop stops at the first match. After the loop it
                        // tells whether a cache entry already exists.
                        if (haveName = string.Equals(c.Name, connName))
                        {
                            break;
                        }
                    }
                
                    if (!haveName)
                    {
                        // new connection name
                        BaseCacheConnection newConnection = new BaseCacheConnection();
                        newConnection.Name = connName;
                        newConnection.Project = _currentProject;
                        // A connection with no stored DD XML path gets a derived one, which is
                        // written back to the connection so later loads reuse it.
                        string ddXmlPath = obj.getProperty("ddXMLPath");
                        if (string.IsNullOrEmpty(ddXmlPath))
                        {
                            ddXmlPath = GetDDFilePath(connName);
                            obj.putProperty("ddXMLPath", ddXmlPath);
                        }
                        // The stored path may be relative, so it is made absolute before the cache
                        // entry uses it.
                        SetXMLPath(newConnection, GetAbsolutePath(ddXmlPath));
                        // The refresh handler is attached once, when the cache entry is created;
                        // existing entries are not subscribed again.
                        newConnection.ConnectionRefreshed += connection_ConnectionRefreshed;
                        connections.Add(newConnection);

                    }

                    // Every connection's base is loaded, including those already cached, and each
                    // load happens before the combo box is refilled.
                    LoadCurrentBase(obj.Name, true);
                }
                // A name listed twice in the project appears twice in the combo box, but it gets
                // only one cache entry, because the second occurrence finds the first.
                Connections = collection;
                // The wrapper is notified only after all connections are loaded and the combo box
                // has been refilled.
                OMWrapper.NewProjectLoaded();
            
        }
        private void UnLoadConnections()
        {
            Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.UnLoadConnections()");

            // The wrapper closes its view of the project before the caches and tree nodes it may
            // refer to are cleared.
            OMWrapper.CloseCurrentProject(true);

            lastUsedConnection = null;
            connections.Clear();
            treeView.Nodes.Clear();

        }

        #endregion

       

        /// <summary>
        /// Only the Loaded, NewCreated and Closed states do any work; all other transitions are
        /// ignored.
        /// </summary>
        private bool CCProject_objectStateChanged(ObjectState oldState, ObjectState newState)
        {
            Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.CCProject_objectStateChanged(ObjectState, ObjectState)");
            // Any failure while loading or unloading is shown in a message box instead of reaching
            // the host, and the handler returns true in every case.
            try
            {
                switch (newState)
                {
                    case ObjectState.ccObjectState_Loaded:
                    case ObjectState.ccObjectState_NewCreated:
                        LoadConnections();
                        break;
                    case ObjectState.ccObjectState_Closed:
                        UnLoadConnections();
                        break;
                }
            }
            catch (Exception openEx)
            {
                MessageBox.Show(openEx.Message);
            }
            return true;
        }

        private void CCProject_CCObjectChanged(object pObject, object pParent, ObjectChangeType changeType)
        {
            Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.CCProject_CCObjectChanged(object, object, ObjectChangeType)");
            // The 'is' test already excludes null, and objects other than ICCBase are ignored.
            if (pObject != null && pObject is ICCBase)
            {
                ICCBase baseObject = (ICCBase)pObject;

                // The type is compared case-insensitively, so only connection objects reach the
                // handlers below.
                if (baseObject.Type != null && baseObject.Type.ToLower() == "connection")
                {
                    CCCollection parentCollection = null;
                    // A parent that is not a CCCollection is passed on as null, so each handler
                    // must accept a missing parent collection.
                    if (pParent != null && pParent is CCCollection)
                    {
                        parentCollection = pParent as CCCollection;
                    }

                    // Each change type goes to its own connection handler, and change types not
                    // listed here are ignored.
                    switch (changeType)
                    {
                        case ObjectChangeType.ccObjectChangeType_Regular:
                            Connection_RegularChange(baseObject, parentCollection);
                            break;
                        case ObjectChangeType.ccObjectChangeType_Name:
                            Connection_ChangeName(baseObject, parentCollection);
                            break;
                        case ObjectChangeType.ccObjectChangeType_Delete:
                            Connection_Removed(baseObject, parentCollection);
                            break;
                        case ObjectChangeType.ccObjectChangeType_Insert:
                            Connection_InsertConnection(baseObject, parentCollection);
                            break;
                        case ObjectChangeType.ccObjectChangeType_BeforeChangeName:
                            Connection_BeforeChangeName(baseObject, parentCollection);
                            break;
                        case ObjectChangeType.ccObjectChangeType_Select:
                            Connection_Select(baseObject, parentCollection);
                            break;
                    }
                }
            }
        }
    }
}
