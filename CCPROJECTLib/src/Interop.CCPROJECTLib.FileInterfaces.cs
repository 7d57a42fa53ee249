/*
 * Declares the managed views of a native COM component's directory, open-file, file-collection,
 * theme and template objects, so .NET code can call them through runtime callable wrappers. A
 * directory object hands out folder and file collections, a file collection looks files up by
 * index or path and closes them, and each file object can be given an event sink through
 * SetActiveConnection whose callbacks all receive that file. None of these members has a managed
 * body: the runtime forwards every call to the native object, and strings cross as BSTRs.
 * Declaration order fixes the vtable slot each member uses, so members must not be reordered,
 * inserted or removed unless the native interface changes the same way.
 */
namespace CCPROJECTLib
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// With no InterfaceType attribute, a ComImport interface is treated as dual. Early-bound .NET
    /// calls therefore go through the vtable in declaration order, and late-bound callers reach the
    /// same members through the DispId values.
    /// </summary>
    [ComImport, Guid("F11B31C9-9207-46A6-9541-CA4FB0C14452"), TypeLibType((short) 0x1040)]
    public interface ICCSDirectory
    {
        /// <summary>
        /// Both arguments go straight to the native object. bSubs is marshaled with COM's default
        /// bool form, VARIANT_BOOL, so a managed true arrives as -1 rather than 1.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)]
        void Open([In, MarshalAs(UnmanagedType.BStr)] string sPath, [In] bool bSubs);
        [DispId(2)]
        string Path { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(3)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetRelativePathTo([In, MarshalAs(UnmanagedType.BStr)] string sPath);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(4)]
        void close();
        /// <summary>
        /// The collection comes back as a typed interface pointer, so the caller can use it
        /// directly without casting from a plain object.
        /// </summary>
        [DispId(5)]
        ICCElementCollection Folders { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(5)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(6)]
        ICCElementCollection Files { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(6)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(7)]
        void Refresh();
        [DispId(8)]
        string Name { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(8)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(9)]
        int Icon { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(9)] get; }
        /// <summary>
        /// The value is marshaled as IDispatch. Any object assigned here must therefore be
        /// exposable to COM through IDispatch, and what comes back is only an object that callers
        /// cast themselves.
        /// </summary>
        [DispId(10)]
        object Application { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(10)] [return: MarshalAs(UnmanagedType.IDispatch)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(10)] [param: In, MarshalAs(UnmanagedType.IDispatch)] set; }
        /// <summary>
        /// C# sees this as a three-argument indexer, used as dir[true, include, exclude].
        /// IndexerName makes the emitted property FilesEx instead of Item, so the name matches the
        /// native member at DispId 11.
        /// </summary>
        [DispId(11), IndexerName("FilesEx")]
        ICCElementCollection this[[In] bool bRecursive, [In, MarshalAs(UnmanagedType.BStr)] string sIncludeFilter, [In, MarshalAs(UnmanagedType.BStr)] string sExcludeFilter] { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(11)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        /// <summary>
        /// Takes the same three inputs as FilesEx, but the result is typed only as IDispatch.
        /// Callers must cast the returned object themselves, whereas FilesEx already yields
        /// ICCElementCollection.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(12)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object get_FilesEx2([In] bool bRecursive, [In, MarshalAs(UnmanagedType.BStr)] string sIncludeFilter, [In, MarshalAs(UnmanagedType.BStr)] string sExcludeFilter);
    }

    /// <summary>
    /// File object interface, dual like ICCSDirectory. It carries both path queries and editing
    /// members such as PasteText, InsertText, TemplateContent and SelectedText. Those names line up
    /// with the callbacks in ICCSFileEvents.
    /// </summary>
    [ComImport, Guid("E8CCE5F1-D234-466D-BC87-63E62165F405"), TypeLibType((short) 0x1040)]
    public interface ICCSFile
    {
        [DispId(1)]
        string Path { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2)]
        void Open([In, MarshalAs(UnmanagedType.BStr)] string sPath);
        [DispId(3)]
        string Name { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(3)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(4)]
        string Extension { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(4)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(5)]
        int Icon { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(5)] get; }
        /// <summary>
        /// Both path helpers take and return BSTRs. A null managed string is passed as a null BSTR,
        /// and the native object alone decides what relative form comes back.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(6)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetRelativePathTo([In, MarshalAs(UnmanagedType.BStr)] string sPath);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(7)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetRelativePathFrom([In, MarshalAs(UnmanagedType.BStr)] string sPath);
        [DispId(8)]
        string Hilight { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(8)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(8)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// Read-write flag. The setter lets managed code mark the file changed or unchanged, next
        /// to Save, SaveTo and Load.
        /// </summary>
        [DispId(9)]
        bool Dirty { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(9)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(9)] [param: In] set; }
        [DispId(10), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Save();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(11)]
        void PasteText([In, MarshalAs(UnmanagedType.BStr)] string sText);
        [DispId(12)]
        DesignMode DesignMode { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(12)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(12)] [param: In] set; }
        [DispId(13)]
        string TemplateContent { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(13)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(13)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(14)]
        string SelectedText { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(14)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(14)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// DispIds from here on are written in hex. For example 0x10 is 16, 0x11 is 17 and 0x13 is
        /// 19. Late-bound callers must use these decimal values.
        /// </summary>
        [DispId(0x10)]
        FileOpenType OpenType { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x10)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x10)] [param: In] set; }
        [DispId(0x11)]
        object Application { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x11)] [return: MarshalAs(UnmanagedType.IDispatch)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x11)] [param: In, MarshalAs(UnmanagedType.IDispatch)] set; }
        [DispId(0x12)]
        object CCObject { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x12)] [return: MarshalAs(UnmanagedType.IDispatch)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x12)] [param: In, MarshalAs(UnmanagedType.IDispatch)] set; }
        [DispId(0x13)]
        string Encoding { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x13)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x13)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// DispId(20) is decimal and equals 0x14. It therefore sits between Encoding at 0x13 (19)
        /// and ModifiedExternally at 0x15 (21).
        /// </summary>
        [DispId(20)]
        bool CanClose { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(20)] get; }
        [DispId(0x15)]
        bool ModifiedExternally { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x15)] get; }
        [DispId(0x16), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Load();
        [DispId(0x17)]
        bool Exists { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x17)] get; }
        [DispId(0x18), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SaveTo([In, MarshalAs(UnmanagedType.BStr)] string bstrPath);
        /// <summary>
        /// The sink is passed by ref. Whatever interface pointer the native side leaves in the
        /// argument is written back into the caller's variable when the call returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x19)]
        void SetActiveConnection([In, MarshalAs(UnmanagedType.Interface)] ref ICCSFileEvents pConnection);
        /// <summary>
        /// lFrom and lCount are plain 32-bit integers passed unchanged. Their meaning as positions
        /// or lengths is decided entirely by the native object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x1a)]
        void InsertText([In] int lFrom, [In] int lCount, [In, MarshalAs(UnmanagedType.BStr)] string bstrText);
        [DispId(0x1b)]
        FileObjectType Type { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x1b)] get; }
    }

    /// <summary>
    /// Declared IUnknown-only, so there are no DispIds and only the order of these methods maps
    /// them to native vtable slots. A managed class implementing this interface can be handed to
    /// ICCSFile.SetActiveConnection. Every method takes the affected ICCSFile as its first
    /// argument.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("A08AA214-1D34-41D9-9A41-E9747D7142BB")]
    public interface ICCSFileEvents
    {
        /// <summary>
        /// OnSaveFile and OnInsertText are the only members here without PreserveSig. Their native
        /// signatures return an HRESULT that the runtime translates to and from exceptions.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void OnSaveFile([In, MarshalAs(UnmanagedType.Interface)] ICCSFile pFile);
        /// <summary>
        /// With PreserveSig, the native method's own return value is the bool, read as a
        /// VARIANT_BOOL rather than as an HRESULT. No exception is raised from a status code.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool IsDirty([In, MarshalAs(UnmanagedType.Interface)] ICCSFile pFile);
        /// <summary>
        /// Returns a bool directly under PreserveSig like IsDirty, with the pasted text passed in
        /// as a BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool OnPasteText([In, MarshalAs(UnmanagedType.Interface)] ICCSFile pFile, [In, MarshalAs(UnmanagedType.BStr)] string sText);
        /// <summary>
        /// The text comes back through an out BSTR. The interop marshaller turns it into a managed
        /// string and releases the native buffer.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetTemplateContent([In, MarshalAs(UnmanagedType.Interface)] ICCSFile pFile, [MarshalAs(UnmanagedType.BStr)] out string sText);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetSelectedText([In, MarshalAs(UnmanagedType.Interface)] ICCSFile pFile, [MarshalAs(UnmanagedType.BStr)] out string sText);
        /// <summary>
        /// Setter counterpart of GetTemplateContent. The text travels inward as a BSTR next to the
        /// file it concerns.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SetTemplateContent([In, MarshalAs(UnmanagedType.Interface)] ICCSFile pFile, [In, MarshalAs(UnmanagedType.BStr)] string sText);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SetSelectedText([In, MarshalAs(UnmanagedType.Interface)] ICCSFile pFile, [In, MarshalAs(UnmanagedType.BStr)] string sText);
        /// <summary>
        /// Receives the file together with its new path as a BSTR, the callback matching a path
        /// change on an ICCSFile.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void OnPathChanged([In, MarshalAs(UnmanagedType.Interface)] ICCSFile pFile, [In, MarshalAs(UnmanagedType.BStr)] string sPath);
        /// <summary>
        /// The answer comes through an out bool rather than a return value. ICCSFile exposes a
        /// read-only CanClose property under the same name.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void CanClose([In, MarshalAs(UnmanagedType.Interface)] ICCSFile pFile, out bool pbRes);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void OnInsertText([In, MarshalAs(UnmanagedType.Interface)] ICCSFile pFile, [In] int lFrom, [In] int lCount, [In, MarshalAs(UnmanagedType.BStr)] string bstrText);
    }

    /// <summary>
    /// Dual collection of file objects. Files can be reached by integer index together with Count,
    /// or by path through GetFile. CloseFile, ChangePath and IsFileInCollection work on the same
    /// collection.
    /// </summary>
    [ComImport, TypeLibType((short) 0x1040), Guid("457D36FF-5E90-4B66-BDFE-555FB05EC68A")]
    public interface ICCSFiles
    {
        [DispId(1)]
        ICCSFile this[[In] int nIndex] { [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(2)]
        int Count { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2)] get; }
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ICCSFile GetFile([In, MarshalAs(UnmanagedType.BStr)] string bstrPath);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(4)]
        void CloseFile([In, MarshalAs(UnmanagedType.Interface)] ICCSFile pFile);
        /// <summary>
        /// The argument is marshaled as IDispatch, the same form as the Application properties on
        /// the file and directory interfaces.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(5)]
        void Initialize([In, MarshalAs(UnmanagedType.IDispatch)] object pDisp);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(6)]
        void CleanUp();
        /// <summary>
        /// Both paths pass through as BSTRs, old path first and new path second. Swapping the
        /// arguments would rename in the wrong direction.
        /// </summary>
        [DispId(7), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void ChangePath([In, MarshalAs(UnmanagedType.BStr)] string bstrOldPath, [In, MarshalAs(UnmanagedType.BStr)] string bstrNewPath);
        /// <summary>
        /// The result arrives through an out bool while the HRESULT is still checked. A native
        /// failure therefore throws a COMException instead of reporting false.
        /// </summary>
        [DispId(8), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void IsFileInCollection([In, MarshalAs(UnmanagedType.BStr)] string bstrPath, out bool bRes);
    }

    /// <summary>
    /// Exposes only Refresh, at DispId 3. Late-bound callers must use that id for it.
    /// </summary>
    [ComImport, Guid("BAE730AA-BE66-45AF-A3A9-95C0F7157595"), TypeLibType((short) 0x1040)]
    public interface ICCSThemeVariations
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(3)]
        void Refresh();
    }

    /// <summary>
    /// Exposes only Refresh, here at DispId 4. Late-bound callers must use that id for it.
    /// </summary>
    [ComImport, Guid("5B4F4D6A-25D6-4862-8FD7-CB23808A5DDF"), TypeLibType((short) 0x1040)]
    public interface ICCSThemes
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(4)]
        void Refresh();
    }

    /// <summary>
    /// Template access by name. getProperty returns a single BSTR value, while getCollection
    /// returns a typed IPropertySetCollection pointer that needs no cast.
    /// </summary>
    [ComImport, TypeLibType((short) 0x1040), Guid("E11DAEF7-AC57-40E0-BBF1-16401918C7CF")]
    public interface ICCTemplate
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(4)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string getProperty([In, MarshalAs(UnmanagedType.BStr)] string propertyName);
        [DispId(5), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IPropertySetCollection getCollection([In, MarshalAs(UnmanagedType.BStr)] string collectionName);
    }
}
