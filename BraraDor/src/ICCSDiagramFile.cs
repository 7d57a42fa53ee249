/*
 * Declares an IUnknown-only interface, so it has no late binding, for reading and replacing a
 * file's diagram as an IDispatch object; GetDiagram returns it through an out parameter.
 */
namespace BraraDor {
    using System;
    using System.Runtime.InteropServices;

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("CA3BB873-E54E-49C9-8F06-208459B0EA88")]
    public interface ICCSDiagramFile {
        void GetDiagram([MarshalAs(UnmanagedType.IDispatch)] out object ppDiagram);
        void SetDiagram([In, MarshalAs(UnmanagedType.IDispatch)] object pDiagram);
    }
}
