/*
 * Turns a source metadata DataTable into a DataTableEx in a single call.
 */
namespace ELRINEX.Strategy
{
    public interface IConvertMetadataStrategy
    {
        DataTableEx DoConvert(System.Data.DataTable sourceTable);
    }
    
}
