/*
 * Wraps data-dictionary models for COM and managed hosts. DictionaryDataBase objects are cached by
 * connection name; one of them is current and bound to the XML serializer, and their BaseEntry
 * trees are addressed by paths of catalog, schema, table and column names. Property edits go
 * through ChangeProperty, which marks the base modified, raises AttributeChanged and cascades into
 * linked properties, captions and bound columns, with _synching limiting nested cascades.
 * Relations are rebuilt from database foreign keys or added by users. Hosts plug in behaviour
 * through delegate properties and listen through events, which COM reaches through the explicit
 * add_/remove_ methods.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Xml;
using DD.GUI.ExtProperties;
using CCDB;
using System.IO;
using System.Runtime.InteropServices;
using CCPROJECTLib;
using DD.GUI.Settings;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using CCLANGLib;
using CCVQBLib;
using DD.GUI.BaseEntryVisitors;
using CCOPTIONSLib;
using ProjectLib = DD.GUI.CcsOM;
using DdVisitors = DD.GUI.DdVisitors;

namespace DD.GUI
{
    [ProgId("DD.COblectModelWrapper")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces(typeof(_COblectModelWrapperEvents))]
    public class COblectModelWrapper : _COblectModelWrapper
    {
        /// <summary>
        /// Each explicit add_/remove_ pair below forwards a COM subscription to the matching .NET
        /// event or to its private backing delegate. COM and managed subscribers therefore share
        /// one invocation list and are raised together.
        /// </summary>
        void _COblectModelWrapper.add_AddNewRelation(OnAddRelation value)
        {
            this._AddNewRelation += value;
        }

        void _COblectModelWrapper.remove_AddNewRelation(OnAddRelation value)
        {
            this._AddNewRelation -= value;
        }

        void _COblectModelWrapper.add_RemoveRelation(RetValVoidStringParam value)
        {
            this._RemoveRelation += value;
        }

        void _COblectModelWrapper.remove_RemoveRelation(RetValVoidStringParam value)
        {
            this._RemoveRelation -= value;
        }

        void _COblectModelWrapper.add_ChangeRelation(OnChangeRelation value)
        {
            this._ChangeRelation += value;
        }

        void _COblectModelWrapper.remove_ChangeRelation(OnChangeRelation value)
        {
            this._ChangeRelation -= value;
        }

        void _COblectModelWrapper.add_FieldNameChanged(RetValVoidListStringParams value)
        {
            this.FieldNameChanged += value;
        }

        void _COblectModelWrapper.remove_FieldNameChanged(RetValVoidListStringParams value)
        {
            this.FieldNameChanged -= value;
        }

        void _COblectModelWrapper.add_AddEntry(RetValVoidListString2Params value)
        {
            this.AddEntry += value;
        }

        void _COblectModelWrapper.remove_AddEntry(RetValVoidListString2Params value)
        {
            this.AddEntry -= value;
        }

        void _COblectModelWrapper.add_AttributeChanged(OnAttributeChanged value)
        {
            this.AttributeChanged += value;
        }

        void _COblectModelWrapper.remove_AttributeChanged(OnAttributeChanged value)
        {
            this.AttributeChanged -= value;
        }

        void _COblectModelWrapper.add_CloseProject(OnCloseProject value)
        {
            this.CloseProject += value;
        }

        void _COblectModelWrapper.remove_CloseProject(OnCloseProject value)
        {
            this.CloseProject -= value;
        }

        void _COblectModelWrapper.add_OpenItem(OnOpenItem value)
        {
            this.OpenItem += value;
        }

        void _COblectModelWrapper.remove_OpenItem(OnOpenItem value)
        {
            this.OpenItem -= value;
        }

        void _COblectModelWrapper.add_RedrawForms(RetValVoidString2Param value)
        {
            this.RedrawForms += value;
        }

        void _COblectModelWrapper.remove_RedrawForms(RetValVoidString2Param value)
        {
            this.RedrawForms -= value;

        }

        void _COblectModelWrapper.add_SelectedItemChanged(OnSelectedItemChaged value)
        {
            this.SelectedItemChanged += value;

        }

        void _COblectModelWrapper.remove_SelectedItemChanged(OnSelectedItemChaged value)
        {
            this.SelectedItemChanged -= value;
        }

        void _COblectModelWrapper.add_TableLoaded(RetValVoidListParam value)
        {
            this.TableLoaded += value;
        }

        void _COblectModelWrapper.remove_TableLoaded(RetValVoidListParam value)
        {
            this.TableLoaded -= value;
        }

        void _COblectModelWrapper.add_TableRequired(RetValVoidListParam value)
        {
            this.TableRequired += value;
        }

        void _COblectModelWrapper.remove_TableRequired(RetValVoidListParam value)
        {
            this.TableRequired -= value;
        }

        void _COblectModelWrapper.add_BaseModified(VoidCall value)
        {
            this.BaseModified += value;
        }

        void _COblectModelWrapper.remove_BaseModified(VoidCall value)
        {
            this.BaseModified -= value;
        }


        void _COblectModelWrapper.add_TabSwitched(OnDDTabSwitched value)
        {
            this.TabSwitched += value;
        }

        void _COblectModelWrapper.remove_TabSwitched(OnDDTabSwitched value)
        {
            this.TabSwitched -= value;
        }

        void _COblectModelWrapper.add_SaveClick(VoidCall value)
        {
            this.SaveClick += value;
        }

        void _COblectModelWrapper.remove_SaveClick(VoidCall value)
        {
            this.SaveClick -= value;
        }

        void _COblectModelWrapper.add_OriginNameChanged(RetValVoidListParam value)
        {
            this.OriginNameChanged += value;
        }

        void _COblectModelWrapper.remove_OriginNameChanged(RetValVoidListParam value)
        {
            this.OriginNameChanged -= value;
        }

        void _COblectModelWrapper.add_QueryXMLChanged(RetValVoidListParam value)
        {
            this.QueryXMLChanged += value;
        }

        void _COblectModelWrapper.remove_QueryXMLChanged(RetValVoidListParam value)
        {
            this.QueryXMLChanged -= value;
        }

        void _COblectModelWrapper.add_QueryXMLChangedGlobal(OnQueryXMLChangedGlobalHandler value)
        {
            this.QueryXMLChangedGlobal += value;
        }

        void _COblectModelWrapper.remove_QueryXMLChangedGlobal(OnQueryXMLChangedGlobalHandler value)
        {
            this.QueryXMLChangedGlobal -= value;
        }

        void _COblectModelWrapper.add_OpenProject(VoidCall value)
        {
            this.OpenProject += value;
        }

        void _COblectModelWrapper.remove_OpenProject(VoidCall value)
        {
            this.OpenProject -= value;
        }

        void _COblectModelWrapper.add_NewTabVQBClicked(NewTabVQBClickedHandler value)
        {
            this.NewTabVQBClicked += value;
        }

        void _COblectModelWrapper.remove_NewTabVQBClicked(NewTabVQBClickedHandler value)
        {
            this.NewTabVQBClicked -= value;
        }

        void _COblectModelWrapper.add_GetQueryChanges(OnDDTabSwitched value)
        {
            this.GetQueryChanges += value;
        }

        void _COblectModelWrapper.remove_GetQueryChanges(OnDDTabSwitched value)
        {
            this.GetQueryChanges -= value;
        }

        void _COblectModelWrapper.add_RefreshTableConstraints(VoidCall value)
        {
            this.RefreshTableConstraints += value;
        }

        void _COblectModelWrapper.remove_RefreshTableConstraints(VoidCall value)
        {
            this.RefreshTableConstraints -= value;
        }

        void _COblectModelWrapper.add_ConnectionRefreshBegin(VoidCall value)
        {
            ConnectionRefreshBegin += value;
        }

        void _COblectModelWrapper.remove_ConnectionRefreshBegin(VoidCall value)
        {
            ConnectionRefreshBegin -= value;
        }

        void _COblectModelWrapper.add_ConnectionRefreshEnd(VoidCall value)
        {
            ConnectionRefreshEnd += value;
        }

        void _COblectModelWrapper.remove_ConnectionRefreshEnd(VoidCall value)
        {
            ConnectionRefreshEnd -= value;
        }

        void _COblectModelWrapper.add_UpdateOMEvent(UpdateOMEventHandler value)
        {
            UpdateOMEvent += value;
        }

        void _COblectModelWrapper.remove_UpdateOMEvent(UpdateOMEventHandler value)
        {
            UpdateOMEvent -= value;
        }

        void _COblectModelWrapper.add_CreateNewQuery(VoidCall value)
        {
            CreateNewQuery += value;
        }

        void _COblectModelWrapper.remove_CreateNewQuery(VoidCall value)
        {
            CreateNewQuery -= value;
        }

        void _COblectModelWrapper.add_VQBModeChanged(OnVQBModeChangedHandler value)
        {
            VQBModeChanged += value;
        }

        void _COblectModelWrapper.remove_VQBModeChanged(OnVQBModeChangedHandler value)
        {
            VQBModeChanged -= value;
        }

        void _COblectModelWrapper.add_VQBEditModeChanged(OnVQBEditModeChangedHandler value)
        {
            VQBEditModeChanged += value;
        }

        void _COblectModelWrapper.remove_VQBEditModeChanged(OnVQBEditModeChangedHandler value)
        {
            VQBEditModeChanged -= value;
        }

        void _COblectModelWrapper.add_EntryRemoved(RetValVoidListStringParams value)
        {
            _EntryRemoved += value;
        }

        void _COblectModelWrapper.remove_EntryRemoved(RetValVoidListStringParams value)
        {
            _EntryRemoved -= value;
        }

        /// <summary>
        /// The unqualified GetType call binds to Object.GetType, because an explicitly implemented
        /// interface member cannot be called by its simple name. It returns the runtime type and
        /// does not recurse.
        /// </summary>
        Type _COblectModelWrapper.GetType()
        {
            return GetType();
        }

        /// <summary>
        /// Raises ConnectionRefreshBegin, the counterpart of the ConnectionRefreshEnd event raised
        /// by AfterConnectionRefresh. With no subscribers it only logs.
        /// </summary>
        public void BeforeConnectionRefresh()
        {
            Logger.Log("public public COblectModelWrapper.BeforeConnectonRefresh()");
            if (ConnectionRefreshBegin != null)
                ConnectionRefreshBegin();
        }

        public event UpdateOMEventHandler UpdateOMEvent;

        /// <summary>
        /// One visitor instance is reused by Refresh, RefreshConnection and RefreshTable. Its
        /// Project, Connection, Catalog and Schema are set before each walk and keep their last
        /// values between calls.
        /// </summary>
        UpdateOmVisitor _updateOMVisitor = new UpdateOmVisitor();

        /// <summary>
        /// Updates the current base's entry tree with the shared visitor, then rebuilds its
        /// foreign-key relations from the open connection. RefreshEvent is raised even when there
        /// is no current base.
        /// </summary>
        public void Refresh()
        {
            Logger.Log("public COblectModelWrapper.Refresh()");
            if (_dataDictionaryBase != null)
            {
                // The visitor reads the project assigned through Project, so the project must be
                // set before refreshing.
                _updateOMVisitor.Project = project;
                _updateOMVisitor.VisitDictionaryBase(_dataDictionaryBase);

                // Relations are rebuilt after the entries so that the foreign keys read from the
                // database can match refreshed tables.
                RefreshRelations(_dataDictionaryBase.Name);
            }
            OnRefreshEvents();
        }

        /// <summary>
        /// Gates the UpdateOMEvent raised at the end of ResetField.
        /// </summary>
        bool _IsFireUpdateEvent = true;

        [ComVisible(false)]
        public void RefreshConnection(string connectionName)
        {
            Logger.Log("COblectModelWrapper.RefreshConnection(string)");
            if (string.IsNullOrEmpty(connectionName))
                return;
            DictionaryDataBase tmpDB = null;
            // Names are compared with ordinal equality, so a cached key differing only in case is
            // not found.
            if (_dataDictionaryBase != null && string.Equals(connectionName, _dataDictionaryBase.Name))
                tmpDB = _dataDictionaryBase;
            else if (_basesCache.ContainsKey(connectionName))
                tmpDB = _basesCache[connectionName];
            if (tmpDB != null)
            {
                _updateOMVisitor.Project = project;
                _updateOMVisitor.VisitDictionaryBase(tmpDB);

                RefreshRelations(connectionName);

                OnRefreshEvents();
            }
        }

        /// <summary>
        /// Refreshes one table. tableAccessPath must hold at least catalog and schema at indexes 0
        /// and 1, and its entry must exist in the current base, which needs a project connection of
        /// the same name. The connection is opened only if it was closed and is closed again only
        /// in that case, so an already open connection stays open.
        /// </summary>
        public void RefreshTable(List<string> tableAccessPath)
        {
            Logger.Log("public COblectModelWrapper.RefreshTable()");
            if (_dataDictionaryBase == null)
                return;
            if (project == null)
                return;

            _updateOMVisitor.Project = project;
            // The connection is looked up by the current base's name; a base without a matching
            // connection is left unrefreshed.
            ProjectLib.CcdbConnection cn = project.Connections[_dataDictionaryBase.Name];
            if (cn != null)
            {
                _updateOMVisitor.Connection = cn;
                BaseEntry be = GetEntry(tableAccessPath);
                if (be != null)
                {
                    // Remembers whether this call opened the connection so it closes only what it
                    // opened.
                    bool openConnection = !_updateOMVisitor.Connection.IsOpen;
                    if (openConnection)
                        _updateOMVisitor.Connection.Open();

                    // Delimiters are switched off before table metadata is read for the visitor.
                    _updateOMVisitor.Connection.UseDelimiters = false;

                    cn.GetTableList(tableAccessPath[0], tableAccessPath[1]); //needs to fill cache of tables for connection
                    _updateOMVisitor.Catalog = tableAccessPath[0];
                    _updateOMVisitor.Schema = tableAccessPath[1];

                    // The visitor starts at the table entry, using the catalog and schema set just
                    // above.
                    be.AcceptVisitor(_updateOMVisitor);
                    if (openConnection)
                        _updateOMVisitor.Connection.Close();
                }
            }
        }

        public void AfterConnectionRefresh()
        {
            Logger.Log("public COblectModelWrapper.AfterConnectionRefresh()");
            if (ConnectionRefreshEnd != null)
                ConnectionRefreshEnd();
        }

        private string _themeStylePath = "";

        private VoidParamBoolRetVal _GetFileState;

        /// <summary>
        /// The properties from here on hold callbacks supplied by the host and are null until set.
        /// Wrapper methods such as IsDirty, EmptyTab and GetFileName check for null and fall back
        /// to a default result.
        /// </summary>
        public VoidParamBoolRetVal GetFileState
        {
            get { return _GetFileState; }
            set { _GetFileState = value; }
        }

        private VoidParamBoolRetVal _GetFormState;

        public VoidParamBoolRetVal GetFormState
        {
            get { return _GetFormState; }
            set { _GetFormState = value; }
        }

        private VoidParamBoolRetVal _IsTabEmpty;

        public VoidParamBoolRetVal IsTabEmpty
        {
            get { return _IsTabEmpty; }
            set { _IsTabEmpty = value; }
        }

        /// <summary>
        /// Supplies the file name returned by GetFileName; without it GetFileName returns an empty
        /// string.
        /// </summary>
        private OnGetFileName _FileName;

        public OnGetFileName FileName
        {
            get { return _FileName; }
            set { _FileName = value; }
        }


        /// <summary>
        /// Supplies full table paths for GetTableFullPath; without it the catalog and schema become
        /// undefined.
        /// </summary>
        private GetTablePath _TableFullPath;

        public GetTablePath TableFullPath
        {
            get { return _TableFullPath; }
            set { _TableFullPath = value; }
        }

        /// <summary>
        /// Supplies the table list used by GetAllTables, which CheckNewName uses to detect
        /// duplicate table names.
        /// </summary>
        private GetTablesList _GetAllTablesList;

        public GetTablesList GetAllTablesList
        {
            get { return _GetAllTablesList; }
            set { _GetAllTablesList = value; }
        }

        /// <summary>
        /// Asked by CloseDDTab; when unset, closing is always allowed.
        /// </summary>
        private CanCloseCurrentTab _CanCloseDD;

        public CanCloseCurrentTab CanCloseDD
        {
            get { return _CanCloseDD; }
            set { _CanCloseDD = value; }
        }

        /// <summary>
        /// Supplies the host project object, from which CCSTranslations reads the application's
        /// translations.
        /// </summary>
        private RetValObject _GetProjectObj;

        public RetValObject GetProjectObj
        {
            get { return _GetProjectObj; }
            set { _GetProjectObj = value; }
        }

        /// <summary>
        /// Invoked by OpenVQBForm only when the open is forced.
        /// </summary>
        private OpenVQBHandler _OpenVQB;

        public OpenVQBHandler OpenVQB
        {
            get { return _OpenVQB; }
            set { _OpenVQB = value; }
        }

        private IsTableOpenedInViewer _isTableOpenedInView;
        public IsTableOpenedInViewer IsTableOpenedInView
        {
            get { return _isTableOpenedInView; }
            set { _isTableOpenedInView = value; }

        }

        /// <summary>
        /// A second accessor over the same _isTableOpenedInView field as IsTableOpenedInView.
        /// IsTableOpened reads through this one and GetChildNames through the other, so setting
        /// either affects both.
        /// </summary>
        public IsTableOpenedInViewer _IsTableOpenedInView
        {
            get { return _isTableOpenedInView; }
            set { _isTableOpenedInView = value; }

        }

        /// <summary>
        /// Called by CollapseTreeNode with the node's path.
        /// </summary>
        private RetValVoidListParam _CollapseNode;

        public RetValVoidListParam CollapseNode
        {
            get { return _CollapseNode; }
            set { _CollapseNode = value; }
        }

        public static int TreeHandle = 0;

        /// <summary>
        /// Run by RefreshTree, both directly and on the background worker of RefreshTreeAsync.
        /// </summary>
        private RefreshTreeHandler _refreshTreeDelegate;
        [ComVisible(false)]
        public RefreshTreeHandler RefreshTreeDelegate
        {
            get { return _refreshTreeDelegate; }
            set { _refreshTreeDelegate = value; }
        }

        /// <summary>
        /// Called by GetChildNames and RenameEntry with a query path before they read or rename
        /// that entry.
        /// </summary>
        private RetValVoidListParam _saveXmlForOpened;
        public RetValVoidListParam SaveXmlForOpened
        {
            get { return _saveXmlForOpened; }
            set { _saveXmlForOpened = value; }
        }

        /// <summary>
        /// Called with a table path by MoveItemInCache, CloseTablesByTypes and ResetTable to close
        /// that table's view.
        /// </summary>
        private RetValVoidListParam _closeTableInDDView = null;
        public RetValVoidListParam CloseTableInDDView
        {
            get { return _closeTableInDDView; }
            set { _closeTableInDDView = value; }
        }

        /// <summary>
        /// The export and import handlers below back ExportDDFile, ExportDD, ImportDDFile and
        /// ImportDD, which do nothing, or return an empty string, when the handler is unset.
        /// </summary>
        private RetValVoidString2Param _exportHandler = null;
        public RetValVoidString2Param ExportHandler
        {
            get { return _exportHandler; }
            set { _exportHandler = value; }
        }

        private RetValVoidString2Param _importHandler = null;
        public RetValVoidString2Param ImportHandler
        {
            get { return _importHandler; }
            set { _importHandler = value; }
        }

        private RetValStringStringParam _exportToStringHandler = null;
        public RetValStringStringParam ExportToStringHandler
        {
            get { return _exportToStringHandler; }
            set { _exportToStringHandler = value; }
        }

        private RetValVoidString2Param _importFromStringHandler = null;
        public RetValVoidString2Param ImportFromStringHandler
        {
            get { return _importFromStringHandler; }
            set { _importFromStringHandler = value; }
        }

        /// <summary>
        /// Invoked by FireAllTabsClosed.
        /// </summary>
        private VoidCall _allTabsClosed = null;

        public VoidCall AllTabsClosed
        {
            get { return _allTabsClosed; }
            set { _allTabsClosed = value; }
        }

        public event VoidCall CreateNewQuery;

        private VoidCall _applyDDChanges;

        public VoidCall ApplyDDChanges
        {
            get { return _applyDDChanges; }
            set { _applyDDChanges = value; }
        }

        /// <summary>
        /// Run by SetDDChanges() after relations of the current base are reset.
        /// </summary>
        VoidCall _setDDChangesDelegate;
        public VoidCall SetDDChangesDelegate
        {
            get { return _setDDChangesDelegate; }
            set { _setDDChangesDelegate = value; }
        }

        /// <summary>
        /// Run by SetDDChanges(baseName, xml) with a base name and that base's full XML after
        /// resets.
        /// </summary>
        RetValVoidString2Param _setDDChangesDelegate2Params = null;
        public RetValVoidString2Param SetDDChangesDelegate2Params
        {
            get { return _setDDChangesDelegate2Params; }
            set { _setDDChangesDelegate2Params = value; }
        }

        public event OnVQBModeChangedHandler VQBModeChanged;
        public event OnVQBEditModeChangedHandler VQBEditModeChanged;

        bool _useVQBMode = false;
        bool isRibbonButtonEnabled = true;

        public bool IsRibbonButtonEnabled
        {
            get { return isRibbonButtonEnabled; }
            set { isRibbonButtonEnabled = value; }
        }

        int _VQBEditMode = 0;

        public RetValObject GetCurVQB { get; set; }

        public RetValStringParamString NormaliseTableName
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        string _componentsFolderPath;

        /// <summary>
        /// Filled on the first read of CCSTranslations and reused afterwards.
        /// </summary>
        CCTranslations _ccsTranslations = null;

        private RetValBoolParamString _isFileEditable;
        public RetValBoolParamString IsFileEditable
        {
            get { return _isFileEditable; }
            set { _isFileEditable = value; }
        }

        /// <summary>
        /// Component configurations keyed by ComponentName, filled by LoadComponentsXml from the
        /// components folder.
        /// </summary>
        public Dictionary<string, ControlsConfigXml> ControlsConfig { get; protected set; }

        public TypeLibXml TypeLib { get; protected set; }

        object _treeControl = null;
        public object TreeControl
        {
            get { return _treeControl; }
            set { _treeControl = value; }
        }

        object _ddEditor = null;
        public object DDEditor
        {
            get { return _ddEditor; }
            set { _ddEditor = value; }
        }

        bool _DialogMode = false;
        public bool DialogMode
        {
            get { return _DialogMode; }
            set { _DialogMode = value; }
        }

        /// <summary>
        /// Set while ChangeProperty is cascading. Nested ChangeProperty calls see it and skip
        /// SyncProperties and the input_datasource, input_hreftype and display_hreftype cascades.
        /// </summary>
        bool _synching = false;

        ProjectLib.IProject project;
        /// <summary>
        /// Backing field of Modified. Load, LoadXML and Save(string) reset it directly, so no
        /// BaseModified event fires.
        /// </summary>
        bool _modified = false;
        /// <summary>
        /// While true, setting Modified does not raise BaseModified; LockSaves raises the pending
        /// event when unlocking.
        /// </summary>
        bool _lockSaves = false;

        /// <summary>
        /// The current base. GetEntry(List), the overloads without a base name and the relation
        /// methods work on it.
        /// </summary>
        DictionaryDataBase _dataDictionaryBase;
        DataDictionaryXmlSerializer _serializer;

        /// <summary>
        /// Bases keyed by connection name. SelectBase adds to it, and the overloads that take a
        /// baseName look the base up here, so an uncached name makes most of them return early.
        /// </summary>
        Dictionary<string, DictionaryDataBase> _basesCache = new Dictionary<string, DictionaryDataBase>();

        Translations _transl;
        public Translations Translations
        {
            get { return _transl; }
            set { _transl = value; }
        }

        /// <summary>
        /// Builds the wrapper for a components folder. Type tables and translations are loaded from
        /// folderPath first; then an empty current base is created and bound to the serializer, and
        /// the sync lists are filled. The first member of each sync list is the one SyncProperties
        /// treats as the list head. The initial base is not added to _basesCache, so until
        /// SelectBase is called the overloads that take a base name find nothing.
        /// </summary>
        public COblectModelWrapper(string folderPath, string themeStylePath, string themeStyleIni)
        {
            Logger.Log("public COblectModelWrapper.ctor(string, string, string)");
            TypesController.Initialize(folderPath);
            _componentsFolderPath = folderPath;
            _themeStylePath = themeStylePath;
            _themeStyleIni = themeStyleIni;
            _transl = Translations = Translations.GetTranslation(folderPath);

            _dataDictionaryBase = new DictionaryDataBase();
            _dataDictionaryBase._transl = Translations;

            _serializer = new DataDictionaryXmlSerializer(folderPath, _transl);
            _serializer.Translations = _transl;

            _dataDictionaryBase.Initialize(project);
            _serializer.DataDictionaryBase = _dataDictionaryBase;

            _DialogMode = false;

            // Each list groups property names that mirror one another. Order matters, since
            // SyncProperties compares the changed property against index 0.
            _listRequired.Add("ddisrequired");
            _listUnique.Add("ddunique");
            _listDataType.Add("ddtype");
            _listCaption.Add("ddcaption");
            _listCaption.Add("dddescription");
            _listCaption.Add("input_caption");
            _listCustom.Add("ddcustominsert");
            _listCustom.Add("ddcustomupdate");
            _listCustom.Add("ddcustomdelete");

            // The project object is replaced with a fresh one after the base was initialised;
            // callers can swap it later through Project.
            project = new ProjectLib.Project();
            Settings = new DdSettingsCcOptions();

            // Component XML is loaded after the folder path is stored, because LoadComponentsXml
            // reads _componentsFolderPath.
            LoadComponentsXml();
            InitializeDelegates();
        }

        /// <summary>
        /// Creates the callback that AsyncOperation.PostOperationCompleted invokes on the captured
        /// synchronization context when an asynchronous tree refresh ends.
        /// </summary>
        void InitializeDelegates()
        {
            _onRefreshTreeCompleteDelegate = new SendOrPostCallback(RefreshTreeAsyncCompleted);
        }

        private List<string> _listRequired = new List<string>();
        private List<string> _listUnique = new List<string>();
        private List<string> _listDataType = new List<string>();
        private List<string> _listCaption = new List<string>();
        private List<string> _listCustom = new List<string>();
        
        /// <summary>
        /// Reads every *.xml file directly inside the components folder. TypeLib.xml becomes
        /// TypeLib and is never added to ControlsConfig; each other file that loads is stored under
        /// its ComponentName. A file that fails to load is skipped. Two files declaring the same
        /// component name make Dictionary.Add throw.
        /// </summary>
        private void LoadComponentsXml()
        {
            Logger.Log("COblectModelWrapper.LoadComponentsXml()");
            ControlsConfig = new Dictionary<string, ControlsConfigXml>();
            DirectoryInfo dirInfo = new DirectoryInfo(_componentsFolderPath);
            FileInfo[] xmlFiles = dirInfo.GetFiles("*.xml");
            foreach (FileInfo fileInfo in xmlFiles)
            {
                if (fileInfo.Name.Equals("TypeLib.xml"))
                {
                    this.TypeLib = new TypeLibXml(_componentsFolderPath, fileInfo.Name);
                    this.TypeLib.LoadDocument();
                    continue;
                }
                ControlsConfigXml conf = new ControlsConfigXml(_componentsFolderPath, fileInfo.Name);
                conf.LoadDocument();
                if (conf.LoadSuccessful)
                {
                    ControlsConfig.Add(conf.ComponentName, conf);
                }
            }
        }

        public string ComponentsPath
        {
            get { return _componentsFolderPath; }
        }

        /// <summary>
        /// Setting true raises BaseModified unless saves are locked. It does so on every such
        /// assignment, even when the flag was already true; setting false raises nothing.
        /// </summary>
        public bool Modified
        {
            get
            {
                return _modified;
            }
            set
            {
                _modified = value;
                if (_modified && !_lockSaves)
                    if (BaseModified != null)
                        BaseModified();
            }
        }

        public ProjectLib.IProject Project
        {
            get
            {
                return project;
            }
            set
            {
                project = value;
            }
        }

        public DictionaryDataBase DataDictionaryBase
        {
            get
            {
                return _dataDictionaryBase;
            }
            set
            {
                _dataDictionaryBase = value;
            }
        }

        private GetChildEntriesList _getTableList;

        public GetChildEntriesList GetTableList
        {
            get { return _getTableList; }
            set { _getTableList = value; }
        }

        private GetEntryProperties _getProperties;

        public GetEntryProperties GetProperties
        {
            get { return _getProperties; }
            set { _getProperties = value; }
        }

        private GetFKInfoDel _getFKInfo;

        public GetFKInfoDel GetFKInfo
        {
            get { return _getFKInfo; }
            set { _getFKInfo = value; }
        }

        private GetOpenedFK _getOpenedFK;

        public GetOpenedFK CallBackGetOpenedFK
        {
            get { return _getOpenedFK; }
            set { _getOpenedFK = value; }
        }

        IsTableLoaded _checkIfOpened;

        public IsTableLoaded CheckIfOpened
        {
            set { _checkIfOpened = value; }
        }



        /// <summary>
        /// Non-null only while an asynchronous tree refresh is in flight; IsBusy reads it.
        /// </summary>
        System.ComponentModel.AsyncOperation asyncOp = null;

        string _themeStyleIni = "";

        public string ThemeStylePath
        {
            get { return _themeStylePath; }
        }

        public string ThemeStyleIni
        {
            get { return _themeStyleIni; }
        }

        /// <summary>
        /// Raises VQBModeChanged only when the value actually changes; assigning the current value
        /// is a no-op.
        /// </summary>
        public bool UseVQBMode
        {
            get { return _useVQBMode; }
            set
            {
                if (_useVQBMode == value)
                    return;

                _useVQBMode = value;
                if (VQBModeChanged != null)
                    VQBModeChanged(_useVQBMode);
            }
        }

        /// <summary>
        /// Same change-only notification as UseVQBMode, for the integer edit mode.
        /// </summary>
        public int VQBEditMode
        {
            get
            {
                return _VQBEditMode;
            }
            set
            {
                if (_VQBEditMode != value)
                {
                    _VQBEditMode = value;
                    if (VQBEditModeChanged != null)
                        VQBEditModeChanged(_VQBEditMode);
                }
            }
        }

        /// <summary>
        /// False when the host has not supplied IsTabEmpty.
        /// </summary>
        public bool EmptyTab
        {
            get
            {
                return (IsTabEmpty != null && IsTabEmpty());
            }
        }

        /// <summary>
        /// True from the start of RefreshTreeAsync until its completion clears asyncOp.
        /// </summary>
        public bool IsBusy
        {
            get { return asyncOp != null; }
        }

        /// <summary>
        /// Loads a dictionary file into the serializer's current base. The modified flag is cleared
        /// beforehand through the field, so listeners get no BaseModified.
        /// </summary>
        public bool Load(string strFileName)
        {
            _modified = false;
            return _serializer.Load(strFileName);
        }

        public bool LoadXML(string xml)
        {
            _modified = false;
            return _serializer.LoadXML(xml);
        }

        /// <summary>
        /// Runs the host's tree refresh on the calling thread; without a delegate it does nothing.
        /// The delegate is copied to a local first, so a concurrent unset cannot null it between
        /// the check and the call.
        /// </summary>
        public void RefreshTree()
        {
            RefreshTreeHandler handler = _refreshTreeDelegate;
            if (handler != null)
                handler();
        }

        /// <summary>
        /// Starts one background tree refresh at a time and throws InvalidOperationException if one
        /// is running. CreateOperation captures the caller's SynchronizationContext, so the
        /// completion posted by the worker raises RefreshTreeCompleted on the calling thread, such
        /// as a UI thread. The worker itself runs on a thread-pool thread through delegate
        /// BeginInvoke.
        /// </summary>
        public void RefreshTreeAsync()
        {
            if (asyncOp != null)
                throw new InvalidOperationException("Object is busy");

            asyncOp = AsyncOperationManager.CreateOperation(Guid.NewGuid());

            RefreshTreeWorkerEventHandler worker = new RefreshTreeWorkerEventHandler(RefreshTreeWorker);
            worker.BeginInvoke(asyncOp, null, null);
        }

        /// <summary>
        /// Set once by InitializeDelegates in the constructor and reused for every completion post.
        /// </summary>
        System.Threading.SendOrPostCallback _onRefreshTreeCompleteDelegate;

        /// <summary>
        /// Runs RefreshTree off the calling thread and captures any exception instead of letting it
        /// escape. The exception reaches RefreshTreeCompleted handlers through
        /// AsyncCompletedEventArgs.Error.
        /// </summary>
        private void RefreshTreeWorker(System.ComponentModel.AsyncOperation asyncOp)
        {
            Exception e = null;
            try
            {
                RefreshTree();
            }
            catch (Exception ex)
            {
                e = ex;
            }
            this.RefreshTreeAsyncCompletion(e, asyncOp, _onRefreshTreeCompleteDelegate);
        }

        private void RefreshTreeAsyncCompleted(object operationState)
        {
            AsyncCompletedEventArgs e = operationState as AsyncCompletedEventArgs;
            OnRefreshTreeCompleted(e);
        }

        /// <summary>
        /// Clears asyncOp before posting, so IsBusy is already false when RefreshTreeCompleted
        /// handlers run and they may start another refresh. The completion arguments carry the
        /// exception and the operation's user state, with cancellation passed as false.
        /// </summary>
        private void RefreshTreeAsyncCompletion(Exception exception, AsyncOperation asyncOp, System.Threading.SendOrPostCallback onAsyncCompleteDelegate)
        {
            this.asyncOp = null;
            AsyncCompletedEventArgs completedArgs = new AsyncCompletedEventArgs(exception, false, asyncOp.UserSuppliedState);
            asyncOp.PostOperationCompleted(_onRefreshTreeCompleteDelegate, completedArgs);
        }

        /// <summary>
        /// Writes the current base to a file and clears the modified flag without raising
        /// BaseModified.
        /// </summary>
        public bool Save(string strFileName)
        {
            _modified = false;
            return _serializer.Save(strFileName);
        }
        /// <summary>
        /// Serialises the current base to a string; unlike Save(string), it leaves the modified
        /// flag as it is.
        /// </summary>
        public string Save()
        {
            return _serializer.Save();
        }

        public event RetValVoidListStringParams FieldNameChanged;
        public event RetValVoidListString2Params AddEntry;
        public event OnAttributeChanged AttributeChanged;
        public event OnCloseProject CloseProject;
        public event OnOpenItem OpenItem;
        public event OnRefreshEvent RefreshEvent;
        public event RetValVoidString2Param RedrawForms;
        public event OnSelectedItemChaged SelectedItemChanged;
        public event RetValVoidListParam TableLoaded;
        public event RetValVoidListParam TableRequired;
        public event VoidCall BaseModified;
        public event OnDDTabSwitched TabSwitched;
        public event VoidCall SaveClick;
        public event RetValVoidListParam OriginNameChanged;
        public event RetValVoidListParam QueryXMLChanged;
        public event OnQueryXMLChangedGlobalHandler QueryXMLChangedGlobal;
        public event VoidCall OpenProject;
        public event NewTabVQBClickedHandler NewTabVQBClicked;
        public event OnDDTabSwitched GetQueryChanges;
        public event VoidCall RefreshTableConstraints;

        public event VoidCall ConnectionRefreshBegin;
        public event VoidCall ConnectionRefreshEnd;

        public event AsyncCompletedEventHandler RefreshTreeCompleted;


        /// <summary>
        /// Walks the current base from its root, matching one path element per level without regard
        /// to case. An empty path yields the root, and any unmatched element yields null. For
        /// example, [Main, dbo, Orders] descends through the catalog Main and the schema dbo and
        /// returns the Orders table entry.
        /// </summary>
        public BaseEntry GetEntry(List<string> accessPath)
        {
            Logger.Log("public COblectModelWrapper.GetEntry(List<string>)");
            BaseEntry res = null;
            if (accessPath.Count == 0)
            {
                return _dataDictionaryBase.Base;
            }

            List<BaseEntry> child = _dataDictionaryBase.Base.ChildItems;
            for (int i = 0; i < accessPath.Count; i++)
            {
                res = SearchEntry(child, accessPath[i]);
                if (res == null)
                    return null;
                child = res.ChildItems;
            }
            if (res == null)
                return _dataDictionaryBase.Base;
            return res;
        }

        /// <summary>
        /// Linear, case-insensitive search of one level by AccessName; if two children differ only
        /// in case, the first one wins.
        /// </summary>
        private static BaseEntry SearchEntry(List<BaseEntry> startEntry, string accessPath)
        {
            Logger.Log("public COblectModelWrapper.SearchEntry(List<BaseEntry>, string)");
            accessPath = accessPath.ToLower();
            for (int i = 0; i < startEntry.Count; i++)
            {
                if (startEntry[i].AccessName.ToLower() == accessPath)
                {
                    return startEntry[i];
                }
            }
            return null;
        }

        public List<string> GetChildNames(List<string> accessPath)
        {
            Logger.Log("public COblectModelWrapper.GetChildNames(List<string>)");
            return GetChildNames(accessPath, false);
        }

        /// <summary>
        /// Table paths (three elements) found in the current base are answered from the cached
        /// entry. When such a table is a Query and the host has it open, the host is asked to save
        /// it first. Other paths ask the host's GetTableList callback and fall back to the cached
        /// children when it returns nothing.
        /// </summary>
        public List<string> GetChildNames(List<string> accessPath, bool filter)
        {
            Logger.Log("public COblectModelWrapper.GetChildNames(List<string>, bool)");
            List<string> childNames = new List<string>();

            if (accessPath.Count == 3)
            {
                BaseEntry tableEntry = GetEntry(accessPath);
                if (tableEntry != null)
                {
                    string type = "TABLE";
                    if (tableEntry.Properties.ContainsKey("ddtabletype"))
                    {
                        // A ddtabletype key with a null value counts as a Query; with no key at
                        // all the entry counts as TABLE.
                        type = tableEntry.Properties["ddtabletype"].value !=  null ? tableEntry.Properties["ddtabletype"].value.ToString() : "Query";
                    }
                    if (type == "Query" && IsTableOpenedInView != null && IsTableOpenedInView(accessPath))
                    {
                        if (_saveXmlForOpened != null)
                            _saveXmlForOpened(accessPath);
                    }

                    foreach (BaseEntry child in tableEntry.ChildItems)
                    {
                        childNames.Add(child.AccessName);
                    }

                    return childNames;
                }
            }
            // For non-table paths, or for a table that is not cached, the host's list takes
            // priority over the cache.
            if (_getTableList != null)
                childNames = _getTableList(accessPath);
            if (childNames.Count == 0)
            {
                BaseEntry baseEntry = GetEntry(accessPath);
                if (baseEntry == null)
                    return childNames;
                foreach (BaseEntry child in baseEntry.ChildItems)
                {
                    childNames.Add(child.AccessName);
                }
            }
            return childNames;
        }

        /// <summary>
        /// Returns null when there is no current base or it has no connection; otherwise the
        /// connection supplies the column names.
        /// </summary>
        public String[] GetFieldsList(string[] tablePath)
        {
            if (DataDictionaryBase == null || DataDictionaryBase.Connection == null)
                return null;
            return DataDictionaryBase.Connection.GetColumns(tablePath);
        }

        public void SelectItem(List<string> accessPath)
        {
            Logger.Log("public COblectModelWrapper.SelectItem(List<string>)");
        }

        /// <summary>
        /// Renames a cached base. When the old name is cached, the object and its root entry are
        /// renamed and moved to the new key; if the new key is already taken, the moved object is
        /// left out of the cache. When only the new key exists and that base still carries the old
        /// name, it is renamed in place.
        /// </summary>
        public void RenameInCache(string baseName, string newName)
        {
            Logger.Log("public COblectModelWrapper.RenameInCache(string, string)");
            if (_basesCache.ContainsKey(baseName))
            {
                DictionaryDataBase dataBase = _basesCache[baseName];
                dataBase.Name = newName;
                dataBase.Base.AccessName = newName;
                if (baseName != newName)
                {
                    _basesCache.Remove(baseName);
                    if (!_basesCache.ContainsKey(newName))
                        _basesCache.Add(newName, dataBase);
                }
            }
            else if (_basesCache.ContainsKey(newName))
            {
                DictionaryDataBase dataBase = _basesCache[newName];
                if (dataBase.Name.Equals(baseName))
                {
                    dataBase.Name = newName;
                    dataBase.Base.AccessName = newName;
                }
            }
        }

        /// <summary>
        /// Moves an entry within one base. When the move happens in the current base and the target
        /// is a table or column, that table's view is closed first. The item is detached from its
        /// old parent, the new parent chain is created by AddItemsByPath if missing, and the item
        /// is attached there. If the depth is unchanged but the last name differs, it is then
        /// renamed: moving [c,s,t1,a] to [c,s,t2,b] attaches a under t2 and renames it to b.
        /// </summary>
        public void MoveItemInCache(string baseName, List<string> oldPath, List<string> newPath)
        {
            Logger.Log("public COblectModelWrapper.MoveItemInCache(string, List<string>, List<string>)");
            BaseEntry itemToMove = GetEntry(baseName, oldPath);
            if (itemToMove == null)
                return;

            if (_dataDictionaryBase.Name == baseName && newPath.Count >= 3)
            {
                List<string> tableToClose = new List<string>(oldPath);
                // For a column path the last element is dropped, leaving the table whose view is
                // closed.
                if (tableToClose.Count == 4)
                    tableToClose.RemoveAt(tableToClose.Count - 1);
                if (CloseTableInDDView != null)
                    CloseTableInDDView(tableToClose);
            }

            //remove from old position
            List<string> oldParentPath = new List<string>(oldPath);
            // Precondition: oldPath has at least one element, and its parent exists in the base.
            oldParentPath.RemoveAt(oldParentPath.Count - 1);
            BaseEntry oldParent = GetEntry(baseName, oldParentPath);
            oldParent.ChildItems.Remove(itemToMove);

            //insert to new position
            List<string> newParentPath = new List<string>(newPath);
            newParentPath.RemoveAt(newParentPath.Count - 1);
            // AddItemsByPath creates any missing catalog, schema or table on the way, so the
            // target parent need not exist beforehand.
            BaseEntry newParent = AddItemsByPath(newParentPath, baseName);
            if (newParent != null)
                newParent.ChildItems.Add(itemToMove);

            // The item keeps its old name while it is attached, so the rename looks it up under
            // the new parent with the old last element.
            if (newPath.Count == oldPath.Count &&
                !newPath[oldPath.Count - 1].Equals(oldPath[oldPath.Count - 1]))
            {
                RenameEntryInCache(baseName, AccessPath(newParentPath, oldPath[oldPath.Count - 1]), newPath[oldPath.Count - 1]);
            }
        }

        /// <summary>
        /// Renames an entry of any cached base, passing modified=false to every property it writes.
        /// A missing entry of table or column depth is created under its parent with the new name
        /// instead. Otherwise, ddpreviousname on the renamed path records the old last element,
        /// generated captions are refreshed, and the new path is dropped from the removed-items
        /// list.
        /// </summary>
        public void RenameEntryInCache(string baseName, List<string> accessPath, string newName)
        {
            Logger.Log("public COblectModelWrapper.RenameEntryInCache(string, List<string>, string)");
            BaseEntry entry = GetEntry(baseName, accessPath);
            if (entry == null)
            {
                if (accessPath.Count < 3)
                    return;
                List<string> parentAccPath = new List<string>(accessPath);
                parentAccPath.RemoveAt(parentAccPath.Count - 1);
                AddNewEntry(parentAccPath, newName, baseName, false);
            }
            else
            {
                entry.AccessName = newName;
                List<string> prevAP = new List<string>(accessPath);
                if (prevAP.Count > 0)
                    prevAP[prevAP.Count - 1] = newName;
                ChangeProperty("ddpreviousname", prevAP, accessPath[accessPath.Count - 1], baseName, false);
                ModifyCaption(entry, accessPath, newName, false, baseName);
                RemoveFromRemovedList(baseName, prevAP);
            }
        }

        /// <summary>
        /// Ensures every entry along accessPath exists in the base, creating missing ones as bare
        /// entries that carry only a name property, and returns the deepest. For [c,s,t] with only
        /// c present, it creates s under c and t under s. An empty baseName means the current base.
        /// The base must be in _basesCache, or the indexer throws KeyNotFoundException. An empty
        /// path returns the root.
        /// </summary>
        public BaseEntry AddItemsByPath(List<string> accessPath, string baseName)
        {
            Logger.Log("public COblectModelWrapper.AddItemsByPath(List<string>, string)");
            if (string.IsNullOrEmpty(baseName))
                baseName = _dataDictionaryBase.Name;

            List<string> curPath = new List<string>();

            BaseEntry curParent = _basesCache[baseName].Base;

            for (int i = 0; i < accessPath.Count; i++)
            {
                curPath.Add(accessPath[i]);
                // The lookup restarts from the root for each prefix, so existing entries are
                // reused with case-insensitive matching.
                BaseEntry be = GetEntry(baseName, curPath);
                if (be != null)
                {
                    curParent = be;
                    continue;
                }
                // The factory picks the entry type from its depth, one below the parent.
                BaseEntry entry = BaseEntryFactory.InstanceBaseEntry(curParent.Level + 1);
                entry.AccessName = accessPath[i];
                entry.Properties.Clear();
                entry.Properties.AddValue("name", accessPath[i]);
                entry.Parent = curParent;
                curParent.ChildItems.Add(entry);
                curParent = entry;
            }

            return curParent;
        }

        /// <summary>
        /// Dispatches by depth: three elements fill table defaults, four fill column defaults, and
        /// any other depth or a null path does nothing.
        /// </summary>
        public void FillDefaults(List<string> accessPath, string baseName, bool modifyed)
        {
            Logger.Log("public COblectModelWrapper.FillDefaults(List<string>, string, bool)");
            if (accessPath == null)
                return;
            if (accessPath.Count == 3)
            {
                FillTableDefaults(accessPath, baseName, modifyed);
            }
            else if (accessPath.Count == 4)
            {
                FillColumnDefaults(accessPath, baseName, modifyed);
            }
        }

        /// <summary>
        /// Writes each table default that has a value and is not already present on the entry, so
        /// existing values are never overwritten.
        /// </summary>
        void FillTableDefaults(List<string> accessPath, string baseName, bool modified)
        {
            List<FieldEntry> TPropsList = TableDefProperties;

            BaseEntry entry = GetEntry(baseName, accessPath);
            if (entry == null)
                return;
            foreach (FieldEntry fe in TPropsList)
            {
                if (fe.FieldValue != null && !entry.Properties.ContainsKey(fe.Key))
                    ChangeProperty(fe.Key, accessPath, fe.FieldValue.ToString(), baseName, modified);
            }
        }

        /// <summary>
        /// Column defaults come from the database. The base's project connection is opened only if
        /// it was closed; an open failure is logged and ends the call. The connection is closed
        /// afterwards only when this method opened it. The table's schema and foreign keys are
        /// loaded on the table given to the command before it executes.
        /// </summary>
        void FillColumnDefaults(List<string> accessPath, string baseName, bool modified)
        {
            if (Project == null || Project.Connections == null)
                return;

            BaseEntry entry = GetEntry(baseName, accessPath);
            if (entry == null)
                return;

            ProjectLib.CcdbConnection conn = Project.Connections[baseName];
            if (conn == null)
                return;

            bool openConnection = !conn.IsOpen;
            try
            {
                if (openConnection)
                    conn.Open();
            }
            catch (Exception ex)
            {
                Logger.Write(ex);
                return;
            }

            try
            {
                FillColumnDefaultCommand fieldDefaultCommand = CreateFillColumnDefaultCommand();
                fieldDefaultCommand.AccessPath = accessPath.ToArray();
                fieldDefaultCommand.BaseName = baseName;
                fieldDefaultCommand.DbConnection = conn.ICCDBConnection;
                fieldDefaultCommand.DbTable = conn.GetTable(accessPath.ToArray());
                fieldDefaultCommand.Entry = entry;
                fieldDefaultCommand.Modified = modified;

                fieldDefaultCommand.DbTable.OpenSchemaUnsort();
                fieldDefaultCommand.DbTable.FetchForeignKeys();

                fieldDefaultCommand.Execute();
            }
            finally
            {
                if (openConnection)
                    conn.Close();
            }
        }

        /// <summary>
        /// Inserts a child during synchronisation. In the current base it delegates to AddNewEntry,
        /// then sets ddiscustom to false, because that overload marks new entries as custom. In
        /// other bases the name must pass CheckNewName, and an existing child is reused. Otherwise
        /// a new child gets ddiscustom false, a ddoriginname equal to its name and a generated
        /// ddcaption; the table name goes to the caption generator only when the parent is a table.
        /// </summary>
        public BaseEntry InsertItemToCache(string baseName, List<string> parentAccessPath, string entryName)
        {
            Logger.Log("public COblectModelWrapper.InsertItemToCache(string, List<string>, string)");
            if (_dataDictionaryBase.Name == baseName)
            {
                BaseEntry newEntry = AddNewEntry(parentAccessPath, entryName);
                if (newEntry != null)
                {
                    // PropertyCollectionItem is a value type, so a fresh item is built field by
                    // field and then stored into the collection.
                    PropertyCollectionItem custom;
                    custom.addedBySync = false;
                    custom.value = false.ToString().ToLower();
                    newEntry.Properties["ddiscustom"] = custom;
                }

                return newEntry;
            }

            List<string> fullAP = new List<string>(parentAccessPath);
            fullAP.Add(entryName);
            // Any non-zero code (empty, duplicate or badly formed name) rejects the insert.
            if (CheckNewName(fullAP, entryName) != 0)
                return null;

            BaseEntry entry = GetEntry(baseName, fullAP);
            if (entry != null)
                return entry;

            entry = GetEntry(baseName, parentAccessPath);
            if (entry == null)
                return null;

            BaseEntry newEntr = BaseEntryFactory.InstanceBaseEntry(entry.Level + 1);
            newEntr.AccessName = entryName;
            newEntr.Properties.Clear();
            newEntr.Properties.AddValue("name", entryName);
            newEntr.Parent = entry;
            entry.ChildItems.Add(newEntr);

            newEntr.Properties.AddValue("ddiscustom", false.ToString().ToLower());
            newEntr.Properties.AddValue("ddoriginname", entryName);
            string caption = GenerateCaption(baseName, entryName, parentAccessPath.Count == 3 ? entry.AccessName : null);
            newEntr.Properties.AddValue("ddcaption", caption, true);

            RemoveFromRemovedList(baseName, fullAP);

            return entry;
        }

        /// <summary>
        /// Same walk as GetEntry(List&lt;string&gt;), but on a named cached base; an uncached name
        /// returns null.
        /// </summary>
        public BaseEntry GetEntry(string baseName, List<string> accessPath)
        {
            Logger.Log("public COblectModelWrapper.GetEntry(string, List<string>)");
            if (!_basesCache.ContainsKey(baseName))
                return null;

            BaseEntry baseEntry = _basesCache[baseName].Base;
            List<BaseEntry> child = baseEntry.ChildItems;
            BaseEntry res = null;
            for (int i = 0; i < accessPath.Count; i++)
            {
                res = SearchEntry(child, accessPath[i]);
                if (res == null)
                    return null;
                child = res.ChildItems;
            }
            if (res == null)
                return baseEntry;
            return res;
        }

        /// <summary>
        /// These properties expose the serializer's loaded defaults for table, field and grid
        /// properties.
        /// </summary>
        public List<FieldEntry> FieldDefProperties
        {
            get
            {
                return _serializer.Defaults.FieldDefProperties;
            }
        }

        public Dictionary<string, bool> PropertiesInGrid
        {
            get
            {
                return _serializer.Defaults.PropertiesInGrid;
            }
        }

        public IDdSettings Settings { get; set; }

        public List<FieldEntry> TableDefProperties
        {
            get
            {
                return _serializer.Defaults.TableDefProperties;
            }
        }

        /// <summary>
        /// The overloads fill in the current base and modified=true where they are omitted.
        /// </summary>
        public BaseEntry AddNewEntry(List<string> parentAccessPath, string newEntryName)
        {
            Logger.Log("public COblectModelWrapper.AddNewEntry(List<string>, string)");
            return AddNewEntry(parentAccessPath, newEntryName, _dataDictionaryBase.Name, true);
        }

        public BaseEntry AddNewEntry(List<string> parentAccessPath, string newEntryName, bool modified)
        {
            Logger.Log("public COblectModelWrapper.AddNewEntry(List<string>, string, bool)");
            return AddNewEntry(parentAccessPath, newEntryName, _dataDictionaryBase.Name, modified);
        }

        public BaseEntry AddNewEntry(List<string> parentAccessPath, string newEntryName, string baseName)
        {
            Logger.Log("public COblectModelWrapper.AddNewEntry(List<string>, string, string)");
            return AddNewEntry(parentAccessPath, newEntryName, baseName, true);
        }

        /// <summary>
        /// Adds newEntryName under parentAccessPath and returns it; an existing child is returned
        /// unchanged, and a missing parent or uncached base gives null. With modified set, the
        /// entry is flagged ddiscustom=true and Modified is raised for the current base. In the
        /// current base, new tables and columns also get generated captions and a ddoriginname.
        /// Finally the path leaves the removed-items list, so a re-added item is no longer treated
        /// as deleted.
        /// </summary>
        public BaseEntry AddNewEntry(List<string> parentAccessPath, string newEntryName, string baseName, bool modified)
        {
            Logger.Log("public COblectModelWrapper.AddNewEntry(List<string>, string, string, bool)");

            bool isCurrentBase = _dataDictionaryBase.Name == baseName;

            if (!_basesCache.ContainsKey(baseName))
                return null;

            DictionaryDataBase baseDD = _basesCache[baseName];

            List<string> fullAP = new List<string>(parentAccessPath);
            fullAP.Add(newEntryName);
            BaseEntry entry = GetEntry(baseName, fullAP);
            // Returning the existing child makes repeated adds of the same name harmless.
            if (entry != null)
                return entry;

            entry = GetEntry(baseName, parentAccessPath);
            if (entry == null)
                return null;

            BaseEntry newEntr = BaseEntryFactory.InstanceBaseEntry(entry.Level + 1);
            newEntr.AccessName = newEntryName;
            newEntr.Properties.Clear();
            newEntr.Properties.AddValue("name", newEntryName);
            newEntr.Parent = entry;
            entry.ChildItems.Add(newEntr);

            if (modified)
            {
                newEntr.Properties.AddValue("ddiscustom", true.ToString().ToLower());
            }

            if (modified)
            {
                if (isCurrentBase)
                    Modified = true;
            }

            // A parent depth of two or more means the new entry is a table or a column, the levels
            // that carry captions.
            if (isCurrentBase && parentAccessPath.Count >= 2)
            {
                ModifyCaption(newEntr, fullAP, newEntryName, modified, baseName);
                if (!newEntr.Properties.ContainsKey("ddoriginname") || newEntr.Properties["ddoriginname"].value == null)
                {
                    ChangeProperty("ddoriginname", AccessPath(parentAccessPath, newEntryName), newEntryName, baseName, modified);
                }
            }

            // RemoveFromRemovedList indexes _basesCache directly; the base was checked above.
            RemoveFromRemovedList(baseName, fullAP);

            return newEntr;
        }

        /// <summary>
        /// Upserts a property value. An existing item is copied, given the new value and written
        /// back, keeping its addedBySync flag. PropertyCollectionItem is a value type, so changing
        /// the copy alone would not reach the collection.
        /// </summary>
        private void AddProperty(string strPropertyName, string propValue, List<string> accessPath, bool modified, string baseName)
        {
            Logger.Log("COblectModelWrapper.AddProperty(string, string, List<string>, bool, string)");
            bool isCurrentBase = _dataDictionaryBase.Name == baseName;

            BaseEntry entry = GetEntry(baseName, accessPath);
            if (entry == null)
                return;

            if (entry.Properties.ContainsKey(strPropertyName))
            {
                PropertyCollectionItem item = entry.Properties[strPropertyName];
                item.value = propValue;
                entry.Properties[strPropertyName] = item;
            }
            else
                entry.Properties.AddValue(strPropertyName, propValue);

            if (modified)
            {
                if (isCurrentBase)
                    Modified = true;
            }
        }

        /// <summary>
        /// Changes a property of the current base as a user edit (modified=true).
        /// </summary>
        public void ChangeProperty(string strPropertyName, List<string> accessPath, string newValue)
        {
            Logger.Log("public COblectModelWrapper.ChangeProperty(string, List<string>, string)");

            ChangeProperty(strPropertyName, accessPath, newValue, _dataDictionaryBase.Name, true);
        }

        /// <summary>
        /// Central property setter. The name is lowercased, and a missing entry is created under
        /// its parent, in which case accessPath must be non-empty. A non-user write of an equal
        /// value (ignoring case) is skipped. The value is stored with addedBySync=false and
        /// mirrored by ChangeAttribute. User edits set Modified on the current base and raise
        /// AttributeChanged. Linked properties are then adjusted by name, and only the outermost
        /// call runs SyncProperties.
        /// </summary>
        public void ChangeProperty(string strPropertyName, List<string> accessPath, string newValue, string baseName, bool modified)
        {
            Logger.Log("public COblectModelWrapper.ChangeProperty(string, List<string>, string, string, bool)");
            strPropertyName = strPropertyName.ToLower();

            // tmpSynching records whether this call is nested inside another ChangeProperty. Only
            // the outermost call clears _synching again, on every exit path, so nested calls
            // cannot end the cascade early.
            bool tmpSynching = _synching;
            _synching = true;

            bool isCurrentBase = _dataDictionaryBase.Name == baseName;

            if (!_basesCache.ContainsKey(baseName))
            {
                if (!tmpSynching)
                    _synching = false;
                return;
            }

            DictionaryDataBase baseDD = _basesCache[baseName];

            BaseEntry entry = GetEntry(baseName, accessPath);
            // A missing entry is added with the default modified=true, so it becomes a custom
            // entry.
            if (entry == null)
            {
                List<string> parentAccPath = new List<string>(accessPath);
                parentAccPath.RemoveAt(accessPath.Count - 1);
                entry = AddNewEntry(parentAccPath, accessPath[accessPath.Count - 1], baseName);
                if (entry == null)
                {
                    if (!tmpSynching)
                        _synching = false;
                    return;
                }
            }
            string propValue = null;
            if (entry.Properties.ContainsKey(strPropertyName) && entry.Properties[strPropertyName].value != null)
            {
                // Only non-user writes are skipped when unchanged; user writes go through so that
                // AttributeChanged fires.
                if (!modified && entry.Properties[strPropertyName].value.ToString().ToLower() == newValue.ToLower())
                {
                    if (!tmpSynching)
                        _synching = false;
                    return;
                }

                // The previous value is kept for SyncProperties, which treats an empty old value
                // as the first assignment of a custom statement.
                propValue = entry.Properties[strPropertyName].value.ToString();

                PropertyCollectionItem item;
                item.value = newValue;
                item.addedBySync = false;
                entry.Properties[strPropertyName] = item;
            }
            else
            {
                AddProperty(strPropertyName, newValue, accessPath, modified, baseName);
            }
            // The attribute mirror is updated on both the add and the replace paths.
            entry.ChangeAttribute(strPropertyName, newValue);
            if (modified)
            {
                if (isCurrentBase)
                    Modified = true;
                if (AttributeChanged != null)
                    AttributeChanged(accessPath, strPropertyName, newValue, baseName);
            }
            // Dependent properties. The required and unique pairs mirror each other through the
            // private ChangeProperty(BaseEntry, ...) overload, which only stores the value, so the
            // mirror does not come back here. When a user changes input_hreftype or
            // display_hreftype outside a cascade, the matching *_hrefsource is cleared.
            switch (strPropertyName.ToLower())
            {
                case "ddeditcontrol":
                    SelectBoundTextColumns(entry, accessPath, newValue, strPropertyName, modified, baseName);
                    break;
                // input_datasource picks bound and text columns only on the outermost call, so
                // cascaded writes of the data source do not trigger a second lookup.
                case "input_datasource":
                    if (!tmpSynching)
                    {
                        SelectBoundTextColumns(entry, accessPath, newValue, strPropertyName, modified, baseName);
                        FillBoundColumn(baseName, entry, accessPath, newValue, modified);
                    }
                    break;
                case "input_hreftype":
                    if (modified && !tmpSynching)
                    {
                        ChangeProperty(entry, "input_hrefsource", "");
                    }
                    break;
                case "display_hreftype":
                    if (modified && !tmpSynching)
                    {
                        ChangeProperty(entry, "display_hrefsource", "");
                    }
                    break;
                // ddforeignkey and ddtype both pass through SelectEditControl; only ddtype also
                // adjusts ddisautonumber.
                case "ddforeignkey":
                case "ddtype":
                    SelectEditControl(entry, accessPath, modified, baseName);
                    if (strPropertyName.ToLower() == "ddtype")
                    {
                        HideAutoNumberProperty(entry, accessPath, newValue, modified, baseName);
                    }
                    break;
                case "ddisrequired":
                    ChangeProperty(entry, "input_required", newValue);
                    break;
                case "input_required":
                    ChangeProperty(entry, "ddisrequired", newValue);
                    break;
                case "ddunique":
                    ChangeProperty(entry, "input_unique", newValue);
                    break;
                case "input_unique":
                    ChangeProperty(entry, "ddunique", newValue);
                    break;
            }
            // The outermost call syncs with the old value captured above and then ends the
            // cascade.
            if (!tmpSynching)
            {
                SyncProperties(accessPath, entry, strPropertyName, newValue, modified, propValue, baseName);
                _synching = false;
            }
        }

        /// <summary>
        /// Stores a value and its attribute with no side effects: no Modified flag, no events, no
        /// cascades. A null entry, an empty name or a null value does nothing.
        /// </summary>
        void ChangeProperty(BaseEntry entry, string strPropertyName, string newValue)
        {
            Logger.Log("COblectModelWrapper.ChangePropety(BaseEntry, string, string)");
            if (entry == null || string.IsNullOrEmpty(strPropertyName) || newValue == null)
                return;
            PropertyCollectionItem item;
            item.value = newValue;
            item.addedBySync = false;
            if (entry.Properties.ContainsKey(strPropertyName))
                entry.Properties[strPropertyName] = item;
            else entry.Properties.Add(strPropertyName, item);

            entry.ChangeAttribute(strPropertyName, newValue);
        }

        /// <summary>
        /// Copies a changed property to its sync-list siblings and tracks generated values through
        /// addedBySync. For custom statements, siblings are flagged generated when no other custom
        /// statement has text and either the new value is empty or the old one was. When a sibling
        /// other than the list head changed, the head is only flagged generated if it already
        /// equals the new value. Otherwise, user values that differ are kept, and absent or
        /// generated siblings are overwritten and flagged.
        /// </summary>
        private void SyncProperties(List<string> accessPath, BaseEntry entry, string strPropertyName, string newValue, bool modified, string oldPropVal, string baseName)
        {
            Logger.Log("COblectModelWrapper.SyncProperties(List<string>, BaseEntry, string, string, bool, string, string)");
            List<string> syncProps = GetSyncProps(strPropertyName);
            if (syncProps == null || syncProps.Count == 0)
            {
                return;
            }
            bool needUpdateCustom = false;
            bool needClearCustom = true;
            // Reference comparison: true only when GetSyncProps returned the _listCustom instance
            // itself.
            if (syncProps == _listCustom)
            {
                needUpdateCustom = true;
                foreach (string str in syncProps)
                {
                    if (str != strPropertyName.ToLower() && entry.Properties.ContainsKey(str.ToLower()) &&
                        entry.Properties[str.ToLower()].value != null &&
                        !string.IsNullOrEmpty(entry.Properties[str.ToLower()].value.ToString()))
                    {
                        needUpdateCustom = false;
                        break;
                    }
                }
                // Example: ddcustominsert goes from empty to text while update and delete are
                // empty. needUpdateCustom stays true, and the loop below copies the text into both
                // siblings.
                needClearCustom = needUpdateCustom && string.IsNullOrEmpty(newValue);
                needUpdateCustom = needUpdateCustom && string.IsNullOrEmpty(oldPropVal);
                if ((needClearCustom || needUpdateCustom))
                {
                    foreach (string str in syncProps)
                    {
                        if (entry.Properties.ContainsKey((str.ToLower())))
                        {
                            PropertyCollectionItem item = entry.Properties[str.ToLower()];
                            item.addedBySync = true;
                            entry.Properties[str.ToLower()] = item;
                        }
                    }
                }
            }

            // Reached when needUpdateCustom is false and a non-head member changed. ddcaption
            // heads the caption list, so editing input_caption only touches ddcaption's flag here.
            if (!needUpdateCustom && syncProps[0].ToLower() != strPropertyName.ToLower())
            {
                if (entry.Properties.ContainsKey(syncProps[0].ToLower()) && entry.Properties[syncProps[0].ToLower()].value != null)
                {
                    PropertyCollectionItem item = entry.Properties[syncProps[0]];
                    if (newValue.Equals(item.value))
                    {
                        item.addedBySync = true;
                        entry.Properties[syncProps[0]] = item;
                        return;
                    }
                }
            }
            else
                foreach (string str in syncProps)
                {
                    // A sibling is written only when it is missing or was generated. A user value
                    // equal to the new one just becomes generated, and a different user value is
                    // left alone.
                    if (str != strPropertyName.ToLower())
                    {
                        if (entry.Properties.ContainsKey(str.ToLower()))
                        {
                            PropertyCollectionItem item = entry.Properties[str.ToLower()];
                            if (!item.addedBySync)
                            {
                                if (item.value == null || !newValue.Equals(item.value))
                                    continue;
                                item.addedBySync = true;
                                entry.Properties[str.ToLower()] = item;
                                continue;
                            }
                        }
                        string val = newValue;
                        // ddtype values are shifted by one between ddtype and its siblings. A
                        // ddtype of 3 is written to a sibling as 2, and a sibling value of 2 is
                        // written to ddtype as 3. Going down, 0 and 1 stay as they are; going up,
                        // 0 stays 0. The value must parse as an integer, or int.Parse throws.
                        if (strPropertyName.ToLower() == "ddtype")
                        {
                            int n = int.Parse(val);
                            if (n > 1)
                            {
                                n--;
                            }
                            val = n.ToString();
                        }
                        else if (str == "ddtype")
                        {
                            int n = int.Parse(val);
                            if (n != 0)
                            {
                                n++;
                            }
                            val = n.ToString();
                        }
                        // _synching is still true here, so this nested call stores the value
                        // without cascading further.
                        ChangeProperty(str, accessPath, val, baseName, modified);
                        if (entry.Properties.ContainsKey(str.ToLower()))
                        {
                            PropertyCollectionItem item = entry.Properties[str.ToLower()];
                            item.addedBySync = true;
                            entry.Properties[str.ToLower()] = item;
                        }
                    }
                }
        }

        public void ExcludeRoot(List<string> accessPath)
        {
            Logger.Log("public COblectModelWrapper.ExcludeRoot(List<string>)");
            
        }

        /// <summary>
        /// Renames the serializer's current base and its root entry. The cache key is left as it
        /// is; RenameInCache handles that.
        /// </summary>
        public void RenameBase(string newName)
        {
            Logger.Log("public COblectModelWrapper.RenameBase(string)");
            _serializer.DataDictionaryBase.Name = newName;
            _serializer.DataDictionaryBase.Base.AccessName = newName;
        }

        /// <summary>
        /// User rename in the current base. A missing entry of table depth or deeper is added under
        /// its parent with the new name. Otherwise the entry is renamed; for a three-element path,
        /// the stored Position and the matching Query element in the parent's QueriesXml follow.
        /// Listeners get FieldNameChanged with the old path and AttributeChanged with the new one.
        /// ddpreviousname records the old name, captions are regenerated, and FixRelation updates
        /// relations.
        /// </summary>
        public void RenameEntry(List<string> accessPath, string newName)
        {
            Logger.Log("public COblectModelWrapper.RenameEntry(List<string>, string)");

            // The host receives the path before the entry is renamed.
            if (SaveXmlForOpened != null)
                SaveXmlForOpened(accessPath);

            BaseEntry entry = GetEntry(accessPath);
            if (entry == null)
            {
                if (accessPath.Count < 3)
                    return;
                List<string> parentAccPath = new List<string>(accessPath);
                parentAccPath.RemoveAt(parentAccPath.Count - 1);
                AddNewEntry(parentAccPath, newName);
            }
            else
            {
                entry.AccessName = newName;
                
                //for query manager form mast be updated query name on form cache of queries
                if (accessPath.Count == 3)
                {
                    Position position = GetPosition(accessPath);
                    if (position != null)
                    {
                        position.TableName = newName;
                    }

                    List<string> tableAccessPath = new List<string>(accessPath);
                    tableAccessPath.RemoveAt(tableAccessPath.Count - 1);
                    BaseEntry table = GetEntry(tableAccessPath);

                    // Queries are kept as Query elements in the parent entry's QueriesXml and are
                    // matched here by the old name.
                    if (table.QueriesXml != null)
                    {
                        string xmlPath = "Query[@name='" + accessPath[accessPath.Count - 1] + "']";
                        XmlNode queryNode = table.QueriesXml.SelectSingleNode(xmlPath);
                        if (queryNode != null)
                        {
                            queryNode.Attributes.GetNamedItem("name").Value = newName;
                            if (QueryXMLChanged != null)
                            {
                                QueryXMLChanged(accessPath);
                            }
                        }
                    }
                }

                Modified = true;
                if (FieldNameChanged != null)
                    FieldNameChanged(accessPath, newName);
                // prevAP is the new path. Renaming [c,s,orders,cust] to customer_id gives
                // [c,s,orders,customer_id], and ddpreviousname on it becomes cust.
                List<string> prevAP = new List<string>(accessPath);
                if (prevAP.Count > 0)
                    prevAP[prevAP.Count - 1] = newName;
                if (AttributeChanged != null)
                    AttributeChanged(prevAP, "name", newName, _dataDictionaryBase.Name);
                if (accessPath.Count > 0)
                    ChangeProperty("ddpreviousname", prevAP, accessPath[accessPath.Count - 1]);
                ModifyCaption(entry, accessPath, newName, true, _dataDictionaryBase.Name);

                RemoveFromRemovedList(_dataDictionaryBase.Name, prevAP);

                FixRelation(accessPath, newName);
            }
        }

        private void SelectEditControl(BaseEntry entry, List<string> accessPath, bool modified, string baseName)
        {
            Logger.Log("COblectModelWrapper.SelectEditControl(BaseEntry, List<string>, bool, string)");
        }

        public void ModifyCaption(BaseEntry entry, List<string> accessPath, string newName, bool modified)
        {
            Logger.Log("public COblectModelWrapper.ModifyCaption(BaseEntry, List<string>, string, bool)");
            ModifyCaption(entry, accessPath, newName, modified, _dataDictionaryBase.Name);
        }

        /// <summary>
        /// Looks the key up in the project language named by the siteLanguage property. When there
        /// is no project, language or translation, the key itself is returned, which ModifyCaption
        /// relies on to detect a missing translation.
        /// </summary>
        public string GetCurrentLocaleTranslation(string key)
        {
            Logger.Log("public COblectModelWrapper.GetCurrentLocaleTranslation(string)");
            if (project != null && project.CCProject != null)
            {
                string locale = project.CCProject.getProperty("siteLanguage");
                ResLanguage lang = project.CCProject.Resources.Languages.get_ItemByLangID(locale);
                if (lang != null)
                {
                    ResTranslation trans = lang.Translations.get_ItemByKey(key);
                    if (trans != null)
                    {
                        return trans.Value;
                    }
                }
            }
            return key;
        }

        /// <summary>
        /// True when the project's siteLanguage resolves to a resource language.
        /// </summary>
        public bool IsLocaleExist()
        {
            Logger.Log("public COblectModelWrapper.IsLocaleExist()");
            if (project != null && project.CCProject != null)
            {
                string locale = project.CCProject.getProperty("siteLanguage");
                ResLanguage lang = project.CCProject.Resources.Languages.get_ItemByLangID(locale);
                if (lang != null)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Regenerates captions derived from a name unless the user has set them, meaning present
        /// and not addedBySync. Paths shorter than three elements do nothing. For a table,
        /// grid_caption and record_caption are built as prefix + caption + suffix, and the table's
        /// children are processed recursively. For a column, ddcaption and input_inputmask are
        /// regenerated. Each written value is flagged as generated, so a later rename can replace
        /// it.
        /// </summary>
        public void ModifyCaption(BaseEntry entry, List<string> accessPath, string newName, bool modified, string baseName)
        {
            Logger.Log("public COblectModelWrapper.ModiftCaption(BaseEntry, List<string>, string, bool, string)");
            if (entry == null || accessPath.Count < 3)
                return;
            // parentPath is accessPath with its last element replaced by newName, that is, the
            // entry's path after renaming.
            List<string> parentPath = new List<string>(accessPath);

            parentPath.RemoveAt(parentPath.Count - 1);
            parentPath.Add(newName);

            if (accessPath.Count == 3)
            {
                string caption = GenerateCaption(baseName, newName, null);

                // Regenerated only when absent or previously generated, so a user-typed grid
                // caption survives renames.
                if (!entry.Properties.ContainsKey("grid_caption") || entry.Properties["grid_caption"].addedBySync)
                {
                    string prefix = GetCurrentLocaleTranslation("CCS_GridFormPrefix");
                    // An unresolved key comes back unchanged, which selects the built-in prefix.
                    // Example: table customer_orders with no translations gets the caption
                    // Customer Orders, grid_caption List of Customer Orders and record_caption
                    // Add/Edit Customer Orders.
                    if (prefix.Equals("CCS_GridFormPrefix"))
                    {
                        prefix = "List of";
                    }
                    if(prefix.Length > 0)
                        prefix += ' ';

                    string suffix = GetCurrentLocaleTranslation("CCS_GridFormSuffix");
                    if (suffix.Equals("CCS_GridFormSuffix"))
                    {
                        suffix = string.Empty;
                    }
                    if (suffix.Length > 0)
                        suffix = " " + suffix;

                    string value = prefix + caption + suffix;

                    ChangeProperty("grid_caption", parentPath, value, baseName, modified);
                    if (entry.Properties.ContainsKey("grid_caption"))
                    {
                        PropertyCollectionItem item = entry.Properties["grid_caption"];
                        item.addedBySync = true;
                        entry.Properties["grid_caption"] = item;
                    }
                }
                if (!entry.Properties.ContainsKey("record_caption") || entry.Properties["record_caption"].addedBySync)
                {
                    string prefix = GetCurrentLocaleTranslation("CCS_RecordFormPrefix");
                    if (prefix.Equals("CCS_RecordFormPrefix"))
                    {
                        prefix = "Add/Edit";
                    }
                    if (prefix.Length > 0)
                        prefix += ' ';

                    string suffix = GetCurrentLocaleTranslation("CCS_RecordFormSuffix");
                    if (suffix.Equals("CCS_RecordFormSuffix"))
                    {
                        suffix = string.Empty;
                    }
                    if (suffix.Length > 0)
                        suffix = " " + suffix;

                    string value = prefix + caption + suffix;

                    ChangeProperty("record_caption", parentPath, value, baseName, modified);
                    if (entry.Properties.ContainsKey("record_caption"))
                    {
                        PropertyCollectionItem item = entry.Properties["record_caption"];
                        item.addedBySync = true;
                        entry.Properties["record_caption"] = item;
                    }
                }

                // Children are listed under the new table path, and each child is passed its own
                // name as newName.
                if (entry.ChildItems != null && entry.ChildItems.Count != 0)
                {
                    List<string> childNames = GetChildNames(parentPath);
                    foreach (string childName in childNames)
                    {
                        ModifyCaption(GetEntry(AccessPath(parentPath, childName)), AccessPath(parentPath, childName), childName, modified, baseName);
                    }
                }
            }
            else if ((accessPath.Count >= 4) &&
                (!entry.Properties.ContainsKey("ddcaption") || entry.Properties["ddcaption"].addedBySync))
            {
                // The table name is the element before the column. It is passed so that
                // GenerateCaption reduces a dotted column name to its last segment.
                string caption = GenerateCaption(baseName, newName, accessPath[accessPath.Count - 2]);
                ChangeProperty("ddcaption", parentPath, caption, baseName, modified);
                if (entry.Properties.ContainsKey("ddcaption"))
                {
                    PropertyCollectionItem item = entry.Properties["ddcaption"];
                    item.addedBySync = true;
                    entry.Properties["ddcaption"] = item;
                }

                caption = GenerateMaskValue(newName);
                ChangeProperty("input_inputmask", parentPath, caption, baseName, modified);
                if (entry.Properties.ContainsKey("input_inputmask"))
                {
                    PropertyCollectionItem item = entry.Properties["input_inputmask"];
                    item.addedBySync = true;
                    entry.Properties["input_inputmask"] = item;
                }
            }
        }

        /// <summary>
        /// Picks an input mask from the InputMasks list by substring of the lowercased name,
        /// checked in this order: a name containing mail gets the EMail entry, and one containing
        /// zip gets the 5-digits ZIP Code entry. Other names get an empty mask, which also clears
        /// an earlier generated mask.
        /// </summary>
        string GenerateMaskValue(string name)
        {
            Logger.Log("COblectModelWrapper.GenerateMaskValue(string)");
            if (name.ToLower().Contains("mail"))
            {
                return TypesController.GetCCSType("InputMasks").ListOfValues["EMail"].Value;
            }
            if (name.ToLower().Contains("zip"))
            {
                return TypesController.GetCCSType("InputMasks").ListOfValues["5-digits ZIP Code"].Value;
            }
            return "";
        }

        /// <summary>
        /// Writes a property only when it is missing or was generated, then flags it as generated,
        /// so user-set values survive.
        /// </summary>
        private void SyncChangeProperty(BaseEntry entry, List<string> accessPath, string newValue, string propName, bool modified, string baseName)
        {
            Logger.Log("COblectModelWrapper.SyncChangeProperty(BaseEntry, List<string>, string, string, bool, string)");
            if (!entry.Properties.ContainsKey(propName) || entry.Properties[propName].addedBySync)
            {
                ChangeProperty(propName, accessPath, newValue, baseName, modified);
                if (entry.Properties.ContainsKey(propName))
                {
                    PropertyCollectionItem item = entry.Properties[propName];
                    item.addedBySync = true;
                    entry.Properties[propName] = item;
                }
            }
        }

        /// <summary>
        /// Chooses bound and text columns for a column whose data source is boundTable, using the
        /// table's metadata. The first primary key becomes input_boundcolumn, and the first column
        /// of type Text becomes input_textcolumn, or empty if none exists. A table without primary
        /// keys, or an empty boundTable, clears both. Needs a column path and a project connection
        /// for the base.
        /// </summary>
        private void FillBoundColumn(string baseName, BaseEntry entry, List<string> entryPath, string boundTable, bool modified)
        {
            if (string.IsNullOrEmpty(baseName))
                return;
            if (entry == null)
                return;
            if (entryPath == null || entryPath.Count < 4)
                return;

            if (string.IsNullOrEmpty(boundTable))
            {
                ChangeProperty("input_boundcolumn", entryPath, "", baseName, modified);
                ChangeProperty("input_textcolumn", entryPath, "", baseName, modified);
                return;
            }

            ProjectLib.CcdbConnection conn = GetConnection(baseName);
            if (conn == null)
                return;

            bool useDelimiters = conn.UseDelimiters;
            bool connIsOpened = conn.IsOpen;
            try
            {
                // Delimiters are forced on for the metadata lookup. The previous setting is
                // restored in finally, together with closing the connection if it was closed on
                // entry.
                conn.UseDelimiters = true;

                if (!conn.IsOpen)
                {
                    conn.Open();
                }

                // Catalog and schema are passed as null, so only the table name identifies the
                // table.
                ProjectLib.CCTableMetadata tmInfo = conn.GetTableMetadata(new string[] { null, null, boundTable });
                // Only the first primary key column is used, so a composite key binds to its first
                // column.
                if (tmInfo.PrimaryKeys.Count > 0)
                {
                    string boundCol = tmInfo.PrimaryKeys[0];
                    string txtCol = string.Empty;
                    foreach (ProjectLib.CCColumn col in tmInfo.Columns)
                    {
                        if (col.Type == "Text")
                        {
                            txtCol = col.Name;
                            break;
                        }
                    }
                    ChangeProperty("input_boundcolumn", entryPath, boundCol, baseName, modified);
                    ChangeProperty("input_textcolumn", entryPath, txtCol, baseName, modified);
                }
                else
                {
                    ChangeProperty("input_boundcolumn", entryPath, string.Empty, baseName, modified);
                    ChangeProperty("input_textcolumn", entryPath, string.Empty, baseName, modified);
                }
            }
            catch (Exception ex)
            {
                // Metadata errors are logged and leave both properties as they were.
                Logger.Write(ex);
            }
            finally
            {
                conn.UseDelimiters = useDelimiters;
                if (!connIsOpened)
                    conn.Close();
            }
        }

        /// <summary>
        /// Picks input_datasource, input_boundcolumn and input_textcolumn from cached metadata, for
        /// column paths only. When triggered by ddeditcontrol, it leaves a user-set data source
        /// alone. Foreign-key columns take the referenced table from the host's GetFKInfo; for
        /// other columns, generated values are cleared. When triggered by input_datasource, the
        /// table must exist with columns. The bound column is the first primary-key child, else the
        /// first child; the text column prefers a Text column named like the search caption or
        /// name.
        /// </summary>
        private void SelectBoundTextColumns(BaseEntry entry, List<string> accessPath, string newPropValue, string propName, bool modified, string baseName)
        {
            Logger.Log("COblectModelWrapper.SelectBoundTextColumns(BaseEntry, List<string>, string, string, bool, string)");
            if (accessPath.Count < 4)
                return;
            {
                // Changes from ddeditcontrol leave a user-chosen data source alone; a data-source
                // change to an empty or single-space value clears both columns.
                if (propName != "input_datasource")
                {
                    if (entry.Properties.ContainsKey("input_datasource") && !entry.Properties["input_datasource"].addedBySync)
                        return;
                }
                else if (string.IsNullOrEmpty(newPropValue) || newPropValue == " ")
                {
                    ChangeProperty("input_boundcolumn", accessPath, "", baseName, modified);
                    ChangeProperty("input_textcolumn", accessPath, "", baseName, modified);
                    return;
                }
                // refTable ends with a table name and a column name; the code below reads them at
                // Count-2 and Count-1.
                List<string> refTable = null;

                // ddforeignkey is compared as text, so only a stored true (in any case) takes the
                // foreign-key route. The value must be non-null when the key is present.
                if (entry.Properties.ContainsKey("ddforeignkey") && entry.Properties["ddforeignkey"].value.ToString().ToLower() == "true")
                {
                    List<string> tablePath = new List<string>(accessPath);
                    tablePath.RemoveAt(tablePath.Count - 1);
                    refTable = GetFKInfo(tablePath, accessPath[accessPath.Count - 1], false);
                }
                else
                {
                    // A column that is not a foreign key and changes its edit control drops any
                    // generated data source and columns.
                    if (propName != "input_datasource")
                    {
                        SyncChangeProperty(entry, accessPath, "", "input_datasource", modified, baseName);
                        SyncChangeProperty(entry, accessPath, "", "input_boundcolumn", modified, baseName);
                        SyncChangeProperty(entry, accessPath, "", "input_textcolumn", modified, baseName);
                        return;
                    }
                    // The new data source is treated as a table name in the same catalog and
                    // schema as the column.
                    List<string> childNames = GetChildNames(AccessPath(accessPath[0], accessPath[1], newPropValue));
                    if (newPropValue == "" || childNames == null || childNames.Count == 0)
                    {
                        SyncChangeProperty(entry, accessPath, "", "input_boundcolumn", modified, baseName);
                        SyncChangeProperty(entry, accessPath, "", "input_textcolumn", modified, baseName);
                        return;
                    }
                }

                // When no usable foreign-key target is known, or it disagrees with the chosen data
                // source, refTable is rebuilt from the cache as [catalog, schema, table,
                // boundColumn].
                if (refTable == null || refTable.Count < 2 ||
                    (propName == "input_datasource" && !refTable[0].Equals(newPropValue)))
                {
                    List<string> tmpPath = new List<string>();
                    tmpPath.Add(accessPath[0]);
                    tmpPath.Add(accessPath[1]);
                    refTable = new List<string>(tmpPath);
                    List<string> childs = GetChildNames(tmpPath);
                    foreach (string child in childs)
                    {
                        // For edit-control changes, the first table in the schema other than this
                        // column's own table is taken; for a data-source change, the table named
                        // by the new value is taken.
                        if (((propName != "input_datasource") &&
                            !child.Equals(accessPath[accessPath.Count - 2], StringComparison.OrdinalIgnoreCase)) ||
                            ((propName == "input_datasource") &&
                            child.Equals(newPropValue, StringComparison.OrdinalIgnoreCase)))
                        {
                            refTable.Add(child);
                            break;
                        }
                    }
                    // refTable still holds only catalog and schema because no table qualified, so
                    // nothing is changed.
                    if(refTable.Count == 2)
                        return;
                    childs = GetChildNames(refTable);
                    if (childs.Count == 0)
                        return;
                    // The first child is the fallback when no column is flagged as primary key.
                    string boundName = childs[0];
                    foreach (string child in childs)
                    {
                        Dictionary<string, FieldEntry> dict = GetEntryProperties(AccessPath(accessPath[0], accessPath[1], refTable[2], child), baseName);
                        if (dict.ContainsKey("ddprimarykey") && dict["ddprimarykey"].FieldValue != null &&
                            dict["ddprimarykey"].FieldValue.ToString().ToLower() == "true")
                        {
                            boundName = child;
                            break;
                        }
                    }
                    refTable.Add(boundName);
                }
                // Table name from refTable. An edit-control change writes it as a generated data
                // source with _synching set, so the write does not cascade.
                string val = refTable[refTable.Count - 2];
                if (propName != "input_datasource")
                {
                    _synching = true;
                    ChangeProperty("input_datasource", accessPath, val, baseName, modified);
                    _synching = false;
                    if (entry.Properties.ContainsKey("input_datasource"))
                    {
                        PropertyCollectionItem item = entry.Properties["input_datasource"];
                        item.addedBySync = true;
                        entry.Properties["input_datasource"] = item;
                    }
                }
                // The bound column is written only when it is absent or previously generated.
                val = refTable[refTable.Count - 1];
                if (!entry.Properties.ContainsKey("input_boundcolumn") || entry.Properties["input_boundcolumn"].addedBySync)
                {
                    ChangeProperty("input_boundcolumn", accessPath, val, baseName, modified);
                    if (entry.Properties.ContainsKey("input_boundcolumn"))
                    {
                        PropertyCollectionItem item = entry.Properties["input_boundcolumn"];
                        item.addedBySync = true;
                        entry.Properties["input_boundcolumn"] = item;
                    }
                }

                if (!entry.Properties.ContainsKey("input_textcolumn") || entry.Properties["input_textcolumn"].addedBySync)
                {
                    List<string> childs = GetChildNames(AccessPath(accessPath[0], accessPath[1], refTable[refTable.Count - 2]));

                    if (childs.Count == 0)
                        return;
                    val = childs[0];
                    // Default is the first child; the first Text-typed or untyped column replaces
                    // it, and a Text column whose name contains the translated search word or name
                    // wins and ends the search. Example: with id (typed other than Text), code
                    // (Text) and customer_name (Text), customer_name is chosen; without
                    // customer_name, code is chosen.
                    bool firstFound = true; ;
                    foreach (string child in childs)
                    {
                        Dictionary<string, FieldEntry> dict = GetEntryProperties(AccessPath(accessPath[0], accessPath[1], refTable[refTable.Count - 2], child), baseName);
                        if (!dict.ContainsKey("ddtype") || dict["ddtype"].FieldValue == null ||
                            dict["ddtype"].FieldValue.ToString() == "Text")
                        {
                            if (firstFound)
                            {
                                firstFound = false;
                                val = child;
                            }
                            if ((child.ToLower().Contains(_transl.GetString("SEARCH_CAPTION_NAME").ToString().ToLower())) ||
                                (child.ToLower().Contains("name")))
                            {
                                val = child;
                                break;
                            }
                        }
                    }

                    ChangeProperty("input_textcolumn", accessPath, val, baseName, modified);
                    if (entry.Properties.ContainsKey("input_textcolumn"))
                    {
                        PropertyCollectionItem item = entry.Properties["input_textcolumn"];
                        item.addedBySync = true;
                        entry.Properties["input_textcolumn"] = item;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the shared sync list a property belongs to, or null. ddcaption, dddescription
        /// and input_caption share the caption list, and the three custom statements share the
        /// custom list. ddtype, ddisrequired and ddunique each get their own one-member list. Any
        /// other name, input_required included, gets null and is not synced by list. The field
        /// instances themselves are returned, and SyncProperties compares them by reference.
        /// </summary>
        public List<string> GetSyncProps(string property)
        {
            Logger.Log("public COblectModelWrapper.GetSyncProps(string property)");
            if (property.ToLower() == "ddcaption")
            {
                return _listCaption;
            }
            if (_listCustom.Contains(property.ToLower()))
            {
                return _listCustom;
            }
            if (_listCaption.Contains(property.ToLower()))
                return _listCaption;
            if (property.ToLower() != "ddtype" && property.ToLower() != "ddisrequired" &&
                property.ToLower() != "ddunique")
                return null;
            if (_listDataType.Contains(property.ToLower()))
                return _listDataType;
            if (_listRequired.Contains(property.ToLower()))
                return _listRequired;
            if (_listUnique.Contains(property.ToLower()))
                return _listUnique;
            return null;
        }

        /// <summary>
        /// Builds a path from names, skipping an empty table. AccessPath(c, s, null) gives [c, s],
        /// a schema path.
        /// </summary>
        public static List<string> AccessPath(string catalogName, string schemaName, string tableName)
        {
            Logger.Log("public COblectModelWrapper.AccessPath(string, string, string)");
            List<string> res = new List<string>();
            res.Add(catalogName);
            res.Add(schemaName);
            if (!string.IsNullOrEmpty(tableName))
                res.Add(tableName);
            return res;
        }

        /// <summary>
        /// Adds the field only when it is given, so an empty field yields a table path.
        /// </summary>
        public static List<string> AccessPath(string catalogName, string schemaName, string tableName, string fieldName)
        {
            Logger.Log("public COblectModelWrapper.AccessPath(string, string, string, string)");
            List<string> res = AccessPath(catalogName, schemaName, tableName);
            if (!string.IsNullOrEmpty(fieldName))
                res.Add(fieldName);
            return res;
        }

        /// <summary>
        /// Turns a name into a caption. Delimiters are removed, and a dotted name is cut to its
        /// last segment when a table name is given. Each _ or . becomes a space and capitalises the
        /// next letter; the first letter is capitalised, and surrounding separators are trimmed:
        /// customer_id gives Customer Id. If nothing is left, the full name is tried once more.
        /// Failing that, the name is returned with only its first character uppercased, so _ gives
        /// _. An empty name is returned unchanged.
        /// </summary>
        private string GenerateCaption(string baseName, string entryNameIn, string tableNameIn)
        {
            Logger.Log("COblectModelWrapper.GenerateCaption(string, string, string)");
            string entryName = NormaliseName(baseName, entryNameIn, false);
            string tableName = NormaliseName(baseName, tableNameIn, false);
            string shortName = entryName;
            if (!string.IsNullOrEmpty(tableName) && entryName.Contains("."))
            {
                string[] tmp = entryName.Split('.');
                shortName = tmp[tmp.Length - 1];
            }
            // Two passes: the first on the shortened name, the second on the full name if the
            // first produced only separators.
            for (int i = 0; i < 2; i++)
            {
                char[] chars = shortName.ToCharArray();
                if (chars.Length == 0)
                    return entryName;
                for (int j = 0; j < chars.Length; j++)
                {
                    if (chars[j] == '_' || chars[j] == '.')
                    {
                        chars[j] = ' ';
                        if (j != chars.Length - 1)
                            chars[j + 1] = char.ToUpper(chars[j + 1]);
                    }
                }
                chars[0] = char.ToUpper(chars[0]);
                shortName = new string(chars);
                string result = shortName;
                while ((result.Length > 0) && char.IsSeparator(result, 0))
                {
                    result = result.Remove(0, 1);
                }

                while ((result.Length > 0) && char.IsSeparator(result, result.Length - 1))
                {
                    result = result.Remove(result.Length - 1, 1);
                }
                if (result.Length != 0)
                {
                    return result;
                }
                shortName = entryName;
            }
            shortName = char.ToUpper(entryName[0]) + entryName.Substring(1);
            return shortName;
        }

        /// <summary>
        /// Adds or removes [ and ] delimiters through Tools.NormalizeName; the baseName overload
        /// ignores its base name.
        /// </summary>
        public string NormaliseName(string name, bool useBrackets)
        {
            return Tools.NormalizeName(name, useBrackets ? Tools.NormalizeNameType.AddDelimiters : Tools.NormalizeNameType.RemoveDelimiters, "[", "]");
        }

        public string NormaliseName(string baseName, string name, bool useBrackets)
        {
            return Tools.NormalizeName(name, useBrackets ? Tools.NormalizeNameType.AddDelimiters : Tools.NormalizeNameType.RemoveDelimiters, "[", "]");
        }

        public int CheckNewName(List<string> accessPath, string newValue)
        {
            return CheckNewName(accessPath, newValue, false);
        }

        /// <summary>
        /// Validates a new name for the entry at accessPath. Returns 1 when the name is empty, or
        /// empty after trimming and removing delimiters; 3 when excludeSpaces is set and the
        /// delimited form is not a plain identifier; 2 when a sibling already uses it, ignoring
        /// case; otherwise 0. An empty path accepts any non-empty name. Keeping the old name is not
        /// a conflict.
        /// </summary>
        public int CheckNewName(List<string> accessPath, string newValue, bool excludeSpaces)
        {
            if ((newValue == null) || newValue.Equals(string.Empty))
                return 1;
            string tmpStr = NormaliseName(_dataDictionaryBase.Name, newValue.Trim(), false);
            if (tmpStr.Length == 0)
                return 1;

            if (accessPath.Count == 0)
                return 0;

            tmpStr = NormaliseName(_dataDictionaryBase.Name, newValue, true);
            string oldName = accessPath[accessPath.Count - 1];

            // The identifier pattern allows letters, digits and underscores and must not start
            // with a digit.
            if (excludeSpaces && !Regex.IsMatch(tmpStr, @"^[a-zA-Z_][a-zA-Z_0-9]*$"))
                return 3;

            List<string> parentPath = new List<string>(accessPath);
            parentPath.RemoveAt(parentPath.Count - 1);

            List<string> entries;

            // Table names are compared against the host's full table list rather than the cached
            // children, so tables that are not yet cached also count.
            if (accessPath.Count == 3)
            {
                entries = new List<string>();
                List<TableInfo> tables = GetAllTables(false);
                foreach (TableInfo info in tables)
                    entries.Add(info.Name);
            }
            else
                entries = GetChildNames(parentPath);



            // The comparison ignores case, and the entry's own old name is skipped, so entering it
            // again is not a duplicate.
            foreach (string str in entries)
                if (str.ToLower() == tmpStr.ToLower() && str.ToLower() != oldName.ToLower())
                    return 2;
            return 0;
        }

        public int CheckNewName(List<string> items, string oldName, string newValue)
        {
            Logger.Log("public COblectModelWrapper.CheckNewName(List<string>, string, string)");
            return CheckNewName(items, oldName, newValue, false);
        }

        /// <summary>
        /// List-based variant in which items holds the sibling names. An unchanged name (ignoring
        /// case) is accepted before any other check; the 1, 3 and 2 codes follow as in the
        /// path-based overload.
        /// </summary>
        public int CheckNewName(List<string> items, string oldName, string newValue, bool excludeSpaces)
        {
            Logger.Log("public COblectModelWrapper.CheckNewName(List<string>, string, string, bool)");
            if ((newValue == null) || (newValue.Equals(string.Empty)))
                return 1;
            if (oldName.ToLower() == newValue.ToLower())
                return 0;

            string tmpStr = NormaliseName(_dataDictionaryBase.Name, newValue.Trim(), false);
            if (tmpStr.Length == 0)
                return 1;

            tmpStr = NormaliseName(_dataDictionaryBase.Name, newValue, true);

            if (excludeSpaces && !Regex.IsMatch(tmpStr, @"^[a-zA-Z_][a-zA-Z_0-9]*$"))
                return 3;

            foreach (string str in items)
                if (str.ToLower() == tmpStr.ToLower() && str.ToLower() != oldName.ToLower())
                    return 2;
            return 0;
        }

        /// <summary>
        /// Finds an unused default name among the cached children of parentAccessPath. The
        /// translated template (the table template for a two-element parent, the field template
        /// otherwise) is filled with 1, 2, 3 and so on until no child matches, ignoring case. The
        /// parent must exist in the current base.
        /// </summary>
        public string GetExclusiveName(List<string> parentAccessPath)
        {
            Logger.Log("public COblectModelWrapper.GetExlusiveName(List<string>)");
            int act = 1;
            ExcludeRoot(parentAccessPath);

            BaseEntry parent = GetEntry(parentAccessPath);

            while (true)
            {
                TranslationItem transl;
                transl = _transl.GetString(parentAccessPath.Count == 2 ? "TABLE_DEFAULT_CAPTION" : "FIELD_DEFAULT_NAME");
                string newName = transl.GetParametrizedString(act.ToString());
                bool exist = false;
                foreach(BaseEntry item in parent.ChildItems)
                {
                    if (item.AccessName.Equals(newName, StringComparison.OrdinalIgnoreCase))
                    {
                        exist = true;
                        break;
                    }
                }
                if (!exist)
                    return newName;
                act++;
            }
        }

        public string GetExclusiveName(List<string> items, List<string> parentAccessPath)
        {
            Logger.Log("public COblectModelWrapper.GetExclusiveName(List<string>, List<string>)");
            return GetExclusiveName(items, parentAccessPath, false);
        }

        /// <summary>
        /// Same search against a supplied name list; isQuery selects the query template for
        /// two-element parents.
        /// </summary>
        public string GetExclusiveName(List<string> items, List<string> parentAccessPath, bool isQuery)
        {
            Logger.Log("public COblectModelWrapper.GetExclusiveName(List<string>, List<string>, bool)");
            int act = 1;
            ExcludeRoot(parentAccessPath);
            while (true)
            {
                TranslationItem transl;
                transl = _transl.GetString(parentAccessPath.Count == 2 ? (isQuery ? "QUERY_DEFAULT_CAPTION" : "TABLE_DEFAULT_CAPTION") : "FIELD_DEFAULT_NAME");
                string newName = transl.GetParametrizedString(act.ToString());
                bool exist = false;
                foreach (string item in items)
                {
                    if (item.Equals(newName, StringComparison.OrdinalIgnoreCase))
                    {
                        exist = true;
                        break;
                    }
                }
                if (!exist)
                    return newName;
                act++;
            }
        }

        public Dictionary<string, FieldEntry> GetEntryProperties(List<string> accessPath)
        {
            Logger.Log("public COblectModelWrapper.GetEntryProperties(List<string>)");
            return GetEntryProperties(accessPath, _dataDictionaryBase.Name);
        }

        /// <summary>
        /// Builds the property set for a path. Defaults depend on depth: base defaults for an empty
        /// path, none for one or two elements, table defaults for three and field defaults for four
        /// or more; table and field defaults are keyed by lowercase name. Stored values are then
        /// laid over them, from the cached entry or, when the entry is absent, from the host's
        /// GetProperties callback. Stored properties that have no default are not included.
        /// </summary>
        public Dictionary<string, FieldEntry> GetEntryProperties(List<string> accessPath, string baseName)
        {
            Logger.Log("public COblectModelWrapper.GetEntryProperties(List<string>, string)");
            Dictionary<string, FieldEntry> res = new Dictionary<string, FieldEntry>();
            if (accessPath.Count == 0)
            {
                foreach (KeyValuePair<string, FieldEntry> fe in _serializer.Defaults.BaseDefProperties)
                {
                    if (!res.ContainsKey(fe.Key))
                        res.Add(fe.Key, new FieldEntry(fe.Value));
                }
            }
            else if (accessPath.Count < 3)
            {
                return new Dictionary<string, FieldEntry>();
            }
            else if (accessPath.Count == 3)
            {
                foreach (FieldEntry fe in _serializer.Defaults.TableDefProperties)
                {
                    if (!res.ContainsKey(fe.FieldName.ToLower()))
                        res.Add(fe.FieldName.ToLower(), new FieldEntry(fe));
                }
            }
            else
            {
                //колоночные свойства дефолтные
                foreach (FieldEntry fe in _serializer.Defaults.FieldDefProperties)
                {
                    if (!res.ContainsKey(fe.FieldName.ToLower()))
                        res.Add(fe.FieldName.ToLower(), new FieldEntry(fe));
                }
            }

            BaseEntry entry = GetEntry(baseName, accessPath);

            // Host values are used only when the entry is not cached; cached values take priority.
            if (entry == null)
            {
                if (_getProperties != null)
                {
                    Dictionary<string, string> props = _getProperties(accessPath, baseName);

                    if (props != null)
                    {
                        foreach (KeyValuePair<string, string> pair in props)
                        {
                            if (res.ContainsKey(pair.Key))
                                res[pair.Key].FieldValue = pair.Value;
                        }
                    }
                }


            }
            else
            {
                foreach (KeyValuePair<string, PropertyCollectionItem> pair in entry.Properties)
                {
                    if (res.ContainsKey(pair.Key))
                        res[pair.Key].FieldValue = pair.Value.value;
                }
            }
            return res;
        }

        /// <summary>
        /// Replaces the Position that matches the same table, raising Modified only when the two
        /// differ, or appends a new one.
        /// </summary>
        public void ChangePosition(Position newPosition)
        {
            Logger.Log("public COblectModelWrapper.ChangePosition(Position)");

            for (int i = 0; i < _dataDictionaryBase.Positions.Count; i++)
                if (_dataDictionaryBase.Positions[i].MatchesTable(newPosition.AccessPath))
                {
                    //only if changed
                    if (!_dataDictionaryBase.Positions[i].Equal(newPosition))
                    {
                        _dataDictionaryBase.Positions[i] = newPosition;
                        Modified = true;
                    }

                    return;
                }

            _dataDictionaryBase.Positions.Add(newPosition);
            Modified = true;
        }

        public void RemovePosition(List<string> accessPath)
        {
            Logger.Log("public COblectModelWrapper.RemovePosition(List<string>)");
            RemovePosition(accessPath, _dataDictionaryBase);
        }

        /// <summary>
        /// Removes the first Position matching the table. Returning right after the removal keeps
        /// the foreach from continuing over a changed list, which would throw.
        /// </summary>
        public void RemovePosition(List<string> accessPath, DictionaryDataBase ddBase)
        {
            Logger.Log("public COblectModelWrapper.RemovePosition(List<string>, DictionaryDataBase)");
            foreach (Position pos in ddBase.Positions)
            {
                if (pos.MatchesTable(accessPath))
                {
                    ddBase.Positions.Remove(pos);
                    Modified = true;
                    return;
                }
            }
        }

        public List<Position> GetPositions()
        {
            Logger.Log("public COblectModelWrapper.GetPositions()");
            return _dataDictionaryBase.Positions;
        }

        public Position GetPosition(List<string> accessPath)
        {
            Logger.Log("public COblectModelWrapper.GetPosition(List<string>)");
            foreach (Position pos in _dataDictionaryBase.Positions)
            {
                if (pos.MatchesTable(accessPath))
                    return pos;
            }
            return null;
        }

        public ControlEntry GetControlEntry(string controlName)
        {
            Logger.Log("public COblectModelWrapper.GetControlEntry(string)");
            return _serializer.GetControlEntry(controlName);
        }

        public List<ControlEntry> GetControls()
        {
            Logger.Log("public COblectModelWrapper.GetControls()");
            return _serializer.GetControls();
        }

        /// <summary>
        /// With subscribers attached, a forced open first refreshes the table part of the path from
        /// the database, then raises OpenItem. Without subscribers, nothing is refreshed.
        /// </summary>
        public void OpenItemInForm(List<string> accessPath, bool force)
        {
            Logger.Log("public COblectModelWrapper.OpenItemInForm(List<string>, bool)");
            if (OpenItem != null)
            {
                if (force)
                {
                    if (accessPath.Count >= 3)
                    {
                        // Only catalog, schema and table are refreshed, even when the path points
                        // at a column.
                        string[] tmp = new string[] { accessPath[0], accessPath[1], accessPath[2] };
                        List<string> tmpAP = new List<string>(tmp);
                        RefreshTable(tmpAP);
                    }
                }
                OpenItem(accessPath, force);
            }
        }

        private void OnUpdateOMEvent(UpdateOMEventArgs e)
        {
            Logger.Log("COblectModelWrapper.OnUpdateOMEvents(UpdateOMEventArgs)");
            UpdateOMEventHandler handler = UpdateOMEvent;
            if (handler != null)
                handler(this, e);
        }

        private void OnRefreshTreeCompleted(AsyncCompletedEventArgs args)
        {
            AsyncCompletedEventHandler handler = RefreshTreeCompleted;
            if (handler != null)
                handler(this, args);
        }

        private void OnRefreshEvents()
        {
            OnRefreshEvent handler = RefreshEvent;
            if(handler != null)
                handler();
        }

        private delegate void RefreshTreeWorkerEventHandler(System.ComponentModel.AsyncOperation asyncOp);

        /// <summary>
        /// Raises CloseProject. With clear, it also empties the base cache and reinitialises the
        /// current base object.
        /// </summary>
        public void CloseCurrentProject(bool clear)
        {
            Logger.Log("public COblectModelWrapper.CloseCurrentProject(bool)");
            if (CloseProject != null)
                CloseProject(clear);
            if (clear)
            {
                _basesCache.Clear();
                _dataDictionaryBase.Initialize(project);
            }
        }

        public bool SelectBase(string baseName)
        {
            Logger.Log("public COblectModelWrapper.SelectBase(string)");
            return SelectBase(baseName, true);
        }

        /// <summary>
        /// Makes baseName current, creating and caching a new base on first use, and returns true
        /// only when it was created. With closeTables, open tables are closed first through
        /// CloseCurrentProject(false), which keeps the cache. The serializer is switched to the
        /// same base, so Save and Load act on it.
        /// </summary>
        public bool SelectBase(string baseName, bool closeTables)
        {
            Logger.Log("public COblectModelWrapper.SelectBase(string, bool)");
            if (closeTables)
                CloseCurrentProject(false);
            bool isNew = false;
            if (!_basesCache.ContainsKey(baseName))
            {
                DictionaryDataBase dictionaryDataBase = new DictionaryDataBase();
                dictionaryDataBase.Project = Project;
                dictionaryDataBase.Initialize(project, baseName);
                _basesCache.Add(baseName, dictionaryDataBase);
                isNew = true;
            }
            _dataDictionaryBase = _basesCache[baseName];
            _serializer.DataDictionaryBase = _basesCache[baseName];
            return isNew;
        }

        public void UpdateView(string stylePath)
        {
            Logger.Log("public COblectModelWrapper.UpdateView(string)");
            _themeStylePath = stylePath;
            if (RedrawForms != null)
                RedrawForms(stylePath, _themeStyleIni);
        }
        
        /// <summary>
        /// Synchronises a cached base with a live connection through SynchronizeBaseEntryVisitor,
        /// then calls Save(). Null arguments and uncached names do nothing.
        /// </summary>
        public void UpdateDatabase(string baseName, IConnection connection)
        {
            Logger.Log("public COblectModelWrapper.UpdateDatabase(string, CCDB.IConnection)");
            if (baseName == null)
                return;
            if (connection == null)
                return;
            if (_basesCache.ContainsKey(baseName))//database was modified before
            {
                DictionaryDataBase tmpBase = _basesCache[baseName];
                DdVisitors.SynchronizeBaseEntryVisitor syncVisitor = new DdVisitors.SynchronizeBaseEntryVisitor();
                ProjectLib.CcdbConnection conn = new ProjectLib.CcdbConnection(connection);
                syncVisitor.Do(tmpBase, conn);
                Save();
            }
        }

        public void FireSelectionChanged(object sender, List<string> accessPath, bool forse, bool byKey)
        {
            Logger.Log("public COblectModelWrapper.FireSelectionChanged(object, List<string>, bool, bool)");
            if (SelectedItemChanged != null)
                SelectedItemChanged(sender, accessPath, forse, byKey);
        }

        /// <summary>
        /// Prefers the host's answer; without one, a table counts as loaded when its entry exists
        /// in the current base.
        /// </summary>
        public bool TableIsLoaded(List<string> accessPath)
        {
            Logger.Log("public COblectModelWrapper.TableIsLoaded(List<string>)");
            if (_checkIfOpened != null)
                return _checkIfOpened(accessPath);
            return (GetEntry(accessPath) != null);
        }

        public void FireTableLoaded(List<string> tablePath)
        {
            Logger.Log("public COblectModelWrapper.FireTableLoaded(List<string>)");
        }

        public bool IsHiddenProperty(string propName)
        {
            Logger.Log("public COblectModelWrapper.IsHiddenProperty(string)");
            return _serializer.IsHiddenProperty(propName);
        }

        /// <summary>
        /// Global hiding by the serializer comes first. For a column path, a property is also
        /// hidden when the entry has one of its condition properties set to exactly the listed
        /// string value.
        /// </summary>
        public bool IsHiddenProperty(string propName, List<string> accessPath)
        {
            Logger.Log("public COblectModelWrapper.IsHiddenProperty(string, List<string>)");
            if (_serializer.IsHiddenProperty(propName))
                return true;
            if (accessPath.Count == 4)
            {
                BaseEntry entry = GetEntry(accessPath);
                if (entry != null && entry.Properties != null)
                {
                    // Conditions map a lowercase property name to (property, value) pairs; any one
                    // matching pair hides the property.
                    Dictionary<string, List<KeyValuePair<string, string>>> hiddenConditions = _serializer.HiddenConditions;
                    if (hiddenConditions.ContainsKey(propName.ToLower()))
                    {
                        List<KeyValuePair<string, string>> hiddens = hiddenConditions[propName.ToLower()];
                        foreach (KeyValuePair<string, string> pair in hiddens)
                        {
                            if (entry.Properties.ContainsKey(pair.Key) && entry.Properties[pair.Key].value != null)
                            {
                                string type = _serializer.Defaults.GetFieldProperty(pair.Key).FieldType;
                                string value = entry.Properties[pair.Key].value.ToString();

                                if (pair.Value == value)
                                    return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        public bool IsHiddenByTableType(string propName, string tableType)
        {
            Logger.Log("public COblectModelWrapper.IsHiddenByTableType(string, string)");
            return _serializer.IsHiddenByTableType(propName, tableType);
        }

        /// <summary>
        /// Dirty when either host callback reports so; false when neither is supplied.
        /// </summary>
        public bool IsDirty()
        {
            Logger.Log("public COblectModelWrapper.IsDirty()");
            bool a = false;
            if (GetFileState != null)
                a = GetFileState();
            if (GetFormState != null)
                return (a || GetFormState());
            else
                if (GetFileState != null)
                    return a;
            return false;
        }

        public void TabHidden(bool isActive)
        {
            Logger.Log("public COblectModelWrapper.TabHidden(bool)");
            if (TabSwitched != null)
                TabSwitched(isActive);
        }

        /// <summary>
        /// Serialises a cached base by pointing the serializer at it for one Save and then
        /// restoring the previous current base. Returns null for an uncached name.
        /// </summary>
        public XmlDocument GetXMLForBase(string baseName)
        {
            Logger.Log("public COblectModelWrapper.GetXMLForBase(string)");
            XmlDocument res = null;
            DictionaryDataBase tmpBase = _dataDictionaryBase;
            if (_basesCache.ContainsKey(baseName))
            {
                _serializer.DataDictionaryBase = _basesCache[baseName];
                res = _serializer.Save(true);
                _serializer.DataDictionaryBase = tmpBase;
            }
            return res;
        }

        public string GetFileName()
        {
            Logger.Log("COblectModelWrapper.GetFileName()");
            if (FileName != null)
                return FileName();
            return "";
        }

        public static List<string> AccessPath(List<string> path, string field)
        {
            Logger.Log("public COblectModelWrapper.AccessPath(List<string>, string)");
            List<string> res = new List<string>(path);
            if (!string.IsNullOrEmpty(field))
                res.Add(field);
            return res;
        }

        /// <summary>
        /// Without the host callback, the table gets the placeholder catalog and schema undefined,
        /// the same placeholder RefreshRelations uses for missing foreign-key catalogs.
        /// </summary>
        public List<string> GetTableFullPath(string tableName, string schemaName)
        {
            Logger.Log("public COblectModelWrapper.GetTableFullPath(string, string)");
            if (TableFullPath != null)
                return TableFullPath(tableName, schemaName);
            return AccessPath("undefined", "undefined", tableName);
        }

        private ProjectLib.CcdbConnection GetConnection(string baseName)
        {
            if (string.IsNullOrEmpty(baseName))
                return null;
            if (project == null)
                return null;
            return project.Connections[baseName];
        }

        public List<TableInfo> GetAllTables(bool filter)
        {
            Logger.Log("public COblectModelWrapper.GetAllTables(bool)");
            List<TableInfo> res = new List<TableInfo>();
            if (GetAllTablesList != null)
                res = GetAllTablesList(filter);
            int a = res.Count;
            return res;
        }

        /// <summary>
        /// When ddtype becomes anything other than 1, the column's ddisautonumber is set to false;
        /// a ddtype of 1 leaves it alone.
        /// </summary>
        private void HideAutoNumberProperty(BaseEntry entry, List<string> accessPath, string newValue, bool modified, string baseName)
        {
            Logger.Log("public COblectModelWrapper.HideAutoNumberProperty(BaseEntry, List<string>, string, bool, string)");
            if (entry != null)
            {
                if (newValue.ToLower() != 1.ToString())
                    ChangeProperty("ddisautonumber", accessPath, false.ToString().ToLower(), baseName, modified);
            }
        }

        public void FireSaveClicked()
        {
            Logger.Log("public COblectModelWrapper.FireSaveClicked()");
            if (SaveClick != null)
                SaveClick();
        }

        public List<string> GetFormatList()
        {
            Logger.Log("public COblectModelWrapper.GetFormatList()");
            List<string> res = new List<string>();
            res.Add("input_format");
            res.Add("input_DBFormat");
            res.Add("display_DBFormat");
            res.Add("display_format");
            return res;
        }

        /// <summary>
        /// Tabs may close whenever the host gives no callback.
        /// </summary>
        public bool CloseDDTab()
        {
            Logger.Log("public COblectModelWrapper.CloseDDTab()");
            return (CanCloseDD == null || CanCloseDD());
        }

        public object GetProjectObject()
        {
            Logger.Log("public COblectModelWrapper.GetProjectObject()");
            if (GetProjectObj != null)
                return GetProjectObj();
            return null;
        }

        /// <summary>
        /// Opens the query builder only when the open is forced and the host has supplied OpenVQB.
        /// </summary>
        public void OpenVQBForm(List<string> accessPath, bool force, bool useVQB)
        {
            Logger.Log("public COblectModelWrapper.OpenVQBForm(List<string>, bool, bool)");
            if (OpenVQB != null)
            {
                if (force)
                {
                    OpenVQB(accessPath);
                }
            }
        }

        public void SetNewQueryXml(List<string> accessPath, string xml)
        {
            Logger.Log("public COblectModelWrapper.SetNewQueryXml(List<string>, string)");
            SetNewQueryXml(accessPath, xml, false);
        }

        /// <summary>
        /// Stores query XML under the entry one level above the query path, whose last element is
        /// the query name. XmlResolver is off, so no external resources are fetched. A missing
        /// container gets an empty queries element. The root node is imported into the container's
        /// document, as AppendChild requires for nodes from another document, then appended or
        /// swapped for the same-named Query when the text differs. With global, the path is queued
        /// for SaveQueries instead of raising QueryXMLChanged.
        /// </summary>
        public void SetNewQueryXml(List<string> accessPath, string xml, bool global)
        {
            Logger.Log("public COblectModelWrapper.SetNewQueryXml(List<string>, string, bool)");
            List<string> tableAccessPath = new List<string>(accessPath);
            tableAccessPath.RemoveAt(tableAccessPath.Count - 1);
            BaseEntry table = GetEntry(tableAccessPath);

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(xml);

            if (table.QueriesXml == null)
            {
                XmlDocument qDoc = new XmlDocument();
                qDoc.LoadXml("<queries></queries>");
                table.QueriesXml = qDoc.FirstChild;
            }

            XmlNode tmpNode = table.QueriesXml.OwnerDocument.ImportNode(doc.FirstChild, true);

            string query = accessPath[accessPath.Count - 1];
            string queryXPath = "Query[@name='" + query + "']";
            XmlNode node = table.QueriesXml.SelectSingleNode(queryXPath);
            if (node == null)
                table.QueriesXml.AppendChild(tmpNode);
            else
            {
                if (node.OuterXml != xml)
                    table.QueriesXml.ReplaceChild(tmpNode, node);
            }

            Modified = true;

            if (QueryXMLChanged != null && !global)
            {
                QueryXMLChanged(accessPath);
            }
            
            // A copy is queued, so later changes to the caller's list do not alter the stored
            // path.
            if (global)
                _queriesForSave.Add(new List<string>(accessPath));
        }

        public bool IsTableOpened(List<string> accessPath)
        {
            Logger.Log("public COblectModelWrapper.List<string>(List<string>)");
            return (_IsTableOpenedInView != null && _IsTableOpenedInView(accessPath));
        }

        public void CollapseTreeNode(List<string> accessPath)
        {
            Logger.Log("public COblectModelWrapper.CollapseTreeNode(List<string>)");
            if (CollapseNode != null)
                CollapseNode(accessPath);
        }

        public void NewProjectLoaded()
        {
            Logger.Log("public COblectModelWrapper.NewProjectLoaded()");
            if (OpenProject != null)
                OpenProject();
        }
        
        /// <summary>
        /// Query paths gathered between the GetQueryChanges and QueryXMLChangedGlobal events of
        /// SaveQueries.
        /// </summary>
        List<List<string>> _queriesForSave = new List<List<string>>(); //for saving queries at once
        
        public void FireNextTab(int direction)
        {
            Logger.Log("public COblectModelWrapper.FireNextTab(int)");
            if (NewTabVQBClicked != null)
                NewTabVQBClicked(direction);
        }

        public void FireNewEntryWasAdded(List<string> parentAP, string newEntryName)
        {
            Logger.Log("public COblectModelWrapper.FireNewEntryWadAdded(List<string>, string)");
            if (AddEntry != null)
            {
                AddEntry(parentAP, newEntryName, _dataDictionaryBase.Name);
            }
        }

        /// <summary>
        /// Walks the catalog, schema and table levels of the current base and asks the host to
        /// close each table whose ddtabletype is in types. Entries without a type count as TABLE.
        /// </summary>
        public void CloseTablesByTypes(List<string> types)
        {
            Logger.Log("public COblectModelWrapper.CloseTableByTypes(List<string>)");
            foreach (BaseEntry ce in _dataDictionaryBase.Base.ChildItems)
            {
                foreach (BaseEntry se in ce.ChildItems)
                {
                    foreach (BaseEntry be in se.ChildItems)
                    {
                        string current = "TABLE";
                        if (be.Properties.ContainsKey("ddtabletype") && be.Properties["ddtabletype"].value != null)
                        {
                            current = be.Properties["ddtabletype"].value.ToString();
                        }
                        if (types.Contains(current))
                        {
                            if (CloseTableInDDView != null)
                                CloseTableInDDView(AccessPath(ce.AccessName, se.AccessName, be.AccessName));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Collects pending query changes in one pass. The list is cleared, and
        /// GetQueryChanges(true) lets handlers push XML through SetNewQueryXml with global=true.
        /// The collected paths go out once in QueryXMLChangedGlobal, and the list is cleared again.
        /// Without GetQueryChanges subscribers, nothing happens.
        /// </summary>
        public void SaveQueries()
        {
            Logger.Log("public COblectModelWrapper.SaveQueries()");
            if (GetQueryChanges != null)
            {
                _queriesForSave.Clear();
                GetQueryChanges(true);
                if (QueryXMLChangedGlobal != null)
                    QueryXMLChangedGlobal(_queriesForSave);

                _queriesForSave.Clear();
            }
        }
        //sync only props
        public void SyncQueryField(List<string> accessPathQueryField, List<string> accessPathField, string baseName)
        {
            Logger.Log("public COblectModelWrapper.SyncQueryField(List<string>, List<string>, string)");
            if (accessPathQueryField.Count < 4 || accessPathField.Count < 4)
                return;
            BaseEntry tableEntry = GetEntry(baseName, accessPathField);
            if (tableEntry == null)
                return;
            BaseEntry queryEntry = GetEntry(baseName, accessPathQueryField);
            if (queryEntry == null)
                return;


            foreach (KeyValuePair<string, PropertyCollectionItem> pair in tableEntry.Properties)
            {
                if (pair.Key == "name")
                    continue;
                PropertyCollectionItem item = pair.Value;
                if (item.value != null)
                {
                    bool flag = queryEntry.Properties.ContainsKey(pair.Key);
                    bool addeBySync = false;
                    if (flag)
                    {
                        addeBySync = queryEntry.Properties[pair.Key].addedBySync;
                    }
                    // ChangeProperty resets addedBySync to false, so the saved flag is restored
                    // right after.
                    ChangeProperty(pair.Key, accessPathQueryField, pair.Value.value.ToString(), baseName, false);

                    PropertyCollectionItem tmpItem = queryEntry.Properties[pair.Key];
                    tmpItem.addedBySync = addeBySync;
                    queryEntry.Properties[pair.Key] = tmpItem;
                }
            }

            tableEntry.ExportEvents(queryEntry);
        }

        /// <summary>
        /// Runs a visitor from the root of the named cached base.
        /// </summary>
        public void SyncDatabase(string databaseName, DdVisitors.BaseEntryVisitor syncVisitor)
        {
            Logger.Log("public COblectModelWrapper.SyncDatabase(string, DdVisitors.BaseEntryVisitor)");
            if (syncVisitor == null)
                return;
            if (databaseName == null)
                return;

            // An empty path makes GetEntry return the base's root entry.
            BaseEntry baseEntry = GetEntry(databaseName, new List<string>());
            if (baseEntry != null)
                baseEntry.AcceptVisitor(syncVisitor);
        }

        public void ExportDDFile(string fileName, string baseName)
        {
            Logger.Log("public COblectModelWrapper.ExportDdFile(string, string)");
            if (ExportHandler != null)
                ExportHandler(fileName, baseName);
        }

        public string ExportDD(string baseName)
        {
            Logger.Log("public COblectModelWrapper.ExportDD()");
            if (ExportToStringHandler != null)
                return ExportToStringHandler(baseName);

            return string.Empty;
        }

        /// <summary>
        /// Import failures are shown in a message box rather than thrown.
        /// </summary>
        public void ImportDDFile(string fileName, string baseName)
        {
            Logger.Log("public COblectModelWrapper.IportDDFile(string, string)");
            if (ImportHandler != null)
            {
                try
                {
                    ImportHandler(fileName, baseName);
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message);
                }
            }
        }

        /// <summary>
        /// Skipped only when both dd and baseName are empty; handler failures are logged and
        /// swallowed.
        /// </summary>
        public void ImportDD(string dd, string baseName)
        {
            Logger.Log("public COblectModelWrapper.ImportDD(string, string)");
            if (string.IsNullOrEmpty(dd) && string.IsNullOrEmpty(baseName))
                return;
            if (ImportFromStringHandler != null)
                try
                {
                    ImportFromStringHandler(dd, baseName);
                }
                catch
                {
                    Logger.Log("void ImportDD(string dd, string baseName) FAIL!");
                }
        }

        public void FireAllTabsClosed()
        {
            Logger.Log("public COblectModelWrapper.FireAllTabsClosed()");
            if (AllTabsClosed != null)
                AllTabsClosed();
        }

        /// <summary>
        /// Resolved lazily from the host project's application translations through GetProjectObj,
        /// and cached once found. It stays null, and is tried again on the next read, while the
        /// project object is not an ICCProject.
        /// </summary>
        public CCTranslations CCSTranslations
        {
            get
            {
                if (_ccsTranslations == null)
                {
                    ICCProject ccsProject = GetProjectObj() as ICCProject;

                    if (ccsProject != null)
                    {
                        _ccsTranslations = ccsProject.Application.Translations as CCTranslations;
                    }
                }

                return _ccsTranslations;
            }
        }

        public bool BaseIsCurrent(string baseName)
        {
            Logger.Log("public COblectModelWrapper.BaseIsCurrent(string baseName)");
            return baseName == _dataDictionaryBase.Name;
        }

        public void CreateQuery()
        {
            Logger.Log("public COblectModelWrapper.CreateQuery()");
            if (CreateNewQuery != null)
                CreateNewQuery();
        }

        [ComVisible(false)]
        public DD.GUI.ExtProperties.FillColumnDefaultCommand CreateFillColumnDefaultCommand()
        {
            return new DD.GUI.ExtProperties.FillColumnDefaultCommand(this);
        }

        /// <summary>
        /// Unlocking with a pending modification raises BaseModified once, because the Modified
        /// setter held the event back while saves were locked.
        /// </summary>
        public void LockSaves(bool value)
        {
            Logger.Log("public COblectModelWrapper.LockSaves(bool)");
            if (!value && Modified)
                if (BaseModified != null)
                    BaseModified();
            _lockSaves = value;
        }

        /// <summary>
        /// Field definitions are checked before table definitions; an unknown type gives false.
        /// </summary>
        public bool PropertyFromListOnly(string typeName)
        {
            Logger.Log("public COblectModelWrapper.PropertyFromListOnly(string)");
            FieldEntry entry = _serializer.Defaults.GetFieldProperty(typeName);
            if (entry != null)
            {
                return entry.FromListOnly;
            }
            entry = _serializer.Defaults.GetTableProperty(typeName);
            return ((entry != null) && (entry.FromListOnly));
        }

        public void FireRefreshTablesList()
        {
            Logger.Log("public COblectModelWrapper.FireRefreshTablesList()");
            if (RefreshTableConstraints != null)
            {
                RefreshTableConstraints();
            }
        }

        /// <summary>
        /// Case-insensitive linear search of the field defaults; GetTableProperty does the same
        /// over the table defaults.
        /// </summary>
        public FieldEntry GetFieldProperty(string propertyName)
        {
            Logger.Log("public COblectModelWrapper.GetFieldProperty(string)");
            foreach (FieldEntry p in FieldDefProperties)
            {
                if (p.FieldName.ToLower() == propertyName.ToLower())
                    return p;
            }
            return null;
        }

        public FieldEntry GetTableProperty(string propertyName)
        {
            Logger.Log("public COblectModelWrapper.GetTableProperty(string)");
            foreach (FieldEntry p in TableDefProperties)
            {
                if (p.FieldName.ToLower() == propertyName.ToLower())
                    return p;
            }
            return null;
        }

        public void SetDDChanges()
        {
            Logger.Log("public COblectModelWrapper.SetDDChages()");
            if (SetDDChangesDelegate != null)
                SetDDChangesDelegate();
        }

        public void SetDDChanges(string param1, string param2)
        {
            Logger.Log("public COblectModelWrapper.SetDDChange(string, string)");
            if (SetDDChangesDelegate2Params != null)
                SetDDChangesDelegate2Params(param1, param2);
        }

        /// <summary>
        /// Resets relations of the current base, pushes the change through SetDDChanges() and
        /// raises UpdateOMEvent for that base.
        /// </summary>
        [DispId(1610744079)]
        public void ResetRelation()
        {
            Logger.Log("public COblectModelWrapper.ResetRelation()");
            if (DataDictionaryBase != null)
            {
                ResetRelationImp(DataDictionaryBase);
                SetDDChanges();
                OnUpdateOMEvent(new UpdateOMEventArgs(DataDictionaryBase.Name));
            }
        }

        /// <summary>
        /// Resets the current base when it has this name, and the cached base of this name. It then
        /// passes the cached base's full XML to SetDDChanges(baseName, xml) and raises
        /// UpdateOMEvent.
        /// </summary>
        [DispId(1610744080)]
        public void ResetRelation(string baseName)
        {
            Logger.Log("public COblectModelWrapper.ResetRelation(string)");
            if (DataDictionaryBase != null && DataDictionaryBase.Name.Equals(baseName))
            {
                ResetRelationImp(DataDictionaryBase);
            }
            if (_basesCache != null && _basesCache.ContainsKey(baseName))
            {
                DictionaryDataBase ddBase = _basesCache[baseName];
                ResetRelationImp(ddBase);
                XmlDocument ddXml = GetXMLForBase(baseName);
                SetDDChanges(baseName, ddXml.OuterXml);
                OnUpdateOMEvent(new UpdateOMEventArgs(baseName));
            }
        }

        /// <summary>
        /// Undoes user edits to relations. For each user-defined or removed relation, the left
        /// column is reset to defaults, and listeners get its ddprimarykey and its new
        /// ddforeignkey: true for restored database relations, false for user ones. Removed
        /// database relations are restored with list-box controls. User-defined ones are collected
        /// and marked removed after the loop. Foreign-key properties are then recomputed for the
        /// whole base.
        /// </summary>
        private void ResetRelationImp(DictionaryDataBase db)
        {
            Logger.Log("COblectModelWrapper.ResetRelationImp(DictionaryDataBase)");
            if (db == null)
                return;
            if (db.Base == null)
                return;

            List<string> userDefinedRelations = new List<string>();
            foreach (KeyValuePair<string, Relation> pair in db.Relations)
            {
                if (pair.Value.UserDefined || pair.Value.Removed)
                {
                    List<string> fieldPath = pair.Value.LeftItem.AccessPath;
                    fieldPath.Add(pair.Value.LeftItem.Fields[0]);
                    ResetField(fieldPath);
                    if (AttributeChanged != null)
                    {
                        BaseEntry fieldEntry = GetEntry(fieldPath);
                        AttributeChanged(fieldPath, "ddprimarykey", fieldEntry.Properties["ddprimarykey"].value.ToString(), db.Name);
                        AttributeChanged(fieldPath, "ddforeignkey", (!pair.Value.UserDefined).ToString().ToLower(), db.Name);
                    }
                    if (pair.Value.UserDefined)
                    {
                        userDefinedRelations.Add(pair.Key);
                    }
                    else
                    {
                        db.Relations[pair.Key].Removed = false;
                        SetListBoxControl(pair.Value);
                    }
                }
            }
            foreach (string key in userDefinedRelations)
            {
                db.Relations[key].Removed = true;
            }
            db.UpdateForeignKeysProperties();
        }

        /// <summary>
        /// Refills a column from the database like FillColumnDefaults: the connection is opened
        /// only if needed, closed only if opened here, and open errors are logged. It then writes
        /// one generated caption to ddcaption, dddescription and input_caption directly on the
        /// entry, bypassing ChangeProperty. For example, [c,s,orders,customer_id] gets Customer Id.
        /// </summary>
        private void FillDefaultFieldProperties(BaseEntryColumn entry, string baseName, string[] entryPath)
        {
            Logger.Log("public COblectModelWrapper.FillDefaultProperties(BaseEntryColumn, string, string[])");
            if (entry == null)
                return;
            if (string.IsNullOrEmpty(baseName))
                return;
            if (entryPath == null || entryPath.Length < 4)
                return;

            ProjectLib.CcdbConnection conn = Project.Connections[baseName];
            if (conn == null)
                return;

            bool openConnection = !conn.IsOpen;
            try
            {
                if (openConnection)
                    conn.Open();
            }
            catch (Exception ex)
            {
                Logger.Write(ex);
                return;
            }

            try
            {
                FillColumnDefaultCommand fieldDefaultCommand = CreateFillColumnDefaultCommand();
                fieldDefaultCommand.AccessPath = entryPath;
                fieldDefaultCommand.BaseName = baseName;
                fieldDefaultCommand.DbConnection = conn.ICCDBConnection;
                fieldDefaultCommand.DbTable = conn.GetTable(entryPath);
                fieldDefaultCommand.Entry = entry;

                fieldDefaultCommand.DbTable.OpenSchemaUnsort();
                fieldDefaultCommand.DbTable.FetchForeignKeys();

                fieldDefaultCommand.Execute();
            }
            finally
            {
                if (openConnection)
                    conn.Close();
            }

            string caption = GenerateCaption(baseName, entryPath[3], entryPath[2]);
            entry.ChangeProperty("ddcaption", caption);
            entry.ChangeAttribute("ddcaption", caption);
            entry.ChangeProperty("dddescription", caption);
            entry.ChangeAttribute("dddescription", caption);
            entry.ChangeProperty("input_caption", caption);
            entry.ChangeAttribute("input_caption", caption);
        }

        /// <summary>
        /// Backing delegates for the relation events. The public events and the COM add_/remove_
        /// methods both use them, and the code raises them directly.
        /// </summary>
        OnAddRelation _AddNewRelation;
        RetValVoidStringParam _RemoveRelation;
        OnChangeRelation _ChangeRelation;

        public event OnAddRelation AddNewRelation
        {
            add { _AddNewRelation += value; }
            remove { _AddNewRelation -= value; }
        }
        public event RetValVoidStringParam RemoveRelation
        {
            add { _RemoveRelation += value; }
            remove { _RemoveRelation -= value; }
        }
        public event OnChangeRelation ChangeRelation
        {
            add { _ChangeRelation += value; }
            remove { _ChangeRelation -= value; }
        }

        /// <summary>
        /// Removes relations touching accessPath in a cached base. For a table path, each such
        /// relation goes through RemoveJoin. For a column path, the column is taken out of each
        /// relation, and ChangeRelation is raised when RemoveField reports a change. An empty
        /// baseName means the current base, and an empty path does nothing.
        /// </summary>
        private void RemoveJoins(List<string> accessPath, string baseName)
        {
            if (string.IsNullOrEmpty(baseName))
                baseName = _dataDictionaryBase.Name;

            bool isCurrentBase = _dataDictionaryBase.Name == baseName;

            if (!_basesCache.ContainsKey(baseName))
                return;

            DictionaryDataBase baseDD = _basesCache[baseName];

            if (accessPath.Count == 0)
                return;

            List<string> relationsToRemove = new List<string>();
            // AppliedForTable returns non-zero when the relation involves the path on either side.
            foreach (KeyValuePair<string, Relation> pair in baseDD.Relations)
            {
                if (pair.Value.AppliedForTable(accessPath) != 0)
                    relationsToRemove.Add(pair.Key);
            }

            // A deleted table removes every relation touching it; a deleted column only trims the
            // relations that list it.
            if (accessPath.Count == 3)
            {
                foreach (string relName in relationsToRemove)
                {
                    RemoveJoin(relName, baseName);
                }
                return;
            }
            foreach (string relName in relationsToRemove)
            {
                Relation rel = baseDD.Relations[relName];
                if (rel.RemoveField(accessPath) && _ChangeRelation != null)
                    _ChangeRelation(rel);
            }
        }

        /// <summary>
        /// Marks a relation removed while keeping it in the dictionary; an empty baseName means the
        /// current base. Modified is raised. If the left table is not cached but the host shows it
        /// loaded, TableRequired asks for it. Each left column present loses ddforeignkey and
        /// returns to a TextBox edit control. RemoveRelation is raised only for the current base.
        /// </summary>
        public void RemoveJoin(string relationID, string baseName)
        {
            if (string.IsNullOrEmpty(baseName))
                baseName = _dataDictionaryBase.Name;

            if (!_basesCache.ContainsKey(baseName))
                return;

            bool isCurrentBase = _dataDictionaryBase.Name == baseName;

            DictionaryDataBase baseDD = _basesCache[baseName];
            if (!baseDD.Relations.ContainsKey(relationID))
                return;
            Modified = true;
            List<string> curAP = new List<string>(baseDD.Relations[relationID].LeftItem.AccessPath);
            if (GetEntry(baseName, curAP) == null)
            {
                if (isCurrentBase && TableIsLoaded(curAP))
                {
                    if (TableRequired != null)
                        TableRequired(curAP);
                }
            }

            foreach (string field in baseDD.Relations[relationID].LeftItem.Fields)
            {
                List<string> curAPn = AccessPath(curAP, field);
                if (GetEntry(baseName, curAPn) != null)
                {
                    ChangeProperty("ddforeignkey", curAPn, false.ToString().ToLower(), baseName, true);
                    ChangeProperty("ddeditcontrol", curAPn, "TextBox", baseName, true);
                }
            }
            baseDD.Relations[relationID].Removed = true;
            if (_RemoveRelation != null)
            {
                if (isCurrentBase)
                    _RemoveRelation(relationID);
            }
        }

        public string AddRelation(Relation newRelation)
        {
            return AddRelation(newRelation, true);
        }

        public string AddRelation(Relation newRelation, bool modify)
        {
            return AddRelation(newRelation, modify, false);
        }

        /// <summary>
        /// Adds a relation to the current base and returns the name it is stored under; an existing
        /// name returns at once. With modify, the left table is requested if needed, its columns
        /// become foreign keys with list-box controls, and UpdateOMEvent is raised. An equivalent
        /// relation found by FindRelation is revived instead of duplicated, and its name is
        /// returned. Otherwise the new relation is added, and Modified is raised only when modify
        /// is true.
        /// </summary>
        public string AddRelation(Relation newRelation, bool modify, bool force)
        {
            if (_dataDictionaryBase.Relations.ContainsKey(newRelation.Name))
                return newRelation.Name;
            if (modify)
            {
                List<string> curAP = newRelation.LeftItem.AccessPath;
                if (GetEntry(curAP) == null)
                {
                    if (TableIsLoaded(curAP))
                    {
                        if (TableRequired != null)
                        {
                            TableRequired(curAP);
                        }
                    }
                }
                foreach (string field in newRelation.LeftItem.Fields)
                {
                    List<string> curAPn = AccessPath(curAP, field);
                    BaseEntry be = GetEntry(curAPn);
                    if (be != null)
                    {
                        ChangeProperty("ddforeignkey", curAPn, true.ToString().ToLower());
                    }
                }
                SetListBoxControl(newRelation);

                OnUpdateOMEvent(new UpdateOMEventArgs(DataDictionaryBase.Name, curAP.ToArray()));
            }

            Relation rel = Relation.FindRelation(_dataDictionaryBase.Relations, newRelation, false);
            if (rel != null)
            {
                //case when join was copied
                if (rel.Removed)
                {
                    rel.Removed = false;
                }

                if (_AddNewRelation != null)
                {
                    _AddNewRelation(rel, force);
                }
                return rel.Name;
            }

            _dataDictionaryBase.Relations.Add(newRelation.Name, newRelation);
            // Example: with modify false and Modified false, Modified stays false, so relations
            // imported from the database do not mark the base modified; an earlier true value is
            // kept.
            Modified = modify || Modified;

            if (_AddNewRelation != null)
            {
                _AddNewRelation(newRelation, force);
            }

            return newRelation.Name;
        }

        /// <summary>
        /// Returns the live dictionary, or with filter a new dictionary without removed relations;
        /// a missing dictionary is created first.
        /// </summary>
        public Dictionary<string, Relation> GetRelations(bool filter)
        {
            if (_dataDictionaryBase.Relations == null)
                _dataDictionaryBase.Relations = new Dictionary<string, Relation>();

            if (filter)
            {
                Dictionary<string, Relation> dict = new Dictionary<string, Relation>();
                foreach (KeyValuePair<string, Relation> pair in _dataDictionaryBase.Relations)
                {
                    if (!pair.Value.Removed)
                    {
                        dict.Add(pair.Key, pair.Value);
                    }
                }
                return dict;
            }
            else
            {
                return _dataDictionaryBase.Relations;
            }
        }

        /// <summary>
        /// For table paths, foreign keys reported by the host for the open table are first imported
        /// as relations when no matching relation exists, without marking the base modified.
        /// </summary>
        public Dictionary<string, Relation> GetRelations(List<string> accessPath, bool filter)
        {
            if (accessPath.Count == 3)
            {
                GetEntryProperties(accessPath, _dataDictionaryBase.Name);
                if (_getOpenedFK != null)
                {
                    List<ForeignKeyInfo> fkInfo = _getOpenedFK();
                    foreach (ForeignKeyInfo fkNfo in fkInfo)
                    {
                        bool exist = Relation.RelationExists(_dataDictionaryBase.Relations, fkNfo.RightTableName, fkNfo.RightFieldName, fkNfo.LeftTableName, fkNfo.LeftFieldName);
                        if (!exist)
                        {
                            Relation relation = new Relation(fkNfo);
                            relation.Name = GetNewRelationName();
                            AddRelation(relation, false);
                        }
                    }
                }
            }
            if (filter)
            {
                Dictionary<string, Relation> dict = new Dictionary<string, Relation>();
                foreach (KeyValuePair<string, Relation> pair in _dataDictionaryBase.Relations)
                {
                    if (!pair.Value.Removed)
                    {
                        dict.Add(pair.Key, pair.Value);
                    }
                }
                return dict;
            }
            else
            {
                return _dataDictionaryBase.Relations;
            }
        }
        
        /// <summary>
        /// Returns the smallest positive integer not used as a key; with keys 1, 2 and 4 it returns
        /// 3.
        /// </summary>
        public string GetNewRelationName()
        {
            int num = 1;
            while (true)
            {
                if (!_dataDictionaryBase.Relations.ContainsKey(num.ToString()))
                    return num.ToString();
                num++;
            }
        }

        /// <summary>
        /// Keeps relations in step with a rename. An AppliedForTable result of 1 is treated as the
        /// left side and 2 as the right. A column path replaces matching field names on that side;
        /// a table path replaces that side's table name.
        /// </summary>
        void FixRelation(List<string> accessPath, string newName)
        {
            if (accessPath.Count < 3)
                return;
            Dictionary<string, Relation> relations = GetRelations(accessPath, false);
            string field = accessPath.Count == 4 ? accessPath[3] : "";
            foreach (KeyValuePair<string, Relation> pair in relations)
            {
                Relation r = pair.Value;
                int res = r.AppliedForTable(accessPath);
                bool left = (res == 1);
                bool right = (res == 2);
                if (left || right)
                {
                    if (field != "")
                    {
                        if (left)
                            for (int i = 0; i < r.LeftItem.Fields.Count; i++)
                            {
                                if (r.LeftItem.Fields[i] == field)
                                    r.LeftItem.Fields[i] = newName;
                            }
                        if (right)
                            for (int i = 0; i < r.RightItem.Fields.Count; i++)
                            {
                                if (r.RightItem.Fields[i] == field)
                                    r.RightItem.Fields[i] = newName;
                            }
                    }
                    else
                    {
                        if (left)
                            r.LeftItem.TableName = newName;
                        if (right)
                            r.RightItem.TableName = newName;
                    }
                }

            }
        }

        /// <summary>
        /// Replaces a relation: the old one is marked removed in the current base, and the new one
        /// is added under a fresh name with modify=true.
        /// </summary>
        public void ChangeJoin(Relation relationNew, bool force)
        {
            RemoveJoin(relationNew.Name, "");
            relationNew.Name = GetNewRelationName();
            AddRelation(relationNew, true, force);
        }

        public bool IsRelationExist()
        {
            return true;
        }
        
        /// <summary>
        /// Returns joins among the given tables as flat groups of five strings: left table, first
        /// left field, right table, first right field and relation name. Each unordered pair of
        /// input names is checked against every non-removed relation, in either direction. The
        /// array has five slots per relation, and unused slots stay null. For [orders, customers]
        /// and relation 1 from orders.customer_id to customers.id, the first slots are orders,
        /// customer_id, customers, id, 1.
        /// </summary>
        [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)]
        public Array GetExistRelations([MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)] Array inAccessList)
        {
            Array res = Array.CreateInstance(typeof(string), _dataDictionaryBase.Relations.Count * 5);

            if (_dataDictionaryBase.Relations != null)
            {
                int index = 0;
                for (int i = 0; i < inAccessList.Length; i++)
                    for (int j = i + 1; j < inAccessList.Length; j++)
                        foreach (KeyValuePair<string, Relation> gpr in _dataDictionaryBase.Relations)
                            if (//relation in SQL must have one foreing key table TO primary key table
                                !gpr.Value.Removed &&
                                (((gpr.Value.LeftItem.TableName == inAccessList.GetValue(i).ToString()) && (gpr.Value.RightItem.TableName == inAccessList.GetValue(j).ToString())) ||
                                 ((gpr.Value.LeftItem.TableName == inAccessList.GetValue(j).ToString()) && (gpr.Value.RightItem.TableName == inAccessList.GetValue(i).ToString()))))
                            {
                                res.SetValue(gpr.Value.LeftItem.TableName, index++);
                                res.SetValue(gpr.Value.LeftItem.Fields[0], index++);
                                res.SetValue(gpr.Value.RightItem.TableName, index++);
                                res.SetValue(gpr.Value.RightItem.Fields[0], index++);
                                res.SetValue(gpr.Value.Name, index++);
                            }
            }
            return res;
        }

        /// <summary>
        /// Turns each left column of the relation into a ListBox and fills its bound columns from
        /// the right table's column at the same index. The current base's connection is opened only
        /// if needed and closed only if it was opened here.
        /// </summary>
        public void SetListBoxControl(Relation relation)
        {
            if (DataDictionaryBase == null || Project == null)
                return;
            if (relation == null)
                return;

            FillListBoxBoundColumnsCommand fillBoundColumnsCmd = new FillListBoxBoundColumnsCommand();

            fillBoundColumnsCmd.Connection = project.Connections[DataDictionaryBase.Name];
            if (fillBoundColumnsCmd.Connection == null)
                return;

            bool openConnection = !fillBoundColumnsCmd.Connection.IsOpen;
            if (openConnection)
                fillBoundColumnsCmd.Connection.Open();

            List<string> curAP = new List<string>(relation.LeftItem.AccessPath);

            try
            {
                for (int i = 0; i < relation.LeftItem.Fields.Count; i++)
                {
                    // curAP gains one field per iteration and loses it again afterwards, so each
                    // iteration starts from the table path.
                    curAP.Add(relation.LeftItem.Fields[i]);
                    ChangeProperty("ddeditcontrol", curAP, "ListBox");
                    BaseEntry be;
                    be = GetEntry(curAP);
                    if (be is BaseEntryColumn && relation.RightItem.Fields.Count > i)
                        fillBoundColumnsCmd.FillBaseEntry(be as BaseEntryColumn, curAP.ToArray(),
                            relation.RightItem.TableName, relation.RightItem.Fields[i]);
                    curAP.Remove(relation.LeftItem.Fields[i]);
                }
            }
            finally
            {
                if (openConnection)
                    fillBoundColumnsCmd.Connection.Close();
            }
        }

        /// <summary>
        /// Rebuilds the database-derived relations of a base whose connection is open. Every
        /// relation that is neither user-defined nor removed is dropped. Then, for the current base
        /// only, each table's foreign keys are read with delimiters off, and those not already
        /// present are added through AddRelation. User-defined and removed relations survive. The
        /// delimiter setting is restored in finally.
        /// </summary>
        private void RefreshRelations(string connectionName)
        {
            if (!Project.Connections.Contains(connectionName))
                return;

            ProjectLib.CcdbConnection conn = Project.Connections[connectionName];
            if (!conn.IsOpen)
                return;

            // The current base is used when it has this name; otherwise the cached base of the
            // same name is used.
            DictionaryDataBase ddbase = DataDictionaryBase != null && string.Equals(DataDictionaryBase.Name, connectionName) ? DataDictionaryBase : _basesCache[connectionName];

            List<string> listToDel = new List<string>();
            foreach (KeyValuePair<string, Relation> pair in ddbase.Relations)
            {
                bool del = !pair.Value.UserDefined && !pair.Value.Removed;
                if (del)
                    listToDel.Add(pair.Key);
            }
            foreach (string key in listToDel)
                DeleteJoin(ddbase, key);

            bool useDelimiters = conn.UseDelimiters;
            try
            {
                if(DataDictionaryBase != null && string.Equals(DataDictionaryBase.Name, connectionName))
                {
                    TableIterator iter = new TableIterator(DataDictionaryBase.Base);

                    // TableIterator walks the table entries of the current base and exposes each
                    // table's catalog and schema.
                    while (iter.MoveNext())
                    {
                        string[] tableAccessPath = new string[] { iter.Catalog, iter.Schema, iter.Current.AccessName };

                        conn.UseDelimiters = false;
                        ProjectLib.CCTableMetadata tm = conn.GetTableMetadata(tableAccessPath);

                        foreach (ProjectLib.CCForeignKey fk in tm.ForeingKeys)
                        {
                            //register new join to relation cache in DataDictionaryBase
                            ForeignKeyInfo fkNfo = new ForeignKeyInfo();
                            fkNfo.LeftTableCatalog = iter.Catalog;
                            fkNfo.LeftTableSchema = iter.Schema;
                            fkNfo.LeftTableName = iter.Current.AccessName;
                            fkNfo.LeftFieldName = fk.ForeingKeyColumn;
                            // A missing catalog or schema of the referenced table is recorded as
                            // undefined, matching GetTableFullPath's placeholder.
                            fkNfo.RightTableCatalog = fk.PrimaryKeyCatalog != null ? fk.PrimaryKeyCatalog : "undefined";
                            fkNfo.RightTableSchema = fk.PrimaryKeySchema != null ? fk.PrimaryKeySchema : "undefined";
                            fkNfo.RightTableName = fk.PrimaryKeyTable;
                            fkNfo.RightFieldName = fk.PrimaryKeyColumn;

                            // Foreign keys for which RelationExist reports a match are not added
                            // again.
                            if (!DataDictionaryBase.RelationExist(fkNfo))
                            {
                                Relation relation = new Relation(fkNfo);
                                relation.Name = GetNewRelationName();
                                AddRelation(relation);
                            }
                        }
                    }
                }
            }
            finally
            {
                conn.UseDelimiters = useDelimiters;
            }
        }

        /// <summary>
        /// Unlike RemoveJoin alone, this also takes the relation out of the dictionary.
        /// </summary>
        private void DeleteJoin(DictionaryDataBase ddbase, string key)
        {
            RemoveJoin(key, ddbase.Name);
            ddbase.Relations.Remove(key);
        }

        private void OnRemoveRelation(string relationID)
        {
            if (_RemoveRelation != null)
            {
                _RemoveRelation(relationID);
            }
        }

        /// <summary>
        /// DeleteEntry records the path as removed; it is taken off the list again, so a removal
        /// from the cache alone is not kept as a user deletion.
        /// </summary>
        public void RemoveItemInCache(string baseName, List<string> accessPath)
        {
            DeleteEntry(accessPath, baseName);
            RemoveFromRemovedList(baseName, accessPath);
        }

        /// <summary>
        /// Records a path as deleted in a cached base; uncached names are ignored.
        /// </summary>
        public void InsertToRemovedItemsList(string baseName, List<string> accessPath)
        {
            if (!_basesCache.ContainsKey(baseName))
                return;
            _basesCache[baseName].RemovedItems.Add(new RemovedItem(accessPath));
        }

        /// <summary>
        /// Removes the first removed item whose path matches accessPath element by element,
        /// ignoring case. The loop stops right after the removal, because continuing to enumerate
        /// the changed list would throw. The base must be cached.
        /// </summary>
        private void RemoveFromRemovedList(string baseName, List<string> accessPath)
        {
            foreach (RemovedItem item in _basesCache[baseName].RemovedItems)
            {
                if (accessPath.Count == item.RemovedItemPath.Count)
                {
                    bool isEqual = true;
                    for (int i = 0; i < accessPath.Count; i++)
                    {
                        if (!accessPath[i].Equals(item.RemovedItemPath[i], StringComparison.OrdinalIgnoreCase))
                        {
                            isEqual = false;
                            break;
                        }
                    }
                    if (isEqual)
                    {
                        _basesCache[baseName].RemovedItems.Remove(item);
                        break;
                    }
                }
            }
        }

        public void DeleteEntry(List<string> aPath)
        {
            DeleteEntry(aPath, _dataDictionaryBase.Name);
        }

        /// <summary>
        /// Deletes an entry and its subtree from a cached base. BeforeEntryRemove fires while the
        /// entry is still attached. Then relations touching it are removed, and a table's Position
        /// is dropped. Except for columns and Query tables, a RemovedItem records the path, whether
        /// it was custom, and its table type. A same-named Query element in the parent's QueriesXml
        /// is removed. The current base is marked modified, and EntryRemoved is raised for any
        /// base.
        /// </summary>
        public void DeleteEntry(List<string> aPath, string baseName)
        {
            bool isCurrentBase = _dataDictionaryBase.Name == baseName;

            if (!_basesCache.ContainsKey(baseName))
                return;

            DictionaryDataBase baseDD = _basesCache[baseName];

            List<string> curAP = new List<string>(aPath);

            if (curAP.Count == 0)
                return;

            BaseEntry entry = GetEntry(baseName, curAP);

            if (entry == null)
                return;

            OnBeforeEntryRemove(new DbObjectEventArgs(baseName, aPath.ToArray()));

            string name = curAP[curAP.Count - 1];
            curAP.RemoveAt(curAP.Count - 1);

            BaseEntry curEntry = GetEntry(baseName, curAP);
            curEntry.ChildItems.Remove(entry);

            // curAP was trimmed to find the parent; appending the name restores the full path for
            // the steps below.
            curAP.Add(name);

            RemoveJoins(curAP, baseName);

            if (curAP.Count == 3) //case table accesspath
            {
                RemovePosition(curAP, baseDD);
            }

            RemovedItem remItem = new RemovedItem(curAP);
            // ddiscustom is compared with lowercase true, the form that AddNewEntry writes.
            if (entry.Properties.ContainsKey("ddiscustom") && entry.Properties["ddiscustom"].value != null && entry.Properties["ddiscustom"].value.ToString() == "true")
            {
                remItem.IsCustom = true;
            }
            if (entry.Properties.ContainsKey("ddtabletype") && entry.Properties["ddtabletype"].value != null)
            {
                remItem.TableType = entry.Properties["ddtabletype"].value.ToString();
            }

            // Columns and queries are not recorded as removed items.
            if (curAP.Count != 4 && remItem.TableType != "Query")
            {
                baseDD.RemovedItems.Add(remItem);
            }

            if (curAP.Count == 3 && curEntry.QueriesXml != null)
            {
                string xmlPath = "Query[@name='" + name + "']";
                XmlNode queryNode = curEntry.QueriesXml.SelectSingleNode(xmlPath);
                if (queryNode != null)
                {
                    curEntry.QueriesXml.RemoveChild(queryNode);

                    if (QueryXMLChanged != null)
                    {
                        if (isCurrentBase)
                        {
                            QueryXMLChanged(curAP);
                        }
                        
                    }
                }
            }

            if (isCurrentBase)
            {
                Modified = true;
            }

            if (_EntryRemoved != null)
            {
                _EntryRemoved(curAP, baseName);
            }
        }

        public void ResetField(List<string> aPath)
        {
            ResetField(aPath, _dataDictionaryBase.Name);
        }

        /// <summary>
        /// Resets one column in a cached base to defaults; the path must have exactly four
        /// elements. Events and properties are cleared, a BaseEntryColumn is refilled from the
        /// database, and the whole base's XML is pushed through SetDDChanges. Throws
        /// InvalidOperationException when no field defaults are loaded.
        /// </summary>
        public void ResetField(List<string> aPath, string baseName)
        {

            if (aPath == null || baseName == null) { return; }

            //for reset only field in form mast be 4 element in aPath
            if (aPath.Count != 4) { return; }

            if (!_basesCache.ContainsKey(baseName))
                return;

            if (FieldDefProperties == null)
            {
                throw new InvalidOperationException();
            }

            BaseEntry entry = GetEntry(baseName, aPath);
            if (entry == null)
                return;
            DictionaryDataBase baseDD = _basesCache[baseName];
            string[] accessPath = aPath.ToArray();

            // Events are cleared along with properties, so the column keeps no handlers.
            entry.ClearEvents();
            entry.ClearProperties();
            if (entry is BaseEntryColumn)
            {
                this.FillDefaultFieldProperties(entry as BaseEntryColumn, baseName, accessPath);
            }

            // The whole base is serialised, not just the column.
            XmlDocument _DDXml = GetXMLForBase(baseName);
            SetDDChanges(baseName, _DDXml.OuterXml);
            Modified = true;

            if (_IsFireUpdateEvent)
            {
                OnUpdateOMEvent(new UpdateOMEventArgs(_dataDictionaryBase.Name, accessPath));
            }
        }

        public void ResetTable(List<string> aPath)
        {
            ResetTable(aPath, _dataDictionaryBase.Name);
        }

        /// <summary>
        /// Resets one table in a cached base; the path must have exactly three elements. A null
        /// path or base name throws ArgumentNullException. The table view is closed when the base
        /// is current; the table is then rebuilt through ResetBaseEntryVisitor, and the visitor's
        /// XML, tagged with the base name, is pushed through SetDDChanges.
        /// </summary>
        public void ResetTable(List<string> aPath, string baseName)
        {
            if (aPath == null || baseName == null)
                throw new ArgumentNullException();

            if (3 != aPath.Count)
            {
                return;
            }

            if (!_basesCache.ContainsKey(baseName))
                return;

            if (String.Equals(baseName, DataDictionaryBase.Name))
            {
                _closeTableInDDView(aPath);
            }


            DdVisitors.ResetBaseEntryVisitor visitor = new DdVisitors.ResetBaseEntryVisitor(aPath.ToArray());
            visitor.Reset(_basesCache[baseName].Base);

            // The base name is written as a name attribute on the first child of the visitor's XML
            // before that XML is passed on.
            XmlAttribute nameAttr = visitor.DDXml.FirstChild.Attributes.Append(visitor.DDXml.CreateAttribute("name"));

            nameAttr.Value = baseName;

            SetDDChanges(baseName, visitor.DDXml.OuterXml);

            Modified = true;
            OnUpdateOMEvent(new UpdateOMEventArgs(_dataDictionaryBase.Name, aPath.ToArray()));
        }
        
        /// <summary>
        /// Drops a base from the cache. If it is the current base, its object is reinitialised but
        /// stays current.
        /// </summary>
        public void RemoveInCache(string baseName)
        {
            if (_basesCache.ContainsKey(baseName))
                _basesCache.Remove(baseName);
            if (_dataDictionaryBase.Name == baseName)
                _dataDictionaryBase.Initialize(project);
        }

        /// <summary>
        /// Raised by DeleteEntry before the entry is detached, so handlers can still look it up.
        /// </summary>
        public event DbObjectEventHandler BeforeEntryRemove;
        private void OnBeforeEntryRemove(DbObjectEventArgs args)
        {
            DbObjectEventHandler handler = BeforeEntryRemove;
            if (handler != null)
                handler(this, args);
        }

        RetValVoidListStringParams _EntryRemoved;

        public event RetValVoidListStringParams EntryRemoved
        {
            add { _EntryRemoved += value; }
            remove { _EntryRemoved -= value; }
        }

        /// <summary>
        /// Copies EditControl and CodeField from the shared action of the same type, category and
        /// name, which GetCommonAction loads on demand.
        /// </summary>
        public void SetNewActionParams(DDAction action, string eventType)
        {
            DDAction commonAction = GetCommonAction(eventType, action.Category, action.Name);
            if (commonAction != null)
            {
                action.EditControl = commonAction.EditControl;
                action.CodeField = commonAction.CodeField;
            }
        }

        /// <summary>
        /// Returns an action's parameters, read once from Actions\eventType\category\name.xml under
        /// the components folder and cached. A missing or malformed file is logged and yields an
        /// empty set, which stays cached. Root attributes ddEditControl and ddSourceProperty go to
        /// both this action and the shared one, lists go to TypesController, and each Property
        /// element becomes a parameter with a translated description and caption. A repeated
        /// parameter name makes Dictionary.Add throw.
        /// </summary>
        public Dictionary<string, DDActionParameter> GetActionParams(DDAction action, string eventType)
        {
            if (!_actionsCache.ContainsKey(eventType))
            {
                _actionsCache.Add(eventType, new Dictionary<string, Dictionary<string, Dictionary<string, DDActionParameter>>>());
            }
            Dictionary<string, Dictionary<string, Dictionary<string, DDActionParameter>>> cFolder = _actionsCache[eventType];

            if (!cFolder.ContainsKey(action.Category))
            {
                cFolder.Add(action.Category, new Dictionary<string, Dictionary<string, DDActionParameter>>());
            }
            Dictionary<string, Dictionary<string, DDActionParameter>> cAction = cFolder[action.Category];

            if (!cAction.ContainsKey(action.Name))
            {
                // The cache entry is created before loading, so GetCommonAction's nested call for
                // the same action finds it and returns instead of loading again recursively.
                cAction.Add(action.Name, new Dictionary<string, DDActionParameter>());
                Dictionary<string, DDActionParameter> p = cAction[action.Name];

                string pHolder = _componentsFolderPath;
                if (!pHolder.EndsWith("\\"))
                    pHolder += "\\";
                pHolder = pHolder + "Actions\\" + eventType + "\\" + action.Category +
                    "\\" + action.Name + ".xml";

                if (!System.IO.File.Exists(pHolder))
                {
                    Logger.Log("ERROR:Action file was not found::" + pHolder);
                    return p;
                }

                XmlDocument d = new XmlDocument();
                d.XmlResolver = null;

                try
                {
                    d.Load(pHolder);
                }
                catch (XmlException ex)
                {
                    Logger.Log("ERROR Loading action xml file '" + pHolder + "' ::" + ex.Message);
                    return p;
                }

                // Attributes are read only when the document's first node is an Action element.
                if ((d.FirstChild != null) && (d.FirstChild.Name == "Action") && (d.FirstChild.Attributes != null))
                {
                    DDAction commonAction = GetCommonAction(eventType, action.Category, action.Name);
                    foreach (XmlNode n in d.FirstChild.Attributes)
                    {
                        switch (n.Name)
                        {
                            case "ddEditControl":
                                if (commonAction != null)
                                {
                                    commonAction.EditControl = n.Value;
                                }
                                action.EditControl = n.Value;
                                break;
                            case "ddSourceProperty":
                                if (commonAction != null)
                                {
                                    commonAction.CodeField = n.Value;
                                }
                                action.CodeField = n.Value;
                                break;
                        }
                    }
                }

                // Lists found under Action are registered with TypesController.
                XmlNode listsData = d.SelectSingleNode("//Action/Lists");
                TypesController.LoadListsFromXml(listsData);

                XmlNodeList props = d.SelectNodes("//Action/Properties/Property");
                if (props == null)
                {
                    Logger.Log("Property nodes was not found::" + pHolder);
                    return p;
                }

                foreach (XmlNode prop in props)
                {
                    DDActionParameter param = new DDActionParameter();
                    foreach (XmlAttribute attr in prop.Attributes)
                    {
                        switch (attr.Name.ToLower())
                        {
                            case "name":
                                param.Name = attr.Value;
                                break;
                            case "caption":
                                param.Caption = attr.Value;
                                break;
                            case "description":
                                param.Description = attr.Value;
                                break;
                            case "datatype":
                                param.DataType = attr.Value;
                                break;
                            case "controltype":
                                param.ControlType = attr.Value;
                                break;
                            case "default":
                                param.DefaultValue = attr.Value;
                                break;
                            case "required":
                                // bool.TryParse sets false when the text is not a boolean.
                                bool.TryParse(attr.Value, out param.Required);
                                break;
                            case "fromlistonly":
                                bool.TryParse(attr.Value, out param.FromListOnly);
                                break;
                            case "listsource":
                                param.ListSource = attr.Value;
                                // For XSL list sources, the element's inner text holds the
                                // stylesheet.
                                if (param.ListSource == "XSL")
                                {
                                    param.XSL = prop.InnerText;
                                }
                                break;
                            case "ddlistsource":
                                param.DDListSource = attr.Value;
                                break;
                            case "ddxpathquery":
                                param.DDXPathQuery = attr.Value;
                                break;
                            case "groupbyfield":
                                param.SetCondition(attr.Value);
                                break;
                            case "group":
                                param.Group = attr.Value;
                                break;
                            case "ddcondition":
                                param.DDCondition = attr.Value;
                                break;
                            case "ddvisible":
                                bool.TryParse(attr.Value, out param.Visible);
                                break;
                        }
                    }
                    {
                        // Description translation: the key PW_action_param_description is tried
                        // first, where get_resourceString returning the key unchanged counts as
                        // not found. The description text itself is then looked up as a key. For
                        // action SetValue and parameter Target, the first key is
                        // PW_SetValue_Target_description.
                        string k = "PW_" + action.Name + "_" + param.Name + "_description";
                        string v = this.CCSTranslations.get_resourceString(k);

                        //if the key was not found try not use tranlations
                        if (k == v)
                        {
                            if (!string.IsNullOrEmpty(param.Description))
                            {
                                v = this.CCSTranslations.get_resourceString(param.Description);
                                if (v != param.Description)
                                {
                                    param.Description = v;
                                }
                            }
                        }
                        else
                        {
                            param.Description = v;
                        }
                    }
                    {
                        // The caption follows the same two steps with the _caption key; an empty
                        // caption first falls back to the parameter name.
                        string k = "PW_" + action.Name + "_" + param.Name + "_caption";
                        string v = this.CCSTranslations.get_resourceString(k);
                        if (string.IsNullOrEmpty(param.Caption))
                        {
                            param.Caption = param.Name;
                        }

                        //if the key was not found try not use tranlations
                        if (k == v)
                        {
                            v = this.CCSTranslations.get_resourceString(param.Caption);
                            if (v != param.Caption)
                            {
                                param.Caption = v;
                            }
                        }
                        else
                        {
                            param.Caption = v;
                        }
                    }
                    p.Add(param.Name, param);
                }
            }

            return cAction[action.Name];
        }

        Dictionary<string, Dictionary<string, Dictionary<string, Dictionary<string, DDActionParameter>>>> _actionsCache = 
            new Dictionary<string, Dictionary<string, Dictionary<string, Dictionary<string, DDActionParameter>>>>();

        Dictionary<string, Dictionary<string, List<DDAction>>> _actionsList = null;
        Dictionary<string, List<string>> _actionCategoriesList = null;

        /// <summary>
        /// Scans the Actions folder once and caches the result. Each subfolder is an event type,
        /// each of its subfolders a category, and each file an action named after the file without
        /// its extension; .svn folders are skipped, and lists are sorted with ActionsComparer.
        /// Returns a copy of one category's list. Category all merges every category of the type,
        /// sorted. An unknown type or category gives an empty list, and a real category named all
        /// takes precedence over merging.
        /// </summary>
        public List<DDAction> GetActionsList(string type, string category)
        {
            List<DDAction> allList = new List<DDAction>();
            if (_actionsList == null)
            {
                _actionsList = new Dictionary<string, Dictionary<string, List<DDAction>>>();
                string aFolder = _componentsFolderPath;
                if (!aFolder.EndsWith("\\"))
                    aFolder = aFolder + "\\";

                aFolder = aFolder + "Actions" + "\\";
                string[] entries = Directory.GetDirectories(aFolder);
                foreach (string eventType in entries)
                {
                    if (_actionsList.ContainsKey(eventType) || eventType.EndsWith(".svn")) continue;
                    Dictionary<string, List<DDAction>> categories = new Dictionary<string, List<DDAction>>();
                    string[] catEntries = Directory.GetDirectories(eventType);
                    foreach (string cat in catEntries)
                    {
                        if (cat.EndsWith(".svn")) continue;
                        string catName = Path.GetFileName(cat);
                        List<DDAction> actions = new List<DDAction>();
                        string[] actEntries = Directory.GetFiles(cat);
                        foreach (string action in actEntries)
                        {
                            string actionName = Path.GetFileNameWithoutExtension(action);
                            DDAction a = new DDAction();
                            a.Name = actionName;
                            a.Category = catName;
                            actions.Add(a);
                        }
                        actions.Sort(new ActionsComparer());
                        categories.Add(catName, actions);
                    }
                    _actionsList.Add(Path.GetFileName(eventType), categories);
                }
            }
            if (_actionsList.ContainsKey(type))
            {
                if (_actionsList[type].ContainsKey(category))
                {
                    return new List<DDAction>(_actionsList[type][category]);
                }
                else
                {
                    if (category == "all")
                    {
                        foreach (KeyValuePair<string, List<DDAction>> cats in _actionsList[type])
                        {
                            allList.AddRange(cats.Value);
                        }
                        allList.Sort(new ActionsComparer());
                    }
                }
            }
            return allList;
        }

        /// <summary>
        /// Returns the sorted category names of an event type, built for all types on the first
        /// call; null for an unknown type.
        /// </summary>
        public List<string> GetCategories(string type)
        {
            if (_actionCategoriesList != null)
            {
                if(_actionCategoriesList.ContainsKey(type))
                    return _actionCategoriesList[type];
                return null;
            }
            else
            {
                _actionCategoriesList = new Dictionary<string, List<string>>();
                // Calling GetActionsList ensures _actionsList exists before its keys are read.
                GetActionsList(type, "all");
                foreach(KeyValuePair<string, Dictionary<string, List<DDAction>>> pair in _actionsList)
                {
                    if(!_actionCategoriesList.ContainsKey(pair.Key))
                    {
                        _actionCategoriesList.Add(pair.Key, new List<string>(pair.Value.Keys));
                        _actionCategoriesList[pair.Key].Sort();
                    }
                }
            }
            if (_actionCategoriesList.ContainsKey(type))
                return _actionCategoriesList[type];
            return null;
        }

        /// <summary>
        /// Finds the shared action object by name within the category and loads its parameters,
        /// which also fills its EditControl and CodeField from the action file. Returns null when
        /// no action has that name.
        /// </summary>
        public DDAction GetCommonAction(string type, string category, string actionName)
        {
            List<DDAction> actionList = GetActionsList(type, category);
            if (actionList == null)
                return null;
            foreach (DDAction aC in actionList)
            {
                if (aC.Name == actionName)
                {
                    GetActionParams(aC, type);
                    return aC;
                }
            }
            return null;
        }
    }
}
