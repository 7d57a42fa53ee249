/*
 * Shows one data-dictionary field's properties for one category (group) in an ActiveX property
 * grid, and writes the user's edits back through the object-model wrapper. Call init first; it
 * stores the wrapper and subscribes to its events. Then setData picks the entry and field from an
 * access path, displayData builds one grid item for each field definition in the category, and
 * updateData refreshes values, choice lists and visibility on those items. Grid edits go to the
 * wrapper through onValueChanged_PropertyGrig as ChangeProperty or RenameEntry calls. Wrapper
 * events (attribute change, rename, removal, table refresh, selection) come back to refresh items.
 * _items, _controlProperties, _accessPath, _filedName and _entry are shared by all of these
 * methods, and deinit, which Dispose calls, removes the subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using XtremePropertyGrid;
using AxXtremePropertyGrid;
using DD.GUI.CcsOM;



namespace DD.GUI
{
    using Item = XtremePropertyGrid.PropertyGridItem;

    /// <summary>
    /// One instance edits one category of one field. Whenever the wrapper is addressed, the table
    /// path in _accessPath and the field in _filedName are joined by
    /// COblectModelWrapper.AccessPath.
    /// </summary>
    [ComVisible(false)]
    public class PropertiesControl : UserControl, ITabProperty
    {
        /// <summary>
        /// Captions shown for boolean properties. ToYsBool turns stored text into these and
        /// ParseYsBool turns them back, so the grid never shows the raw stored value.
        /// </summary>
        const string YsTrue = "Yes";
        const string YsFalse = "No";

        /// <summary>
        /// Each prefix is joined with the lower-cased property name to form a translation key:
        /// captions in GetTranslationForCaption, help text in SetCommonProps.
        /// </summary>
        const string PropertyPrefix = "PROPERTIES_CAPTION_";
        const string PropertyDescriptionPrefix = "PROPERTIES_DESCRIPTION_";

        /// <summary>
        /// Compared with FieldEntry.FieldType in insertProperty: Integer and Number give numeric
        /// items, and Boolean gives a Yes/No drop-down.
        /// </summary>
        const string DdTypeInteger = "Integer";
        const string DbTypeNumber = "Number";
        const string DbTypeBoolean = "Boolean";

        private System.ComponentModel.IContainer components = null;
        private AxXtremePropertyGrid.AxPropertyGrid _propertyGrid;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        
        /// <summary>
        /// The single grid category that holds every item. It is created once in the constructor,
        /// and displayData clears and refills its children. _categoryName is the group name that
        /// picks which field definitions go into it; "display" and "input" are the values given
        /// special handling below.
        /// </summary>
        public Item _Category;
        public string _categoryName;
        /// <summary>
        /// Field segment appended to _accessPath to address the entry. setData sets it from
        /// accessPath[3], and rename events keep it current.
        /// </summary>
        private String _filedName;
        private COblectModelWrapper _OMWrapper;
        /// <summary>
        /// Copy of the path passed to init, so renames written into index 2 never change the
        /// caller's list. Index 0 is the catalog, 1 the schema and 2 the datasource, as
        /// ShowEditHrefSourceDialog reads them.
        /// </summary>
        private List<string> _accessPath;
        /// <summary>
        /// Names of properties that any control defines for this category. Such an item is visible
        /// only when the currently chosen control defines it (AddControlProperties), and
        /// updateHiddenProperties leaves these items alone.
        /// </summary>
        private List<string> _controlProperties
            = new List<string>();
        private Translations _transl;
        private DD.GUI.Dialogs.frmDocument _parentForm;
        /// <summary>
        /// Entry of the field being shown. displayData, updateData and _OMWrapper_EntryRemoved
        /// treat null as nothing to show.
        /// </summary>
        private BaseEntry _entry;

        /// <summary>
        /// Maps each property name, as given by FieldEntry.FieldName, to its grid item.
        /// SetCommonProps fills it and displayData clears it. Lookups go through findItem, which
        /// ignores case.
        /// </summary>
        private Dictionary<string, Item> _items
            = new Dictionary<string, Item>();

        private PropertyGridGlobalSettings _gridGlobalSettings
            = new PropertyGridGlobalSettingsClass();

        /// <summary>
        /// The grid exists only after InitializeComponent, so the category is added after that
        /// call. Both the focus and the enter events store the grid's window handle and this
        /// control's window handle on MainWindow.
        /// </summary>
        public PropertiesControl()
        {
            _gridGlobalSettings.License = @"Property Grid Control Copyright (c) 2003-2011 Codejock Software
PRODUCT-ID: Codejock.PropertyGrid.ActiveX.v15.1
VALIDATE-CODE: XXX-XXX-XXX-XXX";
            InitializeComponent();
            if (_Category == null)
            {
                _Category = _propertyGrid.AddCategory("General");
            }
            this.SetStyle(ControlStyles.EnableNotifyMessage, true);
            this.GotFocus += new EventHandler(PropertiesControl_GotFocus);
            this.Enter += new EventHandler(PropertiesControl_Enter);
        }

        /// <summary>
        /// deinit runs first so the wrapper drops this control's handlers before the grid is torn
        /// down. deinit does nothing if init was never called.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            deinit();
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Three grid events drive the control: ValueChanged writes edits to the wrapper,
        /// InplaceButtonDown opens dialogs and lists for item buttons, and AfterEdit checks a new
        /// name before it is accepted.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PropertiesControl));
            this._propertyGrid = new AxXtremePropertyGrid.AxPropertyGrid();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this._propertyGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // _propertyGrid
            // 
            this._propertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._propertyGrid.Location = new System.Drawing.Point(0, 0);
            this._propertyGrid.Name = "_propertyGrid";
            this._propertyGrid.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("_propertyGrid.OcxState")));
            this._propertyGrid.Size = new System.Drawing.Size(387, 340);
            this._propertyGrid.TabIndex = 0;
            this._propertyGrid.ValueChanged += new AxXtremePropertyGrid._DPropertyGridEvents_ValueChangedEventHandler(this.onValueChanged_PropertyGrig);
            this._propertyGrid.InplaceButtonDown += new AxXtremePropertyGrid._DPropertyGridEvents_InplaceButtonDownEventHandler(this._propertyGrid_InplaceButtonDown);
            this._propertyGrid.AfterEdit += new AxXtremePropertyGrid._DPropertyGridEvents_AfterEditEventHandler(this._propertyGrid_AfterEdit);
            // 
            // openFileDialog
            // 
            this.openFileDialog.Filter = "CodeCharge Page (*.ccp)|*.ccp||";
            // 
            // PropertiesControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._propertyGrid);
            this.Name = "PropertiesControl";
            this.Size = new System.Drawing.Size(387, 340);
            ((System.ComponentModel.ISupportInitialize)(this._propertyGrid)).EndInit();
            this.ResumeLayout(false);
        }
        
        /// <summary>
        /// Sets one item's default, choice list and edit flags from the configuration of the
        /// control currently chosen for this category. That control is named by the entry's
        /// dddisplaycontrol (display) or ddeditcontrol (input) value. The matching configuration
        /// key is the one for which the category, "_" and the key give pName, ignoring case.
        /// Example: category "input" and config key "Rows" match pName "input_rows". fieldType is
        /// the entry's ddtype text and is used only to filter list entries.
        /// </summary>
        private void ApplyTypeLib(string pName, string fieldType, Item item)
        {
            string ctrlCatgName = null; // Property Grid Ctrl name indentifier
            string ctrlName = null; // Control Name Value
            if (_categoryName.Equals("display"))
                ctrlCatgName = "dddisplaycontrol";
            else if (_categoryName.Equals("input"))
                ctrlCatgName = "ddeditcontrol";

            // Nothing is applied unless the entry has a value for the control selector and the
            // wrapper has a configuration under that control name.
            if (_entry.Properties.ContainsKey(ctrlCatgName))
            {
                ctrlName = _entry.Properties[ctrlCatgName].value.ToString();

                if (_OMWrapper.ControlsConfig.ContainsKey(ctrlName))
                {
                    ControlsConfigXml ctrls = _OMWrapper.ControlsConfig[ctrlName];

                    // Only the first matching key is used, because every path through the match
                    // ends in break.
                    foreach (string propTypeLibFieldName in ctrls.Properties.Keys)
                    {
                        if (pName.ToLower().Equals(_categoryName.ToLower() + "_" + propTypeLibFieldName.ToLower()))
                        {
                            ControlConfigProperty prop = ctrls.Properties[propTypeLibFieldName];
                            //Apply default property value if there is not property value in item
                            if (string.IsNullOrEmpty(item.Value.ToString()))
                            {
                                // The default fills only an empty item. A value already present is
                                // never overwritten.
                                if (prop.ContainsKey("default") && string.IsNullOrEmpty(item.Value.ToString()))
                                {
                                    item.Value = prop["default"];
                                }
                                else
                                {
                                    item.Value = "";
                                }
                            }

                            // Fill "Values of List" By Type Library
                            if (prop.ContainsKey("listSource"))
                            {
                                // The list is looked up first in the control's own Lists, then in
                                // the type library's Lists. If neither has it, the item's existing
                                // choices are left untouched.
                                string listSource = prop["listSource"];
                                Collection<Dictionary<string, string>> lstToAdd = null;

                                if (ctrls.Lists.ContainsKey(listSource))
                                {
                                    lstToAdd = ctrls.Lists[listSource];
                                }
                                else if (_OMWrapper.TypeLib.Lists.ContainsKey(listSource))
                                {
                                    lstToAdd = _OMWrapper.TypeLib.Lists[listSource];
                                }

                                if (lstToAdd != null)
                                {
                                    item.Constraints.Clear();
                                    foreach (Dictionary<string, string> lstEntry in lstToAdd)
                                    {
                                        //if filter key is exist, check conformity with field type
                                        if (lstEntry.ContainsKey("filter"))
                                        {
                                            // A filtered entry is added only when its filter
                                            // equals fieldType exactly. Example: with ddtype "3",
                                            // entries filtered "3" and entries with no filter are
                                            // added, and those filtered "4" are not.
                                            if (lstEntry["filter"].Equals(fieldType))
                                            {
                                                item.Constraints.Add(lstEntry["name"], lstEntry["value"]);
                                            }
                                        }
                                        else
                                        {
                                            item.Constraints.Add(lstEntry["name"], lstEntry["value"]);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Without a listSource, any earlier choice list is removed.
                                item.Constraints.Clear();
                            }

                            // A custom dialog takes precedence over controlType. The ellipsis it
                            // adds is handled in _propertyGrid_InplaceButtonDown, which opens
                            // ShowEditHrefSourceDialog.
                            if (prop.CustomDialog && prop.CustomDialogPath != null)
                            {
                                item.Flags = PropertyItemFlags.Ellipsis | PropertyItemFlags.EditBox;
                                break;
                            }

                            // Without a controlType the flags set earlier stay as they were. Any
                            // controlType other than TextBox or ComboBox also leaves them
                            // unchanged.
                            if (!prop.ContainsKey("controlType"))
                                break;
                                
                            string controlType = prop["controlType"];
                            

                            if (controlType.Equals("TextBox"))
                            {
                                item.Flags = PropertyItemFlags.EditBox;
                            }
                            else if (controlType.Equals("ComboBox"))
                            {
                                // A fromListOnly of "true", in any case, gives a pure drop-down.
                                // Otherwise the combo also accepts typed text.
                                if (prop.ContainsKey("fromListOnly") && 
                                    prop["fromListOnly"].Equals(bool.TrueString, StringComparison.OrdinalIgnoreCase))
                                {
                                    item.Flags = PropertyItemFlags.ComboButton;
                                }
                                else
                                {
                                    item.Flags = PropertyItemFlags.ComboButton | PropertyItemFlags.EditBox;
                                }
                            }
                            break;

                            
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Records the grid's window handle and this control's window handle on MainWindow. The
        /// GotFocus handler below does the same, so either event marks this control as the active
        /// property panel.
        /// </summary>
        void PropertiesControl_Enter(object sender, EventArgs e)
        {
            MainWindow.PropertyGridHandle = this._propertyGrid.hWnd;
            MainWindow.PropertyControlHandle = this.Handle.ToInt32();
        }

        void PropertiesControl_GotFocus(object sender, EventArgs e)
        {
            MainWindow.PropertyGridHandle = this._propertyGrid.hWnd;
            MainWindow.PropertyControlHandle = this.Handle.ToInt32();
        }

        /// <summary>
        /// Removes the five wrapper handlers that init added. Each removal builds a new delegate
        /// over the same method and target, which matches the subscription because delegates
        /// compare by target and method. Before init it returns at once, and a second call removes
        /// nothing more.
        /// </summary>
        public void deinit()
        {
            if (_OMWrapper == null)
            {
                return;
            }
            _OMWrapper.AttributeChanged -= new OnAttributeChanged(OMW_OnAttributeChanged);
            _OMWrapper.EntryRemoved -= new RetValVoidListStringParams(_OMWrapper_EntryRemoved);
            _OMWrapper.FieldNameChanged -= new RetValVoidListStringParams(_OMWrapper_FieldNameChanged);
            _OMWrapper.RefreshTableConstraints -= new VoidCall(_OMWrapper_RefreshTableConstraints);
            _OMWrapper.SelectedItemChanged -= new OnSelectedItemChaged(_OMWrapper_SelectedItemChanged);
        }

        /// <summary>
        /// Must run before setData, displayData or updateData, which all use the wrapper and
        /// translations stored here. Calling it again without deinit subscribes every handler a
        /// second time, so each wrapper event would be handled twice.
        /// </summary>
        public void init(COblectModelWrapper OMWrapper, Translations transl, List<string> accessPath, DD.GUI.Dialogs.frmDocument parentForm)
        {
            _parentForm = parentForm;
            _transl = transl;
            _OMWrapper = OMWrapper;
            this._accessPath = new List<string>(accessPath);
            _OMWrapper.AttributeChanged += new OnAttributeChanged(OMW_OnAttributeChanged);
            _OMWrapper.FieldNameChanged += new RetValVoidListStringParams(_OMWrapper_FieldNameChanged);
            _OMWrapper.EntryRemoved += new RetValVoidListStringParams(_OMWrapper_EntryRemoved);
            _OMWrapper.RefreshTableConstraints += new VoidCall(this._OMWrapper_RefreshTableConstraints);
            _OMWrapper.SelectedItemChanged += new OnSelectedItemChaged(_OMWrapper_SelectedItemChanged);
        }

        /// <summary>
        /// Reacts only to selecting a field: a four-segment path of catalog, schema, datasource and
        /// field, in the same table as this control.
        /// </summary>
        void _OMWrapper_SelectedItemChanged(object sender, List<string> accessPath, bool forse, bool byKey)
        {
            if (accessPath.Count != 4)
            {
                return;
            }

            if ((!ID.CompareTablePaths(accessPath, _accessPath, true)))
            {
                return;
            }

            // The datasource segment is also compared on its own, ignoring case, before the field
            // is loaded.
            if (!(accessPath[2].Equals(_accessPath[2], StringComparison.OrdinalIgnoreCase)))
            {
                return;
            }

            // setData returns early when the selected field is the one already shown, keeping the
            // current entry. updateData then refreshes, or rebuilds the grid if it has no items.
            setData(accessPath, _categoryName);
            updateData();
        }

        /// <summary>
        /// Keeps _accessPath and _filedName in step with renames, so later ChangeProperty and
        /// GetEntry calls address the renamed objects. Paths from other tables or datasources are
        /// ignored.
        /// </summary>
        private void _OMWrapper_FieldNameChanged(List<string> accessPath, string newName)
        {
            if (accessPath.Count < 3)
            {
                return;
            }

            if ((!ID.CompareTablePaths(accessPath, _accessPath, true)))
            {
                return;
            }

            if (!(accessPath[2].Equals(_accessPath[2], StringComparison.OrdinalIgnoreCase)))
            {
                return;
            }

            // A three-segment path is the datasource itself, so only the stored datasource segment
            // changes.
            if (accessPath.Count == 3) // Datasource renaming
            {
                _accessPath[2] = newName;
                return;
            }

            // A four-segment path renames a field. It matters only when that field is the one
            // shown here, compared ignoring case.
            if (_filedName.ToLower() != accessPath[3].ToLower())
            {
                return;
            }

            _filedName = newName;
        }

        /// <summary>
        /// Removes references to a deleted datasource or field from the choice lists and values of
        /// this control, and only for the current base.
        /// </summary>
        void _OMWrapper_EntryRemoved(List<string> accessPath, String baseName)
        {
            if (_entry == null)
            {
                return;
            }
            if (!_OMWrapper.BaseIsCurrent(baseName))
            {
                return;
            }
            // A three-segment path is a removed datasource, which RemoveConstraint drops from
            // input_datasource.
            if (accessPath.Count == 3) // remove datasource from all input controls
            {

                RemoveConstraint(accessPath, "input_datasource");
            }

            // A four-segment path is a removed field. The bound-column and text-column lists are
            // pruned only when this entry's input_datasource names the datasource the field
            // belonged to (accessPath[2]).
            if (accessPath.Count == 4) // remove field
            {
                if (_entry.Properties.ContainsKey("input_datasource") && _entry.Properties["input_datasource"].value != null)
                {
                    if (_entry.Properties["input_datasource"].value.ToString() == accessPath[2])
                    {
                        RemoveFieldConstraint(accessPath, "input_boundcolumn");
                        RemoveFieldConstraint(accessPath, "input_textcolumn");
                    }
                }
                // hrefsource holds table names only in "database" mode, so it is pruned only when
                // the stored hreftype is database, ignoring case.
                Item itemHreftype = findItem(_categoryName.ToLower() + "_hrefsource");
                if (itemHreftype != null && _entry.Properties.ContainsKey(_categoryName.ToLower() + "_hreftype") && _entry.Properties[_categoryName.ToLower() + "_hreftype"].value != null)
                {
                    string hreftype = _entry.Properties[_categoryName.ToLower() + "_hreftype"].value.ToString();
                    if (hreftype.ToLower() == "database")
                        RemoveFieldConstraint(accessPath, _categoryName.ToLower() + "_hrefsource");
                }

            }
        }

        /// <summary>
        /// Drops a removed datasource from the propertyName choice list and clears the value if it
        /// held that name. Work is done only when the paths differ at index 2, the datasource name.
        /// </summary>
        void RemoveConstraint(List<string> accessPath, string propertyName)
        {
            for (int i = 0; i < accessPath.Count; i++)
            {
                if (accessPath[i] != _accessPath[i])
                    if (i == 2)
                    {
                        Item datasourceItem = findItem(propertyName);
                        if (datasourceItem == null)
                            return;

                        // The removed name is normalised against the current base name before
                        // comparing, because grid values and captions hold normalised names. When
                        // the current value matches, both the grid item and the stored property
                        // are set to "".
                        if (datasourceItem.Value != null && datasourceItem.Value.ToString() == _OMWrapper.NormaliseName(_OMWrapper.DataDictionaryBase.Name,accessPath[accessPath.Count - 1], false))
                        {
                            datasourceItem.Value = "";
                            _OMWrapper.ChangeProperty(propertyName, COblectModelWrapper.AccessPath(_accessPath, _filedName), "");
                        }

                        // Only the first constraint whose caption matches is removed, and the
                        // method then returns.
                        foreach (PropertyGridItemConstraint element in datasourceItem.Constraints)
                        {
                            if (element.Caption == _OMWrapper.NormaliseName(_OMWrapper.DataDictionaryBase.Name, accessPath[accessPath.Count - 1], false))
                            {
                                datasourceItem.Constraints.Remove(element.Index + 1);
                                return;
                            }
                        }
                    }
            }
        }

        /// <summary>
        /// Same steps as the inner part of RemoveConstraint, without the path comparison. The last
        /// segment of accessPath, the removed field, is cleared from propertyName's value and
        /// dropped from its choice list.
        /// </summary>
        void RemoveFieldConstraint(List<string> accessPath, string propertyName)
        {
            Item item_bicol = findItem(propertyName);
            if (item_bicol == null)
                return;

            if (item_bicol.Value != null && item_bicol.Value.ToString() == _OMWrapper.NormaliseName(_OMWrapper.DataDictionaryBase.Name, accessPath[accessPath.Count - 1],false))
            {
                item_bicol.Value = "";
                _OMWrapper.ChangeProperty(propertyName, COblectModelWrapper.AccessPath(_accessPath, _filedName), "");
            }

            foreach (PropertyGridItemConstraint element in item_bicol.Constraints)
            {
                if (element.Caption == _OMWrapper.NormaliseName(_OMWrapper.DataDictionaryBase.Name, accessPath[accessPath.Count - 1], false))
                {
                    item_bicol.Constraints.Remove(element.Index + 1);
                    return;
                }
            }
        }

        /// <summary>
        /// Copies a property change made in the object model into the grid, whether the change came
        /// from this grid or elsewhere. It passes only for the current base, a non-empty path, and
        /// the same table and datasource as this control.
        /// </summary>
        void OMW_OnAttributeChanged(List<string> accessPath, string strPropertyName, string strPropertyValue, String baseName)
        {
            if (!_OMWrapper.BaseIsCurrent(baseName))
            {
                return;
            }

            if (accessPath.Count == 0)
            {
                return;
            }

            if ((!ID.CompareTablePaths(accessPath, _accessPath, true)))
            {
                return;
            }

            if (!(accessPath[2].Equals(_accessPath[2], StringComparison.OrdinalIgnoreCase)))
            {
                return;
            }

            // For a datasource-level change only a rename matters. It updates the stored
            // datasource segment and nothing in the grid.
            if (accessPath.Count == 3)
            {
                if (strPropertyName == "name")
                {
                    _accessPath[2] = strPropertyValue;
                }

                return;
            }

            // Changes to other fields of the same table are ignored, comparing names without case.
            if (accessPath[3].ToLower() != _filedName.ToLower())
            {
                return;
            }

            // Auto-number visibility depends on ddtype, so it is worked out again for every change
            // to this field.
            HideANProperty();

            Item item = findItem(strPropertyName);

            if (item != null)
            {
                // A new hreftype rebuilds hrefsource's list and buttons. "page" gets an ellipsis,
                // "database" a combo of the names GetChildNames returns for this control's path,
                // and "dbparameter" and "datasource parameter" a plain text box. Any other type
                // leaves the list empty and the flags unchanged.
                if (strPropertyName.ToLower() == _categoryName.ToLower() + "_hreftype")
                {
                    Item item_hrefsource = findItem(_categoryName.ToLower() + "_hrefsource");
                    if (item_hrefsource != null)
                    {
                        string hrefType = strPropertyValue;
                        item_hrefsource.Constraints.Clear();
                        if (hrefType.ToLower() == "page")
                        {
                            item_hrefsource.Flags = PropertyItemFlags.Ellipsis | PropertyItemFlags.EditBox;
                        }

                        if (hrefType.ToLower() == "database")
                        {
                            item_hrefsource.Flags = PropertyItemFlags.ComboButton | PropertyItemFlags.EditBox;
                            List<string> tables = _OMWrapper.GetChildNames(_accessPath);
                            foreach (string table in tables)
                            {
                                item_hrefsource.Constraints.Add(
                                    _OMWrapper.NormaliseName(table, false), 
                                    _OMWrapper.NormaliseName(table, false));
                            }
                        }

                        if (hrefType.ToLower() == "dbparameter")
                        {
                            item_hrefsource.Flags = PropertyItemFlags.EditBox | PropertyItemFlags.None;
                        }

                        if (hrefType.ToLower().Equals("datasource parameter"))
                        {
                            item_hrefsource.Flags = PropertyItemFlags.EditBox | PropertyItemFlags.None;
                        }
                    }
                }

                // Incoming values are in stored form and are turned into display form: a name is
                // normalised, a boolean becomes Yes/No, a typed value becomes its listed name, and
                // anything else is shown as given.
                if (strPropertyName.ToLower() == "name")
                {
                    item.Value = _OMWrapper.NormaliseName(strPropertyValue, false);
                }
                else
                {
                    string fieldType =
                        _OMWrapper.GetFieldProperty(strPropertyName).FieldType;
                    if (!string.IsNullOrEmpty(fieldType) && fieldType.Equals(DbTypeBoolean))
                    {
                        item.Value = ToYsBool(strPropertyValue);
                    }
                    else 
                        if (TypesController.IsLoaded(fieldType))
                        {
                            item.Value = TypesController.GetCCSType(fieldType).GetNameByValue(strPropertyValue);
                        }
                        else
                        {
                            item.Value = strPropertyValue;
                        }
                }

                // updateConstraints compares with the category plus "_datasource", so this refresh
                // of the column lists takes effect only when the category is input.
                if (strPropertyName.ToLower() == "input_datasource") 
                {
                    updateConstraints(strPropertyName, strPropertyValue);
                }
            }

            // A ddtype change rebuilds the list of every format property named by GetFormatList,
            // even when the ddtype item itself is not shown. Each list gets a blank entry, then
            // every type value whose filter is empty or contains the new ddtype. The format value
            // is reset to "", so a format chosen for the old type is not kept.
            if (strPropertyName.ToLower() == "ddtype")
            {
                string newValue = GetDDTypeValue();

                List<string> formatList = _OMWrapper.GetFormatList();

                foreach (string DDFormatField in formatList)
                {
                    Item item_format = findItem(DDFormatField);
                    if (item_format != null)
                    {
                        FieldEntry Field = _OMWrapper.GetFieldProperty(DDFormatField);
                        if (Field != null)
                        {
                            item_format.Constraints.Clear();
                            String fieldFormatType = Field.FieldType;
                            item_format.Constraints.Add("", "");

                            TypeItem tItem = TypesController.GetCCSType(fieldFormatType);
                            foreach (KeyValuePair<string, TypeValueItem> val in tItem.ListOfValues)
                            {
                                if (
                                    string.IsNullOrEmpty(val.Value.Filter) ||
                                    val.Value.Filter.Contains(newValue)
                                   )
                                {
                                    item_format.Constraints.Add(val.Value.Name, val.Value.Name);
                                }
                            }

                            item_format.Value = "";
                        }
                    }
                }

            }

            // Choosing a different control changes which control-specific properties are visible.
            if (strPropertyName.ToLower() == "ddeditcontrol" || strPropertyName.ToLower() == "dddisplaycontrol")
            {
                HideControlProperties();
            }

            // Finally every item's value and list is reloaded from the entry.
            updateData();
        }

        /// <summary>
        /// Adds the item as visible unless the wrapper marks the property hidden.
        /// </summary>
        public void insertProperty(FieldEntry entry, string propValue)
        {
            insertProperty(entry, propValue, false);
        }

        /// <summary>
        /// Creates one grid item for a field definition and picks its kind from FieldType. Integer
        /// and Number give a numeric item, and Boolean a Yes/No drop-down. A type loaded in
        /// TypesController gives a combo of that type's values filtered by the current ddtype. Any
        /// other type gives a string item configured by ApplyTypeLib. SetCommonProps then tags the
        /// item and registers it in _items.
        /// </summary>
        public void insertProperty(FieldEntry entry, string propValue, bool isHidden)
        {
            string propName = entry.FieldName;
            string fieldType = entry.FieldType;

            Item item;
            // ent is the entry at this control's path. It is read only for its ddtype, in the
            // plain-string branch.
            BaseEntry ent = _OMWrapper.GetEntry(COblectModelWrapper.AccessPath(_accessPath, _filedName));
            // The wrapper can hide a property for this entry even when the caller asks for it
            // shown. A caller's true is never changed to false.
            if (_OMWrapper.IsHiddenProperty(propName, COblectModelWrapper.AccessPath(_accessPath, _filedName)))
            {
                isHidden = true;
            }

            if (fieldType.Equals(DdTypeInteger, StringComparison.OrdinalIgnoreCase) || 
                fieldType.Equals(DbTypeNumber, StringComparison.OrdinalIgnoreCase))
            {
                //Int           
                item = _Category.AddChildItem(PropertyItemType.PropertyItemNumber, GetTranslationForCaption(propName), propValue);
                item.EditStyle = PropertyItemEditStyle.Numeric;
            }
            else
                //Boolean
                if (fieldType.Equals(DbTypeBoolean, StringComparison.OrdinalIgnoreCase))
                {
                    item = _Category.AddChildItem(PropertyItemType.PropertyItemString, GetTranslationForCaption(propName), ToYsBool(propValue));
                    // The caption itself is the value. onValueChanged_PropertyGrig turns it back
                    // into "True" or "False" with ParseYsBool.
                    item.Constraints.Add(YsTrue, 0);
                    item.Constraints.Add(YsFalse, 0);
                    item.Flags = PropertyItemFlags.ComboButton;
                }
                else
                    //"CCSPropType"||"DbType"
                    if (TypesController.IsLoaded(fieldType))
                    {
                        TypeItem typeItem = TypesController.GetCCSType(fieldType);

                        item = _Category.AddChildItem(PropertyItemType.PropertyItemString, GetTranslationForCaption(propName), propValue);
                        item.Flags = PropertyItemFlags.ComboButton | PropertyItemFlags.EditBox;

                        // The current ddtype comes from the entry, or else from the default of the
                        // ddtype definition. List values whose filter is set and does not contain
                        // it are left out.
                        string DDFormatType = GetDDTypeValue();

                        bool fromListOnly = _OMWrapper.PropertyFromListOnly(propName);
                        List<string> lstFormatProps = new List<string>();
                        // Unless the property is list-only, a blank choice lets the user clear the
                        // value. For format and input-mask properties "" is the first fallback, so
                        // an empty value stays empty. Other properties fall back to the first
                        // listed key. Example: with keys A and B, no stored value and no default,
                        // a non-format item shows A.
                        if (!fromListOnly)
                        {
                            item.Constraints.Add(" ", "");
                        }
                        if (propName.ToLower() == _categoryName.ToLower() + "_format" ||
                            propName.ToLower() == _categoryName.ToLower() + "_inputmask")
                            lstFormatProps.Add("");
                        foreach (KeyValuePair<string, TypeValueItem> val in typeItem.ListOfValues)
                        {
                            if (
                                string.IsNullOrEmpty(val.Value.Filter) ||
                                val.Value.Filter.Contains(DDFormatType)
                               )
                            {
                                item.Constraints.Add(val.Key, val.Key);
                                lstFormatProps.Add(val.Key);
                            }
                        }

                        item.ConstraintEdit = fromListOnly;
                        // An empty stored value is replaced by the definition's default, and that
                        // default is written to the object model through
                        // onValueChanged_PropertyGrig. Without a default, the fallback value is
                        // only shown in the grid, not written.
                        if (propValue != null && propValue.ToString() == "")
                        {
                            String defValue = (_OMWrapper.GetFieldProperty(propName.ToLower()).FieldValue??"").ToString();

                            if (!string.IsNullOrEmpty(defValue))
                            {
                                item.Value = defValue;
                                AxXtremePropertyGrid._DPropertyGridEvents_ValueChangedEvent e = new AxXtremePropertyGrid._DPropertyGridEvents_ValueChangedEvent(item);
                                onValueChanged_PropertyGrig(this, e);
                            }
                            else if (lstFormatProps.Count > 0)
                                item.Value = lstFormatProps[0];
                        }
                        else
                        {
                            // A stored value is shown under its listed name, as GetNameByValue
                            // gives it for this type.
                            item.Value = typeItem.GetNameByValue(propValue);
                        }

                        // For a Button control type the item becomes ellipsis-only with no list,
                        // replacing the combo set above.
                        if (entry.ControlType == "Button")
                        {
                            item.Flags = PropertyItemFlags.Ellipsis | PropertyItemFlags.None;
                            item.Constraints.Clear();
                        }
                    }
                    else
                    {
                        item = _Category.AddChildItem(PropertyItemType.PropertyItemString, GetTranslationForCaption(propName), propValue);
                        object itemValue = propValue;
                        // The name is shown normalised against the current base name.
                        if (propValue != null && propName.ToLower() == "name")
                            itemValue = _OMWrapper.NormaliseName(_OMWrapper.DataDictionaryBase.Name,propValue.ToString(), false);

                        item.Value = itemValue;

                        string t = null;
                        // ddtype is passed to ApplyTypeLib so that filtered list entries match
                        // this field's type.
                        if (ent.Properties.ContainsKey("ddtype"))
                        {
                            t = ent.Properties["ddtype"].value.ToString();
                        }
                        ApplyTypeLib(propName, t, item);
                        // These flags are set after ApplyTypeLib and take precedence over its
                        // flags. dddescription and input_caption get an ellipsis that opens the
                        // message dialog in _propertyGrid_InplaceButtonDown. Other properties with
                        // a DDDialogPath get an ellipsis-only button.
                        if (propName.Equals("dddescription", StringComparison.CurrentCultureIgnoreCase) || 
                            propName.Equals("input_caption", StringComparison.CurrentCultureIgnoreCase))
                        {
                            item.Flags = PropertyItemFlags.Ellipsis | PropertyItemFlags.EditBox;
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(entry.DDDialogPath))
                            {
                                item.Flags = PropertyItemFlags.Ellipsis | PropertyItemFlags.None;
                            }
                        }
                    }

            SetCommonProps(item, propName, isHidden);
        }

        private void SetCommonProps(Item item, string propName, bool isHidden)
        {
            // Every handler reads Tag back to learn which property an item edits, so Tag must hold
            // the property name.
            item.Tag = propName;
            item.Hidden = isHidden;
            item.AutoComplete = true;
            item.Description = (string)_transl.GetString(PropertyDescriptionPrefix + propName.ToLower());

            // The name is read-only when adding fields is disabled or the parent document is a
            // query.
            if (ID.IsAddingFieldsDisabled || _parentForm.IsQuery)
            {
                if (propName.ToLower() == "name")
                {
                    item.ReadOnly = true;
                }
            }
            
            // The first item registered under a name is kept. A later duplicate stays in the grid,
            // but findItem never returns it.
            if (!_items.ContainsKey(propName))
            {
                _items.Add(propName, item);
            }
        }

        /// <summary>
        /// Final grid layout, applied after items are added. displayData also applies it when there
        /// is no entry, so an empty grid gets the same layout.
        /// </summary>
        public void endAddingProperties()
        {
            _propertyGrid.ToolBarVisible = false;
            _propertyGrid.PropertySort = XtremePropertyGrid.PropertySort.NoSort;
            _propertyGrid.HelpVisible = true;
            _propertyGrid.HelpHeight = 50;
        }

        /// <summary>
        /// Picks the entry to show. A null path clears the entry and field, so displayData shows an
        /// empty grid. Otherwise the path needs at least four segments, with the field at index 3.
        /// </summary>
        public void setData(List<string> accessPath, string category)
        {
            _categoryName = category;
            if (accessPath == null)
            {
                _entry = null;
                _filedName = "";
                return;
            }
            
            // The same field name, compared with case, keeps the current entry. The category is
            // already stored at this point, so switching category for the same field still takes
            // effect on the next displayData.
            if (_filedName == accessPath[3])
            {
                return;
            }
            _entry = _OMWrapper.GetEntry(accessPath);
            _filedName = accessPath[3];
        }

        /// <summary>
        /// Rebuilds the grid from nothing. It clears the items and adds one for each field
        /// definition whose Group equals the category, ignoring case. It then collects the
        /// control-specific properties and sets visibility.
        /// </summary>
        public void displayData()
        {
            _items.Clear();
            _Category.Childs.Clear();
            if (_entry == null)
            {
                endAddingProperties();
                return;
            }

            _propertyGrid.PropertySort = XtremePropertyGrid.PropertySort.Categorized;

            foreach (FieldEntry field in _OMWrapper.FieldDefProperties)
            {
                // A stored value takes precedence over the definition's default, and a stored null
                // falls back to the default. Example: default "" with stored "abc" gives "abc".
                string fieldValue = (field.FieldValue ?? "").ToString();
                if (_entry.Properties.ContainsKey(field.FieldName.ToLower()))
                {
                    fieldValue = (_entry.Properties[field.FieldName.ToLower()].value ?? fieldValue).ToString();
                }

                if (field.Group.Equals(_categoryName, StringComparison.OrdinalIgnoreCase))
                {
                    insertProperty(field, fieldValue);
                } 
            }

            // InsertControlProperties must run before HideControlProperties, which reads
            // _controlProperties to decide what to hide.
            InsertControlProperties();
            HideControlProperties();

            endAddingProperties();

            // If nothing is selected after the rebuild, the first visible item is selected.
            if (_propertyGrid.Selected == null)
            {
                SelectFirstItem();
            }
        }

        /// <summary>
        /// Selects the first child that is not hidden, in insertion order. When all children are
        /// hidden, nothing is selected.
        /// </summary>
        void SelectFirstItem()
        {
            foreach (Item item in _Category.Childs)
            {
                if (!item.Hidden)
                {
                    item.Selected = true;
                    break;
                }
            }
        }

        /// <summary>
        /// Collects the names of every property that any control defines for this category, without
        /// duplicates. Which of them show depends on the chosen control.
        /// </summary>
        void InsertControlProperties()
        { 
             List<ControlEntry> controls = _OMWrapper.GetControls();
             _controlProperties.Clear();

            foreach (ControlEntry control in controls)
            {
                foreach (KeyValuePair<string,FieldEntry> p in control.ControlProperties)
                {
                    FieldEntry f = p.Value;
                    if (f.Group.ToLower() !=  _categoryName.ToLower())
                        continue;

                    if (_controlProperties.Contains(f.FieldName))
                        continue;

                    _controlProperties.Add(f.FieldName);
                }
            }
        }

        /// <summary>
        /// Refreshes the values, choice lists and visibility of the existing items from the entry,
        /// without recreating them. If the grid has no items yet, it runs a full displayData
        /// instead. An exception stops the refresh where it happens and is not passed to the
        /// caller.
        /// </summary>
        public void updateData()
        {

            try
            {
                if (_entry == null)
                    return;

                if (_Category.Childs.Count == 0)
                {
                    displayData();
                    return;
                }

                if (_entry.Properties.ContainsKey("input_datasource"))
                {
                    string inputDatasource = (_entry.Properties["input_datasource"].value ?? "").ToString();
                    if (!string.IsNullOrEmpty(inputDatasource))
                    {
                        if (IsQueryFieldProperty)
                        {
                            string[] accessPath = new string[3];
                            accessPath[2] = inputDatasource;
                            string[] fieldsList = _OMWrapper.GetFieldsList(accessPath);
                            if (fieldsList != null)
                            {
                                new List<string>(fieldsList);
                            }
                            else
                            {
                                new List<string>();
                            }
                        }
                        else
                        {
                            List<string> dataSourcePath = new List<string>(_accessPath);

                            dataSourcePath.RemoveAt(dataSourcePath.Count - 1);
                            dataSourcePath.Add(inputDatasource);

                            _OMWrapper.GetChildNames(dataSourcePath);
                        }
                    }
                }

                // Value chosen for each definition: a non-null stored value is used first.
                // Otherwise this category's hreftype defaults to "Page", html to "HTML" and
                // preserveparameters to "GET", and any other property takes the definition's
                // default. A typed value is then converted to its listed name.
                foreach (FieldEntry field in _OMWrapper.FieldDefProperties)
                {
                    string fieldValue = (field.FieldValue ?? "").ToString();
                    string fieldType = field.FieldType ?? "";
                    if (_entry.Properties.ContainsKey(field.FieldName.ToLower()) &&
                        _entry.Properties[field.FieldName.ToLower()].value != null
                        )
                    {
                        fieldValue = _entry.Properties[field.FieldName.ToLower()].value.ToString();
                    }
                    else if (field.FieldName.ToLower().Equals(_categoryName.ToLower() + "_hreftype"))
                    {
                        fieldValue = "Page";
                    }
                    else if (field.FieldName.ToLower().Equals(_categoryName.ToLower() + "_html"))
                    {
                        fieldValue = "HTML";
                    }
                    else if (field.FieldName.ToLower().Equals(_categoryName.ToLower() + "_preserveparameters"))
                    {
                        fieldValue = "GET";
                    }

                    if (TypesController.IsLoaded(field.FieldType))
                    {
                        fieldValue = TypesController.GetCCSType(field.FieldType).GetNameByValue(fieldValue);
                    }

                    if (field.Group.Equals(_categoryName, StringComparison.OrdinalIgnoreCase))
                    {
                        Item item = findItem(field.FieldName);
                        if (item != null)
                        {
                            // A format property gets its list rebuilt for the current ddtype: a
                            // blank entry, then each key whose filter is empty or contains the
                            // ddtype. Unlike OMW_OnAttributeChanged, the value is not reset here.
                            List<string> formatList = _OMWrapper.GetFormatList();
                            if (formatList.Contains(field.FieldName))
                            {
                                string newValue = GetDDTypeValue();

                                item.Constraints.Clear();
                                String fieldFormatType = field.FieldType;
                                int i = 0;
                                item.Constraints.Add(" ", "");
                                ++i;
                                TypeItem tItem = TypesController.GetCCSType(fieldFormatType);
                                foreach (KeyValuePair<string, TypeValueItem> val in tItem.ListOfValues)
                                {
                                    if (
                                        string.IsNullOrEmpty(val.Value.Filter) ||
                                        val.Value.Filter.Contains(newValue)
                                       )
                                    {
                                        item.Constraints.Add(val.Key, val.Key);
                                    }
                                    ++i;
                                }
                            }

                            // hrefsource's list and buttons follow the stored hreftype as in
                            // OMW_OnAttributeChanged. With no stored hreftype it gets the
                            // page-style ellipsis, matching the "Page" default above.
                            if (field.FieldName.ToLower() == _categoryName.ToLower() + "_hrefsource")
                            {
                                item.Constraints.Clear();
                                if (_entry.Properties.ContainsKey(_categoryName.ToLower() + "_hreftype") &&
                                    _entry.Properties[_categoryName.ToLower() + "_hreftype"].value != null)
                                {
                                    string hrefType = _entry.Properties[_categoryName.ToLower() + "_hreftype"].value.ToString();
                                    if (hrefType.ToLower() == "page")
                                    {
                                        item.Flags = PropertyItemFlags.Ellipsis | PropertyItemFlags.EditBox;
                                    }
                                    if (hrefType.ToLower() == "database")
                                    {
                                        item.Flags = PropertyItemFlags.ComboButton | PropertyItemFlags.EditBox;
                                        List<string> tables = _OMWrapper.GetChildNames(_accessPath);
                                        foreach (string table in tables)
                                        {
                                            item.Constraints.Add(_OMWrapper.NormaliseName(_OMWrapper.DataDictionaryBase.Name, table,false), _OMWrapper.NormaliseName(_OMWrapper.DataDictionaryBase.Name, table, false));
                                        }
                                    }

                                    if (hrefType.ToLower() == "dbparameter")
                                    {
                                        item.Flags = PropertyItemFlags.EditBox | PropertyItemFlags.None;
                                    }
                                }
                                else
                                {
                                    item.Flags = PropertyItemFlags.Ellipsis | PropertyItemFlags.EditBox;
                                }
                            }

                            // A non-empty name is shown normalised and a boolean as Yes/No. Any
                            // other value is assigned only when it differs ignoring case, so a
                            // value that differs only in case keeps the grid's current casing.
                            if (field.FieldName.ToLower() == "name" && !string.IsNullOrEmpty(fieldValue))
                            {

                                item.Value = _OMWrapper.NormaliseName(_OMWrapper.DataDictionaryBase.Name, fieldValue, false);
                            }
                            else if (!string.IsNullOrEmpty(fieldType)
                                && fieldType.ToLower().Equals("boolean"))
                            {
                                item.Value = ToYsBool(fieldValue);
                            }
                            else if (!fieldValue.Equals(item.Value.ToString(), StringComparison.CurrentCultureIgnoreCase))
                            {
                                item.Value = fieldValue;
                            }

                            // Types unknown to TypesController take their list and flags from the
                            // control configuration. input_caption is skipped, so its ellipsis
                            // from insertProperty is not replaced. Known types have their list
                            // rebuilt by FillList.
                            if (!TypesController.IsLoaded(field.FieldType))
                            {
                                BaseEntry entry = _OMWrapper.GetEntry(COblectModelWrapper.AccessPath(_accessPath, _filedName));
                                if (entry != null)
                                {
                                    string t = null;
                                    if (entry.Properties.ContainsKey("ddtype"))
                                    {
                                        t = entry.Properties["ddtype"].value.ToString();
                                    }
                                    if (!field.FieldName.Equals("input_caption"))
                                        ApplyTypeLib(field.FieldName, t, item);
                                }
                            }
                            else
                            {
                                FillList(item, field);
                            }
                        }
                    } 
                }

                
                // Visibility is worked out last, after the values that decide it have been
                // reloaded.
                HideControlProperties();

                // Selection moves to the first visible item when the selected one is now hidden.
                if (_propertyGrid.Selected == null || _propertyGrid.Selected.Hidden)
                {
                    SelectFirstItem();
                }

            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Rebuilds a typed item's choices: a blank entry unless the definition is list-only, then
        /// each type value with no filter or with a filter equal to the entry's ddtype. Captions
        /// are value names and the data are stored values.
        /// </summary>
        private void FillList(Item item, FieldEntry field)
        {
            if (item == null || field == null)
            {
                return;
            }
            if (string.IsNullOrEmpty(field.FieldName))
            {
                return;
            }
            string type = field.FieldType;
            BaseEntry entry = _OMWrapper.GetEntry(COblectModelWrapper.AccessPath(_accessPath, _filedName));
            TypeItem item1 = TypesController.GetCCSType(type);
            item.Constraints.Clear();
            if (!field.FromListOnly)
            {
                item.Constraints.Add("", "");
            }

            foreach (KeyValuePair<string, TypeValueItem> val in item1.ListOfValues)
            {
                // This filter test is exact equality, unlike the Contains test in insertProperty.
                // Example: with ddtype "2", a value filtered "12" is dropped here but would pass
                // Contains.
                bool filterPassed = val.Value.Filter == null ||
                    entry.Properties.ContainsKey("ddtype") &&
                    object.Equals(val.Value.Filter, entry.Properties["ddtype"].value);
                if (filterPassed)
                {
                    item.Constraints.Add(val.Value.Name, val.Value.Value);
                }
            }
        }

        /// <summary>
        /// Linear search of _items ignoring case. It returns null when no item has the name.
        /// Example: "ddDisplayControl" finds an item registered as "dddisplaycontrol".
        /// </summary>
        private Item findItem(string fieldName)
        {
            string fieldNameLower = fieldName.ToLower();
            foreach (KeyValuePair<string, Item> item in _items)
            {
                if (item.Key.ToLower() == fieldNameLower)
                {
                    return item.Value;
                }
            }

            return null;
        }

        /// <summary>
        /// Writes a grid value back to the object model. It is also called directly with a built
        /// event, to push defaults and dialog results.
        /// </summary>
        void onValueChanged_PropertyGrig(object sender, AxXtremePropertyGrid._DPropertyGridEvents_ValueChangedEvent e)
        {
            string propValue = ((e.item.Value??"")).ToString() ;
            string propName = ((e.item.Tag)).ToString().ToLower();

            string fieldType = _OMWrapper.GetFieldProperty(propName).FieldType;
            // Display form becomes stored form. A non-empty Yes/No becomes "True" or "False"
            // through bool.ToString, and the name of a typed value becomes its value through
            // GetValueByName.
            if (fieldType.Equals(DbTypeBoolean) && !string.IsNullOrEmpty(propValue))
            {
                propValue = ParseYsBool(propValue).ToString();
            }
            else
                if (TypesController.IsLoaded(fieldType))
                {
                    propValue = TypesController.GetCCSType(fieldType).GetValueByName(propValue);
                }

            // A rename goes through RenameEntry with the new name normalised. Any other property
            // goes through ChangeProperty, after which control-specific visibility is updated in
            // case the property chooses a control.
            List<string> accessPath = COblectModelWrapper.AccessPath(_accessPath, _filedName);

            if (((e.item.Tag)).ToString().Equals("name", StringComparison.OrdinalIgnoreCase))
            {
                _OMWrapper.RenameEntry(accessPath, 
                    _OMWrapper.NormaliseName(_OMWrapper.DataDictionaryBase.Name, propValue, true)
                    );
            }
            else
            {
                _OMWrapper.ChangeProperty(propName, accessPath, propValue);
                AddControlProperties(propName, fieldType, propValue);
            }

        }

        /// <summary>
        /// Handles each control-selector property (type DisplayControlList or EditControlList). The
        /// chosen control is the entry's stored value. When nothing is stored, it is the
        /// definition's default, which is also shown on the item and written to the object model.
        /// AddControlProperties then shows only that control's properties, and the auto-number and
        /// wrapper hidden flags are refreshed after that.
        /// </summary>
        private void HideControlProperties()
        {

            foreach (FieldEntry field in _OMWrapper.FieldDefProperties)
            {

                if (field.FieldType == "DisplayControlList" || field.FieldType == "EditControlList")
                {
                    string fieldValue = "";
                    object controlType = null;

                    if (_entry.Properties.ContainsKey(field.Key))
                    {
                        controlType = _entry.Properties[field.Key].value;
                    }

                    // Writing the default here makes the next pass find a stored selector value.
                    if (controlType == null)
                    {
                        if (field.FieldValue != null)
                        {
                            fieldValue = field.FieldValue.ToString();
                            Item item = findItem(field.FieldName);
                            if (item != null)
                            {
                                item.Value = fieldValue;
                                AxXtremePropertyGrid._DPropertyGridEvents_ValueChangedEvent e = new AxXtremePropertyGrid._DPropertyGridEvents_ValueChangedEvent(item);
                                onValueChanged_PropertyGrig(this, e);
                            }
                        }
                    }
                    else
                    {
                        fieldValue = controlType.ToString();
                    }

                    AddControlProperties(field.FieldName, field.FieldType, fieldValue);
                }
            }

            HideANProperty();
        }

        /// <summary>
        /// ddisautonumber is visible only when the entry's ddtype text is exactly "1" and the
        /// wrapper does not hide the property. A missing or different ddtype hides it. Example:
        /// ddtype "1" lets the wrapper decide, and ddtype "2" hides it.
        /// </summary>
        private void HideANProperty()
        {
            Item item = findItem("ddisautonumber");
            if (item != null)
            {
                if (!_entry.Properties.ContainsKey("ddtype") ||
                        _entry.Properties["ddtype"].value == null ||
                        _entry.Properties["ddtype"].value.ToString() != 1.ToString()
                    )
                {

                    item.Hidden = true;
                }
                else
                {
                    item.Hidden = _OMWrapper.IsHiddenProperty("ddisautonumber");
                }
            }
            updateHiddenProperties();
        }

        /// <summary>
        /// Applies the wrapper's hidden flag for this entry to each item of this category, except
        /// control-specific items, whose visibility AddControlProperties controls.
        /// </summary>
        private void updateHiddenProperties()
        {
            foreach (FieldEntry field in _OMWrapper.FieldDefProperties)
            {
                if (field.Group.ToLower() != _categoryName.ToLower())
                    continue;

                if (_controlProperties.Contains(field.FieldName))
                    continue;

                Item item = findItem(field.Key);
                if (item != null)
                {
                    item.Hidden = _OMWrapper.IsHiddenProperty(field.Key, 
                        COblectModelWrapper.AccessPath(_accessPath, _filedName));
                }
            }
        }

        /// <summary>
        /// Acts only for a control-selector property whose selector item exists, matched ignoring
        /// case. Each control-specific item is then shown only if the control named by fieldValue
        /// defines it. Example: if control A defines x and control B defines y, choosing A shows x
        /// and hides y.
        /// </summary>
        private void AddControlProperties(string propertyName, string propertyType, string fieldValue)
        {

            if (
                (propertyType == "DisplayControlList" && findItem("ddDisplayControl") != null)
                || (propertyType == "EditControlList" && findItem("ddEditControl") != null)
                )
            {
                Dictionary<string, FieldEntry> ctrlCollection = new Dictionary<string, FieldEntry>();
                Item item = findItem(propertyName);

                // If the property has no item, the collection stays empty and every
                // control-specific item is hidden. If fieldValue names no known control, the
                // method returns and visibility is unchanged.
                if (item != null)
                {

                    string controlValue = fieldValue;

                    ControlEntry control = _OMWrapper.GetControlEntry(controlValue);
                    if (control == null)
                    {
                        return;
                    }

                    ctrlCollection = control.ControlProperties;
                }

                foreach (KeyValuePair<string, Item> pair in _items)
                {
                    bool isHidden = _controlProperties.Contains(pair.Key);
                    if (isHidden)
                    {
                        pair.Value.Hidden = !ctrlCollection.ContainsKey(pair.Key);
                    }

                }
            }
        }

        /// <summary>
        /// Refills the bound-column and text-column lists with the columns of the table named by
        /// fieldValue, read through the current base's project connection. Each list starts with
        /// one blank entry, so an empty fieldValue leaves only that blank. Any error is logged.
        /// </summary>
        private void updateConstraints(string propertyName, string fieldValue)
        {
            try
            {
                if (propertyName.ToLower() == _categoryName.ToLower() + "_datasource" && findItem("ddeditcontrol") != null)
                {

                    Item item_bicol = findItem(_categoryName.ToLower() + "_boundcolumn");
                    if (item_bicol != null)
                    {
                        item_bicol.Constraints.Clear();
                        item_bicol.Constraints.Add(" ", "");
                    }

                    Item item_ticol = findItem(_categoryName.ToLower() + "_textcolumn");
                    if (item_ticol != null)
                    {
                        item_ticol.Constraints.Clear();
                        item_ticol.Constraints.Add(" ", "");
                    }

                    if (!string.IsNullOrEmpty(fieldValue))
                    {
                        string catalog = _OMWrapper.DataDictionaryBase.Catalog;
                        string schema = _OMWrapper.DataDictionaryBase.Schema;

                        DD.GUI.CcsOM.CcdbConnection conn = this._OMWrapper.DataDictionaryBase.Project.Connections[this._OMWrapper.DataDictionaryBase.Name];

                        bool useDelimiters = conn.UseDelimiters;
                        // Delimiters are forced on for the column query. The connection's own
                        // setting is restored in finally, even when GetColumns throws.
                        try
                        {
                            conn.UseDelimiters = true;
                            List<string> columns = conn.GetColumns(catalog, schema, fieldValue);

                            if (item_ticol != null)
                            {
                                foreach (string col in columns)
                                {
                                    item_ticol.Constraints.Add(col, col);
                                }
                            }

                            if (item_bicol != null)
                            {
                                foreach (string col in columns)
                                {
                                    item_bicol.Constraints.Add(col, col);
                                }
                            }
                        }
                        finally
                        {
                            conn.UseDelimiters = useDelimiters;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                DD.GUI.Logger.Write(e);
            }
        }

        /// <summary>
        /// Checks a new name before the edit is kept. The normalised name is checked against the
        /// current field path. Any result other than nonChangeName cancels the edit and shows a
        /// translated alert for an empty, existing or otherwise invalid name.
        /// </summary>
        private void _propertyGrid_AfterEdit(object sender, _DPropertyGridEvents_AfterEditEvent e)
        {
            if (((e.item.Tag)).ToString().Equals("name", StringComparison.OrdinalIgnoreCase))
            {
                string place = _filedName;

                List<string> accessPath = COblectModelWrapper.AccessPath(_accessPath, place);
                int checkResult = _OMWrapper.CheckNewName(accessPath,
                    _OMWrapper.NormaliseName(_OMWrapper.DataDictionaryBase.Name, e.newValue, true));
                if (checkResult != (int)NewNameCheckResult.nonChangeName)
                {
                    e.cancel = true;
                    switch (checkResult)
                    {
                        case (int)NewNameCheckResult.emptyLabel:
                            System.Windows.Forms.MessageBox.Show(_transl.GetString("ALERT_EMPTY_LABEL").ToString(), _transl.GetString("ALERT_CAPTION").ToString());
                            break;
                        case (int)NewNameCheckResult.nameExists:
                            System.Windows.Forms.MessageBox.Show(_transl.GetString("ALERT_NAME_EXISTS").ToString(), _transl.GetString("ALERT_CAPTION").ToString());
                            break;
                        default:
                            System.Windows.Forms.MessageBox.Show(_transl.GetString("ALERT_INVALID_NAME").ToString(), _transl.GetString("ALERT_CAPTION").ToString());
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the entry's stored ddtype when it is not null, else the ddtype definition's
        /// default, else "".
        /// </summary>
        private string GetDDTypeValue()
        {
            String fieldValue = (_OMWrapper.GetFieldProperty("ddtype").FieldValue ?? "").ToString();
            if (_entry.Properties.ContainsKey("ddtype") && _entry.Properties["ddtype"].value != null)
            {
                fieldValue = _entry.Properties["ddtype"].value.ToString();
            }
            return fieldValue;
        }

        /// <summary>
        /// Handles item buttons, dispatching on the item's Tag.
        /// </summary>
        void _propertyGrid_InplaceButtonDown(object sender, AxXtremePropertyGrid._DPropertyGridEvents_InplaceButtonDownEvent e)
        {
            // Here the handle stored on MainWindow is the grid's grandparent window, not the grid
            // itself as in the Enter and GotFocus handlers.
            uint mainDockPane = ID.GetWindow((uint)_propertyGrid.hWnd, (int)(ID.GWINDOW.GW_PARENT));
            uint mainDockPane2 = ID.GetWindow(mainDockPane, (int)(ID.GWINDOW.GW_PARENT));

            MainWindow.PropertyGridHandle = (int)mainDockPane2;

            if (e.button.Item.Tag != null)
            {
                string nameOfControl = ((e.button.Item.Tag)).ToString().ToLower();

                string controlType = null;
                string ctrlName = null;

                if (_categoryName.Equals("display"))
                    controlType = "dddisplaycontrol";
                else if (_categoryName.Equals("input"))
                    controlType = "ddeditcontrol";

                // The description and the caption open the message dialog only when the project
                // has locales. The mode is "edit" when the value is already a locale translation
                // and "add" otherwise. A changed result is written to the item, the entry's
                // property and its attribute, the report is refreshed, and the wrapper is marked
                // modified. The handler returns here in every case.
                if (nameOfControl.Equals("dddescription", StringComparison.CurrentCultureIgnoreCase) ||
                    nameOfControl.Equals("input_caption", StringComparison.CurrentCultureIgnoreCase)
                   )
                {
                    if (_OMWrapper.IsLocaleExist())
                    {
                        object ret = DD.GUI.Dialogs.HtmlDialogHelper.ShowRS(
                            "\\Dialogs\\Project\\AddNewMessage.html",
                            _OMWrapper.Project.CCProject,
                            e.button.Item.Value,
                            PropertiesDialog.IsLocaleTranslation(e.button.Item.Value.ToString())? "edit" : "add"
                            );

                        if ((ret != null) && (!e.button.Item.Value.Equals(ret)))
                        {
                            e.button.Item.Value = ret.ToString();
                            _entry.ChangeProperty(nameOfControl, ret);
                            _entry.ChangeAttribute(nameOfControl, ret.ToString());
                            _parentForm.UpdateReport();
                            _OMWrapper.Modified = true;
                        }

                    }
                    return;
                }

                // Otherwise the configuration of the control chosen for this category supplies the
                // matching property, found by the same name rule as in ApplyTypeLib.
                if (_entry.Properties.ContainsKey(controlType))
                {

                    ctrlName = _entry.Properties[controlType].value.ToString();

                    if (_OMWrapper.ControlsConfig.ContainsKey(ctrlName))
                    {
                        ControlsConfigXml ctrls = _OMWrapper.ControlsConfig[ctrlName];
                        ControlConfigProperty prop = null;

                        foreach (string propTypeLibFieldName in ctrls.Properties.Keys)
                        {
                            if (nameOfControl.Equals(_categoryName.ToLower() + "_" + propTypeLibFieldName.ToLower()))
                            {
                                prop = ctrls.Properties[propTypeLibFieldName];
                                break;
                            }
                        }

                        if (prop != null && prop.CustomDialog && prop.CustomDialogPath != null)
                        {
                            FieldEntry DDProperty = null;
                            // The loop keeps the last definition whose name equals the tag
                            // exactly, with case. With no match, no dialog opens.
                            for (int i = 0; i < _OMWrapper.FieldDefProperties.Count; i++)
                            {
                                if (_OMWrapper.FieldDefProperties[i].FieldName.Equals(e.button.Item.Tag.ToString()))
                                {
                                    DDProperty = _OMWrapper.FieldDefProperties[i];
                                }
                            }

                            if (DDProperty != null)
                            {
                                ShowEditHrefSourceDialog(e.button.Item, DDProperty, ctrlName);
                            }

                        }

                        // A listSource of "CCDataSource" fills the list with the connection's
                        // table names when the button is pressed.
                        if (prop != null)
                        {
                            if (prop.Keys.Contains("listSource") && string.Equals("CCDataSource", prop["listSource"]))
                            {

                                Item tablesConstraintItem = findItem(nameOfControl);
                                if (tablesConstraintItem != null)
                                    AddTablesConstraint(tablesConstraintItem);
                            }
                        }
                    }
                }

                // Any property whose tag contains "events" opens the modal events dialog with this
                // category's selector name. This check runs after the configuration checks above,
                // not in place of them.
                if (((e.button.Item.Tag)).ToString().ToLower().Contains("events"))
                {
                    DD.GUI.Dialogs.EventsDialog dlg = new DD.GUI.Dialogs.EventsDialog(
                        _OMWrapper,
                        COblectModelWrapper.AccessPath(_accessPath, _filedName),
                        ((e.button.Item.Tag)).ToString().ToLower(),
                        (_categoryName.ToLower() == "input"? "ddeditcontrol" : "dddisplaycontrol")
                        );
                    dlg.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Throws InvalidOperationException when there is no wrapper or no base. Otherwise the list
        /// is reset to one blank entry and then filled with the connection's table names. A
        /// connection error is logged and leaves the entries added before it.
        /// </summary>
        private void AddTablesConstraint(Item pgi)
        {
            if (_OMWrapper == null || _OMWrapper.DataDictionaryBase == null)
            {
                throw new InvalidOperationException();
            }

            try
            {
                pgi.Constraints.Clear();
                pgi.Constraints.Add(" ", " ");

                CcdbConnection conn = this._OMWrapper.DataDictionaryBase.Project.Connections[this._OMWrapper.DataDictionaryBase.Name];
                bool useDelimiters = conn.UseDelimiters;
                // Delimiters are forced on only for the listing, and the previous setting is
                // restored in finally.
                try
                {
                    conn.UseDelimiters = true;
                    CcdbConnection.CcdbTableCollection tables = conn.GetTableList();
                    foreach (CcdbTableRecord tableRec in tables)
                    {
                        pgi.Constraints.Add(tableRec.TableName, tableRec.TableName);
                    }
                }
                finally
                {
                    conn.UseDelimiters = useDelimiters;
                }
            }
            catch (Exception e)
            {
                Logger.Write(e);
            }
        }

        /// <summary>
        /// Gives the grid both selection and keyboard focus.
        /// </summary>
        public void ActivateControlOnTab()
        {
            _propertyGrid.Select();
            _propertyGrid.Focus();
        }

        /// <summary>
        /// True only when the entry's parent is a BaseEntryTable whose ddtabletype value equals the
        /// string "Query". False when there is no entry or no parent.
        /// </summary>
        public bool IsQueryFieldProperty
        {
            get
            {
                return 
                    this._entry != null && 
                    this._entry.Parent != null && (this._entry.Parent is BaseEntryTable) &&
                    this._entry.Parent.Properties.ContainsKey("ddtabletype") && 
                    object.Equals("Query", this._entry.Parent.Properties["ddtabletype"].value);
            }
        }

        public int PropertyGridHWND
        {
            get
            {
                return this._propertyGrid.hWnd;
            }
        }

        
        /// <summary>
        /// Rebuilds this category's datasource list from every table the wrapper reports: a blank
        /// first entry, then names normalised for the current base. The current value is left as it
        /// is.
        /// </summary>
        private void _OMWrapper_RefreshTableConstraints()
        {
            List<TableInfo> tablesInfo = this._OMWrapper.GetAllTables(true);

            foreach (string tableConstrName in new string[]{
                _categoryName.ToLower()+"_datasource"
            })
            {
                Item item = findItem(tableConstrName);
                if (item != null)
                {
                    item.Constraints.Clear();
                    item.Constraints.Add(" ", "");

                    foreach (TableInfo tableInfo in tablesInfo)
                    {
                        item.Constraints.Add(
                            this._OMWrapper.NormaliseName(_OMWrapper.DataDictionaryBase.Name,tableInfo.Name, false),
                            this._OMWrapper.NormaliseName(_OMWrapper.DataDictionaryBase.Name, tableInfo.Name, false));
                    }
                }
            }
        }

        private string ToYsBool(bool value)
        {
            return value ? YsTrue : YsFalse;
        }

        /// <summary>
        /// Only "true", in any case, gives "Yes". Example: "TRUE" gives Yes, while "1", "" and null
        /// give No.
        /// </summary>
        private string ToYsBool(string value)
        {
            return (!string.IsNullOrEmpty(value)) ? ToYsBool(value.ToLower().Equals(bool.TrueString.ToLower())) : ToYsBool(false);
        }

        /// <summary>
        /// Only "yes", in any case, gives true. Example: "Yes" gives true, while "No" and "" give
        /// false.
        /// </summary>
        private bool ParseYsBool(string value)
        {
            return (!string.IsNullOrEmpty(value)) && value.ToLower().Equals(YsTrue.ToLower());
        }

        /// <summary>
        /// Example: "ddType" is looked up under PROPERTIES_CAPTION_ddtype.
        /// </summary>
        private string GetTranslationForCaption(string propertyName)
        {
            return _transl.GetString(PropertyPrefix + propertyName.ToLower()).ToString();
        }

        public void UpdateField(string[] accessPath)
        {
        }

        /// <summary>
        /// Builds DialogParameters from the connection name, this control's path, the entry and
        /// each control-specific item's current value. It then opens the HTML dialog at the
        /// definition's DDDialogPath when the project object is an ICCProject. If the dialog
        /// returns true, the link properties, href type and href source it left in parameters are
        /// written to the object model for this category, and the item shows the new href source.
        /// </summary>
        private void ShowEditHrefSourceDialog(Item item, FieldEntry ddProperty, string controlType)
        {
            if (ddProperty == null || controlType == null)
                return;

            DD.GUI.Dialogs.DialogParameters parameters = new DD.GUI.Dialogs.DialogParameters();
            parameters.ComponentName = controlType;
            parameters.ControlCategory = _categoryName;
            if (_OMWrapper != null && _OMWrapper.DataDictionaryBase != null)
            {
                parameters.Connection = _OMWrapper.DataDictionaryBase.Name;
            }
            // Index 0 of the path is the catalog, 1 the schema and 2 the datasource. With fewer
            // than three segments those parameters stay unset.
            if (_accessPath != null && _accessPath.Count >= 3)
            {
                parameters.DatasourceCatalog    = _accessPath[0];
                parameters.DatasourceSchema     = _accessPath[1];
                parameters.Datasource           = _accessPath[2];
            }
            if (_entry != null)
            {
                parameters.DatasourceField = _entry.AccessName;
            }
            if (_controlProperties != null)
            {
                foreach (string key in _controlProperties)
                {
                    parameters[key] = this._items[key].Value.ToString();
                }
            }

            if ("input".Equals(this._categoryName) && this._entry.Properties.ContainsKey("ddinputlinkproperties"))
            {
                parameters.LinkProperties = (string)this._entry.Properties["ddinputlinkproperties"].value;
            }
            if ("display".Equals(this._categoryName) && this._entry.Properties.ContainsKey("dddisplaylinkproperties"))
            {
                parameters.LinkProperties = (string)this._entry.Properties["dddisplaylinkproperties"].value;
            }

            object ret = null;


            // Find the CCProject object
            object dlgParent = _OMWrapper.GetProjectObject();

            // Arguments for CodeCharge
            object arg1 = parameters; // dialog parameters
            object arg2 = null;

            // Dialog Path for DDDialog
            if (dlgParent is CCPROJECTLib.ICCProject)
            {
                ret = DD.GUI.Dialogs.HtmlDialogHelper.Show(ddProperty.DDDialogPath, dlgParent, arg1, arg2);
                if (ret is bool && (bool)ret == true)
                {
                    // The item's value from before the dialog is written first and the dialog's
                    // results after it. If the item is the href source itself, its old value is
                    // then replaced by parameters.HrefSource.
                    AxXtremePropertyGrid._DPropertyGridEvents_ValueChangedEvent e = new AxXtremePropertyGrid._DPropertyGridEvents_ValueChangedEvent(item);
                    onValueChanged_PropertyGrig(this, e);

                    // This path ends in the entry's AccessName rather than _filedName.
                    List<string> accessPath = new List<string>(_accessPath);
                    accessPath.Add(_entry.AccessName);
                    if ("input".Equals(this._categoryName))
                    {
                        _OMWrapper.ChangeProperty("ddinputlinkproperties", accessPath, parameters.LinkProperties);
                        _OMWrapper.ChangeProperty("input_hreftype", accessPath, parameters.InputHrefType);
                        _OMWrapper.ChangeProperty("input_hrefsource", accessPath, parameters.HrefSource);
                    }
                    if ("display".Equals(this._categoryName))
                    {
                        _OMWrapper.ChangeProperty("dddisplaylinkproperties", accessPath, parameters.LinkProperties);
                        _OMWrapper.ChangeProperty("display_hreftype", accessPath, parameters.DisplayHrefType);
                        _OMWrapper.ChangeProperty("display_hrefsource", accessPath, parameters.HrefSource);
                    }
                    item.Value = parameters.HrefSource;
                    
                }
            }
 
        }
    }
}
