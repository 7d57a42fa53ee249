/*
 * Wraps a COM collection object whose elements travel as VARIANTs and are addressed by an integer
 * index. It carries the same eight shared members as the base wrapper under the same DispIds:
 * property access, eliminate, initCollections and CleanUp. It adds list operations for lookup,
 * adding, removing, reordering and inserting. GetEnumerator is mapped to the standard enumeration
 * id and converted by a custom marshaler, which lets a C# foreach walk the COM enumerator
 * directly.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CCPROJECTLib
{
    [ComImport]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("67E4AE26-0BDF-4778-BA1C-13C596CFA33F")]
    public partial class CCCollectionClass : ICCCollection, CCCollection, IEnumerable
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string getProperty([In, MarshalAs(UnmanagedType.BStr)] string Name);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        public virtual extern void putProperty([In, MarshalAs(UnmanagedType.BStr)] string Name, [In, MarshalAs(UnmanagedType.BStr)] string Value);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        public virtual extern void removeProperty([In, MarshalAs(UnmanagedType.BStr)] string Name);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(109)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object getPropertyVariant([In, MarshalAs(UnmanagedType.BStr)] string Name);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(110)]
        public virtual extern void putPropertyVariant([In, MarshalAs(UnmanagedType.BStr)] string Name, [In, MarshalAs(UnmanagedType.Struct)] object Value);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(112)]
        public virtual extern void eliminate();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(113)]
        public virtual extern void initCollections();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(114)]
        public virtual extern void CleanUp();

        /// <summary>
        /// DispId -4 is the standard enumeration id. The marshaler turns the IEnumVARIANT returned
        /// by the object into an IEnumerator, so each step of a foreach yields one VARIANT
        /// converted to an object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public virtual extern IEnumerator GetEnumerator();

        /// <summary>
        /// DispId 0 makes this the default member, so late-bound callers can write coll(i) instead
        /// of naming get_Item. Whether indexes start at 0 or 1 is decided by the COM object, not
        /// here.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object get_Item([In] int Index);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(201)]
        public virtual extern void add([MarshalAs(UnmanagedType.Struct)] object newVal);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(202)]
        public virtual extern void remove(int Index);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(203)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object createNew();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(204)]
        public virtual extern void removeAll();

        /// <summary>
        /// Each reorder call takes a single index, nFirst here and nSecond for moveUp. Which
        /// position the element moves to is decided on the COM side.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(205)]
        public virtual extern void moveDown([In] int nFirst);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(206)]
        public virtual extern void moveUp([In] int nSecond);

        /// <summary>
        /// nIndex names the element after which newVal is placed. The valid range, and what happens
        /// outside it, are left to the COM object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(207)]
        public virtual extern void insertAfter([In] int nIndex, [In, MarshalAs(UnmanagedType.Struct)] object newVal);

        /// <summary>
        /// The element itself is packed into a VARIANT and its position comes back as an int.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(208)]
        public virtual extern int get_indexOf([In, MarshalAs(UnmanagedType.Struct)] object Object);
    }
}
