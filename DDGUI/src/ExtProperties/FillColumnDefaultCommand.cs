namespace DD.GUI.ExtProperties
{
	using System;
	using System.Collections.Generic;

	using System.Runtime.InteropServices;
    using DD.GUI.CcsOM;


	#region FillColumnDefaultCommand
	/// <summary>
	/// Fill a text box with the current table and the rest of the access path
	/// </summary>
    [ComVisible(false)]
	public class FillColumnDefaultCommand
	{
		/// <summary>
		/// backing store of the object model wrapper
		/// </summary>
		private COblectModelWrapper omw;
		/// <summary>
		/// backing store of the whether the omw changed
		/// </summary>
		private bool modified;

		/// <summary>
		/// name of the connection we're operating on
		/// </summary>
		private string baseName;
		
		/// <summary>
		/// connection to the database
		/// </summary>
		private CCDB.IConnection dbConnection;
		
		/// <summary>
		/// the table that is the basis for entry
		/// </summary>
		private CCDB.IDefTable dbTable;
		/// <summary>
		/// the entry to update with defaults
		/// </summary>
		private BaseEntry entry;
		
		/// <summary>
		/// gets or sets wehter the omw was modified
		/// </summary>
		public bool Modified
		{
			get { return modified; }
			set { modified = value; }
		}

		/// <summary>
		/// gets the wrapper
		/// </summary>
		public COblectModelWrapper OMW
		{
			get { return omw; }
		}

		/// <summary>
		/// gets or sets the table to base the defaults on
		/// </summary>
		public CCDB.IDefTable DbTable
		{
			get { return dbTable; }
			set { dbTable = value; }
		}

		/// <summary>
		/// gets or sets the database connection on which we operate
		/// </summary>
		public CCDB.IConnection DbConnection
		{
			get { return dbConnection; }
			set { dbConnection = value; }
		}

		/// <summary>
		/// gets or sets the entry to fill in
		/// </summary>
		public BaseEntry Entry
		{
			get { return entry; }
			set { entry = value; }
		}

		/// <summary>
		/// Gets or sets the name of this connection
		/// </summary>
		public string BaseName
		{
			get { return baseName; }
			set { baseName = value; }
		}

		/// <summary>
		/// gets or sets the access path
		/// </summary>
		public string[] AccessPath
		{
			get
			{
				return accessPath;
			}
			set
			{
				// Paths shorter than four elements are ignored and the previous path is kept.
				if((value != null) && (value.Length >= 4))
				{
					accessPath = value;
				}
			}
		}

		/// <summary>
		/// backing store for the access path
		/// </summary>
		private string[] accessPath = new string[4];
		
		/// <summary>
		/// Prepare a new defaulting command
		/// version
		/// </summary>
		public FillColumnDefaultCommand(COblectModelWrapper omw)
		{
			if(omw == null)
			{
				throw new ArgumentNullException("omw");
			}

			this.omw = omw;
		}

		/// <summary>
		/// Execute this command using all the stored pointers
		/// </summary>
		public void Execute()
		{
			// Without a connection, table, entry and a path free of nulls, nothing is changed.
			if(dbConnection == null)
			{
				return;
			}

			if(dbTable == null)
			{
				return;
			}

			if(entry == null)
			{
				return;
			}
			bool noTable = false;
			// The loop stops at the first null element; noTable is true if any element of the path
			// is null.
			for(int i = 0; (i < accessPath.Length) && !noTable; noTable = (accessPath[i] == null), i++);
			if(noTable)
			{
				return;
			}
			
			// first we fill in the defaults from the table itself
			if(omw.FieldDefProperties != null)
			{
				// Model defaults are applied only for keys the entry does not yet have and for
				// values that are not null, so user settings are never overwritten.
				foreach(FieldEntry field in omw.FieldDefProperties)
				{
					if(field.FieldValue != null)
					{
						if(!entry.Properties.ContainsKey(field.Key))
						{
							ChangeProperty(accessPath, field.Key, field.FieldValue.ToString());
						}
					}
				}
			}

			// then we check whether this entry should be an input
			bool IsPk = (GetPkRecord(dbTable, entry.AccessName) != null);
			bool IsFk = (GetFkRecord(dbTable, entry.AccessName) != null);
			CCDB.IDefField columnToCopyFrom = GetField(dbTable, entry.AccessName);
			if (columnToCopyFrom != null)
            {
                // The nullability flag counts as required only when IsNullAble is 0; any other
                // value gives "false".
                if (!entry.Properties.ContainsKey("ddisrequired"))
                {
                    entry.ChangeProperty("ddisrequired", columnToCopyFrom.IsNullAble == 0 ? bool.TrueString.ToLower() : bool.FalseString.ToLower());
                    entry.ChangeAttribute("ddisrequired", columnToCopyFrom.IsNullAble == 0 ? bool.TrueString.ToLower() : bool.FalseString.ToLower());
                 }
                if (!entry.Properties.ContainsKey("input_required"))
                {
                    entry.ChangeProperty("input_required", columnToCopyFrom.IsNullAble == 0 ? bool.TrueString.ToLower() : bool.FalseString.ToLower());
                    entry.ChangeAttribute("input_required", columnToCopyFrom.IsNullAble == 0 ? bool.TrueString.ToLower() : bool.FalseString.ToLower());
                }
                if (!entry.Properties.ContainsKey("ddcontrolsize"))
                {
                    // The control size is capped at 50; a column with MaxLength 30 gives 30, one
                    // with 200 stays at 50.
                    int maxControlSize = 50;

                    switch (columnToCopyFrom.SimpleType)
                    {
                        case CCDB.CCParameterTypes.CCInteger:
                            if (columnToCopyFrom.NumericPrecision <= maxControlSize)
                            {
                                maxControlSize = columnToCopyFrom.NumericPrecision;
                            }
                            break;
                        case CCDB.CCParameterTypes.CCFloat:
                        case CCDB.CCParameterTypes.CCSingle:
                            // For floating types precision and scale are added, so precision 10
                            // with scale 2 gives a size of 12.
                            if ((columnToCopyFrom.NumericPrecision + columnToCopyFrom.NumericScale) <= maxControlSize)
                            {
                                maxControlSize = (columnToCopyFrom.NumericPrecision + columnToCopyFrom.NumericScale);
                            }
                            break;
                        case CCDB.CCParameterTypes.CCText:
                        case CCDB.CCParameterTypes.CCMemo:
                            if (columnToCopyFrom.MaxLength <= maxControlSize)
                            {
                                maxControlSize = columnToCopyFrom.MaxLength;
                            }
                            break;
                        case CCDB.CCParameterTypes.CCDateTime:
                        case CCDB.CCParameterTypes.CCDate:
                        case CCDB.CCParameterTypes.CCTime:
                            if (columnToCopyFrom.DateTimePrecision <= maxControlSize)
                            {
                                maxControlSize = columnToCopyFrom.DateTimePrecision;
                            }
                            break;
                        case CCDB.CCParameterTypes.CCBoolean:
                            maxControlSize = 1;
                            break;
                        default:
                            // leave as maximum
                            break;
                    }
                    entry.ChangeProperty("ddcontrolsize", maxControlSize.ToString());
                    entry.ChangeAttribute("ddcontrolsize", maxControlSize.ToString());
                }

                // Size, type and key flags are refreshed from the table every time, unlike the
                // guarded properties above.
                entry.ChangeProperty("ddsize", columnToCopyFrom.Size.ToString());
                entry.ChangeAttribute("ddsize", columnToCopyFrom.Size.ToString());

                entry.ChangeProperty("ddtype", ParseType(columnToCopyFrom.SimpleType));
                entry.ChangeAttribute("ddtype", ParseType(columnToCopyFrom.SimpleType));

                bool isUserDefinedPK = false;
                // A true value stored under dduserdefinedprimarykey keeps ddprimarykey as the user
                // set it; a missing or unparsable value lets the table decide.
                if (entry.Properties.ContainsKey("dduserdefinedprimarykey"))//PK has been manualy changed
                    bool.TryParse(entry.Properties["dduserdefinedprimarykey"].value.ToString(), out isUserDefinedPK);
                if (!isUserDefinedPK)//Then dont change it
                {
                    entry.ChangeProperty("ddprimarykey", IsPk.ToString().ToLower());
                    entry.ChangeAttribute("ddprimarykey", IsPk.ToString().ToLower());
                }
                entry.ChangeProperty("ddforeignkey", IsFk.ToString().ToLower());
                entry.ChangeAttribute("ddforeignkey", IsFk.ToString().ToLower());
            }
            
			// A foreign key always wins over the type-based choice, even for Boolean or Memo
			// columns.
			if(IsFk)
			{
				// this column is a foreign key, so show it as a listbox
				ChangeProperty(accessPath, "ddeditcontrol", "ListBox");

				// only if no other listbox setting is present
				FillListBox();
			}
			else if(entry.Properties.ContainsKey("ddtype") && object.Equals(entry.Properties["ddtype"].value, "Boolean"))
			{
				ChangeProperty(accessPath, "ddeditcontrol", "CheckBox");
			}
			else if (entry.Properties.ContainsKey("ddtype") && object.Equals(entry.Properties["ddtype"].value, "Memo"))
			{
				ChangeProperty(accessPath, "ddeditcontrol", "TextArea");
			}
			else
			{
				ChangeProperty(accessPath, "ddeditcontrol", "TextBox");
			}
        }

        public static string ParseType(CCDB.CCParameterTypes ccType)
        {
            switch (ccType)
            {
                case CCDB.CCParameterTypes.CCText:
                    return "Text";
                case CCDB.CCParameterTypes.CCInteger:
                    return "Integer";
                case CCDB.CCParameterTypes.CCFloat:
                    return "Float";
                case CCDB.CCParameterTypes.CCSingle:
                    return "Single";
                case CCDB.CCParameterTypes.CCDateTime:
                case CCDB.CCParameterTypes.CCDate:
                case CCDB.CCParameterTypes.CCTime:
                    return "Date";
                case CCDB.CCParameterTypes.CCBoolean:
                    return "Boolean";
                case CCDB.CCParameterTypes.CCMemo:
                    return "Memo";

                // Unknown types are reported as Text, so they get a TextBox and the Text size
                // rules do not apply to them.
                default:
                    return "Text";
            }
        }

		/// <summary>
		/// fill in the list box properties
		/// </summary>
		private void FillListBox()
		{
            if (omw.Project == null || omw.Project.Connections == null) return;
            CcdbConnection currentConnection = omw.Project.Connections[baseName];
            if (currentConnection == null) return;
			// A connection that was already open is left open; only a connection opened here is
			// closed again in the finally block.
			bool needClose = !currentConnection.IsOpen;
            try
            {
                if (needClose)
                {
                    currentConnection.Open();
                }
            }
            catch (Exception ex)
            {
                // A failed open is logged and the list box binding is skipped, leaving the ListBox
                // control set without a data source.
                Logger.Write(ex);
                return;
            }

			try
			{
				// The first three path elements are used as catalog, schema and table.
				List<CcdbForeignKeyRecord> records = currentConnection.GetForeignKeys(accessPath[0], accessPath[1], accessPath[2]);
				foreach(CcdbForeignKeyRecord record in records)
				{
					// Every matching foreign-key record rewrites the same properties, so with
					// several matches the last one is kept.
					if(record.FkColumnName.Equals(entry.AccessName))
					{
						FillBaseEntry(currentConnection, record.FkTableName, record.PkColumnName);
					}
				}
			}
			finally
			{
				if(needClose)
				{
					currentConnection.Close();
				}
			}
		}

        /// <summary>
        /// Determine the best text column of the bound table to present as the list box value
        /// </summary>
        /// <param name="connection">the connection to read the columns from</param>
        /// <param name="catalog">catalog of the bound table</param>
        /// <param name="schema">schema of the bound table</param>
        /// <param name="boundTable">the bound table</param>
        /// <param name="boundColumn">the bound column</param>
        /// <returns>the text column or an empty string if none was found</returns>
        private string GetTextColumn(CcdbConnection connection, string catalog, string schema, string boundTable, string boundColumn)
        {
            CcdbColumnCollection columns = connection.GetFields(catalog, schema, boundTable);
            string textColumn = GetFirstText(columns);
            // If no Text column exists, the first column other than the bound one is used; a table
            // with only the bound column gives an empty string.
            if (textColumn == null && columns != null && columns.Count > 0)
            {
                // did not find a text column, just pic the first that is not the bound column
                foreach (CcdbColumnRecord column in columns)
                {
                    if (!string.Equals(column.ColumnName, boundColumn))
                    {
                        textColumn = column.ColumnName;
                        break;
                    }
                }
            }
            if (textColumn == null)
            {
                textColumn = string.Empty;
            }
            return textColumn;
        }
        
		/// <summary>
		/// fill in the initial data for the base entry
		/// </summary>
		/// <param name="connection">connection that holds the bound table</param>
		/// <param name="boundTable">name of the table with the required information</param>
		/// <param name="boundColumn">name of the bound column</param>
		private void FillBaseEntry(CcdbConnection connection, string boundTable, string boundColumn)
		{
			ChangeProperty(accessPath, "input_datasource", boundTable);
			ChangeProperty(accessPath, "input_boundcolumn", boundColumn);
            // The bound table is assumed to be in the same catalog and schema as the current
            // table.
            string textColumn = GetTextColumn(connection, accessPath[0], accessPath[1], boundTable, boundColumn);
            ChangeProperty(accessPath, "input_textcolumn", textColumn);
		}

        /// <summary>
		/// gets the first text column (a column with type "Text")
		/// </summary>
		/// <returns>first text column or null if not found</returns>
		private string GetFirstText(CcdbColumnCollection collection)
		{
			string firstText = null;
            if (collection != null)
            {
                foreach (CcdbColumnRecord record in collection)
                {
                    if (record.DbType == CcdbDataTypes.CCText)
                    {
                        firstText = record.ColumnName;
                        break;
                    }
                }
            }
			return firstText;
        }
		
		/// <summary>
		/// Finds a column of the current table in the underlying database by column name
		/// </summary>
        private CCDB.IDefField GetField(CCDB.IDefTable dbTable, string columnName)
		{
			if(dbTable == null)
			{
				return null;
			}

			// Delimiters are stripped from the requested name so a delimited name still matches
			// the raw column name.
			string columnNameRaw = Undelimiter(columnName, dbConnection.FieldLeftDelimiter, dbConnection.FieldRightDelimiter);
			for(int i = 0; i < dbTable.Fields.Count; i++)
			{
                // A field alias, when present, is compared as it stands, with no delimiters
                // removed.
                string currentColumnName = dbTable.Fields[i].Alias != null ? dbTable.Fields[i].Alias : Undelimiter(dbTable.Fields[i].Name, dbConnection.FieldLeftDelimiter, dbConnection.FieldRightDelimiter);
				if(string.Equals(columnNameRaw, currentColumnName))
				{
					return dbTable.Fields[i];
				}
			}
			return null;
		}

		/// <summary>
		/// Gets the record that contains the foreign key info for the given column name
		/// </summary>
		private CCDB.IDefForeignKey GetFkRecord(CCDB.IDefTable dbTable, string fieldName)
		{
			if((dbTable == null) || (dbTable.ForeignKeys == null))
			{
				return null;
			}

			if(fieldName == null)
			{
				return null;
			}

            for (int i = 0; i < dbTable.ForeignKeys.Count; i++)
			{
                if (string.Equals(dbTable.ForeignKeys[i].FKColumnName, fieldName))
				{
                    return dbTable.ForeignKeys[i];
				}
			}
			return null;
		}

		/// <summary>
		/// Gets the record that contains the primary key info for the given column name
		/// </summary>
		private object GetPkRecord(CCDB.IDefTable dbTable, string fieldName)
		{
			if((dbTable == null) || (dbTable.PrimaryKeys == null))
			{
				return null;
			}

			if(fieldName == null)
			{
				return null;
			}

            for (int i = 0; i < dbTable.PrimaryKeys.Count; i++)
			{
                if (string.Equals(dbTable.PrimaryKeys[i].PKColumnName, fieldName))
				{
                    return dbTable.PrimaryKeys[i];
				}
			}
			return null;
		}

		#region ChangeProperty

		/// <summary>
		/// Change a single Property of the underlying OblectModel and set the modified flag
		/// </summary>
		/// <param name="entryPath">access path relative the current entry</param>
		/// <param name="propertyName">name of the property ot to set</param>
		/// <param name="propertyValue">value to set the property to</param>
		private void ChangeProperty(string[] entryPath, string propertyName, string propertyValue)
		{
			// move to a list
			List<string> accessPath = new List<string>(entryPath);

			// and defer to the other version
			omw.ChangeProperty(propertyName, accessPath, propertyValue, baseName, modified);
		}
		#endregion property changing
		
		#region Undelimiter
		
		/// <summary>
		/// Remove Left and Right delimiers
		/// </summary>
		/// <param name="keyword">Keyword to remove delimiters from</param>
		/// <param name="leftDelimiter">Left delimiter character(s) - may be more than one character</param>
		/// <param name="rightDelimiter">Right delimiter character(s) - may be more than one character</param>
		private string Undelimiter(string keyword, string leftDelimiter, string rightDelimiter)
		{
			if (string.IsNullOrEmpty(keyword))
			{
				return keyword;
			}

			// Both delimiters must be present; with either missing the keyword is returned as it
			// is.
			if (string.IsNullOrEmpty(leftDelimiter) || string.IsNullOrEmpty(rightDelimiter) )
			{
				return keyword;
			}

			// Only a matching pair at both ends is removed, so "[name]" becomes "name" while
			// "[name" is left unchanged.
			if (keyword.StartsWith(leftDelimiter) && keyword.EndsWith(rightDelimiter))
			{
				return keyword.Substring(leftDelimiter.Length, keyword.Length - leftDelimiter.Length - rightDelimiter.Length );
			}

			return keyword;
		}
		#endregion removing delimiters
	}
	#endregion command for calculating defaults during column drop
}
