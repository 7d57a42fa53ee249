/*
 * Declares the command codes for an application object, along with wrappers for two COM coclasses:
 * a single action and a list of actions. As with the other wrappers, every method is an extern
 * forwarded to the COM object by DispId. These interfaces number their members separately, so
 * members with shared names do not share ids. The actions list adds an action by name and category
 * and returns it, and it also removes, inserts and shifts entries.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CCPROJECTLib
{
    [Guid("B7A7453E-9BD3-41A8-AE75-8C46EF1F65EB")]
    public enum ApplicationCommand
    {
        /// <summary>
        /// The values are fixed explicitly because the enum crosses to COM as its integer.
        /// APPCMD_NULL is also the default value an uninitialised ApplicationCommand holds.
        /// </summary>
        APPCMD_NULL = 0,
        APPCMD_GETACTIVEFILENAME = 1,
        APPCMD_PUTACTIVEFILENAME = 2,
        APPCMD_RELOADPROJECT = 3,
        APPCMD_ADDNEWFILETOLIST = 4,
        APPCMD_CLEANUPNEWFILESLIST = 5,
        APPCMD_ADDNEWFILESTOSC = 6,
        APPCMD_PUBLISHFILE = 7,
        APPCMD_UNDOCLEANUP = 8,
        APPCMD_QUERYSTATUS = 9,
        APPCMD_SCADAPTER = 10,
        APPCMD_SCCONTROLLED = 11,
        APPCMD_TESTCONNECTION = 12,
        APPCMD_TESTINGMODERUN = 13,
        APPCMD_EXTENSION_INIT = 14,
        APPCMD_IS_PAGE_EXTENSION = 15,
        APPCMD_IS_DIAGRAM_EXTENSION = 16,
        APPCMD_GET_FIRST_PAGE_EXTENSION = 17,
        APPCMD_GET_NEXT_PAGE_EXTENSION = 18,
        APPCMD_EXCLUDE_FROM_PUBLISH = 19,
        APPCMD_SCRIPT_RUN = 20
    }

    [ComImport]
    [Guid("3BCD74D5-B1B2-4362-B13B-CC855D91FBE2")]
    [ClassInterface(ClassInterfaceType.None)]
    public partial class CCActionClass : ICCAction, CCAction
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

        /// <summary>
        /// The target event crosses as an interface pointer rather than a VARIANT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(8)]
        public virtual extern void moveToEvent([MarshalAs(UnmanagedType.Interface)] ComponentEvent pEvent);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(11)]
        public virtual extern void showCode();

        /// <summary>
        /// Here eliminate is DispId 13, not the 112 used by the base, collection and component
        /// wrappers, so late-bound callers must look up ids for each interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(13)]
        public virtual extern void eliminate();
    }

    [ComImport]
    [Guid("98ABB39C-696F-4AEA-B682-56E64244325A")]
    [ClassInterface(ClassInterfaceType.None)]
    public partial class CCActionsClass : ICCActions, CCActions
    {
        /// <summary>
        /// Unlike add on the generic collection, this builds the action from a name and category
        /// and returns it, so the caller gets the new object without a second lookup.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern CCAction add([In, MarshalAs(UnmanagedType.BStr)] string sName, [In, MarshalAs(UnmanagedType.BStr)] string sCategory, [In] bool bFireEvent);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        public virtual extern void remove([In] int nIndex);

        /// <summary>
        /// pItemXML is marshaled as a dispatch interface, not as a VARIANT or a string.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(6)]
        public virtual extern void Insert([MarshalAs(UnmanagedType.IDispatch)] object pItemXML);

        /// <summary>
        /// shift takes both positions at once, unlike the single-index moveUp and moveDown on the
        /// generic collection.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(7)]
        public virtual extern void shift([In] int nFirst, [In] int nSecond);
    }
}
