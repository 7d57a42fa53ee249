/*
 * Maps a provider's product name to a DatabaseType and turns its version string into a Version.
 * Name matching is exact, except that any name starting with "DB2" counts as DB2. Version parsing
 * first tries the full string. On failure it falls back to the major and minor numbers or to 1.0,
 * so a provider's version string yields a Version instead of an exception.
 */
using System;

namespace ELRINEX
{
    /// <summary>
    /// Helper functions for parsing provider name and version
    /// </summary>
    internal static class DatabaseCommonTools
    {
        /// <summary>
        /// Checks run in order and the first match wins; comparisons are ordinal and
        /// case-sensitive. Any name not listed yields ANSI_SQL_92. A null name throws
        /// NullReferenceException on the first Equals call.
        /// </summary>
        public static DatabaseType DetermineDatabaseType(string databaseName)
        {
            if (databaseName.Equals("MS Jet") || databaseName.Equals("ACCESS"))
            {
                return DatabaseType.MS_ACCESS;
            }
            if (databaseName.Equals("Oracle"))
            {
                return DatabaseType.ORACLE;
            }

            // Prefix match, so names such as "DB2/NT" are also recognized.
            if (databaseName.StartsWith("DB2"))
            {
                return DatabaseType.DB2;
            }

            if (databaseName.Equals("InterBase") || databaseName.Equals("Firebird"))
            {
                return DatabaseType.INTERBASE;
            }
            if (databaseName.Equals("MySQL"))
            {
                return DatabaseType.MYSQL;
            }

            if (databaseName.Equals("Microsoft SQL Server"))
            {
                return DatabaseType.MSSQL;
            }

            if (databaseName.Equals("PostgreSQL") || databaseName.Equals("PGNP.1"))
            {
                return DatabaseType.POSTGRESQL;
            }

            if (databaseName.Equals("Oterro"))
            {
                return DatabaseType.R_BASE;
            }

            if (databaseName.Equals("HSQL Database Server"))
            {
                return DatabaseType.HYPERSONC_SQL;
            }

            if (databaseName.Equals("SQLite"))
            {
                return DatabaseType.SQLITE;
            }

            if (databaseName.Equals("Microsoft Visual FoxPro"))
            {
                return DatabaseType.VFP_DBC;
            }

            if (databaseName.Equals("ASE Server"))
            {
                return DatabaseType.SYBASE;
            }

            return DatabaseType.ANSI_SQL_92;
        }

        /// <summary>
        /// Parses the version string; when it cannot be parsed as a whole,
        /// falls back to its major and minor parts or to 1.0
        /// </summary>
        public static Version DetermineVersion(string databaseVersion)
        {
            try
            {
                // Version(string) accepts two to four dot-separated non-negative integers, such as
                // "8.0.2039".
                return new Version(databaseVersion);
            }
            catch (ArgumentNullException)
            {
                return new Version(1, 0);
            }
            catch (ArgumentOutOfRangeException)
            {
                return new Version(1, 0);
            }
            catch (ArgumentException)
            {
                // Reached for a wrong number of parts, since the null and out-of-range cases are
                // derived types caught above. For example, "12" gives 12.0 and "1.2.3.4.5" gives
                // 1.2. A part that does not parse becomes Int32.MaxValue, and two to four parts
                // give 1.0.
                string[] vers = databaseVersion.Split(new char[] { '.' });
                int major, minor;
                if (vers.Length == 1)
                {
                    if (!Int32.TryParse(vers[0], out major))
                    {
                        major = Int32.MaxValue;
                    }
                    return new Version(major, 0);
                }
                else if (vers.Length > 4)
                {
                    if (!Int32.TryParse(vers[0], out major))
                    {
                        major = Int32.MaxValue;
                    }
                    if (!Int32.TryParse(vers[1], out minor))
                    {
                        minor = Int32.MaxValue;
                    }
                    return new Version(major, minor);
                }
                return new Version(1, 0);
            }
            catch (FormatException)
            {
                // A part that is not a number, such as "9.x", gives 1.0.
                return new Version(1, 0);
            }
            catch (OverflowException)
            {
                // A part larger than Int32 lands here. For example, "10.0.99999999999" has three
                // parts and gives 10.0. With exactly two parts the method returns 1.0.
                string[] vers = databaseVersion.Split(new char[] { '.' });
                int major, minor;
                if (vers.Length == 1)
                {
                    if (!Int32.TryParse(vers[0], out major))
                    {
                        major = Int32.MaxValue;
                    }
                    return new Version(major, 0);
                }
                else if (vers.Length > 2)
                {
                    if (!Int32.TryParse(vers[0], out major))
                    {
                        major = Int32.MaxValue;
                    }
                    if (!Int32.TryParse(vers[1], out minor))
                    {
                        minor = Int32.MaxValue;
                    }
                    return new Version(major, minor);
                }
                return new Version(1, 0);
            }
        }
    }
}
