using System;
using System.Data;
using ELRINEX.Common;
using System.Data.Odbc;

namespace ELRINEX.Odbc.Metadata
{
	/// <summary>
	/// Creates a <see cref="DataTable"/> from an 
	/// <see cref="OdbcDataReader"/> using a fixed schema
	/// defined by fire bird specifics via SAP queries <see href="http://www.firebirdsql.org/manual/ofig-pg-enforce-fkeys.html"/>.
	/// </summary>
	internal class FireBirdOdbcGetForeignKeysStrategy : IOdbcGetForeignKeysStrategy
	{

		#region attributes

		private OdbcConnection connection;

		private OdbcElrinexProvider context;

		#endregion


		#region properties accessors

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


		#region public

		/// <summary>
		/// Lists tables through the schema collection and then runs one catalog query per table;
		/// catalog is not used as a restriction.
		/// </summary>
		public DataTableEx GetForeignKeys(string catalog, string schema, string table)
		{
			#region Check Assumptions

			DataTableEx result = DataTablesTemplates.CreateForeignKeys();

			if (context == null || context.State != ConnectionState.Open)
			{
				// A missing or closed context gives an empty result rather than an exception.
				return result;
			}

			// Testing the schema returned.
			DataTable allActualSchema = null;
			try
			{
				allActualSchema = context.GetSchema(OdbcColumnsNames.TABLES_COLLECTION, new string[] { null, schema, table });
			}
			catch (Exception ex)
			{
				Logger.WriteError(0, ex);
				return result;
			}

			DataTableEx foreingKeys;
			// Each table gets its own intermediate table, so rows from one query never mix with
			// the next.
			foreach (DataRow actualTable in allActualSchema.Rows)
			{
				if (DBNull.Value.Equals(actualTable[OdbcColumnsNames.TABLE_NAME]))
				{
					continue;
				}

				// generations of foreing keys of the current scheme.
				foreingKeys = new DataTableEx();

				// sending query to each scheme.
				using (ElrinexCommand elrinexCommand = context.CreateCommand())
				{
					// The table name is embedded as a literal with single quotes doubled, so a
					// name containing a quote still forms a valid string literal.
					elrinexCommand.CommandText = string.Format(
						@"SELECT r.rdb$constraint_name as KEY_NAME, 
						pkc.rdb$relation_name as PK_TABLE, 
						pki.rdb$field_name as PK_FIELD, 
						r.rdb$relation_name as FK_TABLE, 
						fki.rdb$field_name as FK_FIELD 
						FROM rdb$relation_constraints AS r 
						INNER JOIN rdb$index_segments AS fki 
						ON r.rdb$index_name = fki.rdb$index_name 
						INNER JOIN rdb$ref_constraints ON r.rdb$constraint_name = rdb$ref_constraints.rdb$constraint_name 
						INNER JOIN rdb$relation_constraints AS pkc ON rdb$ref_constraints.rdb$const_name_uq = pkc.rdb$constraint_name 
						INNER JOIN rdb$index_segments AS pki ON pkc.rdb$index_name = pki.rdb$index_name AND fki.rdb$field_position = pki.rdb$field_position 
						WHERE r.rdb$constraint_type = 'FOREIGN KEY' 
						AND r.rdb$relation_name = '{0}'",
						actualTable[OdbcColumnsNames.TABLE_NAME].ToString().Replace("'", "''")
					);

					elrinexCommand.CommandType = CommandType.Text;
					try
					{
						using (ElrinexDataReader myReader = elrinexCommand.ExecuteReader())
						{
							myReader.FillTableData(foreingKeys);
						}
					}
					catch (Exception ex)
					{
						Logger.WriteError(0, ex);
						// A failing query for one table stops the whole scan and returns only the
						// keys gathered for earlier tables.
						return result;
					}
				}

				ParseForeignKeys(foreingKeys, result);
			}

			#endregion

			return result;
		}

		#endregion

		#region private methods

		/// <summary>
		/// copy all information from the intermedium source table into the final
		/// destination table.
		/// </summary>
		/// <param name="sourceTable">Intermedium table.</param>
		/// <param name="destTable">Desitnation table where the parsed information will be added.</param>
		private void ParseForeignKeys(DataTableEx sourceTable, DataTableEx destTable)
		{
			if (sourceTable == null || destTable == null)
			{
				return;
			}

			bool validate;
			DataRowEx destRow;
			foreach (DataRowEx row in sourceTable.Rows)
			{
				// Basic assumption check
				validate =
					!DBNull.Value.Equals(row[OdbcColumnsNames.FB_FK_KEY_NAME]) &&
					!DBNull.Value.Equals(row[OdbcColumnsNames.FB_FK_TABLE_NAME]) &&
					!DBNull.Value.Equals(row[OdbcColumnsNames.FB_FK_COLUMN_NAME]) &&
					!DBNull.Value.Equals(row[OdbcColumnsNames.FB_FK_PK_TABLE_NAME]) &&
					!DBNull.Value.Equals(row[OdbcColumnsNames.FB_FK_PK_COLUMN_NAME]);

				if (validate)
				{
					// Generate a new schema row
					destRow = destTable.NewRow();
					// Names pass through Fix because the Firebird catalog returns them padded with
					// trailing blanks; for example "ORDERS   " becomes "ORDERS".
					destRow["PK_TABLE_NAME"] = Fix((string)row[OdbcColumnsNames.FB_FK_PK_TABLE_NAME]);
					destRow["PK_COLUMN_NAME"] = Fix((string)row[OdbcColumnsNames.FB_FK_PK_COLUMN_NAME]);
					destRow["KEY_NAME"] = row[OdbcColumnsNames.FB_FK_KEY_NAME];
					destRow["ENABLED"] = true;
					destRow["FK_TABLE_NAME"] = Fix((string)row[OdbcColumnsNames.FB_FK_TABLE_NAME]);
					destRow["FK_COLUMN_NAME"] = Fix((string)row[OdbcColumnsNames.FB_FK_COLUMN_NAME]);
					destTable.Rows.Add(destRow);
				}
			}
		}

		/// <summary>
		/// Fix the given Id in the received answer.
		/// </summary>
		/// <param name="id">Identifier (table or column id) to be checked for inconsistencies</param>
		/// <returns>A consistent identifier.</returns>
		private string Fix(string id)
		{
			// Trims both ends; a null id would throw here, which the DBNull check in
			// ParseForeignKeys prevents.
			return id.Trim();
		}

		#endregion

	}
}
