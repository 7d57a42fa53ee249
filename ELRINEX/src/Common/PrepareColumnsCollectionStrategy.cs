namespace ELRINEX.Common
{
	/// <summary>
	/// Абстрактная стратегия подготовки набора данных, содержащего сведения о колонках таблиц, к разбору методами списков колонок таблиц.
	/// </summary>
	/// <remarks>Класс является абстрактным.</remarks>
	internal abstract class 
		PrepareColumnsCollectionStrategy
	{
		/// <summary>
		/// Both capability flags start false from the protected constructor, so a derived strategy
		/// must set them explicitly for providers that expose catalogs or schemas.
		/// </summary>
		private DelimitersStrategy _delimitersStrategyObject;
		private ResolveDatatypeStrategy _resolveDatatypeStrategyObject;
		private bool _supportCatalogs;
		private bool _supportSchemes;

		/// <summary>
		/// Метод предназначен для выполнения преобразования.
		/// </summary>
		/// <param name="raw">Набор данных метода GetSchema, содержащий сведения
		/// о колонках таблиц.</param>
		/// <returns>Состав данных возвращаемого набора соответствует списку колонок таблиц DAL.NET.</returns>
		public abstract DataTableEx DoConvert(System.Data.DataTable raw);

		#region Свойства

		/// <summary>
		/// Стратегия выполнения действий с ограничителями.
		/// </summary>
		public DelimitersStrategy DelimitersStrategyObject
		{
			set	{_delimitersStrategyObject = value;} 
			get	{return _delimitersStrategyObject;}
		}

		/// <summary>
		/// Стратегия выполнения действий с типами данных.
		/// </summary>
		public ResolveDatatypeStrategy ResolveDatatypeStrategyObject
		{
			set	{_resolveDatatypeStrategyObject = value;}
			get	{return _resolveDatatypeStrategyObject;}
		}
		
		/// <summary>
		/// Свойство определяет поддержку каталогов текущим провайдером БД.
		/// </summary>
		public bool SupportCatalogs
		{
			set	{_supportCatalogs = value;}
			get	{return _supportCatalogs;}
		}

		/// <summary>
		/// Свойство определяет поддержку схем текущим провайдером БД.
		/// </summary>
		public bool SupportSchemes
		{
			set	{_supportSchemes = value;}
			get	{return _supportSchemes;}
		}

		#endregion

		#region Служебные методы класса

		/// <summary>
		/// Конструктор класса по умолчанию.
		/// </summary>
		protected PrepareColumnsCollectionStrategy()
		{
			// Defaults assume a provider with neither catalogs nor schemas until the derived
			// strategy or its creator says otherwise.
			SupportCatalogs = false;
			SupportSchemes = false;
		}

		#endregion
	}
}
