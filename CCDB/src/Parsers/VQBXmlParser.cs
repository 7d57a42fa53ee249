/*
 * Reads a query definition from XML and rebuilds a table definition's fields and primary keys from
 * it. The constructor binds a table and a provider and creates the query parser on that provider.
 * Catalog and Schema pass straight through to the query parser, while Sort and UseDelimiters shape
 * how OpenSchema builds fields. If the parsed query has rows, OpenSchema replaces the fields
 * through LoadField, then replaces the primary keys through LoadPrimaryKey, and finally renames
 * clashing field names. Keys must be loaded after fields, because LoadPrimaryKey marks existing
 * fields by their undelimited name.
 */
namespace CCDB.Parsers
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using ELRINEX;
    using ELRINEX.Xml;

    internal class VQBXmlParser
    {
        /// <summary>
        /// COM VARIANT_BOOL true; every boolean written to a field here is either this value or 0.
        /// </summary>
        private const int VARIANT_TRUE = -1;

        private ELRINEX.Xml.QueryParser queryParser;

	    private DefTable defTable;
	    private IDbProvider provider;
        private bool sort;
        private bool useDelimiters;
        // =======================================================================================================
        public VQBXmlParser(DefTable defTable, IDbProvider provider)
        {
            // Both arguments are required, since later methods dereference them without further
            // checks.
            if (null == defTable) throw new ArgumentNullException("defTable");
            if (null == provider) throw new ArgumentNullException("provider");

            this.defTable = defTable;
            this.provider = provider;
            queryParser = new QueryParser(provider);
        }

        // =======================================================================================================
        public string Catalog
        {
            // Catalog and Schema are stored on the query parser, not in this class.
            get { return queryParser.Catalog; }
            set { queryParser.Catalog = value; }
        }

        // =======================================================================================================
        public DefTable DefTable
        {
            get { return defTable; }
        }

        // =======================================================================================================
        public string Schema
        {
            get { return queryParser.Schema; }
            set { queryParser.Schema = value; }
        }

        // =======================================================================================================
        public bool Sort
        {
            get { return sort; }
            set { sort = value; }
        }

        // =======================================================================================================
        public bool UseDelimiters
        {
            get { return useDelimiters; }
            set { useDelimiters = value; }
        }

        // =======================================================================================================
        private void LoadPrimaryKey(DefForeignKey pk, DataRowEx pkRow)
        {
            // A primary key is kept as a DefForeignKey with empty foreign-side parts, leaving only
            // the primary column and the key name.
            pk.FKCatalog = string.Empty;
            pk.FKSchema = string.Empty;
            pk.FKTable = string.Empty;
            pk.FKColumnName = string.Empty;

            // The stored column name is always delimited, whatever UseDelimiters says, while the
            // field matching below uses the raw value.
            if (!System.DBNull.Value.Equals(pkRow["PK_COLUMN_NAME"])) pk.PKColumnName = provider.Delimiters((string)pkRow["PK_COLUMN_NAME"]);
            if (!System.DBNull.Value.Equals(pkRow["KEY_NAME"]))       pk.Name           = (string)pkRow["KEY_NAME"];

            // Every field whose undelimited name equals the key column is marked, so same-named
            // columns from several tables are all flagged. A DBNull column name matches no field.
            for (int i = 0; i < defTable.Fields.Count; ++i)
            {
                if (object.Equals(((DefField)defTable.Fields[i]).NameND, pkRow["PK_COLUMN_NAME"]))
                    ((DefField)defTable.Fields[i]).IsPrimaryKey = VARIANT_TRUE;
            }
        }

        // =======================================================================================================
        private void LoadField(DefField field, DataRowEx fieldRow)
        {
            if (!System.DBNull.Value.Equals(fieldRow["COLUMN_NAME"]))
            {
                // The display name is delimited only when UseDelimiters is on, but NameND always
                // keeps the raw column name for primary-key matching.
                String nameString = useDelimiters ? provider.Delimiters((string)fieldRow["COLUMN_NAME"]) : (string)fieldRow["COLUMN_NAME"];
                field.SetNewName(nameString);

                field.NameND = (string)fieldRow["COLUMN_NAME"];
            }

            if (!System.DBNull.Value.Equals(fieldRow["DEFAULT_VALUE"]))      field.ColumnDefault      = (string)fieldRow["DEFAULT_VALUE"];
            if (!System.DBNull.Value.Equals(fieldRow["DESCRIPTION"]))        field.Description        = (string)fieldRow["DESCRIPTION"];

            // Parent is always delimited, regardless of UseDelimiters.
            if (!System.DBNull.Value.Equals(fieldRow["TABLE_NAME"]))         field.Parent             = provider.Delimiters((string)fieldRow["TABLE_NAME"]);

            // An alias, when present, replaces the column name as the field's name, in delimited
            // form.
            if (!System.DBNull.Value.Equals(fieldRow["ALIAS"]))
            {
                field.Alias = provider.Delimiters((string)fieldRow["ALIAS"]);
                field.SetNewName(field.Alias);
            }

            if (!System.DBNull.Value.Equals(fieldRow["DATA_TYPE"]))          field.Type               = (int)fieldRow["DATA_TYPE"];

            // OCTET_LENGTH is unboxed as long. Values below int.MaxValue are copied, and an
            // OverflowException during conversion yields 0.
            try { if (!System.DBNull.Value.Equals(fieldRow["OCTET_LENGTH"]) && ((long)fieldRow["OCTET_LENGTH"] < int.MaxValue)) field.OctetLength = Convert.ToInt32(fieldRow["OCTET_LENGTH"]); else if (!System.DBNull.Value.Equals(fieldRow["MAX_LENGTH"])) field.OctetLength = int.MaxValue; else field.OctetLength = 0; }
            catch (OverflowException) { field.OctetLength = 0; }

            if (!System.DBNull.Value.Equals(fieldRow["NUMERIC_PRECISION"]))  field.NumericPrecision  = (int)fieldRow["NUMERIC_PRECISION"];
            if (!System.DBNull.Value.Equals(fieldRow["NUMERIC_SCALE"]))      field.NumericScale      = (int)fieldRow["NUMERIC_SCALE"];

            // Clamped in the same way; for example, 5000000000 becomes int.MaxValue and DBNull
            // becomes 0.
            try { if (!System.DBNull.Value.Equals(fieldRow["DATE_TIME_PRECISION"]) && ((long)fieldRow["DATE_TIME_PRECISION"] < int.MaxValue)) field.DateTimePrecision = Convert.ToInt32(fieldRow["DATE_TIME_PRECISION"]); else if (!System.DBNull.Value.Equals(fieldRow["DATE_TIME_PRECISION"])) field.DateTimePrecision = int.MaxValue; else field.DateTimePrecision = 0; }
            catch (OverflowException) { field.DateTimePrecision = 0; }

            if (!System.DBNull.Value.Equals(fieldRow["COLUMN_FLAGS"]))       field.ColumnFlags        = (int)fieldRow["COLUMN_FLAGS"];

            // Same clamping, but the boxed value is unboxed as ulong, and unboxing any other type
            // throws.
            try { if (!System.DBNull.Value.Equals(fieldRow["ORDINAL_POSITION"]) && ((ulong)fieldRow["ORDINAL_POSITION"] < int.MaxValue)) field.OrdinalPosition = Convert.ToInt32(fieldRow["ORDINAL_POSITION"]); else if (!System.DBNull.Value.Equals(fieldRow["ORDINAL_POSITION"])) field.OrdinalPosition = int.MaxValue; else field.OrdinalPosition = 0; }
            catch (OverflowException) { field.OrdinalPosition = 0; }

            // Clamped to short instead; for example, 40000 becomes short.MaxValue (32767) and
            // DBNull becomes 0.
            try { if (!System.DBNull.Value.Equals(fieldRow["MAX_LENGTH"]) && ((long)fieldRow["MAX_LENGTH"] < short.MaxValue)) field.MaxLength = Convert.ToInt16(fieldRow["MAX_LENGTH"]); else if (!System.DBNull.Value.Equals(fieldRow["MAX_LENGTH"])) field.MaxLength = short.MaxValue; else field.MaxLength = 0; }
            catch (OverflowException) { field.MaxLength = 0; }

            // Booleans become VARIANT_TRUE (-1) or 0 for COM callers.
            if (!System.DBNull.Value.Equals(fieldRow["IS_NULLABLE"]))           field.IsNullAble         = (bool)fieldRow["IS_NULLABLE"] ? VARIANT_TRUE : 0;
            if (!System.DBNull.Value.Equals(fieldRow["COLUMN_HAS_DEFAULT"]))    field.ColumnHasDefault   = (bool)fieldRow["COLUMN_HAS_DEFAULT"] ? VARIANT_TRUE : 0;
            if (!System.DBNull.Value.Equals(fieldRow["IS_EXPRESSION"]))         field.IsExpression       = (bool)fieldRow["IS_EXPRESSION"] ? VARIANT_TRUE : 0;

            // The library's simple type code is converted through TypeConvert before it is stored
            // in SimpleType.
            if (!System.DBNull.Value.Equals(fieldRow["CCS_TYPE"]))              
                field.SimpleType = CCDB.ConvertingTools.TypeConvert.ToCcParameterType((ElrinexSimpleTypes)fieldRow["CCS_TYPE"]);

            // field object model name
            field.OriginalName    = field.Parent + "." + field.Name;

            // load const properties
            ((DataDictionary) field.ExtProps).Initialize(fieldRow);
        }

        // =======================================================================================================
        public void OpenSchema(string xml)
        {
            traceSource.TraceEvent(TraceEventType.Verbose, 0, "VQBXmlParser.OpenSchema(string)");
            // Null or empty XML returns at once and leaves the existing fields and keys untouched.
            if (string.IsNullOrEmpty(xml)) return;

            try
            {
                queryParser.SwitchToMultiTableMode();
                queryParser.QueryXml = xml;
                queryParser.Read();

                // When the query has exactly one table, every field, key, event and action row is
                // restamped with this table's name. Parent and OriginalName built in LoadField
                // then use that name.
                if (queryParser.QueryTables.Rows.Count == 1)
                {
                    foreach (DataRowEx row in queryParser.QueryFields.Rows)
                        row["TABLE_NAME"] = defTable.Name;

                    foreach (DataRowEx row in queryParser.QueryPrimaryKeys.Rows)
                        row["PK_TABLE_NAME"] = defTable.Name;

                    foreach (DataRowEx row in queryParser.QueryEvents.Rows)
                        row["TABLE_NAME"] = defTable.Name;

                    foreach (DataRowEx row in queryParser.QueryActions.Rows)
                        row["TABLE_NAME"] = defTable.Name;

                    foreach (DataRowEx row in queryParser.FieldsEvents.Rows)
                        row["TABLE_NAME"] = defTable.Name;

                    foreach (DataRowEx row in queryParser.FieldsActions.Rows)
                        row["TABLE_NAME"] = defTable.Name;
                }

                // An empty query leaves the current fields and keys as they were; otherwise both
                // lists are rebuilt from scratch.
                if (queryParser.Query.Rows.Count > 0)
                {
                    // Sorting the rows before the loop makes the field order follow COLUMN_NAME.
                    if (sort) queryParser.QueryFields.Rows.Sort("COLUMN_NAME");

                    ((DefFields)defTable.Fields).Clear();
                    foreach (DataRowEx fieldRow in queryParser.QueryFields.Rows)
                    {
                        DefField field = new DefField();
                        LoadField(field, fieldRow);
                        ((DefFields)defTable.Fields).Add(field);
                    }
                    ((DefForeignKeys)defTable.PrimaryKeys).Clear();

                    foreach (DataRowEx pkRow in queryParser.QueryPrimaryKeys.Rows)
                    {
                        DefForeignKey pk = new DefForeignKey();
                        LoadPrimaryKey(pk, pkRow);
                        ((DefForeignKeys)defTable.PrimaryKeys).Add(pk);
                    }
                    // Runs last, once all fields and their Parent values are in place.
                    ResolveFieldNameConflicts();
                }
            }
            catch (Exception ex)
            {
                ((DefFields)defTable.Fields).Clear();
                ((DefForeignKeys)defTable.PrimaryKeys).Clear();
                // On any failure the fields and primary keys are cleared so that no partial list
                // remains, and the error is traced and rethrown.
                traceSource.TraceEvent(TraceEventType.Error, 0, ex.Message);
                // Flush pushes the error record to the listeners before the exception leaves;
                // throw alone keeps the original stack trace.
                traceSource.Flush();
                throw;
            }
        }

        // =======================================================================================================
        private void ResolveFieldNameConflicts()
        {
            // conflict detection and mark as a conflict
            List<int> conflicts = new List<int>();
            
            // Every pair is compared once with ordinal, case-sensitive equality. All indices
            // involved in any clash are collected first, so every member of a duplicate group is
            // renamed, not only the later ones.
            for (int i = 0; i < defTable.Fields.Count-1; ++i)
            for (int j = i + 1; j < defTable.Fields.Count; ++j)
                if (String.Equals(defTable.Fields[i].Name, defTable.Fields[j].Name))
                {
                    // Contains keeps each index once, even when a field clashes with several
                    // others.
                    if (!conflicts.Contains(i))
                        conflicts.Add(i);
                    if (!conflicts.Contains(j))
                        conflicts.Add(j);
                }

            // Each clashing field becomes Parent.Name; for example, with parents Orders and
            // Customers, two Id fields become Orders.Id and Customers.Id.
            foreach(int i in conflicts)
                defTable.Fields[i].SetNewName(string.Format("{0}.{1}", defTable.Fields[i].Parent, defTable.Fields[i].Name));
        }

        // =======================================================================================================
        private static readonly TraceSource traceSource = new TraceSource("CCDB", SourceLevels.Off);
    }
}
