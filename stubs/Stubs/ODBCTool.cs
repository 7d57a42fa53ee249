// Stand-in for the ODBC tool library (ODBCTool): lists the DSNs unixODBC knows (system and user), via `odbcinst -q -s`.
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace ODBCTool
{
    public class Dsn
    {
        public void GetDataSourceList(ref Array list)
        {
            var names = new List<string>();
            var psi = new ProcessStartInfo("odbcinst", "-q -s") { RedirectStandardOutput = true, UseShellExecute = false };
            using (Process p = Process.Start(psi))
            {
                string line;
                while ((line = p.StandardOutput.ReadLine()) != null)
                    if (line.StartsWith("[") && line.EndsWith("]")) names.Add(line.Substring(1, line.Length - 2));
                p.WaitForExit();
            }
            list = names.ToArray();
        }
    }
}
