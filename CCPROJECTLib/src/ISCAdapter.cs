using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CCPROJECTLib {
    /// <summary>
    /// Dual COM interface the host calls on the source-control adapter. Method order and DispIds
    /// must match the type library exactly, because early-bound callers go through the vtable by
    /// slot position and late-bound callers by DispId; reordering or renumbering breaks both.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("AC50344A-AEB1-4881-BD94-CD515B72F7B0")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible)]
    [ComConversionLoss]
    public interface ISCAdapter {
        /// <summary>
        /// SccOpen
        /// </summary>
        /// <param name="pProject">[in] Project root object</param>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        void Initialize([In, MarshalAs(UnmanagedType.IDispatch)] object pProject);

        /// <summary>
        /// Map active toolbar buttons to new objects
        /// </summary>
        /// <param name="pObject">[in] object on which the new state should be based</param>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
        void UpdateState([In, MarshalAs(UnmanagedType.IDispatch)] object pObject);

        /// <summary>
        /// Get a handle to a imagelist with bitmap to be displayed in icon column
        /// </summary>
        /// <returns>HIMAGELIST
        /// must be convertered to .NET object</returns>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
        IntPtr GetStateIcons();

        /// <summary>
        /// Return the project commands
        /// </summary>
        /// <returns>IDispatch 
        /// must be caste into the SCCCmdMgrLib::ISccCommandsCollection</returns>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(4)]
        IntPtr GetCommands();

        /// <summary>
        /// return the column index associate with the state column to which the source-control provider 
        /// attaches its icons.
        /// The value of this property should be a zero-based index to an item in the IStateIcons list 
        /// that a source-control provider returns from a call to IAdapter::GetStateIcons
        /// </summary>
        [DispId(5)]
        int ObjectSCIconIdx {
            // Read-only: no setter is declared, so the host can only query this index, never
            // assign it.
            [MethodImpl(MethodImplOptions.InternalCall), DispId(5)]
            get;                        
        }        
        /// <summary>
        /// [in] Used to setup source control behavior.Execute outside transaction
        /// [in,out] var1 Attribute depending on command
        /// [in,out] var2 Attribute depending on command
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(6)]
        void Exec([In, MarshalAs(UnmanagedType.Interface)] ref ICSourceControlCommand pCommand,
            [In, Out, MarshalAs(UnmanagedType.Struct)] ref object var1,
            [In, Out, MarshalAs(UnmanagedType.Struct)] ref object var2);

        /// <summary>
        /// Refresh states for pObject
        /// pObject the object for refresh if 0 then refresh all states form all opend projects
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(7)]
        void Refresh([In, MarshalAs(UnmanagedType.IDispatch)] object pObject);

        ///<summary>
        ///show CommandOptionsDlg
        ///lCommand the command for that property page should be shown
        ///</summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(8)]
        void ShowCommandOptionsDlg([In] int lCommand);


        ///<summary>
        /// Test the connection and returns a string with result message;
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(9)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string TestConnection([In, MarshalAs(UnmanagedType.BStr)] string bstrUserName,
                              [In, MarshalAs(UnmanagedType.BStr)] string bstrDBPath,
                              [In, MarshalAs(UnmanagedType.BStr)] string bstrProjectPath);

        /// <summary>
        /// SccClose
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(10)]
        void Uninitialize();



        /// <summary>
        /// Return the toolbar commands
        ///</summary>
        ///<returns>ISCCommandsCollection object</returns>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(11)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ISCCommandsCollection GetTBCommands();


        ///<summary>
        /// Gets the tooltip for lIdx
        ///</summary>
        ///<param name="lIdx">index into commands collection</param>
        ///<returns>returns a tooltip string for the column in the project pane. When you pass -1 into the function
        ///the tooltip should be for the adapter itself</returns>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(12)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetObjectSCTooltip([In] int lIdx);

        /// <summary>
        /// Executes the command named by pCommand
        ///
        /// [in] Used to setup source control behavior
        /// [in, out] var1 Attribute depending on command
        /// [in, out] var2 Attribute depending on command
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(13)]
        void ExecCommand([In, MarshalAs(UnmanagedType.BStr)] string pCommand,
            [In, Out, MarshalAs(UnmanagedType.Struct)] ref object var1,
            [In, Out, MarshalAs(UnmanagedType.Struct)] ref object var2);

        /// <summary>
        /// Return the Source Control State of pObject 
        /// </summary>
        /// <param name="pObject">object for querry</param>
        /// <param name="bControlled">If true the Object is under source control</param>
        /// <param name="bCanEdit">If true the object can be modified</param>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(14)]
        void GetObjectState([In, MarshalAs(UnmanagedType.IDispatch)] object pObject,
            [In, Out] ref bool bControlled,
            [In, Out] ref bool bCanEdit);

        ///<summary>
        ///Return commands collection for available menuitems</summary>
        ///<returns>ISCCommandsCollection object</returns>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(15)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ISCCommandsCollection GetMMCommands();

        /// <summary>
        /// Register the Adapter for events.
        /// Raise events IID_ISCCallback::StateChange when the state of source control objects has changed 
        /// and IID_ISCCallback::ExitContext when the application shuts down
        /// </summary>
        ///<param name="pUnk">an implemetation of IUnknown that can be QI'd to IID_ISCCallback</param>
        ///<returns>AdviseCookie</returns>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(16)]
        uint Advise([In, MarshalAs(UnmanagedType.IUnknown)] object pUnk);

        ///<summary>
        /// Revoke AdviseCookie</summary>
        /// <param name="dwCookie">AdviceCookie</param>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(17)]
        void Unadvise([In] uint dwCookie);

        /// <summary>
        /// Returns the column index 
        /// </summary>
        /// <param name="pObject">Object under SC</param>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(18)]
        int GetObjectSCIconIdx([In, MarshalAs(UnmanagedType.IDispatch)] object pObject);


        /// <summary>
        /// Return two states, one for the node and one for the parent of the node.
        /// bState true means node is checked out
        /// bCanModify true means object can be modified (Overridden)
        /// </summary>
        /// <param name="pDisp">Object</param>
        /// <param name="bState">the state of pDisp</param>
        /// <param name="bCanModify">the state of the parent of pObject</param>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(19)]
        void GetAllowModify4Object([In, MarshalAs(UnmanagedType.IDispatch)] object pDisp,
            [In, Out] ref bool bState, [In, Out] ref bool bCanModify);

        /// <summary>
        /// Returns if the control modeless dialog is active and the status shown in the StatusBar .
        /// </summary>
        /// <returns>If the control modeless dialog shown.</returns>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(20)]
        bool QueryStatus([In, MarshalAs(UnmanagedType.IDispatch)] object pObject,
            [In, MarshalAs(UnmanagedType.BStr)] string status);
    }
}
