using CCDB;

namespace CYDEREN
{
    /// <summary>
    /// Implements interface for internal dictionary
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("PropertyName = {Name}; PropertyValue = {Data}")]
    public class DictonaryRecord : IDictionaryRecord
    {
		#region Private members

        // Property name
        private string m_name = null;

        // Property value
        private object m_data = null;

        #endregion

		#region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name">record name</param>
        public DictonaryRecord(string name)
        {
            // Only the name is fixed at construction; it has no setter, so a record keeps its name
            // for life.
            m_name = name;
            m_data = null;
        }

        #endregion

        #region IDictionaryRecord

        /// <summary>
        /// Name as string
        /// </summary>
        public string Name
        {
            get
            {
                return m_name; 
            }
        }
        
        /// <summary>
        /// Data value
        /// </summary>
        public string Data
        {
            get
            {
                // The stored object only ever receives strings through the setter, so this cast
                // cannot fail; an unset value reads back as null.
                return (string)m_data;
            }

            set
            {
                m_data = value;
            }
        }

        #endregion
    }
}
