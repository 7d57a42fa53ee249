/*
 * Abstract base for converting between provider type codes, .NET types and ELRINEX simple and
 * procedure-parameter types. Subclasses supply the provider-specific mappings and the data-type
 * dictionary. Conversions from a .NET Type default to the shared TypeConverter and may be
 * overridden.
 */
using System;

namespace ELRINEX.Strategy
{
	/// <summary>
	/// Summary description for CommonConvertDataTypeStrategy.
	/// </summary>
	abstract class CommonConvertDataTypeStrategy : IConvertDataTypeStrategy
	{
		public abstract DataTableEx DataTypeDictionary { get; set; }

		public abstract Int32 ToProviderType(Int32 DBType);

		public abstract Int32 ToProviderType(Type NativeType);

		public abstract Int32 ProcParamToProviderType(ElrinexProcParamTypes elrinexType);

		public abstract ElrinexSimpleTypes ToSimpleType(Int32 providerType, Int32 size);

		/// <summary>
		/// Ignores the provider and passes the type and size directly to the shared converter.
		/// </summary>
		public virtual ElrinexSimpleTypes ToSimpleType(Type NativeType, Int32 size)
        {
            return TypeConverter.ToSimpleType(NativeType, size);
        }

		public abstract ElrinexProcParamTypes ToProcParamType(Int32 providerType);

		public virtual ElrinexProcParamTypes ToProcParamType(Type NativeType)
        {
            return TypeConverter.ToProcParamType(NativeType);
        }

		public abstract Type ToNativeType(Int32 providerType);
	}
}
