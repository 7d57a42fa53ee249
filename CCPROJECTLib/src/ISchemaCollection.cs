/*
 * Declares a dual COM interface for a schema collection that repeats the base interface's members
 * in their slot order and adds one member, Object, which returns an ISchemaCollectionObject. The
 * repeated block matches the one in ISchemaAction and ISchemaCollectionObject member for member,
 * so an edit to it should be mirrored in the others to keep the three declarations consistent.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CCPROJECTLib {
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("2AD9A9CF-209A-474D-AE1F-CDAC196A8AE7")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface ISchemaCollection : ISchemaObject {
        //ISchemaObject
        [DispId(1)]
        IntPtr Properties { [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] get; }

        [DispId(2)]
        ISchemaElements Collections { [MethodImpl(MethodImplOptions.InternalCall), DispId(2)] [return: MarshalAs(UnmanagedType.Interface)] get; }


        [DispId(3), IndexerName("Property")]
        IntPtr this[[In, MarshalAs(UnmanagedType.BStr)] string sName] { [MethodImpl(MethodImplOptions.InternalCall), DispId(3)] get; }

        /// <summary>
        /// get_Collection, get_List, get_ServerEvent and get_ClientEvent are named parameterized
        /// properties that take a name string; get_Collection and get_ServerEvent give back raw
        /// IntPtr values rather than managed objects.
        /// </summary>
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
        /// Only a setter is declared, so the typelib object can be assigned here but not read.
        /// </summary>
        [DispId(104)]
        object _typelib { [MethodImpl(MethodImplOptions.InternalCall), DispId(104)] [param: In, MarshalAs(UnmanagedType.IDispatch)] set; }


        [DispId(105)]
        string Caption { [MethodImpl(MethodImplOptions.InternalCall), DispId(105)] [return: MarshalAs(UnmanagedType.BStr)] get; }


        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(106)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchemaEvent get_ClientEvent([In, MarshalAs(UnmanagedType.BStr)] string sName);


        [DispId(107)]
        ISchemaElements ClientEvents { [MethodImpl(MethodImplOptions.InternalCall), DispId(107)] [return: MarshalAs(UnmanagedType.Interface)] get; }


        [DispId(108)]
        bool HasDependentProps { [MethodImpl(MethodImplOptions.InternalCall), DispId(108)] get; }



        /// <summary>
        /// DispId 6 follows the base block's 1 to 5, and because it is declared last this getter
        /// occupies the final vtable slot.
        /// </summary>
        [DispId(6)]
        ISchemaCollectionObject Object { [MethodImpl(MethodImplOptions.InternalCall), DispId(6)] [return: MarshalAs(UnmanagedType.Interface)] get; }

    }
}
