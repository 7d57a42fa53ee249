/*
 * Declares a creatable COM class whose methods have no managed body: the runtime forwards each
 * extern call to the COM object registered under the Guid. Its members and DispIds repeat those of
 * ICCSFile, so a call through the class or through the interface reaches the same native method.
 * Its events are raised through the BraraDor.ICCSFileEvents source interface.
 */
namespace BraraDor {
    using System;
    using System.Runtime.InteropServices;

    [ComImport, ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate), Guid("122F4BE9-A0F3-42F5-8F13-F568BE1A05D0"), ComSourceInterfaces("BraraDor.ICCSFileEvents\0\0")]
    public partial class CCSXMLFileClass : ICCSFile, CCSXMLFile, ICCSFileEvents_Event {

        [DispId(2)]
        public virtual extern void Open([In, MarshalAs(UnmanagedType.BStr)] string sPath);
        /// <summary>
        /// This BStr return marshaling applies to GetRelativePathTo below, since a C# attribute
        /// attaches to the next member even across a blank line.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]

        [DispId(6)]
        public virtual extern string GetRelativePathTo([In, MarshalAs(UnmanagedType.BStr)] string sPath);
        [return: MarshalAs(UnmanagedType.BStr)]

        [DispId(7)]
        public virtual extern string GetRelativePathFrom([In, MarshalAs(UnmanagedType.BStr)] string sPath);

        [DispId(10)]
        public virtual extern void Save();

        [DispId(11)]
        public virtual extern void PasteText([In, MarshalAs(UnmanagedType.BStr)] string sText);

        [DispId(22)]
        public virtual extern void Load();

        [DispId(24)]
        public virtual extern void SaveTo([In, MarshalAs(UnmanagedType.BStr)] string bstrPath);

        [DispId(25)]
        public virtual extern void SetActiveConnection([In, MarshalAs(UnmanagedType.Interface)] CCPROJECTLib.ICCSFileEvents pConnection);

        [DispId(26)]
        public virtual extern void InsertText([In] int lFrom, [In] int lCount, [In, MarshalAs(UnmanagedType.BStr)] string bstrText);
    }
}
