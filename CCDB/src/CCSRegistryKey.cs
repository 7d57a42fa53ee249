/*
 * Reads display and path options from the current user's registry hive and caches each value after
 * its first read. The two sort flags are cached per instance in nullable fields, where null means
 * not yet read. The components path is cached in a static field shared by all callers. A missing
 * key yields false or an empty string rather than an error.
 */
using System;
using Microsoft.Win32;

namespace CCDB
{
    internal class CCSRegistryKey
    {
        private const string regkey = @"Software\GarlaLio\CodeChargeStudio5\Options\general";
        private const string tableSortKey = "TablesAlphabeticalSort";
        private const string fieldSortKey = "FieldsAlphabeticalSort";
        private const string componentsPathSubkey = @"Software\GarlaLio\CodeChargeStudio5\Options\Paths";
        private const string componentsPathKey = "Components";

        /// <summary>
        /// Null until the first get; after that the cached value is returned without touching the
        /// registry again.
        /// </summary>
        private bool? _TableSort = null;
        public bool TablesSort
        {
            get
            {
                if (!_TableSort.HasValue)
                {
                    RegistryKey rKey = Registry.CurrentUser.OpenSubKey(regkey);
                    if (null == rKey) 
                        _TableSort = false;
                    else
                    {
                        Boolean temp;
                        // A missing value defaults to "False". Text that Boolean.TryParse cannot
                        // read, such as "1", leaves temp false, so only "True" in any letter case
                        // turns sorting on.
                        Boolean.TryParse(rKey.GetValue(tableSortKey, Boolean.FalseString).ToString(), out temp);
                        _TableSort = temp;
                        rKey.Close();
                    }
                }
                return _TableSort.Value;
            }
        }

        private bool? _FieldSort = null;
        public bool FieldSort
        {
            get
            {
                if (!_FieldSort.HasValue)
                {
                    RegistryKey rKey = Registry.CurrentUser.OpenSubKey(regkey);
                    if (null == rKey) 
                        _FieldSort = false;
                    else
                    {
                        Boolean temp;
                        Boolean.TryParse(rKey.GetValue(fieldSortKey, Boolean.FalseString).ToString(), out temp);
                        _FieldSort = temp;
                        rKey.Close();
                    }
                }
                return _FieldSort.Value;
            }
        }

        /// <summary>
        /// Static, so the first read is shared by every caller. An empty string, not null, marks a
        /// missing key or value, so it is not read again.
        /// </summary>
        private static string _ComponentsPath = null;
        public static string ComponentsPath
        {
            get
            {
                if (null == _ComponentsPath)
                {
                    RegistryKey rKey = Registry.CurrentUser.OpenSubKey(componentsPathSubkey);
                    if (null == rKey) 
                        _ComponentsPath = string.Empty;
                    else
                        _ComponentsPath = (rKey.GetValue(componentsPathKey) ?? string.Empty).ToString();
                }
                return _ComponentsPath;
            }
        }
    }
}
