using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CCPROJECTLib {
    /// <summary>
    /// Commands returned by GetTBCommands and GetMMCommands. Valid indexes run from 0 to Count - 1,
    /// and Count of zero means an empty collection.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("1DABE6AE-5C88-4260-B9E3-BD36A1E80184")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible)]
    public interface ISCCommandsCollection {
        ///<summary>
        /// Number of commands in the collection
        ///</summary>
        [DispId(1)]
        int Count {
            // Only a getter is declared, so the collection size is fixed from the caller's side.
            [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
            get;
        }
		
        /// <summary>
        /// Get item based on index
        /// </summary>
        /// <param name="lItem">Index (zero based) </param>
        /// <returns>ICSourceControlCommand for item</returns>
        [DispId(2)]
        ICSourceControlCommand this[[In] int lItem] {
            // Zero-based indexer over the commands. Reading at Count or above has no defined
            // result in this interface.
            [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// If the control wants cleanup deconstruction before the destructor is called
        ///</summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
        void CleanUp();

    }
}
