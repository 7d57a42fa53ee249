/*
 * Two plain data holders. TableField keeps a field's properties in a public dictionary of
 * FieldEntry values keyed by string. JoinLink records a join drawn between two list-box items,
 * with its end points, state flags, draw type and relation key.
 */
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Drawing;

namespace DD.GUI
{
    #region TableField
    [ComVisible (false)]
    public class TableField
    {
        public Dictionary<string, FieldEntry> _fieldProperties;

        public TableField()
        {
            _fieldProperties = new Dictionary<string, FieldEntry>();
        }
    }
    #endregion

    #region JoinLink
    [ComVisible (false)]
    public class JoinLink
    {
        public ListBoxItem LeftItem;
        public ListBoxItem RightItem;
        public Point LeftPoint;
        public Point RightPoint;
        public bool isActive;
        public bool isSelected;
        public bool isUserDefined;
        public string relationKey;

        public enumJoinLinksDraw drawType;

        /// <summary>
        /// Both points start as Point.Empty, and the active and selected flags start as false.
        /// </summary>
        public JoinLink(string relKey, ListBoxItem leftItem, ListBoxItem rightItem, bool userDefined)
        {
            LeftItem = leftItem;
            RightItem = rightItem;
            LeftPoint = Point.Empty;
            RightPoint = Point.Empty;
            isActive = false;
            isSelected = false;
            isUserDefined = userDefined;
            this.relationKey = relKey;
        }

        /// <summary>
        /// Returns the relation key, or the default type name when the key is null or empty.
        /// </summary>
        public override string ToString()
        {
            if (string.IsNullOrEmpty(relationKey))
                return base.ToString();

            return relationKey;
        }
    }
    #endregion

}
