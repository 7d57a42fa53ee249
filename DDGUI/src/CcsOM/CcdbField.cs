/*
 * Read-only view of one field definition from CCDB. Each property forwards to the wrapped
 * IDefField. Integer flags become booleans by a nonzero test. As a leaf object it has no children
 * to open or refresh. It takes part in two visitor schemes: AcceptThis dispatches to VisitField,
 * and Accept passes the object and its Children to a custom visitor.
 */
namespace DD.GUI.CcsOM
{
    using CCDB;
    using DD.GUI.CcsOM.Visitors;

    [System.Runtime.InteropServices.ComVisible(false)]
    public class CcdbField : DbObject
    {
        /// <summary>
        /// Set once in the constructor and never null afterwards.
        /// </summary>
        private IDefField defField;

        private IConnection connection = null;

        /// <summary>
        /// Throws ArgumentNullException, with no parameter name, when either argument is null.
        /// </summary>
        public CcdbField(IConnection connection, IDefField field)
        {
            if (connection == null || field == null)
            {
                throw new System.ArgumentNullException();
            }

            defField = field;
            this.connection = connection;
        }

        public int Type
        {
            get
            {
                return defField.Type;
            }
        }

        public short MaxLength
        {
            get
            {
                return defField.MaxLength;
            }
        }

        public bool IsNullable
        {
            get
            {
                // Any nonzero value counts as true, so both 1 and -1 give true; this holds for all
                // three flag properties.
                return 0 != defField.IsNullAble;
            }
        }

        public bool IsPrimaryKey
        {
            get
            {
                return 0 != defField.IsPrimaryKey;
            }
        }

        public int OctetLength
        {
            get
            {
                return defField.OctetLength;
            }
        }

        public int NumericScale
        {
            get
            {
                return defField.NumericScale;
            }
        }

        public int NumericPrecision
        {
            get
            {
                return defField.NumericPrecision;
            }
        }

        public int DateTimePrecision
        {
            get
            {
                return defField.DateTimePrecision;
            }
        }

        public bool ColumnHasDefault
        {
            get
            {
                return 0 != defField.ColumnHasDefault;
            }
        }

        public string ColumnDefault
        {
            get
            {
                return defField.ColumnDefault;
            }
        }

        public string Description
        {
            get
            {
                return defField.Description;
            }
        }

        public int CcsType
        {
            get
            {
                // The SimpleType value is returned as its integer value.
                return (int)defField.SimpleType;
            }
        }

        public string Value
        {
            get
            {
                return defField.Value;
            }
        }

        public string OriginalName
        {
            get
            {
                return defField.OriginalName;
            }
        }

        public string Alias
        {
            get
            {
                return defField.Alias;
            }
        }

        public string Size
        {
            get
            {
                return defField.Size;
            }
        }

        /// <summary>
        /// Takes the name from the field definition; OriginalName and Alias are separate values
        /// read from the same definition.
        /// </summary>
        public override string Name
        {
            get
            {
                return defField.Name;
            }
        }
        
        /// <summary>
        /// Both schema operations do nothing, because a field has no children to load.
        /// </summary>
        public override void OpenSchema()
        {
            //The field object couldn't contains any child,
            //so we can't do something with this
        }

        public override void Refresh()
        {
            //The field object couldn't contains any child,
            //so we can't do somthing with this
        }

        /// <summary>
        /// Unlike Accept, this method does not check the visitor for null.
        /// </summary>
        protected override void AcceptThis(DbObjectVisitor visitor)
        {
            visitor.VisitField(this);
        }

        /// <summary>
        /// A null visitor is ignored.
        /// </summary>
        public override void Accept(DbObjectCustomVisitor visitor)
        {
            if (visitor != null)
            {
                visitor.Visit(this, this.Children);
            }
        }
    }
}
