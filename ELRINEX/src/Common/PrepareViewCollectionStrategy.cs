using System.Data;

namespace ELRINEX.Common
{
    /// <summary>
    /// Обслуживает работу коллекции с представлениями 
    /// 
    /// Предоставлет функциональность по обработке и обогащению схемы представлений
    /// </summary>
    internal abstract class PrepareViewCollectionStrategy : PrepareCollectionsStrategyTools
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="config">Конфигурация</param>
        public PrepareViewCollectionStrategy(DbConfig config):base(config)
		{		}
		/// <summary>
		/// Производит дополнительную (вспомогательную) обработку 
		/// схемы представлений
		/// </summary>
		/// <param name="elrinexCollection">
		/// Таблица, в которой хранится схема представлений
		/// </param>
		/// <param name="buffer">
		/// Буферная таблица с исходными данными
		/// </param>
        public abstract void PrepareViews(DataTableEx elrinexCollection, System.Data.DataTable buffer);
    }
}
