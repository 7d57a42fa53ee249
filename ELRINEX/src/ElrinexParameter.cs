using System;
using System.Data;
using System.Data.Common;
using ELRINEX.Common;

namespace ELRINEX
{
	/// <summary>
	/// Provider-independent command parameter. Built over a provider's own parameter it reads and
	/// writes that one; built alone it keeps its values itself.
	/// </summary>
	public class ElrinexParameter : DbParameter
	{
		private DbParameter wrapped;
		private DbType dbType = DbType.String;
		private ParameterDirection direction = ParameterDirection.Input;
		private bool isNullable;
		private string parameterName;
		private int size;
		private string sourceColumn;
		private bool sourceColumnNullMapping;
		private DataRowVersion sourceVersion = DataRowVersion.Current;
		private object value;

		public ElrinexParameter()
		{
		}

		public ElrinexParameter(DbParameter wrappedParameter)
		{
			wrapped = wrappedParameter;
		}

		/// <summary>
		/// The provider's parameter this one stands for; null when built alone.
		/// </summary>
		public DbParameter WrappedParameter
		{
			get { return wrapped; }
		}

		public override DbType DbType
		{
			get { return wrapped != null ? wrapped.DbType : dbType; }
			set { if (wrapped != null) wrapped.DbType = value; else dbType = value; }
		}

		public override ParameterDirection Direction
		{
			get { return wrapped != null ? wrapped.Direction : direction; }
			set { if (wrapped != null) wrapped.Direction = value; else direction = value; }
		}

		/// <summary>
		/// Direction in the library's terms; its values match ParameterDirection, and Unknown is
		/// stored as Input.
		/// </summary>
		public ElrinexParameterDirection ElrinexParameterDirection
		{
			get { return (ElrinexParameterDirection)Direction; }
			set { Direction = value == ElrinexParameterDirection.Unknown ? ParameterDirection.Input : (ParameterDirection)value; }
		}

		/// <summary>
		/// Native OLE DB type code matching DbType.
		/// </summary>
		public DBTYPEENUM OleDbType
		{
			get { return DbTypeConverter.GetOleDbTypeEnum(DbType); }
		}

		public override bool IsNullable
		{
			get { return wrapped != null ? wrapped.IsNullable : isNullable; }
			set { if (wrapped != null) wrapped.IsNullable = value; else isNullable = value; }
		}

		public override string ParameterName
		{
			get { return wrapped != null ? wrapped.ParameterName : parameterName; }
			set { if (wrapped != null) wrapped.ParameterName = value; else parameterName = value; }
		}

		public override int Size
		{
			get { return wrapped != null ? wrapped.Size : size; }
			set { if (wrapped != null) wrapped.Size = value; else size = value; }
		}

		public override string SourceColumn
		{
			get { return wrapped != null ? wrapped.SourceColumn : sourceColumn; }
			set { if (wrapped != null) wrapped.SourceColumn = value; else sourceColumn = value; }
		}

		public override bool SourceColumnNullMapping
		{
			get { return wrapped != null ? wrapped.SourceColumnNullMapping : sourceColumnNullMapping; }
			set { if (wrapped != null) wrapped.SourceColumnNullMapping = value; else sourceColumnNullMapping = value; }
		}

		public override DataRowVersion SourceVersion
		{
			get { return wrapped != null ? wrapped.SourceVersion : sourceVersion; }
			set { if (wrapped != null) wrapped.SourceVersion = value; else sourceVersion = value; }
		}

		public override object Value
		{
			get { return wrapped != null ? wrapped.Value : value; }
			set { if (wrapped != null) wrapped.Value = value; else this.value = value; }
		}

		public override void ResetDbType()
		{
			if (wrapped != null) wrapped.ResetDbType(); else dbType = DbType.String;
		}

		/// <summary>
		/// Value sent for a parameter that was given none: a database null.
		/// </summary>
		public static object GetDefaultValue(ElrinexParameter parameter)
		{
			return DBNull.Value;
		}
	}
}
