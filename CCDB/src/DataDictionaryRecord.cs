/*
 * Holds one named string value for COM callers. The name is set only by the constructor and is
 * read-only, while Data can be replaced; the parameterless constructor starts both as empty
 * strings.
 */
using System;
using System.Runtime.InteropServices;

namespace CCDB
{
    [ProgId("CCDB5.DataDictionaryRecord")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IDictionaryRecord))]
    [Guid("306F2389-B364-440e-A80B-865050FB716A")]
    public class DataDictionaryRecord: IDictionaryRecord
    {
        private string _value;
        private string _name;

        public DataDictionaryRecord()
        {
            _value = string.Empty;
            _name = string.Empty;
        }

        /// <summary>
        /// Stores the arguments as given, so a null name or value stays null.
        /// </summary>
        public DataDictionaryRecord(string name, string value)
        {
            _value = value;
            _name = name;
        }

        public string Name
        {
            get
            {
                return _name;
            }
        }

        public string Data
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
    }
}
