/*
 * Passes a message to ElrinexException; its protected constructor limits creation to this class
 * and its subclasses.
 */
namespace ELRINEX.Exceptions
{
	public class CacheElrinexException : ElrinexException
	{
		protected CacheElrinexException(string message) : base(message)
		{
		}

	}
}
