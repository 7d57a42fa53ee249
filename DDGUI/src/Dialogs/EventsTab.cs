/*
 * A user control for editing the action lists attached to one element's events. On the left, a
 * tree groups event nodes under server and client nodes, with action nodes under each event. On
 * the right, the selected action's parameters appear either in a property grid or, for code
 * actions, in a code editor. Initialize must run first: it stores the object model wrapper, builds
 * the toolbar and calls ChangeField. ChangeField clones the event definitions, adds the actions
 * stored in the entry's XML and builds the tree. Edits change DDAction objects in memory and set a
 * modified flag; ApplyChanges serializes them back to the entry. While the control has focus it
 * puts its own handle in the shared MainWindow.EditHandle, and Destroy restores the earlier
 * handle.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using XtremePropertyGrid;

namespace DD.GUI.Dialogs
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class EventsTab : UserControl
    {
        #region Constants
        /// <summary>
        /// Tree node keys. FillNode looks up and reuses the server and client group nodes by these
        /// keys, and OpenHelp uses them to tell group nodes apart. INPUT_NODE_NAME is used only
        /// when a root node is shown.
        /// </summary>
        private const string INPUT_NODE_NAME = "InputNode";
        private const string CLIENT_NODE_NAME = "client";
        private const string SERVER_NODE_NAME = "server";

        /// <summary>
        /// These IDs serve both as icon IDs and as toolbar control IDs, and axCommandBars1_Execute
        /// switches on them. TRANSPARENT_ID has an icon but no button.
        /// </summary>
        private const int ADD_ID = 100;
        private const int DELETE_ID = 101;
        private const int MOVE_UP_ID = 102;
        private const int MOVE_DOWN_ID = 103;
        private const int TRANSPARENT_ID = 104;

        #endregion

        #region Fields

        /// <summary>
        /// The single grid category that holds every parameter item of the selected action.
        /// ClearGrid empties it and DisplayActionParameters refills it.
        /// </summary>
        public PropertyGridItem _gridCategory;
        /// <summary>
        /// The events XML stored on the entry for the edited property, read in ChangeField. It is
        /// null when nothing is stored, and then LoadActions adds nothing.
        /// </summary>
        private XmlNode _xmlInputControlEvents = null;
        /// <summary>
        /// The working copy of the available events, keyed by event name. Actions are added to
        /// these copies, and EventsToXml serializes them.
        /// </summary>
        private Dictionary<string, DDEvent> _inputEvents = null;
        private COblectModelWrapper _OMWrapper = null;
        /// <summary>
        /// The path to the edited element in the object model. A four-element path picks
        /// per-control events and reads the control type from the entry; any other length derives
        /// the control name from the property name.
        /// </summary>
        private List<string> _accessPath = null;
        private BaseEntry _entry = null;
        private bool _useRoot = false;
        private string _propertyName = null;
        private string _controlPropertyName = null;
        /// <summary>
        /// Set by every edit: code saved, an action added, removed or moved, or a parameter
        /// changed. ApplyChanges and Cancel use it to decide whether to prompt before writing.
        /// </summary>
        private bool _dataModifyed = false;
        /// <summary>
        /// Set only while MoveNode rearranges nodes, so the AfterSelect handler and
        /// DisplayActionParameters do nothing during the move.
        /// </summary>
        private bool _lockEvents = false;
        private string _inputControl = "TextBox";
        /// <summary>
        /// The tree depth of action nodes. It starts at 3 for the layout with a root node;
        /// Initialize lowers it to 2 because no root is shown. That gives groups at level 0, events
        /// at level 1 and actions at level 2.
        /// </summary>
        private int ACTION_LEVEL = 3;
        private XtremeCommandBars.CommandBar _toolBar;
        private XtremeCommandBars.CommandBarControl btnAdd;
        private XtremeCommandBars.CommandBarControl btnDelete;
        private XtremeCommandBars.CommandBarControl btnMoveDown;
        private XtremeCommandBars.CommandBarControl btnMoveUp;
        private CCPROJECTLib.ICCProject _project;
        private readonly PropertyGridGlobalSettings _gridGlobalSettings;
        private readonly XtremeCommandBars.CommandBarsGlobalSettings _commandBarsSettings;
        public bool HelpButtonUsed = false;
        /// <summary>
        /// The MainWindow.EditHandle value captured at construction. Destroy puts it back.
        /// </summary>
        private int _oldHandle;
        
        /// <summary>
        /// Maps each parameter key to its grid item for the action currently shown. The
        /// ValueChanged handler indexes it for every parameter, so it must stay in step with the
        /// grid; ClearGrid empties both.
        /// </summary>
        private Dictionary<string, PropertyGridItem> _items = new Dictionary<string, PropertyGridItem>();
        private IContainer components;
        private TreeView _treeView;
        private Splitter _splitter;
        private AxXtremePropertyGrid.AxPropertyGrid _propertyGrid;
        private ContextMenuStrip _contextMenuStrip;
        private ToolStripMenuItem _mnuItemAddAction;
        private ContextMenuStrip _cmnuAction;
        private ToolStripMenuItem _mnuItemRemoveAction;
        private Panel panel1;
        private AxXtremeCommandBars.AxCommandBars axCommandBars1;
        private AxXtremeCommandBars.AxImageManager axImageManager1;
        private CodeEditorController _axCCEditor;

        #endregion

        #region Constructors

        /// <summary>
        /// The global settings objects are created and licensed before InitializeComponent creates
        /// the grid and command bar controls. The parameter category is then created at once,
        /// because EndAdding and DisplayActionParameters use _gridCategory without a null check.
        /// </summary>
        public EventsTab()
        {
            _gridGlobalSettings = new XtremePropertyGrid.PropertyGridGlobalSettings();
            _commandBarsSettings = new XtremeCommandBars.CommandBarsGlobalSettings();

            // Saved now so that Destroy can restore it after the focus handlers have replaced it.
            _oldHandle = MainWindow.EditHandle;

            // Code licensing for ActiveX Controls
            _gridGlobalSettings.License =
                "Property Grid Control Copyright (c) 2003-2011 Codejock Software\r\n" +
                "PRODUCT-ID: Codejock.PropertyGrid.ActiveX.v15.1\r\n" +
                "VALIDATE-CODE: <PROPERTY-GRID-LICENSE-CODE>";

            _commandBarsSettings.License =
                "CommandBars Control Copyright (c) 2003-2011 Codejock Software\r\n" +
                "PRODUCT-ID: Codejock.CommandBars.ActiveX.v15.1\r\n" +
                "VALIDATE-CODE: <COMMAND-BARS-LICENSE-CODE>";

            // _gridCategory is always null at this point; ClearGrid repeats the same guard.
            InitializeComponent();
            if (_gridCategory == null)
                _gridCategory = _propertyGrid.AddCategory("parameters");
            
            // Allow Control processes Notify Messages
            SetStyle(ControlStyles.EnableNotifyMessage, true);
        }

        #endregion

        public string ControlName
        {
            get { return _inputControl; }
        }

        #region Interface Methods

        /// <summary>
        /// The order matters here. _controlPropertyName, _propertyName and _OMWrapper must be set
        /// before ChangeField, which reads all three. The toolbar buttons must exist before any
        /// tree selection calls HideShowButtons.
        /// </summary>
        public void Initialize(COblectModelWrapper oblectModelWrapper, List<string> accessPath, string propertyName, string controlPropertyName)
        {
            // Both ActiveX families take their visual theme from the wrapper's theme path.
            _commandBarsSettings.ResourceFile = oblectModelWrapper.ThemeStylePath;
            _gridGlobalSettings.ResourceFile = oblectModelWrapper.ThemeStylePath;

            // With _useRoot false, ACTION_LEVEL drops from 3 to 2 because events sit directly
            // under the top-level server and client nodes.
            _useRoot = false;
            // if _useRoot == false then we need a special ACTION_LEVEL value
            if (!_useRoot)
                ACTION_LEVEL--;

            _propertyName = propertyName;
            _controlPropertyName = controlPropertyName;

            _OMWrapper = oblectModelWrapper;
            _accessPath = new List<string>(accessPath);

            // Makes the empty category visible and sets the grid's sort and help-pane state before
            // any content is loaded.
            EndAdding();

            // Both GotFocus and Enter claim MainWindow.EditHandle for this control, so whichever
            // event fires first routes edit commands here.
            GotFocus += new EventHandler(PropertiesControl_GotFocus);
            
            Enter += new EventHandler(PropertiesControl_Enter);

            ChangeField(_accessPath);

            _mnuItemAddAction.Text = _OMWrapper.Translations.GetString("CM_ADD_ACTION");
            _mnuItemRemoveAction.Text = _OMWrapper.Translations.GetString("CM_REMOVE_ACTION");

            // The project object supplies the code editor and, later, the directory for file
            // pickers and the help viewer used by OpenHelp.
            _project = (CCPROJECTLib.ICCProject)_OMWrapper.GetProjectObject();
            _axCCEditor.SetCodeCharge(_project);
            _axCCEditor.Visible = false;

            // The default menu bar is hidden and a fixed, non-customizable toolbar is docked
            // across the top instead.
            axCommandBars1.ActiveMenuBar.Visible = false;
            _toolBar = axCommandBars1.Add("Standard", XtremeCommandBars.XTPBarPosition.xtpBarTop);
            _toolBar.EnableDocking(XtremeCommandBars.XTPToolBarFlags.xtpFlagStretched);
            _toolBar.ShowExpandButton = false;
            _toolBar.ShowGripper = false;
            _toolBar.Customizable = false;
            _toolBar.Closeable = false;

            // The icons are registered under the same IDs as the buttons added below, so each
            // button matches its picture by ID.
            axCommandBars1.Icons = axImageManager1.Icons;

            axCommandBars1.Options.IconsWithShadow = false;
            axCommandBars1.Icons.AddIcon(DD.GUI.Properties.Resources.Add.Handle.ToInt32(), ADD_ID, XtremeCommandBars.XTPImageState.xtpImageNormal);
            axCommandBars1.Icons.AddIcon(DD.GUI.Properties.Resources.Exclude.Handle.ToInt32(), DELETE_ID, XtremeCommandBars.XTPImageState.xtpImageNormal);
            axCommandBars1.Icons.AddIcon(DD.GUI.Properties.Resources.MoveUp.Handle.ToInt32(), MOVE_UP_ID, XtremeCommandBars.XTPImageState.xtpImageNormal);
            axCommandBars1.Icons.AddIcon(DD.GUI.Properties.Resources.MoveDown.Handle.ToInt32(), MOVE_DOWN_ID, XtremeCommandBars.XTPImageState.xtpImageNormal);
            axCommandBars1.Icons.AddIcon(DD.GUI.Properties.Resources.transparent.Handle.ToInt32(), TRANSPARENT_ID, XtremeCommandBars.XTPImageState.xtpImageNormal);

            // The description text goes into each button's Parameter.
            btnAdd = AddButton(_toolBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton, ADD_ID, _OMWrapper.Translations.GetString("EVENTS_TOOLBAR_ADD_ACTION"), false, _OMWrapper.Translations.GetString("EVENTS_TOOLBAR_ADD_ACTION_DESCRIPTION"));
            btnDelete = AddButton(_toolBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton, DELETE_ID, _OMWrapper.Translations.GetString("EVENTS_TOOLBAR_DELETE_ACTION"), false, _OMWrapper.Translations.GetString("EVENTS_TOOLBAR_DELETE_ACTION_DESCRIPTION"));
            btnMoveUp = AddButton(_toolBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton, MOVE_UP_ID, _OMWrapper.Translations.GetString("EVENTS_TOOLBAR_MOVE_UP_ACTION"), false, _OMWrapper.Translations.GetString("EVENTS_TOOLBAR_MOVE_UP_ACTION_DESCRIPTION"));
            btnMoveDown = AddButton(_toolBar.Controls, XtremeCommandBars.XTPControlType.xtpControlButton, MOVE_DOWN_ID, _OMWrapper.Translations.GetString("EVENTS_TOOLBAR_MOVE_DOWN_ACTION"), false, _OMWrapper.Translations.GetString("EVENTS_TOOLBAR_MOVE_DOWN_ACTION_DESCRIPTION"));

            _axCCEditor.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// The native window handle of the property grid, taken from the ActiveX control.
        /// </summary>
        public int PropertyGridHWND
        {
            get
            {
                return _propertyGrid.hWnd;
            }
        }


        /// <summary>
        /// Restores the edit handle saved by the constructor. Dispose calls it, so it also runs on
        /// teardown.
        /// </summary>
        public void Destroy()
        {
            MainWindow.EditHandle = _oldHandle;
        }

        /// <summary>
        /// Any entry into the control makes MainWindow.EditHandle point at this control's window.
        /// </summary>
        private void PropertiesControl_Enter(object sender, EventArgs e)
        {
            MainWindow.EditHandle = Handle.ToInt32();
        }

        private void PropertiesControl_GotFocus(object sender, EventArgs e)
        {
            MainWindow.EditHandle = Handle.ToInt32();
        }

        #endregion


        #region Initializing Methods

        /// <summary>
        /// Adds a toolbar control that cannot be moved, storing DescriptionText in its Parameter.
        /// The -1 argument is passed through to Controls.Add.
        /// </summary>
        private XtremeCommandBars.CommandBarControl AddButton(XtremeCommandBars.CommandBarControls Controls, XtremeCommandBars.XTPControlType ControlType, int Id, string Caption, bool BeginGroup, string DescriptionText)
        {
            XtremeCommandBars.CommandBarControl result = Controls.Add(ControlType, Id, Caption, -1, false);
            result.BeginGroup = BeginGroup;
            result.Flags = XtremeCommandBars.XTPControlFlags.xtpFlagNoMovable;
            result.Parameter = DescriptionText;
            return result;
        }
        #endregion

        #region Actions Methods

        /// <summary>
        /// Creates the dictionary lazily on first use and then keeps reusing the same instance.
        /// </summary>
        private void InitCollections(string inputControl, bool appendOnly)
        {
            if (_inputEvents == null)
                _inputEvents = new Dictionary<string, DDEvent>();

            InitCollection(inputControl, _inputEvents, appendOnly);
        }

        /// <summary>
        /// Brings the collection in line with the events defined for the control. A four-element
        /// path asks for a single control's events; otherwise the multi-event lookup uses the
        /// _inputControl field, which ChangeField has already set to the same name. With
        /// appendOnly, events that no longer exist are dropped and existing ones keep their
        /// actions. Without it, everything is rebuilt. In both cases missing events are added as
        /// clones, so actions never land on the parser's own objects.
        /// </summary>
        private void InitCollection(string control, Dictionary<string, DDEvent> collection, bool appendOnly)
        {
            Dictionary<string, DDEvent> temp = _accessPath.Count == 4 ? SchemaXMLParser.GetEventByContolName(control) : SchemaXMLParser.GetMultiEventByContolNames(_inputControl);

            if (appendOnly)
            {
                // Keys are collected first because removing from a Dictionary while enumerating it
                // throws InvalidOperationException.
                List<string> keysToRemove = new List<string>();

                // Remove Events
                foreach (KeyValuePair<string, DDEvent> pair in collection)
                {
                    if (!temp.ContainsKey(pair.Key))
                    {
                        // Remove this event from the collection
                        keysToRemove.Add(pair.Key);
                    }
                }
                foreach (string item in keysToRemove)
                {
                    collection.Remove(item);
                }
            }
            else
            {
                collection.Clear();
            }

            foreach (KeyValuePair<string, DDEvent> pair in temp)
            {
                if (!collection.ContainsKey(pair.Key))
                {
                    // Add a copy of this event into the collection
                    collection.Add(pair.Key, pair.Value.Clone());
                }
            }
        }

        /// <summary>
        /// Rebuilds the tree from scratch. The caption with the control name appears only when a
        /// root node is used.
        /// </summary>
        private void FillTree()
        {
            _treeView.Nodes.Clear();

            FillTree(INPUT_NODE_NAME, _OMWrapper.Translations.GetString("INPUT_CONTROL_NODE_CAPTION").GetParametrizedString(new string[] { _inputControl }), _inputEvents);

            _treeView.ExpandAll();
        }

        /// <summary>
        /// With _useRoot an extra root node holds the groups, which pushes every level down by one.
        /// Otherwise the groups sit at the top level.
        /// </summary>
        private void FillTree(string rootNodeKey, string rootNodeText, Dictionary<string, DDEvent> events)
        {
            TreeNodeCollection rootNodes;

            if (_useRoot)
                rootNodes = _treeView.Nodes.Add(rootNodeKey, rootNodeText).Nodes;
            else
                rootNodes = _treeView.Nodes;

            FillNode(rootNodes, events);
        }

        /// <summary>
        /// With no existing nodes this falls back to a full build. Otherwise it keeps the existing
        /// group nodes and FillNode replaces only their children, so group order stays stable
        /// across ChangeField calls.
        /// </summary>
        private void RefreshTree()
        {
            if (_treeView.Nodes.Count == 0)
            {
                FillTree();
            }
            else
            {
                int index = 0;

                TreeNodeCollection rootNodes = _treeView.Nodes;
                if (_useRoot)
                {
                    TreeNode inputNode = _treeView.Nodes[index];
                    inputNode.Name = INPUT_NODE_NAME;
                    inputNode.Text = _OMWrapper.Translations.GetString("INPUT_CONTROL_NODE_CAPTION").GetParametrizedString(new string[] { _inputControl });
                    rootNodes = inputNode.Nodes;
                }

                FillNode(rootNodes, _inputEvents);
                _treeView.ExpandAll();
            }
        }

        /// <summary>
        /// Events whose Type is "Client" go under the client node; every other type goes under the
        /// server node. Group nodes are found by key or created, and their children are always
        /// cleared and rebuilt. A group left empty is removed or never added. For example, if every
        /// event is a client event, only the client node is shown.
        /// </summary>
        private void FillNode(TreeNodeCollection rootNodes, Dictionary<string, DDEvent> events)
        {
            TreeNode serverNode;
            TreeNode clientNode;
            if (rootNodes.ContainsKey(SERVER_NODE_NAME))
                serverNode = rootNodes[SERVER_NODE_NAME];
            else
                serverNode = new TreeNode(_OMWrapper.Translations.GetString("SERVER_NODE_CAPTION"));
            serverNode.Name = SERVER_NODE_NAME;
            serverNode.Nodes.Clear();

            if (rootNodes.ContainsKey(CLIENT_NODE_NAME))
                clientNode = rootNodes[CLIENT_NODE_NAME];
            else
                clientNode = new TreeNode(_OMWrapper.Translations.GetString("CLIENT_NODE_CAPTION"));
            clientNode.Name = CLIENT_NODE_NAME;
            clientNode.Nodes.Clear();

            foreach (KeyValuePair<string, DDEvent> pair in events)
            {
                TreeNode action;
                if (pair.Value.Type == "Client")
                    action = clientNode.Nodes.Add(pair.Value.Name, pair.Value.Caption);
                else
                    action = serverNode.Nodes.Add(pair.Value.Name, pair.Value.Caption);
                // Event nodes carry their DDEvent and action nodes carry their DDAction in Tag.
                // Selection, help, move and remove all depend on these Tag types.
                action.Tag = pair.Value;
                action.ContextMenuStrip = _contextMenuStrip;

                foreach (DDAction act in pair.Value.Actions)
                {
                    // Action nodes are keyed by the action's Id as text and captioned with its
                    // Name.
                    TreeNode subAction = action.Nodes.Add(act.Id.ToString(), act.Name);
                    subAction.Tag = act;
                    subAction.ContextMenuStrip = _cmnuAction;
                }
            }

            // A newly created group is appended after any existing one, so a server node created
            // while a client node already exists appears below it.
            if (serverNode.Nodes.Count == 0)
            {
                if (rootNodes.ContainsKey(SERVER_NODE_NAME))
                    rootNodes.Remove(serverNode);
            }
            else
                if (!rootNodes.ContainsKey(SERVER_NODE_NAME))
                    rootNodes.Add(serverNode);

            if (clientNode.Nodes.Count == 0)
            {
                if (rootNodes.ContainsKey(CLIENT_NODE_NAME))
                    rootNodes.Remove(clientNode);
            }
            else
                if (!rootNodes.ContainsKey(CLIENT_NODE_NAME))
                    rootNodes.Add(clientNode);
        }

        private void LoadActions()
        {
            LoadActions(_xmlInputControlEvents, _inputEvents);
        }

        /// <summary>
        /// Each child element is matched to a known event through its "name" attribute.
        /// GetNamedItem returns null when that attribute is missing, so every child must carry it.
        /// Elements naming events that are not defined for the control are skipped, along with
        /// their actions. Actions are appended in document order, which sets their order both in
        /// the tree and in later saves.
        /// </summary>
        private void LoadActions(XmlNode eventsNode, Dictionary<string, DDEvent> eventsCol)
        {
            if (eventsNode == null)
                return;

            foreach (XmlNode eventNode in eventsNode.ChildNodes)
            {
                if (eventsCol.ContainsKey(eventNode.Attributes.GetNamedItem("name").Value))
                {
                    DDEvent temp = eventsCol[eventNode.Attributes.GetNamedItem("name").Value];
                    XmlNodeList nodeActions = eventNode.SelectNodes("Actions/Action");
                    if (nodeActions != null)
                    {
                        // Add actions to the event
                        foreach (XmlNode actionNode in nodeActions)
                        {
                            DDAction action = new DDAction();

                            foreach (XmlAttribute attribute in actionNode.Attributes)
                            {
                                // The three known attributes fill fixed fields; every other
                                // attribute becomes a parameter value, and the first occurrence of
                                // a name wins.
                                switch( attribute.Name )
                                {
                                    case "actionName":
                                        {
                                            action.Name = attribute.Value;
                                            break;
                                        }
                                    case "actionCategory":
                                        {
                                            action.Category = attribute.Value;
                                            break;
                                        }
                                    case "id":
                                        {
                                            String value = attribute.Value;
                                            // int.Parse throws FormatException on a non-numeric
                                            // id, which aborts loading of the remaining actions.
                                            action.Id = int.Parse(value);
                                            break;
                                        }
                                    default:
                                        {
                                            if (!action.ParameterValues.ContainsKey(attribute.Name))
                                                action.ParameterValues.Add(attribute.Name, attribute.Value);
                                            break;
                                        }
                                }

                            }

                            // The action's metadata is filled in from the wrapper only after its
                            // stored attributes are read. That metadata includes the edit control
                            // and the code field used on the next line.
                            _OMWrapper.SetNewActionParams(action, temp.Type);
                            // Stored code is HTML-encoded in the XML and is decoded here once, so
                            // the editor shows plain text.
                            if (action.EditControl == "code" && action.ParameterValues.ContainsKey(action.CodeField))
                                action.ParameterValues[action.CodeField] = ID.ConvertFromHTML(action.ParameterValues[action.CodeField]);

                            // Add action to the event
                            temp.Actions.Add(action);

                        }
                    }
                }
            }


        }

        /// <summary>
        /// Clears the right pane, then shows either the code editor or the parameter grid for the
        /// selected action. A null argument falls back to the tree's selection. Nodes above action
        /// level only clear the pane; for example, with ACTION_LEVEL 2, selecting an event at level
        /// 1 leaves the grid empty.
        /// </summary>
        private void DisplayActionParameters(TreeNode selectedNode)
        {
            if (_lockEvents)
                return;

            // ClearGrid saves pending code before the editor is cleaned, so edits to the previous
            // action are kept before the pane changes.
            ClearGrid();


            if (selectedNode == null)
            {
                if (_treeView.SelectedNode == null)
                    return;
                selectedNode = _treeView.SelectedNode;
            }

            if (selectedNode.Level < ACTION_LEVEL)
                return;

            TreeNode selectedEventNode = selectedNode.Parent;
            if (selectedEventNode == null || !(selectedEventNode.Tag is DDEvent))
                return;

            DDEvent ownerEvent = (DDEvent)selectedEventNode.Tag;

            DDAction selectedAction = (DDAction)selectedNode.Tag;

            // Get Parameters of the current action
            Dictionary<string, DDActionParameter> _actionParams = _OMWrapper.GetActionParams(selectedAction, ownerEvent.Type);
            if (_actionParams == null)
                return;
            
            SaveCustomCode();
            // For code actions the grid is hidden and the editor is bound to the action through
            // TagAction, which SaveCustomCode later uses to write the text back. The editor is
            // enabled only when the action's parameters include its code field.
            if (selectedAction.EditControl == "code")
            {
                _propertyGrid.Visible = false;
                _axCCEditor.Visible = true;
                _axCCEditor.Enabled = _actionParams.ContainsKey(selectedAction.CodeField);
                _axCCEditor.SelectCodeEditor(selectedAction);
                if (selectedAction.ParameterValues.ContainsKey(selectedAction.CodeField))
                {
                    _axCCEditor.CodeText = selectedAction.ParameterValues[selectedAction.CodeField];
                }
                else
                {
                    _axCCEditor.CodeText = "";
                }
                _axCCEditor.TagAction = selectedAction;
                return;
            }

            _propertyGrid.Visible = true;

            _axCCEditor.Visible = false;
            _propertyGrid.PropertySort = XtremePropertyGrid.PropertySort.xtpSortCategorized;
            _gridCategory.Hidden = true;
            _axCCEditor.Clean();

            // Works out each parameter's value. A missing key is added with the default, and a
            // null value is replaced by the default; otherwise the stored value is shown. For
            // example, a parameter with default "1" and no stored entry is shown as "1" and
            // written into ParameterValues. That guarantees ValueChanged can later read every key.
            foreach (KeyValuePair<string, DDActionParameter> parameterPair in _actionParams)
            {
                // Get default value for parameter
                string value = parameterPair.Value.DefaultValue;


                if (!selectedAction.ParameterValues.ContainsKey(parameterPair.Key))
                {
                    selectedAction.ParameterValues.Add(parameterPair.Key, value);
                }
                else
                    if (selectedAction.ParameterValues[parameterPair.Key] == null)
                        selectedAction.ParameterValues[parameterPair.Key] = value;
                    else
                        value = selectedAction.ParameterValues[parameterPair.Key];

                bool boolean = parameterPair.Value.IsBoolean;
                bool comboBox = parameterPair.Value.HasComboBox;
                bool button = parameterPair.Value.HasButton;

                PropertyItemType gridItemType = PropertyItemType.xtpItemTypeText;
                if (boolean)
                    gridItemType = PropertyItemType.xtpItemTypeBool;
                PropertyGridItem activeGridItem;

                // Grouped parameters go under a group item, found by caption or created once per
                // display. The group item's Flags are set to 0, and the group is kept expanded.
                if (!string.IsNullOrEmpty(parameterPair.Value.Group))
                {
                    PropertyGridItem groupItem = _propertyGrid.FindItem(parameterPair.Value.Group);
                    if (groupItem == null)
                    {
                        groupItem = _gridCategory.AddChildItem(PropertyItemType.xtpItemTypeText, parameterPair.Value.Group, "");
                        groupItem.Flags = 0;
                    }
                    activeGridItem = groupItem.AddChildItem(gridItemType, parameterPair.Value.Caption, value);
                    groupItem.Expanded = true;
                }
                else
                {
                    activeGridItem = _gridCategory.AddChildItem(gridItemType, parameterPair.Value.Caption, value);
                }

                // Boolean items ignore list settings. When a parameter has both a button and a
                // combo box, the expand button wins, and InplaceButtonDown then opens a file
                // picker for it.
                if (!boolean && (comboBox || button))
                {
                    activeGridItem.Flags = XtremePropertyGrid.PropertyItemFlags.xtpHasEdit
                                           | (button ? XtremePropertyGrid.PropertyItemFlags.xtpHasExpandButton : XtremePropertyGrid.PropertyItemFlags.xtpHasComboButton);
                    FillItemConstraints(selectedAction, parameterPair.Value, value, activeGridItem);

                    RefreshGridItemsState(selectedAction, parameterPair.Value, activeGridItem);

                    // FromListOnly restricts input to the constraint list; otherwise free text is
                    // allowed alongside it.
                    activeGridItem.ConstraintEdit = parameterPair.Value.FromListOnly;
                    activeGridItem.AutoComplete = true;
                }

                activeGridItem.Hidden = !parameterPair.Value.Visible;
                // The Tag holds the parameter key, which the ValueChanged handler uses to find the
                // value. Group items carry no Tag and so are ignored there.
                activeGridItem.Tag = parameterPair.Key;

              activeGridItem.Description = parameterPair.Value.Description;

                _items.Add(parameterPair.Key, activeGridItem);
            }

            // Makes the category visible again and switches to unsorted order once all items
            // exist.
            EndAdding();
        }

        /// <summary>
        /// Fills an item's drop-down list from the parameter's list source. A list that is not
        /// strict starts with a blank entry so that the value can be cleared.
        /// </summary>
        private void FillItemConstraints(DDAction selectedAction, DDActionParameter actionParameter, string value, PropertyGridItem item)
        {
            if (!actionParameter.FromListOnly)
            {
                item.Constraints.Add(" ", "");
            }
            // Lookups use the parent element: a path longer than three elements loses its last
            // element, so [a,b,c,d] becomes [a,b,c].
            List<string> newAccessPath = new List<string>(_accessPath);
            if (newAccessPath.Count > 3)
                newAccessPath.RemoveAt(newAccessPath.Count - 1);

            string source = actionParameter.DDListSource;
            // A conditional source is resolved against the action's current XML, so the list can
            // change when other parameters change.
            if (source == "ddCondition")
            {
                source = actionParameter.GetListSource(selectedAction.ToXml());
            }

            switch (source)
            {
                // No list is built here; file parameters are chosen through the expand button.
                case "OpenFileDialog":
                    {
                        break;
                    }
                case "ddXPathQuery":
                    {
                        BaseEntry entry = _OMWrapper.GetEntry(newAccessPath);
                        if (entry == null)
                            return;
                        XmlNodeList nodes = entry.GetNodes(actionParameter.DDXPathQuery);
                        if (nodes == null)
                            return;
                        // Each node's name attribute, normalised, serves as both the display text
                        // and the value.
                        foreach (XmlNode node in nodes)
                        {
                            string s = node.Attributes.GetNamedItem("name", "").Value;
                            item.Constraints.Add(_OMWrapper.NormaliseName(s, false), _OMWrapper.NormaliseName(s, false));
                        }
                        break;
                    }
                case "XPathQuery":
                    {
                        List<string> names = _OMWrapper.GetChildNames(newAccessPath);

                        foreach (string name in names)
                        {
                            item.Constraints.Add(_OMWrapper.NormaliseName(name, false), _OMWrapper.NormaliseName(name, false));
                        }
                        break;
                    }
                case "TableName":
                    {
                        // Offers only the table at path index 2, so the path needs at least three
                        // elements.
                        item.Constraints.Add(_OMWrapper.NormaliseName(_accessPath[2], false), _OMWrapper.NormaliseName(_accessPath[2], false));
                        break;
                    }
                case "ddXSL":
                    {
                        RefreshXSLConstrains(selectedAction, actionParameter, value, item);


                        break;
                    }
                default:
                    {
                        // Source names without a special case are looked up as a type. A value is
                        // offered if it has no filter, if the source is the HTML charsets list, or
                        // if its filter mentions the parameter's data type.
                        TypeItem typeItem = TypesController.GetCCSType(source);
                        if (typeItem != null)
                        {
                            foreach (KeyValuePair<string, TypeValueItem> valueItem in typeItem.ListOfValues)
                            {
                                if (string.IsNullOrEmpty(valueItem.Value.Filter) || actionParameter.ListSource == "HTMLCharsets" || valueItem.Value.Filter.Contains(actionParameter.DataType))
                                    item.Constraints.Add(valueItem.Key, valueItem.Key);
                            }
                            // Shows the display name for the stored value rather than the raw
                            // value.
                            item.Value = typeItem.GetNameByValue(value);
                        }
                        break;
                    }
            }

        }

        /// <summary>
        /// Recomputed after every value change, because whether a parameter is editable can depend
        /// on the others.
        /// </summary>
        private void RefreshGridItemsState(DDAction selectedAction, DDActionParameter parameter, PropertyGridItem item)
        {
            XmlNode resultXml = selectedAction.ToXml();
            item.ReadOnly = !parameter.IsEnabled(resultXml);
        }

        /// <summary>
        /// Builds the list by running the parameter's XSL over the action's XML. Results are read
        /// from the first items element anywhere in the output, using each child's name and value
        /// attributes; children without a name are skipped. The TypeItem is stored on the action
        /// under the parameter name, so ValueChanged can map a chosen name back to its value. An
        /// empty XSL leaves the list untouched. Output that is not XML makes LoadXml throw.
        /// </summary>
        private void RefreshXSLConstrains(DDAction selectedAction, DDActionParameter parameter, string value, PropertyGridItem item)
        {
            if (!string.IsNullOrEmpty(parameter.XSL))
            {
                item.Constraints.Clear();

                string res = ID.ExecuteXSL(parameter.XSL, selectedAction.ToXml().OuterXml);
                XmlDocument xDoc = new XmlDocument();
                xDoc.LoadXml(res);
                XmlNode itemsNode = xDoc.SelectSingleNode("//items");
                if (itemsNode != null)
                {
                    // The old entry is removed first so that the Add at the end does not collide
                    // with it.
                    if (selectedAction.ParameterTypeItems.ContainsKey(parameter.Name))
                        selectedAction.ParameterTypeItems.Remove(parameter.Name);

                    TypeItem typeItem = new TypeItem();
                    foreach (XmlNode itemNode in itemsNode.ChildNodes)
                    {
                        TypeValueItem valueItem = new TypeValueItem();
                        if (itemNode.Attributes != null)
                            foreach (XmlNode attr in itemNode.Attributes)
                            {
                                switch (attr.Name)
                                {
                                    case "name":
                                        valueItem.Name = attr.Value;
                                        break;
                                    case "value":
                                        valueItem.Value = attr.Value;
                                        break;
                                }
                            }

                        if (!string.IsNullOrEmpty(valueItem.Name))
                            typeItem.ListOfValues.Add(valueItem.Name, valueItem);
                    }

                    // Fill Constraints on parameters
                    foreach (KeyValuePair<string, TypeValueItem> valueItem in typeItem.ListOfValues)
                    {
                        if (string.IsNullOrEmpty(valueItem.Value.Filter) || parameter.ListSource == "HTMLCharsets" || valueItem.Value.Filter.Contains(parameter.DataType))
                            item.Constraints.Add(valueItem.Key, valueItem.Key);
                    }

                    item.Value = typeItem.GetNameByValue(value);

                    selectedAction.ParameterTypeItems.Add(parameter.Name, typeItem);
                }
            }

        }

        /// <summary>
        /// SaveCustomCode must run before Clean, or the editor's text would be lost. Disabling the
        /// editor afterwards makes later SaveCustomCode calls do nothing until an action rebinds
        /// it.
        /// </summary>
        private void ClearGrid()
        {
            if (_gridCategory == null)
                _gridCategory = _propertyGrid.AddCategory("parameters");
            _gridCategory.Childs.Clear();
            SaveCustomCode();
            _axCCEditor.Clean();
            _axCCEditor.Enabled = false;
            _items.Clear();
        }

        /// <summary>
        /// Restores the grid's display state: no toolbar, help pane visible, no sorting, and the
        /// parameter category shown.
        /// </summary>
        public void EndAdding()
        {
            _propertyGrid.ToolBarVisible = false;
            _propertyGrid.PropertySort = XtremePropertyGrid.PropertySort.xtpSortNoSort;
            _propertyGrid.HelpVisible = true;
            _gridCategory.Hidden = false;
        }

        #endregion

        #region TreeView Events

        /// <summary>
        /// Skipped during MoveNode, which updates the buttons itself.
        /// </summary>
        private void _treeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (_lockEvents)
                return;
            HideShowButtons(e.Node);
            DisplayActionParameters(e.Node);
        }

        /// <summary>
        /// The argument sets Enabled; the button stays visible either way.
        /// </summary>
        private void UpdateAdd(bool visible)
        {
            btnAdd.Enabled = visible;
        }

        private void UpdateDelete(bool visible)
        {
            btnDelete.Enabled = visible;
        }

        private void UpdateMoveUp(bool visible)
        {
            btnMoveUp.Enabled = visible;
        }

        private void UpdateMoveDown(bool visible)
        {
            btnMoveDown.Enabled = visible;
        }

        /// <summary>
        /// Enables the toolbar buttons by node depth. With ACTION_LEVEL 2, group nodes at level 0
        /// disable everything, and event nodes at level 1 allow only Add. Action nodes allow Add
        /// and Delete, plus moves by position: in three actions the middle one can move both ways,
        /// the first only down and the last only up, and a single action cannot move.
        /// </summary>
        private void HideShowButtons(TreeNode node)
        {
            if (node == null || node.Level < ACTION_LEVEL - 1)
            {
                UpdateAdd(false);
                UpdateDelete(false);
                UpdateMoveDown(false);
                UpdateMoveUp(false);
                return;
            }

            if (node.Level == ACTION_LEVEL)
            {
                UpdateAdd(true);
                UpdateDelete(true);
                if (node.Parent.Nodes.Count == 1)
                {
                    UpdateMoveDown(false);
                    UpdateMoveUp(false);
                    return;
                }
                int index = node.Parent.Nodes.IndexOf(node);
                if (index == node.Parent.Nodes.Count - 1)
                {
                    UpdateMoveDown(false);
                    UpdateMoveUp(true);
                    return;
                }
                if (index == 0)
                {
                    UpdateMoveDown(true);
                    UpdateMoveUp(false);
                    return;
                }
                UpdateMoveDown(true);
                UpdateMoveUp(true);
                return;
            }

            if (node.Level == ACTION_LEVEL - 1)
            {
                UpdateAdd(true);
                UpdateDelete(false);
                UpdateMoveDown(false);
                UpdateMoveUp(false);
            }
        }

        /// <summary>
        /// Writes the editor's text into the bound code action, but only while the editor is
        /// visible and enabled. It marks the data modified only when the text differs or the code
        /// field was missing.
        /// </summary>
        private void SaveCustomCode()
        {
            if (_axCCEditor.Visible && _axCCEditor.Enabled && _axCCEditor.TagAction != null && _axCCEditor.TagAction is DDAction)
            {
                DDAction action = (DDAction)_axCCEditor.TagAction;
                if (action.EditControl == "code")
                {
                    if (action.ParameterValues.ContainsKey(action.CodeField))
                    {
                        if (action.ParameterValues[action.CodeField] != _axCCEditor.CodeText)
                        {
                            action.ParameterValues[action.CodeField] = _axCCEditor.CodeText;
                            _dataModifyed = true;
                        }
                    }
                    else
                    {
                        action.ParameterValues.Add(action.CodeField, _axCCEditor.CodeText);
                        _dataModifyed = true;
                    }
                }
            }
        }

        /// <summary>
        /// Pending code is flushed first because it may set the modified flag. Unmodified data is
        /// written only when ClearActions gets the user's confirmation; modified data is always
        /// written. When no event has actions, a null node is stored and the property is shown as
        /// "(not assigned)".
        /// </summary>
        public void ApplyChanges()
        {
            SaveCustomCode();

            if (!_dataModifyed)
            {
                if (ClearActions() == false)
                    return;
            }
            XmlNode eventsNode = EventsToXml(_inputEvents);

            _entry.SetEvent(ID.GetEventNameByPropertyName(_propertyName), eventsNode);
            _OMWrapper.ChangeProperty(_propertyName, _accessPath, eventsNode == null ? "(not assigned)" : "(assigned)");
            _OMWrapper.Modified = true;
        }

        /// <summary>
        /// Unmodified data goes through the same clear-and-confirm path as ApplyChanges and can
        /// still be written. Modified data is left unsaved, and the changes remain only in the
        /// in-memory collections.
        /// </summary>
        public void Cancel()
        {
            SaveCustomCode();
            if (!_dataModifyed)
            {
                if (ClearActions())
                {
                    XmlNode eventsNode = EventsToXml(_inputEvents);
                    _entry.SetEvent(ID.GetEventNameByPropertyName(_propertyName), eventsNode);
                    _OMWrapper.ChangeProperty(_propertyName, _accessPath, eventsNode == null ? "(not assigned)" : "(assigned)");
                    _OMWrapper.Modified = true;
                }
            }
        }

        /// <summary>
        /// Asks the user only when the current collection serializes to nothing while the entry
        /// still holds events; any other case returns false. For example, stored XML whose events
        /// are all unknown to the current control loads no actions. That produces null here against
        /// a non-empty stored node, so the user is prompted, and Yes clears them.
        /// </summary>
        private bool ClearActions()
        {
            XmlNode eventsNode = EventsToXml(_inputEvents);
            XmlNode oldEventsNode = _entry.GetEvent(ID.GetEventNameByPropertyName(_propertyName));
            if ((eventsNode == null || eventsNode.ChildNodes.Count == 0) && (oldEventsNode != null && oldEventsNode.ChildNodes.Count > 0))
            {
                DialogResult resultDialog = MessageBox.Show(_OMWrapper.Translations.GetString("EVENTS_CONFIG_DIALOG_CLEAN_ACTIONS_LIST_QUESTION"), _OMWrapper.Translations.GetString("EVENTS_CONFIG_DIALOG_CLEAN_ACTIONS_LIST_CAPTION"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (resultDialog == DialogResult.Yes)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Events without actions are left out. The result is the Events element, or null when no
        /// event has actions.
        /// </summary>
        private XmlNode EventsToXml(Dictionary<string, DDEvent> eventsCollection)
        {
            XmlDocument document = new XmlDocument();
            document.LoadXml("<Events></Events>");
            XmlNode eventsNode = document.FirstChild;
            foreach (KeyValuePair<string, DDEvent> eventPair in eventsCollection)
            {
                if (eventPair.Value.Actions.Count == 0)
                    continue;

                XmlNode eventNode = eventPair.Value.ToXml();
                if (eventNode != null)
                {
                    // ToXml builds the node in another document, and XmlNode.AppendChild rejects a
                    // node from a different document unless it is imported first.
                    eventNode = document.ImportNode(eventNode, true);
                    eventsNode.AppendChild(eventNode);
                }
            }

            if (eventsNode.ChildNodes.Count == 0)
                return null;

            return eventsNode;
        }

        /// <summary>
        /// Resets per-element state. With clearTree false the nodes are kept, so RefreshTree can
        /// reuse the group nodes.
        /// </summary>
        private void Clear( bool clearTree )
        {
            ClearGrid();
            _accessPath = null;
            _entry = null;
            _inputControl = "TextBox";
            
            if( clearTree )
                _treeView.Nodes.Clear();

            if (_inputEvents != null)
                _inputEvents.Clear();
        }

        /// <summary>
        /// Switches the editor to another element. A null path clears everything. Otherwise the
        /// control name comes from the entry's control property for four-element paths, defaulting
        /// to "TextBox". For other paths it comes from the property name, with the prefix stripped
        /// and the first letter capitalized, so "ddtableevents_grid" becomes "Grid". Events are
        /// then rebuilt, the stored actions loaded and the tree refreshed.
        /// </summary>
        public void ChangeField(List<string> accessPath)
        {
            if (accessPath == null)
            {
                Clear(true);
                return;
            }
            Clear(false);
            _accessPath = new List<string>(accessPath);
            _entry = _OMWrapper.GetEntry(_accessPath);
            _inputControl = "TextBox";
            if (_accessPath.Count == 4)
            {
                if (_entry.Properties.ContainsKey(_controlPropertyName) && _entry.Properties[_controlPropertyName].value != null)
                {
                    String str = _entry.Properties[_controlPropertyName].value.ToString();
                    _inputControl = str;
                }
            }
            else
            {
                _inputControl = _propertyName;
                if( _inputControl.IndexOf("ddtableevents_") != -1 )
                {
                    _inputControl = _inputControl.Remove(0, "ddtableevents_".Length);
                    _inputControl = Char.ToUpper(_inputControl[0]) + _inputControl.Substring(1); 
                }
            }

            InitCollections(_inputControl, false);

            _xmlInputControlEvents = _entry.GetEvent(ID.GetEventNameByPropertyName(_propertyName));

            LoadActions();

            RefreshTree();
        }

        /// <summary>
        /// Removes child nodes whose key is not in the events collection. If the selected node is
        /// among them, the grid is cleared so it does not show a removed action.
        /// </summary>
        private void ClearNodes(TreeNode parentNode, Dictionary<string, DDEvent> events)
        {
            bool exist = false;
            List<string> keysToRemove = new List<string>();
            foreach (TreeNode node in parentNode.Nodes)
            {
                if (!events.ContainsKey(node.Name))
                {
                    // Schedule to remove node
                    keysToRemove.Add(node.Name);

                    // Check if selected node has been removed
                    if (node.IsSelected)
                        exist = true;
                }
            }

            //remove nodes
            foreach (string key in keysToRemove)
                parentNode.Nodes.RemoveByKey(key);

            keysToRemove.Clear();

            if (exist)
                ClearGrid();
        }
        #endregion
        #region TreeView Mouse Events
        private void _mnuItemAddAction_Click(object sender, EventArgs e)
        {
            AddActionNode(_treeView.SelectedNode);
        }

        /// <summary>
        /// Accepts either an event node or an action node; for an action node, the new action goes
        /// to the parent event. The dialog fills newAction, which is kept only on OK with a
        /// non-empty name. Selecting the new node raises AfterSelect, so its parameters are shown
        /// at once.
        /// </summary>
        private void AddActionNode(TreeNode node)
        {
            if (node == null || node.Tag == null)
                return;
            TreeNode nodeEvent = node;
            if (node.Tag is DDAction)
            {
                nodeEvent = node.Parent;
                if (nodeEvent == null)
                    return;
            }

            if (!(nodeEvent.Tag is DDEvent))
                return;

            DDAction newAction = new DDAction();

            DDEvent ownerEvent = (DDEvent)nodeEvent.Tag;
            SelectActionDlg selActionDlg = new SelectActionDlg(_OMWrapper, ownerEvent.Type, newAction);
            DialogResult res = selActionDlg.ShowDialog();
            if (res == DialogResult.OK)
            {
                if (newAction != null && !string.IsNullOrEmpty(newAction.Name))
                {
                    _OMWrapper.SetNewActionParams(newAction, ownerEvent.Type);
                    ownerEvent.InsertNewAction(newAction);
                    TreeNode actionNode = nodeEvent.Nodes.Add(newAction.Id.ToString(), newAction.Name);
                    actionNode.Tag = newAction;
                    _treeView.SelectedNode = actionNode;
                    actionNode.ContextMenuStrip = _cmnuAction;
                    _dataModifyed = true;
                }
            }
        }

        /// <summary>
        /// A right-click moves the selection to the node under the cursor, because the context menu
        /// commands act on the selected node.
        /// </summary>
        private void _treeView_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                if (sender.Equals(_treeView))
                {
                    //get node at mouse position
                    TreeNode node = _treeView.GetNodeAt(e.Location);
                    if (node != null)
                    {
                        _treeView.SelectedNode = node;
                    }
                }
            }
        }

        private void _treeView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
                RemoveActionNode(_treeView.SelectedNode);
        }

        /// <summary>
        /// Only action-level nodes can be removed. The action is dropped from its event's list as
        /// well as from the tree, so both stay in step for EventsToXml.
        /// </summary>
        private void RemoveActionNode(TreeNode currentNode)
        {
            if (currentNode == null || currentNode.Level != ACTION_LEVEL)
                return;

            TreeNode nodeEvent = currentNode.Parent;
            if (nodeEvent == null || nodeEvent.Tag == null)
                return;

            DDEvent eventObject = (DDEvent)nodeEvent.Tag;

            DDAction eventAction = (DDAction)currentNode.Tag;
            eventObject.Actions.Remove(eventAction);
            nodeEvent.Nodes.Remove(currentNode);
            _dataModifyed = true;
        }

        private void _mnuItemRemoveAction_Click(object sender, EventArgs e)
        {
            RemoveActionNode(_treeView.SelectedNode);
        }
        # endregion
        #region PropertyGrid Events
        /// <summary>
        /// Items whose Tag is a parameter key update the selected action. Values picked from a list
        /// are mapped from display name back to stored value, through the type for that list source
        /// or, for XSL lists, through the TypeItem saved on the action. Every parameter is then
        /// refreshed, because lists and read-only states can depend on the changed value. This
        /// relies on _items and ParameterValues holding every parameter key, which
        /// DisplayActionParameters ensures.
        /// </summary>
        private void _propertyGrid_ValueChanged(object sender, AxXtremePropertyGrid._DPropertyGridEvents_ValueChangedEvent e)
        {
            if (e.item == null || e.item.Tag == null)
                return;

            if (e.item.Tag is string) // Update value
            {
                string caption = (string)e.item.Tag;
                if (_treeView.SelectedNode != null && _treeView.SelectedNode.Tag is DDAction)
                {
                    DDAction selectedAction = (DDAction)_treeView.SelectedNode.Tag;
                    string value = e.item.Value.ToString();

                    DDEvent ownerEvent = (DDEvent)_treeView.SelectedNode.Parent.Tag;
                    Dictionary<string, DDActionParameter> _actionParams = _OMWrapper.GetActionParams(selectedAction, ownerEvent.Type);

                    if (e.item.Constraints.Count > 0 && _actionParams.ContainsKey(caption))
                    {
                        string list = _actionParams[caption].DDListSource;
                        TypeItem type = null;
                        if (list != "ddXSL")
                        {
                            type = TypesController.GetCCSType(list);
                        }
                        else
                        {
                            if (selectedAction.ParameterTypeItems.ContainsKey(caption))
                                type = selectedAction.ParameterTypeItems[caption];
                        }
                        if (type != null)
                            value = type.GetValueByName(value);
                    }


                    if (selectedAction.ParameterValues.ContainsKey(caption))
                        selectedAction.ParameterValues[caption] = value;
                    else
                        selectedAction.ParameterValues.Add(caption, value);
                    // Refresh Values
                    foreach (KeyValuePair<string, DDActionParameter> parameterPair in _actionParams)
                    {
                        PerformRefreshing(selectedAction, parameterPair.Value, selectedAction.ParameterValues[parameterPair.Key], _items[parameterPair.Key]);
                    }
                    _dataModifyed = true;
                }
            }
        }

        /// <summary>
        /// Rebuilds only the lists that depend on other values, XSL and conditional ones, then
        /// recomputes the read-only state.
        /// </summary>
        private void PerformRefreshing(DDAction selectedAction, DDActionParameter parameter, string value, PropertyGridItem item)
        {
            if (parameter.DDListSource == "ddXSL")
                RefreshXSLConstrains(selectedAction, parameter, value, item);
            else
                if (parameter.DDListSource == "ddCondition")
                {
                    item.Constraints.Clear();
                    FillItemConstraints(selectedAction, parameter, value, item);
                }
            RefreshGridItemsState(selectedAction, parameter, item);
        }

        /// <summary>
        /// Only items with an expand button open the file picker. The chosen file must lie under
        /// the project directory and is stored relative to it: with directory "Site\" and file
        /// "Site\pages\a.html", the trailing slash is trimmed and "pages\a.html" is stored. The
        /// check uses a case-sensitive StartsWith. The ValueChanged handler is called directly so
        /// the usual update and refresh path runs.
        /// </summary>
        private void _propertyGrid_InplaceButtonDown(object sender, AxXtremePropertyGrid._DPropertyGridEvents_InplaceButtonDownEvent e)
        {
            if ((e.button.Item.Flags & XtremePropertyGrid.PropertyItemFlags.xtpHasExpandButton) != 0)
            {
                OpenFileDialog ofd = new OpenFileDialog();
                string directory = ((CCPROJECTLib.ICCProject)_project).directory.Path;
                ofd.Title = _OMWrapper.Translations.GetString("OPEN_PAGE_FILE_DLG_CAPTION");
                ofd.InitialDirectory = directory;
                ofd.Filter = _OMWrapper.Translations.GetString("OPEN_PAGE_FILE_MASK");

                DialogResult result = ofd.ShowDialog(this);
                if (result == DialogResult.OK)
                {
                    if (directory.EndsWith("\\"))
                        directory = directory.Substring(0, directory.Length - 1);
                    if (ofd.FileName.StartsWith(directory))
                    {
                        e.button.Item.Value = ofd.FileName.Substring(directory.Length).TrimStart('\\');
                        AxXtremePropertyGrid._DPropertyGridEvents_ValueChangedEvent arg = new AxXtremePropertyGrid._DPropertyGridEvents_ValueChangedEvent(e.button.Item);
                        _propertyGrid_ValueChanged(this, arg);
                    }
                    else
                        MessageBox.Show(_OMWrapper.Translations.GetString("ALERT_INVALID_FILE_WAS_SELECTED").GetParametrizedString(new string[] { ofd.FileName }), _OMWrapper.Translations.GetString("ALERT_INVALID_FILE_WAS_SELECTED_CAPTION"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

            }
        }

        #endregion
        #region ToolBarEvents
        private void btnMoveUp_Click()
        {
            MoveNode(-1);
        }

        /// <summary>
        /// Moves the selected action one place (-1 up, +1 down) in both the event's list and the
        /// tree. Events stay locked so that removing, reinserting and reselecting the node does not
        /// redisplay the grid. For example, actions [A,B,C] with B moving down become [A,C,B]. The
        /// buttons are refreshed here because AfterSelect was suppressed.
        /// </summary>
        private void MoveNode(int direction)
        {
            TreeNode currentNode = _treeView.SelectedNode;
            if (currentNode == null || currentNode.Level != ACTION_LEVEL)
                return;

            int index = currentNode.Parent.Nodes.IndexOf(currentNode);
            if ((direction == 1 && index == currentNode.Parent.Nodes.Count - 1)
                || (direction == -1 && index == 0))
                return;

            _lockEvents = true;
            int newIndex = index + direction;

            TreeNodeCollection collection = currentNode.Parent.Nodes;

            // Move Action in the event
            if (currentNode.Parent.Tag is DDEvent)
            {
                DDEvent eventObj = (DDEvent)currentNode.Parent.Tag;
                DDAction actionObject = (DDAction)currentNode.Tag;
                int index1 = eventObj.Actions.IndexOf(actionObject);
                int newIndex1 = index1 + direction;
                eventObj.Actions.RemoveAt(index1);
                eventObj.Actions.Insert(newIndex1, actionObject);
            }

            collection.RemoveAt(index);
            collection.Insert(newIndex, currentNode);
            _treeView.SelectedNode = currentNode;
            HideShowButtons(currentNode);
            _dataModifyed = true;
            _lockEvents = false;
        }

        private void btnMoveDown_Click()
        {
            MoveNode(1);
        }

        /// <summary>
        /// Dispatches toolbar clicks by the control ID given in AddButton.
        /// </summary>
        private void axCommandBars1_Execute(object sender, AxXtremeCommandBars._DCommandBarsEvents_ExecuteEvent e)
        {
            switch (e.control.Id)
            {
                case ADD_ID:
                    {
                        AddActionNode(_treeView.SelectedNode);
                        break;
                    }
                case DELETE_ID:
                    {
                        RemoveActionNode(_treeView.SelectedNode);
                        break;
                    }
                case MOVE_DOWN_ID:
                    {
                        btnMoveDown_Click();
                        break;
                    }
                case MOVE_UP_ID:
                    {
                        btnMoveUp_Click();
                        break;
                    }
            }
        }

        #endregion

        /// <summary>
        /// When the pane switches, the one being shown takes the size of the other, so both occupy
        /// the same area.
        /// </summary>
        private void _propertyGrid_VisibleChanged(object sender, EventArgs e)
        {
            if (_propertyGrid.Visible)
            {
                _propertyGrid.Size = _axCCEditor.Size;
            }
        }

        private void _axCCEditor_VisibleChanged(object sender, EventArgs e)
        {
            if (_axCCEditor.Visible)
            {
                _axCCEditor.Size = _propertyGrid.Size;
            }
        }

        /// <summary>
        /// When the help button was used, the node under the mouse cursor takes priority; otherwise
        /// the selected node is used.
        /// </summary>
        public void OpenHelp()
        {
            TreeNode _currentNode = null;
            if (HelpButtonUsed)
            {
                TreeViewHitTestInfo hitTest = _treeView.HitTest(_treeView.PointToClient(System.Windows.Forms.Control.MousePosition));
                _currentNode = hitTest.Node;
            }

            if (_currentNode == null)
                _currentNode = _treeView.SelectedNode;
            OpenHelp(_currentNode);
        }

        /// <summary>
        /// With no node, the general events page opens. Group nodes open the server or client
        /// overview, and other nodes without a Tag pass an empty string. Events and actions build a
        /// key from the event type: a "Server" event yields "ServerEvent" with the event name, and
        /// its actions yield "ServerAction" with the action name.
        /// </summary>
        private void OpenHelp(TreeNode node)
        {
            if (node == null)
            {
                _project.Application.ShowHelp("Components/Events/Overview.html");
                return;
            }

            if (node.Tag == null)
            {
                string str;
                string[] args = { "Overview" };
                if (node.Name == SERVER_NODE_NAME)
                    str = _OMWrapper.CCSTranslations.get_helpStringParam("ServerEvent", args);
                else
                    if (node.Name == CLIENT_NODE_NAME)
                        str = _OMWrapper.CCSTranslations.get_helpStringParam("ClientEvent", args);
                    else
                        str = "";
                _project.Application.ShowHelp(str);
                return;
            }
            if (node.Tag is DDEvent)
            {
                DDEvent eventItem = (DDEvent)node.Tag;
                string[] args = { eventItem.Name };
                string str = _OMWrapper.CCSTranslations.get_helpStringParam(eventItem.Type + "Event", args);
                _project.Application.ShowHelp(str);
                return;
            }

            if (node.Tag is DDAction)
            {
                DDEvent eventItem = (DDEvent)node.Parent.Tag;
                DDAction actionItem = (DDAction)node.Tag;
                string[] args = { actionItem.Name };
                string str = _OMWrapper.CCSTranslations.get_helpStringParam(eventItem.Type + "Action", args);
                _project.Application.ShowHelp(str);
            }
        }

        /// <summary>
        /// Handled only when the focused window is the editor's first child window. In that case
        /// the arrow key in WParam is sent to that window as WM_KEYDOWN with a repeat count of 1,
        /// after MainWindow.SendMsg is cleared.
        /// </summary>
        protected override void OnNotifyMessage(Message m)
        {
            if (m.Msg == 0x7d0)
            {
                uint res = ID.GetWindow(_axCCEditor.EditorHandle, API.GW_CHILD);
                uint focus = ID.GetFocus();
                if (focus == res)
                {
                    // Arrow keys
                    if (m.WParam == (IntPtr)37 || m.WParam == (IntPtr)38 || m.WParam == (IntPtr)39 || m.WParam == (IntPtr)40)
                    {
                        MainWindow.SendMsg = false;
                        ID.SendMessage((int)res, API.WM_KEYDOWN, (int)m.WParam, 1);
                    }
                }
            }

            base.OnNotifyMessage(m);
        }

        /// <summary>
        /// Double-clicking an event node adds an action to it; double-clicks on other nodes do
        /// nothing.
        /// </summary>
        private void _treeView_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Node.Tag is DDEvent)
                AddActionNode(e.Node);
        }

        /// <summary>
        /// Destroy runs first, so the shared edit handle is restored even when the control is
        /// disposed without an explicit call.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            Destroy();
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the child controls and wires their events. Docked controls are laid out from the
        /// last added to the first, so panel1 takes the top strip, then the tree the left side,
        /// then the splitter, and the grid fills the rest. The editor is anchored here and docked
        /// later in Initialize.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EventsTab));
            this._treeView = new System.Windows.Forms.TreeView();
            this._splitter = new System.Windows.Forms.Splitter();
            this._propertyGrid = new AxXtremePropertyGrid.AxPropertyGrid();
            this._contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._mnuItemAddAction = new System.Windows.Forms.ToolStripMenuItem();
            this._cmnuAction = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._mnuItemRemoveAction = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.axImageManager1 = new AxXtremeCommandBars.AxImageManager();
            this.axCommandBars1 = new AxXtremeCommandBars.AxCommandBars();
            this._axCCEditor = new DD.GUI.CodeEditorController();
            ((System.ComponentModel.ISupportInitialize)(this._propertyGrid)).BeginInit();
            this._contextMenuStrip.SuspendLayout();
            this._cmnuAction.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.axImageManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.axCommandBars1)).BeginInit();
            this.SuspendLayout();
            // 
            // _treeView
            // 
            this._treeView.Dock = System.Windows.Forms.DockStyle.Left;
            this._treeView.HideSelection = false;
            this._treeView.Location = new System.Drawing.Point(0, 27);
            this._treeView.Name = "_treeView";
            this._treeView.Size = new System.Drawing.Size(260, 365);
            this._treeView.TabIndex = 0;
            this._treeView.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this._treeView_NodeMouseDoubleClick);
            this._treeView.MouseClick += new System.Windows.Forms.MouseEventHandler(this._treeView_MouseClick);
            this._treeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this._treeView_AfterSelect);
            this._treeView.KeyDown += new System.Windows.Forms.KeyEventHandler(this._treeView_KeyDown);
            // 
            // _splitter
            // 
            this._splitter.Location = new System.Drawing.Point(260, 27);
            this._splitter.Name = "_splitter";
            this._splitter.Size = new System.Drawing.Size(3, 365);
            this._splitter.TabIndex = 1;
            this._splitter.TabStop = false;
            // 
            // _propertyGrid
            // 
            this._propertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._propertyGrid.Location = new System.Drawing.Point(263, 27);
            this._propertyGrid.Name = "_propertyGrid";
            this._propertyGrid.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("_propertyGrid.OcxState")));
            this._propertyGrid.Size = new System.Drawing.Size(603, 365);
            this._propertyGrid.TabIndex = 2;
            this._propertyGrid.ValueChanged += new AxXtremePropertyGrid._DPropertyGridEvents_ValueChangedEventHandler(this._propertyGrid_ValueChanged);
            this._propertyGrid.InplaceButtonDown += new AxXtremePropertyGrid._DPropertyGridEvents_InplaceButtonDownEventHandler(this._propertyGrid_InplaceButtonDown);
            this._propertyGrid.VisibleChanged += new System.EventHandler(this._propertyGrid_VisibleChanged);
            // 
            // _contextMenuStrip
            // 
            this._contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._mnuItemAddAction});
            this._contextMenuStrip.Name = "_contextMenuStrip";
            this._contextMenuStrip.Size = new System.Drawing.Size(138, 26);
            // 
            // _mnuItemAddAction
            // 
            this._mnuItemAddAction.Name = "_mnuItemAddAction";
            this._mnuItemAddAction.Size = new System.Drawing.Size(137, 22);
            this._mnuItemAddAction.Text = "Add Action";
            this._mnuItemAddAction.Click += new System.EventHandler(this._mnuItemAddAction_Click);
            // 
            // _cmnuAction
            // 
            this._cmnuAction.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._mnuItemRemoveAction});
            this._cmnuAction.Name = "_cmnuAction";
            this._cmnuAction.Size = new System.Drawing.Size(158, 26);
            // 
            // _mnuItemRemoveAction
            // 
            this._mnuItemRemoveAction.Name = "_mnuItemRemoveAction";
            this._mnuItemRemoveAction.Size = new System.Drawing.Size(157, 22);
            this._mnuItemRemoveAction.Text = "Remove Action";
            this._mnuItemRemoveAction.Click += new System.EventHandler(this._mnuItemRemoveAction_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.axImageManager1);
            this.panel1.Controls.Add(this.axCommandBars1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(866, 27);
            this.panel1.TabIndex = 3;
            // 
            // axImageManager1
            // 
            this.axImageManager1.Enabled = true;
            this.axImageManager1.Location = new System.Drawing.Point(275, 4);
            this.axImageManager1.Name = "axImageManager1";
            this.axImageManager1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axImageManager1.OcxState")));
            this.axImageManager1.Size = new System.Drawing.Size(24, 24);
            this.axImageManager1.TabIndex = 1;
            // 
            // axCommandBars1
            // 
            this.axCommandBars1.Enabled = true;
            this.axCommandBars1.Location = new System.Drawing.Point(4, 4);
            this.axCommandBars1.Margin = new System.Windows.Forms.Padding(0);
            this.axCommandBars1.Name = "axCommandBars1";
            this.axCommandBars1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axCommandBars1.OcxState")));
            this.axCommandBars1.Size = new System.Drawing.Size(24, 24);
            this.axCommandBars1.TabIndex = 0;
            this.axCommandBars1.Execute += new AxXtremeCommandBars._DCommandBarsEvents_ExecuteEventHandler(this.axCommandBars1_Execute);
            // 
            // _axCCEditor
            // 
            this._axCCEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._axCCEditor.Enabled = true;
            this._axCCEditor.Location = new System.Drawing.Point(263, 27);
            this._axCCEditor.Name = "_axCCEditor";
            this._axCCEditor.Size = new System.Drawing.Size(603, 365);
            this._axCCEditor.TabIndex = 4;
            this._axCCEditor.VisibleChanged += new System.EventHandler(this._axCCEditor_VisibleChanged);
            // 
            // EventsTab
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._propertyGrid);
            this.Controls.Add(this._axCCEditor);
            this.Controls.Add(this._splitter);
            this.Controls.Add(this._treeView);
            this.Controls.Add(this.panel1);
            this.Name = "EventsTab";
            this.Size = new System.Drawing.Size(866, 392);
            ((System.ComponentModel.ISupportInitialize)(this._propertyGrid)).EndInit();
            this._contextMenuStrip.ResumeLayout(false);
            this._cmnuAction.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.axImageManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.axCommandBars1)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
