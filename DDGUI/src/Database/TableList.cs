/*
 * Collection of TableRecord items, built either over a new empty list or over a caller's list,
 * which it then wraps.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DD.GUI.Database
{
    public class TableList:Collection<TableRecord>
    {
        public TableList()
            :base(new List<TableRecord>())
        {
        }

        public TableList(IList<TableRecord> list)
            :base(list)
        {
        }
    }
}
