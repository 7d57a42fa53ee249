/*
 * Chooses how DesignWindowClass.OpenFile opens a file, numbered 0 for Text through 3 for Reserved.
 */
namespace BraraDor {
    using System;
    using System.Runtime.InteropServices;

    [Guid("A89B8B12-D5BC-4EC2-9D5D-DFE75D3AB118")]
    public enum FileOpenType {

        ccFileOpenType_Text,
        ccFileOpenType_HTML,
        ccFileOpenType_Diagram,
        ccFileOpenType_Reserved
    }
}
