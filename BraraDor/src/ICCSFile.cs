/*
 * Declares the dual COM file interface that CCSXMLFileClass implements and that
 * DesignWindowClass.OpenFile returns. Its DispIds match those on CCSXMLFileClass, so late-bound
 * calls resolve to the same methods.
 */
namespace BraraDor {
    using System;
    using System.Runtime.InteropServices;

    [ComImport, Guid("E8CCE5F1-D234-466D-BC87-63E62165F405"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface ICCSFile {

        [DispId(2)]
        void Open([In, MarshalAs(UnmanagedType.BStr)] string sPath);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(6)]
        string GetRelativePathTo([In, MarshalAs(UnmanagedType.BStr)] string sPath);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(7)]
        string GetRelativePathFrom([In, MarshalAs(UnmanagedType.BStr)] string sPath);
        [DispId(10)]
        void Save();
        [DispId(11)]
        void PasteText([In, MarshalAs(UnmanagedType.BStr)] string sText);
        [DispId(22)]
        void Load();
        [DispId(24)]
        void SaveTo([In, MarshalAs(UnmanagedType.BStr)] string bstrPath);
        /// <summary>
        /// The event sink type comes from the CCPROJECTLib namespace, while the class's event
        /// source interface is BraraDor.ICCSFileEvents.
        /// </summary>
        [DispId(25)]
        void SetActiveConnection([In, MarshalAs(UnmanagedType.Interface)] CCPROJECTLib.ICCSFileEvents pConnection);
        /// <summary>
        /// lFrom and lCount are plain ints passed by value, and the inserted text is marshaled as a
        /// BSTR.
        /// </summary>
        [DispId(26)]
        void InsertText([In] int lFrom, [In] int lCount, [In, MarshalAs(UnmanagedType.BStr)] string bstrText);
    }
}
