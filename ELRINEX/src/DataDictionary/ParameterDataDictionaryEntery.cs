using System;
using System.Collections;

namespace ELRINEX.DataDictionary
{
    /// <summary>
    /// Класс, переопределяющий DataDictionaryEntry для работы с параметрами хранимых процедур.
    /// </summary>
    class
        ParameterDataDictionaryEntery : 
        ProcedureDataDictionaryEntery
    {
        #region Класные переменные

        private String m_parameter;

        #endregion

        #region Конструкторы

        /// <summary>
        /// Конструктор класса.
        /// </summary>
        /// <param name="connectionName">Имя подключения, которому подчинен справочник.</param>
        /// <param name="catalogName">Имя текущего каталога для процедуры.</param>
        /// <param name="schemaName">Имя текущей схемы для процедуры.</param>
        /// <param name="procedureName">Имя процедуры, сведения о параметре которой хранятся в экземпляре класса.</param>
        /// <param name="parameterName">Имя параметра процедуры.</param>
        /// <param name="source">Сведения о параметре процедуры источника данных.</param>
        public
            ParameterDataDictionaryEntery(
            String connectionName,
            String catalogName,
            String schemaName,
            String procedureName,
            String parameterName,
            IDictionary source)
            : base(connectionName, catalogName, schemaName, procedureName, source)
        {
            // The parameter name is fixed at construction; there is no setter.
            m_parameter = parameterName;
        }

        /// <summary>
        /// Конструктор класса.
        /// </summary>
        /// <param name="source">Экземпляр класса, предоставляющий исходные данные.</param>
        public ParameterDataDictionaryEntery(ParameterDataDictionaryEntery source)
            :
            base(source)
        {
            // A null source yields a null name, provided the base constructor also accepts null.
            m_parameter = source != null ? source.ParameterName : null;
        }

        #endregion

        #region Открытые свойства

        /// <summary>
        /// Имя параметра процедуры.
        /// </summary>
        public String ParameterName
        {
            get
            {
                return m_parameter;
            }
        }
        #endregion
    }
}
