/*
 * A database exception type built on DbException. Its constructors only pass the message, the
 * inner exception or the serialization data to the base.
 */
using System;
using System.Data.Common;
using System.Runtime.Serialization;

[Serializable]
public class ElrinexException : DbException
{
	public ElrinexException() { }
	public ElrinexException(string message) : base(message) { }
	public ElrinexException(string message, System.Exception inner) : base(message, inner) { }
	protected ElrinexException(
	  System.Runtime.Serialization.SerializationInfo info,
	  System.Runtime.Serialization.StreamingContext context)
		: base(info, context) { }
}
