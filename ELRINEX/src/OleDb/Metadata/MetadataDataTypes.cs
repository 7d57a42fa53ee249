namespace ELRINEX.OleDb.Metadata
{
	/// <summary>
	/// Data type codes of the OLE DB schema rowsets, named as in ADO.
	/// </summary>
	internal enum MetadataDataTypes
	{
		AdEmpty = 0, AdSmallInt = 2, AdInteger = 3, AdSingle = 4, AdDouble = 5, AdCurrency = 6, AdDate = 7,
		AdBSTR = 8, AdIDispatch = 9, AdError = 10, AdBoolean = 11, AdVariant = 12, AdIUnknown = 13,
		AdDecimal = 14, AdTinyInt = 16, AdUnsignedTinyInt = 17, AdUnsignedSmallInt = 18, AdUnsignedInt = 19,
		AdBigInt = 20, AdUnsignedBigInt = 21, AdFileTime = 64, AdGuid = 72, AdBinary = 128, AdChar = 129,
		AdWChar = 130, AdNumeric = 131, AdDBDate = 133, AdDBTime = 134, AdDBTimeStamp = 135,
		AdPropVariant = 138, AdVarNumeric = 139, AdVarChar = 200, AdLongVarChar = 201, AdVarWChar = 202,
		AdLongVarWChar = 203, AdVarBinary = 204, AdLongVarBinary = 205
	}
}
