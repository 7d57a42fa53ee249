/*
 * Describes where an object sits on screen and which table it belongs to: its coordinates and size
 * plus an access path of catalog, schema and table names. Equal compares the four numbers first
 * and then the path element by element through MatchesTable. The Catalog, Schema and TableName
 * accessors read path positions 0, 1 and 2, and return an empty string when the path is too short.
 */
using System;
using System.Collections.Generic;

namespace DD.GUI
{
    /// <summary>
    /// Позиционная информация об объекте
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]   
    public class Position
    {

        public int X;
        public int Y;
        public int Width;
        public int Height;

        // Путь к таблице текущего объекта (каталог, схема, таблица)
        public List<string> AccessPath = new List<string>();

        public Position(List<string> accessPath)
        {
            // The list is copied, so later changes to the caller's list do not alter this
            // position. A null argument throws ArgumentNullException from the List constructor.
            this.AccessPath = new List<string>(accessPath);
        }

        public bool Equal(Position pos)
        {
            if (pos == null)
                return false;
            // Сначала сравниваем координаты и размеры
            if (X != pos.X)
                return false;
            if (Y != pos.Y)
                return false;
            if (Width != pos.Width)
                return false;
            if (Height != pos.Height)
                return false;
            // Named Equal rather than Equals, so it does not override object.Equals; == and
            // hashing still use reference identity.
            return this.MatchesTable(pos.AccessPath);
        }

        public bool MatchesTable(List<string> accessPath)
        {
            // Paths of different lengths never match. For example, [cat, sch, tbl] against [cat,
            // sch] is false before any name is compared. Names are compared ordinally and
            // case-sensitively.
            if (accessPath == null || accessPath.Count != AccessPath.Count)
                return false;
            
            // Сравниваем таблицы
            for (int i = 0; i < AccessPath.Count; i++)
            {
                if (AccessPath[i] != accessPath[i])
                    return false;
            }
            return true;
        }

        public string Schema
        {
            get
            {
                if (AccessPath == null || AccessPath.Count < 2)
                    return "";
                return AccessPath[1];
            }
        }

        public string Catalog
        {
            get
            {
                if (AccessPath == null || AccessPath.Count == 0)
                    return "";
                return AccessPath[0];
            }
        }

        public string TableName
        {
            get
            {
                if (AccessPath == null || AccessPath.Count < 3)
                    return "";
                return AccessPath[2];
            }
            set
            {
                // The write is ignored when the path has fewer than three elements, so a table
                // name cannot be added to a path that stops at the catalog or schema.
                if (AccessPath != null && AccessPath.Count >= 3)
                    AccessPath[2] = value;
            }
        }
    }

}
