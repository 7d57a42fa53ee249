/*
 * Scans a command's text for names written between braces and adds an input parameter for each one
 * to both the command and this object's Parameters list. ParseParameters reads the text once,
 * character by character, in two states. Outside braces it looks for an opening brace; inside, it
 * collects characters until the closing brace. A null command or command text leaves both lists
 * unchanged, and neither list is cleared, so a second call adds every parameter again.
 */
using System.Collections.ObjectModel;
using System.Data.Common;
using System.Data;
using ELRINEX;
using System.Data.Odbc;

namespace CCDB.Parsers
{
    class ParametersSearcher
    {
        private ElrinexCommand sqlQuery;
        private Collection<ElrinexParameter> parameters;

        public ParametersSearcher()
        {
            this.sqlQuery = null;
            this.parameters = new Collection<ElrinexParameter>();
        }
        public ElrinexCommand SqlQuery { get{ return sqlQuery;}set{sqlQuery = value;} }
        public Collection<ElrinexParameter> Parameters { get { return parameters; } }
        public void ParseParameters()
        {
            string sql;
            int state;

            if (null != sqlQuery && null != sqlQuery.CommandText)
            {
                sql = sqlQuery.CommandText;
                state = 0;
                string parameterName = string.Empty;
                
                for(int index = 0; index < sql.Length; index ++)
                {
                    char ch = sql[index];
                    switch (state)
                    {
                        case 0:
                            if (ch == '{')
                            {
                                state = 1;
                                parameterName = string.Empty;
                            }
                            break;

                        case 1:
                            // Everything between the braces, spaces and nested opening braces
                            // included, becomes the name; for SELECT {a} + {b} this adds
                            // parameters a and b. An opening brace that is never closed adds
                            // nothing.
                            if (ch == '}')
                            {
                                ElrinexParameter param = sqlQuery.CreateParameter() as ElrinexParameter;
                                param.ParameterName = parameterName;
                                param.Direction = ParameterDirection.Input;
                                // Each parameter starts with the four-letter string null as its
                                // value, not a database null.
                                param.Value = "null";
                                this.parameters.Add(param);
                                sqlQuery.Parameters.Add(param);
                                state = 0;
                            }
                            else
                                parameterName = parameterName + ch;
                            break;
                    }
                }
            }
        }
    }
}
