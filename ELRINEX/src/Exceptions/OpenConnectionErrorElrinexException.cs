namespace ELRINEX.Exceptions {
	using ELRINEX.Common;

	/// <summary>
	/// Represents errors encountered while opening a connection.
	/// </summary>
	public class OpenConnectionErrorElrinexException : ConnectionElrinexException {
		/// <summary>
		/// Initializes a new instance of the OpenConnectionErrorElrinexException class.
		/// </summary>
		/// <param name="provider">The provider instance.</param>
		/// <param name="message">The error message.</param>
		public OpenConnectionErrorElrinexException(ElrinexProvider provider, string message) : base(provider, message) { }
	}
}
