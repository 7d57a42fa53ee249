namespace ELRINEX {
	using System;
	using System.Data;

	/// <summary>
	/// A wrapper over System.Data.DataTable class.
	/// </summary>
	public class DataTableEx {
		/// <summary>
		/// The System.Data.DataTable instance being wrapped.
		/// </summary>
		private DataTable _data;
		/// <summary>
		/// A collection of rows wrapped over System.Data.DataRowcollection collection.
		/// </summary>
		private DataRowCollectionEx _rows;
		/// <summary>
		/// Stores a flag that identifies the origin of the data.
		/// </summary>
		private bool fromCache = true;

		/// <summary>
		/// Initializes a new instance of the DataTableEx class.
		/// </summary>
		public DataTableEx() {
			// The row wrapper must be built over the same DataTable instance, so it is created
			// right after the table.
			_data = new DataTable();
			_rows = new DataRowCollectionEx(this, _data);
		}
		/// <summary>
		/// Initializes a new instance of the DataTableEx class wrapped over the given System.Data.DataTable instance.
		/// </summary>
		/// <param name="originalTable">The native System.Data.DataTable instance to be wrapped by the newly created DataTableEx instance.</param>
		internal DataTableEx(DataTable originalTable) {
			Wrap(originalTable);
		}
		/// <summary>
		/// Gets the collection of columns wrapped over the System.Data.DataColumnCollection associated with this table.
		/// </summary>
		public DataColumnCollectionEx Columns {
			// A new column wrapper is returned on each access, so references to it are not stable.
			get { return new DataColumnCollectionEx(this, _data); }
		}
		/// <summary>
		/// Gets the collection of rows wrapped over the System.Data.DataRowCollection associated with this table.
		/// </summary>
		public DataRowCollectionEx Rows {
			get { return _rows; }
		}
		/// <summary>
		/// Gets the name of the DataTable retrieved from the native System.Data.DataTable object.
		/// </summary>
		public string TableName {
			get { return _data.TableName; }
			set { _data.TableName = value; }
		}
		/// <summary>
		/// Creates a new, empty DataRow using the schema for the table.
		/// </summary>
		/// <returns>A new, empty DataRow object.</returns>
		public virtual DataRowEx NewRow() {
			return new DataRowEx(this, _data, _data.NewRow());
		}
		/// <summary>
		/// Clears the table of all data.
		/// </summary>
		public void Clear() {
			_rows.Clear();
		}
		/// <summary>
		/// Copies a DataRowEx, including original and current values, original row state, and error description into a specified DataRow.
		/// Both rows must have the same schema.
		/// </summary>
		/// <param name="row">The DataRowEx to copy.</param>
		public void ImportRow(DataRowEx row) {
			if (row == null) {
				return;
			}
			DataRowEx newRow = NewRow();
			bool isColumnPresent;
			foreach (DataColumnEx columnEx in Columns) {
				// A value is copied only if the source has the column by name, with the same
				// native type, and a non-DBNull value; otherwise the new row keeps its default.
				isColumnPresent = row.Table.Columns.Contains(columnEx.ColumnName) && object.Equals(columnEx.NativeType,
					row.Table.Columns[columnEx.ColumnName].NativeType) && !DBNull.Value.Equals(row[columnEx.ColumnName]);
				if (isColumnPresent) {
					newRow[columnEx] = row[columnEx.ColumnName];
				}
			}
			// Extended properties are cloned so the imported row does not share them with the
			// source row.
			foreach (ExtendedProperty extendedProperty in row.ExtProps) {
				newRow.ExtProps.Add(extendedProperty.Clone());
			}
			Rows.Add(newRow);
		}
		/// <summary>
		/// Clears the table of data and resets all schema and constraints.
		/// </summary>
		public virtual void Reset() {
			Rows.Clear();
			// Rows are cleared through the wrapper first so its own state matches the emptied
			// native table before the schema is reset.
			_data.Reset();
		}
		/// <summary>
		/// Wraps DataTableEx over the native System.Data.DataTable.
		/// </summary>
		/// <param name="dataTable">The native System.Data.DataTable being wrapped.</param>
		internal void Wrap(DataTable dataTable) {
			// The row wrapper is rebuilt on every wrap so it always points at the current native
			// table.
			_data = dataTable;
			_rows = new DataRowCollectionEx(this, _data);
		}
		/// <summary>
		/// Retrieves the native System.Data.DataTable wrapped object.
		/// </summary>
		/// <returns>System.Data.DataTable.</returns>
		internal DataTable UnWrap() {
			return this.Native;
		}
		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		/// <returns>A string that represents the current object.</returns>
		public override string ToString() {
			return base.ToString();
		}
		/// <summary>
		/// Writes the current contents of the DataTable to the specified file.
		/// </summary>
		/// <param name="fileName">The file name (including path information) to write to.</param>
		public void WriteXml(string fileName) {
			this.Native.WriteXml(fileName);
		}
		/// <summary>
		/// Writes the current contents of the DataTable to the specified file using the specified XmlWriteMode.
		/// </summary>
		/// <param name="fileName">The file name (including path information) to write to.</param>
		/// <param name="mode">One of the XmlWriteMode values.</param>
		public void WriteXml(string fileName, XmlWriteMode mode) {
			this.Native.WriteXml(fileName, mode);
		}
		/// <summary>
		/// Writes the current data structure of the DataTable as an XML schema to the specified file.
		/// </summary>
		/// <param name="fileName">The file name (including path information) to which to write the schema.</param>
		public void WriteXmlSchema(string fileName) {
			this.Native.WriteXmlSchema(fileName);
		}
		/// <summary>
		/// Reads XML data from the specified file into the table.The table's schema is inferred from the XML data.
		/// </summary>
		/// <param name="fileName">
		/// The file name from which to read data. The file provider (such as file://c:/MyDocuments/) 
		/// URL is optional.
		/// </param>
		/// <returns>An XmlReadMode that showing how the data was read.</returns>
		public XmlReadMode ReadXml(string fileName) {
			DataTable data = this.Native;
			XmlReadMode readResult = data.ReadXml(fileName);
			// Rewrapping after reading rebuilds the row wrapper, because ReadXml may have changed
			// the table's rows and schema.
			Wrap(data);
			return readResult;
		}
		/// <summary>
		/// Reads an XML schema from the specified file into the DataTable.
		/// </summary>
		/// <param name="fileName">The file name (including path information) from which to read the schema.</param>
		public void ReadXmlSchema(string fileName) {
			DataTable data = this.Native;
			data.ReadXmlSchema(fileName);
			Wrap(data);
		}
		/// <summary>
		/// Gets the underlying native System.Data.DataTable instance.
		/// </summary>
		/// <returns>System.Data.DataTable.</returns>
		protected DataTable Native {
			get {
				return _data;
			}
		}
		/// <summary>
		/// Defaults to true; a new table counts as cached data until a caller says otherwise.
		/// </summary>
		public bool FromCache {
			get {
				return fromCache;
			}
			set {
				fromCache = value;
			}
		}
	}
}
