using System;
using System.Runtime.InteropServices;

namespace CCDB
{
    /// <summary>
    /// Event definition of a table or field: name, group, attributes and actions, laid out like
    /// DefActionEx.
    /// </summary>
    [Guid("3fac39e6-4b05-4c94-a98f-5f5a101a7e1a")]
    [ProgId("CCDB5.DefEventEx")]
    public class DefEventEx : IDefEvent
    {
        public String Name { get; set; }

        public String EventGroup { get; set; }

        /// <summary>
        /// A second value for the same name replaces the first.
        /// </summary>
        public void SetAttribute(string name, string value)
        {
            if (eventAttributes.Contains(name))
                ((DefAttributeEx)eventAttributes[name]).Value = value;
            else
                eventAttributes.Add(new DefAttributeEx(name, value));
        }

        /// <summary>
        /// A missing name gives null.
        /// </summary>
        public string GetAttribute(string strAttrName)
        {
            IDefAttribute attribute = eventAttributes[strAttrName];
            return null != attribute ? attribute.Value : null;
        }

        public int AttributeCount
        {
            get { return eventAttributes.Count(); }
        }

        public bool IsContainsAttribute(string name)
        {
            return eventAttributes.Contains(name);
        }

        public IDefActions Actions
        {
            get { return eventActions; }
        }

        /// <summary>
        /// Events are filled by the connection when the table loads; there is nothing more to open.
        /// </summary>
        public void OpenSchema() { }

        private DefAttributesEx eventAttributes = new DefAttributesEx();

        private DefActionsEx eventActions = new DefActionsEx();
    }
}
