/*
 * Holds a column name and a value as a mutable pair of strings. Both start as empty strings rather
 * than null.
 */
using System.Runtime.InteropServices;

namespace DD.GUI
{
    [System.Runtime.InteropServices.ComVisible(false)]   
    public class ColumnTag
    {
        ///<summary>
        ///Название колонки
        ///</summary>
        public string name
        {
            get { return _columnName; }
            set { _columnName = value; }
            
        }

        /// <summary>
        /// Значение
        /// </summary>
        public string value
        {
            get { return _defValue; }
            // Inside this setter, value is C#'s implicit setter parameter, not the property that
            // shares its name.
            set { _defValue = value; }
        }

        private string _columnName = "";
        private string _defValue = "";
    }
}
