/*
 * Lets the user match tables from an old list with tables from a new list and turns the result
 * into move and remove lists. InitData stores both lists, sets translated captions and fills the
 * two ListViews. Associating pairs the selected rows, removes them from view and records the pairs
 * in _result, and Reset rebuilds everything from the stored lists. On OK, each recorded pair
 * becomes a move entry and each old table still listed becomes a remove entry.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using DD.GUI;


namespace DataDictionaryTree.Dialogs
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public partial class MergeDialog : Form
    {
        /// <summary>
        /// Filled only when OK is pressed; each entry holds the new table's access path first, then
        /// the old table's.
        /// </summary>
        public List<ListPair> TablesForMove = new List<ListPair>();
        /// <summary>
        /// Access paths of the old tables that were still unassociated when OK was pressed.
        /// </summary>
        public List<List<string>> TablesForRemove = new List<List<string>>();

        /// <summary>
        /// Pairs built by CacheHelpers.PairAssociations; cleared on every reinit, and its count
        /// decides whether Reset is enabled.
        /// </summary>
        private List<Pair> _result = new List<Pair>();
        private List<ListViewTableItem> _oldTables;
        private List<ListViewTableItem> _newTables;

        public MergeDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Осущствляет инициализацию данных для диалога
        /// </summary>
        /// <param name="oldTables">Список старых таблиц</param>
        /// <param name="newTables">Список новых таблиц</param>
        /// <param name="OMWrapper">Объект локализации справочного текста</param>
        /// <returns>Истина если данные для окна инициализированны корректно</returns>
        public bool InitData(List<ListViewTableItem> oldTables, List<ListViewTableItem> newTables, COblectModelWrapper OMWrapper)
        {
            // Null or empty input on either side returns false before any field or caption is set,
            // so the dialog stays empty.
            if (oldTables == null || newTables == null)
            {
                return false;
            }

            if (oldTables.Count == 0 || newTables.Count == 0)
            {
                return false;
            }

            this._oldTables = oldTables;
            this._newTables = newTables;

            this.labelOld.Text = (string)OMWrapper.Translations.GetString("MERGE_OLD_PANEL_CAPTION");
            this.labelNew.Text = (string)OMWrapper.Translations.GetString("MERGE_NEW_PANEL_CAPTION");
            this.labelInfo.Text = (string)OMWrapper.Translations.GetString("MERGE_INSTRUCTION");

            this.Text = (string)OMWrapper.Translations.GetString("MERGE_DIALOG_CAPTION");
            this.btnAssosiate.Caption = (string)OMWrapper.Translations.GetString("MERGE_ASSOCIATE_BUTTON");
            this.btnDeassosiate.Caption = (string)OMWrapper.Translations.GetString("MERGE_RESET_BUTTON");
            this.buttonOk.Caption = (string)OMWrapper.Translations.GetString("MERGE_OK_BUTTON");
            
            ReinitData();
            return true;
        }

        /// <summary>
        /// Переинициализирует данные для таблиц
        /// </summary>
        private void ReinitData()
        {
            // Both buttons start disabled and every association is dropped, then both lists are
            // rebuilt with the name as item text and catalog and schema as subitems, in column
            // order; each Tag keeps the table object for later lookups.
            this.btnDeassosiate.Enabled = false;
            this.btnAssosiate.Enabled = false;
            _result.Clear();

            this.chlbOld.Items.Clear();
            this.chlbNew.Items.Clear();
            for (int i = 0; i < _oldTables.Count; i++)
            {
                ListViewItem item = new ListViewItem();
                item.Tag = _oldTables[i];
                item.Text = _oldTables[i].Name;

                item.SubItems.Add(_oldTables[i].Catalog);
                item.SubItems.Add(_oldTables[i].Schema);

                this.chlbOld.Items.Add(item);
            }

            for (int i = 0; i < _newTables.Count; i++)
            {
                ListViewItem item = new ListViewItem();
                item.Tag = _newTables[i];
                item.Text = _newTables[i].Name;

                item.SubItems.Add(_newTables[i].Catalog);
                item.SubItems.Add(_newTables[i].Schema);

                this.chlbNew.Items.Add(item);
            }

            // Pre-selection runs only after both lists hold their items.
            SetSelection();
        }


        /// <summary>
        /// Сбор данных перед переносом таблиц
        /// </summary>
        private void FillCollections()
        {
            foreach (Pair p in _result)
            {
                // Each pair's Second is read as the old table and First as the new one.
                ListViewTableItem oldArray = (ListViewTableItem)p.Second;
                ListViewTableItem newArray = (ListViewTableItem)p.First;
                this.TablesForMove.Add(new ListPair(newArray.AccessPath, oldArray.AccessPath));
            }

            // Association removes rows, so the old rows still listed are exactly the ones never
            // associated.
            for (int i = 0; i < this.chlbOld.Items.Count; i++)
            {
                ListViewTableItem item = (ListViewTableItem)this.chlbOld.Items[i].Tag;
                this.TablesForRemove.Add(item.AccessPath);
            }
        }


        /// <summary>
        /// Нажатие подтверждения выбора таблицы для переноса
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            // DialogResult is set before the collections are filled and the form is closed.
            this.DialogResult = DialogResult.OK;
            FillCollections();
            Close();
        }

        /// <summary>
        /// Связывает выбранные узлы в списке
        /// </summary>
        private void btnAssosiate_Click(object sender, EventArgs e)
        {
            // Association needs a non-empty selection of equal size in both lists; otherwise
            // nothing changes and only the button states are refreshed.
            if (chlbNew.SelectedItems.Count != 0 && chlbOld.SelectedItems.Count != 0)
            {
                List<ListViewTableItem> listOld = new List<ListViewTableItem>();
                List<ListViewTableItem> listNew = new List<ListViewTableItem>();

                if(chlbNew.SelectedItems.Count == chlbOld.SelectedItems.Count)
                {
                    // Removing a row also removes it from SelectedItems, so i-- keeps the index at
                    // 0 until no selection is left; the two lists passed on are filled in step,
                    // e.g. with two rows selected per side, the first old and first new rows share
                    // index 0.
                    for(int i=0;i<chlbNew.SelectedItems.Count;i++)
                    {
                        listOld.Add((ListViewTableItem)chlbOld.SelectedItems[i].Tag);
                        listNew.Add((ListViewTableItem)chlbNew.SelectedItems[i].Tag);

                        this.chlbOld.Items.Remove(chlbOld.SelectedItems[i]);
                        this.chlbNew.Items.Remove(chlbNew.SelectedItems[i]);
                        i--;
                    }

                    CacheHelpers.PairAssociations(listOld, listNew, _result);
                }
            }
            SelectedIndexChanged();
        }

        /// <summary>
        /// Удалить все ссвязи между элементами
        /// </summary>
        private void btnDeassosiate_Click(object sender, EventArgs e)
        {
            // Reset rebuilds both lists from the stored tables and discards every association.
            ReinitData();
            this.btnDeassosiate.Enabled = false;
        }

        private void chlbOld_SelectedIndexChanged(object sender, EventArgs e)
        {
            SelectedIndexChanged();
        }

        private void chlbNew_SelectedIndexChanged(object sender, EventArgs e)
        {
            SelectedIndexChanged();
        }

        /// <summary>
        /// Устанавиливает список связаных ранее таблиц
        /// </summary>
        private void SetSelection()
        {
            // For each pair from FindAssociations, the old row whose Tag is the same object as
            // First and the new row whose Tag is Second are selected.
            List<Pair> results = CacheHelpers.FindAssociations(_oldTables, _newTables);
            foreach (Pair result in results)
            {
                foreach (ListViewItem item in chlbOld.Items)
                {
                    if (item.Tag == result.First)
                    {
                        item.Selected = true;
                        break;
                    }
                }

                foreach (ListViewItem item in chlbNew.Items)
                {
                    if (item.Tag == result.Second)
                    {
                        item.Selected = true;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Связывает два выделеныхых узла
        /// </summary>
        private void SelectedIndexChanged()
        {
            // Reset is enabled while any association exists, and Associate only when both lists
            // have equal non-zero selection counts, e.g. two old and two new rows but not two and
            // one.
            this.btnDeassosiate.Enabled = (this._result.Count == 0) ? false : true;
            if (chlbNew.SelectedItems.Count != 0 && chlbOld.SelectedItems.Count != 0 && chlbNew.SelectedItems.Count == chlbOld.SelectedItems.Count )
            {
                this.btnAssosiate.Enabled = true;
            }
            else
            {
                this.btnAssosiate.Enabled = false;
            }
        }

        /// <summary>
        /// With KeyPreview set on the form, plain Enter acts as the OK button; keys pressed without
        /// Alt, Control or Shift return without reaching the base handler, and keys with a modifier
        /// go to base.OnKeyDown.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (!(e.Alt || e.Control || e.Shift))
            {
                if (e.KeyCode == Keys.Return)
                {
                    buttonOk_Click(this.buttonOk, new EventArgs());
                }
                e.SuppressKeyPress = false;
                return;
            }
            base.OnKeyDown(e);
        }
    }
}
