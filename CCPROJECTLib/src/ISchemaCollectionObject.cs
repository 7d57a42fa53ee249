/*
 * Declares a dual COM interface that adds no members of its own. It only repeats the base
 * interface's members, so its objects are reached through the same property, collection, event and
 * caption lookups as the other schema types. It is the type that ISchemaCollection.Object returns.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CCPROJECTLib {
    /// <summary>
    /// Unlike ISCImageList, these flags omit FNonExtensible, so the dispatch side is not declared
    /// to be limited to the members listed here.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("0F68931C-7A6D-401A-8F89-98BDDCEAAB6D")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface ISchemaCollectionObject : ISchemaObject {
        //ISchemaObject
        [DispId(1)]
        IntPtr Properties { [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] get; }

        [DispId(2)]
        ISchemaElements Collections { [MethodImpl(MethodImplOptions.InternalCall), DispId(2)] [return: MarshalAs(UnmanagedType.Interface)] get; }


        /// <summary>
        /// Lookup by name string; the result is an unconverted IntPtr, and IndexerName exposes it
        /// as Property outside C#.
        /// </summary>
        [DispId(3), IndexerName("Property")]
        IntPtr this[[In, MarshalAs(UnmanagedType.BStr)] string sName] { [MethodImpl(MethodImplOptions.InternalCall), DispId(3)] get; }

        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(4)]
        IntPtr get_Collection([In, MarshalAs(UnmanagedType.BStr)] string sName);


        [DispId(5)]
        string Name { [MethodImpl(MethodImplOptions.InternalCall), DispId(5)] [return: MarshalAs(UnmanagedType.BStr)] get; }


        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(101)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchemaElements get_List([In, MarshalAs(UnmanagedType.BStr)] string sName);


        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(102)]
        IntPtr get_ServerEvent([In, MarshalAs(UnmanagedType.BStr)] string sName);

        [DispId(103)]
        ISchemaElements ServerEvents { [MethodImpl(MethodImplOptions.InternalCall), DispId(103)] [return: MarshalAs(UnmanagedType.Interface)] get; }


        /// <summary>
        /// Write-only; the argument crosses as IDispatch.
        /// </summary>
        [DispId(104)]
        object _typelib { [MethodImpl(MethodImplOptions.InternalCall), DispId(104)] [param: In, MarshalAs(UnmanagedType.IDispatch)] set; }


        [DispId(105)]
        string Caption { [MethodImpl(MethodImplOptions.InternalCall), DispId(105)] [return: MarshalAs(UnmanagedType.BStr)] get; }


        /// <summary>
        /// ServerEvents and ClientEvents both come back as ISchemaElements, but the single-event
        /// getters differ: get_ServerEvent yields an IntPtr and get_ClientEvent an ISchemaEvent.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(106)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchemaEvent get_ClientEvent([In, MarshalAs(UnmanagedType.BStr)] string sName);


        [DispId(107)]
        ISchemaElements ClientEvents { [MethodImpl(MethodImplOptions.InternalCall), DispId(107)] [return: MarshalAs(UnmanagedType.Interface)] get; }


        [DispId(108)]
        bool HasDependentProps { [MethodImpl(MethodImplOptions.InternalCall), DispId(108)] get; }

    }
}
