/*
 * Declares the command contracts for acting on entries in the tree. They are a base Execute, a
 * lookup command, and one command each for catalog, schema, table and column entries. The lookup
 * command finds entries by a string access path and keeps Root, Entry and AccessPath as state.
 * Each level command keeps its target entry and the names of its enclosing containers as
 * properties. It also offers Execute overloads that take the same values as arguments. All of
 * these types are hidden from COM.
 */
using System.Runtime.InteropServices;

namespace DD.GUI.BaseEntryCommands
{
    #region IBaseEntryCommand

    [ComVisible(false)]
    public interface IBaseEntryCommand
    {
        void Execute();
    }

    #endregion
    #region IGetElementCommand

    [ComVisible(false)]
    public interface IGetElementCommand : IBaseEntryCommand
    {
        /// <summary>
        /// Root, Entry and AccessPath are plain read-write state, and each lookup method below also
        /// takes its own accessPath argument.
        /// </summary>
        BaseEntry Root { get; set; }
        BaseEntry Entry { get; set; }
        string[] AccessPath { get; set; }

        /// <summary>
        /// Each getter returns the entry for the given path typed to one level, while GetEntry
        /// returns the untyped BaseEntry.
        /// </summary>
        BaseEntry GetEntry(string[] accessPath);
        BaseEntryCatalog GetCatalog(string[] accessPath);
        BaseEntrySchema GetSchema(string[] accessPath);
        BaseEntryTable GetTable(string[] accessPath);
        BaseEntryColumn GetColumn(string[] accessPath);
    }

    #endregion
    #region IBaseEntryCatalogCommand

    [ComVisible(false)]
    public interface IBaseEntryCatalogCommand : IBaseEntryCommand
    {
        BaseEntryCatalog Entry { get; set; }

        void Execute(BaseEntryCatalog entry);
    }

    #endregion
    #region IBaseEntrySchemaCommand

    [ComVisible(false)]
    public interface IBaseEntrySchemaCommand : IBaseEntryCommand
    {
        BaseEntrySchema Entry { get; set; }
        string Catalog { get; set; }

        void Execute(BaseEntrySchema entry);
        /// <summary>
        /// The longer overload adds the enclosing catalog name to match the Catalog property, and
        /// the table and column commands extend this pattern with schema and table names.
        /// </summary>
        void Execute(BaseEntrySchema entry, string catalog);
    }

    #endregion
    #region IBaseEntryTableCommand

    [ComVisible(false)]
    public interface IBaseEntryTableCommand : IBaseEntryCommand
    {
        BaseEntryTable Entry { get; set; }
        string Catalog { get; set; }
        string Schema { get; set; }

        void Execute(BaseEntryTable entry);
        void Execute(BaseEntryTable entry, string catalog, string schema);
    }

    #endregion
    #region IBaseEntryColumnCommand

    [ComVisible(false)]
    public interface IBaseEntryColumnCommand : IBaseEntryCommand
    {
        BaseEntryColumn Entry { get; set; }
        string Catalog { get; set; }
        string Schema { get; set; }
        string Table { get; set; }

        void Execute(BaseEntryColumn entry);
        void Execute(BaseEntryColumn entry, string catalog, string schema, string table);
    }

    #endregion
}
