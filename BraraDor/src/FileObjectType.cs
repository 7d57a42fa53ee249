/*
 * Names file content kinds, numbered 0 for Undefined through 3 for Unicode.
 */
namespace BraraDor {
    using System;
    using System.Runtime.InteropServices;

    [Guid("7F7B71A7-62FA-4E54-9E3D-833061BDA374")]
    public enum FileObjectType {

        ccFileObjectType_Undefined,
        ccFileObjectType_Text,
        ccFileObjectType_Binary,
        ccFileObjectType_Unicode
    }
}
