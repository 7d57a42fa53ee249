using System;
using System.Data;

using MySql.Data.MySqlClient;

using ELRINEX.Common.Metadata;

using ELRINEX.DBMS;

namespace ELRINEX.OleDb.Metadata
{
    /// <summary>
    /// Holds the MySQL connection and dictionary, but cannot fill data types yet; FillDataType
    /// always throws.
    /// </summary>
    public class MySqlDataTypeStrategy : DataTypesStrategy
    {
        private MySqlConnection connection;

        /// <summary>
        /// Assigns connection to object for further use.
        /// </summary>
        public MySqlConnection Connection
        {
            get
            {
                return connection;
            }

            set
            {
                connection = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the MySqlDataTypeStrategy class.
        /// </summary>
        public MySqlDataTypeStrategy()
        {
            connection = null;
            DataTypes = null;
        }

        /// <summary>
        /// Initializes a new instance of the MySqlDataTypeStrategy class.
        /// </summary>
        /// <param name="connection">Active connection.</param>
        public MySqlDataTypeStrategy(MySqlConnection connection)
        {
            this.connection = connection;
            DataTypes = null;
        }

        /// <summary>
        /// Initializes a new instance of the MySqlDataTypeStrategy class.
        /// </summary>
        /// <param name="connection">Active connection.</param>
        /// <param name="dataTypes">DataTypes dictionary.</param>
        public MySqlDataTypeStrategy(MySqlConnection connection, DataTable dataTypes)
        {
            this.connection = connection;
            this.DataTypes = dataTypes;
        }

        /// <summary>
        /// Fills information about destination row using source row.
        /// </summary>
        /// <param name="sourceRow">Source row.</param>
        /// <param name="destRow">Destination row.</param>
        public override void FillDataType(DataRow sourceRow, DataRowEx destRow)
        {
            // Any caller that fills column types through this strategy will get
            // NotSupportedException.
            throw new NotSupportedException();
        }
    }
}
