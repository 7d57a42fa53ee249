using System;
using System.Text;
using System.Data;
using System.Data.Common;

namespace ELRINEX.Common
{
    /// <summary>
    /// Represents a implementation of IElrinexDataReader wrapping DbDataReader.
    /// Performs sequential access for reading.
    /// </summary>
   public abstract class ElrinexDataReader : IElrinexDataReader
    {
        #region IDataReader
       
        /// <summary>
        /// Fills passed DataTableEx with data.
        /// If schema of source and DataTableEx don't match then behaviour is undefined.
        /// In most cases, column with type that was inconsistent with schema would be filled with null.
        /// </summary>
        /// <param name="table">DataTableEx to fill in.</param>
        /// <remarks>If DataTableEx doesn't contain a schema, that schema would be filled in according to <see cref="IDataReader.GetSchemaTable"/>.</remarks>
        /// <exception cref="ArgumentException">Argument <c>table</c> cannot be null.</exception>
        public abstract void FillTableData(DataTableEx table);

        /// <summary>
        /// Fills passed DataTableEx with data.
        /// If schema of source and DataTableEx don't match then behaviour is undefined.
        /// In most cases, column with type that was inconsistent with schema would be filled with null.
        /// </summary>
        /// <param name="table">DataTableEx to fill in.</param>
        /// <param name="rows">Number of rows to fill.</param>
        /// <remarks>If DataTableEx doesn't contain a schema, that schema would be filled in according to <see cref="IDataReader.GetSchemaTable"/>.</remarks>
        /// <exception cref="ArgumentException">Argument <c>table</c> cannot be null.</exception>
        public abstract void FillTableData(DataTableEx table, int rows);

        /// <summary>
        /// Fills passed DataTableEx with data. If calue longer than size exists then value is cropped down.
        /// If schema of source and DataTableEx don't match then behaviour is undefined.
        /// In most cases, column with type that was inconsistent with schema would be filled with null.
        /// </summary>
        /// <param name="table">DataTableEx to fill in.</param>
        /// <param name="maxSize">Maximum lenght for cell value.</param>
        /// <remarks>If DataTableEx doesn't contain a schema, that schema would be filled in according to <see cref="IDataReader.GetSchemaTable"/>.</remarks>
        /// <exception cref="ArgumentException">Argument <c>table</c> cannot be null.</exception>
        public abstract void FillTableDataReduced(DataTableEx table, int maxSize);

        /// <summary>
        /// Fills passed DataTableEx with data. If calue longer than size exists then value is cropped down.
        /// If schema of source and DataTableEx don't match then behaviour is undefined.
        /// In most cases, column with type that was inconsistent with schema would be filled with null.
        /// </summary>
        /// <param name="table">DataTableEx to fill in.</param>
        /// <param name="maxSize">Maximum lenght for cell value.</param>
        /// <param name="rows">Number of rows to fill.</param>
        /// <remarks>If DataTableEx doesn't contain a schema, that schema would be filled in according to <see cref="IDataReader.GetSchemaTable"/>.</remarks>
        /// <exception cref="ArgumentException">Argument <c>table</c> cannot be null.</exception>
        public abstract void FillTableDataReduced(DataTableEx table, int maxSize, int rows);

        /// <summary>
        /// Obtains the schema of the result set.
        /// If schema was successfully obtained then result table contains a certain set of columns.
        /// The following columns are being supported* with table below.
        /// 
        /// </summary>
        /// <returns>
        /// Returns null if it can't obtain schema of the result set.
        /// Returns a table with certaint set of columns if it was success.
        /// This table contains a row for each column.
        ///     
        ///         * A column of data, named ColumnName.
        ///         * A column of data, named ColumnOrdinal.
        ///         * A column of data, named ColumnSize.
        ///         * A column of data, named NumericPrecision.
        ///         * A column of data, named NumericScale.
        ///         * A column of data, named DataType.
        ///         Provider types for this column, in the provider's native type library. 
        ///         All providers must support this column.
        ///         For example, types in the Microsoft SQL Server type library are 
        ///         SQLSMALLINT, SQLUSMALLINT, SQLCHAR, SQLBIGINT, and so on.
        /// For provider-specific types, you can pass an empty string.
        ///         * A column of data, named ProviderType.
        ///         * A column of data, named IsExpression.
        ///         * A column of data, named IsLong.
        /// </returns>
        public abstract DataTableEx GetSchemaTable();

        /// <summary>
        /// Releases all resources allocated by reader.
        /// </summary>
        public abstract void Dispose();

        /// <summary>
        /// Fills passed DataTableEx with schema obtained from <see cref="GetSchemaTable"/>.
        /// 
        /// </summary>
        /// <param name="table">DataTableEx to fill in.</param>
        /// <exception cref="ArgumentException">Argument <c>table</c> cannot be null.</exception>
        public virtual void FillTableSchema(DataTableEx table)
        {
            // Table is validated before GetSchemaTable runs, so a null argument never opens a
            // schema read on the underlying reader.
            if (table == null) throw new ArgumentNullException();
            DataTableEx schema = GetSchemaTable();
            // A null schema leaves the table untouched, and no exception is raised, so callers get
            // an empty column set.
            if (schema != null)
            {
                foreach (DataRowEx row in schema.Rows)
                {
                    // Rows with no name or no native type are skipped, which means the table may
                    // get fewer columns than the result set has fields.
                    if ((row["COLUMN_NAME"] != DBNull.Value)
                        && (row["NATIVE_TYPE"] != DBNull.Value))
                    {
                        String name = (String)row["COLUMN_NAME"];
                        // Duplicate names get the first free numeric suffix, e.g. "ID", "ID"
                        // becomes "ID", "ID1", and a third becomes "ID2".
                        if (table.Columns.Contains(name))
                        {
                            int eq = 0;
                            while (table.Columns.Contains(name + (++eq).ToString()));
                            name += eq.ToString();
                        }
                        // The cast requires the schema to store a System.Type in NATIVE_TYPE,
                        // otherwise an InvalidCastException escapes.
                        table.Columns.Add(name,
                            (Type)row["NATIVE_TYPE"]);
                    }
                }
            }
        }

        /// <summary>
        /// Closes the reader. Forbid any data to read.
        /// Any attempts to read or call Close method after calling Close method has been done in common
        /// causes the error.
        /// </summary>
        public virtual void Close()
        {
            // A null inner reader is the only closed state this check detects; closing an already
            // closed inner reader is left to the provider.
            if (InternalDbDataReader == null) throw new InvalidOperationException();
            InternalDbDataReader.Close();
        }

        /// <summary>
        /// Shifts the reader to next result set.
        /// </summary>
        /// <returns>Return True if there is next result set, else return False.</returns>
        /// <exception cref="InvalidOperationException">
        /// Operation cannot be performed becouse Close method has been called before.
        /// </exception>
        public virtual bool NextResultset()
        {
            // Advancing to the next result set invalidates the current schema, so any table
            // already filled keeps the previous set's columns.
            if (InternalDbDataReader == null) throw new InvalidOperationException();
            return InternalDbDataReader.NextResult();
        }

        /// <summary>
        /// Reads the record and shfits the reader to the next one if it exists.
        /// It is true for Read is that before reading first record you should check HasRows property
        /// and read only if HasRows returns true. 
        /// </summary>
        /// <returns>
        /// Returns False there is no records left.
        /// Otherwise returns True.
        /// </returns>
        /// <exception cref="InvalidOperationException">
        /// Operation cannot be performed becouse Close method has been called before.
        /// </exception>
        public virtual bool Read()
        {
            // Each successful Read moves the shared inner reader, so mixing Read with the
            // FillTableData methods skips rows for one of them.
            if (InternalDbDataReader == null) throw new InvalidOperationException();
            return InternalDbDataReader.Read();
        }

        /// <value>
        /// Returns the depth of nesting for the current row, or 0 if the reader is not available.
        /// </value>
        public int Depth
        {
            get
            {
                // Unlike the Get methods, the properties return defaults instead of throwing when
                // no inner reader exists.
                if (InternalDbDataReader == null) return 0;
                return InternalDbDataReader.Depth;
            }
        }
        
        /// <value>
        /// Returns True of the reader is closed, False if reader is not closed.
        /// </value>
        public bool IsClosed
        {
            get
            {
                // A missing inner reader is reported as closed so callers can test IsClosed before
                // any other call.
                if (InternalDbDataReader == null) return true;
                return InternalDbDataReader.IsClosed;
            }
        }

        /// <value>
        /// For SELECT statements returns -1.
        /// </value>
        public int RecordsAffected
        {
            get
            {
                // Without an inner reader this returns 0, not -1, so 0 does not prove that a
                // statement changed nothing.
                if (InternalDbDataReader == null) return 0;
                return InternalDbDataReader.RecordsAffected;
            }
        }
        /// <value>
        /// Returns True if reader contains the records, offther wise return False.
        /// </value>
        public bool HasRows
        {
            get
            {
                // Returns false without an inner reader, so a false value does not distinguish an
                // empty result from a missing reader.
                if (InternalDbDataReader == null) return false;
                return InternalDbDataReader.HasRows;
            }
        }

        /// <value>
        /// Returns the number of columns in current row set.
        /// </value>
        public int FieldCount
        {
            get
            {
                // Zero here also covers the case of no inner reader, not only a result set with no
                // columns.
                if (InternalDbDataReader == null) return 0;
                return InternalDbDataReader.FieldCount;
            }
        }

        /// <summary>
        /// Reads and returns Boolean value from reader by specified column index.
        /// If Boolean value cannot be restored behaviour is undefined.
        /// </summary>
        /// <param name="i">Column index.</param>
        /// <returns>
        /// Returns Boolean value by specified column index.
        /// </returns>
        /// <exception cref="InvalidOperationException">
        /// Reader has bees closed before the Close method had been called.
        /// </exception>
        public bool GetBoolean(int i)
        {
            // Every typed getter below repeats this guard so a missing inner reader gives
            // InvalidOperationException instead of NullReferenceException.
            if (InternalDbDataReader == null) throw new InvalidOperationException();
            return InternalDbDataReader.GetBoolean(i);
        }

        /// <summary>
        /// Reads and returns Byte value from reader by specified column index.
        /// If Byte value cannot be restored behaviour is undefined.
        /// </summary>
        /// <param name="i">Column index.</param>
        /// <returns>
        /// Returns Byte value by specified column index.
        /// </returns>
        /// <exception cref="InvalidOperationException">
        /// Reader has bees closed before the Close method had been called.
        /// </exception>
        public byte GetByte(int i)
        {
            if (InternalDbDataReader == null) throw new InvalidOperationException();
            return InternalDbDataReader.GetByte(i);
        }

        /// <summary>
        /// Copies byte array from reader starting from bufferoffset and
        /// until length is reached into buffer array started from fieldOffset.
        /// If byte array cannot be restored or specified arguments are inappropriate
        /// behaviour is undefined.
        /// </summary>
        /// <param name="i">Column index.</param>
        /// <param name="fieldOffset">Value index in buffer array.</param>
        /// <param name="buffer">Array to copy data into.</param>
        /// <param name="bufferoffset">Index in byte array from which copying begins.</param>
        /// <param name="length">Lenght of copied array.</param>
        /// <returns>
        /// Returns number of bytes affected during operation.
        /// </returns>
        /// <exception cref="InvalidOperationException">
        /// Reader has bees closed before the Close method had been called.
        /// </exception>
        public long GetBytes(int i, long fieldOffset, 
            byte[] buffer, int bufferoffset, int length)
        {
            if (InternalDbDataReader == null) throw new InvalidOperationException();
            // Arguments are passed through unchanged, so range checks on offsets and length are
            // left to the inner reader.
            return InternalDbDataReader.GetBytes(i, fieldOffset, buffer, bufferoffset, length);
        }

        /// <summary>
        /// Reads and returns Char value from reader by specified column index.
        /// If Char value cannot be restored behaviour is undefined.
        /// </summary>
        /// <param name="i">Column index.</param>
        /// <returns>
        /// Returns Char value by specified column index.
        /// </returns>
        /// <exception cref="InvalidOperationException">
        /// Reader has bees closed before the Close method had been called.
        /// </exception>
        public char GetChar(int i)
        {
            if (InternalDbDataReader == null) throw new InvalidOperationException();
            return InternalDbDataReader.GetChar(i);
        }

        /// <summary>
        /// Copies data of character array from reader starting from bufferoffset and
        /// until length is reached into buffer array started from fieldOffset
        /// If character array cannot be restored or specified arguments are inappropriate
        /// behaviour is undefined.
        /// </summary>
        /// <param name="i">Column index.</param>
        /// <param name="fieldoffset">Value index in buffer array.</param>
        /// <param name="buffer">Array to copy data into.</param>
        /// <param name="bufferoffset">Index in character array from which copying begins.</param>
        /// <param name="length">Lenght of copied array.</param>
        /// <returns>
        /// Returns number of bytes affected during operation.
        /// </returns>
        /// <exception cref="InvalidOperationException">
        /// Reader has bees closed before the Close method had been called.
        /// </exception>
        public long GetChars(int i, long fieldoffset, char[] buffer,
            int bufferoffset, int length)
        {
            if (InternalDbDataReader == null) throw new InvalidOperationException();
            // Returns the count reported by the inner reader for the character copy.
            return InternalDbDataReader.GetChars(i, fieldoffset, buffer, bufferoffset, length);
        }

        /// <summary>
        /// Restores and returns the full data type name from reader by specified column index.
        /// If full data type name cannot be restored behaviour is undefined.
        /// </summary>
        /// <param name="i">Column index.</param>
        /// <returns>
        /// Returns data type name from reader by specified column index.
        /// </returns>
        /// <exception cref="InvalidOperationException">
        /// Reader has bees closed before the Close method had been called.
        /// </exception>
        public string GetDataTypeName(int i)
        {
            if (InternalDbDataReader == null) throw new InvalidOperationException();
            return InternalDbDataReader.GetDataTypeName(i);
        }

        /// <summary>
        /// Reads and returns DateTime value from reader by specified column index.
        /// If DateTime value cannot be restored behaviour is undefined.
        /// </summary>
        /// <param name="i">Column index.</param>
        /// <returns>
        /// Returns DateTime value by specified column index.
        /// </returns>
        /// <exception cref="InvalidOperationException">
        /// Reader has bees closed before the Close method had been called.
        /// </exception>
        public DateTime GetDateTime(int i)
        {
            if (InternalDbDataReader == null) throw new InvalidOperationException();
            return InternalDbDataReader.GetDateTime(i);
        }

        /// <summary>
        /// Reads and returns Decimal value from reader by specified column index.
        /// If Decimal value cannot be restored behaviour is undefined.
        /// </summary>
        /// <param name="i">Column index.</param>
        /// <returns>
        /// Returns Decimal value by specified column index.
        /// </returns>
        /// <exception cref="InvalidOperationException">
        /// Reader has bees closed before the Close method had been called.
        /// </exception>
        public decimal GetDecimal(int i)
        {
            if (InternalDbDataReader == null) throw new InvalidOperationException();
            return InternalDbDataReader.GetDecimal(i);
        }

        /// <summary>
        /// Reads and returns Double value from reader by specified column index.
        /// If Double value cannot be restored behaviour is undefined.
        /// </summary>
        /// <param name="i">Column index.</param>
        /// <returns>
        /// Returns Double value by specified column index.
        /// </returns>
        /// <exception cref="InvalidOperationException">
        /// Reader has bees closed before the Close method had been called.
        /// </exception>
        public double GetDouble(int i)
        {
            if (InternalDbDataReader == null) throw new InvalidOperationException();
            return InternalDbDataReader.GetDouble(i);
        }
        
        /// <summary>
        /// Obtains and returns a system type by specified column index.
        /// </summary>
        /// <param name="i">Column index.</param>
        /// <returns>
        /// Returns a system type by specified column index.
        /// </returns>
        /// <exception cref="InvalidOperationException">
        /// Reader has bees closed before the Close method had been called.
        /// </exception>
        public Type GetFieldType(int i)
        {
            if (InternalDbDataReader == null) throw new InvalidOperationException();
            return InternalDbDataReader.GetFieldType(i);
        }

        /// <summary>
        /// Reads and returns Single value from reader by specified column index.
        /// If Single value cannot be restored behaviour is undefined.
        /// </summary>
        /// <param name="i">Column index.</param>
        /// <returns>
        /// Returns Single value by specified column index.
        /// </returns>
        /// <exception cref="InvalidOperationException">
        /// Reader has bees closed before the Close method had been called.
        /// </exception>
        public float GetFloat(int i)
        {
            if (InternalDbDataReader == null) throw new InvalidOperationException();
            return InternalDbDataReader.GetFloat(i);
        }

        /// <summary>
        /// Reads and returns Guid value from reader by specified column index.
        /// If Guid value cannot be restored behaviour is undefined.
        /// </summary>
        /// <param name="i">Column index.</param>
        /// <returns>
        /// Returns Guid value by specified column index.
        /// </returns>
        /// <exception cref="InvalidOperationException">
        /// Reader has bees closed before the Close method had been called.
        /// </exception>
        public Guid GetGuid(int i)
        {
            if (InternalDbDataReader == null) throw new InvalidOperationException();
            return InternalDbDataReader.GetGuid(i); 
        }

        /// <summary>
        /// Reads and returns Int16 value from reader by specified column index.
        /// If Int16 value cannot be restored behaviour is undefined.
        /// </summary>
        /// <param name="i">Column index.</param>
        /// <returns>
        /// Returns Int16 value by specified column index.
        /// </returns>
        /// <exception cref="InvalidOperationException">
        /// Reader has bees closed before the Close method had been called.
        /// </exception>
        public short GetInt16(int i)
        {
            if (InternalDbDataReader == null) throw new InvalidOperationException();
            return InternalDbDataReader.GetInt16(i);
        }

        /// <summary>
        /// Reads and returns Int32 value from reader by specified column index.
        /// If Int32 value cannot be restored behaviour is undefined.
        /// </summary>
        /// <param name="i">Column index.</param>
        /// <returns>
        /// Returns Int32 value by specified column index.
        /// </returns>
        /// <exception cref="InvalidOperationException">
        /// Reader has bees closed before the Close method had been called.
        /// </exception>
        public int GetInt32(int i)
        {
            if (InternalDbDataReader == null) throw new InvalidOperationException();
            return InternalDbDataReader.GetInt32(i);
        }

        /// <summary>
        /// Reads and returns Int64 value from reader by specified column index.
        /// If Int64 value cannot be restored behaviour is undefined.
        /// </summary>
        /// <param name="i">Column index.</param>
        /// <returns>
        /// Returns Int64 value by specified column index.
        /// </returns>
        /// <exception cref="InvalidOperationException">
        /// Reader has bees closed before the Close method had been called.
        /// </exception>
        public long GetInt64(int i)
        {
            if (InternalDbDataReader == null) throw new InvalidOperationException();
            return InternalDbDataReader.GetInt64(i);
        }

        /// <summary>
        /// Reads and returns short column name from reader by specified column index.
        /// If name cannot be restored behaviour is undefined.
        /// </summary>
        /// <param name="i">Column index.</param>
        /// <returns>
        /// Returns short column name by specified column index.
        /// </returns>
        /// <exception cref="InvalidOperationException">
        /// Reader has bees closed before the Close method had been called.
        /// </exception>
        public string GetName(int i)
        {
            if (InternalDbDataReader == null) throw new InvalidOperationException();
            return InternalDbDataReader.GetName(i);
        }

        /// <summary>
        /// Reads and returns column index from reader by specified column name.
        /// If column name cannot be restored behaviour is undefined.
        /// Column name operation is case-insensitive.
        /// </summary>
        /// <param name="name">Column name.</param>
        /// <returns>
        /// Returns column index from reader by specified column name.
        /// </returns>
        /// <exception cref="InvalidOperationException">
        /// Reader has bees closed before the Close method had been called.
        /// </exception>
        public int GetOrdinal(string name)
        {
            if (InternalDbDataReader == null) throw new InvalidOperationException();
            // Name matching rules, including case handling, are those of the inner reader.
            return InternalDbDataReader.GetOrdinal(name);
        }

        /// <summary>
        /// Reads and returns String value from reader by specified column index.
        /// If String value cannot be restored behaviour is undefined.
        /// </summary>
        /// <param name="i">Column index.</param>
        /// <returns>
        /// Returns String value by specified column index.
        /// </returns>
        /// <exception cref="InvalidOperationException">
        /// Reader has bees closed before the Close method had been called.
        /// </exception>
        public string GetString(int i)
        {
            if (InternalDbDataReader == null) throw new InvalidOperationException();
            return InternalDbDataReader.GetString(i);
        }

        /// <summary>
        /// Reads and returns raw value from reader by specified column index.
        /// If raw value cannot be restored behaviour is undefined.
        /// </summary>
        /// <param name="i">Column index.</param>
        /// <returns>
        /// Returns raw value by specified column index.
        /// </returns>
        /// <exception cref="InvalidOperationException">
        /// Reader has bees closed before the Close method had been called.
        /// </exception>
        public object GetValue(int i)
        {
            if (InternalDbDataReader == null) throw new InvalidOperationException();
            // Database nulls come back as DBNull.Value from the inner reader, not as null.
            return InternalDbDataReader.GetValue(i);
        }

        /// <summary>
        /// Copies raw values from reader into specified values buffer 
        /// starting from 0 position in data buffer.
        /// </summary>
        /// <param name="values">Buffer to CCopy raw value in.</param>
        /// <returns>
        /// Returns number of raw values affected by this operation.
        /// </returns>
        /// <exception cref="InvalidOperationException">
        /// Reader has bees closed before the Close method had been called.
        /// </exception>
        public int GetValues(object[] values)
        {
            if (InternalDbDataReader == null) throw new InvalidOperationException();
            // The count returned may be smaller than the array when the array is shorter than
            // FieldCount.
            return InternalDbDataReader.GetValues(values); 
        }

        /// <summary>
        /// Checks is value under specified index in database null or not.
        /// </summary>
        /// <param name="i">Column index.</param>
        /// <returns>
        /// Returns True if database value is Null and
        /// False if database value is not Null.
        /// </returns>
        /// <exception cref="InvalidOperationException">
        /// Reader has bees closed before the Close method had been called.
        /// </exception>
        public bool IsDBNull(int i)
        {
            if (InternalDbDataReader == null) throw new InvalidOperationException();
            return InternalDbDataReader.IsDBNull(i);
        }

        /// <summary>
        /// Reads and returns raw data value from reader by specified column name.
        /// If raw data value cannot be restored behaviour is undefined.
        /// </summary>
        /// <param name="name">Column name.</param>
        /// <value>
        /// Returns raw data value by specified column name,
        /// or null if the reader is not available.
        /// </value>
        public object this[string name]
        {
            get
            {
                // The indexers return null instead of throwing, unlike GetValue, so null here
                // means no inner reader rather than a database null.
                if (InternalDbDataReader == null) return null;
                return InternalDbDataReader[name];
            }
        }

        /// <summary>
        /// Reads and returns raw data value from reader by specified column index.
        /// If raw data value cannot be restored behaviour is undefined.
        /// </summary>
        /// <param name="i">Column index.</param>
        /// <value>
        /// Returns raw data value by specified column index,
        /// or null if the reader is not available.
        /// </value>
        public object this[int i]
        {
            get
            {
                if (InternalDbDataReader == null) return null;
                return InternalDbDataReader[i];
            }
        }

        /// <summary>
        /// Explicit implementation keeps GetData off the public surface of the class; it is
        /// reachable only through IDataRecord.
        /// </summary>
        System.Data.IDataReader System.Data.IDataRecord.GetData(int i)
        {
            // The inner reader is cast to IDataRecord because GetData is reached through that
            // interface here.
            if (InternalDbDataReader == null) throw new InvalidOperationException();
            return ((IDataRecord)InternalDbDataReader).GetData(i);
        }

        /// <summary>
        /// Every member in this class delegates to this property, and a null value marks the reader
        /// as unavailable.
        /// </summary>
        protected abstract DbDataReader InternalDbDataReader
        { get; }

        #endregion
        }
}
