/*
 * Abstract base that holds the delimiter strings, special symbols and reserved words used to
 * decide when an identifier needs quoting. Subclasses do the checks and add or strip the quotes.
 * The constructor sets every string property to empty, so subclasses never start from null values.
 */
namespace ELRINEX.Common
{
    internal abstract class DelimitersStrategy : IDelimitersStrategy
    {
        private string _leftDelimiter;
        private string _rightDelimiter;
        private string _specificSymbols;
        private string _reservedWords;       

        public string LeftDelimiter
        {
            get { return _leftDelimiter; }
            set { _leftDelimiter = value; }
        }

        public string RightDelimiter
        {
            get { return _rightDelimiter; }
            set { _rightDelimiter = value; }
        }

        public string SpecificSymbols
        {
            get { return _specificSymbols; }
            set { _specificSymbols = value; }
        }

        public string ReservedWords
        {
            get { return _reservedWords; }
            set { _reservedWords = value; }
        }

        /// <summary>
        /// Database settings whose symbols also need quoting; may be null.
        /// </summary>
        public DbConfig Configuration { get; set; }

        protected DelimitersStrategy()
        {
            this.LeftDelimiter = string.Empty;
            this.RightDelimiter = string.Empty;
            this.SpecificSymbols = string.Empty;
            this.ReservedWords = string.Empty;
        }

        public abstract bool IsInDelimiters(string keyword);
        /// <summary>
        /// Takes the keyword by ref, so delimiters are added to the caller's variable in place;
        /// RemoveDelimeters does the same, while RemoveDelimiterF returns the result as a new
        /// string instead.
        /// </summary>
        public abstract void AddDelimiters(ref string keyword);
        public abstract bool ContainsSpecificSymbol(string keyWords);
        public abstract bool IsReservedWord(string keyWords);
        public abstract bool IsDelimitersNeeded(string keyword);
        public abstract void RemoveDelimeters(ref string keyword);
        public abstract string RemoveDelimiterF(string keyword);
    }
}
