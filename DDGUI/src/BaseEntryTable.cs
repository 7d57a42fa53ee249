/*
 * Represents a table entry in the data dictionary tree. It is created at level 3, is given two
 * default properties, and hands visitors to the table-specific visit method together with its
 * children.
 */
using System;
using System.Windows.Forms;
using DD.GUI.BaseEntryVisitors;

namespace DD.GUI
{
    /// <summary>
    /// Базовый класс для таблиц словаря данных
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]   
    public class BaseEntryTable : BaseEntry
    {
        #region Constructor

        /// <summary>
        /// Level 3 is the table case in SynchronizeBaseEntryVisitor.Visit, which switches on Level
        /// from 0 (connection) to 4 (column).
        /// </summary>
        const int DefaultLevel = 3;

        public BaseEntryTable()
            : base(DefaultLevel)
        {
            InitializeEntry();
        }

        private void InitializeEntry()
        {
            // false - свойство не было добавлено при синхронизации
            PropertyCollectionItem item = new PropertyCollectionItem(bool.TrueString.ToLower(), false);
            // The ddiscustom value is stored as the lowercase string "true", not as a bool.
            this.Properties.Add("ddiscustom", item);
            item = new PropertyCollectionItem("TABLE", false);
            this.Properties.Add("ddtabletype", item);
        }

        #endregion

        #region BaseEntry Members

        public override void AcceptVisitor(BaseEntryVisitors.IBaseEntryVisitor visitor)
        {
            // A null visitor is ignored. Otherwise ChildItems is passed along, so a recursive
            // visitor can descend into the table's columns.
            if (visitor != null)
                visitor.VisitTable(this, ChildItems);
        }


        #endregion
    }
}
