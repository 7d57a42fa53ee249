/*
 * Chooses the "ddeditcontrol" property for a column entry. Foreign key columns get ListBox, and
 * the nested FillListBoxBoundColumnsCommand also fills their bound columns. Other columns get
 * CheckBox, TextArea or TextBox from their "ddtype". The Connection setter passes the connection
 * on, so both commands use the same one. FillBaseEntry needs a non-null entry, a path of at least
 * four elements and an open connection, and otherwise it throws.
 */
using System;
using DD.GUI.CcsOM;

namespace DD.GUI.ExtProperties
{
    internal class FillEditControlCommand:FillColumnCommand
    {
        private CcdbConnection connection;
        public CcdbConnection Connection
        {
            get
            {
                return connection;
            }
            set
            {
                connection = value;
                // Keeps the nested list-box command on the same connection as this command.
                fillListBoxCommand.Connection = value;
            }
        }
        public override void FillBaseEntry(BaseEntryColumn entry, string[] accessPath)
        {
            if(entry == null || accessPath == null)
            {
                throw new ArgumentNullException();
            }
            if(accessPath.Length < 4)
            {
                throw new ArgumentException();
            }
            if(connection == null || !connection.IsOpen)
            {
                throw new InvalidOperationException();
            }
            bool isForeignKey = false;
            if(entry.Properties.ContainsKey("ddforeignkey"))
            {
                // A missing value or one that does not parse, such as "yes", leaves isForeignKey
                // false, while "true" in any letter case sets it.
                bool.TryParse(entry.Properties["ddforeignkey"].value.ToString(), out isForeignKey);
            }
            if(isForeignKey)
            {
                ChangeProperty(entry, "ddeditcontrol", "ListBox");
                FillListBox(entry, accessPath);
            }
            else
            {
                if (entry.Properties.ContainsKey("ddtype"))
                {
                    // object.Equals matches only a stored string exactly equal to "Boolean" or
                    // "Memo", so case matters.
                    if (object.Equals(entry.Properties["ddtype"].value, "Boolean"))
                    {
                        ChangeProperty(entry, "ddeditcontrol", "CheckBox");
                    }
                    else if (object.Equals(entry.Properties["ddtype"].value, "Memo"))
                    {
                        ChangeProperty(entry, "ddeditcontrol", "TextArea");
                    }
                    else
                    {
                        // Any other ddtype, and a missing ddtype below, falls back to TextBox.
                        ChangeProperty(entry, "ddeditcontrol", "TextBox");
                    }
                }
                else
                {
                    ChangeProperty(entry, "ddeditcontrol", "TextBox");
                }
            }            
        }
        private void FillListBox(BaseEntryColumn entry, string[] accessPath)
        {
            if(fillListBoxCommand != null)
            {
                fillListBoxCommand.FillBaseEntry(entry, accessPath);
            }
        }
        /// <summary>
        /// Created with the command, and the Connection setter writes through to it.
        /// </summary>
        private FillListBoxBoundColumnsCommand fillListBoxCommand = new FillListBoxBoundColumnsCommand();
    }
}
