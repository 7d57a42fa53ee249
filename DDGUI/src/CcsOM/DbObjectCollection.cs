/*
 * Holds database objects over a caller-supplied list and adds a lookup by object name.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;

namespace DD.GUI.CcsOM
{
    [ComVisibleAttribute(false)]
    public class DbObjectCollection : Collection<DbObject>
    {
        /// <summary>
        /// Wraps the given list rather than copying it, so changes made through either one are seen
        /// by both.
        /// </summary>
        public DbObjectCollection(List<DbObject> list)
            : base(list)
        {

        }

        /// <summary>
        /// Linear scan that returns the first object whose Name equals objectName under
        /// case-sensitive ordinal comparison, or null when none matches.
        /// </summary>
        public DbObject this[string objectName]
        {
            get
            {
                foreach (DbObject dbo in this)
                {
                    if (dbo.Name.Equals(objectName))
                    {
                        return dbo;
                    }
                }
                return null;
            }
        }
    }
}
