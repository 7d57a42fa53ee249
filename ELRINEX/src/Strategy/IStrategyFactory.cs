/*
 * Creates data-type and reader-metadata conversion strategies, and exposes a settable data-type
 * table alongside them.
 */
using System.Diagnostics.Contracts;

namespace ELRINEX.Strategy
{
    public interface IStrategyFactory
    {
        DataTableEx DataTypeDictionary { get; set; }

        IConvertDataTypeStrategy InstanceConvertDataTypeStrategy();

        IConvertMetadataStrategy InstanceConvertDataReaderMetadataStrategy();
    }
    
}
