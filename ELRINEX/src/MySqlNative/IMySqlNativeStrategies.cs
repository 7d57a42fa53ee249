namespace ELRINEX.MySqlNative
{
    /// <summary>
    /// Strategy for GetColumns() interface member.
    /// </summary>
    internal interface IMySqlNativeGetColumnsStrategy
    {
        DataTableEx GetColumns(string catalog, string schema, string table);
    }

    /// <summary>
    /// Strategy for GetPrimaryKeys() interface member.
    /// </summary>
    internal interface IMySqlNativeGetPrimaryKeysStrategy
    {
        DataTableEx GetPrimaryKeys(string catalog, string schema, string table);
    }
}
