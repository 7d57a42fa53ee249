/*
 * Describes one column or stored-procedure parameter of a database object and exposes it to COM
 * under a fixed GUID and ProgID. A record starts from the constructor's defaults and is then
 * filled in one of four ways. InitializeField reads a table-column row, one InitializeSpParameter
 * overload reads a parameter row and the other reads an XML parameter node, and Copy reads another
 * IDefField. Flags are kept as bool but surfaced through int properties as -1 or 0. An alias can
 * replace the name returned by Name, and Size renders a length or precision string chosen by the
 * simple type.
 */
using System.Xml;
using System.Runtime.InteropServices;
using System.Data.SqlTypes;

namespace CCDB {
    /// <summary>
    /// The GUID and ProgID fix the identity COM clients use to create this class, so changing
    /// either gives the class a new COM identity.
    /// </summary>
    [Guid("8f66a3a1-5213-4b2d-90e5-797ce0dfe462")]
    [ProgId("CCDB5.DefField")]
    [System.Diagnostics.DebuggerDisplay(@"FieldName = {Name}, CCType = {SimpleType}")]
    public class DefField : IDefField {

        /// <summary>
        /// COM VARIANT_BOOL values, and the getters return exactly these. The int setters store
        /// true only for -1, so 1 becomes false, whereas Copy and SetPrimaryKey treat any non-zero
        /// value as true.
        /// </summary>
        private const int VARIANT_TRUE = -1;
        private const int VARIANT_FALSE = 0;
        /// <summary>
        /// Key looked up in a column row's ExtProps to build origName in the form table.column.
        /// </summary>
        private const string OriginalTableNameExtProp = "OriginalTableName";

        #region Fields

        /// <summary>
        /// Set and read only through NameND; Copy does not carry it over.
        /// </summary>
        private string nameND = null;

        /// <summary>
        /// Read by the protected Catalog, Schema and Table getters. The constructor leaves all
        /// three null.
        /// </summary>
        private string catalog;
        private string schema;
        private string table;
        private string name;
        private string columnDefault;
        private string description;
        /// <summary>
        /// Design-time default taken from the XML parameter node, or copied by Copy; it starts as
        /// null.
        /// </summary>
        private string value;
        /// <summary>
        /// Name returns this only while usingAlias is true. It is null from the constructor and
        /// empty after RemoveAlias.
        /// </summary>
        private string alias;
        private string parent;
        /// <summary>
        /// Set alongside name by the initializers and by Copy; the FullName property reads name,
        /// not this field.
        /// </summary>
        private string fullName;
        /// <summary>
        /// The table-qualified column name from InitializeField, or the plain parameter name from
        /// the parameter initializers.
        /// </summary>
        private string origName;

        /// <summary>
        /// The XML path sets this from TypeConvert.ToOleDbTypes, while the row paths copy DATA_TYPE
        /// unchanged.
        /// </summary>
        private int type;
        private int octetLength;
        private int numericPrecision;
        private int numericScale;
        private int dateTimePrecision;
        private int columnFlags;
        private int ordinalPosition;

        /// <summary>
        /// Because this is a short, the row initializers clamp larger values to 32767.
        /// </summary>
        private short maxLength;

        private bool nullable;
        private bool primaryKey;
        private bool columnHasDefault;
        /// <summary>
        /// Switched on by SetAlias or by Copy with a non-null alias, and off by RemoveAlias.
        /// </summary>
        private bool usingAlias;
        private bool isExpression;
        /// <summary>
        /// Only Copy sets this, and Checked exposes it read-only.
        /// </summary>
        private bool isChecked;

        /// <summary>
        /// Selects the format Size uses; CCMemo by default.
        /// </summary>
        private CCParameterTypes simpleType;
        private DBSPParameterType paramDirection;

        /// <summary>
        /// Created as a DataDictionary so that InitializeField can cast it back and fill it from
        /// the column row.
        /// </summary>
        private IDataDictionary extProps;

        #endregion

        /// <summary>
        /// The defaults describe a nullable column that has a default, with simple type CCMemo and
        /// direction UNKNOWN. Any DBNull cell met by an initializer leaves the matching default in
        /// place.
        /// </summary>
        public DefField() {
                name = string.Empty;
                columnDefault = string.Empty;
                description = string.Empty;
                value = null;
                alias = null;
                parent = string.Empty;
                fullName = string.Empty;
                origName = string.Empty;

                type = 1;
                octetLength = 0;
                numericPrecision = 0;
                numericScale = 0;
                dateTimePrecision = 0;
                columnFlags = 0;
                ordinalPosition = 0;

                maxLength = 0;

                nullable = true;
                primaryKey = false;
                columnHasDefault = true;
                usingAlias = false;
                isExpression = false;
                isChecked = false;

                simpleType = CCParameterTypes.CCMemo;
                paramDirection = DBSPParameterType.UNKNOWN;

                extProps = new DataDictionary();
        }

        /// <summary>
        /// Copies each cell of the schema row only when it is not DBNull, so absent data keeps the
        /// current values. The casts unbox, so each cell must hold exactly the cast type: long for
        /// OCTET_LENGTH, MAX_LENGTH and DATE_TIME_PRECISION, ulong for ORDINAL_POSITION, and int
        /// for the other numeric cells. Any other boxed type throws InvalidCastException. The
        /// primary-key flag comes from isPrimaryKey, not from the row, and a null row changes
        /// nothing.
        /// </summary>
        internal void InitializeField(ELRINEX.DataRowEx elrinexField, ELRINEX.DataTableEx elrinexEvents, ELRINEX.DataTableEx elrinexActions, bool isPrimaryKey) {
            if(null != elrinexField) {

                if (!System.DBNull.Value.Equals(elrinexField["COLUMN_NAME"]))
                    name = (string)elrinexField["COLUMN_NAME"];

                if (!System.DBNull.Value.Equals(elrinexField["DEFAULT_VALUE"]))
                    columnDefault = (string)elrinexField["DEFAULT_VALUE"];

                if (!System.DBNull.Value.Equals(elrinexField["DESCRIPTION"]))
                    description = (string)elrinexField["DESCRIPTION"];

                if (!System.DBNull.Value.Equals(elrinexField["TABLE_NAME"]))
                    parent = (string)elrinexField["TABLE_NAME"];

                // Runs after name is read, so origName becomes table.column: "Orders" and "Id"
                // give "Orders.Id". Without the ExtProps entry, origName keeps its previous value.
                if (null != elrinexField.ExtProps && elrinexField.ExtProps.Contains(OriginalTableNameExtProp))
                    origName = System.Convert.ToString(elrinexField.ExtProps[OriginalTableNameExtProp]) + "." + name;

                if (!System.DBNull.Value.Equals(elrinexField["ALIAS"]))
                    alias = (string)elrinexField["ALIAS"];

                // fullName takes the column name, never the alias.
                fullName = name;

                if (!System.DBNull.Value.Equals(elrinexField["DATA_TYPE"]))
                    type = (int)elrinexField["DATA_TYPE"];

                // Values at or above int.MaxValue become int.MaxValue, so 4294967295 gives
                // 2147483647. Only the upper bound is clamped.
                if (!System.DBNull.Value.Equals(elrinexField["OCTET_LENGTH"]))
                    octetLength = (long)elrinexField["OCTET_LENGTH"] < int.MaxValue ? System.Convert.ToInt32(elrinexField["OCTET_LENGTH"]) : int.MaxValue;

                if (!System.DBNull.Value.Equals(elrinexField["NUMERIC_PRECISION"]))
                    numericPrecision = (int)elrinexField["NUMERIC_PRECISION"];

                if (!System.DBNull.Value.Equals(elrinexField["NUMERIC_SCALE"]))
                    numericScale = (int)elrinexField["NUMERIC_SCALE"];

                if (!System.DBNull.Value.Equals(elrinexField["DATE_TIME_PRECISION"]))
                    dateTimePrecision = (long)elrinexField["DATE_TIME_PRECISION"] < int.MaxValue ? System.Convert.ToInt32(elrinexField["DATE_TIME_PRECISION"]) : int.MaxValue;

                if (!System.DBNull.Value.Equals(elrinexField["COLUMN_FLAGS"]))
                    columnFlags = (int)elrinexField["COLUMN_FLAGS"];

                // ORDINAL_POSITION is unboxed as ulong here, unlike the long cells.
                if (!System.DBNull.Value.Equals(elrinexField["ORDINAL_POSITION"]))
                    ordinalPosition = (ulong)elrinexField["ORDINAL_POSITION"] < int.MaxValue ? System.Convert.ToInt32(elrinexField["ORDINAL_POSITION"]) : int.MaxValue;

                // Clamped to 32767, so a MAX_LENGTH of 65535 is stored as 32767.
                if (!System.DBNull.Value.Equals(elrinexField["MAX_LENGTH"]))
                    maxLength = (long)elrinexField["MAX_LENGTH"] < short.MaxValue ? System.Convert.ToInt16(elrinexField["MAX_LENGTH"]) : short.MaxValue;

                if (!System.DBNull.Value.Equals(elrinexField["IS_NULLABLE"]))
                    nullable = (bool)elrinexField["IS_NULLABLE"];

                if (!System.DBNull.Value.Equals(elrinexField["COLUMN_HAS_DEFAULT"]))
                    columnHasDefault = (bool)elrinexField["COLUMN_HAS_DEFAULT"];

                if (!System.DBNull.Value.Equals(elrinexField["IS_EXPRESSION"]))
                    isExpression = (bool)elrinexField["IS_EXPRESSION"];

                primaryKey = isPrimaryKey;

                // TypeConvert maps the row's simple type to the CCParameterTypes value that Size
                // switches on.
                if (!System.DBNull.Value.Equals(elrinexField["CCS_TYPE"]))
                    simpleType = ConvertingTools.TypeConvert.ToCcParameterType((ELRINEX.ElrinexSimpleTypes)elrinexField["CCS_TYPE"]);

                ((DataDictionary)extProps).Initialize(elrinexField);
            }
        }

        /// <summary>
        /// Parameter-row counterpart of InitializeField with the same DBNull and clamping rules.
        /// Here NUMERIC_PRECISION is unboxed as long and clamped, and the row also supplies the
        /// direction. Alias, column flags, the expression flag and ExtProps are left untouched, and
        /// a null row changes nothing.
        /// </summary>
        internal void InitializeSpParameter(ELRINEX.DataRowEx elrinexParameter) {
            if(null != elrinexParameter) {

                if (!System.DBNull.Value.Equals(elrinexParameter["PROC_PARAMETER_NAME"]))
                    name = (string)elrinexParameter["PROC_PARAMETER_NAME"];

                if (!System.DBNull.Value.Equals(elrinexParameter["DEFAULT_VALUE"]))
                    columnDefault = (string)elrinexParameter["DEFAULT_VALUE"];

                if (!System.DBNull.Value.Equals(elrinexParameter["DESCRIPTION"]))
                    description = (string)elrinexParameter["DESCRIPTION"];

                if (!System.DBNull.Value.Equals(elrinexParameter["PROCEDURE_NAME"]))
                    parent = (string)elrinexParameter["PROCEDURE_NAME"];

                // Parameters have no table prefix, so name, fullName and origName all hold the
                // parameter name.
                fullName = name;
                origName = name;

                if (!System.DBNull.Value.Equals(elrinexParameter["DATA_TYPE"]))
                    type = (int)elrinexParameter["DATA_TYPE"];

                if (!System.DBNull.Value.Equals(elrinexParameter["OCTET_LENGTH"]))
                    octetLength = (long)elrinexParameter["OCTET_LENGTH"] < int.MaxValue ? System.Convert.ToInt32(elrinexParameter["OCTET_LENGTH"]) : int.MaxValue;

                if (!System.DBNull.Value.Equals(elrinexParameter["NUMERIC_PRECISION"]))
                    numericPrecision = (long)elrinexParameter["NUMERIC_PRECISION"] < int.MaxValue ? System.Convert.ToInt32(elrinexParameter["NUMERIC_PRECISION"]) : int.MaxValue;

                if (!System.DBNull.Value.Equals(elrinexParameter["NUMERIC_SCALE"]))
                    numericScale = (int)elrinexParameter["NUMERIC_SCALE"];

                if (!System.DBNull.Value.Equals(elrinexParameter["DATE_TIME_PRECISION"]))
                    dateTimePrecision = (long)elrinexParameter["DATE_TIME_PRECISION"] < int.MaxValue ? System.Convert.ToInt32(elrinexParameter["DATE_TIME_PRECISION"]) : int.MaxValue;

                if (!System.DBNull.Value.Equals(elrinexParameter["ORDINAL_POSITION"]))
                    ordinalPosition = (ulong)elrinexParameter["ORDINAL_POSITION"] < int.MaxValue ? System.Convert.ToInt32(elrinexParameter["ORDINAL_POSITION"]) : int.MaxValue;

                if (!System.DBNull.Value.Equals(elrinexParameter["MAX_LENGTH"]))
                    maxLength = (long)elrinexParameter["MAX_LENGTH"] < short.MaxValue ? System.Convert.ToInt16(elrinexParameter["MAX_LENGTH"]) : short.MaxValue;

                if (!System.DBNull.Value.Equals(elrinexParameter["IS_NULLABLE"]))
                    nullable = (bool)elrinexParameter["IS_NULLABLE"];

                if (!System.DBNull.Value.Equals(elrinexParameter["PROC_PARAMETER_HAS_DEFAULT"]))
                    columnHasDefault = (bool)elrinexParameter["PROC_PARAMETER_HAS_DEFAULT"];

                if (!System.DBNull.Value.Equals(elrinexParameter["CCS_TYPE"]))
                    simpleType = ConvertingTools.TypeConvert.ToCcParameterType((ELRINEX.ElrinexProcParamTypes)elrinexParameter["CCS_TYPE"]);

                // Direction has no public setter, so these initializers and Copy are the only ways
                // to set it.
                if (!System.DBNull.Value.Equals(elrinexParameter["PROC_PARAMETER_DIRECTION"]))
                    paramDirection = ConvertingTools.TypeConvert.ToDbSpParameterType((ELRINEX.ElrinexParameterDirection)elrinexParameter["PROC_PARAMETER_DIRECTION"]);
            }
        }

        /// <summary>
        /// Fills the field from an XML parameter element; a null node or any other element name
        /// leaves it unchanged. Attributes are matched by exact name in any order, and unknown ones
        /// are ignored. The type-dependent fields are set after the loop from the parsed type. That
        /// type is VarChar when the attribute is missing or is neither an enum name nor a number.
        /// </summary>
        internal void InitializeSpParameter(XmlNode sppNode, string procedureName) {
            if ((null != sppNode) && string.Equals(sppNode.Name, ConvertingTools.XmlKeywords.SPP_PARAMETER)) {
                ELRINEX.ElrinexProcParamTypes paramDataType = ELRINEX.ElrinexProcParamTypes.VarChar;

                bool bDesignDefValue = false;

                foreach (XmlAttribute attribute in sppNode.Attributes) {
                    if (string.Equals(attribute.Name, ConvertingTools.XmlKeywords.SPP_PARAM_NAME)) {
                        this.name = attribute.Value;
                        this.fullName = attribute.Value;
                        this.origName = attribute.Value;
                    }
                    else if (string.Equals(attribute.Name, ConvertingTools.XmlKeywords.SPP_DEFAULT_VALUE)) {
                        this.columnDefault = attribute.Value;
                    }
                    else if (string.Equals(attribute.Name, ConvertingTools.XmlKeywords.SPP_DESIGN_DEFAULT_VALUE)) {
                        this.value = attribute.Value;
                        bDesignDefValue = true;
                    }
                    else if (string.Equals(attribute.Name, ConvertingTools.XmlKeywords.SPP_DATA_TYPE)) {
                        try {
                            // Enum.Parse is case-sensitive here and throws on an unknown name,
                            // which the catch turns into VarChar.
                            paramDataType = (ELRINEX.ElrinexProcParamTypes)ELRINEX.ElrinexProcParamTypes.Parse(typeof(ELRINEX.ElrinexProcParamTypes), attribute.Value);
                        }
                        catch {
                            paramDataType = ELRINEX.ElrinexProcParamTypes.VarChar;
                        }
                    }
                    else if (string.Equals(attribute.Name, ConvertingTools.XmlKeywords.SPP_NUMERIC_PRECISION)) {
                        int iPrecision;
                        // One attribute fills both precisions, and text that is not an integer
                        // leaves them unchanged.
                        if (int.TryParse(attribute.Value, out iPrecision)) {
                            this.numericPrecision = iPrecision;
                            this.dateTimePrecision = iPrecision;
                        }
                    }
                    else if (string.Equals(attribute.Name, ConvertingTools.XmlKeywords.SPP_NUMERIC_SCALE)) {
                        int iScale;
                        if (int.TryParse(attribute.Value, out iScale))
                            this.numericScale = iScale;
                    }
                    else if (string.Equals(attribute.Name, ConvertingTools.XmlKeywords.SPP_DATA_SIZE)) {
                        short sMaxLen;
                        // There is no clamping on this path: "40000" does not fit a short, so
                        // TryParse fails and maxLength keeps its value.
                        if (short.TryParse(attribute.Value, out sMaxLen))
                            this.maxLength = sMaxLen;
                    }
                    else if (string.Equals(attribute.Name, ConvertingTools.XmlKeywords.SPP_DIRECTION)) {
                        // Any text that matches none of the four keywords sets UNKNOWN.
                        if (string.Equals(ConvertingTools.XmlKeywords.SPP_DIRECTION_INPUT, attribute.Value))
                            paramDirection = DBSPParameterType.INPUT;
                        else if (string.Equals(ConvertingTools.XmlKeywords.SPP_DIRECTION_INPUT_OUTPUT, attribute.Value))
                            paramDirection = DBSPParameterType.INPUTOUTPUT;
                        else if (string.Equals(ConvertingTools.XmlKeywords.SPP_DIRECTION_OUTPUT, attribute.Value))
                            paramDirection = DBSPParameterType.OUTPUT;
                        else if (string.Equals(ConvertingTools.XmlKeywords.SPP_DIRECTION_RETURN, attribute.Value))
                            paramDirection = DBSPParameterType.RETURNVALUE;
                        else
                            paramDirection = DBSPParameterType.UNKNOWN;
                    }
                }

                // On this path, parent names the procedure rather than a table.
                this.parent = procedureName;
                // type and simpleType both derive from paramDataType after every attribute is
                // read, so attribute order does not affect them.
                this.type = (int)ConvertingTools.TypeConvert.ToOleDbTypes(paramDataType);
                this.ordinalPosition = this.ordinalPosition;
                this.simpleType = ConvertingTools.TypeConvert.ToCcParameterType(paramDataType);
            }
        }

        protected string Catalog {
            get {
                return this.catalog;
            }
        }
        protected string Schema {
            get {
                return this.schema;
            }
        }
        protected string Table {
            get {
                return this.table;
            }
        }
        /// <summary>
        /// Returns name even while an alias is in use.
        /// </summary>
        protected string Column {
            get {
                return this.name;
            }
        }

        /// <summary>
        /// Has the same effect as the Parent setter.
        /// </summary>
        public void AttachTableName(string tableName) {
            this.parent = tableName;
        }

        /// <summary>
        /// Returns the alias while usingAlias is set, even if that alias is null or empty;
        /// otherwise returns the column name.
        /// </summary>
        public string Name {
            get {
                return usingAlias ? this.alias : this.name;
            }
        }
        public string NameND {
            get {
                return nameND;
            }
            set {
                nameND = value;
            }
        }
        public int Type {
            get {
                return this.type;
            }
            set {
                this.type = value;
            }
        }
        public short MaxLength {
            get {
                return this.maxLength;
            }
            set {
                this.maxLength = value;
            }
        }
        /// <summary>
        /// Reads as -1 or 0. Writing any value other than -1, including 1, stores false.
        /// </summary>
        public int IsNullAble {
            get {
                return this.nullable ? VARIANT_TRUE : VARIANT_FALSE;
            }
            set {
                this.nullable = (VARIANT_TRUE == value);
            }
        }
        /// <summary>
        /// The setter needs exactly -1, whereas SetPrimaryKey accepts any non-zero value.
        /// </summary>
        public int IsPrimaryKey {
            get {
                return this.primaryKey ? VARIANT_TRUE : VARIANT_FALSE;
            }
            set {
                this.primaryKey = (VARIANT_TRUE == value);
            }
        }
        public int OctetLength {
            get {
                return this.octetLength;
            }
            set {
                this.octetLength = value;
            }
        }
        public int NumericPrecision {
            get {
                return this.numericPrecision;
            }
            set {
                this.numericPrecision = value;
            }
        }
        public int NumericScale {
            get {
                return this.numericScale;
            }
            set {
                this.numericScale = value;
            }
        }
        public int DateTimePrecision {
            get {
                return this.dateTimePrecision;
            }
            set {
                this.dateTimePrecision = value;
            }
        }
        /// <summary>
        /// Uses the same -1/0 mapping as IsNullAble.
        /// </summary>
        public int ColumnHasDefault {
            get {
                return this.columnHasDefault ? VARIANT_TRUE : VARIANT_FALSE;
            }
            set {
                this.columnHasDefault = (VARIANT_TRUE == value);
            }
        }
        public string ColumnDefault {
            get {
                return this.columnDefault;
            }
            set {
                this.columnDefault = value;
            }
        }
        public int ColumnFlags {
            get {
                return this.columnFlags;
            }
            set {
                this.columnFlags = value;
            }
        }
        public string Description {
            get {
                return this.description;
            }
            set {
                this.description = value;
            }
        }
        /// <summary>
        /// Changing this changes which stored value Size reports.
        /// </summary>
        public CCParameterTypes SimpleType {
            get {
                return this.simpleType;
            }
            set {
                this.simpleType = value;
            }
        }
        public string Value {
            get {
                return this.value;
            }
            set {
                this.value = value;
            }
        }
        /// <summary>
        /// Read-only; set by the parameter initializers and by Copy.
        /// </summary>
        public DBSPParameterType Direction {
            get {
                return this.paramDirection;
            }
        }
        /// <summary>
        /// Any non-zero value sets true: SetPrimaryKey(1) marks the key, while IsPrimaryKey = 1
        /// would clear it.
        /// </summary>
        public void SetPrimaryKey(int isPK) {
            this.primaryKey = (VARIANT_FALSE != isPK);
        }
        /// <summary>
        /// Overwrites every descriptive value from Field, and a null Field leaves everything as it
        /// was. Alias and usingAlias change only when Alias is non-null. The source's own alias is
        /// not copied, and nameND and extProps stay as they are. The -1/0 flags become bool by
        /// testing against 0, so any non-zero value counts as true.
        /// </summary>
        public void Copy(IDefField Field, string Alias) {
            if (null != Field) {
                if (null != Alias) {
                    this.alias = Alias;
                    this.usingAlias = true;
                }

                this.columnDefault = Field.ColumnDefault;
                this.columnFlags = Field.ColumnFlags;
                this.columnHasDefault = (VARIANT_FALSE != Field.ColumnHasDefault);
                this.dateTimePrecision = Field.DateTimePrecision;
                this.description = Field.Description;
                this.fullName = Field.FullName;
                this.isChecked = (VARIANT_FALSE != Field.Checked);
                this.isExpression = (VARIANT_FALSE != Field.IsExpression);
                this.maxLength = Field.MaxLength;
                // Field.Name is the alias when the source is an aliased DefField, so that alias
                // becomes this field's name.
                this.name = Field.Name;
                this.nullable = (VARIANT_FALSE != Field.IsNullAble);
                this.numericPrecision = Field.NumericPrecision;
                this.numericScale = Field.NumericScale;
                this.octetLength = Field.OctetLength;
                this.ordinalPosition = Field.OrdinalPosition;
                this.origName = Field.OriginalName;
                this.paramDirection = Field.Direction;
                this.parent = Field.Parent;
                this.primaryKey = (VARIANT_FALSE != Field.IsPrimaryKey);
                this.simpleType = Field.SimpleType;
                this.type = Field.Type;
                this.value = Field.Value;
            }
        }
        /// <summary>
        /// Leaves alias empty rather than null, so Alias reads "" afterwards.
        /// </summary>
        public void RemoveAlias() {
            this.usingAlias = false;
            this.alias = string.Empty;
        }

        public int OrdinalPosition {
            get {
                return this.ordinalPosition;
            }
            set {
                this.ordinalPosition = value;
            }
        }
        /// <summary>
        /// Unlike the Alias setter, this also makes Name return the alias.
        /// </summary>
        public void SetAlias(string newVal) {
            this.alias = newVal;
            this.usingAlias = true;
        }
        public string Parent {
            get {
                return this.parent;
            }
            set {
                this.parent = value;
            }
        }
        /// <summary>
        /// Reads name, so it follows SetNewName and ignores any alias.
        /// </summary>
        public string FullName {
            get {
                return name;
            }
        }
        /// <summary>
        /// Renames the column. Name (when no alias is in use), FullName and Column follow the
        /// change, while origName keeps the old value.
        /// </summary>
        public void SetNewName(string newName) {
            name = newName;
        }
        public int UsingAlias {
            get {
                return usingAlias ? VARIANT_TRUE : VARIANT_FALSE;
            }
        }
        public int IsExpression {
            get {
                return this.isExpression ? VARIANT_TRUE : VARIANT_FALSE;
            }
            set {
                this.isExpression = (VARIANT_TRUE == value);
            }
        }
        public string OriginalName {
            get {
                return this.origName;
            }
            set {
                this.origName = value;
            }
        }
        /// <summary>
        /// Stores the alias without switching on usingAlias, so Name stays the same until SetAlias
        /// or Copy.
        /// </summary>
        public string Alias {
            get {
                return this.alias;
            }
            set {
                this.alias = value;
            }
        }
        /// <summary>
        /// Read-only, and only Copy sets it.
        /// </summary>
        public int Checked {
            get {
                return isChecked ? VARIANT_TRUE : VARIANT_FALSE;
            }
        }
        /// <summary>
        /// InitializeField fills this from the column row; the parameter initializers do not touch
        /// it.
        /// </summary>
        public IDataDictionary ExtProps {
            get {
                return this.extProps;
            }
        }
        /// <summary>
        /// Picks the stored value by simple type. CCFloat with precision 10 and scale 2 gives
        /// "10.2", and with scale 0 gives "10". CCText with maxLength 255 gives "255". Types
        /// without a case give an empty string.
        /// </summary>
        public string Size {
            get {
                switch (this.simpleType) {
                    case CCParameterTypes.CCInteger:
                        return this.NumericPrecision.ToString();

                    case CCParameterTypes.CCFloat:
                    case CCParameterTypes.CCSingle:
                        // The dot is a literal in the format string, not the culture's decimal
                        // separator.
                        if (0 != this.NumericScale)
                            return string.Format("{0}.{1}", this.numericPrecision.ToString(), this.NumericScale.ToString());
                        else
                            return this.numericPrecision.ToString();

                    case CCParameterTypes.CCText:
                    case CCParameterTypes.CCMemo:
                        return this.maxLength.ToString();

                    case CCParameterTypes.CCDateTime:
                    case CCParameterTypes.CCDate:
                    case CCParameterTypes.CCTime:
                        return this.dateTimePrecision.ToString();

                    // Booleans also report the numeric precision.
                    case CCParameterTypes.CCBoolean:
                        return this.numericPrecision.ToString();

                    default:
                        return string.Empty;
                }
            }
        }
    }
}
