/*
 * Reports the end of an asynchronous schema open. The base class carries the error, cancellation
 * flag and user state, and this type adds the connection and the requested collection type.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace CCDB
{
	[Guid("F088EDB0-12B9-4a1a-AB57-8F85C61C54D6")]
	[ProgId("CCDB5.ConnectionOpenSchemaCompletedEventArgs")]
	public class ConnectionOpenSchemaCompletedEventArgs : AsyncCompletedEventArgs
	{
		private IConnection cn;
		
		private OpenSchemaType collectionType;
		
		/// <summary>
		/// Both extra values are set only here and are read-only afterwards.
		/// </summary>
		public ConnectionOpenSchemaCompletedEventArgs(IConnection connection, OpenSchemaType ctype, Exception e, bool cancelled, object state) : base(e, cancelled, state)
		{
			cn = connection;
			collectionType = ctype;
		}
		
		public IConnection Connection
		{
			get
			{
				return cn;
			}
		}
		
		public OpenSchemaType CollectionType
		{
			get
			{
				return collectionType;
			}
		}
	}
}
