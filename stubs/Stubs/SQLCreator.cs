// Stand-in for the host's SQL creator type library (SQLCREATORLib): builds a component's SELECT statement
// from its XML (dataSource or JoinTables/JoinLinks, Fields, TableParameters with design-time values, orderBy);
// a collection is either a plural element holding the items or the item elements themselves.
using System;
using System.Collections.Generic;
using System.Xml;

namespace SQLCREATORLib
{
    /// <summary>
    /// Builds a SELECT string from a component's XML: tables come from JoinTable items or the
    /// root's dataSource, columns come from Field items, and the WHERE clause joins JoinLink
    /// equalities with the parenthesised TableParameter conditions, each linked by its
    /// logicOperator (And when empty), before orderBy is added. Parameter values are written into
    /// the text with single quotes doubled, not passed as parameters. RowCount and component are
    /// only stored, ZeroCounter does nothing, and pComponent is ignored.
    /// </summary>
    public interface ISQLCreator
    {
        int RowCount { get; set; }
        object component { get; set; }
        void ZeroCounter();
        string SQLQueryRunTimeFromXML(object pComponent, object pXML);
    }

    public class SQLCreatorClass : ISQLCreator
    {
        public int RowCount { get; set; }
        public object component { get; set; }

        /// <summary>The statement takes no numbered parameters (values are written in), so there is nothing to restart.</summary>
        public void ZeroCounter() { }

        public string SQLQueryRunTimeFromXML(object pComponent, object pXML)
        {
            XmlElement root = pXML as XmlElement ?? (pXML as XmlDocument)?.DocumentElement;
            if (root == null)
            {
                var doc = new XmlDocument();
                doc.LoadXml(Convert.ToString(pXML));
                root = doc.DocumentElement;
            }
            var tables = new List<string>();
            foreach (XmlElement t in Items(root, "JoinTable"))
                if (!tables.Contains(t.GetAttribute("tableName"))) tables.Add(t.GetAttribute("tableName"));
            if (tables.Count == 0) tables.Add(root.GetAttribute("dataSource"));

            var fields = new List<string>();
            foreach (XmlElement f in Items(root, "Field"))
            {
                string name = f.GetAttribute("fieldName");
                if (tables.Count > 1 && f.HasAttribute("tableName")) name = f.GetAttribute("tableName") + "." + name;
                string alias = f.GetAttribute("alias");
                fields.Add(alias.Length > 0 && alias != f.GetAttribute("fieldName") ? name + " AS " + alias : name);
            }
            string sql = "SELECT " + (fields.Count > 0 ? string.Join(", ", fields) : "*") + " FROM " + string.Join(", ", tables);

            var where = new List<string>();
            foreach (XmlElement l in Items(root, "JoinLink"))
                where.Add(l.GetAttribute("tableLeft") + "." + l.GetAttribute("fieldLeft") + " = " + l.GetAttribute("tableRight") + "." + l.GetAttribute("fieldRight"));
            string cond = "";
            foreach (XmlElement p in Items(root, "TableParameter"))
            {
                string c = Condition(p);
                if (c == null) continue;
                if (cond.Length > 0) cond += " " + (p.GetAttribute("logicOperator").Length > 0 ? p.GetAttribute("logicOperator") : "And") + " ";
                cond += c;
            }
            if (cond.Length > 0) where.Add("(" + cond + ")");
            if (where.Count > 0) sql += " WHERE " + string.Join(" AND ", where);
            if (root.GetAttribute("orderBy").Length > 0) sql += " ORDER BY " + root.GetAttribute("orderBy");
            return sql;
        }

        /// <summary>The elements of a collection: children named like its item, or the children of its plural element.</summary>
        private static IEnumerable<XmlElement> Items(XmlElement root, string item)
        {
            foreach (XmlNode n in root.ChildNodes)
            {
                if (!(n is XmlElement e)) continue;
                if (string.Equals(e.Name, item, StringComparison.OrdinalIgnoreCase)) yield return e;
                else if (string.Equals(e.Name, item + "s", StringComparison.OrdinalIgnoreCase))
                    foreach (XmlNode c in e.ChildNodes) if (c is XmlElement ce) yield return ce;
            }
        }

        // A parameter without a design-time value has nothing to compare with, so it is left out.
        private static string Condition(XmlElement p)
        {
            string field = p.GetAttribute("field");
            if (p.GetAttribute("useIsNull").Equals("True", StringComparison.OrdinalIgnoreCase)) return field + " IS NULL";
            string v = p.GetAttribute("designDefaultValue");
            if (v.Length == 0) v = p.GetAttribute("defaultValue");
            string type = p.GetAttribute("searchConditionType");
            if (type == "IsNull") return field + " IS NULL";
            if (type == "NotNull") return field + " IS NOT NULL";
            if (v.Length == 0) return null;
            string q = "'" + v.Replace("'", "''") + "'", lq = v.Replace("'", "''");
            switch (type)
            {
                case "NotEqual": return field + " <> " + q;
                case "LessThan": return field + " < " + q;
                case "LessThanOrEqual": return field + " <= " + q;
                case "GreaterThan": return field + " > " + q;
                case "GreaterThanOrEqual": return field + " >= " + q;
                case "BeginsWith": return field + " LIKE '" + lq + "%'";
                case "EndsWith": return field + " LIKE '%" + lq + "'";
                case "Contains": return field + " LIKE '%" + lq + "%'";
                case "NotContains": return field + " NOT LIKE '%" + lq + "%'";
                default: return field + " = " + q;
            }
        }
    }
}
