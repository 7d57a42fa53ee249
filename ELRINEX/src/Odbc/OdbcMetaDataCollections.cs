/*
 * Builds in memory the metadata collections description that the ODBC provider's metadata factory
 * reads, and installs a factory made from it on the connection's pool group through reflection.
 * Attach returns early when the resource exists or the pool group already holds a factory, so
 * repeated calls only repeat the lookups. The connection must be open, because ServerVersion is
 * read for the factory's version arguments.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.IO;
using System.Reflection;

namespace ELRINEX.Odbc
{
	/// <summary>
	/// Mono's System.Data lacks the metadata description that OdbcConnection.GetSchema reads
	/// (resource System.Data.Odbc.OdbcMetaData.xml), so every GetSchema call throws there. Attach
	/// gives the connection's pool group the same collections, built here, after which the ODBC
	/// driver's catalog functions answer GetSchema as on .NET. Where the resource exists nothing
	/// is done.
	/// </summary>
	internal static class OdbcMetaDataCollections
	{
		/// <summary>
		/// Public and NonPublic together find the reflected members however the runtime declares
		/// them; Instance is needed because they belong to objects, not types.
		/// </summary>
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

		public static void Attach(OdbcConnection connection)
		{
			Assembly system = typeof(OdbcConnection).Assembly;
			// When the assembly carries the description, the provider's own factory is left in
			// place.
			if (system.GetManifestResourceStream("System.Data.Odbc.OdbcMetaData.xml") != null)
				return;
			object poolGroup = typeof(OdbcConnection).GetProperty("PoolGroup", Flags).GetValue(connection, null);
			PropertyInfo factory = poolGroup.GetType().GetProperty("MetaDataFactory", Flags);
			// A factory already set on this pool group, for example by an earlier Attach on a
			// connection of the same group, is never replaced.
			if (factory.GetValue(poolGroup, null) != null)
				return;

			DataSet collections = new DataSet("NewDataSet");
			// Each row gives a collection's restriction count, identifier part count and
			// population mechanism: DataTable rows are answered from tables in this set,
			// PrepareCollection rows are built by the factory when requested.
			DataTable table = collections.Tables.Add(DbMetaDataCollectionNames.MetaDataCollections);
			table.Columns.Add(DbMetaDataColumnNames.CollectionName, typeof(string));
			table.Columns.Add(DbMetaDataColumnNames.NumberOfRestrictions, typeof(int));
			table.Columns.Add(DbMetaDataColumnNames.NumberOfIdentifierParts, typeof(int));
			table.Columns.Add("PopulationMechanism", typeof(string));
			table.Columns.Add("PopulationString", typeof(string));
			table.Rows.Add(DbMetaDataCollectionNames.MetaDataCollections, 0, 0, "DataTable", null);
			table.Rows.Add(DbMetaDataCollectionNames.DataSourceInformation, 0, 0, "PrepareCollection", null);
			table.Rows.Add(DbMetaDataCollectionNames.DataTypes, 0, 0, "PrepareCollection", null);
			table.Rows.Add(DbMetaDataCollectionNames.Restrictions, 0, 0, "DataTable", null);
			table.Rows.Add(DbMetaDataCollectionNames.ReservedWords, 0, 0, "PrepareCollection", null);
			// Columns, ProcedureColumns and ProcedureParameters take up to four restriction
			// values; Tables and Views take three.
			table.Rows.Add("Columns", 4, 4, "PrepareCollection", null);
			table.Rows.Add("Indexes", 4, 3, "PrepareCollection", null);
			table.Rows.Add("Procedures", 4, 3, "PrepareCollection", null);
			table.Rows.Add("ProcedureColumns", 4, 4, "PrepareCollection", null);
			table.Rows.Add("ProcedureParameters", 4, 4, "PrepareCollection", null);
			table.Rows.Add("Tables", 3, 3, "PrepareCollection", null);
			table.Rows.Add("Views", 3, 3, "PrepareCollection", null);

			// The Restrictions table gets columns but no rows, so that collection comes back
			// empty.
			table = collections.Tables.Add(DbMetaDataCollectionNames.Restrictions);
			table.Columns.Add(DbMetaDataColumnNames.CollectionName, typeof(string));
			table.Columns.Add("RestrictionName", typeof(string));
			table.Columns.Add("RestrictionDefault", typeof(string));
			table.Columns.Add("RestrictionNumber", typeof(int));

			table = collections.Tables.Add(DbMetaDataCollectionNames.ReservedWords);
			table.Columns.Add(DbMetaDataColumnNames.ReservedWord, typeof(string));

			// DataTypes gets only columns here; it carries no rows of its own.
			table = collections.Tables.Add(DbMetaDataCollectionNames.DataTypes);
			foreach (string name in new string[] { "TypeName", "CreateFormat", "CreateParameters", "DataType", "LiteralPrefix", "LiteralSuffix" })
				table.Columns.Add(name, typeof(string));
			foreach (string name in new string[] { "IsAutoIncrementable", "IsBestMatch", "IsCaseSensitive", "IsFixedLength", "IsFixedPrecisionScale", "IsLong",
				"IsNullable", "IsSearchable", "IsSearchableWithLike", "IsUnsigned", "IsConcurrencyType", "IsLiteralSupported" })
				table.Columns.Add(name, typeof(bool));
			table.Columns.Add("ProviderDbType", typeof(int));
			table.Columns.Add("ColumnSize", typeof(long));
			table.Columns.Add("MaximumScale", typeof(short));
			table.Columns.Add("MinimumScale", typeof(short));
			table.Columns.Add("SQLType", typeof(short));

			table = collections.Tables.Add(DbMetaDataCollectionNames.DataSourceInformation);
			foreach (string name in new string[] { DbMetaDataColumnNames.CompositeIdentifierSeparatorPattern, DbMetaDataColumnNames.DataSourceProductName,
				DbMetaDataColumnNames.DataSourceProductVersion, DbMetaDataColumnNames.DataSourceProductVersionNormalized, DbMetaDataColumnNames.IdentifierPattern,
				DbMetaDataColumnNames.ParameterMarkerFormat, DbMetaDataColumnNames.ParameterMarkerPattern, DbMetaDataColumnNames.ParameterNamePattern,
				DbMetaDataColumnNames.QuotedIdentifierPattern, DbMetaDataColumnNames.StatementSeparatorPattern, DbMetaDataColumnNames.StringLiteralPattern })
				table.Columns.Add(name, typeof(string));
			// Enum-typed columns keep these values in their enum types rather than as plain
			// numbers.
			table.Columns.Add(DbMetaDataColumnNames.GroupByBehavior, typeof(GroupByBehavior));
			table.Columns.Add(DbMetaDataColumnNames.IdentifierCase, typeof(IdentifierCase));
			table.Columns.Add(DbMetaDataColumnNames.OrderByColumnsInSelect, typeof(bool));
			table.Columns.Add(DbMetaDataColumnNames.ParameterNameMaxLength, typeof(int));
			table.Columns.Add(DbMetaDataColumnNames.QuotedIdentifierCase, typeof(IdentifierCase));
			table.Columns.Add(DbMetaDataColumnNames.SupportedJoinOperators, typeof(SupportedJoinOperators));
			// A single empty row gives the collection one record whose fields all start as DBNull.
			table.Rows.Add(table.NewRow());

			MemoryStream xml = new MemoryStream();
			// WriteSchema keeps column types and the row-less tables when the stream is read back.
			collections.WriteXml(xml, XmlWriteMode.WriteSchema);
			// Rewinding lets the stream be read from its start.
			xml.Position = 0;
			Type type = system.GetType("System.Data.Odbc.OdbcMetaDataFactory");
			// The arguments are the XML stream, ServerVersion passed twice for the two version
			// values, and the connection.
			object metaData = Activator.CreateInstance(type, Flags, null,
				new object[] { xml, connection.ServerVersion, connection.ServerVersion, connection }, null);
			// Stored on the pool group, the factory serves later GetSchema calls on connections of
			// that group.
			factory.SetValue(poolGroup, metaData, null);
		}
	}
}
