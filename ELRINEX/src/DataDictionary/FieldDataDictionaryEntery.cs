namespace ELRINEX.DataDictionary
{
    /// <summary>
    /// Базовый класс, описывающий запись словаря данных и унаследованный
    /// от <c>TableDataDictionaryEntery</c>, содержащий ссылки на объект, определяющий
    /// описание поля и таблицы, которой принадлежит данное поле.
    /// </summary>
    public class FieldDataDictionaryEntery : TableDataDictionaryEntery
    {
        /// <summary>Имя поля</summary>
        private string m_field;

        /// <summary>
        /// Конструктор класса.
        /// </summary>
        /// <param name="connectionName">Имя соединения.</param>
        /// <param name="catalogName">Имя источника данных.</param>
        /// <param name="schemaName">Имя схемы.</param>
        /// <param name="tableName">Имя таблицы.</param>
        /// <param name="fieldName">Имя колонки.</param>
        /// <param name="source">Описания объекта колонки таблицы, которыю данная запись словаря описывает.</param>
        public FieldDataDictionaryEntery(string connectionName, string catalogName, string schemaName,
                                         string tableName, string fieldName, System.Collections.IDictionary source)
            : base(connectionName, catalogName, schemaName, tableName, source)
        {
            m_field = fieldName;
        }

        /// <summary>
        /// Конструктор класса.
        /// </summary>
        /// <param name="connectionName">Имя соединения.</param>
        /// <param name="catalogName">Имя источника данных.</param>
        /// <param name="schemaName">Имя схемы.</param>
        /// <param name="tableName">Имя таблицы.</param>
        /// <param name="fieldName">Имя колонки.</param>
        public FieldDataDictionaryEntery(string connectionName, string catalogName, string schemaName,
                                         string tableName, string fieldName)
            : base(connectionName, catalogName, schemaName, tableName)
        {
            m_field = fieldName;
        }

        /// <summary>
        /// Copy constructor: takes the field name from source and the rest through the base chain;
        /// a null source gives a null field name.
        /// </summary>
        public FieldDataDictionaryEntery(FieldDataDictionaryEntery source)
            : base(source)
        {
            m_field = source != null ? source.FieldName : null;
        }

        #region Properties

        /// <summary>Имя колонки</summary>
        public string FieldName
        {
            get
            {
                return m_field;
            }
        }

        #endregion Properties
    }
}
