/*
 * Declares a dual, non-extensible COM collection interface that managed code can enumerate with
 * foreach.
 */
namespace BraraDor {
    using System;
    using System.Collections;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable), Guid("5FCDF14F-A9F7-4EE3-B807-9BE6DBBC02D2")]
    public interface ICCElementCollection : IEnumerable {

        /// <summary>
        /// DispId -4 is the standard DISPID_NEWENUM. The custom marshaler turns the COM
        /// IEnumVARIANT into a managed IEnumerator, and new hides the IEnumerable method so that
        /// foreach goes through this one.
        /// </summary>
        [DispId(-4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
        /// <summary>
        /// Takes the element as a VARIANT, so a value of any type can be passed.
        /// </summary>
        [DispId(7)]
        void Add([MarshalAs(UnmanagedType.Struct)] object newVal);
        [DispId(8)]
        void Remove(int Index);
        [DispId(9)]
        void removeAll();
        [DispId(10)]
        void sortAsStrings();
        [DispId(11)]
        void sortElements();
        [DispId(12)]
        void sortDatabases();
        [DispId(13)]
        void sortTMessages();
    }
}
