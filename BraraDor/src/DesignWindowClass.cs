/*
 * Wraps a creatable COM design window that opens files and edits their text, raising events
 * through the _IDesignWindowEvents source interface. OpenFile returns an ICCSFile for the path,
 * and that file can then be loaded, saved or edited through the interface. CloseFile takes a file
 * back as a late-bound IDispatch object. The positioning and selection calls take that object plus
 * a line and positions, while ReplaceSelectionInText takes only the replacement text.
 */
namespace BraraDor {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate), Guid("51A0C3B0-7EDA-46C4-ADD9-20C4F8AADCB7"), ComSourceInterfaces("BraraDor._IDesignWindowEvents\0\0")]
    public partial class DesignWindowClass : CCPROJECTLib.IDesignWindow, DesignWindow, _IDesignWindowEvents_Event {

        [DispId(2)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern ICCSFile OpenFile([In, MarshalAs(UnmanagedType.BStr)] string sPath, [In] FileOpenType nType, [In, MarshalAs(UnmanagedType.BStr)] string sHilight);

        [DispId(3)]
        public virtual extern void CloseFile([In, MarshalAs(UnmanagedType.IDispatch)] object pFile);

        [DispId(4)]
        public virtual extern bool IsFileOpened([In, MarshalAs(UnmanagedType.BStr)] string sPath);

        [DispId(5)]
        public virtual extern void PasteText([In, MarshalAs(UnmanagedType.BStr)] string sText);

        [DispId(7)]
        public virtual extern void Initialize([In, MarshalAs(UnmanagedType.IDispatch)] object pApp);

        [DispId(8)]
        public virtual extern void CleanUp();

        [DispId(11)]
        public virtual extern void SetPositionInText([In, MarshalAs(UnmanagedType.IDispatch)] object pDisp, [In] int nLine, [In] int nPosition);

        [DispId(12)]
        public virtual extern void SetSelectionInText([In, MarshalAs(UnmanagedType.IDispatch)] object pDisp, [In] int nLine, [In] int nStartPos, [In] int nEndPos);

        [DispId(13)]
        public virtual extern void ReplaceSelectionInText([In, MarshalAs(UnmanagedType.BStr)] string sReplaceWith);

        [DispId(14)]
        public virtual extern void Refresh([In, MarshalAs(UnmanagedType.IDispatch)] object pObject);

        [DispId(0x10)]
        public virtual extern void Activate();

        /// <summary>
        /// Passes and returns values as VARIANTs (UnmanagedType.Struct). varIn1 is passed by ref,
        /// so the COM side can change the caller's value.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(0x11)]
        public virtual extern object ExecCommand([In] int CMDID, [In, MarshalAs(UnmanagedType.Struct)] ref object varIn1);

        /// <summary>
        /// An indexed property getter declared as a method, because it takes the object to test as
        /// its argument.
        /// </summary>
        [DispId(0x12), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool get_IsObjectOpened([In, MarshalAs(UnmanagedType.IDispatch)] object pDisp);
    }
}
