using System;
using System.Data;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CCDB.Parsers;
using ELRINEX;
using ELRINEX.Common;
using ELRINEX.Xml;

namespace CCDB 
{
    /// <summary>
    /// SQL statment wraper
    /// </summary>
    [ProgId("CCDB5.DefSQL")]
    [Guid("619b61b2-5ee0-41e8-a03e-4e037e669323")]
    [ClassInterface(ClassInterfaceType.None)]
    public class DefSQL : IDefSQL, IDBObject
    {
        #region Constrains

        private const int VariantTrue = -1;
        private const int VariantFalse = 0;
        private const int maxRecord = 100;
        private const int maxBlobLength = 256;

        #endregion

        #region Fields

        /// <summary>
        /// Collection of fields
        /// </summary>
        private DefFields fields = null;

        /// <summary>
        /// Reference to Object Model
        /// </summary>
        private CCPROJECTLib.ICCBase objectModel = null;

        /// <summary>
        /// XML Attached to this query
        /// </summary>
        private Object attachedXml = null;

        /// <summary>
        /// SQL parameter type
        /// </summary>
        private SQLParameterType sqlParameterType = SQLParameterType.SQLParameterFromSQL;

        /// <summary>
        /// Exception description
        /// </summary>
        private Exception exception = null;

        /// <summary>
        /// User Db Schema Table
        /// </summary>
        private DataTableEx querySchema = null;

        /// <summary>
        /// User Db Query Result Table
        /// </summary>
        private DataTableEx queryResult = null;

        /// <summary>
        /// Pointer to current row in Recordset
        /// </summary>
        private int currentRow = 0;

        /// <summary>
        /// Database provider
        /// </summary>
        private IDbProvider provider = null;

        /// <summary>
        /// Database command
        /// </summary>
        private ElrinexCommand command = null;
        
        #endregion

        /// <summary>
        /// Creator
        /// </summary>
        /// <param name="prov">Object implements ELRINEX Database provider</param>
        /// <param name="om">Object Model</param>
        public DefSQL(IDbProvider prov, CCPROJECTLib.ICCBase om)
        {
            if (null == prov) throw new ArgumentNullException();
            provider = prov;
            objectModel = om;
            attachedXml = null;
            fields = new DefFields();
            queryResult = new DataTableEx();
            currentRow = 0;
            command = prov.CreateCommand();
            sqlParameterType = SQLParameterType.SQLParameterFromSQL;
        }

        public void Dispose()
        {
            command.Dispose();
        }

        /// <summary>
        /// Indicating whether the current reccord position 
        /// poins to front or end of Result set
        /// </summary>
        public int Eof
        {
            get
            {
                return queryResult.Rows.Count > Math.Max(currentRow, 0) ? VariantFalse : VariantTrue;
            }
        }
        
        /// <summary>
        /// Fields in SQL
        /// </summary>
        public IDefFields Fields
        {
            get { return fields; }
        }

        /// <summary>
        /// SQL Name
        /// </summary>
        public string Name
        {
            get { return command.CommandText; }
        }

        /// <summary>
        /// Exception description
        /// </summary>
        public string Exception
        {
            get { return (null == exception) ? string.Empty : exception.Message; }
        }

        /// <summary>
        /// Parameters type
        /// </summary>
        public SQLParameterType ParameterType
        {
            get { return sqlParameterType; }
            set { sqlParameterType = value; }
        }

        /// <summary>
        /// Get and sets a string value containing the SQL query
        /// </summary>
        public string SQLStatment
        {
            get { return command.CommandText; }
            set { command.CommandText = value; }
        }

        /// <summary>
        /// Attach external component to SQL object
        /// </summary>
        /// <param name="pUnk">External component</param>
        public void AttachComponent(object pUnk) { }

        /// <summary>
        /// Attach XML to SQL
        /// </summary>
        /// <param name="strXml">XML Data to be attached</param>
        public void AttachXml(object strXml)
        {
            attachedXml = strXml;
        }

        public void BreakConnect() { }

        /// <summary>
        /// Runs the script's statements one by one, split at the provider's query delimiter (";"
        /// when none is set). With Silent set, an error is kept in Exception and the rest still run.
        /// </summary>
        public void BatchExecute(string SQLScript, int Silent)
        {
            exception = null;
            string delimiter = string.IsNullOrEmpty(provider.QueryDelimiter) ? ";" : provider.QueryDelimiter;
            foreach (string statement in SQLScript.Split(new[] { delimiter }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (statement.Trim().Length == 0) continue;
                command.CommandText = statement;
                command.CommandType = CommandType.Text;
                try { command.ExecuteNonQuery(); }
                catch (Exception e)
                {
                    exception = e;
                    if (VariantFalse == Silent) throw;
                }
            }
        }

        /// <summary>
        /// Closes the cursor and releases all associated resources
        /// </summary>
        public void CloseRecordset()
        {
            queryResult.Clear();
            CreateFields();
            MoveFirst();
        }

        /// <summary>
        /// Executes a SQL statment
        /// </summary>
        /// <param name="SQL">SQL Statment</param>
        public void Execute(string SQL)
        {
            SQLStatment = SQL;            
            OpenSchema();
        }

        /// <summary>
        /// Moves to the first position in the record set
        /// </summary>
        public void MoveFirst()
        {
            currentRow = -1;
            ReadRowValues(currentRow);
        }

        public void MoveNext()
        {
            if (Eof == VariantFalse)
            {
                currentRow++;
                ReadRowValues(currentRow);
            }
        }
        /// <summary>
        /// User SQL query schema parser
        /// </summary>
        public void OpenSchema()
        {
            bool isAssigned = provider != null && provider.State == ELRINEX.ConnectionState.Open;

            if (!isAssigned) throw new InvalidOperationException();

            exception = null;

            if (attachedXml != null) { OpenSchemaDesign(); return; }

            var parametersSearcher = new ParametersSearcher { SqlQuery = command };

            parametersSearcher.ParseParameters();

            command.CommandType = CommandType.Text;

            queryResult.Clear();
            // real job
            OpenSchemaImp();
        }

        /// <summary>
        /// Helper for OpenSchema
        /// </summary>
        public void OpenSchemaDesign()
        {
            var parser = new SqlParameterParser();
            exception = null;

            if (attachedXml != null)
            {
                if ((attachedXml is string) && (!string.IsNullOrEmpty((string)attachedXml)))
                {
                    command.Parameters.Clear();
                    parser.ParametersXml = attachedXml;
                    parser.FillParameters(command);
                }
            }
            OpenSchemaImp();
        }

        private void OpenSchemaImp()
        {                        
            command.CommandType = CommandType.Text;
            // taking schema
            try
            {
                using (var reader = command.ExecuteReader())
                {
                    querySchema = reader.GetSchemaTable();
                    // taking data to buffer (could be too large)
                    queryResult = new DataTableEx();
                    reader.FillTableData(queryResult, maxRecord);
                }
            }
            catch(Exception e)
            {
                exception = e;
                Logger.WriteError(0, e);
                return;
            }
            CreateFields();
        }
        
        public void Prepare() { }

        public void Refresh()
        {
            queryResult.Clear();
            OpenSchema();
        }

        /// <summary>
        /// Creates internal fields collection
        /// </summary>
        private void CreateFields()
        {
            fields.Clear();
            currentRow = -1;
       
            if (null == querySchema) return;
            foreach (var row in querySchema.Rows)
            {
                var f = new DefField();
                f.InitializeField(row, null, null, false);
                fields.Add(f);
            }
        }

        private void ReadRowValues(int index)
        {
            if (null == queryResult) return;
            if ((index < 0) || (index >= queryResult.Rows.Count)) return;
            for (int i = 0; i < fields.Count(); i++)
            {
                var f = fields[i];
                if(queryResult.Columns.Contains(f.Name) && !DBNull.Value.Equals(queryResult.Rows[index][f.Name]))
                {
                    var v = "";
                    if (queryResult.Rows[index][f.Name] is Array)
                    {
                        var arr = queryResult.Rows[index][f.Name] as Array;
                        for (int j = 0; (j < arr.Length) && j < maxBlobLength; j++)
                        {
                            v += arr.GetValue(j);
                        }
                    }
                    else v = queryResult.Rows[index][f.Name].ToString();
                    f.Value = v;
                }
                else f.Value = null;
            }
        }
    }
}
