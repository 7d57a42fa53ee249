/*
 * Wraps a COM coclass whose methods all run through COM interop rather than managed code. Each
 * extern method is bound by its dispatch ID. Paths cross as BSTR strings, and files and the
 * application cross as COM interface pointers.
 */
namespace CCPROJECTLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    /// <summary>
    /// The CoClass CCObjectFilesClass.
    /// </summary>
    [ComImport, Guid("25AE6A37-DB34-4FD4-8909-AA8458C7FB5A"), ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class CCObjectFilesClass : ICCObjectFiles, CCObjectFiles
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x3)]
        public virtual extern ICCSFile GetFile([In, MarshalAs(UnmanagedType.BStr)] string bstrPath);
        
        /// <summary>
        /// The path is converted to a BSTR for the call, and the returned COM interface comes back
        /// to the caller as a managed ICCSFile.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x4)]
        public virtual extern ICCSFile AddFile([In, MarshalAs(UnmanagedType.BStr)] string bstrPath);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x5)]
        public virtual extern void RemoveFile([In, MarshalAs(UnmanagedType.Interface)] ICCSFile pFile);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x7)]
        public virtual extern void Clean();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x8)]
        public virtual extern void CleanUp();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x9)]
        public virtual extern void SetApp([In, MarshalAs(UnmanagedType.Interface)] Application pApp);
        
        /// <summary>
        /// Unlike AddFile, which takes a path and returns a file object, this takes an existing
        /// file object and returns nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0xa)]
        public virtual extern void Add2([In, MarshalAs(UnmanagedType.Interface)] ICCSFile pFile);
    }
}
