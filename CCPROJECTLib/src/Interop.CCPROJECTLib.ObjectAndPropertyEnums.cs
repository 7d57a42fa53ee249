/*
 * Declares the managed side of a COM type library. It has creatable classes, dual interfaces for
 * undo commands and a string collection, and enums that mirror the library's constants. No method
 * here has a managed body. Each extern member marked InternalCall with MethodCodeType.Runtime is
 * carried out by the CLR's COM interop layer, which calls the COM object and converts strings to
 * and from BSTR. Callers bind by Guid and DispId, not by the C# name, so changing either breaks
 * the link to the COM side while a rename does not.
 */
namespace CCPROJECTLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Collections;

    /// <summary>
    /// Creating an instance with new makes the runtime create the COM object whose class ID is this
    /// Guid. TypeLibType 2 marks the class as creatable, and ClassInterface 0 means no class
    /// interface is generated, so callers reach the object only through the interfaces listed after
    /// the colon.
    /// </summary>
    [Guid("BC9935F8-991C-487F-8FA1-8BD451B46333"), TypeLibType((short) 2)]
    [ClassInterface((short)0)]
    [ComImport]
    public class LocaleInfoClass : ILocaleInfo, LocaleInfo
    {
        /// <summary>
        /// The returned text comes from the COM object. The name is passed as a BSTR and the result
        /// is converted back into a managed string.
        /// </summary>
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
[return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string getProperty([MarshalAs(UnmanagedType.BStr), In] string sName);
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void putProperty([MarshalAs(UnmanagedType.BStr), In] string sName, [MarshalAs(UnmanagedType.BStr), In] string sValue);
        /// <summary>
        /// pTo is marshaled as a plain interface pointer and marked In only, so the caller's
        /// reference itself is never replaced.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(3)]
        public virtual extern void CopyTo([MarshalAs(UnmanagedType.Interface), In] LocaleInfo pTo);
    }

    /// <summary>
    /// This class also implements IEnumerable, so a foreach over an instance goes through
    /// GetEnumerator below.
    /// </summary>
    [Guid("DA393A96-5585-4CC9-8931-53DD4E553680"), ClassInterface((short)0), ComImport, TypeLibType((short)2)]
    public class ObjectCreatorClass : IObjectCreator, ObjectCreator, IEnumerable
    {
        /// <summary>
        /// DispId -4 is the standard ID COM uses for a collection's enumerator. The custom
        /// marshaler wraps the IEnumVARIANT that the object returns so that it can be used as a
        /// managed IEnumerator.
        /// </summary>
        [DispId(-4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public virtual extern IEnumerator GetEnumerator();
        /// <summary>
        /// The result is marshaled as a VARIANT, so it arrives as whatever managed type that
        /// VARIANT converts to, and callers must cast it themselves.
        /// </summary>
        [DispId(7), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object createNew([MarshalAs(UnmanagedType.BStr), In] string sProgID);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(8)]
        public virtual extern void removeAll();
        /// <summary>
        /// The Guid is passed by value as a 16-byte structure. The result is a BSTR converted to a
        /// managed string.
        /// </summary>
        [DispId(10), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string getProgID([In] Guid guid);
        [DispId(11), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string getGUID([MarshalAs(UnmanagedType.BStr), In] string sProgID);
        [DispId(12), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int getVersion();
    }

    [Guid("51331E4C-1231-498D-BA72-FE3118BBDA9E"), ClassInterface((short)0), TypeLibType((short)2)]
    [ComImport]
    public partial class ResLanguageClass : IResLanguage, ResLanguage
    {
        /// <summary>
        /// These members skip several DispIds, so each member keeps its type-library number rather
        /// than a run in declaration order.
        /// </summary>
        [DispId(4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Save();
        [DispId(8), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string getProperty([MarshalAs(UnmanagedType.BStr), In] string sName);
        [DispId(9), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void putProperty([MarshalAs(UnmanagedType.BStr), In] string sName, [MarshalAs(UnmanagedType.BStr), In] string sValue);
        [DispId(12), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void RemoveEmptyTranslations();
    }

    /// <summary>
    /// TypeLibType 4160 marks this as a dual, dispatchable interface. In COM interop, inheriting
    /// IUndoCommand does not bring the base members into this vtable. That is why its six members
    /// are declared again first, in the same order as in IUndoCommand, before the members only this
    /// interface adds. Reordering them would send calls to the wrong slots.
    /// </summary>
    [Guid("BC7B3A3A-A750-4F37-9CC7-63D358BB30F9"), TypeLibType((short) 4160)]
    [ComImport]
    public interface IUndoTransaction : IUndoCommand
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)]
        void Execute();
        [DispId(11)]
        bool IsOptimized { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(11)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(11)] [param: In] set; }
        [DispId(2)]
        string Name { [DispId(2)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: MarshalAs(UnmanagedType.BStr), In] [DispId(2)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
        /// <summary>
        /// The object is handed back through IDispatch, so callers see it only as a late-bound
        /// object.
        /// </summary>
        [DispId(3)]
        object ContextObject { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(3)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(4)]
        string Script { [DispId(4)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(10)]
        bool IsSimple { [DispId(10)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        /// <summary>
        /// The result is typed as this same interface and marshaled as an interface pointer, so a
        /// transaction can be followed up through its chain of parents.
        /// </summary>
        [DispId(7)]
        IUndoTransaction parentTransaction { [DispId(7)] [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(5), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Commit();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(6)]
        void Rollback();
        /// <summary>
        /// 0x1f is 31. This property keeps its own DispId and does not continue the 5 to 7 run used
        /// by Commit, Rollback and parentTransaction.
        /// </summary>
        [DispId(0x1f)]
        int commandsCount { [DispId(0x1f)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
    }

    /// <summary>
    /// The members are listed out of numeric order. Only the explicit numbers cross the COM
    /// boundary, so each value must stay as it is. For example, 0x10 is 16 and 0x13 is 19, and the
    /// values run from 0 to 20 without a gap.
    /// </summary>
    [Guid("9DD23766-4D30-4BFC-A8A4-805121804DF7")]
    public enum ObjectChangeType
    {
        ccObjectChangeType_ActionChanged = 9,
        ccObjectChangeType_ActionDeleted = 10,
        ccObjectChangeType_ActionInserted = 8,
        ccObjectChangeType_ActionMoveUp = 0x10,
        ccObjectChangeType_BeforeChangeName = 5,
        ccObjectChangeType_BeforeChangeType = 11,
        ccObjectChangeType_BeforeDelete = 4,
        ccObjectChangeType_ChangeType = 12,
        ccObjectChangeType_ComponentsSorted = 13,
        ccObjectChangeType_Delete = 3,
        ccObjectChangeType_EventDeleted = 7,
        ccObjectChangeType_EventInserted = 6,
        ccObjectChangeType_Insert = 2,
        ccObjectChangeType_LanguageInserted = 20,
        ccObjectChangeType_Name = 1,
        ccObjectChangeType_PageCopied = 0x11,
        ccObjectChangeType_PageRenamed = 14,
        ccObjectChangeType_ProfileChanged = 0x12,
        ccObjectChangeType_Regular = 0,
        ccObjectChangeType_SCProviderChanged = 0x13,
        ccObjectChangeType_Select = 15
    }

    /// <summary>
    /// No member has the value 0, so default(ObjectState), or an uninitialized field of this type,
    /// holds a value that has no name. ccObjectState_None is 6, not 0. The hex entries 0x10 to 0x12
    /// stand for 16 to 18.
    /// </summary>
    [Guid("95586D28-7C31-43A9-A15F-1848245CA7F5")]
    public enum ObjectState
    {
        ccObjectState_CancellingLongProcessing = 15,
        ccObjectState_Closed = 1,
        ccObjectState_Closing = 4,
        ccObjectState_Generated = 14,
        ccObjectState_Generating = 13,
        ccObjectState_Initialized = 9,
        ccObjectState_Loaded = 3,
        ccObjectState_Loading = 7,
        ccObjectState_Loading2 = 0x10,
        ccObjectState_Loading3 = 0x11,
        ccObjectState_NewCreated = 2,
        ccObjectState_NewCreating = 8,
        ccObjectState_None = 6,
        ccObjectState_OpeningInViews = 0x12,
        ccObjectState_Published = 10,
        ccObjectState_Publishing = 12,
        ccObjectState_Saved = 11,
        ccObjectState_Saving = 5
    }

    [Guid("CE03D490-F420-470F-A7AE-D13DABACE775")]
    public enum OpenProjectType
    {
        /// <summary>
        /// ccOpenProjectType_Normal is 0, so it is the value an unset field of this type holds.
        /// </summary>
        ccOpenProjectType_History = 1,
        ccOpenProjectType_Normal = 0
    }

    [Guid("9B9DB622-103D-44D1-9E20-60D296D78B7E")]
    public enum PagePart
    {
        /// <summary>
        /// ccPagePart_All is 0, so it is also what default(PagePart) gives.
        /// </summary>
        ccPagePart_All = 0,
        ccPagePart_CodeFiles = 3,
        ccPagePart_Data = 1,
        ccPagePart_HTML = 2
    }

    [Guid("28B7D622-1461-48FA-A90F-AF38B884D7A0")]
    public enum PropertyDataType
    {
        ccDTAlphaNumeric = 6,
        ccDTBoolean = 3,
        ccDTFloat = 5,
        ccDTName = 4,
        /// <summary>
        /// ccDTNotDefined is 0, so an unset PropertyDataType reads as this member.
        /// </summary>
        ccDTNotDefined = 0,
        ccDTNumber = 2,
        ccDTText = 1
    }

    [Guid("07752D16-D9F8-42BE-80BA-270658AF5699")]
    public enum PropertyModeType
    {
        /// <summary>
        /// ccPropertyType_None is 0 and is the default value of this enum.
        /// </summary>
        ccPropertyType_Data = 2,
        ccPropertyType_Event = 3,
        ccPropertyType_Format = 1,
        ccPropertyType_Macro = 4,
        ccPropertyType_None = 0
    }

    [Guid("77A79612-13AB-4098-9955-A0FB6C70F0EA")]
    public enum PropertyObject
    {
        /// <summary>
        /// No member here has the value 0, so default(PropertyObject) has no name.
        /// </summary>
        ccPropertyObject_Action = 5,
        ccPropertyObject_Event = 4,
        ccPropertyObject_File = 6,
        ccPropertyObject_HTML = 2,
        ccPropertyObject_Object = 1,
        ccPropertyObject_Text = 3
    }

    [Guid("AD8311B4-D00F-41E1-BD6A-89ED41D790BD")]
    public enum PropertyType
    {
        ccPropCheck = 4,
        ccPropCombo = 2,
        ccPropList = 3,
        /// <summary>
        /// ccPropNotDefined is 0, so an unset PropertyType reads as this member.
        /// </summary>
        ccPropNotDefined = 0,
        ccPropPassword = 5,
        ccPropText = 1
    }

    /// <summary>
    /// This is the base dual interface that IUndoTransaction repeats member by member. Adding,
    /// removing or reordering a member here requires the same change at the top of
    /// IUndoTransaction.
    /// </summary>
    [Guid("14A47D0E-814D-46FD-90DE-61CA1749B73E"), ComImport, TypeLibType((short)4160)]
    public interface IUndoCommand
    {
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Execute();
        [DispId(11)]
        bool IsOptimized { [DispId(11), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In] [DispId(11), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
        [DispId(2)]
        string Name { [DispId(2)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: MarshalAs(UnmanagedType.BStr), In] [DispId(2)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
        /// <summary>
        /// As in IUndoTransaction, the context object is returned through IDispatch.
        /// </summary>
        [DispId(3)]
        object ContextObject { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(3)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(4)]
        string Script { [DispId(4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(10)]
        bool IsSimple { [DispId(10), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
    }

    /// <summary>
    /// The strings pass in as BSTRs, but items are removed by int index rather than by value.
    /// </summary>
    [Guid("992AE16A-3984-4F9A-9676-63CF83247131"), TypeLibType((short) 4160), ComImport]
    public interface IUniqueStringCollection
    {
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void add([MarshalAs(UnmanagedType.BStr), In] string sValue);
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void remove([In] int nIndex);
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void removeAll();
    }
}
