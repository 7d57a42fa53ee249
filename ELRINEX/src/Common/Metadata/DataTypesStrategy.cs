using System.Data;

namespace ELRINEX.Common.Metadata
{
	/// <summary>
	/// Used to choose different ways for setting data types to columns.
	/// </summary>
	public abstract class DataTypesStrategy
	{
		/// <summary>
		/// Stays null until it is set by a constructor or through the DataTypes property.
		/// Subclasses must handle null.
		/// </summary>
		private DataTable dataTypes;

		/// <summary>
		/// Sets column's data types from the information.
		/// </summary>
		/// <param name="sourceRow">Information about which to do actions (row of DataTable object).</param>
		/// <param name="destRow">Data row for changes.</param>
		public abstract void FillDataType(DataRow sourceRow, DataRowEx destRow);

		#region Properties
		/// <summary>
		/// Gets/Sets data types table.
		/// </summary>
		public DataTable DataTypes
		{
			get {return dataTypes;}
			set {dataTypes = value;}
		}
		#endregion

		/// <summary>
		/// Creates new instance.
		/// </summary>
		public DataTypesStrategy()
		{
			dataTypes = null;
		}

		/// <summary>
		/// Creates new instance.
		/// </summary>
		/// <param name="dataTypes">Data types table.</param>
		public DataTypesStrategy(DataTable dataTypes)
		{
			this.dataTypes = dataTypes;
		}
	}
}
