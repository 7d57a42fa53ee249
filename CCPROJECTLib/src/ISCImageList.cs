/*
 * Declares a dual COM interface that exposes an image list: Count gives the number of entries and
 * the indexer returns the entry at an index as a raw icon handle.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CCPROJECTLib {
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("AB3D88FA-3CCE-4323-A1DF-7DB194F5672D")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible)]
    [ComConversionLoss]
    public interface ISCImageList {
        [DispId(1)]
        int Count {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
            get;
        }

        /// <summary>
        /// The value stays an unconverted IntPtr; the alias only records its COM type name.
        /// </summary>
        [DispId(2)]
        [ComAliasName("CCPROJECTLib.wireHICON")]
        IntPtr this[[In] int lIdx] {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
            [return: ComAliasName("CCPROJECTLib.wireHICON")]
            get;
        }

    }
}
