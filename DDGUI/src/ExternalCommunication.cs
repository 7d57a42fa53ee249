/*
 * Declares the shared types used between the GUI and its host: an entry kind enum, plain value
 * structs, a connection state flag set and many delegate types for callbacks and events. Most
 * delegates identify a database object by an access path, a list of names from the top of the tree
 * down. The file has no logic; it fixes only the shape of the calls that other code uses. All
 * types are hidden from COM except UpdateOMEventHandler, which has no ComVisible attribute.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace DD.GUI
{
    [ComVisible(false)]
    public enum BaseEntryType
    {
        btCatalog,
        btSchema,
        btBase,
        btTable,
        btField
    }

    /// <summary>
    /// No StructLayout attribute is given, so these structs use C#'s default sequential layout,
    /// with fields in the order declared.
    /// </summary>
    [ComVisible(false)]
    public struct POINT
    {
        public long x;
        public long y;
    }

    [ComVisible(false)]
    public struct RECT
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;
    }

    [ComVisible(false)]
    public struct MSG
    {
        public IntPtr hwnd;
        public uint message;
        public POINT pt;
        public uint time;
        public IntPtr lParam;
        public IntPtr wParam;
    }

    [ComVisible(false)]
    public struct CWPSTRUCT
    {
        public uint message;
        public IntPtr hwnd;
        public IntPtr lParam;
        public IntPtr wParam;
    }

    [ComVisible(false)]
    public struct GUITHREADINFO
    {
        public uint cbSize;
        public uint flags;
        public IntPtr hwndActive;
        public IntPtr hwndFocus;
        public IntPtr hwndCapture;
        public IntPtr hwndMenuOwner;
        public IntPtr hwndMoveSize;
        public IntPtr hwndCaret;
        public RECT rcCaret;
    }

    /// <summary>
    /// Takes the access path of a parent entry and returns the names of its children.
    /// </summary>
    [ComVisible(false)]
    public delegate List<string> GetChildEntriesList(List<string> accessPath);
    /// <summary>
    /// Takes an extra base name beside the access path and returns the properties as name-value
    /// pairs.
    /// </summary>
    [ComVisible(false)]
    public delegate Dictionary<string, string> GetEntryProperties(List<string> accessPath, String baseName);
    [ComVisible(false)]
    public delegate bool IsTableLoaded(List<string> accessPath);
    [ComVisible(false)]
    public delegate void RetValVoidListStringParams(List<string> accessPath, String newName);
    [ComVisible(false)]
    public delegate void RetValVoidListString2Params(List<string> accessPath, String newName, String baseName);
    [ComVisible(false)]
    public delegate void RetValVoidListParam(List<string> accessPath);
    [ComVisible(false)]
    public delegate void OnOpenItem(List<string> accessPath, Boolean force);

    /// <summary>
    /// The allItems flag is passed through to the handler, which decides what it changes.
    /// </summary>
    [ComVisible(false)]
    public delegate List<string> GetFKInfoDel(List<string> tableAccessPath, string fieldName, bool allItems);
    [ComVisible(false)]
    public delegate List<ForeignKeyInfo> GetOpenedFK();
    [ComVisible(false)]
    public delegate bool IsTableOpenedInViewer(List<string> accessPath);

    [ComVisible(false)]
    public delegate List<TableInfo> GetTablesList(bool filter);
    [ComVisible(false)]
    public delegate List<string> GetTablePath(string tableName, string schemaName);

    [ComVisible(false)]
    public delegate void OnChangeRelation(Relation newRelation);
    [ComVisible(false)]
    public delegate void OnClickRelation(Relation joinLink);
    [ComVisible(false)]
    public delegate void OnAddRelation(Relation newRelation, Boolean force);

    [ComVisible(false)]
    public delegate void OnCloseProject(Boolean closeProject);
    [ComVisible(false)]
    public delegate void OnRefreshEvent();
    [ComVisible(false)]
    public delegate void RefreshTreeHandler();

    /// <summary>
    /// Returns the form that the handler opens for the given access path.
    /// </summary>
    [ComVisible(false)]
    public delegate System.Windows.Forms.Form OpenVQBHandler(List<string> accessPath);

    [ComVisible(false)]
    public delegate void ViewDataHandler();
    [ComVisible(false)]
    public delegate void ScrolledHandler();

    [ComVisible(false)]
    public delegate void OnDataWindowClose(object sender);
    [ComVisible(false)]
    public delegate void OnDDTabSwitched(Boolean isActive);

    [ComVisible(false)]
    public delegate Object RetValObject();
    [ComVisible(false)]
    public delegate void VoidCall();

    [ComVisible(false)]
    public delegate void OnQueryXMLChangedGlobalHandler(List<List<string>> accessPaths);

    [ComVisible(false)]
    public delegate void OnVQBModeChangedHandler(Boolean newValue);

    [ComVisible(false)]
    public delegate void NewTabVQBClickedHandler(int direction);

    [ComVisible(false)]
    public delegate void OnVQBEditModeChangedHandler(int newValue);

    /// <summary>
    /// Carries two flags beside the sender and path; the parameter name forse is kept as written.
    /// </summary>
    [ComVisible(false)]
    public delegate void OnSelectedItemChaged(object sender, List<string> accessPath, bool forse, bool byKey);

    [ComVisible(false)]
    public delegate String OnGetFileName();

    [ComVisible(false)]
    public delegate bool CanCloseCurrentTab();

    [ComVisible(false)]
    public interface ITabProperty
    {
        void ActivateControlOnTab();
        int PropertyGridHWND { get; }
    }

    /// <summary>
    /// Unlike its neighbours, this delegate has no ComVisible(false), so its COM visibility follows
    /// the assembly's default setting.
    /// </summary>
    public delegate void UpdateOMEventHandler(object sender, UpdateOMEventArgs a);
    [ComVisible(false)]
    public delegate void DbObjectEventHandler(object sender, DbObjectEventArgs a);

    [ComVisible(false)]
    public delegate Boolean VoidParamBoolRetVal();
    [ComVisible(false)]
    public delegate Boolean RetValBoolParamString(String baseName);
    [ComVisible(false)]
    public delegate String RetValStringParamString(String baseName, String name, Boolean flag);
    [ComVisible(false)]
    public delegate String RetValStringStringParam(String paramStr);
    [ComVisible(false)]
    public delegate void RetValVoidStringParam(String paramStr);
    [ComVisible(false)]
    public delegate void RetValVoidString2Param(String paramStr, String paramStr2);

    /// <summary>
    /// Reports one changed property as a name and value, with the entry's access path and a base
    /// name.
    /// </summary>
    [ComVisible(false)]
    public delegate void OnAttributeChanged(List<string> accessPath, string strPropertyName, string strPropertyValue, string baseName);

    [Serializable]
    [ComVisible(false)]
    [FlagsAttribute]
    public enum ConnectionState
    {
        CLOSED = 0,
        OPEN = 1,
        CONNECTING = 2,
        EXECUTING = 4,
        FETCHING = 8, 
        BROKEN = 16
    }

    /// <summary>
    /// Its shape is an int code and two pointer-sized values, returning a pointer-sized result.
    /// </summary>
    [ComVisible(false)]
    public delegate IntPtr LowLevelKeyboardProc(int nCode, IntPtr wParam, IntPtr lParam);
}
