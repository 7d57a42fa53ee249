/*
 * Describes a relation between two tables. RelationItem holds one side: catalog, schema, table
 * name and an ordered list of field names. Relation pairs a left and a right item, and the field
 * lists line up by index: the i-th left field joins the i-th right field. RemoveField and Equal
 * rely on that pairing. Table matching goes through the three-entry access path built from
 * catalog, schema and table name. Static helpers search a dictionary of relations, either by table
 * and field names or by structural equality.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DD.GUI
{
    ///<summary>
    //<para>RelationItem class purpose is to store table name and it's fields used in a relation.</para>
    ///</summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class RelationItem
    {
        private string _tableName;
        private string _catalogName;
        private string _schemeName;
        private string _side;
        /// <summary>
        /// Created non-null so callers can Add to it at once, as Relation(ForeignKeyInfo) does;
        /// each position pairs with the same position in the other side's list.
        /// </summary>
        private List<string> _fieldNames = new List<string>();

        #region Constructors

        public RelationItem() { }

        public RelationItem(string tblName)
        {
            this.TableName = tblName;
        }

        public RelationItem(string tblName, string side)
        {
            this.TableName = tblName;
            this.Side = side;
        }
        #endregion

        #region Properites
        public string TableName
        {
            get
            {
                return this._tableName;
            }
            set
            {
                this._tableName = value;
            }
        }

        public List<string> Fields
        {
            get
            {
                return this._fieldNames;
            }
            set
            {
                this._fieldNames = value;
            }
        }

        public string Side
        {
            get
            {
                return this._side;
            }
            set
            {
                this._side = value;
            }
        }

        public string Catalog
        {
            get
            {
                return this._catalogName;
            }
            set
            {
                this._catalogName = value;
            }
        }

        public string Schema
        {
            get
            {
                return this._schemeName;
            }
            set
            {
                this._schemeName = value;
            }
        }

        /// <summary>
        /// Built anew from the three name fields on every read, so later changes to Catalog, Schema
        /// or TableName show up at once.
        /// </summary>
        public List<string> AccessPath
        {
            get
            {
                return COblectModelWrapper.AccessPath(this._catalogName, this._schemeName, this._tableName);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns false unless the given path has exactly three entries. Otherwise it compares
        /// each entry of this item's own access path with the entry at the same index, using
        /// case-sensitive string equality.
        /// </summary>
        public bool TableApplied(List<string> tableAccessPath)
        {
            if (tableAccessPath.Count != 3)
                return false;

            List<string> tblAccessPath = this.AccessPath;
            for (int i = 0; i < tblAccessPath.Count; i++)
                if (tblAccessPath[i] != tableAccessPath[i])
                    return false;

            return true;
        }

        /// <summary>
        /// Needs the same table and the same field count, and every field of this item must appear
        /// in the other's list. Only membership is tested, so order is ignored: {a,b} equals {b,a}.
        /// Repeated names are not counted, so {a,a} also equals {a,b}.
        /// </summary>
        public bool Equal(RelationItem item)
        {
            if(!TableApplied(item.AccessPath))
                return false;

            if(item.Fields.Count != this.Fields.Count)
                return false;

            for (int i = 0; i < this.Fields.Count; i++)
                if(!item.Fields.Contains(this.Fields[i]))
                    return false;
            return true;
        }
        #endregion
    }
    ///<summary>
    //<para><see cref="Relation"/> class represents relations between tables</para>
    ///</summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class Relation
    {
        private string _relationName;
        /// <summary>
        /// Both sides start as empty items, so the ForeignKeyInfo constructor can set their
        /// properties without creating them; a side left unset keeps a null TableName, which
        /// CheckRelation tests for.
        /// </summary>
        private RelationItem _leftItem = new RelationItem();
        private RelationItem _rightItem = new RelationItem();

        public bool Removed = false;
        public bool UserDefined = false;
        
        #region Constructors
        public Relation()
        {
        }

        public Relation(RelationItem leftItem, RelationItem rightItem)
        {
            LeftItem = leftItem;
            RightItem = rightItem;
        }

        /// <summary>
        /// Only "l" selects the left side; any other value, including null, replaces the right
        /// item.
        /// </summary>
        public Relation(RelationItem item, string side)
        {
            if (side == "l") LeftItem = item; else RightItem = item;
        }

        /// <summary>
        /// Builds a single-column relation from one foreign-key entry, so each side ends with
        /// exactly one field at index 0.
        /// </summary>
        public Relation(ForeignKeyInfo fkInfo)
        {
            LeftItem.Catalog = fkInfo.LeftTableCatalog;
            LeftItem.Schema = fkInfo.LeftTableSchema;
            LeftItem.TableName = fkInfo.LeftTableName;
            LeftItem.Fields.Add(fkInfo.LeftFieldName);

            RightItem.Catalog = fkInfo.RightTableCatalog;
            RightItem.Schema = fkInfo.RightTableSchema;
            RightItem.TableName = fkInfo.RightTableName;
            RightItem.Fields.Add(fkInfo.RightFieldName);
        }
        #endregion

		/// <summary>
		/// Accepts a table path or a longer field path: it copies the input and trims the copy to
		/// its first three entries, so the caller's list is left as it was. Returns 1 if the left
		/// side matches, 2 for the right, and 0 if neither matches or the path is shorter than
		/// three. Left is tested first, so a relation from a table to itself returns 1.
		/// </summary>
		public int AppliedForTable(List<string> inTableAccessPath)
		{
			if (inTableAccessPath.Count < 3)
				return 0;

			List<string> tableAccessPath = new List<string>(inTableAccessPath);
			while (tableAccessPath.Count != 3)
				tableAccessPath.RemoveAt(tableAccessPath.Count - 1);

			if (LeftItem.TableApplied(tableAccessPath))
				return 1;
			if (RightItem.TableApplied(tableAccessPath))
				return 2;
			return 0;
		}

        #region Properites
        /// <summary>
        /// Left table of relation or nul itf doesn't exist
        /// </summary>
        public RelationItem LeftItem
        {
            get
            {
                return this._leftItem;
            }
            set
            {
                this._leftItem = value;
            }
        }

        /// <summary>
        /// right table of relation or nul itf doesn't exist
        /// </summary>
        public RelationItem RightItem
        {
            get
            {
                return this._rightItem;
            }
            set
            {
                this._rightItem = value;
            }
        }

        public string Name
        {
            get
            {
                return this._relationName;
            }
            set
            {
                this._relationName = value;
            }
        }

        /// <summary>
        /// Expects four entries: the table path plus the field name at index 3. Every occurrence of
        /// that field on the matching side is removed, together with the entry at the same index on
        /// the other side, so the pairing stays aligned. Example: left {a,b,a} and right {x,y,z};
        /// removing a from the left gives left {b} and right {y}.
        /// </summary>
        public bool RemoveField(List<string> fieldAccessPath)
        {
            if (fieldAccessPath.Count != 4)
                return false;

            int applied = this.AppliedForTable(fieldAccessPath);
            if (applied == 0)
                return false;

            List<string> fieldsLeft = ((applied == 1) ? this._leftItem.Fields : this._rightItem.Fields);
            List<string> fieldsRight = ((applied == 1) ? this._rightItem.Fields : this._leftItem.Fields);
            bool removed = false;
            int index = fieldsLeft.IndexOf(fieldAccessPath[3]);
            while (index != -1)
            {
                removed = true;
                fieldsLeft.RemoveAt(index);
                fieldsRight.RemoveAt(index);

                index = fieldsLeft.IndexOf(fieldAccessPath[3]);
            }

            return removed;
        }

        /// <summary>
        /// Keys are matched ignoring case. An unknown key reads as null, and the setter ignores it.
        /// </summary>
        public RelationItem this[string key]
        {
            get
            {
                if (key.Equals("LeftItem", StringComparison.OrdinalIgnoreCase))
                    return this._leftItem;
                if (key.Equals("RightItem", StringComparison.OrdinalIgnoreCase))
                    return this._rightItem;
                else
                    return null;
            }
            set
            {
                if (key.Equals("LeftItem", StringComparison.OrdinalIgnoreCase))
                    this._leftItem = value;
                if (key.Equals("RightItem", StringComparison.OrdinalIgnoreCase))
                    this._rightItem = value;
            }
        }

        #endregion

        #region Static Methods
        /// <summary>
        /// Returns true if any relation has table_1/field_1 on one side and table_2/field_2 on the
        /// other, in either orientation. Only table names are compared, not catalog or schema, and
        /// all comparisons ignore case.
        /// </summary>
        public static bool RelationExists(Dictionary<string, Relation> relations, 
            string table_1, string field_1, string table_2, string field_2)
        {
            bool anyFieldFits;
            foreach(KeyValuePair<string, Relation> keyValue in relations)
            {
                anyFieldFits = CheckRelation(keyValue.Value, table_1, field_1, "LeftItem");
                anyFieldFits &= CheckRelation(keyValue.Value, table_2, field_2, "RightItem");
                if(anyFieldFits)
                    return true;

                anyFieldFits = CheckRelation(keyValue.Value, table_2, field_2, "LeftItem");
                anyFieldFits &= CheckRelation(keyValue.Value, table_1, field_1, "RightItem");
                if(anyFieldFits)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// itemName must be "LeftItem" or "RightItem", because the indexer returns null for
        /// anything else. A side with a null TableName never matches.
        /// </summary>
        private static bool CheckRelation(Relation relation, string tbl, string fld, string itemName)
        {
            if(relation[itemName].TableName != null && relation[itemName].TableName.Equals(tbl, StringComparison.OrdinalIgnoreCase))
                foreach(string str in relation[itemName].Fields)
                    if (str.Equals(fld, StringComparison.OrdinalIgnoreCase))
                        return true;
            return false;
        }

        /// <summary>
        /// Returns the first match in the dictionary's enumeration order, or null if there is none.
        /// </summary>
        public static Relation FindRelation(Dictionary<string, Relation> relations,
            Relation relation, bool bothDirections)
        {
            foreach (KeyValuePair<string, Relation> keyValue in relations)
            {
                if (Relation.Equal(relation, keyValue.Value, bothDirections))
                    return keyValue.Value;
            }
            return null;
        }

        /// <summary>
        /// Right sides are compared first. If they differ and bothDirections is set, B's right side
        /// is tried against A's left side (the reversed orientation). Then the remaining side must
        /// match, and every field pair must match as well. Example: A is {x1,x2}-&gt;{y1,y2} and B
        /// is {x2,x1}-&gt;{y2,y1}. For i=0, y2 sits at index 1 in A's right list, and A's left[1]
        /// is x2, which equals B's left[0]; so the same pairs in another order count as equal.
        /// </summary>
        public static bool Equal(Relation relationA, Relation relationB, bool bothDirections)
        {
            bool normal = true;

            if (!relationB.RightItem.Equal(relationA.RightItem))
            {
                if (bothDirections)
                {
                    if (!relationB.RightItem.Equal(relationA.LeftItem))
                        return false;
                }
                else
                    return false;
                normal = false;
            }

            if(normal)
            {
                if(!relationB.LeftItem.Equal(relationA.LeftItem))
                    return false;

                // idx is never -1 here, because the right-side Equal check above already found
                // every field of B's right list in A's right list.
                for(int i = 0; i < relationB.RightItem.Fields.Count; i++)
                {
                    int idx = relationA.RightItem.Fields.IndexOf(relationB.RightItem.Fields[i]);
                    if(relationA.LeftItem.Fields[idx] != relationB.LeftItem.Fields[i])
                        return false;
                }
            }
            else
            {
                if(!relationB.LeftItem.Equal(relationA.RightItem))
                    return false;

                // In the reversed case B's right fields were found in A's left list at the
                // bothDirections check, so idx is valid; the paired value is then read from A's
                // right list.
                for(int i = 0; i < relationB.RightItem.Fields.Count; i++)
                {
                    int idx = relationA.LeftItem.Fields.IndexOf(relationB.RightItem.Fields[i]);
                    if(relationA.RightItem.Fields[idx] != relationB.LeftItem.Fields[i])
                        return false;
                }
            }
            return true;
        }
        #endregion
    }
}
