/*
 * Holds an ordered list of field definitions for COM clients, which can look them up by position
 * or by name. The indexer returns null instead of throwing for an unknown name, an index past the
 * end or a key of any other type.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace CCDB
{
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("6ff63dec-e493-4366-8594-350d211614f5")]
    [ProgId("CCDB5.DefFields")]
    public class DefFields : IDefFields
    {
        private Collection<IDefField> _fields;

        public DefFields()
        {
            _fields = new Collection<IDefField>();
        }

		public void Add(IDefField field)
		{
		    _fields.Add(field);
		}

		public void Remove(IDefField field)
		{
            _fields.Remove(field);
		}

        public void Clear()
        {
            _fields.Clear();
        }

        /// <summary>
        /// Linear, case-sensitive search; with duplicate names the field added first wins, and a
        /// null name throws from name.Equals.
        /// </summary>
        private IDefField Find(string name)
        {
            foreach(IDefField field in _fields)
            {
                if (name.Equals(field.Name))
                    return field;
            }
            return null;
        }

		public int Count()
		{
		    return _fields.Count;
		}

        public IDefField this[object key]
        {
            get
            {
                if (key is string)
                    return Find((string)key);
                else if (key is int || key is short)
                {
                    // Short keys are widened so that both integer types index the same list.
                    int index = Convert.ToInt32(key);
                    if (_fields.Count > index)
                        return _fields[index];
                    else
                        return null;
                }
                else
                    return null;
            }
        }
        
        public bool Contains(string fieldName)
        {
            return !(Find(fieldName) == null);
        }

        #region IDefFields Members


        /// <summary>
        /// Explicit interface member, so IDefFields exposes Count as a property while .NET callers
        /// use the Count method.
        /// </summary>
        int IDefFields.Count
        {
            get { return Count(); }
        }

        #endregion
    }
}
