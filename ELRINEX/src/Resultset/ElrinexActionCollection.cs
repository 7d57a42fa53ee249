/*
 * Exposes a list of ElrinexAction items through IElrinexDictionaryCollection by explicit members
 * that forward to the Collection<T> base, so callers see each action as an IElrinexDictionary.
 */
namespace ELRINEX.Resultset
{
    using System.Collections.Generic;

    /// <summary>
    /// Tables actions collection.
    /// </summary>
    public class ElrinexActionCollection : System.Collections.ObjectModel.Collection<ElrinexAction>, IElrinexDictionaryCollection
    {
        int IElrinexDictionaryCollection.Count
        {
            get { return this.Count; }
        }

        IElrinexDictionary IElrinexDictionaryCollection.this[int i]
        {
            get { IElrinexDictionary result = this[i]; return result; }
        }

        IEnumerator<IElrinexDictionary> IEnumerable<IElrinexDictionary>.GetEnumerator()
        {
            // The cast relies on IEnumerator<T> covariance over the base enumerator.
            return (IEnumerator<IElrinexDictionary>)this.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
