#region Using directives
using System.Collections.Generic;
using System.Data;
#endregion

namespace ELRINEX
{
	/// <summary>
	/// Extension of DataSet class with some functions.
	/// </summary>
	public class DataSetEx
	{
		
		/***********************************************************************************/
		/// <summary>
		/// Collection of tables with wrapping with events.
		/// </summary>
		private class ElrinexDataSetTableCollection : DataTableExCollection
		{
			#region private members
			/// <summary>
			/// Internal DataSet are being wrapped.
			/// </summary>
			private DataSet _dataSet;
			#endregion

			#region constructors
			/// <summary>
			/// Filling from the DataSet in the constructor keeps wrapper order the same as the
			/// DataSet's Tables order.
			/// </summary>
			public ElrinexDataSetTableCollection(DataSet dataSet) : base()
			{
				WrapDataSet(dataSet);
			}
			#endregion

			#region public methods
			/// <summary>
			/// Adds a table to collection and adds it's native table to native DataSet also.
			/// </summary>
			/// <param name="item">
			/// New table.
			/// </param>
			public override void Add(DataTableEx item)
			{
				// The wrapper goes into the list first; if the DataSet rejects the native table,
				// for example because of a duplicate name, the list keeps an entry the DataSet
				// does not have.
				this.Native.Add(item);
				_dataSet.Tables.Add(item.UnWrap());
			}

			/// <summary>
			/// Clears the collection of tables and it's native tables.
			/// </summary>
			public override void  Clear()
			{
				// Both sides are cleared, so the wrapper list and the DataSet stay empty together.
				base.Clear();
				_dataSet.Tables.Clear();
			}

			/// <summary>
			/// Removes the table from collection and it's native table from native DataSet.
			/// </summary>
			/// <param name="item">
			/// Table of removing.
			/// </param>
			/// <returns>
			/// True - item successfully removed from collection.
			/// False - item was not found in the collection.
			/// </returns>
			public override bool Remove(DataTableEx item)
			{
				// The native table is removed even when the wrapper is not in this list; the
				// return value reflects only the wrapper list.
				_dataSet.Tables.Remove(item.UnWrap());
				return base.Remove(item);
			}
			#endregion
			
			#region private methods
			/// <summary>
			/// Wraps the native DataSet.
			/// </summary>
			/// <param name="dataSet">
			/// DataSet
			/// </param>
			private void WrapDataSet(DataSet dataSet)
			{
				// With a null DataSet the list is left as it is and later Add, Clear or Remove
				// calls would throw on the null reference.
				_dataSet = dataSet;
				if (_dataSet != null)
				{
					this.Native.Clear();
					foreach (DataTable dataTable in _dataSet.Tables)
					{
						// Each native table gets a new wrapper, so wrappers taken earlier from
						// another collection are not the same objects.
						DataTableEx item = new DataTableEx(dataTable);
						this.Native.Add(item);
					}
				}
			}
			
			/// <summary>
			/// The setter replaces the DataSet without rebuilding the wrapper list, so the two can
			/// stop matching.
			/// </summary>
			public DataSet NativeDataSet
			{
				get
				{
					return _dataSet;
				}
				set
				{
					_dataSet = value;
				}
			}
			#endregion
		}

		/***********************************************************************************/
		#region private members
		/// <summary>
		/// DataSet wrapped.
		/// </summary>
		private DataSet _native;
		/// <summary>
		/// Collection of tables with wrapping with events.
		/// </summary>
		private ElrinexDataSetTableCollection _tables;
		#endregion


		/***********************************************************************************/
		#region constructors 
		/// <summary>
		/// Creates a new instance of the DataSet class.
		/// </summary>
		public DataSetEx()
		{
			// The collection must be built after the DataSet it mirrors.
			_native = new DataSet();
			_tables = new ElrinexDataSetTableCollection(_native);
		}
		
		/// <summary>
		/// Creates a new instance of the DataSetEx class and wraps the DataSet.
		/// </summary>
		internal DataSetEx(DataSet dataSet)
		{
			// Leaving both fields null lets Wrap skip disposing; a null argument leaves this
			// instance with no DataSet and no tables.
			_native = null;
			_tables = null;
			Wrap(dataSet);
		}
		#endregion

		#region public methods
		/// <summary>
		/// Releases the unmanaged resources used.
		/// </summary>
		public void Dispose()
		{
			// Throws when this instance was built around a null DataSet.
			_native.Dispose();
		}
		
		/// <summary>
		/// Gets or sets a value indicating whether string comparisons within DataTableEx collections are case-sensitive.
		/// </summary>
		public bool CaseSensitive
		{
			get
			{
				return _native.CaseSensitive;
			}
			set
			{
				_native.CaseSensitive = value;
			}
		}

		/// <summary>
		/// Gets or sets the name of this DataSet.
		/// </summary>
		public string DataSetName
		{
			get
			{
				return _native.DataSetName;
			}
			set
			{
				_native.DataSetName = value;
			}
		}

		/// <summary>
		/// Gets a value indicating whether there are errors in any of the rows in any of the tables of this DataSet.
		/// </summary>
		public bool HasError
		{
			get
			{
				return _native.HasErrors;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the DataSet is initialized.
		/// </summary>
		public bool IsInitalized
		{
			get
			{
				return _native.IsInitialized;
			}
		}

		/// <summary>
		/// Gets or sets the parent object.
		/// </summary>
		protected DataSet Native
		{
			get 
			{ 
				return _native;
			}
			set 
			{ 
				_native = value;
			}
		}

		/// <summary>
		/// Gets the collection of tables contained in the DataSet.
		/// </summary>
		public DataTableExCollection Tables
		{
			get
			{
				return _tables;
			}
		}

		/// <summary>
		/// Clears the collection of DataTableEx objects, removing all the rows from all the tables.
		/// </summary>
		public void Clear()
		{
			// Clears through the collection so the native DataSet's tables are cleared too.
			_tables.Clear();
		}
		#endregion

		#region private methods
		/// <summary>
		/// Initializes events.
		/// </summary>
		private void InitEvents()
		{
		}
		
		/// <summary>
		/// Wraps DataSet.
		/// </summary>
		/// <param name="dataSet">
		/// Wrapping DataSet.
		/// </param>
		internal void Wrap(DataSet dataSet)
		{
			if (dataSet != null)
			{
				// The earlier DataSet is disposed, so the caller must not keep using it after
				// rewrapping.
				if (_native != null)
				{
					_native.Dispose();
				}
				_native = dataSet;
				// A new collection replaces the old one, so references taken earlier from Tables
				// no longer reflect this DataSet.
				_tables = new ElrinexDataSetTableCollection(dataSet);
			}
		}
		
		/// <summary>
		/// Returns wrapped DataSet.
		/// </summary>
		/// <returns>
		/// Wrapped DataSet
		/// </returns>
		internal DataSet UnWrap()
		{
			return _native;
		}
		#endregion
	}
}
