/*
 * Declares a .NET wrapper for a COM coclass, identified by the Guid on the class, whose members
 * have no managed body. Each extern method marked InternalCall is forwarded by the runtime to the
 * COM object, with strings converted to BSTRs and object values to VARIANTs. Because the class is
 * a ComImport type flagged as creatable, constructing it with new asks COM to create the object
 * for that class id.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CCPROJECTLib
{
    [ComImport]
    [Guid("A5C4C16D-43E5-4157-A7AA-FBBA4A30FB04")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class CCBaseClass : ICCBase, CCBase
    {
        /// <summary>
        /// Late-bound callers reach each member through its DispId, so these numbers must match the
        /// ones the COM object reports; changing one sends calls to a different member.
        /// </summary>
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

        /// <summary>
        /// Unlike getProperty, the value comes back as a VARIANT unboxed to a .NET object, so an
        /// integer held as VT_I4 arrives as a boxed Int32 and an empty VARIANT arrives as null.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(109)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object getPropertyVariant([In, MarshalAs(UnmanagedType.BStr)] string Name);

        /// <summary>
        /// The object is packed into a VARIANT on the way out: 5 becomes VT_I4, a string becomes
        /// VT_BSTR, and null becomes VT_EMPTY.
        /// </summary>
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
        /// The properties every object of the model has. Their DispIds are not given in these
        /// files, so they are bound by name.
        /// </summary>
        public virtual extern string Name { [return: MarshalAs(UnmanagedType.BStr)] get; }
        public virtual extern string Type { [return: MarshalAs(UnmanagedType.BStr)] get; }
        /// <summary>
        /// Parent is typed as the base interface, so a caller needs a cast to reach members of a
        /// more specific object kind.
        /// </summary>
        public virtual extern ICCBase Parent { get; }
        public virtual extern Application Application { get; }
        public virtual extern CCProject project { get; }
    }
}
