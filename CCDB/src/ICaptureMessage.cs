/*
 * Declares a dual COM interface with one Change method taking an IDispatch object plus a name and
 * a class type.
 */
namespace CCDB
{
    using System;
    using System.Runtime.InteropServices;

    [Guid("c08c4508-db54-4250-bee2-229907b36758")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ICaptureMessage
    {
        [DispId(1)]
        void Change([In, Out, MarshalAs(UnmanagedType.IDispatch)] object pCCObject, string Name, string ClassType);
    }
}
