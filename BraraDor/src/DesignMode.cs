/*
 * Lists design modes, numbered from 0 for ccDesignMode_None through 5 for ccDesignMode_LiveData.
 */
namespace BraraDor {
    using System;
    using System.Runtime.InteropServices;

    [Guid("12A4A698-0EE1-45BF-846D-8488A71715E3")]
    public enum DesignMode {

        ccDesignMode_None,
        ccDesignMode_Design,
        ccDesignMode_HTML,
        ccDesignMode_Code,
        ccDesignMode_Preview,
        ccDesignMode_LiveData
    }
}
