namespace ELRINEX.Resultset
{
    /// <summary>
    /// Interface for the IElrinexDictionary
    /// </summary>
    public interface IElrinexDictionary
    {
        /// <summary>
        /// Values can be read either by position or by name.
        /// </summary>
        object this[int i] { get; }
        object this[string i] { get; }

        // the name of the value with the id
        string GetNameById(int id);
        // the value of the value with the id
        object GetValueById(int id);

        // amount of items in the dictionary
        int Count { get; }

        // the name of the dictionary 
        string Name { get; }

        // the "parent" of the class 
        string Parent { get; }

        /// <summary>
        /// Use this to test a name before reading it through the string indexer.
        /// </summary>
        bool ContainsKey(string key);
    }

}
