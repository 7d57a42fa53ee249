namespace ELRINEX.Exceptions
{
	/// <summary>
	/// Carries the name of the missing element alongside a fixed message.
	/// </summary>
	public class CacheElementNotFoundElrinexException : CacheElrinexException
	{
		/// <summary>
		/// Mensaje de ayuda en caso de cacheElement not found
		/// </summary>
		private const string MESSAGE = "CacheElementNotFoundElrinexException";
		private string _elementName;
	
		public CacheElementNotFoundElrinexException(string elementName) : base ( MESSAGE)
		{		
			// The name is stored as given, null included.
			_elementName = elementName;
		}
		
		public string ElementName
		{
			get { return _elementName; }
		}
	}
}
