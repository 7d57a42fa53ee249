/*
 * Holds one column description of a query as a mutable value type. Every part is stored as object,
 * so a value may be null, DBNull or any provider type, and the struct does no conversion or
 * checking. QueryFieldsCollection compares these values field by field, casts ColumnName and
 * TableName to string, and uses OriginalName to key renamed columns.
 */
namespace ELRINEX
{
    /// <summary>
    /// Being a struct, a QueryField is copied on assignment and when passed or returned, so setting
    /// a property on an element read from a collection changes only that copy. Equality is the
    /// default field-by-field comparison, so entries with the same values are indistinguishable to
    /// Contains and Remove.
    /// </summary>
    internal struct QueryField
    {
        /// <summary>
        /// A new QueryField starts with all 26 fields null.
        /// </summary>
        private object _catalogName;
        private object _schemaName;
        private object _tableName;
        private object _columnName;
        private object _ordinalPosition;
        private object _default;
        private object _isNullable;
        private object _dataType;
        private object _characterMaximumLength;
        private object _characterOctetLength;
        private object _numericPrecision;
        private object _numericPrecisionRadex;
        private object _numericScale;
        private object _dateTimePrecision;
        private object _characterSetCatalog;
        private object _characterSetSchema;
        private object _characterSetName;
        private object _collationCatalog;
        private object _columnGuid;
        private object _propId;
        private object _hasDefault;
        private object _defaultValue;
        private object _description;
        private object _isComputed;
        private object _originalTable;
        private object _originalName;

        // CATALOG
        public object CatalogName
        {
			// ResolveName reads CatalogName and SchemaName through Convert.ToString, so null or
			// DBNull contributes an empty string to a qualified name.
			get { return _catalogName; }
            set { _catalogName = value; }
        }

        public object SchemaName
        {
			get { return _schemaName; }
			set { _schemaName = value; }
        }

        /// <summary>
        /// ResolveName casts TableName and ColumnName with (string), so these must hold a string or
        /// null when names are resolved.
        /// </summary>
        public object TableName
        {
			get { return _tableName; }
			set { _tableName = value; }
        }

        public object ColumnName
        {
			get { return _columnName; }
			set { _columnName = value; }
        }

        public object OrdinalPosition
        {
			get { return _ordinalPosition; }
			set { _ordinalPosition = value; }
        }

        /// <summary>
        /// Default, HasDefault and DefaultValue are three independent slots; nothing here keeps
        /// them consistent.
        /// </summary>
        public object Default
        {
			get { return _default; }
			set { _default = value; }
        }

        public object IsNullable
        {
			get { return _isNullable; }
			set { _isNullable = value; }
        }

        public object DataType
        {
			get { return _dataType; }
			set { _dataType = value; }
        }

        public object CharacterMaximumLength
        {
			get { return _characterMaximumLength; }
			set { _characterMaximumLength = value; }
        }

        public object CharacterOctetLength
        {
			get { return _characterOctetLength; }
			set { _characterOctetLength = value; }
        }

        public object NumericPrecision
        {
			get { return _numericPrecision; }
			set { _numericPrecision = value; }
        }

        public object NumericPrecisionRadex
        {
			get { return _numericPrecisionRadex; }
			set { _numericPrecisionRadex = value; }
        }

        public object NumericScale
        {
			get { return _numericScale; }
			set { _numericScale = value; }
        }

        public object DateTimePrecision
        {
			get { return _dateTimePrecision; }
			set { _dateTimePrecision = value; }
        }

        public object CharacterSetCatalog
        {
			get { return _characterSetCatalog; }
			set { _characterSetCatalog = value; }
        }

        public object CharacterSetSchema
        {
			get { return _characterSetSchema; }
			set { _characterSetSchema = value; }
        }

        public object CharacterSetName
        {
			get { return _characterSetName; }
			set { _characterSetName = value; }
        }

        public object CollationCatalog
        {
			get { return _collationCatalog; }
			set { _collationCatalog = value; }
        }

        public object ColumnGuid
        {
			get { return _columnGuid; }
			set { _columnGuid = value; }
        }

        public object PropId
        {
			get { return _propId; }
			set { _propId = value; }
        }

        public object HasDefault
        {
			get { return _hasDefault; }
			set { _hasDefault = value; }
        }

        public object DefaultValue
        {
			get { return _defaultValue; }
			set { _defaultValue = value; }
        }

        public object Description
        {
			get { return _description; }
			set { _description = value; }
        }

        public object IsComputed
        {
			get { return _isComputed; }
			set { _isComputed = value; }
        }

        public object OriginalTable
        {
            get { return _originalTable; }
            set { _originalTable = value; }
        }

        /// <summary>
        /// Combined with TableName and the collection's Schema, Catalog and QueryName, this forms
        /// the key ResolveName stores in the renamed-fields dictionary.
        /// </summary>
        public object OriginalName
        {
            get { return _originalName; }
            set { _originalName = value; }
        }
    }
}
