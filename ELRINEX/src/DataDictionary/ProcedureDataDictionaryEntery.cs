using System.Collections.Generic;

namespace ELRINEX.DataDictionary
{
    /// <summary>
    /// Хранит словарь данных для процедуры.
    /// </summary>
    class ProcedureDataDictionaryEntery : SchemaDataDictionaryEntery
    {
        /// <summary>
        /// Имя процедуры.
        /// </summary>
        string m_procedure;

        /// <summary>
        /// Создает запись для хранения словаря данных процедуры.
        /// </summary>
        public ProcedureDataDictionaryEntery(string connectionName, string catalogName, string schemaName, string procedureName, System.Collections.IDictionary source)
            : base(connectionName, catalogName, schemaName, source)
        {
            m_procedure = procedureName;
        }

        /// <summary>
        /// Создает запись для хранения словаря данных процедуры из другой записи
        /// для хранения словаря данных процедуры.
        /// </summary>
        public ProcedureDataDictionaryEntery(ProcedureDataDictionaryEntery source)
            : base((SchemaDataDictionaryEntery)source)
        {
            // A null source gives a null procedure name here; the base constructor receives the
            // same null.
            m_procedure = source != null ? source.ProcedureName : null;
        }

        /// <summary>
        /// Имя процедуры.
        /// </summary>
        public string ProcedureName
        {
            get
            {
                return m_procedure;
            }
        }
    }
}
