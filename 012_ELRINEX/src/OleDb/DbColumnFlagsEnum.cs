namespace ELRINEX.OleDb
{
    /// <summary>
    /// OLE DB DBCOLUMNFLAGS bits read from the COLUMN_FLAGS of the schema rowsets.
    /// </summary>
    [System.Flags]
    internal enum DbColumnFlagsEnum
    {
        DBCOLUMNFLAGS_ISFIXEDLENGTH = 0x10,
        DBCOLUMNFLAGS_ISNULLABLE = 0x20,
        DBCOLUMNFLAGS_ISLONG = 0x80
    }
}
