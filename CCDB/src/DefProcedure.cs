/*
 * Describes one stored procedure for COM clients and can run it to inspect the result sets it
 * returns. The internal constructor copies name, catalog, schema, description and type from a
 * PROCEDURES row. OpenSchema asks the provider for the parameter list once, and AttachXml then
 * reconciles that list with parameter elements in an XML description. Execute builds a
 * stored-procedure command from the parameters, keeps each result set's data and schema side by
 * side in two data sets, and selects the first set. SetActiveRecordSet rebuilds Fields from the
 * chosen schema, and MoveFirst and MoveNext copy one row's values into those fields; failures are
 * kept and reported as text through Exception rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml;
using ELRINEX;
using ELRINEX.Common;
using CCDB.ConvertingTools;

namespace CCDB
{
    [ClassInterface(ClassInterfaceType.None), Guid("0efd3c33-9c84-4029-bf2e-4ceb1a0a80ed"), ProgId("CCDB5.DefProcedure")]
    public class DefProcedure : IDefProcedure, IDBObject
    {
        /// <summary>
        /// Placeholder stored for a catalog or schema the row does not supply; Execute treats a
        /// schema with this value like an empty one.
        /// </summary>
        const string UNDEFINED = "undefined";
        /// <summary>
        /// COM booleans: true is -1, so the int-typed flags and Eof return -1 for true and 0 for
        /// false.
        /// </summary>
        const int VARIANT_TRUE = -1;
        const int VARIANT_FALSE = 0;

        int _currentRecordSet = 0;
        int _currentRecord = 0;
        bool schemaOpened = false; // flag which indicate is the schema already opened
        object attachedXml = null;              // xml which can contain info about parameters
        bool fetchViaSchema = false;     // fetch information via open schema
        bool useSchema = false;

        #region Delaration of members

        DefFields _procedureParameters = null; // parameters collection
        string _procedureName = null;
        string _catalogName = null;
        string _schemaName = null;
        string _description = null;
        string _procedureType = null;
        DataDictionary _extProps = null;
        /// <summary>
        /// Columns of the active result set, rebuilt by FillFields whenever a result set is
        /// selected; each field's Value holds the current row as text.
        /// </summary>
        DefFields resultFields = null;
        /// <summary>
        /// Last failure seen by XML parsing or Execute. OpenSchema and a successful ExecuteReader
        /// reset it, and the Exception property exposes only its message, or an empty string.
        /// </summary>
        Exception exception = null;

        #endregion

        #region Links to providers

        IDbProvider _provider = null;
        DataTableEx _proceduresCollection = null; // link to the procedures collection
        DataTableEx _procedureParametersDataTable = null;          // procedure params
        DataRowEx _procedureRecord = null;                          // procedure row in internal collection
        DataSetEx dataSet = null;                                  // DataSet with all queried cursors
        DataSetEx schemaDataSet = null;                       // DataSet with all table schemas
        DataTableEx currentTables = null;                              // current table
        int currentTableNumber;                             //current table number
        int currentRowNumber;                               //current row number

        #endregion

        #region Constructors

        /// <summary>
        /// With this constructor the object has no provider or procedure row, so OpenSchema loads
        /// no parameters and Execute returns at once.
        /// </summary>
        public DefProcedure()
        {
            Init();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DefProcedure"/> class.
        /// </summary>
        /// <param name="provider">The provider.</param>
        /// <param name="proceduresCollection">The procedures collection.</param>
        /// <param name="procedure">The procedure.</param>
        internal DefProcedure(IDbProvider provider, DataTableEx proceduresCollection, DataRowEx procedure)
        {
            // Init runs first so that FillProperties can overwrite its defaults; OpenSchema later
            // reads the same stored row again.
            Init();
            FillProperties(procedure);
            _provider = provider;
            _proceduresCollection = proceduresCollection;
            _procedureRecord = procedure;
        }

        #endregion

        #region Additional Open Schema functions

        /// <summary>
        /// Opens the schema or collections to retrieve specific information.
        /// </summary>
        public void OpenSchema()
        {
            // Runs once per load, since only Refresh clears schemaOpened. The flag is set even
            // when nothing was loaded, so a call made before the connection opens is not repeated
            // by a later call.
            if (schemaOpened) return;
            exception = null;
            // The parameter list is rebuilt from scratch, discarding any changes AttachXml made to
            // the previous list.
            _procedureParameters.Clear();
            // Parameters are loaded when the connection is open or when the provider reports
            // offline mode; otherwise the list stays empty.
            if (null != _provider && (_provider.State == ConnectionState.Open || _provider.OfflineMode))
            {
                if(!Convert.IsDBNull("CATALOG_NAME"))
                {
                    // A DBNull catalog or schema is passed to the provider as null, while
                    // PROCEDURE_NAME is cast directly and must be present.
                    string catalogName = !Convert.IsDBNull(_procedureRecord["CATALOG_NAME"])?(string)_procedureRecord["CATALOG_NAME"] : null;
                    string schemaName = !Convert.IsDBNull(_procedureRecord["SCHEMA_NAME"]) ? (string)_procedureRecord["SCHEMA_NAME"] : null;
                    string procedureName = (string)_procedureRecord["PROCEDURE_NAME"];
                    
                    try
                    {
                        // Any exception from the provider is swallowed and leaves the table null,
                        // so the procedure then has no parameters.
                        _procedureParametersDataTable = _provider.GetProcedureParameters(catalogName, schemaName, procedureName);
                    }
                    catch
                    {
                        _procedureParametersDataTable = null; // Procedure parameters are not supported.
                    }

                    if (null != _procedureParametersDataTable)
                    {
                        // Each provider row becomes one DefField, in the order the provider
                        // returned the rows.
                        foreach(DataRowEx row in _procedureParametersDataTable.Rows)
                        {
                            DefField field = new DefField();
                            field.InitializeSpParameter(row);
                            _procedureParameters.Add(field);
                        }

                    }
                }

            }
            schemaOpened = true;
            
        }
        /// <summary>
        /// Unparsable text is logged and recorded in exception, and the XML is ignored. Null or
        /// empty text is ignored without recording anything.
        /// </summary>
        private void ReadXml(string xml)
        {
            if (!string.IsNullOrEmpty(xml))
            {
                XmlDocument xDoc = new XmlDocument();
                try
                {
                    xDoc.LoadXml(xml);
                }
                catch (Exception e)
                {
                    Logger.WriteError(0, e);
                    exception = e;
                    return;
                }
                ReadXml(xDoc);
            }
        }
        /// <summary>
        /// Makes the parameter list follow the XML. Parameters with no matching element are dropped
        /// and the rest are renumbered from 0. Every element with a name attribute then updates the
        /// parameter of that name or appends a new one. Example: parameters A, B, C with elements
        /// for A, C and D drop B, leave A at 0 and C at 1, and append D with OrdinalPosition 3.
        /// </summary>
        private void ReadXml(XmlDocument xml)
        {
            if (null == xml)
                return;

            // Remove parameters absent in XML
            List<IDefField> parametersToDelete = new List<IDefField>();
            // Removals are collected first and applied after the loop, so deleting does not shift
            // the indices being scanned.
            for (int i = 0; i < this.Parameters.Count; ++i)
            {
                // Matches an element with the parameter tag anywhere in the document whose name
                // attribute equals this parameter's name.
                string xPath = string.Format(@"//{0}[@{1}=""{2}""]", XmlKeywords.SPP_PARAMETER,
                    XmlKeywords.SPP_PARAM_NAME, Parameters[i].Name);
                if (xml.SelectNodes(xPath).Count == 0)
                    parametersToDelete.Add(this.Parameters[i]);
            }
            foreach (IDefField defField in parametersToDelete)
                ((DefFields)Parameters).Remove(defField);

            // correct the ordinal positions
            if (parametersToDelete.Count > 0)
            {
                // Renumbering runs only when something was removed; otherwise the provider's
                // ordinals are left as they are.
                for (int i = 0; i < Parameters.Count; ++i)
                {
                    ((DefField)Parameters[i]).OrdinalPosition = i;
                }
            }

            XmlNodeList parametersXml = xml.GetElementsByTagName(XmlKeywords.SPP_PARAMETER);

            foreach (XmlNode parameterXml in parametersXml)
            {
                if (null != parameterXml.Attributes[XmlKeywords.SPP_PARAM_NAME])
                {
                    // Elements without a name attribute are skipped. Matching is case-sensitive,
                    // so a name that differs only in case becomes a new parameter.
                    DefField parameter = CreateOrGetParameter(parameterXml.Attributes[XmlKeywords.SPP_PARAM_NAME].Value);
                    parameter.InitializeSpParameter(parameterXml, Name);
                }
            }
        }

        /// <summary>
        /// Linear search by exact name. A new parameter gets Count + 1 as its ordinal and this
        /// procedure's name as its parent before it is appended.
        /// </summary>
        private DefField CreateOrGetParameter(string pName)
        {
            for (int i = 0; i < Parameters.Count; ++i)
            {
                IDefField p = Parameters[i];
                if (string.Equals(p.Name, pName))
                    return (DefField)p;
            }
            DefField par = new DefField();
            par.OrdinalPosition = Parameters.Count + 1;
            par.Parent = Name;
            ((DefFields)Parameters).Add(par);
            return par;
        }

        #endregion

        #region Main Properties

        public IDefFields Fields
        {
            get { return resultFields; }
        }

        public string Name
        {
            get { return _procedureName; }
        }

        public string Exception
        {
            get { return exception != null ? exception.Message : string.Empty; }
        }

        /// <summary>
        /// Positions before the first row. ReadValues with -1 sets every result field to null, and
        /// the first MoveNext loads row 0.
        /// </summary>
        public void MoveFirst()
        {
            currentRowNumber = -1;
            ReadValues(currentTables, currentRowNumber);
        }
        public void MoveNext()
        {
            // Advances only while Eof is false. Example with 2 rows: MoveFirst gives -1 and two
            // MoveNext calls read rows 0 and 1. A third call moves to 2 and nulls the fields,
            // after which Eof is -1 and further calls stay at 2.
            if (Eof == VARIANT_FALSE) currentRowNumber++;
            ReadValues(currentTables, currentRowNumber);
        }

        /// <summary>
        /// Returns VARIANT_FALSE while the row index (taken as 0 before the first row) is below the
        /// row count; with no current table it reports end of data.
        /// </summary>
        public int Eof
        {
            get
            {
                if (null != currentTables)
                {
                    if (currentTables.Rows.Count > Math.Max(currentRowNumber, 0))
                        return VARIANT_FALSE;
                    else
                        return VARIANT_TRUE;
                }
                else
                    return VARIANT_TRUE;
            }
        }

        public void CloseRecordset() { }


        /// <summary>
        /// Resets positions, empties the current table and the data set, and clears schemaOpened so
        /// that the next OpenSchema reloads parameters; then runs the procedure again.
        /// </summary>
        public void Refresh()
        {
            currentRowNumber = 0;
            currentTableNumber = 0;
            currentTables.Clear();
            dataSet.Clear();
            schemaOpened = false;
            Execute();
        }

        public void AttachComponent(object pUnk) { }
        public void BreakConnect() { }

        public void Prepare() { }

        public string Catalog
        {
            get { return _catalogName; }
        }

        public string Schema
        {
            get { return _schemaName; }
        }

        public string Description
        {
            get { return _description; }
        }

        public string Type
        {
            get { return _procedureType; }
        }

        public IDefFields Parameters
        {
            get { return _procedureParameters; }
        }

        #endregion

        #region DataTable-specific Properties

        /// <summary>
        /// Does nothing without a provider or an open connection, leaving earlier results in place.
        /// </summary>
        public void Execute()
        {
            if (null == _provider)
                return;

            if (_provider.State != ConnectionState.Open)
                return;

            if (null != dataSet)
                dataSet = new DataSetEx();
            else
                dataSet.Clear();
            schemaDataSet.Clear();

            ElrinexCommand spCommand = _provider.CreateCommand();
            try
            {
                // An empty or "undefined" schema sends the bare name; otherwise the name is
                // qualified as Schema.Name.
                if (string.IsNullOrEmpty(Schema) || string.Equals(UNDEFINED,Schema))
                    spCommand.CommandText = Name;
                else
                    spCommand.CommandText = string.Format("{0}.{1}", Schema, Name);

                spCommand.CommandType = System.Data.CommandType.StoredProcedure;
                
                // fill parameters
                for (int i = 0; i < Parameters.Count; ++i)
                {
                    // Every parameter is sent in list order with its direction, mapped type, size
                    // and current Value.
                    ElrinexParameter par = spCommand.CreateParameter();
                    par.ParameterName = Parameters[i].Name;
                    par.ElrinexParameterDirection = ConvertToElrinexParameterDirection(Parameters[i].Direction);
                    // Type holds an OLE DB type code; ConvertToDbType maps it, and unknown codes
                    // become Object.
                    par.DbType = ConvertToDbType((DBTYPEENUM)Parameters[i].Type);
                    par.Size = GetSize(Parameters[i]);
                    par.Value = Parameters[i].Value;
                    spCommand.Parameters.Add(par);
                }

                ElrinexDataReader reader = spCommand.ExecuteReader();
                try
                {
                    exception = null;
                    // Walks every result set and skips sets with no columns. schemaDataSet and
                    // dataSet therefore grow together, and index n in one matches index n in the
                    // other, which FillFields relies on.
                    do
                    {
                        if (reader.FieldCount > 0)
                        {
                            schemaDataSet.Tables.Add(reader.GetSchemaTable());
                            DataTableEx datatable = new DataTableEx();
                            reader.FillTableData(datatable);
                            dataSet.Tables.Add(datatable);
                        }
                    }
                    while (reader.NextResultset());
                }
                catch (Exception e)
                {
                    // A failure while reading is recorded and returns before MoveFirstRSet. Tables
                    // already read stay, but the active result set is not reselected.
                    exception = e;
                    return;
                }
                finally
                {
                    // The reader is closed and disposed on every path, including the early return.
                    reader.Close();
                    reader.Dispose();
                }
            }
            catch (Exception e)
            {
                exception = e;
                return;
            }
            finally
            {
                spCommand.Dispose();
            }

            // Reached only after a successful run; selects the first result set and builds its
            // fields.
            MoveFirstRSet();
        }

        /// <summary>
        /// Int-typed for COM: the getter returns -1 or 0, and any nonzero value that is set counts
        /// as true. UseSchema follows the same convention.
        /// </summary>
        public int FetchInfoViaSchema
        {
            get
            {
                return this.fetchViaSchema ? VARIANT_TRUE : VARIANT_FALSE;
            }
            set
            {
                this.fetchViaSchema = (value != 0);
            }
        }

        public int UseSchema
        {
            get
            {
                return useSchema ? VARIANT_TRUE : VARIANT_FALSE;
            }
            set
            {
                this.useSchema = (value != 0);
            }
        }

        /// <summary>
        /// Selects result set lActive and rebuilds Fields from its schema. An index past the end
        /// empties the current table, so Eof reports end of data, while Fields keep their previous
        /// content.
        /// </summary>
        public void SetActiveRecordSet(int lActive)
        {
            currentTableNumber = lActive;
            if (dataSet.Tables.Count > lActive)
            {
                currentTables = dataSet.Tables[lActive];
                FillFields(lActive);
            }
            else
                currentTables.Clear();

        }

        public int GetRecordSetCount()
        {
            return dataSet.Tables.Count;
        }

        /// <summary>
        /// Returns whether another result set follows the selected one. Example: with 2 sets,
        /// MoveFirstRSet returns true (2 &gt; 1). The next MoveNextRSet selects set 1 and returns
        /// false (2 &gt; 2).
        /// </summary>
        public bool MoveFirstRSet()
        {
            currentTableNumber = 0;
            SetActiveRecordSet(currentTableNumber);
            return dataSet.Tables.Count > currentTableNumber + 1;
        }

        /// <summary>
        /// Advances without a bound check; moving past the last set goes through the empty-table
        /// branch of SetActiveRecordSet.
        /// </summary>
        public bool MoveNextRSet()
        {
            ++currentTableNumber;
            SetActiveRecordSet(currentTableNumber);
            return dataSet.Tables.Count > currentTableNumber + 1;
        }

        /// <summary>
        /// Returns the same collection as Fields, so it reflects whichever result set was selected
        /// last.
        /// </summary>
        public IDefFields GetMultFieldsSet()
        {
            return resultFields;
        }

        public IDataDictionary ExtProps
        {
            get { return _extProps; }
        }

        #endregion

        #region Impl. of IDBObject

        /// <summary>
        /// The raw argument is kept. A string is parsed first, an XmlDocument is used as it is, and
        /// any other type changes nothing.
        /// </summary>
        public void AttachXml(object xmlDocument)
        {
            attachedXml = xmlDocument;
            if (null != xmlDocument && xmlDocument is string)
                ReadXml((string)xmlDocument);
            else if (null != xmlDocument && xmlDocument is XmlDocument)
                ReadXml((XmlDocument)xmlDocument);
        }

        #endregion

        #region Additional functions
        /// <summary>
        /// Shared by both constructors. It creates every collection, so the methods that clear or
        /// read them never find null, and it starts catalog and schema as "undefined".
        /// </summary>
        private void Init()
        {
            currentRowNumber = 0;
            currentTableNumber = 0;
            fetchViaSchema = false;
            useSchema = false;

            _procedureParameters = new DefFields();
            resultFields = new DefFields();
            _procedureName = string.Empty;
            _catalogName = UNDEFINED;
            _schemaName = UNDEFINED;
            _description = string.Empty;
            _procedureType = string.Empty;
            _extProps = new DataDictionary();

            _provider = null;
            _proceduresCollection = null;
            _procedureParametersDataTable = null;
            dataSet = new DataSetEx();
            currentTables = new DataTableEx();
            _procedureRecord = null;
            attachedXml = null;
            schemaDataSet = new DataSetEx();
        }
        
        /// <summary>
        /// Fills the properties.
        /// </summary>
        /// <param name="procedure">The procedure.</param>
        private void FillProperties(DataRowEx procedure)
        {
            // Only a row from a table named PROCEDURES with a non-null PROCEDURE_NAME is used; any
            // other row leaves the Init defaults. A missing catalog or schema falls back to
            // "undefined", while a missing description or type stays an empty string.
            if (procedure != null && procedure.Table.TableName.Equals("PROCEDURES") && procedure.Table.Columns.Contains("PROCEDURE_NAME") && !Convert.IsDBNull(procedure["PROCEDURE_NAME"]))
            {
                _procedureName = (string)procedure["PROCEDURE_NAME"];
                if (procedure.Table.Columns.Contains("CATALOG_NAME") && !Convert.IsDBNull(procedure["CATALOG_NAME"]))
                    _catalogName = (string)procedure["CATALOG_NAME"];
                else
                    _catalogName = UNDEFINED;
                if (procedure.Table.Columns.Contains("SCHEMA_NAME") && !Convert.IsDBNull(procedure["SCHEMA_NAME"]))
                    _schemaName = (string)procedure["SCHEMA_NAME"];
                else
                    _schemaName = UNDEFINED;
                if (procedure.Table.Columns.Contains("DESCRIPTION") && !Convert.IsDBNull(procedure["DESCRIPTION"]))
                    _description = (string)procedure["DESCRIPTION"];
                if (procedure.Table.Columns.Contains("PROCEDURE_TYPE") && !Convert.IsDBNull(procedure["PROCEDURE_TYPE"]))
                    _procedureType = (string)procedure["PROCEDURE_TYPE"];

            }
        }
        /// <summary>
        /// Reads values from the particular set of queried data
        /// </summary>
        private void ReadValues(DataTableEx fetchedData, int currentRecord)
        {
            // Copies row currentRecord into the result fields as strings, with DBNull becoming
            // null. A field is matched to a column by name first, and by OrdinalPosition when no
            // column has that name. A field matching neither, or a row index out of range such as
            // -1, gets null. A null table leaves the fields unchanged.
            if (null == fetchedData)
                return;

            int fetchCount = resultFields.Count();
            if (currentRecord >= 0 && currentRecord < fetchedData.Rows.Count)
            {
                for (int i = 0; i < fetchCount; ++i)
                {
                    IDefField field = resultFields[i];
                    if (fetchedData.Columns.Contains(field.Name))
                    {
                        field.Value = Convert.IsDBNull(fetchedData.Rows[currentRecord][field.Name]) ? null : Convert.ToString(fetchedData.Rows[currentRecord][field.Name]);
                    }
                    else if (field.OrdinalPosition >= 0 && field.OrdinalPosition < fetchedData.Columns.Count)
                    {
                        field.Value = Convert.IsDBNull(fetchedData.Rows[currentRecord][field.OrdinalPosition]) ? null : Convert.ToString(fetchedData.Rows[currentRecord][field.OrdinalPosition]);
                    }
                    else
                        field.Value = null;
                }
            }
            else
            {
                for (int i = 0; i < fetchCount; ++i)
                    resultFields[i].Value = null;
            }
        }

        /// <summary>
        /// Fills the fields.
        /// </summary>
        /// <param name="tableNumber">The table number.</param>
        private void FillFields(int tableNumber)
        {
            // Fields are cleared first, so an index with no schema table leaves Fields empty.
            resultFields.Clear();

            if (0 <= tableNumber && tableNumber < schemaDataSet.Tables.Count)
            {
                // Each row of the schema table describes one column and becomes one field.
                foreach (DataRowEx row in schemaDataSet.Tables[tableNumber].Rows)
                {
                    DefField newField = new DefField();
                    newField.InitializeField(row, null, null, false);
                    resultFields.Add(newField);
                }
                // Set generic name for columns with empty name
                int column = 1;
                // Unnamed columns are numbered Column1, Column2, and so on, counting only the
                // unnamed ones. Example: columns id, (blank), name, (blank) become id, Column1,
                // name, Column2.
                int iCount = resultFields.Count();

                for (int i = 0; i < iCount; ++i)
                {
                    if (string.IsNullOrEmpty(resultFields[i].Name))
                    {
                        resultFields[i].SetNewName(string.Format("Column{0}",column));
                        column++;
                    }
                }
            }
        }

        /// <summary>
        /// Converts data table into fields collection
        /// </summary>
        /// <param name="fields">The fields.</param>
        private void ReadFieldsFromTable(DataTableEx fields)
        {
            // Builds the fields from a table's own column metadata instead of a reader schema.
            // Each column becomes a template row, which then initializes a DefField the same way
            // FillFields does. A null table leaves Fields empty.
            resultFields.Clear();
            DataTableEx templ = DataTablesTemplates.CreateColumns();
            if (null != fields)
            {
                foreach (DataColumnEx column in fields.Columns)
                {
                    DataRowEx newRow = templ.NewRow();
                    newRow["IS_NULLABLE"] = column.AllowDBNull;
                    newRow["COLUMN_NAME"] = column.Caption;
                    newRow["CCS_TYPE"] = column.DataType;
                    newRow["DEFAULT_VALUE"] = column.DefaultValue;
                    newRow["MAX_LENGTH"] = column.MaxLength;
                    newRow["ORDINAL_POSITION"] = column.Ordinal;
                    newRow["TABLE_NAME"] = string.Empty;
                    templ.Rows.Add(newRow);
                }

                foreach (DataRowEx row in templ.Rows)
                {
                    DefField newField = new DefField();
                    newField.InitializeField(row, null, null, false);
                    resultFields.Add(newField);
                }
            }
        }

        /// <summary>
        /// Maps the procedure parameter kind to the command's direction; any other value becomes
        /// Unknown.
        /// </summary>
        private ElrinexParameterDirection ConvertToElrinexParameterDirection(DBSPParameterType direction)
        {
            switch (direction)
            {
                case DBSPParameterType.INPUT: return ElrinexParameterDirection.Input;
                case DBSPParameterType.INPUTOUTPUT: return ElrinexParameterDirection.InputOutput;
                case DBSPParameterType.OUTPUT: return ElrinexParameterDirection.Output;
                case DBSPParameterType.RETURNVALUE: return ElrinexParameterDirection.ReturnValue;
            }
            return ElrinexParameterDirection.Unknown;
        }

        /// <summary>
        /// Codes with no case, and the grouped ones such as currency and variant, fall through to
        /// Object.
        /// </summary>
        private System.Data.DbType ConvertToDbType(DBTYPEENUM oleDbType)
        {
            switch (oleDbType)
            {
                case DBTYPEENUM.DBTYPE_I2: return System.Data.DbType.Int16;
                case DBTYPEENUM.DBTYPE_I4: return System.Data.DbType.Int32;
                case DBTYPEENUM.DBTYPE_R4: return System.Data.DbType.Single;
                case DBTYPEENUM.DBTYPE_R8: return System.Data.DbType.Double;
                case DBTYPEENUM.DBTYPE_DATE: return System.Data.DbType.Date;
                case DBTYPEENUM.DBTYPE_BSTR:
                case DBTYPEENUM.DBTYPE_STR:
                case DBTYPEENUM.DBTYPE_WSTR: return System.Data.DbType.String;
                case DBTYPEENUM.DBTYPE_BOOL: return System.Data.DbType.Boolean;
                case DBTYPEENUM.DBTYPE_DECIMAL: return System.Data.DbType.Decimal;
                case DBTYPEENUM.DBTYPE_UI1: return System.Data.DbType.Byte;
                case DBTYPEENUM.DBTYPE_I1: return System.Data.DbType.SByte;
                case DBTYPEENUM.DBTYPE_UI2: return System.Data.DbType.UInt16;
                case DBTYPEENUM.DBTYPE_UI4: return System.Data.DbType.UInt32;
                case DBTYPEENUM.DBTYPE_I8: return System.Data.DbType.Int64;
                case DBTYPEENUM.DBTYPE_UI8: return System.Data.DbType.UInt64;
                case DBTYPEENUM.DBTYPE_GUID: return System.Data.DbType.Guid;
                case DBTYPEENUM.DBTYPE_NUMERIC: return System.Data.DbType.Decimal; // OLE DB NUMERIC is .NET Decimal (VarNumeric is DBTYPE_VARNUMERIC)
                case DBTYPEENUM.DBTYPE_DBDATE: return System.Data.DbType.Date;
                case DBTYPEENUM.DBTYPE_DBTIME: return System.Data.DbType.Time;
                case DBTYPEENUM.DBTYPE_DBTIMESTAMP: return System.Data.DbType.DateTime;

                case DBTYPEENUM.DBTYPE_CY:
                case DBTYPEENUM.DBTYPE_IDISPATCH:
                case DBTYPEENUM.DBTYPE_ERROR:
                case DBTYPEENUM.DBTYPE_VARIANT:
                case DBTYPEENUM.DBTYPE_IUNKNOWN:
                case DBTYPEENUM.DBTYPE_UDT:
                    break;


            }
            return System.Data.DbType.Object;
        }

        /// <summary>
        /// Picks the size from the measure that fits the simple type. Numbers and booleans use
        /// numeric precision, text and memo use maximum length, and dates and times use date-time
        /// precision. Any other type uses maximum length, and a null parameter gives 0.
        /// </summary>
        private int GetSize(IDefField parameter)
        {
            if (null == parameter)
                return 0;

            switch (parameter.SimpleType)
            {
                case CCParameterTypes.CCInteger:
                case CCParameterTypes.CCFloat:
                case CCParameterTypes.CCSingle:
                    return parameter.NumericPrecision;
                case CCParameterTypes.CCText:
                case CCParameterTypes.CCMemo:
                    return parameter.MaxLength;
                case CCParameterTypes.CCDateTime:
                case CCParameterTypes.CCDate:
                case CCParameterTypes.CCTime:
                    return parameter.DateTimePrecision;
                case CCParameterTypes.CCBoolean:
                    return parameter.NumericPrecision;
            }
            return parameter.MaxLength;
        }
        #endregion
    }
}
