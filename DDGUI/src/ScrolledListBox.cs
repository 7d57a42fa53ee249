/*
 * Extends the list box so that subscribers hear about vertical scrolling, and lets code find the
 * DataWindow that hosts it. WndProc watches each window message and raises Scrolled before handing
 * the message on to ListBox.
 */
namespace DD.GUI
{
    using System;
    using System.Windows.Forms;

    [System.Runtime.InteropServices.ComVisible(false)]
    public class ScrolledListBox : ListBox
    {
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Windows message number for vertical scroll-bar events.
        /// </summary>
        private const Int32 WM_VSCROLL = 0x115;

        private ScrolledHandler scrolled;
        public event ScrolledHandler Scrolled
        {
            add { scrolled += value; }
            remove { scrolled -= value; }
        }

        public ScrolledListBox()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion

        protected override void WndProc(ref Message msg)
        {
            if (msg.Msg == WM_VSCROLL)
            {
                // Handlers run before the base list box processes the message; every other message
                // passes straight through.
                if (scrolled != null)
                    scrolled();
            }
            base.WndProc(ref msg);
        }

        /// <summary>
        /// Looks only at the parent and the grandparent; a DataWindow further up, or none at all,
        /// gives null.
        /// </summary>
        public DataWindow GetParentForm()
        {
            if (this.Parent == null)
                return null;
            
            if (this.Parent is DataWindow)
                return (DataWindow) this.Parent;
            
            if (this.Parent.Parent == null)
                return null;
            
            if (this.Parent.Parent is DataWindow)
                return (DataWindow) this.Parent.Parent;

            return null;
        }
    }
}
