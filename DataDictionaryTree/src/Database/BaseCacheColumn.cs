using System;
using System.Data.SqlTypes;
using System.Linq;
using System.Windows.Forms;

namespace DataDictionaryTree.Database
{
    /// <summary>
    ///     Represents a column in the cached database.
    /// </summary>
    internal class BaseCacheColumn : BaseCacheDbObject
    {
        /// <summary>
        ///     The data dictionary primary key
        /// </summary>
        private const string ddPrimaryKey = "ddprimarykey";

        /// <summary>
        ///     The data dictionary foreign key
        /// </summary>
        private const string ddForeignKey = "ddforeignkey";

        /// <summary>
        ///     If true the column is a primary key.
        /// </summary>
        private bool pKey;

        /// <summary>
        ///     If true the column is a foreign key.
        /// </summary>
        private bool fKey;

        /// <summary>
        ///     The displaysize  for the column.
        /// </summary>
        private string displaySize;

        /// <summary>
        ///     If true the column can be left blank.
        /// </summary>
        private bool isNullable;

        /// <summary>
        ///     The CCS data type.
        /// </summary>
        private CCDB.CCParameterTypes dataType;

        /// <summary>
        ///     Stores the date time precision.
        /// </summary>
        private int dateTimePrecision;

        /// <summary>
        ///     Sometimes columns can have numeric precision instead of data
        ///     time precision.
        /// </summary>
        private int numericPrecision;

        /// <summary>
        ///     Sometimes columns can numeric scale instead of data time
        ///     precsion.
        /// </summary>
        private int numericScale;

        /// <summary>
        ///     The maximum length of an expression in the column.
        /// </summary>
        private short maxLength;

        /// <summary>
        ///     Initializes a new instance of the <see cref="BaseCacheColumn"/>
        ///     class.
        /// </summary>
        /// <param name="field">
        ///     The field that is passed from CCDB.dll, for when it is a query's
        ///     column.
        /// </param>
        /// <param name="parent">
        ///     The parent.
        /// </param>
        /// <param name="isForeignKey">
        ///     If true make this column a foreign key.
        /// </param>
        public BaseCacheColumn(CCDB.IDefField field, BaseCacheItem parent, bool isForeignKey)
            : base(string.Empty, parent)
        {
            // A null field leaves every member at its default, so the column has an empty name, is
            // not a key, and is not nullable.
            if (null == field)
            {
                return;
            }

            // The interop flags are numeric, so any non-zero value counts as true.
            pKey = 0 != field.IsPrimaryKey;
            displaySize = field.Size;
            isNullable = 0 != field.IsNullAble;
            dataType = field.SimpleType;
            dateTimePrecision = field.DateTimePrecision;
            numericPrecision = field.NumericPrecision;
            numericScale = field.NumericScale;
            maxLength = field.MaxLength;
            // Assigned before LoadDataDictionary so that a "ddforeignkey" extended property can
            // override the caller's flag.
            ForeignKey = isForeignKey;
            // The alias wins over the name whenever the field has one, so query columns show the
            // alias.
            Name = field.Alias ?? field.Name;
            // Runs last so the dictionary settings override the values copied from the field
            // above.
            LoadDataDictionary(field);
        }

        /// <inheritdoc />
        public override bool Editable
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether this
        ///     <see cref="BaseCacheColumn"/> is a foreign key.
        /// </summary>
        /// <value>
        ///     <c>true</c> if foreign key; otherwise, <c>false</c>.
        /// </value>
        public bool ForeignKey
        {
            get
            {
                return fKey;
            }

            set
            {
                fKey = value;
            }
        }

        /// <inheritdoc />
        public override bool IsQuery
        {
            get
            {
                // A detached column reports false instead of throwing.
                if (null == Parent)
                {
                    return false;
                }

                return Parent.IsQuery;
            }
        }

        /// <summary>
        ///     Gets a value indicating whether this instance is nullable.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance is nullable; otherwise,
        ///     <c>false</c>.
        /// </value>
        public bool IsNullable
        {
            get
            {
                return isNullable;
            }
        }

        /// <summary>
        ///     Loads the data dictionary.
        /// </summary>
        /// <param name="field">
        ///     The field.
        /// </param>
        private void LoadDataDictionary(CCDB.IDefField field)
        {
            if (null == field)
            {
                return;
            }

            if (null == field.ExtProps)
            {
                return;
            }

            // The two properties are exclusive: when "ddforeignkey" is present, "ddprimarykey" is
            // never read, even if the foreign key value fails to parse.
            if (null != field.ExtProps[ddForeignKey])
            {
                bool val;
                // A value that fails to parse leaves the flag as the constructor set it.
                if (bool.TryParse(field.ExtProps[ddForeignKey].Data, out val))
                {
                    ForeignKey = val;
                    return;
                }
            }

            // If the column is a primary key in CCS, it does not mean it is a
            // primary key in DD.  Primary keys need to be explicitly set.
            else if (null != field.ExtProps[ddPrimaryKey])
            {
                bool val;

                if (bool.TryParse(field.ExtProps[ddPrimaryKey].Data, out val))
                {
                    pKey = val;
                }
            }
        }

        /// <summary>
        ///     Gets the simple type of this instance.
        /// </summary>
        /// <value>
        ///     The simple type.
        /// </value>
        public CCDB.CCParameterTypes SimpleType
        {
            get
            {
                return dataType;
            }
        }

        /// <summary>
        ///     Gets the date time precision.
        /// </summary>
        /// <value>
        ///     The date time precision.
        /// </value>
        public int DateTimePrecision
        {
            get
            {
                return dateTimePrecision;
            }
        }

        /// <summary>
        ///     Gets the size of the displayed column.
        /// </summary>
        /// <value>
        ///     The size of the displayed column.
        /// </value>
        public string DisplaySize
        {
            get
            {
                return displaySize;
            }
        }

        /// <summary>
        ///     Gets the type of the data type for this instance.
        /// </summary>
        /// <value>
        ///     The type of the data.
        /// </value>
        public string DataType
        {
            get
            {
                // Several source types share one label. Date, DateTime and Time all map to "Date",
                // and any type not listed falls back to "Text", the same label Charset gets.
                switch (dataType)
                {
                    case CCDB.CCParameterTypes.CCText:
                        return "Text";

                    case CCDB.CCParameterTypes.CCInteger:
                        return "Integer";

                    case CCDB.CCParameterTypes.CCFloat:
                        return "Float";

                    case CCDB.CCParameterTypes.CCSingle:
                        return "Single";

                    case CCDB.CCParameterTypes.CCDate:
                    case CCDB.CCParameterTypes.CCDateTime:
                    case CCDB.CCParameterTypes.CCTime:
                        return "Date";

                    case CCDB.CCParameterTypes.CCBoolean:
                        return "Boolean";

                    case CCDB.CCParameterTypes.CCMemo:
                        return "Memo";

                    default:
                        return "Text";
                }
            }
        }

        /// <summary>
        ///     Gets the length of the string or the length of an expression
        ///     for this instance.
        /// </summary>
        /// <value>
        ///     The length of the maximum string.
        /// </value>
        public short MaxLength
        {
            get
            {
                return maxLength;
            }
        }

        /// <summary>
        ///     Get the numeric precision for this column, if it has one.
        /// </summary>
        /// <value>
        ///     The numeric precision.
        /// </value>
        public int NumericPrecision
        {
            get
            {
                return numericPrecision;
            }
        }

        /// <summary>
        ///     Get the numeric scale for this column, if it has one.
        /// </summary>
        /// <value>
        ///     The numeric scale.
        /// </value>
        public int NumericScale
        {
            get
            {
                return numericScale;
            }
        }

        /// <inheritdoc />
        public override BaseCacheTable ParentTable
        {
            get
            {
                // No null check here, unlike IsQuery, so a column with no parent throws.
                return Parent.ParentTable;
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether this column is a primary
        ///     key.
        /// </summary>
        /// <value>
        ///     <c>true</c> if primary key; otherwise, <c>false</c>.
        /// </value>
        public bool PrimaryKey
        {
            get
            {
                return pKey;
            }

            set
            {
                pKey = value;
            }
        }

        /// <inheritdoc />
        public override void Accept(BaseCacheVisitor visitor)
        {
            visitor.Visit(this);
        }

        /// <summary>
        /// Opens the schema - empty because <see cref="BaseCacheColumn"/>
        /// have not given a schema.
        /// </summary>
        public override void OpenSchema()
        {
        }
    }
}
