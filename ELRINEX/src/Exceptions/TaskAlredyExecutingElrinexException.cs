#region Using directives
using System;
#endregion

namespace ELRINEX.Exceptions
{
/// <summary>
/// Represents a exception issued by a provider while performing a task.
/// </summary>
	[Serializable()]
	public class TaskAlredyExecutingElrinexException : ArgumentException
	{
		#region private members
		/// <summary>
		/// BackgroundWorder.UserState property value.
		/// </summary>
		private Object userState;
		#endregion

		#region constructors
		/// <summary>
		/// Creates a new instance of a TaskAlredyExecutingElrinexException class.
		/// </summary>
		/// <param name="userState">
		/// BackgroundWorker.UserState property value.
		/// </param>
		public TaskAlredyExecutingElrinexException(Object userState) : base()
		{
			// The exception derives from ArgumentException but sets no parameter name.
			this.userState = userState;
		}

		/// <summary>
		/// Creates a new instance of a TaskAlredyExecutingElrinexException class.
		/// </summary>
		/// <param name="userState">
		/// BackgroundWorker.UserState property value.
		/// </param>
		/// <param name="message">
		/// Message for user.
		/// </param>		
		public TaskAlredyExecutingElrinexException(Object userState, string message) : base(message)
		{
			this.userState = userState;
		}

		/// <summary>
		/// Creates a new instance of a TaskAlredyExecutingElrinexException class.
		/// </summary>
		/// <param name="userState">
		/// BackgroundWorker.UserState property value.
		/// </param>
		/// <param name="message">
		/// Message for user.
		/// </param>
		/// <param name="inner">
		/// Inner exception.
		/// </param>
		public TaskAlredyExecutingElrinexException(Object userState, string message, Exception inner) : base(message, inner)
		{
			this.userState = userState;
		}
		
		/// <summary>
		/// Creates a new instance of a TaskAlredyExecutingElrinexException class.
		/// </summary>
		/// <param name="userState">
		/// BackgroundWorker.UserState property value.
		/// </param>
		/// <param name="info">
		/// Serialized object data.
		/// </param>
		/// <param name="context">
		/// Serialization source or destination context.
		/// </param>
		protected TaskAlredyExecutingElrinexException(Object userState, System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{ 
			// The serialization constructor takes an extra first argument, so it does not match
			// the signature the runtime looks for when it deserializes, and userState is not
			// written to the stream.
			this.userState = userState;
		}
		#endregion
	
		#region public properties
		/// <summary>
		/// BackgroundWorder.UserState property value.
		/// </summary>
		public Object UserState
		{
			// The setter is public, so a handler can replace the state after the exception has
			// been thrown.
			set
			{
				userState = value;
			}
			get
			{
				return userState;
			}
		}
		#endregion
	}
}
