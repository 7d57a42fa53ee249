using System;
using Microsoft.Win32;
using System.Runtime.InteropServices;

namespace CCDB
{
    /// <summary>
    /// Класс формирует контейнер с данными, полученными в результате анализа SQL-инструкции.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("648806F3-75D6-4FCE-916B-31281CD5B98E")]
    [ProgId("CCDB5.SQLParser")]
    public class SQLParser : ISQLParser
    {
        /// <summary>
        /// Accepts the SQL text and keeps nothing, so this is a no-op.
        /// </summary>
        public void SetSQL(string newValue)
        {
        }
    }
}
