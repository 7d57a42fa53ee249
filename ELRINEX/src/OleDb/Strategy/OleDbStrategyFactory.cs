/*
 * Creates OleDb conversion strategies that share the type dictionary set on this factory. The
 * dictionary is null until DataTypeDictionary is assigned, so it must be set before the strategies
 * are created.
 */
using ELRINEX.Strategy;

namespace ELRINEX.OleDb.Strategy {
    public class OleDbStrategyFactory : IStrategyFactory {
        private DataTableEx dataTypeDictionary;
        #region Constructors

        public OleDbStrategyFactory() {
            dataTypeDictionary = null;
        }
        #endregion


        #region Methods

        public IConvertDataTypeStrategy InstanceConvertDataTypeStrategy() {
            // Passes the dictionary held at the time of the call; a strategy created earlier keeps
            // the dictionary it got then.
            return new OleDbConvertDataTypeStrategy(DataTypeDictionary);            
        }

        public ELRINEX.Strategy.IConvertMetadataStrategy InstanceConvertDataReaderMetadataStrategy() {
            // Each call builds a new data-type strategy to wrap, so metadata strategies do not
            // share one.
            return new OleDbConvertDataReaderSchemaStategy(InstanceConvertDataTypeStrategy());
        }

        #region Fields

        public DataTableEx DataTypeDictionary {
            get { return dataTypeDictionary; }
            set { dataTypeDictionary = value; }
        }
        #endregion
        #endregion
    }
}
