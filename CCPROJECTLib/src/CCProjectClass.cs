/*
 * Declares managed wrappers for COM classes from a type library: a page collection, profiles, a
 * project and two theme collections. Each class is marked ComImport with a class GUID, so creating
 * one with new asks COM to create the registered object. Every method is an extern InternalCall
 * stub whose work is done inside that COM object. Arguments cross the boundary as BSTRs, VARIANTs
 * or interface pointers, as their MarshalAs attributes specify. DispId values give the dispatch
 * ids used for late-bound calls, and CCPagesClass and CCProjectClass also name an event source
 * interface so managed handlers can subscribe to COM events.
 */
namespace CCPROJECTLib
{
  using System;
  using Microsoft.Win32;
  using System.Runtime.InteropServices;
  using System.Runtime.CompilerServices;
  using System.Collections;

  [Guid("44AE656A-459A-46E4-828E-6B35E2B801B2")]
  [ClassInterface(ClassInterfaceType.None)]
  [TypeLibType(TypeLibTypeFlags.FCanCreate)]
  [ComSourceInterfaces("CCPROJECTLib._ICCPagesEvents")]
  [ComImport()]
  public partial class CCPagesClass : ICCPages, CCPages, _ICCPagesEvents_Event, IEnumerable
  {
    /// <summary>
    /// DispId -4 is the standard new-enum dispatch id. The custom marshaler wraps the IEnumVARIANT
    /// returned by the COM object as a managed IEnumerator, which lets foreach walk CCPagesClass
    /// through its IEnumerable implementation. The marshaler assembly is named with a fixed version
    /// and public key token, so that exact assembly must load at runtime.
    /// </summary>
    [DispId(-4)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", MarshalCookie="")]
    public virtual extern IEnumerator GetEnumerator();

    /// <summary>
    /// Both names go out as BSTRs, and the returned interface pointer comes back wrapped as a
    /// CCPage. A failing HRESULT from the COM side surfaces as a COMException here and in every
    /// other stub in this file.
    /// </summary>
    [DispId(7)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern CCPage create([MarshalAs(UnmanagedType.BStr), In] string sName, [MarshalAs(UnmanagedType.BStr), In] string sPath);

    [DispId(8)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void Open([MarshalAs(UnmanagedType.BStr), In] string sPath);

    /// <summary>
    /// Unlike Open, this returns the loaded page as a CCPage interface instead of nothing.
    /// </summary>
    [DispId(9)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern CCPage Load([MarshalAs(UnmanagedType.BStr), In] string sPath);

    [DispId(11)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void close([MarshalAs(UnmanagedType.Interface)] CCPage pPage);

    [DispId(12)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void eliminate([MarshalAs(UnmanagedType.Interface), In] CCPage pPage);

    [DispId(13)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern CCPage silentCreate([MarshalAs(UnmanagedType.BStr), In] string sName, [MarshalAs(UnmanagedType.BStr), In] string sPath);

    /// <summary>
    /// Takes a path argument, so it is exposed as a get_ method rather than a C# property.
    /// </summary>
    [DispId(14)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern bool get_isOpened([MarshalAs(UnmanagedType.BStr), In] string sPath);

    /// <summary>
    /// The result comes back through the out int rather than as a return value, so callers must
    /// supply a variable to receive it.
    /// </summary>
    [DispId(17)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void getPageSccState([MarshalAs(UnmanagedType.BStr), In] string bstrPath, out int pVal);

    /// <summary>
    /// The COM side allocates the out BSTR, and the marshaler converts it to a managed string and
    /// frees the native copy.
    /// </summary>
    [DispId(18)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void getCCPageByFile([MarshalAs(UnmanagedType.Interface), In] ICCSFile pFile, [MarshalAs(UnmanagedType.BStr)] out string pbstrCCPage);

    /// <summary>
    /// Takes a path string and returns the COM object as a CCObjectFiles interface.
    /// </summary>
    [DispId(19)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern CCObjectFiles GetPageFilesCollection([MarshalAs(UnmanagedType.BStr), In] string bstrPath);
  }

  /// <summary>
  /// Declares no event source interface, so this class raises no COM events that managed code can
  /// subscribe to.
  /// </summary>
  [Guid("49AB1514-9022-45A2-A653-9F2B754B5F75")]
  [ClassInterface(ClassInterfaceType.None)]
  [ComImport()]
  public class CCProfilesClass : ICCProfiles, CCProfiles
  {
    /// <summary>
    /// Reads by a profile name plus a property name; the value comes back as a BSTR converted to a
    /// managed string.
    /// </summary>
    [DispId(4)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.BStr)]
    public virtual extern string getProfileProperty([MarshalAs(UnmanagedType.BStr), In] string profile, [MarshalAs(UnmanagedType.BStr), In] string Name);

    [DispId(5)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void putProfileProperty([MarshalAs(UnmanagedType.BStr), In] string profile, [MarshalAs(UnmanagedType.BStr), In] string Name, [MarshalAs(UnmanagedType.BStr), In] string Value);

    /// <summary>
    /// The third argument is a plain bool passed in, next to the two profile name strings.
    /// </summary>
    [DispId(6)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void CreateProfile([MarshalAs(UnmanagedType.BStr), In] string newProfile, [MarshalAs(UnmanagedType.BStr), In] string originalProfile, [In] bool activate);

    [DispId(7)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void RemoveProfile([MarshalAs(UnmanagedType.BStr), In] string Name);

    /// <summary>
    /// Takes no arguments and returns nothing, so any effect it has stays inside the COM object.
    /// </summary>
    [DispId(8)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void UpdateData();
  }

  [Guid("FDC415E5-BA10-40C8-8521-B3B85C75FF6A")]
  [ClassInterface(ClassInterfaceType.None)]
  [TypeLibType(TypeLibTypeFlags.FCanCreate)]
  [ComSourceInterfaces("CCPROJECTLib._ICCProjectEvents")]
  [ComImport()]
  public partial class CCProjectClass : ICCProject, CCProject, _ICCProjectEvents_Event
  {
    /// <summary>
    /// Together with putProperty and removeProperty, this works on named string values passed as
    /// BSTRs.
    /// </summary>
    [DispId(2)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.BStr)]
    public virtual extern string getProperty([MarshalAs(UnmanagedType.BStr), In] string Name);

    [DispId(3)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void putProperty([MarshalAs(UnmanagedType.BStr), In] string Name, [MarshalAs(UnmanagedType.BStr), In] string Value);

    [DispId(4)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void removeProperty([MarshalAs(UnmanagedType.BStr), In] string Name);

    /// <summary>
    /// The return is marshaled as a VARIANT, so the managed result is a boxed object of whatever
    /// type the VARIANT held, and callers must cast it.
    /// </summary>
    [DispId(109)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Struct)]
    public virtual extern object getPropertyVariant([MarshalAs(UnmanagedType.BStr), In] string Name);

    /// <summary>
    /// Value is marshaled as a VARIANT, so the boxed managed type decides which VARIANT type the
    /// COM side receives.
    /// </summary>
    [DispId(110)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void putPropertyVariant([MarshalAs(UnmanagedType.BStr), In] string Name, [MarshalAs(UnmanagedType.Struct), In] object Value);

    /// <summary>
    /// This eliminate takes no arguments, unlike the one on CCPagesClass, which takes a page.
    /// </summary>
    [DispId(112)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void eliminate();

    [DispId(113)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void initCollections();

    [DispId(114)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void CleanUp();

    [DispId(61)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern CCComponent getComponentByName([MarshalAs(UnmanagedType.BStr), In] string sName);

    [DispId(67)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.BStr)]
    public virtual extern string transformTemplate();

    [DispId(68)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void changeType([MarshalAs(UnmanagedType.BStr), In] string sNewType);

    /// <summary>
    /// This and set_templateReflection share dispatch id 69 because they are the get and put halves
    /// of one COM property that takes bFireEvent as an argument. Keep the two signatures in step if
    /// the interface changes.
    /// </summary>
    [DispId(69)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.BStr)]
    public virtual extern string get_templateReflection([In] bool bFireEvent);

    /// <summary>
    /// pVal is the value being assigned, and bFireEvent is the same argument the getter takes.
    /// </summary>
    [DispId(69)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void set_templateReflection([In] bool bFireEvent, [MarshalAs(UnmanagedType.BStr), In] string pVal);

    [DispId(70)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void copy([MarshalAs(UnmanagedType.BStr), In] string bstrText);

    /// <summary>
    /// The collection is passed as an interface pointer, so it must be a COM-visible
    /// ICCElementCollection.
    /// </summary>
    [DispId(71)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void paste([MarshalAs(UnmanagedType.Interface), In] ICCElementCollection pCollection);

    [DispId(74)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.BStr)]
    public virtual extern string convertTemplate([MarshalAs(UnmanagedType.BStr), In] string sHTML);

    [DispId(79)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern CCComponent getFeatureByName([MarshalAs(UnmanagedType.BStr), In] string sName);

    [DispId(14)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void Load([MarshalAs(UnmanagedType.BStr), In] string Path);

    /// <summary>
    /// PagePart is an enum passed by value as its underlying integer.
    /// </summary>
    [DispId(15)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void Save([In] PagePart part);

    [DispId(16)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void createEmpty([MarshalAs(UnmanagedType.BStr), In] string sName, [MarshalAs(UnmanagedType.BStr), In] string sPath, [MarshalAs(UnmanagedType.BStr), In] string sLang);

    [DispId(26)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void generate();

    [DispId(27)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void generateAll();

    [DispId(29)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void close();

    [DispId(34)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void publish();

    /// <summary>
    /// Explicit interface implementation: callable only through an ICCProject-typed reference, not
    /// through a CCProjectClass variable.
    /// </summary>
    [DispId(35)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    extern void ICCProject.openCodeFiles();

    [DispId(36)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    extern void ICCProject.closeCodeFiles();

    /// <summary>
    /// Both objects are marshaled as IDispatch, so the arguments must be COM-visible objects that
    /// support late binding.
    /// </summary>
    [DispId(37)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    extern void ICCProject.ObjectChanged([MarshalAs(UnmanagedType.IDispatch), In] object pObject, [MarshalAs(UnmanagedType.IDispatch), In] object pParent, [In] ObjectChangeType Type);

    /// <summary>
    /// Takes the Application as an interface pointer.
    /// </summary>
    [DispId(39)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void Initialize([MarshalAs(UnmanagedType.Interface), In] Application pApp);

    [DispId(42)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern CCPage NewPage([MarshalAs(UnmanagedType.BStr), In] string sName, [MarshalAs(UnmanagedType.BStr), In] string sPath);

    [DispId(43)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void OpenPage([MarshalAs(UnmanagedType.BStr), In] string sPath);

    /// <summary>
    /// The double underscore in this name and in similar accessors is kept as it stands in the COM
    /// interface.
    /// </summary>
    [DispId(44)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern ISchemaObject get__schema([MarshalAs(UnmanagedType.BStr), In] string sName);

    /// <summary>
    /// Takes a CCBase interface and returns an int, while get__icon takes a name string instead.
    /// </summary>
    [DispId(48)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern int get_Icon([MarshalAs(UnmanagedType.Interface), In] CCBase pBase);

    [DispId(50)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern ISchemaAction get__action([MarshalAs(UnmanagedType.BStr), In] string sName, [MarshalAs(UnmanagedType.BStr), In] string sCat, [MarshalAs(UnmanagedType.BStr), In] string sType);

    /// <summary>
    /// The bool argument is passed in, and the path comes back as a BSTR converted to a managed
    /// string.
    /// </summary>
    [DispId(52)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.BStr)]
    public virtual extern string get_publishPath([In] bool bIgnoreCustomScript);

    [DispId(53)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern ISchemaTemplate get__template([MarshalAs(UnmanagedType.BStr), In] string sName);

    [DispId(55)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern ICCElementCollection get__cachedComponents([In] ComponentType Type);

    [DispId(56)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern int get__icon([MarshalAs(UnmanagedType.BStr), In] string sName);

    [DispId(57)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void publishAll();

    [DispId(58)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern bool validateProperty([MarshalAs(UnmanagedType.BStr), In] string sObjectType, [MarshalAs(UnmanagedType.BStr), In] string sName, [MarshalAs(UnmanagedType.BStr), In] string sValue);

    [DispId(502)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void InitializeTempDirectory();

    /// <summary>
    /// Two ints select the command and its option, and two VARIANT inputs carry its data, with the
    /// result also a VARIANT. A null managed argument is sent as an empty VARIANT.
    /// </summary>
    [DispId(509)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Struct)]
    public virtual extern object ExecCommand([In] int lCommand, [In] int lCommandOption, [MarshalAs(UnmanagedType.Struct), In] object varIn1, [MarshalAs(UnmanagedType.Struct), In] object varIn2);

    /// <summary>
    /// Returns an int directly and also writes a status string through the out BSTR.
    /// </summary>
    [DispId(510)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern int QueryStatus([In] int lCommand, [MarshalAs(UnmanagedType.BStr)] out string pbstrStatus);

    /// <summary>
    /// The result is marshaled as IDispatch, so managed code gets an untyped object to cast or call
    /// late-bound. The AsString form below returns a VARIANT instead.
    /// </summary>
    [DispId(514)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    public virtual extern object get_ComponentsByXPath([MarshalAs(UnmanagedType.BStr), In] string sQuery);

    [DispId(515)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Struct)]
    public virtual extern object get_ComponentsByXPathAsString([MarshalAs(UnmanagedType.BStr), In] string sQuery);

    [DispId(517)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Struct)]
    public virtual extern object get_ProcessedQuery([MarshalAs(UnmanagedType.BStr), In] string sQuery);

    /// <summary>
    /// Optional parameters: a caller who omits them sends bSilent as true and bReplace as false.
    /// For example, ChangeMasterPageDesign(obj, "x") is the same call as
    /// ChangeMasterPageDesign(obj, "x", true, false).
    /// </summary>
    [DispId(518)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void ChangeMasterPageDesign([MarshalAs(UnmanagedType.IDispatch), In] object pDisp, [MarshalAs(UnmanagedType.BStr), In] string sValue, [In, Optional, DefaultParameterValue(true)] bool bSilent, [In, Optional, DefaultParameterValue(false)] bool bReplace);

    /// <summary>
    /// Takes only a design string, unlike ChangeMasterPageDesign, which also takes a target object
    /// and flags.
    /// </summary>
    [DispId(519)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void ApplyPanelMasterDesign([MarshalAs(UnmanagedType.BStr), In] string sDesign);
  }

  /// <summary>
  /// Exposes a single member through its class interface and declares no events.
  /// </summary>
  [Guid("05D37186-33E9-4FC1-936A-D6457586B2C3")]
  [ClassInterface(ClassInterfaceType.None)]
  [TypeLibType(TypeLibTypeFlags.FCanCreate)]
  [ComImport()]
  public class CCSThemeVariationsClass : ICCSThemeVariations, CCSThemeVariations
  {
    /// <summary>
    /// Refresh uses dispatch id 3 here and 4 on CCSThemesClass, so the two cannot be swapped when
    /// calling by dispatch id.
    /// </summary>
    [DispId(3)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void Refresh();
  }

  /// <summary>
  /// Same shape as CCSThemeVariationsClass, but with its own class GUID and interfaces.
  /// </summary>
  [Guid("8F392CE3-60D0-4E69-81F6-091EB4CBC978")]
  [ClassInterface(ClassInterfaceType.None)]
  [TypeLibType(TypeLibTypeFlags.FCanCreate)]
  [ComImport()]
  public class CCSThemesClass : ICCSThemes, CCSThemes
  {
    [DispId(4)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void Refresh();
  }
}
