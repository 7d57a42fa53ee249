namespace ELRINEX.Odbc.Metadata {
    /// <summary>
    /// Contains ANSI-specific information schema. This differs from some MS_Access and Oracle specific 
    /// </summary>
    internal class AnsiOdbcGetSchemasStrategy : IOdbcGetSchemasStrategy {
        private System.Data.Odbc.OdbcConnection connection;
        private OdbcElrinexProvider context;

        #region IOdbcGetSchemasStrategy Members

        /// <summary>
        /// Connection and Context are not used here; the result is always the template table.
        /// </summary>
        public DataTableEx GetSchemes() {            
            return DataTablesTemplates.CreateSchemes();
        }

        #endregion

        #region Constructors (1) 

        /// <summary>
        /// Initializes a new instance of the AnsiOdbcGetSchemasStrategy class.
        /// </summary>
        public AnsiOdbcGetSchemasStrategy() {
        }

        #endregion Constructors 

        #region Properties (2) 

        /// <summary>
        /// Gets or sets the connection.
        /// </summary>
        /// <value>The connection.</value>
        public System.Data.Odbc.OdbcConnection Connection {
            get { return connection; }
            set { connection = value; }        
        }

        /// <summary>
        /// Gets or sets the context.
        /// </summary>
        /// <value>The context.</value>
        public OdbcElrinexProvider Context {
            get { return context; }
            set { context = value; }
        }

        #endregion Properties 
    }
}
