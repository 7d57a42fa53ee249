using System;
using Microsoft.Win32;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace CCDB
{
    /// <summary>
    /// Класс реализует контейнер схем.
    /// </summary>
    [Guid("A8120DDD-CD46-424A-9360-63517C400592")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("CCDB5.DefSchemas")]
    public class DefSchemas : IDefSchemas
    {
        /// <summary>
        /// Коллекция объектов типа <see cref="IDefSchema"/>.
        /// </summary>
        private Collection<IDefSchema> _schemes;
        /// <summary>
        /// Ссылка на контейнер каталогов.
        /// </summary>
        private DefCatalogs _catalogs;
        
        /// <summary>
        /// Conctructor. Create collection<see cref="IDefSchema"/>.
        /// </summary>
        public DefSchemas()
        {
            _schemes = new Collection<IDefSchema>();
        }

        /// <summary>
        /// Method adds to collection specified schema.
        /// </summary>
        /// <param name="schema">Definition of schema. Reference to interface <see cref="IDefSchema"/>.</param>
        public void Add(IDefSchema schema)
        {
            _schemes.Add(schema);
        }

        /// <summary>
        /// Method removes from collection specified schema.
        /// </summary>
        /// <param name="schema">Definition of schema. Reference to interface <see cref="IDefSchema"/>.</param>
        public void Remove(IDefSchema schema)
        {
            _schemes.Remove(schema);
        }

        /// <summary>
        /// Method clears all collection.
        /// </summary>
        public void Clear()
        {
            _schemes.Clear();
        }

        /// <summary>
        /// Ищет схему с указанным именем.
        /// </summary>
        /// <param name="name">Имя схемы.</param>
        /// <returns>Если схема найдена, возвращает <see cref="IDefSchema"/>, 
        /// иначе - <c>null</c>.</returns>
        private IDefSchema Find(string name)
        {
            if (_schemes.Count > 0)
            {
                foreach (IDefSchema iterSchema in _schemes)
                {
                    if (name.Equals(iterSchema.Name))
                        return iterSchema;
                }
            }
            else
            {
                if (name.Equals("undefined"))
                    return CreateUndefinedSchema();
            }

            return null;
        }

        /// <summary>
        /// Створює схему яка включає всі таблиці і представлення БД.
        /// </summary>
        /// <returns>екземпляр класу <see cref="DefSchema"/></returns>
        private IDefSchema CreateUndefinedSchema()
        {
            return CreateUndefinedSchema(0);
        }

        /// <summary>
        /// Створює схему яка включає всі таблиці і представлення БД.
        /// </summary>
        /// <param name="catalogRecord">Індекс каталогу, нумерація з 0.</param>
        /// <returns>екземпляр класу <see cref="DefSchema"/></returns>
        private IDefSchema CreateUndefinedSchema(int catalogRecord)
        {
            DefSchema schema;

            if (_catalogs != null)
            {
                if (_catalogs.Count() > catalogRecord)
                {
                    IDefCatalog catalog = _catalogs[catalogRecord];
                    schema = new DefSchema();
                    schema.Catalog = catalog.Name;                    
                }
                else
                    schema = null;
            }
            else
            {
                schema = new DefSchema();
                schema.Catalog = "undefined";  
            }

            return schema;
        }

        /// <summary>
        /// Method returns count of schemes in collection.
        /// </summary>
        /// <returns>System.Int32.Count of schemes in collection.</returns>
        public int Count()
        {
            if (_schemes.Count == 0)
                if(_catalogs != null)
                    return _catalogs.Count();
                else
                    return 1;
            else
                return _schemes.Count;
        }
        /// <summary>
        /// Gets the schema by name or index.
        /// </summary>
        public IDefSchema this[object key]
        {
            get
            {
                if (key is string)
                    return Find((string)key);
                else
                    if (key is short || key is int)
                    {
                        // Without real schemas, an index maps to a synthetic schema for that
                        // catalog. With no catalogs, every index gives a new default schema.
                        if (_schemes.Count == 0)
                        {
                            if (_catalogs != null)
                            {
                                if (_catalogs.Count() > Convert.ToInt32(key))
                                    return CreateUndefinedSchema(Convert.ToInt32(key));
                                else
                                    return null;
                            }
                            else
                                return CreateUndefinedSchema();
                        }
                        else
                        {
                            if(_schemes.Count > Convert.ToInt32(key))
                                return _schemes[Convert.ToInt32(key)];
                            else
                                return null;
                        }
                    }
                    else
                        return null;
            }
        }

        /// <summary>
        /// Проверят на включение в коллекцию схемы схемы с заданным в параметре именем.
        /// </summary>
        /// <param name="schemaName">Имя схемы для проверки.</param>
        public bool Contains(string schemaName)
        {
            return (Find(schemaName) != null);
        }

        #region IDefSchemas Members

        int IDefSchemas.Count
        {
            get
            {
                return this.Count();
            }
        }

        /// <summary>
        /// Ссылка на контейнер каталогов.
        /// </summary>
        public DefCatalogs Catalogs
        {
            get
            {
                return _catalogs;
            }
            set
            {
                _catalogs = value;
            }
        }

        #endregion 
    }
}
