/*
 * Creates the tree entry objects for the five levels of the database hierarchy: connection,
 * catalog, schema, table and column. A numeric level picks the kind of entry through a switch, and
 * each kind also has its own creator method. The overloads that take a name build the entry first
 * and then set its AccessName, so every kind is created in one place. Nothing is cached, so each
 * call returns a new object.
 */
using System;
using DD.GUI.CcsOM;
using System.Runtime.InteropServices;

namespace DD.GUI
{
    [ComVisible(false)]
    static class BaseEntryFactory
    {
        /// <summary>
        /// Maps a level number to a creator method; only 0 to 4 are known, and the call is logged
        /// on every entry before the switch runs.
        /// </summary>
        public static BaseEntry InstanceBaseEntry(int level)
        {
            Logger.Log("BaseEntryFactory.InstanceBaseEntry(int)");

            switch (level)
            {
                // Connection
                case 0:
                    {
                        return InstanceBaseEntryConnection();
                    }

                // Catalogs
                case 1:
                    {
                        return InstanceBaseEntryCatalog();
                    }
                // Schemas
                case 2:
                    {
                        return InstanceBaseEntrySchema();
                    }
                // Tables               
                case 3:
                    {
                        return InstanceBaseEntryTable();
                    }
                // Columns               
                case 4:
                    {
                        return InstanceBaseEntryColumn();
                    }

                // Any other level, such as -1 or 5, is logged and falls through to the null
                // return, so callers must check for null.
                default:
                    {
                        Logger.Log("unsupported BaseEntry");
                        break;
                    }
            }

            // Reached only from the default branch, because every known level returns inside its
            // case.
            return null;
        }

        // Connection base entry
        public static BaseEntry InstanceBaseEntryConnection()
        {
            return new BaseEntryConnection();
        }

        /// <summary>
        /// The connection is the only kind that takes a project instead of a name; it has no
        /// overload that sets AccessName.
        /// </summary>
        public static BaseEntry InstanceBaseEntryConnection(IProject project)
        {
            return new BaseEntryConnection(project);
        }
        // Catalog base entry
        public static BaseEntry InstanceBaseEntryCatalog()
        {
            return new BaseEntryCatalog();
        }
        /// <summary>
        /// Reuses the parameterless creator so the concrete type stays defined in one place, then
        /// stores the given name as AccessName without checking it.
        /// </summary>
        public static BaseEntry InstanceBaseEntryCatalog(String name)
        {
            BaseEntry base_entry = InstanceBaseEntryCatalog();
            base_entry.AccessName = name;

            return base_entry;
        }

        // Schema base entry
        public static BaseEntry InstanceBaseEntrySchema()
        {
            return new BaseEntrySchema();
        }

        public static BaseEntry InstanceBaseEntrySchema(String name)
        {
            BaseEntry base_entry = InstanceBaseEntrySchema();
            base_entry.AccessName = name;

            return base_entry;
        }

        // Table base entry
        public static BaseEntry InstanceBaseEntryTable()
        {
            return new BaseEntryTable();
        }

        public static BaseEntry InstanceBaseEntryTable(String name)
        {
            BaseEntry base_entry = InstanceBaseEntryTable();
            base_entry.AccessName = name;

            return base_entry;
        }

        /// <summary>
        /// Column entries are the deepest level (4), and the column fill command works on them.
        /// </summary>
        public static BaseEntry InstanceBaseEntryColumn()
        {
            return new BaseEntryColumn();
        }

        public static BaseEntry InstanceBaseEntryColumn(String name)
        {
            BaseEntry base_entry = InstanceBaseEntryColumn();
            base_entry.AccessName = name;

            return base_entry;
        }
    }
}
