namespace ELRINEX.Common {
    /// <summary>
    /// Предоставляет общие инструменты для работы со схемами данных
    /// </summary>
    /// <para>Выносит общие типовые действия по подготовке схем для разных классов схем,
    /// инкапсулирует особенности работы с делимитерами</para>
    internal abstract class PrepareCollectionsStrategyTools {

        #region I Fields and properties

        private DbConfig _configuration;

        /// <summary>
        /// Конфигурация базы данных
        /// </summary>
        public DbConfig Configuration {
            get { return _configuration; }
            set { _configuration = value; }
        }

        private DelimitersStrategy _delimitersStrategyObject;

        /// <summary>
        /// Объект, ответственный за работу с делитерами
        /// </summary>
        public DelimitersStrategy DelimitersStrategyObject {
            get { return _delimitersStrategyObject; }
            set { _delimitersStrategyObject = value; }
        }
        #endregion

        #region II Ctor

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="config">
        /// Конфигурация 
        /// </param>
        protected PrepareCollectionsStrategyTools(DbConfig config) {

            this.Configuration = config;
            // Every strategy gets the common delimiter handling sharing this configuration;
            // subclasses may replace it through the property.
            this.DelimitersStrategyObject = new CommonDelimitersStrategy();
            this.DelimitersStrategyObject.Configuration = config;
        }
        #endregion

        #region III Delimiters handling

        /// <summary>
        /// Проверяет, заключено ли словосочетание в разделители
        /// </summary>
        /// <param name="keyword">Словосочетание</param>
        /// <returns>Заключено ли в разделители</returns>
        protected virtual bool IsInDelimiters(string keyword) {
            return this.DelimitersStrategyObject.IsInDelimiters(keyword);
        }

        /// <summary>
        /// Добавляет разделители к словосочетанию
        /// </summary>
        /// <param name="keyword"> Словосочетание</param>
        protected virtual void AddDelimiters(ref string keyword) {
            this.DelimitersStrategyObject.AddDelimiters(ref keyword);
        }

        /// <summary>
        /// Проверяет наличие специальных символов в словосочетании
        /// </summary>
        /// <param name="keyWords">Словосочетание</param>
        /// <returns>Наличие специальных символов </returns>
        protected bool ContainsSpecificSymbol(string keyWords) {
            return this.DelimitersStrategyObject.ContainsSpecificSymbol(keyWords);
        }
        /// <summary>
        /// Проверяет, является ли словосочетание зарезервированными словом
        /// </summary>
        /// <param name="keyWords">Словосочетание</param>
        /// <returns>Является ли зарезервированными словом</returns>
        protected bool IsReservedWord(string keyWords) {
            return this.DelimitersStrategyObject.IsReservedWord(keyWords);
        }
        /// <summary>
        /// Проверяет, есть ли необходимость добавлять разделители к словосочетанию
        /// </summary>
        /// <param name="keyword">Словосочетание</param>
        /// <returns>Требуются ли разделители</returns>
        protected virtual bool IsDelimitersNeeded(string keyword) {
            return this.DelimitersStrategyObject.IsDelimitersNeeded(keyword);
        }

        /// <summary>
        /// Удаляет разделители из словосочетания
        /// </summary>
        /// <param name="keyword">Словосочетание</param>
        protected virtual void RemoveDelimeters(ref string keyword) {
            this.DelimitersStrategyObject.RemoveDelimeters(ref keyword);
        }

        /// <summary>
        /// Returns the result instead of changing a ref argument, unlike RemoveDelimeters.
        /// </summary>
        protected virtual string RemoveDelimiterF(string keyword) {
            return this.DelimitersStrategyObject.RemoveDelimiterF(keyword);
        }


        #endregion
    }
}
