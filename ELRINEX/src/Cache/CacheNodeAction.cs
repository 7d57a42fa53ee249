/*
 * Holds one cached action entry as a map of row column values plus a list of extended property
 * name/value pairs. SaveRow fills both from a data row, and LoadRow writes them back into another
 * row, so LoadRow only has something to copy after SaveRow has run. AcceptRequest hands the node
 * to the request's VisitNodeAction along with its path. The XML load and save methods leave the
 * node untouched, so its data is neither written to nor read from XML.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace ELRINEX.Cache
{
    internal class CacheNodeAction : CacheNode
    {
        #region Private data

        /// <summary>
        /// Keyed by column name; it also holds the node's name under ACTION_NAME, which Name reads
        /// and writes.
        /// </summary>
        private Dictionary<String, Object> metadata = new Dictionary<String, Object>();

        private List<KeyValuePair<String, String>> extprops = new List<KeyValuePair<String, String>>();

        #endregion Private data

        #region Public properties

        public override Dictionary<String, Object> Metadata
        {
            get { return metadata; }
        }

        public override List<KeyValuePair<String, String>> ExtProps
        {
            get { return extprops; }
        }

        public override Boolean Full
        {
            //No extended information for this element, just return allways true
            get { return true; }
            //Heave no idea what to do when someone tries to set this. Ignore it for now
            set { }
        }

        public override String Name
        {
            get
            {
                // Returns null when there is no ACTION_NAME entry, for example before SaveRow has
                // run or after a row whose ACTION_NAME was DBNull.
                return metadata.ContainsKey("ACTION_NAME")
                    ? (String)metadata["ACTION_NAME"]
                    : null;
            }
            set { metadata["ACTION_NAME"] = value; }
        }


        #endregion Public properties

        #region Public methods

        public override void AcceptRequest(CacheRequest request, string[] parentPath)
        {
            if (request == null)
                return;

            if (parentPath != null)
            {
                // Copies the parent path and appends this node's name, so {cat, sch, tbl} becomes
                // {cat, sch, tbl, Name}; the caller's array is left unchanged.
                String[] newPath = new String[parentPath.Length + 1];
                parentPath.CopyTo(newPath, 0);
                newPath[parentPath.Length] = Name;
                request.VisitNodeAction(this, newPath);
            }
            else
            {
                request.VisitNodeAction(this, null);
            }
        }

        public override void LoadFromXML(XmlNode xmlNode)
        {
            //Nothing to do here
        }

        public override void SaveToXML(XmlNode parentNode, XmlDocument document)
        {
            //Nothing to do here
        }

        public override void SaveRow(DataRowEx row)
        {
            if (row == null)
                return;

            // Clearing first makes each SaveRow replace the previous contents rather than merge
            // with them.
            metadata.Clear();
            extprops.Clear();

            //Store all data fields of row
            Boolean canAdd;
            foreach (DataColumnEx column in row.Table.Columns)
            {
                // DBNull values and the catalog, schema, table and column name columns are not
                // stored, so a later LoadRow leaves those columns of the target row as they were.
                canAdd = !DBNull.Value.Equals(row[column]) &&
                         !String.Equals("CATALOG_NAME", column.ColumnName) &&
                         !String.Equals("SCHEMA_NAME", column.ColumnName) &&
                         !String.Equals("TABLE_NAME", column.ColumnName) &&
                         !String.Equals("COLUMN_NAME", column.ColumnName);
                if (canAdd)
                    metadata.Add(column.ColumnName, row[column]);
            }

            if (row.ExtProps != null)
            {
                //Store extended properties
                foreach (ExtendedProperty extProperty in row.ExtProps)
                {
                    extprops.Add(new KeyValuePair<string, string>(extProperty.PropertyName, extProperty.PropertyValue));
                }
            }
        }

        public override void LoadRow(DataRowEx row)
        {
            if (row == null)
                return;

            //Clear all extended properties
            row.ExtProps.Clear();

            foreach (DataColumnEx column in row.Table.Columns)
            {
                // Columns with no stored value keep whatever the row already held.
                if (metadata.ContainsKey(column.ColumnName))
                    row[column] = metadata[column.ColumnName];
            }

            foreach (var extProperty in extprops)
            {
                row.ExtProps.Add(extProperty.Key, extProperty.Value);
            }
        }

        #endregion Public methods
    }
}
