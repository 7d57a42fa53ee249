namespace ELRINEX.Exceptions
{
	/// <summary>
	/// Indica que se intentó hacer una operación con una conexión no abierta (el provider usa la conexión que se le pasa)
	/// </summary>
	public class ConnectionNotOpened : ConnectionElrinexException
	{
		/// <summary>
		/// The message is a fixed key, the same for every provider.
		/// </summary>
		private const string MESSAGE = "ConnectionNotOpened";

		/// <summary>
		/// Constructor de la excepcion
		/// </summary>
		/// <param name="provider"> IDbProvider al que se le ha pasado la conexion </param>
		internal ConnectionNotOpened(IDbProvider provider) : base ( provider, MESSAGE ){}
	}
}
