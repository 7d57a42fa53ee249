using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Data.Odbc;
using System.Data;

namespace ELRINEX.Odbc.Metadata
{
    /// <summary>
    /// Извлекает сведения о колонках при использовании поставщика Access(ODBC).
    /// </summary>
    public class 
        OdbcDataTypeStrategyAccess: 
        OdbcDataTypeStrategy
    {

        #region	Константы
        /// <summary>
        /// Column names below come from two schema collections: DataTypes (DT_ prefix) and Columns
        /// (DC_ prefix).
        /// </summary>
        private const string DataTypesCollection = "DataTypes";
        //Колонки коллекции DataTypes
        private const string DT_TYPE_NAME = "TypeName";                 //Имя типа данных провайдера
        private const string DataTypeProvider = "ProviderDbType";       //OleDbType
        private const string DT_IS_LONG = "IsLong";                     //Является ли двоичным неопределенного размера
        private const string DT_NATIVE_TYPE = "DataType";               //Тип CLR
        private const string DT_DATA_TYPE = "SQLType";                  //Соответствует тип SQL
        /// <summary>
        /// Despite the DT_ prefix this name is read from the column record, not from the DataTypes
        /// row.
        /// </summary>
        private const string DT_IS_NULLABLE = "IS_NULLABLE";            //Значение null является допустимым Да(0)/Нет(1)
        //Колонки коллекции Columns
        private const string DC_TYPE_NAME = "TYPE_NAME";                // Имя типа данных провайдера (по аналогии с OleDb имя типа не может служить для однозначной идентификации типа по причине встречающихся совпадений имен типов)
        private const string DC_COLUMN_SIZE = "COLUMN_SIZE";            // Size of the column for character data types. For all other columns, this information is not relevant to ODBC and is therefore undefined by ODBC.
        private const string DC_CHAR_OCTET_LENGTH = "CHAR_OCTET_LENGTH";// For a  character or binary data type, the maximum length in bytes of a column. For all other data types, the value is NULL. 
        private const string DC_NUMERIC_SCALE = "DECIMAL_DIGITS";       // For numeric, money, and date/time data types, the scale (number of digits to the right of the decimal point), or NULL if scale is not applicable. For all other data types, DECIMAL_DIGITS is 0. A 24-character time column has a scale of 3 (milliseconds) and a 19-character timestamp (date + time) column has a scale of 0.
        private const string DC_DATA_TYPE = "DATA_TYPE";
        #endregion
         
        #region	Конструкторы, служебные методы и свойства

        /// <summary>
        /// Конструктор класса по умолчанию.
        /// </summary>
        public OdbcDataTypeStrategyAccess()
        {
        }
        
        /// <summary>
        /// Конструктор класса 
        /// </summary>
        /// <param name="connection">Сведения о соединении с СУБД.</param>
        public OdbcDataTypeStrategyAccess(System.Data.Odbc.OdbcConnection connection)
            : base(connection)
        {
        }
        
        /// <summary>
        /// Конструктор класса 
        /// </summary>
        /// <param name="connection">Сведения о соединении с СУБД.</param>
        /// <param name="dataTypes">Строки, содержащие сведения о типах данных(DataTypes).</param>
        public OdbcDataTypeStrategyAccess(System.Data.Odbc.OdbcConnection connection, System.Data.DataTable dataTypes)
            : base(connection, dataTypes)
        {
        }
        
        #endregion

        #region Методы


        /// <summary>
        /// Метод определяет типы данных для настоящего провайдера БД.
        /// </summary>
        /// <param name="sourceRow">Исходная запись набора данных, содержащий данные о типах данных,
        /// возвращаемые схемой данных поставщика.</param>
        /// <param name="destRow">Принимающая запись DAL.NET, содержащая описание данных.</param>
        public override void FillDataType(DataRow sourceRow, DataRowEx destRow)
        {
            // Without a loaded DataTypes table no mapping is possible, so the row is left
            // untouched instead of failing.
            if (sourceRow == null || destRow == null || DataTypes == null)
                return;
            
            // A destination without DATA_TYPE is treated as a caller error, unlike null input,
            // which is silently skipped.
            if (!TestDestRow(destRow))
                throw new ArgumentException();

            //Соответствие типов
            DataRow datatype = FindDataTypeRow(sourceRow);
            // When no matching type row is found, nothing is filled, including IS_NULLABLE.
            if (datatype != null)
            {
                if (!System.DBNull.Value.Equals(datatype[DataTypeProvider]) )
                {
                    // The provider type number drives both DATA_TYPE and the simple type, so both
                    // stay consistent for one column.
                    Int32 odbcType = Convert.ToInt32(datatype[DataTypeProvider]);
                    destRow["DATA_TYPE"] = ToOleDbTypes(odbcType);

                    if (!System.DBNull.Value.Equals(datatype[DT_IS_LONG]) )
                    {
                        // CCS_TYPE is set only when IsLong is present; the size, precision and
                        // scale copying below depends on it.
                        destRow["CCS_TYPE"] = ToSimpleType(odbcType, Convert.ToBoolean(datatype[DT_IS_LONG]));
                        switch ((ElrinexSimpleTypes)destRow["CCS_TYPE"])
                        {
                            case ElrinexSimpleTypes.CCText:
                            case ElrinexSimpleTypes.CCMemo:
                                // For text and memo, COLUMN_SIZE is the character count and
                                // CHAR_OCTET_LENGTH the byte count; each is copied only when
                                // present.
                                if (sourceRow.Table.Columns.Contains(DC_COLUMN_SIZE) && !System.DBNull.Value.Equals(sourceRow[DC_COLUMN_SIZE]))
                                    destRow["MAX_LENGTH"] = Convert.ToInt64(sourceRow[DC_COLUMN_SIZE]);
                                if (sourceRow.Table.Columns.Contains(DC_CHAR_OCTET_LENGTH) && !System.DBNull.Value.Equals(sourceRow[DC_CHAR_OCTET_LENGTH]))
                                    destRow["OCTET_LENGTH"] = Convert.ToInt64(sourceRow[DC_CHAR_OCTET_LENGTH]);
                                break;
                            case ElrinexSimpleTypes.CCInteger:
                            case ElrinexSimpleTypes.CCFloat:
                            case ElrinexSimpleTypes.CCBoolean:
                            case ElrinexSimpleTypes.CCSingle:
                                // For numeric kinds COLUMN_SIZE is taken as precision.
                                if (sourceRow.Table.Columns.Contains(DC_COLUMN_SIZE) && !System.DBNull.Value.Equals(sourceRow[DC_COLUMN_SIZE]))
                                    destRow["NUMERIC_PRECISION"] = Convert.ToInt32(sourceRow[DC_COLUMN_SIZE]);
                                // This reads DECIMAL_DIGITS without checking the column exists and
                                // casts to Int16, so the source must expose it as a short; a zero
                                // scale is not written.
                                if (!System.DBNull.Value.Equals(sourceRow[DC_NUMERIC_SCALE]) && (Int16)sourceRow[DC_NUMERIC_SCALE] != 0 )
                                    destRow["NUMERIC_SCALE"] = Convert.ToInt32(sourceRow[DC_NUMERIC_SCALE]);
                                break;
                            case ElrinexSimpleTypes.CCDateTime:
                            case ElrinexSimpleTypes.CCDate:
                            case ElrinexSimpleTypes.CCTime:
                                // For date and time kinds COLUMN_SIZE is stored as the precision,
                                // e.g. 19 for a timestamp without fractions.
                                if (sourceRow.Table.Columns.Contains(DC_COLUMN_SIZE) && !System.DBNull.Value.Equals(sourceRow[DC_COLUMN_SIZE]))
                                    destRow["DATE_TIME_PRECISION"] = Convert.ToInt32(sourceRow[DC_COLUMN_SIZE]);
                                break;
                        }
                    }
                    // Type.GetType yields null for a name it cannot resolve, which is stored as
                    // is.
                    if (!System.DBNull.Value.Equals(datatype[DT_NATIVE_TYPE]))
                        destRow["NATIVE_TYPE"] = Type.GetType((string)datatype[DT_NATIVE_TYPE]);
                }
                
                // IS_NULLABLE is read from the column record and must be a string there; it is set
                // even when the provider type was DBNull.
                if (!System.DBNull.Value.Equals(sourceRow[DT_IS_NULLABLE]))
                    destRow["IS_NULLABLE"] = ParseBool((string)sourceRow[DT_IS_NULLABLE]);

            }
        }
        /// <summary>
        /// Метод определяет ассоциирован ли он с настоящим провайдером.
        /// </summary>
        /// <param name="destRow">Принимающая запись DAL.NET.</param>
        /// <returns>Ассоциирован ли callback метод с настоящим провайдером.</returns>
        private bool TestDestRow(DataRowEx destRow)
        {
            return destRow != null && destRow.Table.Columns.Contains("DATA_TYPE");
        }

        /// <summary>
        /// Метод выполняет поиск соответствующего определения типа данных для записи, содержащей
        /// определения колонок.
        /// </summary>
        /// <param name="columnRecord">Запись, содержащая определение колонки таблицы.</param>
        /// <returns>Запись, описывающая соответствующий тип данных.</returns>
        private System.Data.DataRow FindDataTypeRow(System.Data.DataRow columnRecord)
        {
            // Returns null on any missing input; callers treat null as "no mapping".
            if (DataTypes == null)
                return null;

            //Обеспечить корректное имя типа данных в исходной записи
            if (columnRecord == null || 
                !columnRecord.Table.Columns.Contains(DC_TYPE_NAME) || 
                System.DBNull.Value.Equals(columnRecord[DC_TYPE_NAME]))
                return null;

            //Первоначальный отбор записей с одинаковым типом данных (SQLType) 
            System.Collections.Generic.List<System.Data.DataRow> coincidenceType =
            new System.Collections.Generic.List<System.Data.DataRow>();
            
            // Both SQLType and DATA_TYPE are cast to short, so either being DBNull or of another
            // type throws here.
            foreach (System.Data.DataRow dr in DataTypes.Rows)
			{
                if ( ((short)dr[DT_DATA_TYPE]).Equals((short)columnRecord[DC_DATA_TYPE]) )
                    coincidenceType.Add(dr);
			}

            //Если много совпадений имени по типу, отобрать среди них с одинаковыми именами типов
            if (coincidenceType.Count > 1)
            {
                // With several rows sharing a SQL type, only an exact type name match is accepted;
                // no match yields null rather than the first candidate.
                foreach (System.Data.DataRow dr in coincidenceType)
                {
					if ( object.Equals(dr[DT_TYPE_NAME], columnRecord[DC_TYPE_NAME]) )
						return dr;
                }
            }
            else if (coincidenceType.Count == 1)
            {
                // A single candidate is taken without checking the type name.
                return coincidenceType[0];
            }

            //Ошибка соответствия типа
            return null;
        }

        /// <summary>
        /// Определяет тип данных ADO.NET(DOTNET_CCS_NETTYPES) для заданных параметров.
        /// </summary>
        /// <param name="providerType">Значение ADO.NET OleDbType или OdbcType идентификатора провайдерского типа.</param>
        /// <param name="isLong">Значение, определяющее свойство данных "бесконечной длины" или "двоичных".</param>
        /// <returns>Тип данных ADO.NET.</returns>
        protected override ElrinexSimpleTypes ToSimpleType(int providerType, bool isLong)
        {
            // Long types are always memo, whatever the provider type number.
            if (isLong)
                return ElrinexSimpleTypes.CCMemo;

            switch (providerType)
            {
                case 1: //contains in both providers Odbc and OleDb
                case 10:
                case 17:
                case 20:
                    return ElrinexSimpleTypes.CCInteger;

                case 2: //contains in both providers Odbc and OleDb
                case 9:
                case 21:
                    return ElrinexSimpleTypes.CCMemo;

                case 3: //Заполняется только при  при наличии пораметров и при наличии соответствия провайдерного типу
                    return ElrinexSimpleTypes.CCBoolean;

                case 4: //contains in both providers Odbc and OleDb
                case 11:
                case 12:
                case 13:
                case 15:
                case 18:
                case 22:
                    return ElrinexSimpleTypes.CCText;

                case 23: //accept for OLEDB/ODBC
                    return ElrinexSimpleTypes.CCDate;

                case 5://FOR ODBC ONLY
                case 16://FOR OLEDB ONLY
                    return ElrinexSimpleTypes.CCDateTime;

                case 7:
                case 8:
                    return ElrinexSimpleTypes.CCFloat;

                case 6://Accept for ODBC and OLEDB
                case 14:
                    return ElrinexSimpleTypes.CCSingle;

                case 19:
                case 24:
                    return ElrinexSimpleTypes.CCTime;

                // Unknown provider type numbers fall back to memo.
                default:
                    return ElrinexSimpleTypes.CCMemo;
            }
        }
		#endregion
    }
}
