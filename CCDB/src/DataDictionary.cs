using System.Collections.Generic;
using System.Runtime.InteropServices;
using CYDEREN;

namespace CCDB
{
    /// <summary>
    /// Data dictionary (extended properties) of a table, field, procedure or key: named records
    /// kept in insertion order; a name lookup that finds nothing gives null.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("CCDB5.DataDictionary")]
    [Guid("94de9882-fb0d-4a27-82c7-ce0b2b1fdd07")]
    public class DataDictionary : IDataDictionary
    {
        private List<IDictionaryRecord> records = new List<IDictionaryRecord>();
        private DefEventsEx inputControl = new DefEventsEx();
        private DefEventsEx displayControl = new DefEventsEx();

        /// <summary>
        /// Copies the extended properties of a metadata row (PropertyName/PropertyValue).
        /// </summary>
        internal void Initialize(ELRINEX.DataRowEx row)
        {
            Clear();
            if (null == row.ExtProps) return;
            foreach (ELRINEX.ExtendedProperty p in row.ExtProps)
                AppendElement(p.PropertyName, p.PropertyValue);
        }

        public IDictionaryRecord this[string Name]
        {
            get { return records.Find(r => string.Equals(r.Name, Name)); }
        }

        public IDictionaryRecord this[int i]
        {
            get { return (i >= 0 && i < records.Count) ? records[i] : null; }
        }

        public IDefEvents InputControl { get { return inputControl; } }

        public IDefEvents DisplayControl { get { return displayControl; } }

        public int Count { get { return records.Count; } }

        public void AddElement(IDictionaryRecord Record)
        {
            if (null != Record) records.Add(Record);
        }

        public void RemoveElement(IDictionaryRecord Record)
        {
            records.Remove(Record);
        }

        public IDictionaryRecord CreateRecord(string Name)
        {
            return new DictonaryRecord(Name);
        }

        /// <summary>
        /// An existing record of that name gets the new value; otherwise a record is appended.
        /// </summary>
        public void AppendElement(string key, string value)
        {
            DictonaryRecord record = this[key] as DictonaryRecord;
            if (null == record)
                records.Add(record = new DictonaryRecord(key));
            record.Data = value;
        }

        public void DeleteElement(string key)
        {
            records.RemoveAll(r => string.Equals(r.Name, key));
        }

        public void Clear()
        {
            records.Clear();
        }
    }
}
