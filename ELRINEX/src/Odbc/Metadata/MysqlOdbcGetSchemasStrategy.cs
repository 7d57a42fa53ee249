using System;
using System.Data;
using System.Data.Odbc;

namespace ELRINEX.Odbc.Metadata
{
	/// <summary>
	/// Creates a <see cref="DataTable"/> from an 
	/// <see cref="OdbcDataReader"/> using a fixed schema
	/// defined by the MySQL information_schema <see href="http://database.mysql.info/index.php?title=INFORMATION_SCHEMA#Internal_reference"/>.
	/// </summary>
	internal class MysqlOdbcGetSchemasStrategy : IOdbcGetSchemasStrategy
	{

		#region constants

		/// <summary>
		/// The MySQL information_schema exposes databases as schemata, so this query lists them.
		/// </summary>
		private const string SchemaInformationQuery = "select * from information_schema.schemata";

		private const string SchemaNameColumn = "SCHEMA_NAME";

		#endregion


		#region attributes

		private OdbcConnection connection;

		private OdbcElrinexProvider context;

		#endregion


		#region public properties

		public OdbcConnection Connection
		{
			get
			{
				return this.connection;
			}
			set
			{
				this.connection = value;
			}
		}

		public OdbcElrinexProvider Context
		{
			get
			{
				return context;
			}
			set
			{
				context = value;
			}
		}

		#endregion


		#region public Methos

		/// <summary>
		/// Opens the connection only if it was closed and closes it again afterwards, leaving an
		/// already open connection as it was.
		/// </summary>
		public DataTableEx GetSchemes()
		{
			// checking assumptions.
			if (this.connection == null)
			{
				throw new InvalidOperationException();
			}

			// open connection if it is closed.
			bool closed = this.connection.State != System.Data.ConnectionState.Open;
			if (closed)
			{
				connection.Open();
			}

			// check if it is really open.
			if (connection.State != System.Data.ConnectionState.Open)
			{
				//connection could not be opened 
				return null;
			}

			// getting command handler.
			using (OdbcCommand command = this.Connection.CreateCommand())
			{
				// setting fixed command answer.
				command.CommandText = SchemaInformationQuery;
				command.CommandType = CommandType.Text;

				// creating the fixed answer type.
				DataTableEx result = DataTablesTemplates.CreateSchemes();

				try
				{

					// executing function.
					using (OdbcDataReader rdr = command.ExecuteReader())
					{
						while (rdr.Read())
						{
							// check whether the returned result is valid or not.
							if (!DBNull.Value.Equals(rdr[SchemaNameColumn]))
							{
								DataRowEx row = result.NewRow();
								row[SchemaNameColumn] = rdr[SchemaNameColumn];
								result.Rows.Add(row);
							}
						}
					}
				}
				catch (Exception ex)
				{
					// A read failure is logged and the rows read before it are still returned.
					Logger.WriteError(0, ex);
				}
				finally
				{
					// close connecion if it was originally closed.
					if (closed)
					{
						connection.Close();
					}
				}

				return result;
			}
		}

		#endregion

	}
}
