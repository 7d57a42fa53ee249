using System;
using System.IO;
using Host;

namespace BackEnd.Tests
{
    /// <summary>
    /// Describes a project for the host stand-in (format: stubs/Host/HostModel.cs): writes the description and the
    /// files it names into a fresh folder and loads it.
    /// </summary>
    public static class TestProject
    {
        /// <summary>
        /// Connection entries "Pg" and "Maria" naming the test databases' ODBC DSNs.
        /// </summary>
        public static string Connections
        {
            get
            {
                return Connection("Pg", TestDb.PgDsn) + Connection("Maria", TestDb.MariaDsn);
            }
        }

        private static string Connection(string name, string dsn)
        {
            return "<connection name=\"" + name + "\" connectionType=\"ODBC\" connectionString=\"" + dsn + "\" login=\"" + TestDb.User + "\" password=\"" + TestDb.Password + "\"/>";
        }

        /// <param name="files">File name and text pairs written beside the description.</param>
        public static HostProject Load(string description, params string[] files)
        {
            string folder = Path.Combine(Path.GetTempPath(), "backend-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            for (int i = 0; i + 1 < files.Length; i += 2)
            {
                File.WriteAllText(Path.Combine(folder, files[i]), files[i + 1]);
            }
            File.WriteAllText(Path.Combine(folder, "project.xml"), description);
            return HostModel.Load(Path.Combine(folder, "project.xml"));
        }
    }
}
