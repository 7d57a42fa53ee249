/*
 * A read-only collection of IElrinexDictionary items with a count, indexing by position, and
 * enumeration.
 */
using System.Collections.Generic;

namespace ELRINEX.Resultset
{
    public interface IElrinexDictionaryCollection : IEnumerable<IElrinexDictionary>
    {
        int Count { get; }
        IElrinexDictionary this[int i] { get; }
    }
}
