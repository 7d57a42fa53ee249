/*
 * Declares COM-hidden types for the project object model. They are an IProject wrapper that takes
 * an ICCProject, a numeric data-type enum, and plain records of string fields naming catalogs,
 * schemas, tables, columns and foreign-key pairs.
 */
using System;
using System.Runtime.InteropServices;

using CCPROJECTLib;
    
namespace DD.GUI.CcsOM
{
    #region IProject interface

    [ComVisible(false)]
    public interface IProject
    {
        CcdbConnections Connections { get; }
        ICCProject CCProject { get; }
        string Path { get; }

        void WrapProject(ICCProject project);
    }

    #endregion

	/// <summary>
	/// Member values are set explicitly and do not follow declaration order; CCInteger is 0 though
	/// declared eighth. Code that stores or compares these as integers depends on the numbers, so
	/// reordering members is harmless but renumbering is not.
	/// </summary>
	[ComVisible(false)]
	public enum CcdbDataTypes
	{
        /// <summary>
        /// Memo
        /// </summary>
        CCMemo = 4,
		/// <summary>
		/// Time with format
		/// </summary>
        CCTime = 8,
		/// <summary>
		/// Time without format
		/// </summary>
        CCDateTime = 3,
		/// <summary>
		/// Date with format
		/// </summary>
        CCDate = 7,
		/// <summary>
		/// General Boolean
		/// </summary>
        CCBoolean = 5,
		/// <summary>
		/// CCReal
		/// </summary>
        CCSingle = 6,
		/// <summary>
		/// General Number
		/// </summary>
        CCFloat = 1,
		/// <summary>
		/// CCInteger
		/// </summary>
        CCInteger = 0,
		/// <summary>
		/// Text
		/// </summary>
        CCText = 2
	};

	[ComVisible(false)]
	public struct CcdbRecord
	{
        public string CatalogName;
        public string SchemaName;
	};

	[ComVisible(false)]
	public struct CcdbTableRecord
	{
        public string CatalogName;
        public string SchemaName;
        public string TableName;
	};

	/// <summary>
	/// All six fields are strings, so a default-constructed record holds null in each of them.
	/// </summary>
	[ComVisible(false)]
	public struct CcdbForeignKeyRecord
	{
        public string FkCatalogName;
        public string FKSchemaName;
        public string FkTableName;
        public string FkColumnName;
        public string PkTableName;
        public string PkColumnName;
	};

    [ComVisible(false)]
    public struct CCForeignKey
    {
        public string ForeingKeyColumn;
        public string PrimaryKeyCatalog;
        public string PrimaryKeySchema;
        public string PrimaryKeyTable;
        public string PrimaryKeyColumn;
    }

    [ComVisible(false)]
    public struct CCColumn
    {
        public string Name;
        public string Type;
    }
}
