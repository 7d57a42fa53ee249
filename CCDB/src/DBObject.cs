/*
 * Implements the database-object COM interface as a stub that holds no state: Fields reads as null
 * and discards assignments, Name is empty, Eof is always 1, and every method returns without doing
 * anything. Because nothing is stored, calls can come in any order and have no effect. The DispId
 * attributes fix the dispatch numbers that late-bound callers use, and Name is virtual so a
 * derived class can return a real name.
 */
using System.Runtime.InteropServices;

namespace CCDB
{
    [Guid("6629191a-390b-4d9d-b1d9-309a79207424"), ProgId("CCDB5.DBObject")]
    [ClassInterface(ClassInterfaceType.None)]
	public class DBObject : IDBObject
	{
        #region Construction

        public DBObject()
        {
            
        }

        #endregion

        #region IDBObject Members

        [DispId(7)]
        public IDefFields Fields
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            get { return null; }
            set { }
        }

        [DispId(100)]
        public virtual string Name
        {
            get { return ""; }
        }

        [DispId(103)]
        public int Eof
        {
            get { return 1; }
        }

        [DispId(6)]
        public void OpenSchema()
        {
        }

        [DispId(101)]
        public void MoveFirst()
        {
        }

        [DispId(102)]
        public void MoveNext()
        {
        }

        [DispId(104)]
        public void CloseRecordset()
        {
        }

        [DispId(105)]
        public void Refresh()
        {
        }

        [DispId(106)]
        public void AttachComponent([MarshalAs(UnmanagedType.Interface)] object pUnk)
        {
        }

        [DispId(107)]
        public void BreakConnect()
        {
        }

        [DispId(108)]
        public void Prepare()
        {
        }

        #endregion
	}
}
