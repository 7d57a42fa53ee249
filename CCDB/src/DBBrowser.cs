/*
 * Exposes to COM a helper for choosing a database connection: it launches the system ODBC
 * administrator, lists ODBC data sources and shows the OLE DB data link dialog.
 * CreateConnectionString feeds the stored ConnectionString into that dialog. When the user
 * confirms, it stores the resulting string along with the user ID and password read from the
 * connection properties. FetchDSN fills the list that CountDSN and ItemDSN read, so they return
 * nothing useful until it has run.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ADODB;
using DataLinks = MSDASC.DataLinks;
using System.Collections.ObjectModel;

namespace CCDB
{
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("7c91fb75-3f13-483f-a25a-7dcec1297b39")]
    [ProgId("CCDB5.DBBrowser")]
    public class DBBrowser : IDBBrowser
    {
        #region Constants
        /// <summary>
        /// Appended directly to the system folder path, so it begins with a path separator.
        /// </summary>
        public const string ODBCAD32 = "\\odbcad32.exe";
        /// <summary>
        /// Return codes for the COM methods; CreateConnectionString reports success as -1 rather
        /// than INT_TRUE.
        /// </summary>
        public const int INT_TRUE = 1;
        public const int INT_FALSE = 0;
        /// <summary>
        /// Property names matched against the ADO connection's property list after the data link
        /// dialog is confirmed.
        /// </summary>
        public const string USER_ID = "User ID";
        public const string PASSWORD = "Password";
        #endregion

        #region Variables
        private Collection<string> m_dsnCollection;
        /// <summary>
        /// Set only while the ODBC administrator is running; CreateDSN refuses to start while it is
        /// non-null.
        /// </summary>
        private Process m_odbcTool;
        private string m_connectionString;
        private string m_uid;
        private string m_password;
        /// <summary>
        /// Windows system folder, read once in the constructor and used to locate the ODBC
        /// administrator.
        /// </summary>
        private string m_systemPath;
        #endregion


        public DBBrowser()
        {
            m_dsnCollection = new Collection<string>();
            m_odbcTool = null;
            m_connectionString = null;
            m_uid = null;
            m_password = null;
            m_systemPath = Environment.GetFolderPath(Environment.SpecialFolder.System);
        }

        public string ConnectionString
        {
            get { return m_connectionString; }
            set 
            { 
                m_connectionString = value; 
            }
        }

        public int CountDSN
        {
            get { return m_dsnCollection.Count; }
        }

        /// <summary>
        /// Zero-based index into the list filled by FetchDSN; an index out of range throws from the
        /// collection.
        /// </summary>
        public string ItemDSN(int Index)
        {
            return m_dsnCollection[Index];
        }

        public string Password
        {
            get { return m_password; }
            set { m_password = value; }
        }

        public string UserID
        {
            get { return m_uid; }
            set { m_uid = value; }
        }

        /// <summary>
        /// Starts the ODBC administrator and blocks until the user closes it. The finally block
        /// releases the process and clears m_odbcTool, so a later call can launch it again. It
        /// returns INT_FALSE even after a normal exit.
        /// </summary>
        public int CreateDSN()
        {
            if (null == m_odbcTool)
            {
                try
                {
                    m_odbcTool = new Process();
                    m_odbcTool.StartInfo.FileName = m_systemPath + ODBCAD32;
                    m_odbcTool.Start();
                    m_odbcTool.WaitForExit();
                }
                catch (Exception eerr)
                {
                    throw eerr;
                }
                finally
                {
                    if (null != m_odbcTool)
                        m_odbcTool.Close();
                    m_odbcTool = null;
                }
                return INT_FALSE;
            }
            else
                throw new Exception(Messages.ODBC_CONTROL_ALREADY_RUN);
        }

        /// <summary>
        /// Returns -1 when the dialog produced a connection and INT_FALSE when it was cancelled or
        /// failed.
        /// </summary>
        public int CreateConnectionString()
        {
            bool bRet = ShowDatalinkOLEDB();
            if (!bRet)
            {
                return INT_FALSE;
            }
            else
                return -1;
        }

        /// <summary>
        /// With no stored string it prompts for a new connection; otherwise it opens the dialog on
        /// a connection built from the stored string. It updates m_connectionString, m_uid and
        /// m_password only when it returns true.
        /// </summary>
        private bool ShowDatalinkOLEDB()
        {
            DataLinks datalinks = new DataLinks();
            ADODB.Connection connection;
            bool bRet = false;
            // прочитка выбранного соединения
            if (string.IsNullOrEmpty(m_connectionString))
            {
                try
                {
                    // A null result or any exception from the dialog is treated as no connection
                    // chosen.
                    connection = (ADODB.Connection)datalinks.PromptNew();
                    bRet = (null != connection);
                } //необходимо обработать исключительную ситуаю когда 
                // пользователь вызывает окно конфигурирования соединений, а затем его закрывает.
                catch
                {
                    return false;
                }
            }
            //изменение параметров выбранного соединения
            else
            {
                try
                {
                    connection = new ADODB.Connection();
                    connection.ConnectionString = m_connectionString;
                    object conn = connection as object;
                    bRet = datalinks.PromptEdit(ref conn);

                }
                catch 
                {
                    // If the stored string cannot be loaded or edited, it is dropped and the
                    // method prompts for a new connection instead; the emptied string sends that
                    // call down the first branch, so the recursion is one level deep.
                    m_connectionString = null;
                    return ShowDatalinkOLEDB();
                }
            }

            if (!bRet)
                return false;
            else
            {
                if (null != connection)
                {
                    m_connectionString = connection.ConnectionString;
                    // Both are reset before the scan, so values from an earlier connection do not
                    // linger when the new one lacks them; a null password property leaves the
                    // empty string.
                    m_uid = "";
                    m_password = "";
                    for (int Index = 0; Index < connection.Properties.Count; Index++)
                    {
                        if (connection.Properties[Index].Name == USER_ID)                        
                            m_uid = (string)connection.Properties[Index].Value;
                        if (connection.Properties[Index].Name == PASSWORD) 
                        {
                            if ((string)connection.Properties[Index].Value != null)
                                m_password = (string)connection.Properties[Index].Value;
                        }
                    }
                    return true;
                }
                else
                    return false;
                                
                 
            }
            
        }

        private void Parse(MSDASC.IDBProperties Property)
        {
            return;
        }

        /// <summary>
        /// Asks the ODBC helper for the data source names and replaces the cached list with them,
        /// one string per array element.
        /// </summary>
        public void FetchDSN()
        {
            Array vararr = null;
            ODBCTool.Dsn dsn = new ODBCTool.Dsn();
            dsn.GetDataSourceList(ref vararr);
            m_dsnCollection.Clear();
            for (int Index = 0; Index < vararr.Length; Index++)
                m_dsnCollection.Add((string)vararr.GetValue(Index));
        }

        /// <summary>
        /// Does the same as CreateDSN, with its return value dropped.
        /// </summary>
        public void ManageDSN()
        {
            CreateDSN();
        }
    }
}
