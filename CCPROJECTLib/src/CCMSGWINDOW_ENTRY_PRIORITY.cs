/*
 * Declares seven COM-visible priority levels with values 0 through 6, listed out of numeric order.
 */
namespace CCPROJECTLib
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Enumeration CCMSGWINDOW_ENTRY_PRIORITY.
    /// </summary>
    [Guid("B05928D3-AF5F-4FB6-BDA4-6F539AAAF74C")]
    public enum CCMSGWINDOW_ENTRY_PRIORITY
    {
        // Fields
        CMWEP_END_OPERATION = 6,
        CMWEP_ERROR = 3,
        CMWEP_FATAL_ERROR = 4,
        CMWEP_INFO = 1,
        /// <summary>
        /// An unassigned field of this type defaults to this zero value.
        /// </summary>
        CMWEP_NONE = 0,
        CMWEP_START_OPERATION = 5,
        CMWEP_WARNING = 2,
    }
}
