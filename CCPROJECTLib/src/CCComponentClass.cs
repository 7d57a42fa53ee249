/*
 * Wraps a COM component object. Besides the eight property and housekeeping members shared with
 * the other wrappers, it offers name lookups for child components and features, template
 * conversion and templateReflection, a type change, and copy and paste. Each member forwards to
 * the COM object by DispId, with strings as BSTRs and returned objects as COM interfaces. The
 * lookups return the CCComponent interface rather than this class, so a result can be any object
 * that implements it.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CCPROJECTLib
{
    [ComImport]
    [Guid("B0D26A08-F378-4EBC-9C7D-BB286D48BC6B")]
    [ClassInterface(ClassInterfaceType.None)]
    public partial class CCComponentClass : ICCComponent, CCComponent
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
        /// The result is marshaled as an interface pointer, so it can be used directly as a
        /// CCComponent without unwrapping a VARIANT, unlike get_Item on the collection wrapper.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(61)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern CCComponent getComponentByName([In, MarshalAs(UnmanagedType.BStr)] string sName);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(67)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string transformTemplate();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(68)]
        public virtual extern void changeType([In, MarshalAs(UnmanagedType.BStr)] string sNewType);

        /// <summary>
        /// Both accessors share DispId 69, so COM treats them as the get and put sides of one
        /// property that takes bFireEvent as an argument. Renumbering one without the other would
        /// split the property in two.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(69)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_templateReflection([In] bool bFireEvent);

        /// <summary>
        /// pVal, the new value, comes last because a COM property put passes the value after the
        /// index arguments.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(69)]
        public virtual extern void set_templateReflection([In] bool bFireEvent, [In, MarshalAs(UnmanagedType.BStr)] string pVal);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(70)]
        public virtual extern void copy([In, MarshalAs(UnmanagedType.BStr)] string bstrText);

        /// <summary>
        /// Takes a collection interface rather than text, so paste is not the exact mirror of copy,
        /// which takes a string.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(71)]
        public virtual extern void paste([In, MarshalAs(UnmanagedType.Interface)] ICCElementCollection pCollection);

        /// <summary>
        /// sHTML goes in and the converted text comes back as a new BSTR, so the caller's string is
        /// left unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(74)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string convertTemplate([In, MarshalAs(UnmanagedType.BStr)] string sHTML);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(79)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern CCComponent getFeatureByName([In, MarshalAs(UnmanagedType.BStr)] string sName);
    }
}
