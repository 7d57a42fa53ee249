/*
 * Holds one column's description: where it lives (catalog, schema, table), its name, its database
 * type and whether it is part of the primary key. DdTypeName turns the database type into one of a
 * small set of type names, so several database types can share one name. As a struct, it is copied
 * on assignment and in foreach loops.
 */
using System;
using System.Runtime.InteropServices;

namespace DD.GUI.CcsOM
{
    [ComVisible(false)]
    public struct CcdbColumnRecord
    {
        public String CatalogName;
        public String SchemaName;
        public String TableName;
        public String ColumnName;
        public CcdbDataTypes DbType;
        public bool IsPrimary;

        /// <summary>
        /// CCDateTime, CCDate and CCTime all give "Date", so the exact date kind is lost here.
        /// </summary>
        public String DdTypeName
        {
            get
            {
                switch (DbType)
                {
                    // strings
                    case CcdbDataTypes.CCText:
                        return "Text";
                    // integers
                    case CcdbDataTypes.CCInteger:
                        return "Integer";

                    // real
                    case CcdbDataTypes.CCFloat:
                        return "Float";

                    // real
                    case CcdbDataTypes.CCSingle:
                        return "Single";

                    // dates
                    case CcdbDataTypes.CCDateTime:
                    case CcdbDataTypes.CCDate:
                    case CcdbDataTypes.CCTime:
                        return "Date";

                    // boleans
                    case CcdbDataTypes.CCBoolean:
                        return "Boolean";

                    // blob aka memo
                    case CcdbDataTypes.CCMemo:
                        return "Memo";

                    // Unlisted types give "Text", the same as CCText, so the name alone cannot
                    // tell a real text column from an unmapped type.
                    default:
                        return "Text";
                }
            }
        }
    };
}
