namespace ELRINEX.Resultset
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    /// <summary>
    /// Tables events collection.
    /// </summary>
    public class ElrinexEventCollection : System.Collections.ObjectModel.Collection<ElrinexEvent>, IElrinexDictionaryCollection
    {
        #region Methods

        #region IElrinexDictionaryCollection implementation

        int IElrinexDictionaryCollection.Count
        {
            get { return this.Count; }
        }

        IElrinexDictionary IElrinexDictionaryCollection.this[int i]
        {
            get { return this[i]; }
        }

        System.Collections.Generic.IEnumerator<IElrinexDictionary> System.Collections.Generic.IEnumerable<IElrinexDictionary>.GetEnumerator()
        {
            IEnumerator<ElrinexEvent> enumerator = this.GetEnumerator();
            // This cast relies on IEnumerator<T> being covariant, which lets an enumerator of
            // ElrinexEvent be used as one of IElrinexDictionary.
            return (IEnumerator<IElrinexDictionary>)enumerator;
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        #endregion
        #endregion
    }
}
