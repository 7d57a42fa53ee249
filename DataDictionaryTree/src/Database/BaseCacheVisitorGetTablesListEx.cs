/*
 * Extends the tables-list visitor with switches that turn table and query handling off, both
 * starting true. When a switch is off, tables or single queries go through VisitBase in place of
 * the base list handling, and a queries collection is not passed to the base at all.
 */
using System;

namespace DataDictionaryTree.Database
{
    internal class BaseCacheVisitorGetTablesListEx : BaseCacheVisitorGetTablesList
    {
        #region Fields
        private Boolean useQuery;
        private Boolean useTable;
        #endregion

        #region Constructors
        public BaseCacheVisitorGetTablesListEx()
            : base()
        {
            this.useQuery = true;
            this.useTable = true; 
        }
        #endregion

        #region Properties
        public Boolean UseTable
        {
            get { return this.useTable; }
            set { this.useTable = value; }
        }

        public Boolean UseQuery
        {
            get { return this.useQuery; }
            set { this.useQuery = value; }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Exact, case-sensitive match against the collected names; a null or empty name, or a null
        /// list, gives false.
        /// </summary>
        public Boolean Contains(String name)
        {
            if (String.IsNullOrEmpty(name))
            {
                return false;
            }
            Boolean res = false;
            if (this.Tables != null)
            {
                foreach (String curName in this.Tables)
                {
                    res |= curName.Equals(name);
                    if (res)
                    {
                        break;
                    }
                }
            }
            return res;
        }
        #endregion
        public override void Visit(BaseCacheTable table)
        {
            if (useTable) { 
                base.Visit(table);
            }
            else
            {
                base.VisitBase(table);
            }
        }
        public override void Visit(BaseCacheQuery query)
        {
            if (this.useQuery)
            {
                base.Visit(query);
            }
            else
            {
                base.VisitBase(query);
            }
        }
        /// <summary>
        /// With useQuery false nothing happens here, not even VisitBase.
        /// </summary>
        public override void Visit(BaseCacheQueries queries)
        {
            if (useQuery)
            {
                base.Visit(queries);
            }
        }
    }
}
