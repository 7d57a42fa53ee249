/*
 * Wraps a creatable COM database object. Initialize takes a path, getProperty looks up a string
 * value by name, and Name is a read-only string property.
 */
namespace BraraDor {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate), Guid("E2066AB0-31CE-4FC3-AA62-3CAF10737C47")]
    public class DatabaseClass : IDatabase, Database {

        [DispId(1)]
        public virtual extern void Initialize([In, MarshalAs(UnmanagedType.BStr)] string sPath);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern string getProperty([In, MarshalAs(UnmanagedType.BStr)] string sName);
        /// <summary>
        /// An extern property whose getter returns a BSTR that is marshaled to a managed string.
        /// </summary>
        public virtual extern string Name { [return: MarshalAs(UnmanagedType.BStr)] get; }
    }
}
