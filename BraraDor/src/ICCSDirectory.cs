/*
 * Declares a dual COM interface for a directory. Open takes a path and a bSubs flag, and
 * get_FilesEx2 returns a late-bound object of files.
 */
namespace BraraDor {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid("F11B31C9-9207-46A6-9541-CA4FB0C14452")]
    public interface ICCSDirectory {

        [DispId(1)]
        void Open([In, MarshalAs(UnmanagedType.BStr)] string sPath, [In] bool bSubs);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(3)]
        string GetRelativePathTo([In, MarshalAs(UnmanagedType.BStr)] string sPath);
        [DispId(4)]
        void Close();
        [DispId(7)]
        void Refresh();
        /// <summary>
        /// Declared as a method because this COM property takes arguments: a recursion flag plus
        /// include and exclude filter strings.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(12), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        object get_FilesEx2([In] bool bRecursive, [In, MarshalAs(UnmanagedType.BStr)] string sIncludeFilter, [In, MarshalAs(UnmanagedType.BStr)] string sExcludeFilter);
    }
}
