/*
 * Declares two COM interfaces through which managed code manages a set of files held by a COM
 * object: look up, add and remove file objects by path or reference, clear the set, and attach an
 * application object. Both are imports, so no managed code implements them. Calls pass through the
 * runtime to the COM object, with strings marshaled as BSTR and file objects as interface
 * pointers. ICCObjectFiles carries dispatch IDs for late-bound callers, while ICCObjectFilesInt
 * offers an add that hands the file back through a by-reference parameter.
 */
namespace CCPROJECTLib {
    
    
    /// <summary>
    /// As a ComImport interface, its GUID must match the one the COM object exposes, and its member
    /// order must match the native slot order. Reordering or inserting members makes calls land on
    /// the wrong native method.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))]
    [System.Runtime.InteropServices.GuidAttribute("003C2064-9F48-4476-844F-863E9EBC7539")]
    public interface ICCObjectFiles {
        
        /// <summary>
        /// The path goes in as a BSTR, and the result comes back as an interface pointer wrapped
        /// for managed use. A failing HRESULT from the COM side surfaces as an exception rather
        /// than a null return.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        ICCSFile GetFile([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrPath);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        ICCSFile AddFile([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrPath);
        
        /// <summary>
        /// Identifies the file by its interface pointer, not by path.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        void RemoveFile([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] ICCSFile pFile);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        void Clean();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        void CleanUp();
        
        /// <summary>
        /// Late-bound callers find each member by its DispId number, so changing a DispId breaks
        /// them even if the name stays the same.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(9)]
        void SetApp([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] Application pApp);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(10)]
        void Add2([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] ICCSFile pFile);
    }
    
    /// <summary>
    /// Imported under its own GUID, separate from ICCObjectFiles. Casting a COM object to this
    /// interface succeeds only if that object exposes it.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("918D5B99-D6FC-4274-B79E-1C1CB3818570")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(((short)(1)))]
    public interface ICCObjectFilesInt {
        
        /// <summary>
        /// Unlike the other AddFile, this one returns the new file object through ppFile. The
        /// parameter is marked both in and out, so the caller's current value is also marshaled in
        /// before it is replaced.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void AddFile([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrPath, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] ref ICCSFile ppFile);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void RemoveFile([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] ICCSFile pFile);
    }
}
