/*
 * Declares the COM scripting surface of the data dictionary component, and gives every member of
 * its main interface a fixed DispId. COM clients subscribe to notifications through paired
 * add_/remove_ methods and exchange callbacks through read-write delegate-typed properties. They
 * drive loading, saving, refreshing, import and export through plain methods. RefreshTree has an
 * Async variant and an IsBusy flag, and a separate dispatch-only events interface declares
 * RefreshTreeCompleted with AsyncCompletedEventArgs. A UI enum for drawing join lines closes the
 * file.
 */
using System;

using CCDB;
using System.Xml;
using System.Runtime.InteropServices;


using CCVQBLib;

namespace DD.GUI
{
	#region Scripting components definitions
    #region IDDControl definition
    /// <summary>
    /// The fixed Guid keeps the interface identity stable for COM clients. With no InterfaceType
    /// attribute the interface takes the default dual layout, so both vtable and IDispatch callers
    /// reach the members below.
    /// </summary>
    [Guid("4F41B1B8-A13D-3183-87B6-046D05589058")]
    public interface _COblectModelWrapper
    {

		/// <summary>
		/// Late-bound callers invoke members by their DispId numbers, so changing or reusing one
		/// breaks existing scripts even when the name stays the same. Declaring GetType here is
		/// satisfied by the inherited Object.GetType of any implementing class.
		/// </summary>
		[DispId(1610743811)]
		Type GetType();
		
		/// <summary>
		/// Events are exposed as explicit add_/remove_ accessor methods, and each pair shares one
		/// delegate type. A COM client subscribes by passing a delegate to add_X and detaches
		/// through the matching remove_X. Several events share a delegate type, such as VoidCall or
		/// RetValVoidListParam, so the type alone does not tell which event a handler was wired to.
		/// </summary>
		[DispId(1610743812)]
		void add_AddNewRelation(OnAddRelation value);
		
		[DispId(1610743813)]
		void remove_AddNewRelation(OnAddRelation value);
		
		[DispId(1610743814)]
		void add_RemoveRelation(RetValVoidStringParam value);
		
		[DispId(1610743815)]
		void remove_RemoveRelation(RetValVoidStringParam value);
		
		[DispId(1610743816)]
		void add_ChangeRelation(OnChangeRelation value);
		
		[DispId(1610743817)]
		void remove_ChangeRelation(OnChangeRelation value);
		
		/// <summary>
		///	Remove join info from IO if exists with selected ID and base name
		/// </summary>
		[DispId(1610743818)]
		void RemoveJoin(string relationID, string baseName);
		
		/// <summary>
		///	Run event AddNewRelation
		/// </summary>
		[DispId(1610743819)]
		string AddRelation(Relation newRelation);
		
		/// <summary>
		///	Run event AddNewRelation
		/// </summary>
		[DispId(1610743820)]
		string AddRelation(Relation newRelation, bool modify);
		
		/// <summary>
		///	Run event AddNewRelation
		/// </summary>
		[DispId(1610743821)]
		string AddRelation(Relation newRelation, bool modify, bool force);

		/// <summary>
		/// COM dispatch has no overloading, so each AddRelation overload above has its own DispId.
		/// Save, NormaliseName, SelectBase, SetDDChanges and ResetRelation below follow the same
		/// rule.
		/// </summary>
		[DispId(1610743824)]
		string GetNewRelationName();
		
		[DispId(1610743825)]
		void ChangeJoin(Relation relationNew, bool force);
		
		[DispId(1610743826)]
		bool IsRelationExist();
		
		/// <summary>
		/// Both the argument and the result are marshaled as SAFEARRAYs of BSTR, so COM callers
		/// pass a string array and receive one back. A managed caller sees both as System.Array
		/// rather than string[].
		/// </summary>
		[DispId(1610743827)]
		[return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_BSTR)]
		Array GetExistRelations([MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_BSTR)] Array inAccessList);
		
		[DispId(1610743828)]
		void add_FieldNameChanged(RetValVoidListStringParams value);
		
		[DispId(1610743829)]
		void remove_FieldNameChanged(RetValVoidListStringParams value);
		
		[DispId(1610743830)]
		void add_AddEntry(RetValVoidListString2Params value);
		
		[DispId(1610743831)]
		void remove_AddEntry(RetValVoidListString2Params value);
		
		[DispId(1610743832)]
		void add_AttributeChanged(OnAttributeChanged value);
		
		[DispId(1610743833)]
		void remove_AttributeChanged(OnAttributeChanged value);
		
		[DispId(1610743834)]
		void add_CloseProject(OnCloseProject value);
		
		[DispId(1610743835)]
		void remove_CloseProject(OnCloseProject value);
		
		[DispId(1610743836)]
		void add_OpenItem(OnOpenItem value);
		
		[DispId(1610743837)]
		void remove_OpenItem(OnOpenItem value);
		
		[DispId(1610743838)]
		void add_RedrawForms(RetValVoidString2Param value);
		
		[DispId(1610743839)]
		void remove_RedrawForms(RetValVoidString2Param value);
		
		[DispId(1610743840)]
		void add_SelectedItemChanged(OnSelectedItemChaged value);
		
		[DispId(1610743841)]
		void remove_SelectedItemChanged(OnSelectedItemChaged value);
		
		[DispId(1610743842)]
		void add_TableLoaded(RetValVoidListParam value);
		
		[DispId(1610743843)]
		void remove_TableLoaded(RetValVoidListParam value);
		
		[DispId(1610743844)]
		void add_TableRequired(RetValVoidListParam value);
		
		[DispId(1610743845)]
		void remove_TableRequired(RetValVoidListParam value);
		
		[DispId(1610743846)]
		void add_BaseModified(VoidCall value);
		
		[DispId(1610743847)]
		void remove_BaseModified(VoidCall value);
		
		[DispId(1610743848)]
		void add_TabSwitched(OnDDTabSwitched value);
		
		[DispId(1610743849)]
		void remove_TabSwitched(OnDDTabSwitched value);
		
		[DispId(1610743850)]
		void add_SaveClick(VoidCall value);
		
		[DispId(1610743851)]
		void remove_SaveClick(VoidCall value);
		
		[DispId(1610743852)]
		void add_OriginNameChanged(RetValVoidListParam value);
		
		[DispId(1610743853)]
		void remove_OriginNameChanged(RetValVoidListParam value);
		
		[DispId(1610743854)]
		void add_QueryXMLChanged(RetValVoidListParam value);
		
		[DispId(1610743855)]
		void remove_QueryXMLChanged(RetValVoidListParam value);
		
		/// <summary>
		/// QueryXMLChangedGlobal takes its own handler type, while QueryXMLChanged above uses the
		/// shared RetValVoidListParam type.
		/// </summary>
		[DispId(1610743856)]
		void add_QueryXMLChangedGlobal(OnQueryXMLChangedGlobalHandler value);
		
		[DispId(1610743857)]
		void remove_QueryXMLChangedGlobal(OnQueryXMLChangedGlobalHandler value);
		
		[DispId(1610743858)]
		void add_OpenProject(VoidCall value);
		
		[DispId(1610743859)]
		void remove_OpenProject(VoidCall value);
		
		[DispId(1610743860)]
		void add_NewTabVQBClicked(NewTabVQBClickedHandler value);
		
		[DispId(1610743861)]
		void remove_NewTabVQBClicked(NewTabVQBClickedHandler value);
		
		/// <summary>
		/// GetQueryChanges takes the same OnDDTabSwitched handler type as TabSwitched, so one
		/// handler method can serve both events.
		/// </summary>
		[DispId(1610743862)]
		void add_GetQueryChanges(OnDDTabSwitched value);
		
		[DispId(1610743863)]
		void remove_GetQueryChanges(OnDDTabSwitched value);
		
		[DispId(1610743864)]
		void add_RefreshTableConstraints(VoidCall value);
		
		[DispId(1610743865)]
		void remove_RefreshTableConstraints(VoidCall value);
		
		[DispId(1610743866)]
		void add_ConnectionRefreshBegin(VoidCall value);
		
		[DispId(1610743867)]
		void remove_ConnectionRefreshBegin(VoidCall value);
		
		[DispId(1610743868)]
		void add_ConnectionRefreshEnd(VoidCall value);
		
		[DispId(1610743869)]
		void remove_ConnectionRefreshEnd(VoidCall value);
		
		[DispId(1610743870)]
		void add_UpdateOMEvent(UpdateOMEventHandler value);
		
		[DispId(1610743871)]
		void remove_UpdateOMEvent(UpdateOMEventHandler value);
		
		/// <summary>
		/// These are three separate calls for before, during and after a connection refresh; the
		/// interface itself does not enforce that they are called in that order or in pairs.
		/// </summary>
		[DispId(1610743872)]
		void BeforeConnectionRefresh();

		[DispId(1610743873)]
		void Refresh();

		[DispId(1610743874)]
		void AfterConnectionRefresh();

		/// <summary>
		/// This property and _IsTableOpenedInView further down share the IsTableOpenedInViewer
		/// delegate type but have different DispIds, so COM treats them as two separate members.
		/// </summary>
		[DispId(1610743875)]
        IsTableOpenedInViewer IsTableOpenedInView
        {
		    get;
		    set;
		}
		[DispId(1610743877)]
		void add_CreateNewQuery(VoidCall value);
		
		[DispId(1610743878)]
		void remove_CreateNewQuery(VoidCall value);
		
		[DispId(1610743879)]
		void add_VQBModeChanged(OnVQBModeChangedHandler value);
		
		[DispId(1610743880)]
		void remove_VQBModeChanged(OnVQBModeChangedHandler value);
		
		[DispId(1610743881)]
		void add_VQBEditModeChanged(OnVQBEditModeChangedHandler value);
		
		[DispId(1610743882)]
		void remove_VQBEditModeChanged(OnVQBEditModeChangedHandler value);
		
		/// <summary>
		/// TreeControl and DDEditor are typed object, which COM sees as VARIANT, so callers get no
		/// compile-time type for either.
		/// </summary>
		[DispId(1610743883)]
        object TreeControl
        {
		    get;
		    set;
		}
		[DispId(1610743885)]
        object DDEditor
        {
		    get;
		    set;
		}
		[DispId(1610743887)]
        bool DialogMode
        {
		    get;
		    set;
		}
		/// <summary>
		/// EmptyTab, TypeLib, ComponentsPath and, later, ThemeStylePath are get-only, so scripts
		/// can read them but not assign them.
		/// </summary>
		[DispId(1610743889)]
        bool EmptyTab
        {
		    get;
		}
		[DispId(1610743891)]
        TypeLibXml TypeLib
        {
		    get;
		}
		[DispId(1610743892)]
        string ComponentsPath
        {
		    get;
		}
		/// <summary>
		/// Modified is a settable flag while IsDirty further down is a separate method; this
		/// declaration does not tie the two together.
		/// </summary>
		[DispId(1610743893)]
        bool Modified
        {
		    get;
		    set;
		}
        [DispId(1610743895)]
        DD.GUI.CcsOM.IProject Project
        {
            get;
            set;
        }
        [DispId(1610743897)]
        DictionaryDataBase DataDictionaryBase
        {
            get;
            set;
        }
        /// <summary>
        /// Delegate-typed properties like this one hold callbacks exchanged with the host, and
        /// because they have both get and set, a caller can install a delegate and read back the
        /// current one.
        /// </summary>
        [DispId(1610743899)]
        GetChildEntriesList GetTableList
        {
            get;
            set;
        }
        [DispId(1610743901)]
        GetEntryProperties GetProperties
        {
            get;
            set;
        }
        [DispId(1610743903)]
        GetFKInfoDel GetFKInfo
        {
            get;
            set;
        }
        [DispId(1610743905)]
        Translations Translations
        {
            get;
            set;
        }
        [DispId(1610743907)]
        GetOpenedFK CallBackGetOpenedFK
        {
            get;
            set;
        }
        /// <summary>
        /// CheckIfOpened is set-only, so a callback can be installed through COM but never read
        /// back through this interface.
        /// </summary>
        [DispId(1610743909)]
        IsTableLoaded CheckIfOpened
        {
            set;
        }
        [DispId(1610743910)]
        string ThemeStylePath
        {
            get;
        }
        [DispId(1610743911)]
        bool UseVQBMode
        {
            get;
            set;
        }
        [DispId(1610743913)]
        int VQBEditMode
        {
            get;
            set;
        }
        /// <summary>
        /// Load and Save(strFileName) take a file name and return bool, LoadXML takes an xml
        /// string, and the parameterless Save returns a string, each under its own DispId.
        /// </summary>
        [DispId(1610743915)]
        bool Load(string strFileName);
        [DispId(1610743916)]
        bool LoadXML(string xml);
        [DispId(1610743917)]
        bool Save(string strFileName);
        [DispId(1610743918)]
        string Save();
		[DispId(1610743923)]
		void RenameInCache(string baseName, string newName);
		/// <summary>
		/// Settings is typed to the IDdSettings interface, so any store implementing that contract
		/// can be assigned.
		/// </summary>
		[DispId(1610743932)]
		DD.GUI.Settings.IDdSettings Settings
        {
            get;
            set;
        }
		[DispId(1610743942)]
		void RenameBase(string newName);
		[DispId(1610743946)]
		string NormaliseName(string name, bool useBrackets);
		[DispId(1610743947)]
		string NormaliseName(string baseName, string name, bool useBrackets);
        [DispId(1610743957)]
        void ChangePosition(Position newPosition);
		[DispId(1610743962)]
		ControlEntry GetControlEntry(string controlName);

        [DispId(1610743966)]
        void CloseCurrentProject(bool clear);

        /// <summary>
        /// The one- and two-argument SelectBase forms are distinct dispatch members, and only the
        /// second lets the caller pass closeTables.
        /// </summary>
        [DispId(1610743967)]
        bool SelectBase(string baseName);

        [DispId(1610743968)]
        bool SelectBase(string baseName, bool closeTables);

        /// <summary>
        /// Update tree and database in DD
        /// </summary>
        /// <param name="stylePath">path to themes</param>
        [DispId(1610743969)]
        void UpdateView(string stylePath);

        /// <summary>
        /// Update database in DD
        /// </summary>
        /// <param name="baseName">base name</param>
        /// <param name="connection">connection pointer</param>
        [DispId(1610743970)]
        void UpdateDatabase(string baseName, CCDB.IConnection connection);
		/// <summary>
		/// IsHiddenProperty checks a property name alone, while IsHiddenByTableType also takes a
		/// table type, so the same property can be tested per table kind.
		/// </summary>
		[DispId(1610743974)]
		bool IsHiddenProperty(string propName);
        [DispId(1610743976)]
        bool IsHiddenByTableType(string propName, string tableType);
        [DispId(1610743977)]
        bool IsDirty();
        [DispId(1610743978)]
        void TabHidden(bool isActive);
        /// <summary>
        /// GetXMLForBase returns a System.Xml XmlDocument object reference, whereas ExportDD
        /// further down returns a string.
        /// </summary>
        [DispId(1610743979)]
        XmlDocument GetXMLForBase(string baseName);
        [DispId(1610743980)]
        string GetFileName();
        [DispId(1610743983)]
        void FireSaveClicked();
        [DispId(1610743985)]
        bool CloseDDTab();
		[DispId(1610743986)]
		object GetProjectObject();
		[DispId(1610743992)]
		void NewProjectLoaded();
        [DispId(1610743993)]
        void FireNextTab(int direction);
        [DispId(1610743996)]
        void SaveQueries();

        /// <summary>
        /// SyncDatabase takes a visitor typed from DD.GUI.DdVisitors, not the IBaseEntryVisitor
        /// interface in DD.GUI.BaseEntryVisitors, so an object implementing only that interface
        /// cannot be passed.
        /// </summary>
        [DispId(1610743998)]
        void SyncDatabase(string databaseName, DD.GUI.DdVisitors.BaseEntryVisitor syncVisitor);
        /// <summary>
        /// Import and export come in file-name and string forms. ExportHandler, ImportHandler,
        /// ExportToStringHandler and ImportFromStringHandler further down are delegate slots with
        /// the same split.
        /// </summary>
        [DispId(1610743999)]
        void ExportDDFile(string fileName, string baseName);
        [DispId(1610744000)]
        string ExportDD(string baseName);
        [DispId(1610744001)]
        void ImportDDFile(string fileName, string baseName);
        [DispId(1610744002)]
        void ImportDD(string dd, string baseName);

		/// <summary>
		/// Raise when we close all VQB tabs
		/// </summary>
		[DispId(1610744003)]
		void FireAllTabsClosed();

		/// <summary>
		/// CCSTranslations is get-only and typed to CCLANGLib, which makes it a separate member
		/// from the settable Translations property above.
		/// </summary>
		[DispId(1610744004)]
		CCLANGLib.CCTranslations CCSTranslations
        {
			get;
		}

		[DispId(1610744005)]
		bool BaseIsCurrent(string baseName);

		[DispId(1610744006)]
		void CreateQuery();

		[DispId(1610744007)]
		void LockSaves(bool value);

		[DispId(1610744008)]
		bool PropertyFromListOnly(string typeName);
        
		[DispId(1610744009)]
		void FireRefreshTablesList();

		/// <summary>
		/// GetFieldProperty and GetTableProperty both take only a property name and return a
		/// FieldEntry, so the method called, not the argument, decides whether a field or a table
		/// property is looked up.
		/// </summary>
		[DispId(1610744010)]
		FieldEntry GetFieldProperty(string propertyName);

		[DispId(1610744011)]
		FieldEntry GetTableProperty(string propertyName);

        /// <summary>
        /// The parameterless and two-string SetDDChanges overloads parallel the
        /// SetDDChangesDelegate and SetDDChangesDelegate2Params properties further down.
        /// </summary>
        [DispId(1610744012)]
        void SetDDChanges();
		[DispId(1610744013)]
		void SetDDChanges(string param1, string param2);

        ///<summary>
		///	Entry removed event
		///</summary>
        [DispId(1610744014)]
        void add_EntryRemoved(RetValVoidListStringParams value);


        ///<summary>
		///	Entry removed event
		///</summary>
        [DispId(1610744015)]
        void remove_EntryRemoved(RetValVoidListStringParams value);

        /// <summary>
        /// RemoveInCache, like RenameInCache above, is keyed by base name.
        /// </summary>
        [DispId(1610744024)]
        void RemoveInCache(string baseName);

        /// <summary>
        /// SetNewActionParams pairs a DDAction with an event type given as a free string, so the
        /// type does not constrain which event names are accepted.
        /// </summary>
        [DispId(1610744025)]
        void SetNewActionParams(DDAction action, string eventType);

        /// <summary>
		/// Get DD action by type, category and name value
		/// </summary>
		/// <param name="type">Group/Connection/Base</param>
		/// <param name="category">Query command</param>
		/// <param name="actionName">Event name</param>
		/// <returns>ScCascade action for DDE</returns>
		[DispId(1610744029)]
		DDAction GetCommonAction(string type, string category, string actionName);

        /// <summary>
        /// GetFileState, GetFormState and IsTabEmpty share the VoidParamBoolRetVal delegate type,
        /// so one handler could be assigned to all three; only the property it sits in decides
        /// which question it answers.
        /// </summary>
        [DispId(1610744030)]
        VoidParamBoolRetVal GetFileState
        {
            get;
            set;
        }
        [DispId(1610744032)]
        VoidParamBoolRetVal GetFormState
        {
            get;
            set;
        }
        [DispId(1610744034)]
        VoidParamBoolRetVal IsTabEmpty
        {
            get;
            set;
        }
        [DispId(1610744036)]
        OnGetFileName FileName
        {
            get;
            set;
        }
        [DispId(1610744038)]
        GetTablePath TableFullPath
        {
            get;
            set;
        }
        [DispId(1610744040)]
        GetTablesList GetAllTablesList
        {
            get;
            set;
        }
        [DispId(1610744042)]
        CanCloseCurrentTab CanCloseDD
        {
            get;
            set;
        }
        [DispId(1610744044)]
        RetValObject GetProjectObj
        {
            get;
            set;
        }
        [DispId(1610744046)]
        OpenVQBHandler OpenVQB
        {
            get;
            set;
        }
        /// <summary>
        /// This property has the same delegate type as IsTableOpenedInView but its own DispId;
        /// nothing in this declaration makes assigning one set the other.
        /// </summary>
        [DispId(1610744048)]
        IsTableOpenedInViewer _IsTableOpenedInView
        {
            get;
            set;
        }
        /// <summary>
        /// CollapseNode, SaveXmlForOpened and CloseTableInDDView share RetValVoidListParam, the
        /// same type used by the TableLoaded and TableRequired events.
        /// </summary>
        [DispId(1610744050)]
        RetValVoidListParam CollapseNode
        {
            get;
            set;
        }
        [DispId(1610744052)]
        RetValVoidListParam SaveXmlForOpened
        {
            get;
            set;
        }
        [DispId(1610744054)]
        RetValVoidListParam CloseTableInDDView
        {
            get;
            set;
        }
        [DispId(1610744056)]
        RetValVoidString2Param ExportHandler
        {
            get;
            set;
        }
        [DispId(1610744058)]
        RetValVoidString2Param ImportHandler
        {
            get;
            set;
        }
        [DispId(1610744060)]
        RetValStringStringParam ExportToStringHandler
        {
            get;
            set;
        }
        [DispId(1610744062)]
        RetValVoidString2Param ImportFromStringHandler
        {
            get;
            set;
        }
        /// <summary>
        /// AllTabsClosed is a VoidCall slot, separate from the FireAllTabsClosed method above,
        /// which has its own DispId.
        /// </summary>
        [DispId(1610744064)]
        VoidCall AllTabsClosed
        {
            get;
            set;
        }
		/// <summary>
		///	Set Title and Editor Tree changed if modified is true value
		/// </summary>
		[DispId(1610744066)]
		VoidCall ApplyDDChanges
        {
			get;
			set;
		}
		/// <summary>
		///	Set Title and Editor Tree changed if modified is true value
		/// </summary>
		[DispId(1610744068)]
		VoidCall SetDDChangesDelegate
        {
			get;
			set;
		}
		[DispId(1610744070)]
		RetValVoidString2Param SetDDChangesDelegate2Params
        {
			get;
			set;
		}
        [DispId(1610744072)]
        bool IsRibbonButtonEnabled
        {
            get;
            set;
        }
        /// <summary>
        /// GetCurVQB uses RetValObject, the same delegate type as GetProjectObj, so its result
        /// reaches callers untyped.
        /// </summary>
        [DispId(1610744074)]
        RetValObject GetCurVQB
        {
            get;
            set;
        }
        [DispId(1610744076)]
        RetValStringParamString NormaliseTableName
        {
            get;
            set;
        }
        [DispId(1610744078)]
        RetValBoolParamString IsFileEditable
        {
            get;
            set;
        }
        /// <summary>
        /// ResetRelation has a parameterless and a baseName overload, each a distinct dispatch
        /// member.
        /// </summary>
        [DispId(1610744079)]
        void ResetRelation();
        [DispId(1610744080)]
        void ResetRelation(string baseName);

        /// <summary>
        /// RefreshTree and RefreshTreeAsync are separate entry points. The events interface below
        /// reports completion through AsyncCompletedEventArgs, whose Error and Cancelled members
        /// tell how an asynchronous run ended.
        /// </summary>
        [DispId(1610744144)]
        void RefreshTree();
        [DispId(1610744146)]
        void RefreshTreeAsync();
        /// <summary>
        /// IsBusy is get-only, and the interface itself does not stop a second refresh from
        /// starting while it is true.
        /// </summary>
        [DispId(1610744147)]
        bool IsBusy { get; }
    }
	/// <summary>
	///	Events for OmObjectModel ActiveX designer interface
	///</summary>
	[Guid("6AE960BC-40C6-4c13-B391-E2F55A010B0B")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface _COblectModelWrapperEvents
	{
        /// <summary>
        /// Because the events interface is dispatch-only, a COM sink receives this call through
        /// IDispatch::Invoke under this DispId, with the sender as an object and e as
        /// AsyncCompletedEventArgs.
        /// </summary>
        [DispId(1610744148)]
        void RefreshTreeCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
	}

	#endregion
    #endregion IDDControl definition

	#region EnumsForUI
	/// <summary>
	///	Enumerator specifies lines are to be drawn
	///</summary>
	[ComVisible(false)]
	public enum enumJoinLinksDraw
	{
		/// <summary>
		///	No lines are drawn
		///</summary>
		Empty,
		/// <summary>
		///	Line is drawn between source left item and destination left item
		///</summary>
		SourceLeft_DestinationLeft,
		/// <summary>
		///	Line is drawn between source left item and destination right item
		///</summary>
		SourceLeft_DestinationRight,
		/// <summary>
		///	Line is drawn between source right item and destination left item
		///</summary>
		SourceRight_DestinationLeft,
		/// <summary>
		///	Line is drawn between source right item and destination right item
		///</summary>
		SourceRight_DestinationRight
	};
	#endregion EnumsForUI
}
