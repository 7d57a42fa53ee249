using System;
using Microsoft.Win32;
using System.Runtime.InteropServices;

namespace CCDB
{
    /// <summary>
    /// Класс реализует контейнер для атрибутов соединения.
    /// </summary>
    [Guid("6F4D04EB-B322-492a-807A-55D811896F00")]
    [ProgId("CCDB5.DefAttributeEx")]
    public class DefAttributeEx : IDefAttribute
    {     
        #region  Fields
        private string _name;
        private string _value;
        #endregion
        #region  Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="DefAttributeEx"/> class.
        /// </summary>
        /// <param name="name">Attribute name.</param>
        /// <param name="value">Attribute value.</param>
        public DefAttributeEx(string name, string value)
        {
            _name = name;
            _value = value;
        }
        #endregion

        #region  Methods
        /// <summary>
        /// Get or set attribute value.
        /// </summary>
        public string Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
            }
        }

        /// <summary>
        /// Имя атрибута.
        /// </summary>
        public string Name { get =>_name ; }
        #endregion

    }
    }
