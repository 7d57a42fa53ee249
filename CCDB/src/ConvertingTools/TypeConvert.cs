/*
 * Translates enum values between type systems: ELRINEX simple types and procedure parameter types
 * become CCParameterTypes, System.Data.DbType and ELRINEX procedure parameter types become OLE DB
 * DBTYPEENUM codes, and ELRINEX parameter directions become DBSPParameterType values. Each method
 * is a self-contained switch with no shared state, so the methods can be called in any order and
 * on any thread. Every method ends in a default branch: CCMemo for the CC mappings, DBTYPE_VARIANT
 * for the OLE DB mappings and UNKNOWN for directions. An unlisted or out-of-range enum value, such
 * as an integer cast to the enum, therefore yields that fallback instead of throwing.
 */
using System;
using ELRINEX;

namespace CCDB.ConvertingTools
{
    /// <summary>
    /// No access modifier is given, so the class is internal and only code in this assembly can
    /// call these helpers.
    /// </summary>
    static class TypeConvert
    {
        /// <summary>
        /// Maps each of the nine listed simple types to the CC member of the same name, so the
        /// mapping is one-to-one for those nine.
        /// </summary>
        public static CCParameterTypes ToCcParameterType(ElrinexSimpleTypes t)
        {
            switch (t)
            {
                case ElrinexSimpleTypes.CCInteger:
                    return CCParameterTypes.CCInteger;
                case ElrinexSimpleTypes.CCFloat:
                    return CCParameterTypes.CCFloat;
                case ElrinexSimpleTypes.CCText:
                    return CCParameterTypes.CCText;
                case ElrinexSimpleTypes.CCDateTime:
                    return CCParameterTypes.CCDateTime;
                case ElrinexSimpleTypes.CCMemo:
                    return CCParameterTypes.CCMemo;
                case ElrinexSimpleTypes.CCBoolean:
                    return CCParameterTypes.CCBoolean;
                case ElrinexSimpleTypes.CCSingle:
                    return CCParameterTypes.CCSingle;
                case ElrinexSimpleTypes.CCDate:
                    return CCParameterTypes.CCDate;
                case ElrinexSimpleTypes.CCTime:
                    return CCParameterTypes.CCTime;
                // Any simple type not listed above falls back to CCMemo, the free-text type. A
                // caller receives no signal that the input was unrecognised.
                default:
                    return CCParameterTypes.CCMemo;
            }            
        }

        /// <summary>
        /// This is a many-to-one mapping. BigInt, Int, SmallInt and TinyInt all collapse to
        /// CCInteger. Decimal, Numeric and Double collapse to CCFloat, while Real alone becomes
        /// CCSingle. All character and text kinds become CCText. For example, SmallInt gives
        /// CCInteger and Real gives CCSingle, so the source width and precision cannot be recovered
        /// from the result.
        /// </summary>
        public static CCParameterTypes ToCcParameterType(ElrinexProcParamTypes t)
        {
            switch (t)
            {
                case ElrinexProcParamTypes.BigInt:
                    return CCParameterTypes.CCInteger;
                case ElrinexProcParamTypes.Bit:
                    return CCParameterTypes.CCBoolean;
                case ElrinexProcParamTypes.Char:
                    return CCParameterTypes.CCText;
                case ElrinexProcParamTypes.DateTime:
                    return CCParameterTypes.CCDateTime;
                case ElrinexProcParamTypes.Decimal:
                    return CCParameterTypes.CCFloat;
                case ElrinexProcParamTypes.Numeric:
                    return CCParameterTypes.CCFloat;
                case ElrinexProcParamTypes.Double:
                    return CCParameterTypes.CCFloat;
                case ElrinexProcParamTypes.Int:
                    return CCParameterTypes.CCInteger;
                case ElrinexProcParamTypes.NChar:
                    return CCParameterTypes.CCText;
                case ElrinexProcParamTypes.NVarChar:
                    return CCParameterTypes.CCText;
                case ElrinexProcParamTypes.NText:
                    return CCParameterTypes.CCText;
                case ElrinexProcParamTypes.Real:
                    return CCParameterTypes.CCSingle;
                // SmallDateTime and Timestamp share CCDateTime with DateTime. Only Date maps to
                // CCDate and only Time maps to CCTime.
                case ElrinexProcParamTypes.SmallDateTime:
                    return CCParameterTypes.CCDateTime;
                case ElrinexProcParamTypes.SmallInt:
                    return CCParameterTypes.CCInteger;
                case ElrinexProcParamTypes.VarChar:
                    return CCParameterTypes.CCText;
                case ElrinexProcParamTypes.Time:
                    return CCParameterTypes.CCTime;
                case ElrinexProcParamTypes.TinyInt:
                    return CCParameterTypes.CCInteger;
                case ElrinexProcParamTypes.Text:
                    return CCParameterTypes.CCText;
                case ElrinexProcParamTypes.Date:
                    return CCParameterTypes.CCDate;
                case ElrinexProcParamTypes.Timestamp:
                    return CCParameterTypes.CCDateTime;
                // RecordSet has no scalar CC counterpart and is given CCMemo, the same value as
                // the default branch.
                case ElrinexProcParamTypes.RecordSet:
                    return CCParameterTypes.CCMemo;
                default:
                    return CCParameterTypes.CCMemo;
            }
        }

        /// <summary>
        /// ANSI string kinds map to DBTYPE_STR, while Unicode String and StringFixedLength map to
        /// DBTYPE_BSTR. The fixed-length flag is dropped in both cases.
        /// </summary>
        public static DBTYPEENUM ToOleDbTypes(System.Data.DbType t)
        {
            switch (t)
            {
                case System.Data.DbType.AnsiString:
                    return DBTYPEENUM.DBTYPE_STR;
                case System.Data.DbType.AnsiStringFixedLength:
                    return DBTYPEENUM.DBTYPE_STR;
                case System.Data.DbType.Binary:
                    return DBTYPEENUM.DBTYPE_BYTES;
                case System.Data.DbType.Boolean:
                    return DBTYPEENUM.DBTYPE_BOOL;
                case System.Data.DbType.Byte:
                    return DBTYPEENUM.DBTYPE_UI1;
                // Currency shares DBTYPE_DECIMAL with Decimal, so the two cannot be told apart
                // after conversion.
                case System.Data.DbType.Currency:
                    return DBTYPEENUM.DBTYPE_DECIMAL;
                // Date, DateTime, DateTime2 and DateTimeOffset all map to the single DBTYPE_DATE
                // code. Only Time gets the separate DBTYPE_DBTIME.
                case System.Data.DbType.Date:
                    return DBTYPEENUM.DBTYPE_DATE;
                case System.Data.DbType.DateTime:
                    return DBTYPEENUM.DBTYPE_DATE;
                case System.Data.DbType.DateTime2:
                    return DBTYPEENUM.DBTYPE_DATE;
                case System.Data.DbType.DateTimeOffset:
                    return DBTYPEENUM.DBTYPE_DATE;
                case System.Data.DbType.Decimal:
                    return DBTYPEENUM.DBTYPE_DECIMAL;
                case System.Data.DbType.Double:
                    return DBTYPEENUM.DBTYPE_R8;
                case System.Data.DbType.Guid:
                    return DBTYPEENUM.DBTYPE_GUID;
                case System.Data.DbType.Int16:
                    return DBTYPEENUM.DBTYPE_I2;
                case System.Data.DbType.Int32:
                    return DBTYPEENUM.DBTYPE_I4;
                case System.Data.DbType.Int64:
                    return DBTYPEENUM.DBTYPE_I8;
                // Object goes to DBTYPE_VARIANT. Xml, further down, and the default branch also
                // return VARIANT, so three paths share this result.
                case System.Data.DbType.Object:
                    return DBTYPEENUM.DBTYPE_VARIANT;
                case System.Data.DbType.SByte:
                    return DBTYPEENUM.DBTYPE_I1;
                case System.Data.DbType.Single:
                    return DBTYPEENUM.DBTYPE_R4;
                case System.Data.DbType.String:
                    // Both Unicode string kinds use DBTYPE_BSTR. This matches how the ELRINEX
                    // overload below treats the N-prefixed kinds.
                    return DBTYPEENUM.DBTYPE_BSTR;
                case System.Data.DbType.StringFixedLength:
                    return DBTYPEENUM.DBTYPE_BSTR;
                case System.Data.DbType.Time:
                    return DBTYPEENUM.DBTYPE_DBTIME;
                case System.Data.DbType.UInt16:
                    return DBTYPEENUM.DBTYPE_UI2;
                case System.Data.DbType.UInt32:
                    return DBTYPEENUM.DBTYPE_UI4;
                case System.Data.DbType.UInt64:
                    return DBTYPEENUM.DBTYPE_UI8;
                case System.Data.DbType.VarNumeric:
                    return DBTYPEENUM.DBTYPE_NUMERIC;
                case System.Data.DbType.Xml:
                    return DBTYPEENUM.DBTYPE_VARIANT;
                default:
                    return DBTYPEENUM.DBTYPE_VARIANT;
            }            
        }

        /// <summary>
        /// This overload differs from the DbType overload for dates. DateTime, SmallDateTime and
        /// Timestamp become DBTYPE_DBTIMESTAMP, and only Date becomes DBTYPE_DATE. Integer widths
        /// map to sized codes: BigInt to I8, Int to I4, SmallInt to I2 and TinyInt to I1.
        /// </summary>
        public static DBTYPEENUM ToOleDbTypes(ElrinexProcParamTypes t)
        {
            switch (t)
            {
                case ElrinexProcParamTypes.BigInt:
                    return DBTYPEENUM.DBTYPE_I8;
                case ElrinexProcParamTypes.Bit:
                    return DBTYPEENUM.DBTYPE_BOOL;
                // Char is the only character kind that yields DBTYPE_STR. VarChar and Text further
                // down yield DBTYPE_BSTR together with the N-prefixed kinds.
                case ElrinexProcParamTypes.Char:
                    return DBTYPEENUM.DBTYPE_STR;
                case ElrinexProcParamTypes.DateTime:
                    return DBTYPEENUM.DBTYPE_DBTIMESTAMP;
                case ElrinexProcParamTypes.Decimal:
                    return DBTYPEENUM.DBTYPE_DECIMAL;
                // Decimal and Numeric keep separate codes here, DBTYPE_DECIMAL and DBTYPE_NUMERIC.
                // In ToCcParameterType, by contrast, both become CCFloat.
                case ElrinexProcParamTypes.Numeric:
                    return DBTYPEENUM.DBTYPE_NUMERIC;
                case ElrinexProcParamTypes.Double:
                    return DBTYPEENUM.DBTYPE_R8;
                case ElrinexProcParamTypes.Int:
                    return DBTYPEENUM.DBTYPE_I4;
                case ElrinexProcParamTypes.NChar:
                    return DBTYPEENUM.DBTYPE_BSTR;
                case ElrinexProcParamTypes.NVarChar:
                    return DBTYPEENUM.DBTYPE_BSTR;
                case ElrinexProcParamTypes.NText:
                    return DBTYPEENUM.DBTYPE_BSTR;
                case ElrinexProcParamTypes.Real:
                    return DBTYPEENUM.DBTYPE_R4;
                case ElrinexProcParamTypes.SmallDateTime:
                    return DBTYPEENUM.DBTYPE_DBTIMESTAMP;
                case ElrinexProcParamTypes.SmallInt:
                    return DBTYPEENUM.DBTYPE_I2;
                case ElrinexProcParamTypes.VarChar:
                    return DBTYPEENUM.DBTYPE_BSTR;
                case ElrinexProcParamTypes.Time:
                    return DBTYPEENUM.DBTYPE_DBTIME;
                // TinyInt maps to the signed one-byte DBTYPE_I1. In the DbType overload, Byte maps
                // to the unsigned DBTYPE_UI1.
                case ElrinexProcParamTypes.TinyInt:
                    return DBTYPEENUM.DBTYPE_I1;
                case ElrinexProcParamTypes.Text:
                    return DBTYPEENUM.DBTYPE_BSTR;
                case ElrinexProcParamTypes.Date:
                    return DBTYPEENUM.DBTYPE_DATE;
                case ElrinexProcParamTypes.Timestamp:
                    return DBTYPEENUM.DBTYPE_DBTIMESTAMP;
                // RecordSet has no scalar OLE DB code and returns DBTYPE_VARIANT, the same value
                // as the default branch. This parallels the CCMemo fallback in ToCcParameterType.
                case ElrinexProcParamTypes.RecordSet:
                    return DBTYPEENUM.DBTYPE_VARIANT;
                default:
                    return DBTYPEENUM.DBTYPE_VARIANT;
            }
        }

        /// <summary>
        /// Maps each of the five named directions to the DBSPParameterType member of matching name.
        /// Because the default branch also returns UNKNOWN, an explicit Unknown and an unlisted
        /// value produce the same result.
        /// </summary>
        public static DBSPParameterType ToDbSpParameterType(ElrinexParameterDirection t)
        {
            switch (t)
            {
                case ElrinexParameterDirection.Unknown:
                    return DBSPParameterType.UNKNOWN;
                case ElrinexParameterDirection.Input:
                    return DBSPParameterType.INPUT;
                case ElrinexParameterDirection.Output:
                    return DBSPParameterType.OUTPUT;
                case ElrinexParameterDirection.InputOutput:
                    return DBSPParameterType.INPUTOUTPUT;
                case ElrinexParameterDirection.ReturnValue:
                    return DBSPParameterType.RETURNVALUE;
                default:
                    return DBSPParameterType.UNKNOWN;
            }                        
        }
    }
}
