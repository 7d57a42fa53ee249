using System;
using System.Runtime.InteropServices;

namespace CCDB
{
	/// <summary>
	/// Keyword kinds of the manager (no kind is used yet).
	/// </summary>
	public enum DbKeywordsTypes
	{
	}

	[Guid("d5c7bb7e-05a3-4fd7-a4e6-1e3c1a8f2b64")]
	public interface IKeywordManager
	{
	}

	/// <summary>
	/// Summary description for KeywordManager.
	/// </summary>
	[Guid("7473f9cd-eabe-410c-9fa3-c07505e5840f")]
	[ClassInterface(ClassInterfaceType.None)]
	[ProgId("CCDB5.KeywordManager")]
	public class KeywordManager : IKeywordManager
	{
		#region InnerClasses/Structures/Structs
		/// <summary>
		/// Represents keyword data for the manager.
		/// </summary>
		private struct Keyword
		{
            /// <summary>
            /// Type of keyword
            /// </summary>
			public DbKeywordsTypes Type;

            /// <summary>
            /// Name of the keyword
            /// </summary>
			public string Value;

            /// <summary>
            /// Stored lower-cased value of the keyword - to speed up compare operations
            /// </summary>
			public string LValue;

		/// <summary>
		/// Constructor of the internal structure
		/// </summary>
		/// <param name="aType">Type of keyword.</param>
		/// <param name="aValue">Name of the keyword</param>
			public Keyword(DbKeywordsTypes aType, string aValue)
			{
				Type = aType;
				Value = aValue;
				// LValue is lower-cased with the current culture, so keyword compares depend on
				// the thread's culture. A null aValue throws here.
				LValue = aValue.ToLower();
			}

		/// <summary>
		/// Returns value of the keyword
		/// </summary>
		/// <returns></returns>
			public override string ToString()
			{
				// Returns the keyword in its original casing, not LValue.
				return Value;
			}
		}
		#endregion

		#region Variables
		private Connection _connection;
		#endregion

		#region Properties
        /// <summary>
        /// Reference to the Carc connection
        /// </summary>
        public Connection Connection
        {
            get { return _connection;  }
        }
		#endregion

		#region Construction/Destruction
		/// <summary>
		/// Default constructor.
		/// </summary>
		public KeywordManager()
		{
		}
		#endregion
	}
}
