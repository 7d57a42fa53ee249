/*
 * Builds one table definition from a query that may join several tables. The provider constructor
 * parses the query, records each table reference, and matches those references against the
 * provider's table list. OpenSchema later loads columns for each recorded table, and primary keys
 * only when there is a single table. Fields whose names clash across tables are renamed with their
 * parent prefix. Attaching a non-empty XML document turns schema loading off.
 */
using System;
using System.Collections.Generic;
using ELRINEX;
using CCDB.Parsers;

namespace CCDB
{
	public class DefMultTable : DefTable
	{
		private struct TableRecord
		{
			public string Catalog;
			public string Schema;
			public string Name;
			public string Alias;
		}
		
		const int VARIANT_FALSE = 0;
		
		const int VARIANT_TRUE = -1;
	    
		private string query;
		
		private List<DefTable> tables = new List<DefTable>();
		
		/// <summary>
		/// Holds the table references parsed from the query. OpenSchemaImp loads columns from
		/// these, not from the matched DefTable list.
		/// </summary>
		private List<TableRecord> ctables = new List<TableRecord>();
		
		/// <summary>
		/// AttachXml sets this flag; while it is true, both OpenSchema variants return without
		/// querying the provider.
		/// </summary>
		private bool xmlAttached = false;
		
		public DefMultTable()
		{
			fields = new DefFields();
			tables = new List<DefTable>();
		}
		
		internal DefMultTable(ELRINEX.IDbProvider provider, string query)
		{
			Provider = provider;
			this.query = query;
			fields = new DefFields();
			tables = new List<DefTable>();
			FillMultiTable();
		}
		
		public override void OpenSchema()
		{
			if (xmlAttached)
				return;
			OpenSchemaImp(SortFields);
		}
		
		public override void OpenSchemaUnsort()
		{
			if (xmlAttached)
				return;
			OpenSchemaImp(false);
		}
		
		private void OpenSchemaImp(bool sort)
		{
			if (Provider.State != ELRINEX.ConnectionState.Open)
				return;
			foreach (TableRecord ctable in ctables)
			{
				ELRINEX.DataTableEx columns = Provider.GetColumns(ctable.Catalog, ctable.Schema, ctable.Name);
				ELRINEX.DataTableEx pkeys = Provider.GetPrimaryKey(ctable.Catalog, ctable.Schema, ctable.Name);
				ELRINEX.DataTableEx fkeys = Provider.GetForeignKeys(ctable.Catalog, ctable.Schema, ctable.Name);
				// With several tables, each field is tagged with its table's alias when one
				// exists, so that name clashes can be qualified. No primary keys are recorded in
				// this case.
				if (ctables.Count > 1)
				{
					foreach (ELRINEX.DataRowEx cfield in columns.Rows)
					{
						DefField field = new DefField();
						LoadField(field, cfield);
					    if (null != ctable.Alias)
					        field.Parent = ctable.Alias;
						fields.Add(field);
					}
				}
				else
				{
					List<string> pks = new List<string>();
					foreach (ELRINEX.DataRowEx pkrow in pkeys.Rows)
					{
						DefForeignKey pkrecord = new DefForeignKey();
						LoadPrimaryKey(pkrecord, pkrow);
						((DefForeignKeys)PrimaryKeys).Add(pkrecord);
						pks.Add(pkrecord.PKColumnName);
					}
					foreach (ELRINEX.DataRowEx cfield in columns.Rows)
					{
						DefField field = new DefField();
						LoadField(field, cfield);
						field.IsPrimaryKey = pks.Contains(field.Name) ? VARIANT_TRUE : VARIANT_FALSE;
						fields.Add(field);
					}
				}
			}
			ResolveFieldNameConflicts();
		}
	    
		/// <summary>
		/// Finds every field whose name equals another field's and renames all of them to
		/// Parent.Name. For example, ID from alias a and ID from alias b become "a.ID" and "b.ID",
		/// while a name that appears once keeps its form.
		/// </summary>
		private void ResolveFieldNameConflicts()
		{
			List<int> indexes = new List<int>();
			for (int i = 0; i < Fields.Count; i++)
				for (int j = i + 1; j < Fields.Count; j++)
					if (String.Equals(Fields[i].Name, Fields[j].Name))
					{
						if (!indexes.Contains(i))
							indexes.Add(i);
						if (!indexes.Contains(j))
							indexes.Add(j);
					}
			foreach (int i in indexes)
				Fields[i].SetNewName(string.Format("{0}.{1}", Fields[i].Parent, Fields[i].Name));
		}

		private void LoadPrimaryKey(DefForeignKey fkrecord, ELRINEX.DataRowEx pkrow)
		{
			if (!Convert.IsDBNull(pkrow["PK_COLUMN_NAME"]))
			{
				fkrecord.Name = (string)pkrow["PK_COLUMN_NAME"];
				fkrecord.PKColumnName = (string)pkrow["PK_COLUMN_NAME"];
			}
		}
				
		public override void AttachXml(object strXmlDocument)
		{
			// Only a non-null value other than "" counts as attached, so passing null or "" turns
			// schema loading back on.
			xmlAttached = strXmlDocument != null && !string.Empty.Equals(strXmlDocument);
			base.AttachXml(strXmlDocument);
		}
		
		private void FillMultiTable()
		{
			tables.Clear();
			BuilderQueriesParser parser = new BuilderQueriesParser();
			parser.BuilderQuery = query;
			// A delimiter is passed to the parser only when the provider's delimiter is exactly
			// one character.
			if (null != Provider.LeftDelimiter && Provider.LeftDelimiter.Length == 1)
				parser.LeftDelimiter = Provider.LeftDelimiter[0];
			if (null != Provider.RightDelimiter && Provider.RightDelimiter.Length == 1)
				parser.RightDelimiter = Provider.RightDelimiter[0];
			parser.Parse();
			CCSTableRecordCollection cctables = parser.Tables;
			if (Provider != null && Provider.State == ELRINEX.ConnectionState.Open && parser.Tables.Count > 0)
			{
				string xcatalog = Catalog.Equals(UNDEFINED) ? null : Catalog;
				// Picks one schema for GetTables: the first non-empty schema in the query, kept
				// only if every other non-empty one equals it. For example, dbo.A, B, dbo.C gives
				// "dbo", while dbo.A, sales.B gives null.
				bool eq = true;
				string xschema = null;
				foreach(CCSTableRecord ctable in cctables)
				{
					if (!string.IsNullOrEmpty(ctable.Schema) && string.IsNullOrEmpty(xschema))
						xschema = ctable.Schema;
					else if (!string.IsNullOrEmpty(ctable.Schema) && !string.IsNullOrEmpty(xschema))
						eq &= string.Equals(ctable.Schema, xschema);
					if (!eq)
						break;
				}
				if (!eq) xschema = null;
				ctables.Clear();
				foreach(CCSTableRecord ctable in cctables)
				{
					TableRecord xtable;
					xtable.Alias = ctable.Alias;
					xtable.Catalog = UNDEFINED.Equals(Catalog) ? null : Catalog;
					xtable.Schema = UNDEFINED.Equals(Schema) ? null : ctable.Schema;
					xtable.Name = ctable.Name;
					ctables.Add(xtable);
				}
				ELRINEX.DataTableEx tables;
				// If listing tables fails, the error is logged and the method returns after
				// ctables is filled but before Name is set.
				try {
					tables = Provider.GetTables(xcatalog, xschema);
				}
				catch (Exception ex)
				{
					Logger.WriteError(0, ex);
					return;
				}
				if (null != tables)
					foreach(CCSTableRecord ctable in cctables)
					{
						foreach(ELRINEX.DataRowEx row in tables.Rows)
						{
							// A row matches when TABLE_NAME equals the parsed name and either the
							// parsed schema is empty or UNDEFINED, or SCHEMA_NAME equals it.
							// Without a schema, same-named tables in several schemas all match.
							bool test = (string.IsNullOrEmpty(ctable.Schema) || UNDEFINED.Equals(ctable.Schema) || (row.Table.Columns.Contains("SCHEMA_NAME") && !DBNull.Value.Equals(row["SCHEMA_NAME"]) && object.Equals(ctable.Schema, row["SCHEMA_NAME"]))) && row.Table.Columns.Contains("TABLE_NAME") && !DBNull.Value.Equals(row["TABLE_NAME"]) && object.Equals(ctable.Name, row["TABLE_NAME"]);
							if (test)
							{
								DefTable table = new DefTable(Provider, tables, row);
								if (!string.IsNullOrEmpty(ctable.Alias) && cctables.Count > 1)
									table.Alias = ctable.Alias;
								this.tables.Add(table);
							}
						}
					}
			}
			// This refers to the matched-table field. The name is that table's name when exactly
			// one table matched; otherwise it is the whole query text.
			if (tables.Count == 1)
				Name = tables[0].Name;
			else
				Name = query;
		}
	}
}
