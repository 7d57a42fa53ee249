/*
 * Describes one table entry in a list view: an access path, a connection name and a table type,
 * all fixed at construction. Catalog, Schema and Name read positions 0, 1 and 2 of the path.
 */
using System;
using System.Collections.Generic;

namespace DataDictionaryTree
{
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public class ListViewTableItem
    {
        #region Fields

        public readonly List<String> AccessPath;
        public readonly String ConnectionName;
        public readonly String TableType;

        #endregion

        #region Constrictor

        public ListViewTableItem(List<String> accessPath, String connectionName, String tableType)
            : base()
        {
            // Copies the list, so later changes to the caller's list do not affect this item.
            this.AccessPath = new List<String>(accessPath);
            this.ConnectionName = connectionName;
            this.TableType = tableType;
        }
        #endregion

        #region Properties

        public String Catalog
        {
            get { return this.AccessPath[0]; }
        }

        public String Schema
        {
            get { return this.AccessPath[1]; }
        }

        public String Name
        {
            get { return this.AccessPath[2]; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Shows the last path element, e.g. "Orders" for [A, B, Orders].
        /// </summary>
        public override string ToString()
        {
            if (this.AccessPath == null || this.AccessPath.Count == 0)
            {
                return "";
            }
            return this.AccessPath[this.AccessPath.Count - 1];
        }

        /// <summary>
        /// Element-wise, case-sensitive comparison in which lists of different length are unequal;
        /// this overload is separate from object.Equals, so code using default equality does not
        /// call it.
        /// </summary>
        public Boolean Equals(List<String> accessPath)
        {
            if (accessPath.Count != this.AccessPath.Count)
            {
                return false;
            }

            for (int i = 0; i < accessPath.Count; i++)
            {
                if (accessPath[i] != this.AccessPath[i])
                {
                    return false;
                }
            }
            return true;
        }
    }
    #endregion
}
