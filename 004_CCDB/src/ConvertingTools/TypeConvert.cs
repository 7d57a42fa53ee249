using System;
using ELRINEX;

namespace CCDB.ConvertingTools
{
    static class TypeConvert
    {
        public static CCParameterTypes ToCcParameterType(ElrinexSimpleTypes t)
        {
            switch (t)
            {
                case ElrinexSimpleTypes.DbSmallInt:
                    return CCParameterTypes.CCInteger;
                case ElrinexSimpleTypes.DbReal:
                    return CCParameterTypes.CCFloat;
                case ElrinexSimpleTypes.DbString:
                    return CCParameterTypes.CCText;
                case ElrinexSimpleTypes.DbDateTime:
                    return CCParameterTypes.CCDateTime;
                case ElrinexSimpleTypes.DbMemo:
                    return CCParameterTypes.CCMemo;
                case ElrinexSimpleTypes.DbBoolean:
                    return CCParameterTypes.CCBoolean;
                case ElrinexSimpleTypes.DbSingle:
                    return CCParameterTypes.CCSingle;
                case ElrinexSimpleTypes.DbDate:
                    return CCParameterTypes.CCDate;
                case ElrinexSimpleTypes.DbTime:
                    return CCParameterTypes.CCTime;
                default:
                    return CCParameterTypes.CCMemo;
            }            
        }

        public static CCParameterTypes ToCcParameterType(ElrinexProcParamTypes t)
        {
            switch (t)
            {
                case ElrinexProcParamTypes.DbInteger:
                    return CCParameterTypes.CCInteger;
                case ElrinexProcParamTypes.DbBoolean:
                    return CCParameterTypes.CCBoolean;
                case ElrinexProcParamTypes.DbChar:
                    return CCParameterTypes.CCText;
                case ElrinexProcParamTypes.DbDateTime:
                    return CCParameterTypes.CCDateTime;
                case ElrinexProcParamTypes.DbDecimal:
                    return CCParameterTypes.CCFloat;
                case ElrinexProcParamTypes.DbNumeric:
                    return CCParameterTypes.CCInteger;
                case ElrinexProcParamTypes.DbDouble:
                    return CCParameterTypes.CCFloat;
                case ElrinexProcParamTypes.DbInt32:
                    return CCParameterTypes.CCInteger;
                case ElrinexProcParamTypes.DbImage:
                    return CCParameterTypes.CCText;
                case ElrinexProcParamTypes.DbMemo:
                    return CCParameterTypes.CCText;
                case ElrinexProcParamTypes.DbNText:
                    return CCParameterTypes.CCText;
                case ElrinexProcParamTypes.DbSingle:
                    return CCParameterTypes.CCSingle;
                case ElrinexProcParamTypes.DbSmallDateTime:
                    return CCParameterTypes.CCDateTime;
                case ElrinexProcParamTypes.DbInt16:
                    return CCParameterTypes.CCInteger;
                case ElrinexProcParamTypes.DbString:
                    return CCParameterTypes.CCText;
                case ElrinexProcParamTypes.DbTime:
                    return CCParameterTypes.CCTime;
                case ElrinexProcParamTypes.DbSByte:
                    return CCParameterTypes.CCInteger;
                case ElrinexProcParamTypes.DbText:
                    return CCParameterTypes.CCText;
                case ElrinexProcParamTypes.DbDate:
                    return CCParameterTypes.CCDate;
                case ElrinexProcParamTypes.DbTimeStamp:
                    return CCParameterTypes.CCTime;
                case ElrinexProcParamTypes.DbBLOB:
                    return CCParameterTypes.CCMemo;
                default:
                    return CCParameterTypes.CCMemo;
            }
        }

        public static OleDbTypes ToOleDbTypes(System.Data.DbType t)
        {
            switch (t)
            {
                case System.Data.DbType.AnsiString:
                    return OleDbTypes.DBTYPE_STR;
                case System.Data.DbType.AnsiStringFixedLength:
                    return OleDbTypes.DBTYPE_STR;
                case System.Data.DbType.Binary:
                    return OleDbTypes.DBTYPE_ARRAY;
                case System.Data.DbType.Boolean:
                    return OleDbTypes.DBTYPE_BOOL;
                case System.Data.DbType.Byte:
                    return OleDbTypes.DBTYPE_UI1;
                case System.Data.DbType.Currency:
                    return OleDbTypes.DBTYPE_DECIMAL;
                case System.Data.DbType.Date:
                    return OleDbTypes.DBTYPE_DATE;
                case System.Data.DbType.DateTime:
                    return OleDbTypes.DBTYPE_DATE;
                case System.Data.DbType.DateTime2:
                    return OleDbTypes.DBTYPE_DATE;
                case System.Data.DbType.DateTimeOffset:
                    return OleDbTypes.DBTYPE_DATE;
                case System.Data.DbType.Decimal:
                    return OleDbTypes.DBTYPE_DECIMAL;
                case System.Data.DbType.Double:
                    return OleDbTypes.DBTYPE_R8;
                case System.Data.DbType.Guid:
                    return OleDbTypes.DBTYPE_GUID;
                case System.Data.DbType.Int16:
                    return OleDbTypes.DBTYPE_I2;
                case System.Data.DbType.Int32:
                    return OleDbTypes.DBTYPE_I4;
                case System.Data.DbType.Int64:
                    return OleDbTypes.DBTYPE_I8;
                case System.Data.DbType.Object:
                    return OleDbTypes.DBTYPE_VARIANT;
                case System.Data.DbType.SByte:
                    return OleDbTypes.DBTYPE_I1;
                case System.Data.DbType.Single:
                    return OleDbTypes.DBTYPE_R4;
                case System.Data.DbType.String:
                    return OleDbTypes.DBTYPE_BSTR;
                case System.Data.DbType.StringFixedLength:
                    return OleDbTypes.DBTYPE_BSTR;
                case System.Data.DbType.Time:
                    return OleDbTypes.DBTYPE_DBTIME;
                case System.Data.DbType.UInt16:
                    return OleDbTypes.DBTYPE_UI2;
                case System.Data.DbType.UInt32:
                    return OleDbTypes.DBTYPE_UI4;
                case System.Data.DbType.UInt64:
                    return OleDbTypes.DBTYPE_UI8;
                case System.Data.DbType.VarNumeric:
                    return OleDbTypes.DBTYPE_NUMERIC;
                case System.Data.DbType.Xml:
                    return OleDbTypes.DBTYPE_VARIANT;
                default:
                    return OleDbTypes.DBTYPE_VARIANT;
            }            
        }

        public static OleDbTypes ToOleDbTypes(ElrinexProcParamTypes t)
        {
            switch (t)
            {
                case ElrinexProcParamTypes.DbInteger:
                    return OleDbTypes.DBTYPE_I8;
                case ElrinexProcParamTypes.DbBoolean:
                    return OleDbTypes.DBTYPE_BOOL;
                case ElrinexProcParamTypes.DbChar:
                    return OleDbTypes.DBTYPE_STR;
                case ElrinexProcParamTypes.DbDateTime:
                    return OleDbTypes.DBTYPE_DBTIMESTAMP;
                case ElrinexProcParamTypes.DbDecimal:
                    return OleDbTypes.DBTYPE_DECIMAL;
                case ElrinexProcParamTypes.DbNumeric:
                    return OleDbTypes.DBTYPE_NUMERIC;
                case ElrinexProcParamTypes.DbDouble:
                    return OleDbTypes.DBTYPE_R8;
                case ElrinexProcParamTypes.DbInt32:
                    return OleDbTypes.DBTYPE_I4;
                case ElrinexProcParamTypes.DbImage:
                    return OleDbTypes.DBTYPE_BSTR;
                case ElrinexProcParamTypes.DbMemo:
                    return OleDbTypes.DBTYPE_BSTR;
                case ElrinexProcParamTypes.DbNText:
                    return OleDbTypes.DBTYPE_BSTR;
                case ElrinexProcParamTypes.DbSingle:
                    return OleDbTypes.DBTYPE_R4;
                case ElrinexProcParamTypes.DbSmallDateTime:
                    return OleDbTypes.DBTYPE_DBTIMESTAMP;
                case ElrinexProcParamTypes.DbInt16:
                    return OleDbTypes.DBTYPE_I2;
                case ElrinexProcParamTypes.DbString:
                    return OleDbTypes.DBTYPE_BSTR;
                case ElrinexProcParamTypes.DbTime:
                    return OleDbTypes.DBTYPE_DBTIME;
                case ElrinexProcParamTypes.DbSByte:
                    return OleDbTypes.DBTYPE_I1;
                case ElrinexProcParamTypes.DbText:
                    return OleDbTypes.DBTYPE_BSTR;
                case ElrinexProcParamTypes.DbDate:
                    return OleDbTypes.DBTYPE_DATE;
                case ElrinexProcParamTypes.DbTimeStamp:
                    return OleDbTypes.DBTYPE_DBTIME;
                case ElrinexProcParamTypes.DbBLOB:
                    return OleDbTypes.DBTYPE_VARIANT;
                default:
                    return OleDbTypes.DBTYPE_VARIANT;
            }
        }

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
