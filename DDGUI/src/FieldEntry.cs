/*
 * Describes one data field for the GUI: its name, type, group, grid display and alignment, input
 * control (TextBox by default), whether input is limited to a list, a dialog path and its current
 * value.
 */
using System.Runtime.InteropServices;

namespace DD.GUI
{
    [ComVisible(false)]
    public class FieldEntry
    {
        public string FieldName = "";
        public string FieldType = "";
        public string Group = "";
        public bool ShowInGrid = false;
        public string ControlType = "TextBox";
        public string AlignInGrid = "";
        public bool FromListOnly = false;
        public string DDDialogPath;
        public object FieldValue = null;

        public FieldEntry() { }

        public string Key
        {
            get
            {
                // Lowercased with the current culture; a null FieldName throws.
                return FieldName.ToLower();
            }
        }

        /// <summary>
        /// FieldValue is shared by reference, not cloned.
        /// </summary>
        public FieldEntry(FieldEntry fieldEntry)
        {
            FieldType = fieldEntry.FieldType;
            FieldName = fieldEntry.FieldName;
            FieldValue = fieldEntry.FieldValue;
            Group = fieldEntry.Group;
            ShowInGrid = fieldEntry.ShowInGrid;
            FromListOnly = fieldEntry.FromListOnly;
            ControlType = fieldEntry.ControlType;
            AlignInGrid = fieldEntry.AlignInGrid;
            DDDialogPath = fieldEntry.DDDialogPath;
        }
    }
}
