using System;
using System.Data;
using ELRINEX.Common;

namespace ELRINEX {
  /// <summary>
  /// Wraps a column of the DataTable behind a DataTableEx, as DataRowEx wraps its rows.
  /// </summary>
  public class DataColumnEx {
    private DataColumn _column;

    internal DataColumnEx(DataTableEx parent, DataTable table, DataColumn column) {
      _column = column;
    }

    internal DataColumn Native {
      get { return _column; }
    }

    public string ColumnName {
      get { return _column.ColumnName; }
    }

    public string Caption {
      get { return _column.Caption; }
    }

    public Type NativeType {
      get { return _column.DataType; }
    }

    public Type DataType {
      get { return _column.DataType; }
    }

    public bool AllowDBNull {
      get { return _column.AllowDBNull; }
    }

    public object DefaultValue {
      get { return _column.DefaultValue; }
    }

    public int MaxLength {
      get { return _column.MaxLength; }
    }

    public int Ordinal {
      get { return _column.Ordinal; }
    }

    /// <summary>
    /// Native OLE DB type code of the column's .NET type.
    /// </summary>
    public DBTYPEENUM OleDataType {
      get { return DbTypeConverter.GetOleDbTypeEnum(TypeConverter.ToDbType(_column.DataType)); }
    }

    public ElrinexSimpleTypes SimpleType {
      get { return TypeConverter.ToSimpleType(_column.DataType, _column.MaxLength); }
    }
  }
}
