/*
 * Lets the user pick an action for an event type. On load it fills a category combo with a leading
 * "all categories" entry followed by the wrapper's categories, and each category change reloads
 * the list box with that category's actions. Confirming copies the selected action's Name and
 * Category into the DDAction passed to the constructor. Enter, Escape and double-click go to the
 * same Ok and Cancel handlers.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace DD.GUI.Dialogs
{
    [ComVisible(false)]
    public partial class SelectActionDlg : Form
    {
        private COblectModelWrapper _OMWRapper;
        private string _eventType;
        /// <summary>
        /// The caller's object, filled in place on Ok; setting this field to null does not reach
        /// the caller.
        /// </summary>
        private DDAction _result;

        // cached categories list
        List<string> _categories;
        // cached actions list for current category
        List<DDAction> _currentActionsList;

        public SelectActionDlg(COblectModelWrapper OMWRapper, string eventType, DDAction result)
        {
            _OMWRapper = OMWRapper;
            _result = result;
            _eventType = eventType;
            InitializeComponent();
        }

        private void SelectActionDlg_Load(object sender, EventArgs e)
        {
            // Set the translatable string 
            Text = _OMWRapper.CCSTranslations.get_resourceString("PW_ACTIONSDLG_TITLE");
            _labelActions.Text = _OMWRapper.CCSTranslations.get_resourceString("PW_ACTIONSDLG_ACTIONS");
            _labelCategories.Text = _OMWRapper.CCSTranslations.get_resourceString("PW_ACTIONSDLG_CATEGORY");
            _buttonCancel.Caption = _OMWRapper.CCSTranslations.get_resourceString("Button_Cancel");
            _buttonOk.Caption = _OMWRapper.CCSTranslations.get_resourceString("Button_OK");
            // _categories keeps the combo order minus the leading entry, so combo index i maps to
            // _categories[i - 1].
            _categories = _OMWRapper.GetCategories(_eventType);
            _comboBox.Items.Add(_OMWRapper.CCSTranslations.get_resourceString("PW_ACTIONSDLG_ALLCATEGORIES"));
            foreach (string cat in _categories)
            {
                _comboBox.Items.Add(cat);
            }
            // Setting index 0 raises SelectedIndexChanged, which loads the actions for all
            // categories before the user sees the list.
            _comboBox.SelectedIndex = 0;
        }

        private void _listBox_DoubleClick(object sender, EventArgs e)
        {
            _buttonOk_Click(_buttonOk, new EventArgs());
        }

        private void _buttonOk_Click(object sender, EventArgs e)
        {
            // With no selection the field is nulled, but DialogResult is still OK.
            if (_listBox.SelectedIndex < 0)
            {
                _result = null;
            }
            else
            {
                // _currentActionsList holds the items in list box order, so the selected index
                // maps directly into it.
                _result.Name = _currentActionsList[_listBox.SelectedIndex].Name;
                _result.Category = _currentActionsList[_listBox.SelectedIndex].Category;
            }
            this.DialogResult = DialogResult.OK;
            Close();
        }

        private void _buttonCancel_ClickEvent(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            Close();
        }

        private void _comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 is the translated all-categories entry and is sent as the literal "all"; for
            // example, index 2 selects _categories[1].
            if (_comboBox.SelectedIndex < 0) return;
            // get all actions for specified category
            string category = _comboBox.SelectedIndex == 0 ? "all" : _categories[_comboBox.SelectedIndex - 1];
            _currentActionsList = _OMWRapper.GetActionsList(_eventType, category);
            _listBox.Items.Clear();
            foreach (DDAction a in _currentActionsList)
                _listBox.Items.Add(a);
        }

        /// <summary>
        /// KeyPreview is set, so the form sees keys before the focused control. Unmodified Enter
        /// and Escape act as Ok and Cancel. Any other unmodified key returns without calling
        /// base.OnKeyDown, so only keys pressed with Alt, Control or Shift reach the base handler.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // handle Ok/Cancel buttons
            if (!e.Alt
                && !e.Control
                && !e.Shift)
            {
                if (e.KeyCode == System.Windows.Forms.Keys.Return)
                {
                    _buttonOk_Click(_buttonOk, new EventArgs());
                    return;
                }
                else if (e.KeyCode == System.Windows.Forms.Keys.Escape)
                {
                    _buttonCancel_ClickEvent(_buttonCancel, new EventArgs());
                    return;
                }
                else
                {
                    e.SuppressKeyPress = false;
                    return;
                }
            }

            base.OnKeyDown(e);
        }
    }
}
