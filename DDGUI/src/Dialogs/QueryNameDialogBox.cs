/*
 * Dialog that asks for a new query name and closes with OK only when the name passes the object
 * model's check. Captions come from the object model's translations on Load. Validation alerts use
 * the translations passed to the constructor. The Cancel button, also bound to Esc, closes the
 * dialog without validation.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;

namespace DD.GUI.Dialogs
{
    public partial class QueryNameDialogBox : Form
    {
        private COblectModelWrapper omw;
        private Translations translation;

        public string QueryName
        {
            get { return txtQueryName.Text; }
            set { txtQueryName.Text = value; }
        }

        public Translations Translation
        {
            get { return translation; }
        }

        public COblectModelWrapper ObjectModel
        {
            get { return omw; }
        }

        public QueryNameDialogBox(COblectModelWrapper objectModel, Translations translation)
        {
            // Both arguments are required: IsValid needs the object model for its check and the
            // translations for its alerts.
            if (objectModel == null)
                throw new ArgumentNullException();

            if (translation == null)
                throw new ArgumentNullException();

            InitializeComponent();
            omw = objectModel;
            this.translation = translation;
        }

        private void QueryNameDialogBox_Load(object sender, EventArgs e)
        {
            if( (omw != null) && (omw.Translations != null) )
            {
                Text = omw.Translations["DIALOG_ADD_QUERY_CAPTION"];
                
                btnOk.Text = omw.Translations["DD_OK_BUTTON"];
                btnCancel.Text = omw.Translations["DD_CANCEL_BUTTON"];
            }
        }

        private void QueryNameDialogBox_Shown(object sender, EventArgs e)
        {
            txtQueryName.Focus();
            // Selecting any preset text lets the user replace it by typing.
            txtQueryName.SelectAll();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // When the name is rejected, DialogResult is left unset, so the dialog stays open
            // after the alert.
            if (IsValid())
            {
                DialogResult = DialogResult.OK;
            }
        }

        private bool IsValid()
        {
            // The names of all tables are passed to CheckNewName together with the typed text.
            List<TableInfo> tables = omw.GetAllTables(false);
            List<String> names = new List<string>();
            foreach (TableInfo table in tables)
            {
                names.Add(table.Name);
            }
            int retValue = omw.CheckNewName(names, string.Empty, txtQueryName.Text, true);
            // A return of 0 accepts the name. 1 and 2 show the empty-label and name-exists alerts,
            // and any other code shows the invalid-name alert.
            switch (retValue)
            {
                case 0: return true;
                case 1: MessageBox.Show(this, translation.GetString("ALERT_EMPTY_LABEL").ToString(),  translation.GetString("ALERT_CAPTION").ToString()); break;
                case 2: MessageBox.Show(this, translation.GetString("ALERT_NAME_EXISTS").ToString(), translation.GetString("ALERT_QUERY_EXIST_CAPTION").ToString()); break;
                default: MessageBox.Show(this, translation.GetString("ALERT_INVALID_NAME").ToString(), translation.GetString("ALERT_CAPTION").ToString()); break;
            }
            return false;
        }
    }
}
