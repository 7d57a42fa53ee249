/*
 * Adapts a provider DbDataAdapter, which subclasses expose through Native, to the ELRINEX command
 * and data set wrappers. Each command setter unwraps the ELRINEX command onto the native adapter
 * and keeps the wrapper for the getter. The Fill methods unwrap their target, fill it natively and
 * wrap the result back. On a failure they call CommonTools.TryToFixConnection and retry once, so a
 * second failure reaches the caller.
 */
using System;
using System.Data;
using System.Data.Common;
using ELRINEX.Common;

namespace ELRINEX
{
	public abstract class ElrinexDataAdapter
	{
		/// <summary>
		/// Wrappers returned by the command getters. Each is set only together with its matching
		/// native command, so the two stay paired.
		/// </summary>
		protected ElrinexCommand _selectCommand;
		protected ElrinexCommand _updateCommand;
		protected ElrinexCommand _deleteCommand;
		protected ElrinexCommand _insertCommand;

		#region Public Members

		public virtual ElrinexCommand DeleteCommand
		{
			get { return _deleteCommand; }
			// Null is rejected with ArgumentException. Unwrap runs before either assignment, so if
			// it throws, neither the native command nor the field changes.
			set
			{
				if (value != null)
				{
					this.Native.DeleteCommand = value.Unwrap();
					_deleteCommand = value;
				}
				else
				{
					throw new ArgumentException("unsupported command type");
				}
			}
		}

		public virtual ElrinexCommand InsertCommand
		{
			get { return _insertCommand; }
			set
			{
				if (value != null)
				{
					this.Native.InsertCommand = value.Unwrap();
					_insertCommand = value;
				}
				else
				{
					throw new ArgumentException("unsupported command type");
				}
			}
		}

		public virtual ElrinexCommand SelectCommand
		{
			get { return _selectCommand; }
			set
			{
				if (value != null)
				{
					this.Native.SelectCommand = value.Unwrap();
					_selectCommand = value;
				}
				else
				{
					throw new ArgumentException("unsupported command type");
				}
			}
		}

		public virtual ElrinexCommand UpdateCommand
		{
			get { return _updateCommand; }
			set
			{
				if (value != null)
				{
					this.Native.UpdateCommand = value.Unwrap();
					_updateCommand = value;
				}
				else
				{
					throw new ArgumentException("unsupported command type");
				}
			}
		}

		/// <summary>
		/// Unwraps the data set, fills it natively and wraps it again. The retry path repeats the
		/// same Fill on the same unwrapped set.
		/// </summary>
		public virtual void Fill(DataSetEx dataSet)
		{
			DataSet ds = dataSet.UnWrap();
			try
			{
				Native.Fill(ds);
			}
			catch (Exception)
			{
				if (Native.SelectCommand != null || Native.InsertCommand != null)
				{
					CommonTools.TryToFixConnection(Native.SelectCommand.Connection);
				}
				Native.Fill(ds);
			}
			dataSet.Wrap(ds);
		}

		public virtual void Fill(DataTableEx dataTable)
		{
			DataTable dt = dataTable.UnWrap();
			try
			{
				Native.Fill(dt);
			}
			catch (Exception)
			{
				if (Native.SelectCommand != null || Native.InsertCommand != null)
				{
					CommonTools.TryToFixConnection(Native.SelectCommand.Connection);
				}
				Native.Fill(dt);
			}
			dataTable.Wrap(dt);
		}

		/// <summary>
		/// Reads a page where startRec is the first row index and maxRec is the exclusive end
		/// index, not a count. For example, startRec 10 and maxRec 25 keep rows 10 to 24, which is
		/// 15 rows, and the final native Fill gets start 10 and count 15. A negative start becomes
		/// 0. An empty or inverted range, a null table or a missing SelectCommand returns without
		/// touching the table.
		/// </summary>
		public virtual void Fill(int startRec, int maxRec, DataTableEx dataTable)
		{
			DataTable table;
			if (startRec < 0) startRec = 0;
			if (maxRec <= startRec) return;
			if (dataTable == null) return;

			if (this.SelectCommand == null) return;

			// The table is reset and its schema rebuilt with mapped names before any rows are
			// added.
			dataTable.Reset();
			table = dataTable.UnWrap();

			try
			{
				Native.FillSchema(table, SchemaType.Mapped);
			}
			catch (Exception)
			{
				CommonTools.TryToFixConnection(Native.SelectCommand.Connection);
				Native.FillSchema(table, SchemaType.Mapped);
			}

			// Holds a lock on the connection object while the reader is open, so other code that
			// locks the same connection waits until the reader is closed.
			lock (Native.SelectCommand.Connection)
			{
				DbDataReader reader = null;
				try
				{
					try
					{
						reader = Native.SelectCommand.ExecuteReader();
					}
					catch
					{
						CommonTools.TryToFixConnection(Native.SelectCommand.Connection);
						reader = Native.SelectCommand.ExecuteReader();
					}

					if (reader != null && reader.HasRows)
					{
						// Constraints are removed so that rows copied from the reader are added
						// without constraint checks.
						table.Constraints.Clear();

						for (int i = 0; (i < maxRec && reader.Read()); i++)
						{
							if (i >= startRec)
							{
								object[] values = new object[reader.FieldCount];
								reader.GetValues(values);
								table.Rows.Add(values);
							}
						}

						// A row beyond maxRec means the result is longer than the page, so the
						// command is cancelled before the reader closes.
						if (reader.Read()) Native.SelectCommand.Cancel();
					}
				}
				catch (Exception)
				{
					// A failure while executing, after the one retry, or while reading reaches the
					// caller.
					throw;
				}
				finally
				{
					if (reader != null) reader.Close();
				}
			}

			dataTable.Wrap(table);

			// After rewrapping, the table is cleared and filled again through the native paged
			// Fill with count maxRec minus startRec. The rows copied from the reader above are
			// replaced by that fill.
			DataTable tableEx = dataTable.UnWrap();

			try
			{
				tableEx.Clear();
				Native.Fill(startRec, maxRec - startRec, tableEx);
			}
			catch (Exception)
			{
				if (Native.SelectCommand != null || Native.InsertCommand != null)
				{
					CommonTools.TryToFixConnection(Native.SelectCommand.Connection);
				}
				tableEx.Clear();
				Native.Fill(startRec, maxRec - startRec, tableEx);
			}

			dataTable.Wrap(tableEx);
		}

		public virtual void Update(DataSetEx dataSet)
		{
			Native.Update(dataSet.UnWrap());
		}

		#endregion

		protected abstract DbDataAdapter Native { get; }

		#region IDisposable Members

		public abstract void Dispose();

		public abstract event EventHandler Disposed;

		public abstract event EventHandler FillError;

		#endregion
	}
}
