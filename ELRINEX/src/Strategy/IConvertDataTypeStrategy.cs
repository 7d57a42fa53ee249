/*
 * Converts between provider type codes, .NET types, simplified Elrinex types and
 * procedure-parameter types, using a data-type table set through DataTypeDictionary.
 */
using System;

namespace ELRINEX.Strategy
{
    public interface IConvertDataTypeStrategy
    {
        DataTableEx DataTypeDictionary { get; set; }

        int ToProviderType(int DBType);
        int ToProviderType(Type NativeType);

        int ProcParamToProviderType(ElrinexProcParamTypes elrinexType);

        /// <summary>
        /// A size is passed with the type, so the simplified type can depend on the column's
        /// length.
        /// </summary>
        ElrinexSimpleTypes ToSimpleType(int providerType, int size);
        ElrinexSimpleTypes ToSimpleType(Type NativeType, int size);

        ElrinexProcParamTypes ToProcParamType(int providerType);
        ElrinexProcParamTypes ToProcParamType(Type NativeType);

        Type ToNativeType(int providerType);

    }
    
}
