using System;
using System.Data.Common;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CCDB;
using DataDictionaryTree.Database;

namespace DataDictionaryTree
{
    /// <summary>
    /// Basically a struct used to make code walk then run to read
    /// </summary>
    [ComVisible(false)]
    public static class DdTreeDef
    {
        /// <summary>
        /// Placeholder Text
        /// <remarks>
        /// Currently an easter egg
        /// </remarks>
        /// </summary>
        public const string FakeTreeObject = "Loading...";

        /// <summary>
        /// Sometimes mistakes happen!
        /// </summary>
        public const string Undefined = "undefined";

        /// <summary>
        /// The CCS ccs_connections collection name.
        /// </summary>
        public const string CCS_CONNECTIONS_COLLECTION = "Connections";

        /// <summary>
        /// The CCS ddXMLPath settings property name.
        /// </summary>
        public const string CCS_DD_XML_PROP = "ddXMLPath";
    }

    /// <summary>
    /// The onclick event
    /// </summary>
    [ComVisible(true)]
    [Guid("3AFE8731-3ED2-4859-A363-9EEA886C32A7")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _IOnClickEvent
    {
        /// <summary>
        /// Called when [click item].
        /// </summary>
        [DispId(0x00000001)]
        // ReSharper disable once InconsistentNaming
        void OnClickItem();

        /// <summary>
        /// Fixed DispIds are the contract with the host's late-bound calls. Changing or reusing one
        /// breaks event dispatch.
        /// </summary>
        [DispId(0x00000002)]
        // ReSharper disable once InconsistentNaming
        void AllDDTabsClosed();

        /// <summary>
        /// New members need a DispId that is not already in use in this interface.
        /// </summary>
        [DispId(0x00000003)]
        // ReSharper disable once InconsistentNaming
        void ResizeTree();
    }
}
