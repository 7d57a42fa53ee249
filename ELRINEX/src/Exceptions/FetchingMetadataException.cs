namespace ELRINEX.Exceptions {
	using ELRINEX.Common;

	/// <summary>
	/// Indicates the errors encountered while fetching collections metadata.
	/// </summary>
	public class FetchingMetadataException : ConnectionElrinexException {
		/// <summary>
		/// The common message part.
		/// </summary>
		private const string MESSAGE = "Can't fetch collection ";
		/// <summary>
		/// the collection which is being fetched.
		/// </summary>
		private string _collection;

		/// <summary>
		/// Initializes a new instance of the FetchingMetadataException class.
		/// </summary>
		/// <param name="provider">The provider instance.</param>
		/// <param name="collectionName">The collection name which is being used.</param>
		public FetchingMetadataException(ElrinexProvider provider, string collectionName) : base(provider, MESSAGE + collectionName) {
			// The collection name is kept separately so handlers need not parse it back out of the
			// message.
			_collection = collectionName;
		}
		/// <summary>
		/// Returns the collection which is being fetched.
		/// </summary>
		public string Collection {
			get { return _collection; }
		}
	}
}
