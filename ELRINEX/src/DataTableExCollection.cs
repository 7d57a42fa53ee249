#region Using directives
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
#endregion

namespace ELRINEX
{
	/// <summary>
	/// Represents a collection of DataTableEx objects for a DataSetEx.
	/// </summary>
	public class DataTableExCollection : ICollection<DataTableEx>
	{
	
		/***********************************************************************************/
		#region private members
		/// <summary>
		/// Dynamically sized collection of DataTableEx.
		/// </summary>
		private Collection<DataTableEx> _native;
		#endregion

		
		/***********************************************************************************/
		#region constructors
		/// <summary>
		/// Initializes a new instance of the DataTableExCollection class witout tables.
		/// </summary>
		public DataTableExCollection()
		{
			// The list starts empty and holds only wrappers; it has no link to a DataSet.
			_native = new Collection<DataTableEx>();
		}
		#endregion

		#region public methods
		/// <summary>
		/// Gets the DataTable at the specified index in collection.
		/// </summary>
		/// <param name="index">
		/// Index of table in collection.
		/// </param>
		/// <returns>
		/// Table at the given index.
		/// </returns>
		public DataTableEx this[int index]
		{
			get
			{
				// Throws ArgumentOutOfRangeException when the index is negative or not below
				// Count.
				return _native[index];
			}
		}

		/// <summary>
		/// Gets the collection of DataTable objects contained in the DataTableExCollection.
		/// </summary>
		protected Collection<DataTableEx> Native
		{
			get
			{
				return _native;
			}
		}

		/// <summary>
		/// Adds a table to the end of the collection.
		/// </summary>
		/// <param name="item">
		/// Added table.
		/// </param>
		public virtual void Add(DataTableEx item)
		{
			// Duplicates and null entries are accepted; nothing here checks for them.
			_native.Add(item);
		}

		/// <summary>
		/// Clears the collection.
		/// </summary>
		public virtual void Clear()
		{
			_native.Clear();
		}

		/// <summary>
		/// Checks whether the collection contains a specified table.
		/// </summary>
		/// <param name="item">
		/// The table to locate in the collection.
		/// </param>
		/// <returns>
		/// True - the value exists in the collection.
		/// False - in other case.
		/// </returns>
		public virtual bool Contains(DataTableEx item)
		{
			// Contains matches by reference, since no equality is shown for DataTableEx.
			return _native.Contains(item);
		}

		/// <summary>
		/// Copies the entire collection to a compatible one-dimensional array, starting at the specified index of the target array.
		/// </summary>
		/// <param name="array">
		/// The one-dimensional array that is the destination of the elements copied from collection. The array must have zero-based indexing.
		/// </param>
		/// <param name="arrayIndex">
		/// The zero-based index in array at which copying begins.
		/// </param>
		public void CopyTo(DataTableEx[] array, int arrayIndex)
		{
			_native.CopyTo(array, arrayIndex);
		}

		/// <summary>
		/// Gets the number of tables actually contained in the collection.
		/// </summary>
		public int Count
		{
			get
			{
				return _native.Count;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the collection is read-only.
		/// </summary>
		public bool IsReadOnly
		{
			get
			{
				// Always false, so ICollection users treat the collection as writable.
				return false;
			}
		}

		/// <summary>
		/// Removes the first occurrence of table from collection.
		/// </summary>
		/// <param name="item">
		/// A DataTableEx object to be removed from collection.
		/// </param>
		/// <returns>
		/// Ttrue - the item is successfully removed.
		/// False - in other cases, including the case when the item was not found in collection.
		/// </returns>	
		public virtual bool Remove(DataTableEx item)
		{
			// Only the first matching entry is removed.
			return _native.Remove(item);
		}
		#endregion

		#region implemented interface methods
		/// <summary>
		/// Returns an enumerator that iterates through the collection.
		/// </summary>
		/// <returns>
		/// The enumerator for the collection.
		/// </returns>
		public IEnumerator<DataTableEx> GetEnumerator()
		{
			return _native.GetEnumerator();
		}

		/// <summary>
		/// Returns an enumerator that iterates through the collection.
		/// </summary>
		/// <returns>
		/// The enumerator for the collection.
		/// </returns>
		IEnumerator IEnumerable.GetEnumerator()
		{
			return _native.GetEnumerator();
		}

		/// <summary>
		/// Returns an enumerator that iterates through the collection.
		/// </summary>
		/// <returns>
		/// The enumerator for the collection.
		/// </returns>
		IEnumerator<DataTableEx> IEnumerable<DataTableEx>.GetEnumerator()
		{
			// The explicit implementation forwards to the same list enumerator as the public one.
			return _native.GetEnumerator();
		}
		#endregion
	}
}
