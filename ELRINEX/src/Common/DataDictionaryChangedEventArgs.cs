/*
 * Event data carrying an XmlDocument of dictionary changes, fixed at construction and exposed
 * read-only through Changes.
 */
using System;
using System.Xml;

namespace ELRINEX.Common
{
    /// <summary>
    /// ВНУТРЕННИЙ КЛАСС.
    /// </summary>
    class DataDictionaryChangedEventArgs : EventArgs
    {
        private readonly XmlDocument _changes;

        public DataDictionaryChangedEventArgs(XmlDocument xDoc)
        {
            this._changes = xDoc;
        }

        public XmlDocument Changes
        {
            get { return this._changes; }
        }
    }
}
