#region Using directives
using System.Data.OleDb;
#endregion

namespace ELRINEX.OleDb
{
	/// <summary>
	/// Implementation of OLE DB special column's flags.
	/// </summary>
	/// <remarks>
	/// MSDN Documnetation: OLE DB Programmer's Reference > Technical Articles > A Tutorial on OLE DB Data Structures.
	/// </remarks>
	internal static class DbColumnFlags
	{
		/// <summary>
		/// Gets whether the columns is fixed lenght.
		/// </summary>
		/// <param name="columnFlags">
		/// Columns flags to check.
		/// </param>
		/// <returns>
		/// True - the column is fixed length.
		/// False - in other case.
		/// </returns>
		public static bool IsFixedLength(long columnFlags)
		{
			// The long flags are cut to int before masking, so only the low 32 bits are tested.
			return ((int)columnFlags & (int)DBCOLUMNFLAGSENUM.DBCOLUMNFLAGS_ISFIXEDLENGTH) == (int)DBCOLUMNFLAGSENUM.DBCOLUMNFLAGS_ISFIXEDLENGTH;
		}

		/// <summary>
		/// Gets whether the columns is nullable.
		/// </summary>
		/// <param name="columnFlags">
		/// Columns flags to check.
		/// </param>
		/// <returns>
		/// True - the column is fixed nullable.
		/// False - in other case.
		/// </returns>
		public static bool IsNullable(long columnFlags)
		{
			// The result is true only when every bit of the mask is set.
			return ((int)columnFlags & (int)DBCOLUMNFLAGSENUM.DBCOLUMNFLAGS_ISNULLABLE) == (int)DBCOLUMNFLAGSENUM.DBCOLUMNFLAGS_ISNULLABLE;
		}
	
		/// <summary>
		/// Gets whether the columns is long.
		/// </summary>
		/// <param name="columnFlags">
		/// Columns flags to check.
		/// </param>
		/// <returns>
		/// True - the column is long.
		/// False - in other case.
		/// </returns>
		public static bool IsLong(long columnFlags)
		{
			return ((int)columnFlags & (int)DBCOLUMNFLAGSENUM.DBCOLUMNFLAGS_ISLONG) == (int)DBCOLUMNFLAGSENUM.DBCOLUMNFLAGS_ISLONG;
		}
	}
}
