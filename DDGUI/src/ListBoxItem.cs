/*
 * Holds one list entry's display text with primary-key and foreign-key flags, plus the
 * ScrolledListBox it is placed in and a Position point; all state is public or sits behind plain
 * get/set properties.
 */
using CCDB;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace DD.GUI
{
    /// <summary>
    /// ListBoxItem class keeps item info like bitmaps for PK/fK icons, text and so on...
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ListBoxItem
    {
        /// <summary>
        /// Starts with empty text rather than null; both key flags start false.
        /// </summary>
        public ListBoxItem()
        {
            this._text = "";
            this._isPrimaryKey = false;
        }

        public ListBoxItem(string text)
        {
            this._text = text;
            this._isPrimaryKey = false;
        }

        public ListBoxItem(string text, bool isPK )
        {
            this._text = text;
            this._isPrimaryKey = isPK;
        }

        public bool IsPrimaryKey
        {
            get   { return this._isPrimaryKey;  }
            set   { this._isPrimaryKey = value; }
        }

        /// <summary>
        /// No constructor takes this flag, so it stays false until set through the property.
        /// </summary>
        public bool IsForeignKey
        {
            get   { return this._isForeignKey;  }
            set   { this._isForeignKey = value; }
        }

        public string Text
        {
            get   { return this._text; }
            set   { this._text = value; }
        }

        public ScrolledListBox ListBox;
        public Point Position;

        private string _text;
        private bool _isPrimaryKey;
        private bool _isForeignKey;
    }
}
