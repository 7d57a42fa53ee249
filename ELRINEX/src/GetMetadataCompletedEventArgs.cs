using System;
using System.ComponentModel;

namespace ELRINEX {
	/// <summary>
	/// Provides data for the <c>OnGetMetadataCompleted</c> event.
	/// </summary>
	public class GetMetadataCompletedEventArgs : AsyncCompletedEventArgs {

		private DataTableEx result;
		/// <summary>
		/// If the metadata has been retrieved successfully, the Result
		/// will contain the requested metadata.
		/// </summary>
		/// <exception cref="System.Exception">
		/// If an error occured (i.e. a system level exception or the user
		/// has request the asynchronous query to be cancelled), reading
		/// this property raises the involved exception or a value
		/// indicating the cancellation.
		/// In this case, it is a precise suggestion to check if an
		/// exception or a cancellation has been reported before using.
		/// </exception>
		public DataTableEx Result {
			// RaiseExceptionIfNecessary throws when Error is set or the operation was cancelled,
			// so check both before reading Result.
			get { RaiseExceptionIfNecessary();  return result; }
		}

		/// <summary>
		/// Initialize a new instance of <c>GetMetadataCompletedEventArgs</c> class.
		/// </summary>
		/// <param name="result">
		/// Represents the result of the asynchronous query.
		/// </param>
		/// <param name="e">
		/// If the result of the asynchronous query is an exception,
		/// this parameter must be the correct reference.
		/// </param>
		/// <param name="cancelled">
		/// An indicator which tells if the query was cancelled.
		/// </param>
		/// <param name="state">
		/// User defined object.
		/// </param>
		public GetMetadataCompletedEventArgs (DataTableEx result, Exception e, bool cancelled, object state) : base(e, cancelled, state) {
			// result may be null when the operation failed or was cancelled.
			this.result = result;
		}
	}
}
