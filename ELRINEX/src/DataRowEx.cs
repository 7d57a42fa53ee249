/*
 * Wraps ADO.NET rows and their row collection so that callers work with DataRowEx objects tied to
 * a DataTableEx owner. Each DataRowEx forwards its indexers and error flag to the native DataRow
 * and carries its own extended properties. DataRowCollectionEx keeps a wrapper list in step with
 * the native table's rows on Add, Remove and Clear, while sorting reorders only the wrapper list.
 * Rows put into the native table by other means after the collection is built do not appear in the
 * wrapper list.
 */
using System;
using System.Data;
using System.Collections.Generic;

namespace ELRINEX
{
    /// <summary>
    /// DataRow сущность
    /// </summary>
    public class DataRowEx
    {
        #region Свойства

        private DataTableEx _parent;
        private DataTable _table;
        private DataRow _row;

        internal DataRow Native
        {
            set
            {
                _row = value;
            }
            get
            {
                return _row;
            }
        }

        public bool HasErrors
        {
            get { return _row.HasErrors; }
        }

        /// <summary>
        /// All three indexers read and write the native row, so values land in the underlying
        /// DataTable row immediately.
        /// </summary>
        public object this[DataColumnEx column]
        {
            set
            {
                _row[column.Native] = value;
            }
            get
            {
                return _row[column.Native];
            }
        }

        public object this[int columnIndex]
        {
            set
            {
                _row[columnIndex] = value;
            }
            get
            {
                return _row[columnIndex];
            }
        }

        public object this[string columnName]
        {
            set
            {
                _row[columnName] = value;
            }
            get
            {
                return _row[columnName];
            }
        }

        public DataTableEx Table
        {
            get
            {
                return _parent;
            }
        }

        private ExtendedPropertyCollection _extProps;

        /// <summary>
        /// Расширенные свойства
        /// </summary>
        public ExtendedPropertyCollection ExtProps
        {
            get
            {
                return _extProps;
            }
        }

        #endregion

        internal DataRowEx(DataTableEx parent, DataTable table, DataRow row)
        {
            _parent = parent;
            _table = table;
            _row = row;
            // Extended properties start empty for each wrapper and live only on the wrapper, not
            // on the native row.
            _extProps = new ExtendedPropertyCollection();
        }

        public void Delete()
        {
            // Removal goes through the owner's collection, so the native row leaves the DataTable
            // and the wrapper leaves the list together.
            _parent.Rows.Remove(this);
        }
    }

    /// <summary>
    /// Коллекция DataRow
    /// </summary>
    public class DataRowCollectionEx :
        ICollection<DataRowEx>
    {
        #region Members

        /// <summary>
        /// Владелец
        /// </summary>
        private DataTableEx _parent;

        /// <summary>
        /// DataTableExDecls
        /// </summary>
        private DataTable _DataTableEx;

        private System.Collections.ObjectModel.Collection<DataRowEx> _rows;

        #endregion
        #region Constructors

        internal DataRowCollectionEx(DataTableEx parent, DataTable DataTableEx)
        {
            _parent = parent;
            _DataTableEx = DataTableEx;

            _rows = new System.Collections.ObjectModel.Collection<DataRowEx>();

            // The wrapper list is filled once from the rows present at this point; rows added
            // later are included only if they go through Add.
            foreach (DataRow row in _DataTableEx.Rows)
            {
                _rows.Add(new DataRowEx(_parent, _DataTableEx, row));
            }

        }

        #endregion
        #region Properties

        /// <summary>
        /// Строка по индексу
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public DataRowEx this[int i]
        {
            get
            {
                return _rows[i];
            }
        }

        #endregion
        #region Methodss

        public void Sort(int columnIndex)
        {
            // The index picks the native column, and its Caption is passed on as the name to sort
            // by.
            Sort(_DataTableEx.Columns[columnIndex].Caption);
        }

        public void Sort(string columnName)
        {
            // Keys and rows are placed in parallel arrays at matching positions, so a single
            // Array.Sort call can reorder the rows by key. Example: keys {3, DBNull, 1} become {3,
            // null, 1}.
            DataRowEx[] rows = new DataRowEx[_rows.Count];
            object[] sortColumnValeus = new object[_rows.Count];
            int counter = 0;
            foreach (DataRowEx row in _rows)
            {
                rows[counter] = _rows[counter];
                // Values are compared by their own type, so numbers and dates sort by value; empty
                // cells sort first and values that cannot be compared are compared as text.
                object value = _rows[counter][columnName];
                sortColumnValeus[counter] = value is IComparable ? value : (value == DBNull.Value ? null : value.ToString());

                counter++;
            }

            // Only the wrapper order changes. The native DataTable keeps its own row order, so
            // positions in the two can differ after a sort.
            _rows.Clear();

            // Array.Sort with keys and items reorders rows alongside their keys; equal keys
            // may not keep their earlier order.
            Array.Sort(sortColumnValeus, rows);

            foreach (DataRowEx row in rows)
            {
                _rows.Add(row);
            }
        }

        #endregion

        #region ICollection<DataRowEx> Members

        public void Add(DataRowEx item)
        {
            // The native row is added first. ADO.NET rejects a row that belongs to another table
            // or is already in this one, and in that case the wrapper is not added either.
            _DataTableEx.Rows.Add(item.Native);
            _rows.Add(item);
        }

        public void Clear()
        {
            _DataTableEx.Rows.Clear();
            _rows.Clear();
        }

        public bool Contains(DataRowEx item)
        {
            // Matches by wrapper identity, so a different DataRowEx over the same native row is
            // not found.
            return _rows.Contains(item);
        }

        public void CopyTo(DataRowEx[] array, int arrayIndex)
        {
            // A null array, a negative index or too little room makes this return without copying
            // anything and without raising an error.
            if (array == null || arrayIndex < 0 || array.Length - arrayIndex < _rows.Count)
            {
                return;
            }
            _rows.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return _rows.Count; }
        }

        public bool IsReadOnly
        {
            get { return _DataTableEx.Rows.IsReadOnly; }
        }

        public bool Remove(DataRowEx item)
        {
            // The result reports only whether the wrapper was in the list; the native row is
            // removed first in either case.
            _DataTableEx.Rows.Remove(item.Native);
            return _rows.Remove(item);
        }

        #endregion

        #region IEnumerable<DataRowEx> Members

        public IEnumerator<DataRowEx> GetEnumerator()
        {
            return _rows.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _rows.GetEnumerator();
        }

        #endregion
    }
}
