/*
 * Gives COM clients a creatable implementation of the change-notification interface; its Change
 * method accepts an object, a name and a class type and ignores them.
 */
namespace CCDB
{
    using System;
    using System.Runtime.InteropServices;

    [Guid("666d77d9-12b6-4838-a1ae-cb399aaf0fd5")]
    [ClassInterface(ClassInterfaceType.None), ProgId("CCDB5.CaptureMessage"), ComVisible(true)]
    public class CaptureMessage : ICaptureMessage
    {
        public CaptureMessage()
        {
        }

        #region ICaptureMessage Members

        public void Change(object pCCObject, string Name, string ClassType)
        {
        }

        #endregion
    }
}
