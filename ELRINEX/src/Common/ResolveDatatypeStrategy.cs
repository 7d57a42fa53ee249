/*
 * Base for strategies that read a column's type description from a DataRow into one common set of
 * properties. A subclass implements ReadType and fills the values through the protected setters,
 * and callers then read the public getters. Values that may be absent are typed as object and
 * start as DBNull.Value, which keeps an unset length or precision apart from a real zero. Reset
 * restores those defaults, and DataTypes is a settable table that starts out null.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.Odbc;

namespace ELRINEX.Common
{
    internal abstract class ResolveDatatypeStrategy
    {
        DataTableEx _dataTypes;

        // Certain fields are exposed to inheritors.
        object _oleDbDataType;
        object _dbDataType;
        ElrinexSimpleTypes _simpleType;
        object _characterMaximumLength;
        object _dateTimePrecision;
        object _numericPrecision;
        string _dataTypeName;
        Type _netDataType;
        object _isNullable;
        object _numericScale;
        object _octetLength;

        /// <summary>
        /// Implementations read the described column from field and set the properties; nothing in
        /// this class calls it.
        /// </summary>
        public abstract void ReadType(DataRow field);

        protected ResolveDatatypeStrategy()
        {
            DataTypes = null;
            // Reset is virtual, so an override runs here before the derived class's constructor
            // body, while that class's own fields still hold their default values.
            Reset();
        }

        public DataTableEx DataTypes {
            get { return _dataTypes; }
            set { _dataTypes = value; }
        }

        public object OleDbDataType {
            get { return _oleDbDataType; }
            protected set { _oleDbDataType = value; }
        }

        public object DbDataType {
            get { return _dbDataType; }
            protected set { _dbDataType = value; }
        }

        public ElrinexSimpleTypes SimpleType {
            get { return _simpleType; }
            protected set { _simpleType = value; }
        }

        public object CharacterMaximumLenth {
            get { return _characterMaximumLength; }
            protected set { _characterMaximumLength = value; }
        }

        public object DateTimePrecision {
            get { return _dateTimePrecision; }
            protected set { _dateTimePrecision = value; }
        }

        public object NumericPrecision {
            get { return _numericPrecision; }
            protected set { _numericPrecision = value; }
        }

        public string DataTypeName {
            get { return _dataTypeName; }
            protected set { _dataTypeName = value;  }
        }

        public Type NetDataType {
            get { return _netDataType; }
            protected set { _netDataType = value; }
        }

        public object IsNullable {
            get { return _isNullable; }
            protected set { _isNullable = value; }
        }

        public object NumericScale {
            get { return _numericScale; }
            protected set { _numericScale = value; }
        }

        public object OctetLength {
            get { return _octetLength; }
            protected set { _octetLength = value; }
        }

        /// <summary>
        /// Process to do when the strategy is instantiated.  This can be overridden
        /// and other extraneous data members can be reset.
        /// 
        /// Keep in mind the calls to base.Reset and derived class's members should
        /// be interleaved with calls back and forth.
        /// </summary>
        protected virtual void Reset()
        {
            OleDbDataType = DBNull.Value;
            DbDataType = DBNull.Value;
            // CCMemo is the fallback simple type until ReadType sets another.
            SimpleType = ElrinexSimpleTypes.CCMemo;
            CharacterMaximumLenth = DBNull.Value;
            DateTimePrecision = DBNull.Value;
            NumericPrecision = DBNull.Value;
            // The type name and the .NET type start as null rather than DBNull, because they are
            // typed as string and Type.
            DataTypeName = null;
            NetDataType = null;
            IsNullable = DBNull.Value;
            NumericScale = DBNull.Value;
            OctetLength = DBNull.Value;
        }

    } // class ResolveDatatypeStrategy
}
