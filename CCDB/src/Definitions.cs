/*
 * Declares the interfaces and enums of the database browsing layer, laid out for COM interop. The
 * interfaces cover a connection collection, a DSN browser, object interfaces for tables,
 * procedures and SQL statements, collections of fields, keys, schemas, catalogs and events, a
 * string-keyed data dictionary and an event interface. None of it runs code. Each interface fixes
 * its interface ID through a Guid, and most members fix a dispatch number through DispId, which
 * IDispatch callers use to find them. IDefTable, IDefProcedure and IDefSQL extend IDBObject and
 * restate its members under the same DispIds. Most collections hand out items through an
 * object-keyed indexer that returns another interface from this file.
 */
using System;
using System.Runtime.InteropServices;

namespace CCDB
{
    /// <summary>
    /// The Guid is the interface ID a COM client asks for through QueryInterface, so changing it
    /// stops clients that ask for the old ID from finding this contract. DispIds 3 and 12 are taken
    /// by no member of this interface.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("77a8f6c7-e0d4-403f-af8a-b479991f8cd2")]
    public interface IConnections
    {
        /// <summary>
        /// Every [In()] marks a parameter as passed from caller to callee only, so marshaling
        /// copies nothing back. The return value is marshaled as a COM interface pointer rather
        /// than wrapped in a VARIANT.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IConnection Add(
                    [In()] 
                    string Name, 
                    [In()] 
                    string ConnectionString, 
                    [In()] 
                    string UserID, 
                    [In()] 
                    string Password, 
                    [In()] 
                    DBConnectionType Type);
        
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        int Count
        {
            get;
        }
        
        /// <summary>
        /// Because Key is an object, it marshals as a VARIANT, so a COM caller can put a string or
        /// a number in the same slot. The indexer below takes its key the same way.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        void Remove(
                    [In()] 
                    object Key);
        
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        IConnection this[object Key]
        {
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// pObjectModel is marshaled as an IDispatch pointer, so an object passed from .NET must be
        /// one that can be exposed through IDispatch. Test and Refresh take the same parameter in
        /// the same form.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IConnection Open(
                    [In()] 
                    [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)] 
                    object pObjectModel);
        
        /// <summary>
        /// Takes the connection details that Add takes, except Name, together with the object
        /// model, and returns nothing.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        void Test(
                    [In()] 
                    [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)] 
                    object pObjectModel, 
                    [In()] 
                    string ConnectionString, 
                    [In()] 
                    string UserID, 
                    [In()] 
                    string Password, 
                    [In()] 
                    DBConnectionType Type);
        
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        IDBBrowser DBNavigate
        {
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// ComAliasName records SqlCreator as the type-library alias for this member's type. The
        /// CLR type is still object, so a .NET caller has to cast the result before using it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(9)]
        [System.Runtime.InteropServices.ComAliasNameAttribute("SqlCreator")]
        object SQLCreator
        {
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(10)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IConnection Refresh(
                    [In()] 
                    [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)] 
                    object pObjectModel);
        
        [System.Runtime.InteropServices.DispIdAttribute(11)]
        void CloseAll();
        
        [System.Runtime.InteropServices.DispIdAttribute(13)]
        string Provider
        {
            get;
        }
    }

    /// <summary>
    /// DispIds here start at 2, and no member of this interface uses 1.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("c9ea8e63-2261-4835-b806-a3b6a259de85")]
    public interface IDBBrowser
    {
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        int CountDSN
        {
            get;
        }

        /// <summary>
        /// ItemDSN takes a plain int rather than the object key used by the collections in this
        /// file, so it can be indexed only by number.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        string ItemDSN(int Index);

        [System.Runtime.InteropServices.DispIdAttribute(4)]
        void FetchDSN();

        [System.Runtime.InteropServices.DispIdAttribute(5)]
        int CreateDSN();

        [System.Runtime.InteropServices.DispIdAttribute(6)]
        int CreateConnectionString();

        /// <summary>
        /// A read-write property, so IDispatch exposes both a property get and a property put under
        /// DispId 7. The same holds for Password at 8 and UserID at 9.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        string ConnectionString
        {
            get;
            set;
        }

        [System.Runtime.InteropServices.DispIdAttribute(8)]
        string Password
        {
            get;
            set;
        }

        [System.Runtime.InteropServices.DispIdAttribute(9)]
        string UserID
        {
            get;
            set;
        }

        [System.Runtime.InteropServices.DispIdAttribute(10)]
        void ManageDSN();
    }

    /// <summary>
    /// ComVisible(true) overrides the assembly-wide ComVisible(false) for this enum. Its values are
    /// explicit and do not follow declaration order, so a cast from a number picks the member by
    /// value: (OpenSchemaType)16 is DBSchemaProcedures. Any member added later must avoid 16, 17,
    /// 18 and 20.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public enum OpenSchemaType
    {
        DBSchemaTables = 20,
        DBSchemaProcedures = 16,
        DBSchemaCatalogs = 17,
        DBSchemaSchematas = 18,
    }

    /// <summary>
    /// InterfaceIsDual exposes these members both through the vtable and through IDispatch under
    /// the DispIds below. IDefTable, IDefProcedure and IDefSQL inherit from this interface and
    /// restate all eleven of its members with the same DispIds.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("92de83ad-2c52-46ce-afc0-c7fb93547336")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
    public interface IDBObject
    {
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        void OpenSchema();
        
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        IDefFields Fields
        {
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(100)]
        string Name
        {
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(101)]
        void MoveFirst();
        
        [System.Runtime.InteropServices.DispIdAttribute(102)]
        void MoveNext();
        
        [System.Runtime.InteropServices.DispIdAttribute(103)]
        int Eof
        {
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(104)]
        void CloseRecordset();
        
        [System.Runtime.InteropServices.DispIdAttribute(105)]
        void Refresh();
        
        /// <summary>
        /// pUnk is marshaled as a bare IUnknown pointer. IDefProcedure and IDefSQL restate this
        /// method with UnmanagedType.Interface instead, while IDefTable keeps IUnknown.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(106)]
        void AttachComponent([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object pUnk);
        
        [System.Runtime.InteropServices.DispIdAttribute(107)]
        void BreakConnect();
        
        [System.Runtime.InteropServices.DispIdAttribute(108)]
        void Prepare();
    }

    /// <summary>
    /// No values are written out, so members number from 0 in declaration order: stTable is 0,
    /// stProcedure is 1 and stSQL is 2. A member inserted anywhere but at the end shifts the
    /// numbers of every member after it.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public enum SourceDBType
    {
        
        stTable,
        
        stProcedure,
        
        stSQL,
    }

    /// <summary>
    /// Unlike SourceDBType, the values here are written out, so they stay 0 and 1 whatever the
    /// order. IDefSQL.ParameterType reads and writes this enum.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public enum SQLParameterType
    {
        SQLParameterFromSQL = 0,
        SQLParameterFromTable = 1,
    }

    /// <summary>
    /// Two indexers are overloaded by key type, one taking a string name and one an int position.
    /// For IDispatch the string indexer has DispId 0, the default member, so a late-bound caller
    /// writing dict("key") reaches it without naming it.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("E78791FA-E21E-31EB-8800-5BFACA795D7E")]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public interface IDataDictionary
    {
        [System.Runtime.InteropServices.DispIdAttribute(0)]
        IDictionaryRecord this[string Name]
        {
            get;
        }
        
        /// <summary>
        /// From here the DispIds rise by one per member in declaration order, from 1610743809 to
        /// 1610743818. IDictionaryRecord uses 1610743808 and 1610743809 for its two properties.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743809)]
        IDictionaryRecord this[int i]
        {
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610743810)]
        IDefEvents InputControl
        {
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610743811)]
        IDefEvents DisplayControl
        {
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610743812)]
        int Count
        {
            get;
        }
        
        /// <summary>
        /// There are two ways to change the contents: AddElement and RemoveElement work with an
        /// IDictionaryRecord, while AppendElement and DeleteElement work with a string key.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743813)]
        void AddElement(IDictionaryRecord Record);
        
        [System.Runtime.InteropServices.DispIdAttribute(1610743814)]
        void RemoveElement(IDictionaryRecord Record);
        
        [System.Runtime.InteropServices.DispIdAttribute(1610743815)]
        IDictionaryRecord CreateRecord(string Name);
        
        [System.Runtime.InteropServices.DispIdAttribute(1610743816)]
        void AppendElement(string key, string value);
        
        [System.Runtime.InteropServices.DispIdAttribute(1610743817)]
        void DeleteElement(string key);
        
        [System.Runtime.InteropServices.DispIdAttribute(1610743818)]
        void Clear();
    }

    /// <summary>
    /// Only DispIds 1 and 5 are used, so 2 to 4 are free within this interface.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("5601CA2F-5279-48ad-B636-3847DEAFAEE1")]
    public interface IDefAction
    {
        [System.Runtime.InteropServices.DispId(1)]
        string Name{get;}
        [System.Runtime.InteropServices.DispId(5)]
        IDefAttributes Attributes{get;}
    }

    /// <summary>
    /// Count is a method here, as it is in IDefAttributes and IDefEvents, while IDefTables and the
    /// collections after it expose Count as a read-only property. Over IDispatch the first is a
    /// method call and the second a property get.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("26545042-4C1D-478c-BDB2-6A4CB958E2A4")]
    public interface IDefActions
    {
        [System.Runtime.InteropServices.DispId(1)]
        int Count();
        [System.Runtime.InteropServices.DispId(2)]
        IDefAction this[object key]{get;}
        [System.Runtime.InteropServices.DispId(3)]
        bool Contains(string actionName);
    }

    [System.Runtime.InteropServices.GuidAttribute("6232C049-4A38-419d-A98A-54FBCA48E876")]
    public interface IDefAttribute
    {
        [System.Runtime.InteropServices.DispId(1)]
        string Value{get;}
        [System.Runtime.InteropServices.DispId(2)]
        string Name{get;}
    }

    [System.Runtime.InteropServices.GuidAttribute("2D699A8C-4A88-4086-8FB2-6E20AEEF39A0")]
    public interface IDefAttributes
    {
        [System.Runtime.InteropServices.DispId(1)]
        int Count();
        [System.Runtime.InteropServices.DispId(2)]
        IDefAttribute this[object key]{get;}
        [System.Runtime.InteropServices.DispId(3)]
        bool Contains(string actionName);
    }

    /// <summary>
    /// ExtProps has no DispId, so the runtime generates its dispatch number and a late-bound caller
    /// should bind it by name. The same applies to ExtProps on IDefField, IDefForeignKey,
    /// IDefProcedure, IDefSchema and IDefTable, to IDefField.Size, and to IDefTable.UseDelimiters
    /// and SortFields.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("525f2035-df9a-4f88-a7ea-b02a5d3d6329")]
    public interface IDefCatalog
    {
        [System.Runtime.InteropServices.DispId(1)]
        string Name{get;}
        IDataDictionary ExtProps
        {
            get;
        }
    }

    /// <summary>
    /// Attributes are read one at a time by name through GetAttribute, and IsContainsAttribute
    /// tests for a name without reading a value. Unlike IDefAction, this interface has no attribute
    /// collection, only AttributeCount.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("1F323537-BCFC-4093-AA70-1A2DDD0AF6DD")]
    public interface IDefEvent
    {
        [System.Runtime.InteropServices.DispId(1)]
        string Name{get;}
        [System.Runtime.InteropServices.DispId(2)]
        string GetAttribute(string strAttrName);
        [System.Runtime.InteropServices.DispId(3)]
        int AttributeCount{get;}
        [System.Runtime.InteropServices.DispId(4)]
        bool IsContainsAttribute(string name);
        [System.Runtime.InteropServices.DispId(5)]
        IDefActions Actions{get;}
        [System.Runtime.InteropServices.DispId(6)]
        string EventGroup{get;}
        [System.Runtime.InteropServices.DispId(7)]
        void OpenSchema();
    }

    [System.Runtime.InteropServices.GuidAttribute("CC91E348-CE2F-4304-8984-6E61921ACF0D")]
    public interface IDefEvents
    {
        [System.Runtime.InteropServices.DispId(1)]
        int Count();
        [System.Runtime.InteropServices.DispId(2)]
        IDefEvent this[object key]{get;}
        [System.Runtime.InteropServices.DispId(3)]
        bool Contains(string name);
    }

    /// <summary>
    /// Flag-like members such as IsNullAble, IsPrimaryKey, ColumnHasDefault, UsingAlias,
    /// IsExpression and Checked are int rather than bool, and SetPrimaryKey takes an int, so these
    /// values travel as 32-bit integers. MaxLength alone is a 16-bit short.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("84e2bf74-14af-413f-8563-428b0d4b773d")]
    public interface IDefField
    {
        [System.Runtime.InteropServices.DispId(1)]
        string Name{get;}
        [System.Runtime.InteropServices.DispId(2)]
        int Type{get;}
        [System.Runtime.InteropServices.DispId(3)]
        short MaxLength{get;}
        [System.Runtime.InteropServices.DispId(4)]
        int IsNullAble{get;}
        [System.Runtime.InteropServices.DispId(5)]
        int IsPrimaryKey{get;}
        [System.Runtime.InteropServices.DispId(6)]
        int OctetLength{get;}
        [System.Runtime.InteropServices.DispId(7)]
        int NumericPrecision{get;}
        [System.Runtime.InteropServices.DispId(8)]
        int NumericScale{get;}
        [System.Runtime.InteropServices.DispId(9)]
        int DateTimePrecision{get;}
        [System.Runtime.InteropServices.DispId(10)]
        int ColumnHasDefault{get;}
        [System.Runtime.InteropServices.DispId(11)]
        string ColumnDefault{get;}
        [System.Runtime.InteropServices.DispId(12)]
        int ColumnFlags{get;}
        [System.Runtime.InteropServices.DispId(13)]
        string Description{get;}
        [System.Runtime.InteropServices.DispId(14)]
        CCParameterTypes SimpleType{get;}
        /// <summary>
        /// Value and OrdinalPosition are the only read-write properties of this interface, so
        /// IDispatch gives each of them a property put; every other property has only a property
        /// get.
        /// </summary>
        [System.Runtime.InteropServices.DispId(15)]
        string Value
        {
            get;
            set;
        }
        [System.Runtime.InteropServices.DispId(16)]
        DBSPParameterType Direction
        {
            get;
        }
        [System.Runtime.InteropServices.DispId(17)]
        void SetPrimaryKey(int isPK);
        [System.Runtime.InteropServices.DispId(18)]
        void Copy(IDefField Field, string Alias);
        [System.Runtime.InteropServices.DispId(19)]
        void RemoveAlias();
        [System.Runtime.InteropServices.DispId(20)]
        int OrdinalPosition
        {
            get;set;
        }
        /// <summary>
        /// The name and alias are changed through the methods SetAlias, RemoveAlias and SetNewName
        /// rather than through setters, because Alias and the name properties here are read-only.
        /// </summary>
        [System.Runtime.InteropServices.DispId(21)]
        void SetAlias(string newVal);
        [System.Runtime.InteropServices.DispId(22)]
        string Parent
        {
            get;set;
        }
        [System.Runtime.InteropServices.DispId(23)]
        string FullName
        {
            get;
        }
        [System.Runtime.InteropServices.DispId(24)]
        void SetNewName(string newName);
        [System.Runtime.InteropServices.DispId(25)]
        int UsingAlias
        {
            get;
        }
        [System.Runtime.InteropServices.DispId(26)]
        int IsExpression
        {
            get;
        }
        [System.Runtime.InteropServices.DispId(27)]
        string OriginalName
        {
            get;
        }
        [System.Runtime.InteropServices.DispId(28)]
        string Alias{get;}
        [System.Runtime.InteropServices.DispId(29)]
        int Checked{get;}
        IDataDictionary ExtProps{get;}
        string Size{get;}
    }

    /// <summary>
    /// DispIds 1 and 5 to 9 are used, so 2 to 4 are free.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("6b03cfa6-2f27-4ef5-8298-5f87cb719d28")]
    public interface IDefForeignKey
    {
        [System.Runtime.InteropServices.DispId(1)]
        string Name{get;}
        [System.Runtime.InteropServices.DispId(5)]
        string PKColumnName{get;}
        [System.Runtime.InteropServices.DispId(6)]
        string FKSchema{get;}
        [System.Runtime.InteropServices.DispId(7)]
        string FKCatalog{get;}
        [System.Runtime.InteropServices.DispId(8)]
        string FKTable{get;}
        [System.Runtime.InteropServices.DispId(9)]
        string FKColumnName{get;}
        IDataDictionary ExtProps{get;}
    }

    /// <summary>
    /// When an interface is exported to COM it does not carry the members of its base interface.
    /// Restating the IDBObject members here under their DispIds is therefore what makes them
    /// callable through IDefProcedure. In C# these declarations hide the inherited ones, and a
    /// single public method in an implementing class satisfies both.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("db747ebe-3c8f-4907-9653-3e461e3d7123")]
    public interface IDefProcedure : IDBObject
    {
        [System.Runtime.InteropServices.DispId(6)]
        void OpenSchema();
        [System.Runtime.InteropServices.DispId(7)]
        IDefFields Fields
        {
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        [System.Runtime.InteropServices.DispId(100)]
        string Name{get;}
        [System.Runtime.InteropServices.DispId(101)]
        void MoveFirst();
        [System.Runtime.InteropServices.DispId(102)]
        void MoveNext();
        [System.Runtime.InteropServices.DispId(103)]
        int Eof{get;}
        [System.Runtime.InteropServices.DispId(104)]
        void CloseRecordset();
        [System.Runtime.InteropServices.DispId(105)]
        void Refresh();
        [System.Runtime.InteropServices.DispId(106)]
        void AttachComponent([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] object pUnk);
        [System.Runtime.InteropServices.DispId(107)]
        void BreakConnect();
        [System.Runtime.InteropServices.DispId(108)]
        void Prepare();
        [System.Runtime.InteropServices.DispId(2)]
        string Catalog{get;}
        [System.Runtime.InteropServices.DispId(3)]
        string Schema{get;}
        [System.Runtime.InteropServices.DispId(4)]
        string Description{get;}
        [System.Runtime.InteropServices.DispId(5)]
        string Type{get;}
        [System.Runtime.InteropServices.DispId(17)]
        string Exception{get;}
        [System.Runtime.InteropServices.DispId(8)]
        IDefFields Parameters
        {
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        [System.Runtime.InteropServices.DispId(9)]
        void Execute();
        [System.Runtime.InteropServices.DispId(10)]
        int FetchInfoViaSchema
        {
            get;
            set;
        }
        /// <summary>
        /// Each interface numbers its own members: here FetchInfoViaSchema is 10 and UseSchema is
        /// 11, the reverse of IDefTable, so a DispId cached for one of the two interfaces does not
        /// carry over to the other.
        /// </summary>
        [System.Runtime.InteropServices.DispId(11)]
        int UseSchema
        {
            get;
            set;
        }
        [System.Runtime.InteropServices.DispId(12)]
        void SetActiveRecordSet(int lActive);
        [System.Runtime.InteropServices.DispId(13)]
        int GetRecordSetCount();
        /// <summary>
        /// MoveFirstRSet and MoveNextRSet return bool, which COM interop passes as VARIANT_BOOL by
        /// default. The int members of this interface pass plain 32-bit values.
        /// </summary>
        [System.Runtime.InteropServices.DispId(14)]
        bool MoveFirstRSet();
        [System.Runtime.InteropServices.DispId(15)]
        bool MoveNextRSet();
        [System.Runtime.InteropServices.DispId(16)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IDefFields GetMultFieldsSet();
        IDataDictionary ExtProps{get;}
        /// <summary>
        /// AttachXml takes object, so its argument travels as a VARIANT. IDefProcedure, IDefSQL and
        /// IDefTable give the parameter different names, but the signature is the same in each.
        /// </summary>
        [System.Runtime.InteropServices.DispId(200)]
        void AttachXml(object xmlDocument);
    }

    /// <summary>
    /// Restates the IDBObject members for COM as IDefProcedure does. Exception has DispId 10 here
    /// but 17 in IDefProcedure.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("348a932b-c57d-4644-850e-a6d8c21afbc4")]
    public interface IDefSQL : IDBObject
    {

        [System.Runtime.InteropServices.DispId(6)]
        void OpenSchema();
        [System.Runtime.InteropServices.DispId(7)]
        IDefFields Fields
        {
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        [System.Runtime.InteropServices.DispId(10)]
        string Exception{get;}
        [System.Runtime.InteropServices.DispId(100)]
        string Name{get;}
        [System.Runtime.InteropServices.DispId(101)]
        void MoveFirst();
        [System.Runtime.InteropServices.DispId(102)]
        void MoveNext();
        [System.Runtime.InteropServices.DispId(103)]
        int Eof{get;}
        [System.Runtime.InteropServices.DispId(104)]
        void CloseRecordset();
        [System.Runtime.InteropServices.DispId(105)]
        void Refresh();
        [System.Runtime.InteropServices.DispId(106)]
        void AttachComponent([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] object pUnk);
        [System.Runtime.InteropServices.DispId(107)]
        void BreakConnect();
        [System.Runtime.InteropServices.DispId(108)]
        void Prepare();

        [System.Runtime.InteropServices.DispIdAttribute(2)]
        string SQLStatment
        {
            get;
            set;
        }

        [System.Runtime.InteropServices.DispIdAttribute(3)]
        SQLParameterType ParameterType
        {
            get;
            set;
        }

        /// <summary>
        /// Execute here takes the statement text, whereas IDefProcedure.Execute takes no arguments.
        /// BatchExecute takes a whole script, and Silent is an int rather than a bool.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        void Execute(string SQL);

        [System.Runtime.InteropServices.DispIdAttribute(5)]
        void BatchExecute(string SQLScript, int Silent);

        [System.Runtime.InteropServices.DispIdAttribute(68)]
        void OpenSchemaDesign();

        [System.Runtime.InteropServices.DispIdAttribute(109)]
        void AttachXml(object strXml);
    }

    /// <summary>
    /// Add returns nothing, so through this interface the new entry can be reached only through the
    /// indexer. Remove takes an int index, while the indexer takes an object key.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("64da2c78-34c2-4d9b-a0b0-ecc8a9314149")]
    public interface IDefSQLs
    {
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        void Add(string SQLStatment);

        [System.Runtime.InteropServices.DispIdAttribute(2)]
        void Remove(int Index);

        [System.Runtime.InteropServices.DispIdAttribute(3)]
        int Count{get;}

        [System.Runtime.InteropServices.DispIdAttribute(4)]
        IDefSQL this[object Key]
        {
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
    }

    [System.Runtime.InteropServices.GuidAttribute("c276ac5a-5a73-45cc-a300-aab9e593bf98")]
    public interface IDefSchema
    {
        [System.Runtime.InteropServices.DispId(1)]
        string Name{get;}
        [System.Runtime.InteropServices.DispId(2)]
        string Owner{get;}
        [System.Runtime.InteropServices.DispId(3)]
        string Catalog{get;}
        IDataDictionary ExtProps{get;}
    }

    /// <summary>
    /// Among IDBObject's descendants this is the only one marked ComVisible(true), which overrides
    /// the assembly default. Like IDefProcedure, it restates the IDBObject members so that COM can
    /// see them.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("0d3124fd-73d9-4661-b7ac-97905769f39e")]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public interface IDefTable : CCDB.IDBObject
    {
        
        [System.Runtime.InteropServices.DispId(6)]
        void OpenSchema();
        
        [System.Runtime.InteropServices.DispId(7)]
        IDefFields Fields
        {
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        [System.Runtime.InteropServices.DispId(100)]
        string Name
        {
            get;
        }
        
        [System.Runtime.InteropServices.DispId(101)]
        void MoveFirst();
        
        [System.Runtime.InteropServices.DispId(102)]
        void MoveNext();
        
        [System.Runtime.InteropServices.DispId(103)]
        int Eof
        {
            get;
        }
        
        [System.Runtime.InteropServices.DispId(104)]
        void CloseRecordset();
        
        [System.Runtime.InteropServices.DispId(105)]
        void Refresh();
        
        [System.Runtime.InteropServices.DispId(106)]
        void AttachComponent([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object pUnk);
        
        [System.Runtime.InteropServices.DispId(107)]
        void BreakConnect();
        
        [System.Runtime.InteropServices.DispId(108)]
        void Prepare();
        
        [System.Runtime.InteropServices.DispId(2)]
        string Catalog
        {
            get;
        }
        
        [System.Runtime.InteropServices.DispId(3)]
        string Schema
        {
            get;
        }
        
        [System.Runtime.InteropServices.DispId(4)]
        string Description
        {
            get;
        }
        
        [System.Runtime.InteropServices.DispId(5)]
        string Type
        {
            get;
        }
        
        [System.Runtime.InteropServices.DispId(8)]
        int UseCustom
        {
            get;
            set;
        }
        
        [System.Runtime.InteropServices.DispId(9)]
        void SetSchemaToName();
        [System.Runtime.InteropServices.DispId(10)]
        int UseSchema
        {
            get;
            set;
        }
        
        [System.Runtime.InteropServices.DispId(11)]
        int FetchInfoViaSchema
        {
            get;
            set;
        }
        
        [System.Runtime.InteropServices.DispId(130)]
        CCDB.IDefForeignKeys ForeignKeys
        {
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        [System.Runtime.InteropServices.DispId(131)]
        void FetchForeignKeys();
        
        [System.Runtime.InteropServices.DispId(132)]
        void FetchPrimaryKeys();
        
        /// <summary>
        /// PrimaryKeys returns the same collection type as ForeignKeys, so both are read as
        /// IDefForeignKey items.
        /// </summary>
        [System.Runtime.InteropServices.DispId(133)]
        CCDB.IDefForeignKeys PrimaryKeys
        {
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// A write-only property: IDispatch exposes only a property put, and reading it in C# does
        /// not compile.
        /// </summary>
        [System.Runtime.InteropServices.DispId(134)]
        int AttachTableName
        {
            set;
        }
        
        [System.Runtime.InteropServices.DispId(135)]
        string Alias
        {
            get;
            set;
        }
        
        IDataDictionary ExtProps{ get;}
        [System.Runtime.InteropServices.DispId(200)]
        void AttachXml(object strXmlDocument);
        [System.Runtime.InteropServices.DispId(201)]
        IDefEvents Events{get;}

        [System.Runtime.InteropServices.DispId(202)]
        void OpenSchemaUnsort();

        /// <summary>
        /// UseDelimiters and SortFields are bool and have no DispId, so over IDispatch they pass as
        /// VARIANT_BOOL under runtime-generated numbers.
        /// </summary>
        bool UseDelimiters
        {
            get;
            set;
        }

        bool SortFields
        {
            get;
            set;
        }
    }

    /// <summary>
    /// The indexer returns IDBObject, not IDefTable, so a caller that needs Catalog, Schema, keys
    /// or events has to cast the item, or call QueryInterface on it, to get IDefTable.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("9de67be5-ba33-4ced-94db-c31da6d0b17a")]
    public interface IDefTables
    {
        [System.Runtime.InteropServices.DispId(2)]
        IDBObject this[object Key]
        {
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }

        [System.Runtime.InteropServices.DispId(3)]
        int Count{get;}

        [System.Runtime.InteropServices.DispId(4)]
        bool Contains(string tableName);
    }

    /// <summary>
    /// The collections below follow IDefTables: indexer by name or position, Count, Contains.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("715e7493-d3d6-4c7b-ac25-4818ffe9ed51")]
    public interface IDefFields
    {
        [System.Runtime.InteropServices.DispId(2)]
        IDefField this[object key]{get;}
        [System.Runtime.InteropServices.DispId(3)]
        int Count{get;}
        [System.Runtime.InteropServices.DispId(4)]
        bool Contains(string fieldName);
    }

    [System.Runtime.InteropServices.GuidAttribute("7fe357f9-e35d-4806-9f7b-c609593f6abe")]
    public interface IDefCatalogs
    {
        [System.Runtime.InteropServices.DispId(2)]
        IDefCatalog this[object key]{get;}
        [System.Runtime.InteropServices.DispId(3)]
        int Count{get;}
        [System.Runtime.InteropServices.DispId(4)]
        bool Contains(string catalogName);
    }

    [System.Runtime.InteropServices.GuidAttribute("179360c6-2a3c-4f41-a2f1-4887a8bc1e17")]
    public interface IDefSchemas
    {
        [System.Runtime.InteropServices.DispId(2)]
        IDefSchema this[object key]{get;}
        [System.Runtime.InteropServices.DispId(3)]
        int Count{get;}
        [System.Runtime.InteropServices.DispId(4)]
        bool Contains(string schemaName);
    }

    [System.Runtime.InteropServices.GuidAttribute("4ad37a7e-2d51-4e3d-a325-e0fa2170daef")]
    public interface IDefProcedures
    {
        [System.Runtime.InteropServices.DispId(2)]
        IDefProcedure this[object key]{get;}
        [System.Runtime.InteropServices.DispId(3)]
        int Count{get;}
        [System.Runtime.InteropServices.DispId(4)]
        bool Contains(string procedureName);
    }

    [System.Runtime.InteropServices.GuidAttribute("f80f1ce6-a0fe-4738-b333-ee8e29a606a4")]
    public interface IDefForeignKeys
    {
        [System.Runtime.InteropServices.DispId(2)]
        IDefForeignKey this[object key]{get;}
        [System.Runtime.InteropServices.DispId(3)]
        int Count{get;}
        [System.Runtime.InteropServices.DispId(4)]
        bool Contains(string keyName);
    }

    /// <summary>
    /// Both properties are read-only, so nothing can change a record's contents through this
    /// interface.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.GuidAttribute("1DD096B6-5373-371F-9988-61F398293CEC")]
    public interface IDictionaryRecord
    {
        [System.Runtime.InteropServices.DispId(1610743808)]
        string Name
        {
           get;
        }

        [System.Runtime.InteropServices.DispId(1610743809)]
        string Data
        {
            get;
        }
    }

    /// <summary>
    /// Offers only a setter-style method, so the SQL text cannot be read back through this
    /// interface.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("ad77d526-05fb-46e2-8c13-e42f0a1eae66")]
    public interface ISQLParser
    {
        [System.Runtime.InteropServices.DispId(1)]
        void SetSQL(string newValue);
    }

    /// <summary>
    /// InterfaceIsIDispatch makes this a dispatch-only interface. A call to OnCloseAll therefore
    /// goes through IDispatch::Invoke with DispId 1, and that number alone binds the call, with no
    /// vtable layout involved.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("c50bf68b-8993-4176-8000-7495876ea282")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    public interface _IConnectionsEvents
    {

        [System.Runtime.InteropServices.DispIdAttribute(1)]
        int OnCloseAll();
    }

}
