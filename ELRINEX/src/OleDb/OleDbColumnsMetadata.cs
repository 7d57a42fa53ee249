namespace ELRINEX.OleDb
{
	/// <summary>
	/// Encapsula os meta-dados do esquema de colunas
	/// </summary>
    internal class OleDbColumnsMetadata
    {
		/// <summary>
		/// Nome da coluna que retorna o catalogo
		/// </summary>
		public const string COLUMN_TABLE_CATALOG = "TABLE_CATALOG";
		
		/// <summary>
		/// Nome da coluna para o schema 
		/// </summary>
		public const string COLUMN_TABLE_SCHEMA = "TABLE_SCHEMA";

		/// <summary>
		/// Nome da coluna para o nome da tabela
		/// </summary>
		public const string COLUMN_TABLE_NAME = "TABLE_NAME";
		
		/// <summary>
		/// Nome da coluna para o nome da coluna
		/// </summary>
		public const string COLUMN_NAME = "COLUMN_NAME";
		
		/// <summary>
		/// Nome da coluna para o ORDINAL_POSITION
		/// </summary>
		public const string COLUMN_ORDINAL_POSITION = "ORDINAL_POSITION";
		
		/// <summary>
		/// Nome da coluna para o COLUMN_DEFAULT
		/// </summary>
		public const string COLUMN_COLUMN_DEFAULT = "COLUMN_DEFAULT";
		
		/// <summary>
		/// Nome da coluna para o COLUMN_HASDEFAULT
		/// </summary>
		public const string COLUMN_HAS_DEFAULT = "COLUMN_HASDEFAULT";
		
		/// <summary>
		/// Nome da coluna para o COLUMN_IS_NULLABLE
		/// </summary>
		public const string COLUMN_IS_NULLABLE = "IS_NULLABLE";
		
		/// <summary>
		/// Nome da coluna para o COLUMN_DATA_TYPE
		/// </summary>
		public const string COLUMN_DATA_TYPE = "DATA_TYPE";
		
		/// <summary>
		/// Nome da coluna para o COLUMN_CHARACTER_MAXIMUM_LENGTH
		/// </summary>
		public const string COLUMN_CHARACTER_MAXIMUM_LENGTH = "CHARACTER_MAXIMUM_LENGTH";
		
		/// <summary>
		/// Nome da coluna para o COLUMN_CHARACTER_OCTET_LENGTH
		/// </summary>
		public const string COLUMN_CHARACTER_OCTET_LENGTH = "CHARACTER_OCTET_LENGTH";
		
		/// <summary>
		/// Nome da coluna para o COLUMN_NUMERIC_PRECISION
		/// </summary>
		public const string COLUMN_NUMERIC_PRECISION = "NUMERIC_PRECISION";
		
		/// <summary>
		/// Nome da coluna para o COLUMN_NUMERIC_SCALE
		/// </summary>
		public const string COLUMN_NUMERIC_SCALE = "NUMERIC_SCALE";
		
		/// <summary>
		/// Nome da coluna para o COLUMN_DATETIME_PRECISION
		/// </summary>
		public const string COLUMN_DATETIME_PRECISION = "DATETIME_PRECISION";
		
		/// <summary>
		/// Nome da coluna para o COLUMN_DESCRIPTION
		/// </summary>
		public const string COLUMN_DESCRIPTION = "DESCRIPTION";
	}
}
