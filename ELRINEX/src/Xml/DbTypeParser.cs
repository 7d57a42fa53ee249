/*
 * Maps procedure parameter types, given either as the ElrinexProcParamTypes enum or as its name,
 * to System.Data.DbType. The string overload parses the name and defers to the enum overload.
 * Unknown values from either route become DbType.Object.
 */
using System;
using System.Data;

namespace ELRINEX.Xml {
    internal static class DbTypeParser {
        
      public static DbType Parse( ElrinexProcParamTypes p ) {
        switch (p) {
          case ElrinexProcParamTypes.BigInt:
            return DbType.Int64;
          case ElrinexProcParamTypes.Bit:
            return DbType.Boolean;
          // Only Char maps to the ANSI string type; VarChar, Text and the N-prefixed types all map
          // to the Unicode String.
          case ElrinexProcParamTypes.Char:
            return DbType.AnsiString;
          case ElrinexProcParamTypes.DateTime:
            return DbType.DateTime;
          case ElrinexProcParamTypes.Decimal:
            return DbType.Decimal;
          case ElrinexProcParamTypes.Numeric:
            return DbType.Decimal;
          case ElrinexProcParamTypes.Double:
            return DbType.Double;
          case ElrinexProcParamTypes.Int:
            return DbType.Int32;
          case ElrinexProcParamTypes.NChar:
            return DbType.String;
          case ElrinexProcParamTypes.NText:
            return DbType.String;
          case ElrinexProcParamTypes.NVarChar:
            return DbType.String;
          case ElrinexProcParamTypes.Real:
            return DbType.Single;
          // SmallDateTime and Timestamp share DateTime, just as Decimal and Numeric share Decimal.
          case ElrinexProcParamTypes.SmallDateTime:
            return DbType.DateTime;
          case ElrinexProcParamTypes.SmallInt:
            return DbType.Int16;
          case ElrinexProcParamTypes.Text:
            return System.Data.DbType.String;
          case ElrinexProcParamTypes.Timestamp:
            return DbType.DateTime;
          case ElrinexProcParamTypes.TinyInt:
            return DbType.Byte;
          case ElrinexProcParamTypes.VarChar:
            return DbType.String;
          case ElrinexProcParamTypes.Date:
            return DbType.Date;
          case ElrinexProcParamTypes.Time:
            return DbType.Time;
          // RecordSet has no scalar counterpart, so it gets Object, the same as the default.
          case ElrinexProcParamTypes.RecordSet:
            return DbType.Object;
          default:
            return DbType.Object;
        }
      }

      public static System.Data.DbType Parse( string p ) {
        try {
          // Enum.Parse is case-sensitive here; a null or unmatched name throws and is caught,
          // giving Object. A numeric string such as "999" parses to that raw value, which reaches
          // the default branch if undefined.
          ElrinexProcParamTypes param = (ElrinexProcParamTypes)Enum.Parse( typeof( ElrinexProcParamTypes ), p );
          return DbTypeParser.Parse( param );
        } catch {
          return DbType.Object;
        }
      }

    }
}
