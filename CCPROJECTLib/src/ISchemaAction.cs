/*
 * Declares a dual COM interface for a schema action object, which the runtime's COM layer
 * implements rather than managed code. The first block repeats the base interface's members so
 * they keep their vtable slots ahead of this interface's own members, DispIds 6 to 9. Several
 * lookups return unconverted IntPtr values that callers must interpret themselves.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CCPROJECTLib {
    /// <summary>
    /// Declaration order here is vtable order: inserting, removing or reordering a member shifts
    /// every later slot and sends calls to the wrong native method.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("24365EDA-7DCE-4CE5-9326-7A856FE50D09")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface ISchemaAction : ISchemaObject {
        //ISchemaObject
        [DispId(1)]
        IntPtr Properties { [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] get; }

        [DispId(2)]
        ISchemaElements Collections { [MethodImpl(MethodImplOptions.InternalCall), DispId(2)] [return: MarshalAs(UnmanagedType.Interface)] get; }


        /// <summary>
        /// IndexerName makes this indexer visible as Property to other .NET languages, while C#
        /// callers still use this[name].
        /// </summary>
        [DispId(3), IndexerName("Property")]
        IntPtr this[[In, MarshalAs(UnmanagedType.BStr)] string sName] { [MethodImpl(MethodImplOptions.InternalCall), DispId(3)] get; }

        /// <summary>
        /// C# allows one indexer per type, so named parameterized properties like this one are
        /// declared as get_ methods marked SpecialName.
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
        /// Write-only: the object is passed in as IDispatch and cannot be read back through this
        /// interface.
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
        /// DispIds from 6 upward belong to this interface alone; ISchemaCollection uses 6 for a
        /// different member, so late-bound callers must go through the right interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(6)]
        void Initialize([In, MarshalAs(UnmanagedType.BStr)] string sName,
            [In, MarshalAs(UnmanagedType.BStr)] string sCat,
            [In, MarshalAs(UnmanagedType.BStr)] string sType,
            [In, MarshalAs(UnmanagedType.IDispatch)] object pLang);


        [DispId(7)]
        string _parsingError { [MethodImpl(MethodImplOptions.InternalCall), DispId(7)] [return: MarshalAs(UnmanagedType.BStr)] get; }


        [DispId(8)]
        object XML { [MethodImpl(MethodImplOptions.InternalCall), DispId(8)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }


        [DispId(9)]
        string Description { [MethodImpl(MethodImplOptions.InternalCall), DispId(9)] [return: MarshalAs(UnmanagedType.BStr)] get; }

    }
}
