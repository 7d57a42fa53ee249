/*
 * Hosts document forms and a single data diagram as MDI children, shown as tabs in the command
 * bars' tab workspace. An object model wrapper assigned through OMWrapper drives the window: its
 * events open, close and refresh documents, and the delegates the window hands back let the
 * wrapper ask about open tables, unsaved state and the active query builder. _openedDocuments
 * tracks the open documents; each gets a Closing handler that removes it from the list, and code
 * that closes a document itself unhooks that handler first. Static state shared by all instances
 * (_mainWindows, three Windows hooks and handles such as EditHandle) lets the instance-less hook
 * callbacks route keys and mouse clicks to a window. The keyboard hook is installed by the first
 * window and removed when the last one closes, while the focus and mouse hooks follow project open
 * and close.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using AxXtremeCommandBars;
using DD.GUI.Dialogs;
using DD.GUI.Settings;
using XtremeCommandBars;
using XtremeSuiteControls;

namespace DD.GUI
{
    /// <summary>
    ///     Окно можеть содержать несколько описаний данных в древовидном представлении, либо вид в таблице нескольких
    ///     объектов описания данных.
    /// </summary>
    [ComVisible(false)]
    public partial class MainWindow : Form
    {
        #region Fields (17) 

        /// <summary>
        /// Every registered instance, in creation order; the static hook callbacks have no
        /// instance, so they reach windows only through this list, and the Tab handling looks only
        /// at its first entry.
        /// </summary>
        private static List<MainWindow> _mainWindows = new List<MainWindow>(2);
        private readonly ImageList _imageList;
        private COblectModelWrapper _OMWrapper;
        /// <summary>
        /// Document forms currently open here, searched by access path so a table is not opened
        /// twice; entries are removed by DDViewForm_Closing and by the close methods.
        /// </summary>
        private readonly List<DDViewForm> _openedDocuments = new List<DDViewForm>();
        private CommandBarsGlobalSettings _commandBarSettings = new CommandBarsGlobalSettingsClass();
        /// <summary>
        /// Holding the hook delegates in static fields keeps them alive while native code holds the
        /// hook procedure pointers; a collected delegate would leave the hook calling into freed
        /// code.
        /// </summary>
        private readonly static LowLevelKeyboardProc _proc = HookCallback;
        private static LowLevelKeyboardProc _procFocus = FocusHookCallback;
        private static LowLevelKeyboardProc _procMouse = MouseHookCallback;
        /// <summary>
        /// IntPtr.Zero means the hook is not installed; the install and remove code tests this
        /// before acting.
        /// </summary>
        private static IntPtr _hookID = IntPtr.Zero;
        private static IntPtr _focusHookID = IntPtr.Zero;
        private static IntPtr _mouseHookID = IntPtr.Zero;
        public Translations _transl;
        private DataSchemeForm _dgrCont;
        private TabWorkspace _workspace;
        private bool _needRedraw;
        private Settings.FrmDocumentSettings frmDocumentSettings;

        #endregion Fields 

        #region Constructors (2) 

        /// <summary>
        /// Adds the empty image, builds the designer components, turns on double-buffered user
        /// painting, runs the load routine, installs the shared keyboard hook if no window has yet
        /// and registers the window in _mainWindows.
        /// </summary>
        public MainWindow()
        {
            _imageList = new ImageList();
            _imageList.Images.Add(Properties.Resources.Empty);
            _commandBarSettings.License = "CommandBars Control Copyright (c) 2003-2011 Codejock Software\r\nPRODUCT-ID: Codejock.CommandBars.ActiveX.v15.1\r\nVALIDATE-CODE: XXX-XXX-XXX-XXX";

            InitializeComponent();

            SetStyle(ControlStyles.EnableNotifyMessage, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.ResizeRedraw, true);

            // Runs the menu and workspace setup now, so they exist as soon as the constructor
            // returns; the designer also wires this method to Load, so it runs again when the form
            // first loads.
            mainFor_OnLoad(this, null);
            // The keyboard hook is shared by all windows and is installed only by the first one.
            if (_hookID == IntPtr.Zero)
            {
                _hookID = SetHook(_proc);
            }
            _mainWindows.Add(this);
            // One settings object shared by every document opened through LoadNewDoc; its
            // DdSettings are filled from the wrapper when one is assigned.
            frmDocumentSettings = new DD.GUI.Settings.FrmDocumentSettings();
        }

        ~MainWindow()
        {
            _mainWindows.Remove(this);
        }

        #endregion Constructors 

        /// <summary>
        /// Null while no diagram is open; _dgrCont_Closed clears it when the diagram closes.
        /// </summary>
        public DataSchemeForm DataScheme
        {
            get { return _dgrCont; }
        }

        #region Properties (1) 

        /// <summary>
        ///     Объект, реализующий все операции с объектом описания данных.
        /// </summary>
        public COblectModelWrapper OMWrapper
        {
            get { return _OMWrapper; }
            // Detaches the handlers and callbacks from the old wrapper before attaching to the new
            // one, so a replaced wrapper stops calling into this window; assigning null only
            // detaches.
            set
            {
                if (_OMWrapper != null)
                {
                    _OMWrapper.EntryRemoved -= OMW_OnEntryRemoved;
                    _OMWrapper.BeforeEntryRemove -= _OMWrapper_BeforeEntryRemove;
                    _OMWrapper.CloseProject -= _OMWrapper_CloseProject;
                    _OMWrapper.OpenProject -= _OMWrapper_OpenProject;
                    _OMWrapper.OpenItem -= _OMWrapper_OpenTable;
                    _OMWrapper.VQBModeChanged -= _OMWrapper_VQBModeChanged;
                    _OMWrapper.NewTabVQBClicked -= _OMWrapper_NewTabVQBClicked;
                    _OMWrapper.TabSwitched -= _OMWrapper_TabSwitched;
                    _OMWrapper.VQBEditModeChanged -= OMWrapper_VQBEditModeChanged;
                    _OMWrapper.RefreshEvent -= OMWrapper_Refresh;

                    _OMWrapper.OpenVQB = null;
                    _OMWrapper.IsTableOpenedInView = null;
                    _OMWrapper.SaveXmlForOpened = null;
                    _OMWrapper.CloseTableInDDView = null;
                    _OMWrapper.GetCurVQB = null;
                    _OMWrapper.GetFormState = null;
                }

                _OMWrapper = value;

                if (_OMWrapper != null)
                {
                    _OMWrapper.EntryRemoved += OMW_OnEntryRemoved;
                    _OMWrapper.BeforeEntryRemove += _OMWrapper_BeforeEntryRemove;
                    _OMWrapper.CloseProject += _OMWrapper_CloseProject;
                    _OMWrapper.OpenProject += _OMWrapper_OpenProject;
                    _OMWrapper.OpenItem += _OMWrapper_OpenTable;
                    _OMWrapper.VQBModeChanged += _OMWrapper_VQBModeChanged;
                    _OMWrapper.NewTabVQBClicked += _OMWrapper_NewTabVQBClicked;
                    _OMWrapper.TabSwitched += _OMWrapper_TabSwitched;
                    _OMWrapper.VQBEditModeChanged += OMWrapper_VQBEditModeChanged;
                    _OMWrapper.RefreshEvent += OMWrapper_Refresh;

                    // OpenDataRelationsDiagram needs these translations for its caption, so until
                    // a wrapper is set _transl stays null.
                    _transl = _OMWrapper.Translations;

                    // The wrapper calls back through these delegates to open query documents, ask
                    // whether tables are open or dirty and close them.
                    _OMWrapper.OpenVQB = OpenVQBContainer;
                    _OMWrapper.IsTableOpenedInView = IsTableOpened;
                    _OMWrapper.SaveXmlForOpened = SaveXmlForOpened;
                    _OMWrapper.CloseTableInDDView = CloseTable;
                    _OMWrapper.GetCurVQB = GetCurrentVQBHandler;
                    _OMWrapper.GetFormState = GetFormState;
                    _OMWrapper.IsTabEmpty = IsTabEmpty;
                    
                    // Documents hold this same settings object, so those already open also see the
                    // new wrapper's settings.
                    frmDocumentSettings.DdSettings = _OMWrapper.Settings;
                }
            }
        }

        #endregion Properties 

        #region Delegates and Events (2) 

        /// <summary>
        /// The wrapper asks this through IsTabEmpty; true only when no document and no diagram is
        /// open.
        /// </summary>
        public bool IsTabEmpty()
        {
            if (_openedDocuments.Count == 0 && _dgrCont == null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The new edit mode goes only to the active child and only when it is a document form; a
        /// diagram or no child ignores it.
        /// </summary>
        private void OMWrapper_VQBEditModeChanged(int newvalue)
        {
            if (ActiveMdiChild != null && ActiveMdiChild is DDViewForm)
            {
                DDViewForm child = ActiveMdiChild as DDViewForm;
                child.ChangeVQBEditMode(newvalue);
            }
        }

        private void OMWrapper_Refresh()
        {

            // Walks backward because CloseTable removes from _openedDocuments; with three
            // documents and the middle one gone from the model, index 1 is closed and the loop
            // continues at index 0 unaffected, while a forward index would skip the entry after
            // each removal.
            for (int i = _openedDocuments.Count - 1; i >= 0; i--)
            {
                DDViewForm child = _openedDocuments[i];
                // A document whose access path no longer resolves to an entry in the model is
                // closed.
                BaseEntry entry = OMWrapper.GetEntry(child.AccessPath);
                if (entry == null)
                {
                    CloseTable(child.AccessPath);
                }
            }
        }

        /// <summary>
        /// True as soon as one open document reports unsaved changes; false with none open.
        /// </summary>
        private bool GetFormState()
        {
            foreach (DDViewForm child in _openedDocuments)
            {
                if (child.IsDirty())
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Notification about switching tabs.
        /// </summary>
        /// <param name="isActive">Include any tab from the workspace.</param>
        private void _OMWrapper_TabSwitched(bool isActive)
        {
            // On activation every open document gets DDTabActivated; on deactivation nothing else
            // happens.
            _needRedraw = isActive;
            if (!isActive) return;
            foreach (DDViewForm child in _openedDocuments)
            {
                child.DDTabActivated();
            }
        }

        private void _OMWrapper_VQBModeChanged(bool useVQB)
        {
        }

        private void _OMWrapper_CloseProject(bool closeProject)
        {
            // Only a full project close unhooks the focus and mouse hooks; the keyboard hook
            // stays, since it belongs to the windows rather than the project. All documents and
            // the diagram are closed in either case.
            if (closeProject)
            {
                if (_focusHookID != IntPtr.Zero)
                {
                    IUser32.UnhookWindowsHookEx(_focusHookID);
                }
                if (_mouseHookID != IntPtr.Zero)
                {
                    IUser32.UnhookWindowsHookEx(_mouseHookID);
                }

                _focusHookID = IntPtr.Zero;
                _mouseHookID = IntPtr.Zero;
            }

            closeCurrentBase();
        }

        /// <summary>
        ///     Метод, вызывающийся при загрузке формы. Создает меню для окна.
        /// </summary>
        /// <param name="sender">Объект, вызвавший событие.</param>
        /// <param name="e">Параметры события.</param>
        private void mainFor_OnLoad(object sender, EventArgs e)
        {
            // The menu bar is hidden and cannot be closed, so commands come only through
            // CommandBars_Execute.
            axCommandBars.ActiveMenuBar.Visible = false;
            axCommandBars.ActiveMenuBar.Closeable = false;
            axCommandBars.ActiveMenuBar.EnableDocking(XTPToolBarFlags.xtpFlagStretched);
            axCommandBars.ActiveMenuBar.ModifyStyle(XTPCommandBarStyle.XTP_CBRS_GRIPPER, 0);
            axCommandBars.Icons = _ImageManager.Icons;

            // FindMDIClient finds the client that IsMdiContainer adds; the command bars use it to
            // show MDI children as tabs. If it returned null, reading Handle would throw.
            axCommandBars.SetMDIClient(FindMDIClient().Handle.ToInt32());
            axCommandBars.EnableCustomization(true);
            axCommandBars.Options.AlwaysShowFullMenus = false;
            addAccelerators();

            // Children appear as state-button tabs, newest at the left, with groups enabled;
            // MouseHookCallback hit-tests against this workspace.
            _workspace = axCommandBars.ShowTabWorkspace(true);
            _workspace.PaintManager.Appearance = XTPTabAppearanceStyle.xtpTabAppearanceStateButtons;
            _workspace.PaintManager.Color = XTPTabColorStyle.xtpTabColorWinNative;
            _workspace.PaintManager.ShowIcons = false;
            _workspace.PaintManager.BoldSelected = false;
            _workspace.NewTabPosition = XTPWorkspaceNewTabPosition.xtpWorkspaceNewTabLeftMost;
            _workspace.PaintManager.ClientFrame = XTPTabClientFrame.xtpTabFrameNone;

            TabManagerMargin btnMargin = _workspace.PaintManager.ButtonMargin;
            btnMargin.Bottom += 3;
            btnMargin = _workspace.PaintManager.ButtonMargin;
            btnMargin.Top += 3;
            _workspace.PaintManager.HeaderMargin.Bottom = 0;
            _workspace.PaintManager.HeaderMargin.Top = 0;
            _workspace.EnableGroups();
            _workspace.PaintManager.ShowTabs = true;
        }

        private void addAccelerators()
        {
        }

        /// <summary>
        ///     Поиск  MDI-клиент.
        /// </summary>
        private MdiClient FindMDIClient()
        {
            // The MDI client exists only because the designer sets IsMdiContainer; without it the
            // method returns null.
            for (int i = 0; i < Controls.Count; i++)
            {
                if (Controls[i] is MdiClient)
                {
                    return (MdiClient) Controls[i];
                }
            }
            return null;
        }

        private bool closeCurrentBase()
        {
            // Closes documents from the front, unhooking DDViewForm_Closing first so the close
            // does not also run that handler's removal and ApplyChanges.
            while (_openedDocuments.Count != 0)
            {
                int previousCount = _openedDocuments.Count;
                _openedDocuments[0].Closing -= DDViewForm_Closing;
                _openedDocuments[0].Close();
                // If Close left the count unchanged, the entry is removed by hand, so each pass
                // shrinks the list and the loop ends.
                if (previousCount == _openedDocuments.Count)
                {
                    _openedDocuments.Remove(_openedDocuments[0]);
                }
            }
            if (_dgrCont != null)
            {
                _dgrCont.Close();
            }
            _openedDocuments.Clear();
            // With everything closed, CheckDocsCount tells the wrapper that no tabs remain.
            CheckDocsCount();
            return true;
        }

        #endregion 

        #region Methods (24) 

        /// <summary>
        /// Dispatches command bar clicks by control id; id 150 opens the data relations diagram.
        /// </summary>
        private void CommandBars_Execute(object sender, _DCommandBarsEvents_ExecuteEvent e)
        {
            switch (e.control.Id)
            {
                case 150:
                    OpenDataRelationsDiagram();
                    break;
                case 100:
                    break;
                case 101:
                    break;
            }
        }

        /// <summary>
        ///     Обработчик закрытия диаграммы данных.
        /// </summary>
        /// <param name="sender">Объект, вызвавший событие.</param>
        /// <param name="e">Параметры события.</param>
        private void _dgrCont_Closed(object sender, EventArgs e)
        {
            // Clearing the field makes OpenDataRelationsDiagram build a fresh diagram next time
            // instead of activating a closed one, and makes IsTabEmpty and CheckDocsCount treat
            // the diagram as gone.
            _dgrCont = null;
        }

        public void selectTreeNode(List<string> accessPath)
        {
            // Asks the wrapper to select the object at accessPath, raised with this window as
            // sender.
            OMWrapper.FireSelectionChanged(this, accessPath, false, false);
        }

        /// <summary>
        ///     Метод, вызывающийся при открытии таблицы из дерева объектов.
        /// </summary>
        /// <param name="accessPath">Путь к открываемой таблице.</param>
        public void _OMWrapper_OpenTable(List<string> accessPath, bool force)
        {
            // Opens the document only when force is set; otherwise the notification is ignored.
            if (force)
            {
                LoadNewDoc(accessPath);
            }
        }

        /// <summary>
        ///     Метод, вызывающийся при закрытии таблицы.
        /// </summary>
        /// <param name="accessPath">Путь к закрываемой таблице.</param>
        /// <param name="bClose">Признак, определяющий, закрывается ли архив.</param>
        public void closeTable(List<string> accessPath, bool bClose)
        {
            // Removes the first document matching accessPath; the break straight after Remove
            // keeps the foreach from continuing over the changed list. With bClose the form is
            // also closed with its Closing handler unhooked, so no changes are applied; without it
            // the form stays open but is no longer tracked.
            foreach (DDViewForm child in _openedDocuments)
            {
                if (child.Corresponds(accessPath))
                {
                    _openedDocuments.Remove(child);
                    if (bClose)
                    {
                        child.Closing -= DDViewForm_Closing;
                        child.Close();
                    }
                    break;
                }
            }
        }

        private void LoadNewDoc(List<string> accessPath)
        {
            // A document already open for the path is brought forward instead of being opened
            // twice.
            foreach (DDViewForm child in _openedDocuments)
            {
                if (child.Corresponds(accessPath))
                {
                    child.Focus();
                    child.Activate();
                    return;
                }
            }
            // The new document is added to the list before it is shown, and its Closing handler
            // removes it again when the user closes it.
            DDViewForm doc = new DDViewForm(OMWrapper.GetProjectObject(), OMWrapper.DataDictionaryBase.Name, _OMWrapper, accessPath, this);
            _openedDocuments.Add(doc);
            doc.MdiParent = this;
            doc.OpenFrmDoc();
            doc.Location = new Point(0, 0);
            doc.Size = ClientSize;
            doc.Closing += DDViewForm_Closing;
            doc.Settings = frmDocumentSettings;
            doc.Show();
        }

        private void _OMWrapper_BeforeEntryRemove(object sender, DbObjectEventArgs accessPath)
        {
            if (accessPath == null)
                return;

            // Only entries of the current base are handled.
            if (accessPath == null || !_OMWrapper.BaseIsCurrent(accessPath.BaseName))
                return;

            List<string> ourAccessPath = new List<string>(accessPath.AccessPath);

            // Only three-element paths close a document; entries at other depths leave open
            // documents alone.
            if (ourAccessPath.Count == 3)
                closeTable(ourAccessPath, true);
        }

        private void OMW_OnEntryRemoved(List<string> accessPath, string baseEntry)
        {
            if (!_OMWrapper.BaseIsCurrent(baseEntry))
            {
                return;
            }
        }

        /// <summary>
        /// Notification to move forward or backward through the tabs with a query.
        /// </summary>
        /// <param name="direction">The direction of movement through the tabs.</param>
        private void _OMWrapper_NewTabVQBClicked(int direction)
        {
            // The direction goes to the active document's SelectNextTab; nothing happens when the
            // diagram or no child is active.
            if (ActiveMdiChild != null && ActiveMdiChild is DDViewForm)
            {
                DDViewForm child = ActiveMdiChild as DDViewForm;
                child.SelectNextTab(direction);
            }
        }

        /// <summary>
        ///     Обработка закрытия окна.
        /// </summary>
        /// <param name="sender">Объект, вызвавший событие.</param>
        /// <param name="e">Параметры события.</param>
        private void MainWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closes all documents and the diagram before unregistering the window from the shared
            // list.
            if (!closeCurrentBase())
            {
                e.Cancel = true;
                return;
            }
            // Removes this window from the shared list. The shared keyboard hook is removed when the
            // last window closes.
            _mainWindows.Remove(this);
            if (_mainWindows.Count == 0 && _hookID != IntPtr.Zero)
            {
                IUser32.UnhookWindowsHookEx(_hookID);
                _hookID = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Move to another tab WorkSpace.
        /// </summary>
        /// <param name="forward"></param>
        public void MoveTab(bool forward)
        {
            if (MdiChildren.Length == 0)
                return;

            // Starts from the active child's index, or 0 if no child matches; MdiChildren includes
            // the diagram as well as documents.
            int i = 0;
            for (int j = 0; j < MdiChildren.Length; j++)
            {
                if (ReferenceEquals(MdiChildren[j], ActiveMdiChild))
                {
                    i = j;
                    break;
                }
            }

            // Steps one place with wraparound: with three children, forward from index 2 goes to
            // 0, backward from 0 goes to 2, forward from 0 goes to 1.
            if (forward)
            {
                if (i == MdiChildren.Length - 1)
                {
                    i = 0;
                }
                else
                {
                    i++;
                }
            }
            else
            {
                if (i == 0)
                {
                    i = MdiChildren.Length - 1;
                }
                else
                {
                    i--;
                }
            }

            MdiChildren[i].Activate();
        }

        /// <summary>
        ///     Close active sheet.
        /// </summary>
        public void CloseActiveTab()
        {
            // Closes whatever child is active, document or diagram; a document's close goes
            // through DDViewForm_Closing, which applies its changes.
            if (ActiveMdiChild != null)
                ActiveMdiChild.Close();
        }

        /// <summary>
        ///     Открытие диаграммы данных.
        /// </summary>
        public void OpenDataRelationsDiagram()
        {
            // At most one diagram per window: an open one is only activated. The caption needs
            // _transl, so a wrapper must be set first.
            if (_dgrCont == null)
            {
                _dgrCont = new DataSchemeForm(_OMWrapper, _transl) {MdiParent = this};
                _dgrCont.Text = _transl.GetString("DATA_SCHEME_FORM_CAPTION").ToString();
                _dgrCont.Show();
                // The Closed handler clears _dgrCont so the diagram can be opened again.
                _dgrCont.Closed += _dgrCont_Closed;
            }
            else
            {
                _dgrCont.Activate();
            }
        }

        public Form OpenVQBContainer(List<string> accessP)
        {
            // Works on a copy so the caller's list is not changed; a four-element path is trimmed
            // to three, so [a, b, c, d] matches the same document as [a, b, c].
            List<string> accessPath = new List<string>(accessP);
            if (accessPath.Count == 4)
                accessPath.RemoveAt(accessPath.Count - 1);

            foreach (DDViewForm child in _openedDocuments)
            {
                // An existing document for the path is focused and returned instead of opening a
                // second one.
                if (child.Corresponds(accessPath))
                {
                    child.Focus();
                    return child;
                }
            }

            DDViewForm doc = new DDViewForm(OMWrapper.GetProjectObject(), OMWrapper.DataDictionaryBase.Name, OMWrapper, accessPath, this);
            _openedDocuments.Add(doc);
            doc.MdiParent = this;
            // The new document opens in query mode rather than through OpenFrmDoc.
            doc.OpenVQB();
            doc.Closing += DDViewForm_Closing;
            doc.Location = new Point(0, 0);
            doc.Size = ClientSize;
            doc.Show();

            // A query builder that reports a new query has its changes applied right after
            // showing.
            if (doc.IsVQB && doc.VQB.IsNew)
                doc.ApplyChanges(false);

            return doc;
        }

        private void DDViewForm_Closing(object sender, CancelEventArgs e)
        {
            // Runs when the user or CloseActiveTab closes a document: drops it from the list by
            // path match, applies its changes, and detaches itself so it runs at most once for
            // that form.
            if (sender is DDViewForm)
            {
                DDViewForm doc = (DDViewForm)sender;
                foreach (DDViewForm child in _openedDocuments)
                {
                    if (child.Corresponds(doc.AccessPath))
                    {
                        _openedDocuments.Remove(child);
                        break;
                    }
                }
                doc.ApplyChanges(false);
                doc.Closing -= DDViewForm_Closing; 
            }
        }

        private bool IsTableOpened(List<string> accessPath)
        {
            // True only for a three-element path whose document is in query mode with its builder
            // visible; any other length is false.
            if (accessPath.Count == 3)
            {
                foreach (DDViewForm child in _openedDocuments)
                {
                    if (child.Corresponds(accessPath) && child.IsVQB && child.IsVQBVisible)
                        return true;
                }
            }
            return false;
        }

        private void SaveXmlForOpened(List<string> accessPath)
        {
            // Sends the query XML of the matching open query document to the wrapper; with no
            // match, or another path length, nothing is sent.
            if (accessPath.Count == 3)
            {
                foreach (DDViewForm child in _openedDocuments)
                {
                    if (child.Corresponds(accessPath) && child.IsVQB)
                    {
                        VQBContainerForm vqb = child.VQB;
                        OMWrapper.SetNewQueryXml(vqb.AccessPath, vqb.XmlVQB);
                        return;
                    }
                }
            }
        }

        public void SetChanges()
        {
            // Applies pending changes of every open document, with false as ApplyChange passes
            // true only for the active one.
            foreach (DDViewForm child in _openedDocuments)
            {
                child.ApplyChanges(false);
            }
        }

        private static IntPtr SetHook(LowLevelKeyboardProc proc)
        {
            // The Process and ProcessModule are disposed on return; without a main module no hook
            // is installed and IntPtr.Zero is returned.
            using (Process curProcess = Process.GetCurrentProcess())
            using (ProcessModule curModule = curProcess.MainModule)
            {
                if (curModule != null)
                {
                    // Hook type 13 with thread id 0, so the hook is not bound to one thread; the
                    // main module's handle is passed as the hook module.
                    return IUser32.SetWindowsHookEx(13, proc, IUser32.GetModuleHandle(curModule.ModuleName), 0);
                }
            }
            return IntPtr.Zero;
        }

        private static IntPtr SetFocusHook(LowLevelKeyboardProc proc)
        {
            using (Process curProcess = Process.GetCurrentProcess())
            using (ProcessModule curModule = curProcess.MainModule)
            {
                if (curModule != null)
                {
                    // Hook type 5, limited to the calling thread through its id, so only this UI
                    // thread's windows are seen; FocusHookCallback checks HCBT_SETFOCUS codes from
                    // it.
                    return IUser32.SetWindowsHookEx(
                      5, proc,
                      IUser32.GetModuleHandle(curModule.ModuleName),
                      (uint)AppDomain.GetCurrentThreadId());
                }
            }
            return IntPtr.Zero;
        }

        private static IntPtr SetMouseHook(LowLevelKeyboardProc proc)
        {
            using (Process curProcess = Process.GetCurrentProcess())
            using (ProcessModule curModule = curProcess.MainModule)
            {
                if (curModule != null)
                {
                    // Hook type 7 on the calling thread; it reuses the keyboard delegate type,
                    // since the callback signature is the same.
                    return IUser32.SetWindowsHookEx(
                      7, proc,
                      IUser32.GetModuleHandle(curModule.ModuleName),
                      (uint)AppDomain.GetCurrentThreadId());
                }
            }
            return IntPtr.Zero;
        }


        /// <summary>
        /// Window that receives the forwarded keys; while it is 0 the keyboard hook passes every
        /// key on untouched.
        /// </summary>
        public static int EditHandle;
        public static bool FixHK;
        /// <summary>
        /// Set true before each arrow or Enter key is forwarded; the key is swallowed only if
        /// something clears it while SendKeyClick runs.
        /// </summary>
        public static bool SendMsg;
        /// <summary>
        /// Acts only on key-down with EditHandle set. Alt or Win combinations, Shift with anything
        /// but Tab, Insert or Delete, and Ctrl with anything but C, V, X, Z or Insert go to the
        /// next hook unchanged. Returning 1 swallows the key; every path that breaks out of the
        /// switch passes it on. Example: Ctrl+V is forwarded to EditHandle and still passed on,
        /// while Ctrl+F is passed on at once.
        /// </summary>
        private static IntPtr HookCallback(int nCode, IntPtr wParam, IntPtr lParam)
        {
            Keys key;
        

            if (nCode >= 0 && wParam == (IntPtr)IUser32.WM_KEYDOWN && EditHandle != 0)
            {
                // The first 32 bits of the hook data hold the virtual-key code.
                int vKey = Marshal.ReadInt32(lParam);

                // Cleared on each key-down that gets this far, so it stays true only after a Tab.
                frmDocument.TabPressed = false;

                // The high bit of GetKeyState is set while the key is held down.
                bool alt = (IUser32.GetKeyState((int)Keys.Menu) & 0x8000) != 0;
                bool shift = (IUser32.GetKeyState((int)Keys.ShiftKey) & 0x8000) != 0;
                bool ctrl = (IUser32.GetKeyState((int)Keys.ControlKey) & 0x8000) != 0;
                bool win = ((IUser32.GetKeyState((int)Keys.LWin) & 0x8000) != 0 || (IUser32.GetKeyState((int)Keys.RWin) & 0x8000) != 0);
                if (alt || win || (shift && vKey != (int)Keys.Tab && vKey != (int)Keys.Insert && vKey != (int)Keys.Delete) ||
                    (ctrl && vKey != (int)Keys.C && vKey != (int)Keys.V && vKey != (int)Keys.Insert && vKey != (int)Keys.X && vKey != (int)Keys.Z))
                {
                    return IUser32.CallNextHookEx(_hookID, nCode, wParam, lParam);
                }
                switch (key = (Keys)vKey)
                {
                    case Keys.Up:
                        SendMsg = true;
                        SendKeyClick(EditHandle, (int)Keys.Up, 1);
                        if (SendMsg)
                            break;
                        return new IntPtr(1);
                    case Keys.Down:
                        SendMsg = true;
                        SendKeyClick(EditHandle, (int)Keys.Down, 1);
                        if (SendMsg)
                            break;
                        return new IntPtr(1);
                    case Keys.Left:
                        SendMsg = true;
                        SendKeyClick(EditHandle, (int)Keys.Left, 1);
                        if (SendMsg)
                            break;
                        return new IntPtr(1);
                    case Keys.Right:
                        SendMsg = true;
                        SendKeyClick(EditHandle, (int)Keys.Right, 1);
                        if (SendMsg)
                            break;
                        return new IntPtr(1);
                    case Keys.Enter:
                        SendMsg = true;
                        SendKeyClick(EditHandle, (int)Keys.Enter, 1);
                        if (SendMsg)
                            break;
                        return new IntPtr(1);
                    case Keys.Tab:
                        // Tab looks only in the first registered window for a document that holds
                        // focus. If one does, the key is swallowed; when its property panel is the
                        // active control and reports the Tab handled, focus moves to the report
                        // control. With no focused document Tab is passed on.
                        Logger.Log(String.Format("MainWindow::before TabPressed; Focused wind: 0x{0:X8}", IUser32.GetFocus()));
                        frmDocument.TabPressed = true;

                        // Шаг 1. Получаем доступ к главному окну
                        if (_mainWindows.Count > 0)
                        {
                            DD.GUI.MainWindow mainWnd = _mainWindows[0];
                    
                            // Шаг 2. Получаем доступ к открытой в данный момент форме DDViewForm.
                            DDViewForm ddvFormActive = null;
                            foreach (DDViewForm form in mainWnd._openedDocuments)
                            {
                                if (form.ContainsFocus)
                                {
                                    ddvFormActive = form;
                                    break;
                                }
                            }

                            if (ddvFormActive != null)
                            {
                                // Шаг 3. Проверяем, чей сейчас фокус ввода: PropertyPanel? 
                                if (ddvFormActive.Frm.ActiveControl == ddvFormActive.Frm.PropertiesDlg)
                                {
                                    // Шаг 4. Передать событие в PropertyPanel. Если событие обработано, то
                                    if (ddvFormActive.Frm.PropertiesDlg.NotifyTabPressed())
                                    {
                                        // Шаг 5. Устанавливаем фокус ввода в ReportControl
                                        ddvFormActive.Frm.ReportControl.Select();
                                    }
                                }

                                Logger.Log(String.Format("MainWindow::after TabPressed; Focused wind: 0x{0:X8}", IUser32.GetFocus()));
                                return new IntPtr(1);
                            }
                        }
                        break;
                    case Keys.C:
                    case Keys.V:
                    case Keys.X:
                    case Keys.Z: //clipboard copy, paste, cut
                        // Forwards the original lParam, while the arrow, Enter, Insert and Delete
                        // forwards send 1.
                        SendKeyClick(EditHandle, vKey, unchecked((long)lParam));
                        break;
                    default:
                        // Ctrl+Insert is forwarded as C and Shift+Delete as Delete; Shift+Insert
                        // is not forwarded. All of them still go on to the next hook.
                        if (vKey == (int)Keys.Insert)
                        {
                            if (ctrl)
                            {
                                //send ctrl + inst
                                SendKeyClick(EditHandle, (int)Keys.C, 1);
                            }
                        }
                        else
                        {
                            if (shift && vKey == (int)Keys.Delete)
                            {
                                SendKeyClick(EditHandle, (int)Keys.Delete, 1);
                            }
                        }
                        break;
                }
            }

            return IUser32.CallNextHookEx(_hookID, nCode, wParam, lParam);
        }


        /// <summary>
        /// Sends message id 2000 with the key code and lParam to the handle, but only if it is
        /// still a window; any exception is swallowed, so a failed send is silent.
        /// SendNotifyMessage does not wait when the window belongs to another thread.
        /// </summary>
        public static void SendKeyClick(int iHandle, int vKey, long lParam)
        {
            try
            {
                if (!IUser32.IsWindow(iHandle))
                    return;

                IUser32.SendNotifyMessage(iHandle, 2000, vKey, lParam);
            }
            catch (Exception)
            {
            }
        }



        //Hook for a FOCUS.
        public static int ParentHwnd;
        private static IntPtr FocusHookCallback(int nCode, IntPtr wParam, IntPtr lParam)
        {
            // On a focus change, returning 1 stops focus from moving to ParentHwnd or to the
            // wrapper's tree window, whose handle arrives in wParam; every other event goes to the
            // next hook.
            if (nCode >= 0)
            {
                if (IUser32.HCBT_SETFOCUS == nCode)
                {
                    //меняли фокус.
                    if (ParentHwnd == (int)wParam)
                    {
                        return new IntPtr(1); //forbid, box has the focus already (it will be delayed otherwise)
                    }

                    if (COblectModelWrapper.TreeHandle == (int)wParam)
                    {
                        return new IntPtr(1);
                    }
                }
            }

            return IUser32.CallNextHookEx(_focusHookID, nCode, wParam, lParam);
        }

        public static int PropertyGridHandle;
        public static int PropertyControlHandle;
        private static IntPtr MouseHookCallback(int nCode, IntPtr wParam, IntPtr lParam)
        {
            if (nCode >= 0)
            {
                // On a middle-button release, finds the window whose tab workspace lies under the
                // cursor and closes the document whose tab was hit.
                if ((int)wParam == 520) // WM_MBUTTONUP
                {
                    //tabs.
                    DD.GUI.MainWindow mainFor = null;
                    Point pMouse = Cursor.Position;

                    foreach (var mw in _mainWindows)
                    {
                        if (IUser32.IsOverWindow(pMouse, (IntPtr)mw._workspace.hWnd))
                        {
                            mainFor = mw;
                            break;
                        }
                    }

                    if ((mainFor != null) && (mainFor._workspace != null))
                    {
                        // HitTest takes client coordinates, so the screen position is converted
                        // for the window found.
                        pMouse = mainFor.PointToClient(pMouse);
                        TabControlItem item = mainFor._workspace.HitTest(pMouse.X, pMouse.Y);

                        if (item != null)
                        {
                            foreach (DDViewForm form in mainFor._openedDocuments)
                            {
                                if ((IntPtr) item.Handle == form.Handle)
                                {
                                    // Closing goes through DDViewForm_Closing, which drops the
                                    // document and applies its changes.
                                    form.Close();
                                    break;
                                }
                            }
                        }

                    }

                }
            }

            return IUser32.CallNextHookEx(_mouseHookID, nCode, wParam, lParam);
        }

        private void _OMWrapper_OpenProject()
        {
            // The guards keep a repeated OpenProject from installing second hooks; the handles are
            // static, so there is one set across all windows.
            if (_focusHookID == IntPtr.Zero)
            {
                _focusHookID = SetFocusHook(_procFocus);
            }
            if (_mouseHookID == IntPtr.Zero)
            {
                _mouseHookID = SetMouseHook(_procMouse);
            }
        }

        private void CloseTable(List<string> accessPath)
        {
            // Unlike closeTable, always applies the document's changes and closes it; unhooking
            // DDViewForm_Closing first makes the changes apply once and keeps that handler from
            // searching the list again.
            foreach (DDViewForm child in _openedDocuments)
            {
                if (child.Corresponds(accessPath))
                {
                    _openedDocuments.Remove(child);
                    child.Closing -= DDViewForm_Closing;
                    child.ApplyChanges(false);
                    child.Close();
                    break;
                }
            }
        }

        /// <summary>
        /// The wrapper reads the active query builder's control through this; null when the active
        /// child is not a document or has no builder.
        /// </summary>
        private object GetCurrentVQBHandler()
        {
            if (ActiveMdiChild != null && ActiveMdiChild is DDViewForm)
            {
                DDViewForm child = ActiveMdiChild as DDViewForm;
                VQBContainerForm vqb = child.VQB;
                if (vqb != null)
                {
                    return vqb.GetVQBAx();
                }
            }
            return null;
        }

        private void MainWindow_MdiChildActivate(object sender, EventArgs e)
        {
            // Syncs wrapper state to the new child, so a wrapper must be set: a document sets
            // query mode and edit mode and enables the ribbon button; a diagram turns query mode
            // off and disables the button; no active child turns query mode off and may report
            // that all tabs closed.
            if (ActiveMdiChild != null && ActiveMdiChild is DDViewForm)
            {
                DDViewForm child = ActiveMdiChild as DDViewForm;
                child.ActivateControl();
                OMWrapper.UseVQBMode = child.IsQuery;
                OMWrapper.IsRibbonButtonEnabled = true;
                OMWrapper.VQBEditMode = child.VQBMode;
                
            }
            else
            {
                OMWrapper.UseVQBMode = false;

                if (ActiveMdiChild != null && ActiveMdiChild is DataSchemeForm)
                {
                    OMWrapper.IsRibbonButtonEnabled = false;
                }

                if (ActiveMdiChild == null)
                {
                    CheckDocsCount();
                }

            }
        }

        public void ApplyFocus()
        {
            // Moves input focus into the active document's control; other children are ignored.
            if (ActiveMdiChild != null && ActiveMdiChild is DDViewForm)
            {
                DDViewForm child = ActiveMdiChild as DDViewForm;
                child.ActivateControl();
            }
        }

        /// <summary>
        /// Focused window handle inside the active document, or 0 when the active child is not a
        /// document.
        /// </summary>
        public int GetFocusedWnd()
        {
            if (ActiveMdiChild != null && ActiveMdiChild is DDViewForm)
            {
                DDViewForm child = ActiveMdiChild as DDViewForm;
                return child.GetFocusedHWND();
            }
            else
                return 0;
        }

        public bool IsDataSchemeOpened()
        {
            if (_dgrCont != null)
                return true;
            return false;
        }

        public void CloseDataScheme()
        {
            // Closing runs _dgrCont_Closed, which clears the field so IsDataSchemeOpened turns
            // false.
            if (_dgrCont != null)
            {
                _dgrCont.Close();
            }
        }

        private void CheckDocsCount()
        {
            // Fires only when both the form list and the diagram are empty, and a wrapper is still
            // set (the host takes it away before closing the window).
            if (_openedDocuments.Count == 0 && _dgrCont == null && _OMWrapper != null)
            {
                _OMWrapper.FireAllTabsClosed();
            }
        }

        public void ApplyChange()
        {
            // Applies only the active document's changes, with true, while SetChanges applies
            // every document's with false.
            if (ActiveMdiChild != null && ActiveMdiChild is DDViewForm)
            {
                DDViewForm child = ActiveMdiChild as DDViewForm;
                child.ApplyChanges(true);
            }
        }
        #endregion 
    }
}
