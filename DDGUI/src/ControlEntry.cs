/*
 * Plain holder pairing a control's name with its property entries, keyed by string.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace DD.GUI
{
    [ComVisibleAttribute(false)]
    public class ControlEntry
    {
        private string _controlName;

        /// <summary>
        /// Starts empty rather than null, so entries can be added right away; the setter may
        /// replace the whole map.
        /// </summary>
        private Dictionary<string, FieldEntry> _controlProps = new Dictionary<string, FieldEntry>();

        public Dictionary<string, FieldEntry> ControlProperties
        {
            get { return _controlProps; }
            set { _controlProps = value; }
        }

        public string ControlName
        {
            get { return _controlName; }
            set { _controlName = value; }
        }
    }

}
