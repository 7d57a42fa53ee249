/*
 * Abstract, COM-hidden list of CcdbForeignKeyRecord items that reuses Collection<T> for indexing,
 * insertion and removal.
 */
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using CCLANGLib;
using CCOPTIONSLib;
using CCPROJECTLib;

namespace DD.GUI.CcsOM
{
    [ComVisible(false)]
    public abstract class CcdbForeignKeyCollection : Collection<CcdbForeignKeyRecord>
    {
        /// <summary>
        /// Protected, so only subclasses can construct it.
        /// </summary>
        protected CcdbForeignKeyCollection()
        {
        }
    }
}
