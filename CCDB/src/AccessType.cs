/*
 * Names column data types by numeric code, kept out of COM; the trailing comments restate the
 * larger codes in hexadecimal.
 */
namespace CCDB
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public enum AccessType
    {
        SMALLINT = 0x2,
        INTEGER = 0x3,
        REAL = 4,
        DOUBLE = 5,
        CURRENCY = 6,
        DATA_TIME = 7,
        BIT = 11, /* 0x0000000B */
        BYTE = 17, /* 0x00000011 */
        GUI = 72, /* 0x00000048 */
        FIX_BINNARY = 128, /* 0x00000080 */
        TEXT = 130, /* 0x00000082 */
    }
}
