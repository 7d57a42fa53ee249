/*
 * Creates MySQL native conversion strategies that share the data-type table set through
 * DataTypeDictionary. Set the table before calling the factory methods, because each strategy
 * receives the table held at the moment it is created.
 */
using ELRINEX.Strategy;
using ELRINEX;

namespace ELRINEX.MySqlNative.Strategy
{
    class 
        MySqlNativeStrategyFactory: 
        IStrategyFactory
    {
        #region Strategie members
        //Хранилище таблицы данных dtDataTypes
        private DataTableEx dataTypeDictionary;
        
        //Интерфейс обработчика преобразования типов полей таблиц
        public IConvertDataTypeStrategy InstanceConvertDataTypeStrategy()
        {
            return new MySqlNativeConvertDataTypeStrategy(dataTypeDictionary);
        }

        //Интерфейс обработчика преоразования колонок таблиц
        public IConvertMetadataStrategy InstanceConvertDataReaderMetadataStrategy()
        {
            // Each call builds a fresh type-conversion strategy to wrap, so reader-schema
            // conversion uses the same data-type table.
            return new MySqlNativeConvertDataReaderSchemaStrategy(InstanceConvertDataTypeStrategy());
        }

        #endregion
        #region Конструкторы
        
        //Свойства
        public DataTableEx DataTypeDictionary
        {
            set { dataTypeDictionary = value; }
            get { return dataTypeDictionary; }
        }
        
        //Конструктор по умолчанию
        public MySqlNativeStrategyFactory()
        {
            dataTypeDictionary = null;
        }

        #endregion
    }
}
