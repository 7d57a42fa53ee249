/*
 * Presents the columns of a wrapped DataTable as DataColumnEx objects, passing adds, clears,
 * lookups and removals straight to the native DataColumnCollection. No wrapper is stored: the
 * indexers build a new DataColumnEx on each read, and the enumerator reads through the int
 * indexer.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ELRINEX {
  public class DataColumnCollectionEx : ICollection<DataColumnEx>, IEnumerable<DataColumnEx> {
    private DataTableEx _parent;
    private DataTable _DataTableEx;

    internal DataColumnCollectionEx(DataTableEx parent, DataTable DataTableEx) {
      _parent = parent;
      _DataTableEx = DataTableEx;
    }





    public DataColumnEx this[int index] {
      get {
        // Each call returns a new wrapper, so two reads of the same index give different objects;
        // an index out of range throws from the native collection.
        return new DataColumnEx(_parent, _DataTableEx, _DataTableEx.Columns[index]);
      }
    }

    public DataColumnEx this[String name] {
      get {
        // A missing name returns null rather than throwing, unlike the native string indexer.
        if (_DataTableEx.Columns.Contains(name))
          return new DataColumnEx(_parent, _DataTableEx, _DataTableEx.Columns[name]);
        else
          return null;
      }
    }

    public void Add(String columnName) {
      _DataTableEx.Columns.Add(columnName);
    }

    public void Add(String columnName, Type dataType) {
      _DataTableEx.Columns.Add(columnName, dataType);
    }

    public void Add(DataColumnEx item) {
      _DataTableEx.Columns.Add(item.Native);
    }

    public void Clear() {
      _DataTableEx.Columns.Clear();
    }

    public bool Contains(DataColumnEx item) {
      // The item's Caption is looked up as a column name, so a column whose caption differs from
      // its name is matched by the caption.
      return _DataTableEx.Columns.Contains(item.Caption);
    }

    public bool Contains(String columnName) {
      return _DataTableEx.Columns.Contains(columnName);
    }

    public void CopyTo(DataColumnEx[] array, int arrayIndex) {
    }

    public int Count {
      get { return _DataTableEx.Columns.Count; }
    }

    public bool IsReadOnly {
      get { return _DataTableEx.Columns.IsReadOnly; }
    }

    public bool Remove(DataColumnEx item) {
      _DataTableEx.Columns.Remove(item.Native);
      return true;
    }

    public IEnumerator<DataColumnEx> GetEnumerator() {
      return new ColumnsEnumerator(this);
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
      return new ColumnsEnumerator(this);
    }

    private class ColumnsEnumerator : IEnumerator<DataColumnEx> {
      private DataColumnCollectionEx _collection;
      private int _current;
      internal ColumnsEnumerator(DataColumnCollectionEx collection) {
        _collection = collection;
        Reset();
      }

      public DataColumnEx Current {
        get{ return _collection[_current];}
      }

      public void Dispose() {
      }

      public bool MoveNext() {
        // Starting from -1, the first MoveNext moves to 0; Count is read on every step, so columns
        // added or removed while enumerating change how far it goes.
        return _collection.Count > ++_current;
      }
      public void Reset() {
        _current = -1;
      }


      object System.Collections.IEnumerator.Current {
        get { return _collection[_current]; }
      }
    }
  }
}
