/*
 * Edits the properties of one table entry in an object model: two text boxes hold the display and
 * input table captions, and a property grid shows one row per table-definition field. The
 * constructor finds the entry from an access path, reads its table type and subscribes to the
 * model wrapper's change events. On Load, displayData fills the grid by calling insertProperty
 * once per field. Edits flow back to the wrapper through the grid's ValueChanged and AfterEdit
 * handlers and the caption boxes' LostFocus handler, while wrapper events update the matching grid
 * rows. The access path is shared state that renames rewrite, and Dispose must run Deinit to
 * detach every handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;


using DD.GUI;
using AxXtremePropertyGrid;
using XtremePropertyGrid;

namespace DD.GUI
{
	/// <summary>
	/// Keeps this control out of COM type export.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class PropertiesDialog : UserControl, ITabProperty
	{
		COblectModelWrapper _OMWrapper;
		/// <summary>
		/// Private copy of the caller's path with the root excluded; its last element names the
		/// entry and is rewritten whenever the entry is renamed.
		/// </summary>
		List<string> _accessPath;
		Translations _transl;
	    /// <summary>
	    /// Holds the entry's "ddtabletype" property, or "TABLE" when it is absent; it drives hiding
	    /// by table type and whether the name row is read-only.
	    /// </summary>
	    string _tableType = "TABLE";

		#region Private/Public items

		/// <summary>
		/// The single "General" category that holds every grid row; findItem, SelectFirstItem and
		/// NotifyTabPressed walk its children, so it must exist before displayData runs.
		/// </summary>
		private XtremePropertyGrid.PropertyGridItem		_Category;
		private XtremePropertyGrid.PropertyGridGlobalSettings  _gridGlobalSettings = new XtremePropertyGrid.PropertyGridGlobalSettingsClass();
		#endregion

        /// <summary>
        /// The entry found from the access path in the constructor; when it is null, displayData
        /// leaves the grid empty.
        /// </summary>
        private BaseEntry _entry;
        private System.ComponentModel.IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private TableLayoutPanel tableLayoutPanel4;
        private Label lblInputTableCaption;
        private TextBox txtDisplayTableCatption;
        private TextBox txtInputTableCatption;
        private Label lblDisplayTableCaption;
        private Dialogs.Wrappers.XtremePropertyGridWrapper _axPropertyGrid;
        private Button btnDisplay;
        private Button btnInput;

		public PropertiesDialog(COblectModelWrapper owmwrapper, List<string> accessPath, Translations transl)
		{
			_OMWrapper = owmwrapper;
			// The path is copied before ExcludeRoot, so that call and later renames change only
			// this copy and not the caller's list.
			_accessPath = new List<string>( accessPath );
			_OMWrapper.ExcludeRoot(_accessPath);
			_transl = transl;
			
			_entry = _OMWrapper.GetEntry(_accessPath);

		    if (_entry != null && _entry.Properties != null && _entry.Properties.ContainsKey("ddtabletype") &&
		        _entry.Properties["ddtabletype"].value != null)
		    {
		        _tableType = _entry.Properties["ddtabletype"].value.ToString();
		    }

			// These subscriptions are removed in Deinit, which Dispose calls; otherwise the
			// wrapper would keep calling into a disposed control.
			_OMWrapper.FieldNameChanged += _OMWrapper_FieldNameChanged;
			_OMWrapper.AttributeChanged += _OMWrapper_AttributeChanged;
            _OMWrapper.RefreshTableConstraints += _OMWrapper_RefreshTableConstraints;

			_gridGlobalSettings.License =
@"Property Grid Control Copyright (c) 2003-2011 Codejock Software
PRODUCT-ID: Codejock.PropertyGrid.ActiveX.v15.1
VALIDATE-CODE: XXX-XXX-XXX-XXX";

			InitializeComponent();
			
			// The designer sets the label texts to resource keys, so they are translated only
			// after InitializeComponent has created the labels.
			lblDisplayTableCaption.Text = (string)transl.GetString(lblDisplayTableCaption.Text);
			lblInputTableCaption.Text = (string)transl.GetString(lblInputTableCaption.Text);
		}

        public bool HelpVisible
        {
            get { return _axPropertyGrid.HelpVisible; }
            set { _axPropertyGrid.HelpVisible = value; }
        }

		/// <summary>
		/// If a caption box still has focus, its LostFocus handler has already been detached and
		/// would not save the text, so the captions are written here instead.
		/// </summary>
		private void Deinit()
		{
			_OMWrapper.FieldNameChanged -= _OMWrapper_FieldNameChanged;
			_OMWrapper.AttributeChanged -= _OMWrapper_AttributeChanged;
            _OMWrapper.RefreshTableConstraints -= _OMWrapper_RefreshTableConstraints;
			txtDisplayTableCatption.LostFocus -= txtTableCatption_LostFocus;
			txtInputTableCatption.LostFocus -= txtTableCatption_LostFocus;

			if (txtDisplayTableCatption.Focused || txtInputTableCatption.Focused)
			{
				UpdateTableCaptions();
			}
		}


		/// <summary>
		/// Works on the normalised last element of the given path. If the row shows that name, the
		/// row is cleared both in the grid and in the model. The first choice whose caption matches
		/// is then removed, and the loop stops there.
		/// </summary>
		private void RemoveConstraint(List<string> accessPath, string propertyName)
		{
			XtremePropertyGrid.PropertyGridItem item = findItem(propertyName);
			if (item == null)
				return;

			if (item.Value != null && item.Value.ToString() == _OMWrapper.NormaliseName(accessPath[accessPath.Count - 1], false))
			{
				item.Value = "";
				_OMWrapper.ChangeProperty(propertyName, _accessPath, "");
			}

			foreach (XtremePropertyGrid.PropertyGridItemConstraint constraint in item.Constraints)
			{
				if (constraint.Caption == _OMWrapper.NormaliseName(accessPath[accessPath.Count - 1], false))
				{
					item.Constraints.Remove(constraint.Index + 1);
					return;
				}
			}
		}

		/// <summary>
		/// Adds newItemName as both caption and value of a new drop-down choice; it does nothing
		/// when no row carries that tag.
		/// </summary>
		private void InsertConstraint(string propertyName, string newItemName)
		{
			XtremePropertyGrid.PropertyGridItem item = findItem(propertyName);
			if (item == null)
				return;

			item.Constraints.Add(newItemName, newItemName);
		}


		/// <summary>
		/// Reacts only to changes for the current base and for exactly this entry's path, compared
		/// element by element ignoring case: ["Tables","Orders"] matches ["tables","ORDERS"] but
		/// not ["Tables"]. Names are shown normalised. List-typed values are mapped from the stored
		/// value to the display name, so the row shows the same text that insertProperty would.
		/// </summary>
		void _OMWrapper_AttributeChanged(List<string> accessPath, string strPropertyName, string strPropertyValue, string baseName)
		{
			if (!_OMWrapper.BaseIsCurrent(baseName))
				return;

			if (accessPath.Count != _accessPath.Count)
				return;

			for (int i = 0; i < _accessPath.Count; i++)
			{
				if (!_accessPath[i].Equals(accessPath[i], StringComparison.OrdinalIgnoreCase))
					return;
			}

			XtremePropertyGrid.PropertyGridItem item = findItem(strPropertyName);

			if (item != null)
			{
		        if (strPropertyName.ToLower() == "name")
		        {
		            item.Value = _OMWrapper.NormaliseName(strPropertyValue, false);
		        }
		        else
		        {
		            string fieldTypeName = _OMWrapper.GetTableProperty(strPropertyName).FieldType;
		            if (TypesController.IsLoaded(fieldTypeName))
		            {
		                TypeItem type = TypesController.GetCCSType(fieldTypeName);
		                item.Value = type.GetNameByValue(strPropertyValue);
		            }
		            else
		            {
		                item.Value = strPropertyValue;
		            }
		        }
		    }
		}

		/// <summary>
		/// The root is removed from the incoming path first so it compares with _accessPath, which
		/// was stored the same way. On a match, the name row shows the normalised name and the path
		/// keeps the raw new name, so later ChangeProperty calls reach the renamed entry.
		/// </summary>
		void _OMWrapper_FieldNameChanged(List<string> accessPath, string newName)
		{

			_OMWrapper.ExcludeRoot( accessPath);

			if (accessPath.Count != _accessPath.Count)
				return;

			for (int i = 0; i < _accessPath.Count; i++)
			{
				if (!_accessPath[i].Equals(accessPath[i], StringComparison.OrdinalIgnoreCase))
					return;
			}

			XtremePropertyGrid.PropertyGridItem item = findItem("name");
			if (item == null)
				return;

			item.Value = _OMWrapper.NormaliseName(newName, false);

			_accessPath[_accessPath.Count - 1] = newName;

		}

		/// <summary>
		/// Matches on the Tag, which insertProperty sets to the field name, rather than on the
		/// translated caption; the comparison ignores case and the first match wins, otherwise null
		/// is returned.
		/// </summary>
		private XtremePropertyGrid.PropertyGridItem findItem(string fieldName)
		{
			foreach(XtremePropertyGrid.PropertyGridItem item in _Category.Childs)
				if (item.Tag.ToString().Equals(fieldName, StringComparison.OrdinalIgnoreCase) )
					return item;

			return null;
		}

		private void PropertiesDialog_Load(object sender, EventArgs e)
		{
			// The category is created only once; displayData clears its children on every call.
			if (_Category == null)
				_Category = _axPropertyGrid.AddCategory( "General");
			displayData();

			// Help is turned off after displayData because endAddingProperties switches it on.
			_axPropertyGrid.HelpVisible = false;
			_axPropertyGrid.AutoScroll = false;
		}

		/// <summary>
		/// Picks the row kind from the field type: Integer or Number gives a number row, Boolean a
		/// bool row, a loaded list type a text row with a drop-down of its names, the three
		/// custom-table properties a drop-down of tables, and anything else plain text. Each
		/// caption comes from "PROPERTIES_CAPTION_" plus the lower-case field name, and the Tag
		/// keeps the field name for lookups.
		/// </summary>
		public void insertProperty(FieldEntry entry, string propValue)
		{
			string strPropertyName	= entry.FieldName;
			string strPropertyType	= entry.FieldType;

			XtremePropertyGrid.PropertyGridItem property;
			
			bool booHide = false;

            // Hidden rows are still created, so findItem and attribute updates can still reach
            // them.
            if (_OMWrapper.IsHiddenProperty(strPropertyName) || _OMWrapper.IsHiddenByTableType(strPropertyName, _tableType))
                booHide = true;

			// The two caption properties also fill the text boxes, and they still get their own
			// grid rows below.
			if (strPropertyName.Equals("grid_caption"))
				txtDisplayTableCatption.Text = propValue;

			if (strPropertyName.Equals("record_caption"))
				txtInputTableCatption.Text = propValue;

			if (strPropertyType.Equals("Integer", StringComparison.OrdinalIgnoreCase) ||
				strPropertyType.Equals("Number", StringComparison.OrdinalIgnoreCase))
			{
				property = _Category.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeNumber,
					_transl.GetString("PROPERTIES_CAPTION_" + strPropertyName.ToLower()).ToString(), 
					propValue );
			    property.Tag = strPropertyName;
			    property.Hidden = booHide;
			}
            else if (strPropertyType.Equals("Boolean", StringComparison.OrdinalIgnoreCase))
			{
				property = _Category.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeBool,
					_transl.GetString("PROPERTIES_CAPTION_" + strPropertyName.ToLower()).ToString(), 
					propValue );
			    property.Tag = strPropertyName;
			    property.Hidden = booHide;
			}
            else if (TypesController.IsLoaded(strPropertyType))
            {
                TypeItem type = TypesController.GetCCSType(strPropertyType);

                property = _Category.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText,
                    _transl.GetString("PROPERTIES_CAPTION_" + strPropertyName.ToLower()).ToString(),
                    propValue);
                property.Flags = PropertyItemFlags.xtpItemHasEdit | PropertyItemFlags.xtpItemHasComboButton;

                // PropertyFromListOnly decides both whether a blank first choice is offered and
                // the value of ConstraintEdit.
                bool predefinedOnly = _OMWrapper.PropertyFromListOnly(strPropertyName);
                if (!predefinedOnly)
                    property.Constraints.Add(" ", "");

                // Each key serves as both caption and value, so the grid holds display names;
                // _axPropertyGrid_ValueChanged turns them back into stored values with
                // GetValueByName.
                foreach (KeyValuePair<string, TypeValueItem> keyValuePair in type.ListOfValues)
                    property.Constraints.Add(keyValuePair.Key, keyValuePair.Key);
                property.Tag = strPropertyName;
                property.Hidden = booHide;
                property.AutoComplete = true;
                property.ConstraintEdit = predefinedOnly;
                
                // An empty stored value is replaced by the table-definition default, and the
                // change handler is called directly so the default also reaches the model. For
                // example, with an empty value and a default of "x", the row shows "x" and
                // ChangeProperty gets GetValueByName("x"). A null value takes the else branch.
                if (propValue != null && propValue == "")
                {
                    object objdefvalue = _OMWrapper.GetTableProperty(strPropertyName.ToLower()).FieldValue;
                    string defvalue = (objdefvalue ?? "").ToString();
                    if (!string.IsNullOrEmpty(defvalue))
                    {
                        property.Value = defvalue;
                        var e = new _DPropertyGridEvents_ValueChangedEvent(property);
                        _axPropertyGrid_ValueChanged(this, e);
                    }
                }
                else
                    property.Value = type.GetNameByValue(propValue);
                // Button rows drop their choices and get an expand button, whose click raises
                // InplaceButtonDown.
                if (entry.ControlType == "Button")
                {
                    property.Flags = PropertyItemFlags.xtpItemHasExpandButton;
                    property.Constraints.Clear();
                }
            }
			else
			{
				if (strPropertyName.ToLower() == "ddcustomdelete" || strPropertyName.ToLower() == "ddcustomupdate" || strPropertyName.ToLower() == "ddcustominsert")
				{
                    List<TableInfo> tables = _OMWrapper.GetAllTables(true);

					property = _Category.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, 
						_transl.GetString("PROPERTIES_CAPTION_" + strPropertyName.ToLower()).ToString(), 
						propValue);
                    property.Flags = PropertyItemFlags.xtpItemHasEdit | PropertyItemFlags.xtpItemHasComboButton;

					// The empty first choice lets the user clear the setting; query tables are
					// left out, and _OMWrapper_RefreshTableConstraints rebuilds the same list.
					property.Constraints.Add("", "");

                    foreach (TableInfo table in tables)
                    {
                        if (table.TableType != "Query")
                        {
                            property.Constraints.Add(_OMWrapper.NormaliseName(table.Name, false), _OMWrapper.NormaliseName(table.Name, false));
                        }
                        
                    }
					property.ConstraintEdit = false;
			        property.Hidden = booHide;
			        property.Tag = strPropertyName;
			        property.AutoComplete = true;
				}
				else
				{
                    string objectValue = propValue;
                    // Only the name row is shown normalised with false; ValueChanged normalises it
                    // back with true before renaming.
                    if (propValue != null && strPropertyName.ToLower() == "name")
                    {
                        objectValue = _OMWrapper.NormaliseName(propValue, false);
                    }

					property = _Category.AddChildItem(XtremePropertyGrid.PropertyItemType.xtpItemTypeText, 
						_transl.GetString("PROPERTIES_CAPTION_" + strPropertyName.ToLower()).ToString(),
						objectValue);

			        property.Tag = strPropertyName;
			        property.Hidden = booHide;

                    // When adding fields is disabled, the name can't be edited, except on query
                    // tables.
                    if (ID.IsAddingFieldsDisabled && strPropertyName.ToLower() == "name" && _tableType != "Query")
                        property.ReadOnly = true;

                    if (entry.ControlType == "Button")
                        property.Flags = PropertyItemFlags.xtpItemHasExpandButton;
				}
			}
		}
		
		/// <summary>
		/// With no sorting, rows stay in the order they were added.
		/// </summary>
		public void endAddingProperties()
		{
			_axPropertyGrid.ToolBarVisible = false;
			_axPropertyGrid.PropertySort = XtremePropertyGrid.PropertySort.xtpSortNoSort;
			_axPropertyGrid.HelpVisible = true;
			_axPropertyGrid.HelpHeight = 50;
		}

		/// <summary>
		/// Rebuilds every row. Each value is the entry's own property when it is present and
		/// non-null, else the field's default, else "". For example, a default of "Orders" and an
		/// entry value of "My orders" gives "My orders". The first selectable row is selected only
		/// when nothing is selected yet.
		/// </summary>
		public void displayData()
		{
			_Category.Childs.Clear();
			if (_entry == null)
			{
				endAddingProperties();
		        return;
			}
            // Categorized sort is set only while rows are added; endAddingProperties then switches
            // sorting off.
            _axPropertyGrid.PropertySort = XtremePropertyGrid.PropertySort.xtpSortCategorized;
			string value;
            foreach (FieldEntry field in _OMWrapper.TableDefProperties)
            {
                value = (field.FieldValue != null) ? field.FieldValue.ToString() : "";
                if (_entry.Properties != null && _entry.Properties.ContainsKey(field.Key))
                    if (_entry.Properties[field.Key].value != null)
                        value = _entry.Properties[field.Key].value.ToString();
                insertProperty( field, value );                
            }
			endAddingProperties();

			if (_axPropertyGrid.Selected == null)
				SelectFirstItem();
		}

		/// <summary>
		/// Selected is read back after it is set, and the loop moves on to the next row whenever
		/// setting it did not take effect.
		/// </summary>
		private void SelectFirstItem()
		{
			foreach (XtremePropertyGrid.PropertyGridItem item in _Category.Childs)
			{
				item.Selected = true;
				if (item.Selected)
					return;
			}
		}

		/// <summary>
		/// Writes both captions and then calls SetDDChanges, which ApplyChange does not do.
		/// </summary>
		private void UpdateTableCaptions()
		{
			string displayCaption = txtDisplayTableCatption.Text;
			string inputCaption = txtInputTableCatption.Text;

			if (_OMWrapper != null && _accessPath != null)
			{
				_OMWrapper.ChangeProperty("grid_caption", _accessPath, displayCaption);
				_OMWrapper.ChangeProperty("record_caption", _accessPath, inputCaption);
				_OMWrapper.SetDDChanges();				
			}		
		}

		private void _axPropertyGrid_ValueChanged(object sender, _DPropertyGridEvents_ValueChangedEvent e)
		{
            // Rows without a Tag aren't bound to a property and are ignored.
            if (e.item.Tag == null)
                return;

			// Value is converted to string, so number and boolean items are passed on as text,
			// booleans in lower case as the model stores them. A null value becomes "".
			string fieldValue = e.item.Value is bool ? e.item.Value.ToString().ToLower() : (e.item.Value ?? "").ToString();
			string strPropertyName = e.item.Tag.ToString().ToLower();

            // List-typed values arrive as display names and are turned back into stored values
            // before they are written.
            string fieldTypeName = _OMWrapper.GetTableProperty(strPropertyName).FieldType;
            if (TypesController.IsLoaded(fieldTypeName))
            {
                TypeItem type = TypesController.GetCCSType(fieldTypeName);
                fieldValue = type.GetValueByName(fieldValue);
            }

			// A name change renames the entry, then updates the last path element so later changes
			// still address it. Copies of the path are passed so the callee can't alter
			// _accessPath.
			if (strPropertyName.Equals("name", StringComparison.OrdinalIgnoreCase))
			{
				_OMWrapper.RenameEntry(new List<string>(_accessPath), _OMWrapper.NormaliseName(fieldValue, true));
                if (_accessPath.Count > 0)
				    _accessPath[_accessPath.Count - 1] = _OMWrapper.NormaliseName(fieldValue, true);
			}
			else
			{
				_OMWrapper.ChangeProperty(strPropertyName, new List<string>(_accessPath), fieldValue);
			}
		}

		/// <summary>
		/// Only the name row is checked. Any CheckNewName result other than nonChangeName shows a
		/// translated alert (empty name, existing name, or otherwise invalid) and sets e.cancel to
		/// reject the edit.
		/// </summary>
		private void _axPropertyGrid_AfterEdit(object sender, _DPropertyGridEvents_AfterEditEvent e)
		{
            if (e.item.Tag.ToString().Equals("name", StringComparison.OrdinalIgnoreCase))
            {
                int result = _OMWrapper.CheckNewName(new List<string>(_accessPath), _OMWrapper.NormaliseName(e.newValue, true), true);

                if (result != (int)NewNameCheckResult.nonChangeName)
			    {
                    switch (result)
                    {
                        case (int)NewNameCheckResult.emptyLabel:
                            MessageBox.Show(_transl.GetString("ALERT_EMPTY_LABEL").ToString());
                            break;
                        case (int)NewNameCheckResult.nameExists:
                            MessageBox.Show(_transl.GetString("ALERT_NAME_EXISTS").ToString());
                            break;
                        default:
                            MessageBox.Show(_transl.GetString("ALERT_INVALID_NAME").ToString());
                            break;
                    }
                    e.cancel = true;
			    }
            }
		}
        
	    /// <summary>
	    /// Gives the grid focus when its tab is activated.
	    /// </summary>
	    public void ActivateControlOnTab()
		{
			_axPropertyGrid.Select();
			_axPropertyGrid.Focus();
		}

		/// <summary>
		/// Writes both captions to the model without calling SetDDChanges.
		/// </summary>
		public void ApplyChange()
		{
			string displayCaption = txtDisplayTableCatption.Text;
			string inputCaption = txtInputTableCatption.Text;

			if (_OMWrapper != null && _accessPath != null)
			{
				_OMWrapper.ChangeProperty("grid_caption", _accessPath, displayCaption);
				_OMWrapper.ChangeProperty("record_caption", _accessPath, inputCaption);
			}

		}

		/// <summary>
		/// Window handle of the property grid.
		/// </summary>
		public int PropertyGridHWND
		{
			get { return _axPropertyGrid.hWnd; }
		}

        /// <summary>
        /// Rebuilds the drop-down choices of the three custom-table rows as an empty choice plus
        /// every non-query table; rows that are missing are skipped, and current values are left
        /// unchanged.
        /// </summary>
        void _OMWrapper_RefreshTableConstraints()
        {
            List<TableInfo> tables = _OMWrapper.GetAllTables(true);

            string[] propNames = new string[] {"ddcustomdelete", "ddcustomupdate", "ddcustominsert"};
            foreach (string propName in propNames)
            {
                XtremePropertyGrid.PropertyGridItem property = findItem(propName);

                if (property == null)
                    continue;

                property.Constraints.Clear();
                property.Constraints.Add("", "");
                foreach (TableInfo table in tables)
                {
                    if (table.TableType != "Query")
                    {
                        property.Constraints.Add(_OMWrapper.NormaliseName(table.Name, false), _OMWrapper.NormaliseName(table.Name, false));
                    }
                }
            }
        }

        private void _axPropertyGrid_InplaceButtonDown(object sender, _DPropertyGridEvents_InplaceButtonDownEvent e)
        {
            // Goes two GW_CHILD levels down from the grid's window and stores that handle in
            // MainWindow.PropertyGridHandle before any dialog opens.
            uint winHandle = ID.GetWindow((uint)_axPropertyGrid.hWnd, API.GW_CHILD);
            winHandle = ID.GetWindow(winHandle, API.GW_CHILD);

            MainWindow.PropertyGridHandle = (int)winHandle;

            // Rows whose Tag contains "events" open EventsDialog for this entry, using the
            // lower-case tag.
            if (e.button.Item.Tag != null && $"{e.button.Item.Tag}".ToLower().Contains("events"))
            {
                Dialogs.EventsDialog dlg = new Dialogs.EventsDialog(_OMWrapper, _accessPath, $"{e.button.Item.Tag}".ToLower(), "");
                dlg.ShowDialog();
            }
        }

        /// <summary>
        /// Leaving either caption box writes both captions to the model.
        /// </summary>
        private void txtTableCatption_LostFocus(object sender, EventArgs e)
		{
			UpdateTableCaptions();
		}

		/// <summary>
		/// Tab moves focus from the display caption to the input caption and then to the grid.
		/// Inside the grid, the first Tab starts editing the selected row and returns false.
		/// Otherwise the next row that accepts selection is selected and true is returned; after
		/// the last row, false is returned.
		/// </summary>
		public bool NotifyTabPressed()
		{
            if (this.ActiveControl == txtDisplayTableCatption)
            {
                txtInputTableCatption.Focus();
                txtInputTableCatption.SelectAll();
            }
            else if (this.ActiveControl == txtInputTableCatption)
            {
                _axPropertyGrid.Focus();
                _axPropertyGrid.Select();
            }
            else if (this.ActiveControl == _axPropertyGrid)
            {
				bool selectNextInEnum = false;
				PropertyGridItem propItem = _axPropertyGrid.Selected;

				if (propItem != null)
				{
					if (!_axPropertyGrid.EditMode)
					{
						propItem.StartEdit();
						if (_axPropertyGrid.EditMode)
							return false;
					}
					foreach (XtremePropertyGrid.PropertyGridItem item in _Category.Childs)
					{
						if (selectNextInEnum)
						{
							item.Selected = true;
							if (item.Selected)
								return true;
						}

						if (item == propItem)
							selectNextInEnum = true;
					}
				}
				else
				{
					SelectFirstItem();					
				}
				return false;
            }
			return false;
		}


		/// <summary>
		/// Returns true for text such as "{res:Key}", which starts with "{res:" and ends with '}';
		/// an empty string gives false.
		/// </summary>
		public static bool IsLocaleTranslation(string text)
		{
			if ((text.Length > 0) && (text[text.Length - 1] == '}') && (text.StartsWith("{res:")))
				return true;
			return false;
		}

		private void btnDisplay_Click(object sender, EventArgs e)
		{
			// Works only when a locale exists. A resource reference opens the dialog in "edit"
			// mode and other text opens it in "add" mode. A null result leaves the text as it was;
			// the model is written later on LostFocus or ApplyChange.
			if (_OMWrapper.IsLocaleExist())
			{
				object propVal3 = Dialogs.HtmlDialogHelper.ShowRS("\\Dialogs\\Project\\AddNewMessage.html",
										  _OMWrapper.Project.CCProject, txtDisplayTableCatption.Text,
										  IsLocaleTranslation(txtDisplayTableCatption.Text) ? "edit" : "add");

				if (propVal3 != null)
				{
					txtDisplayTableCatption.Text = propVal3.ToString();
				}
			}
		
		}

		private void btnInput_Click(object sender, EventArgs e)
		{
			// Same as btnDisplay_Click, but for the input caption.
			if (_OMWrapper.IsLocaleExist())
			{
				object propVal3 = Dialogs.HtmlDialogHelper.ShowRS("\\Dialogs\\Project\\AddNewMessage.html",
										  _OMWrapper.Project.CCProject, txtInputTableCatption.Text,
										  IsLocaleTranslation(txtInputTableCatption.Text) ? "edit" : "add");

				if (propVal3 != null)
				{
					txtInputTableCatption.Text = propVal3.ToString();
				}
			}
								
		}

        protected override void Dispose(bool disposing)
        {
            // Deinit runs before the components are disposed, while the caption boxes still exist,
            // and it runs whether or not disposing is true.
            Deinit();

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a left panel with two caption rows, each holding a label, a text box and a
        /// "..." button, beside a 250-pixel grid column, and wires the event handlers; Deinit
        /// detaches the LostFocus handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.lblInputTableCaption = new System.Windows.Forms.Label();
            this.txtDisplayTableCatption = new System.Windows.Forms.TextBox();
            this.txtInputTableCatption = new System.Windows.Forms.TextBox();
            this.lblDisplayTableCaption = new System.Windows.Forms.Label();
            this.btnDisplay = new System.Windows.Forms.Button();
            this._axPropertyGrid = new DD.GUI.Dialogs.Wrappers.XtremePropertyGridWrapper();
            this.btnInput = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 250F));
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel4, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._axPropertyGrid, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(640, 72);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel4.ColumnCount = 3;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel4.Controls.Add(this.lblInputTableCaption, 0, 1);
            this.tableLayoutPanel4.Controls.Add(this.txtDisplayTableCatption, 1, 0);
            this.tableLayoutPanel4.Controls.Add(this.txtInputTableCatption, 1, 1);
            this.tableLayoutPanel4.Controls.Add(this.lblDisplayTableCaption, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.btnDisplay, 2, 0);
            this.tableLayoutPanel4.Controls.Add(this.btnInput, 2, 1);
            this.tableLayoutPanel4.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 2;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel4.Size = new System.Drawing.Size(384, 66);
            this.tableLayoutPanel4.TabIndex = 3;
            // 
            // lblInputTableCaption
            // 
            this.lblInputTableCaption.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblInputTableCaption.AutoSize = true;
            this.lblInputTableCaption.Location = new System.Drawing.Point(3, 36);
            this.lblInputTableCaption.Name = "lblInputTableCaption";
            this.lblInputTableCaption.Size = new System.Drawing.Size(114, 26);
            this.lblInputTableCaption.TabIndex = 1;
            this.lblInputTableCaption.Text = "INPUT_TABLE_CAPTION";
            // 
            // txtDisplayTableCatption
            // 
            this.txtDisplayTableCatption.AllowDrop = true;
            this.txtDisplayTableCatption.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDisplayTableCatption.Location = new System.Drawing.Point(123, 6);
            this.txtDisplayTableCatption.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.txtDisplayTableCatption.MinimumSize = new System.Drawing.Size(10, 4);
            this.txtDisplayTableCatption.Name = "txtDisplayTableCatption";
            this.txtDisplayTableCatption.Size = new System.Drawing.Size(231, 20);
            this.txtDisplayTableCatption.TabIndex = 2;
            this.txtDisplayTableCatption.LostFocus += new System.EventHandler(this.txtTableCatption_LostFocus);
            // 
            // txtInputTableCatption
            // 
            this.txtInputTableCatption.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtInputTableCatption.Location = new System.Drawing.Point(123, 39);
            this.txtInputTableCatption.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.txtInputTableCatption.Name = "txtInputTableCatption";
            this.txtInputTableCatption.Size = new System.Drawing.Size(231, 20);
            this.txtInputTableCatption.TabIndex = 3;
            this.txtInputTableCatption.LostFocus += new System.EventHandler(this.txtTableCatption_LostFocus);
            // 
            // lblDisplayTableCaption
            // 
            this.lblDisplayTableCaption.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDisplayTableCaption.AutoSize = true;
            this.lblDisplayTableCaption.Location = new System.Drawing.Point(3, 3);
            this.lblDisplayTableCaption.Name = "lblDisplayTableCaption";
            this.lblDisplayTableCaption.Size = new System.Drawing.Size(114, 26);
            this.lblDisplayTableCaption.TabIndex = 0;
            this.lblDisplayTableCaption.Text = "DISPLAY_TABLE_CAPTION";
            // 
            // btnDisplay
            // 
            this.btnDisplay.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDisplay.Location = new System.Drawing.Point(354, 6);
            this.btnDisplay.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.btnDisplay.Name = "btnDisplay";
            this.btnDisplay.Size = new System.Drawing.Size(27, 20);
            this.btnDisplay.TabIndex = 4;
            this.btnDisplay.Text = "...";
            this.btnDisplay.UseVisualStyleBackColor = true;
            this.btnDisplay.Click += new System.EventHandler(this.btnDisplay_Click);
            // 
            // _axPropertyGrid
            // 
            this._axPropertyGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._axPropertyGrid.Location = new System.Drawing.Point(393, 9);
            this._axPropertyGrid.Name = "_axPropertyGrid";
            this._axPropertyGrid.Size = new System.Drawing.Size(244, 53);
            this._axPropertyGrid.TabIndex = 4;
            this._axPropertyGrid.InplaceButtonDown += new AxXtremePropertyGrid._DPropertyGridEvents_InplaceButtonDownEventHandler(this._axPropertyGrid_InplaceButtonDown);
            this._axPropertyGrid.ValueChanged += new AxXtremePropertyGrid._DPropertyGridEvents_ValueChangedEventHandler(this._axPropertyGrid_ValueChanged);
            this._axPropertyGrid.AfterEdit += new AxXtremePropertyGrid._DPropertyGridEvents_AfterEditEventHandler(this._axPropertyGrid_AfterEdit);
            // 
            // btnInput
            // 
            this.btnInput.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btnInput.Location = new System.Drawing.Point(354, 39);
            this.btnInput.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.btnInput.Name = "btnInput";
            this.btnInput.Size = new System.Drawing.Size(27, 20);
            this.btnInput.TabIndex = 5;
            this.btnInput.Text = "...";
            this.btnInput.UseVisualStyleBackColor = true;
            this.btnInput.Click += new System.EventHandler(this.btnInput_Click);
            // 
            // PropertiesDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "PropertiesDialog";
            this.Size = new System.Drawing.Size(640, 72);
            this.Load += new System.EventHandler(this.PropertiesDialog_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
