namespace DataDictionaryTree.Database.Sync
{
    /// <summary>
    /// Allows a data dictionary connection name to be changed.
    /// </summary>
    class SyncCommandRenameConnection : ISyncCommand
    {
        /// <summary>
        /// Stores the new connection name.
        /// </summary>
        string connectionName;
        /// <summary>
        /// Store the connection entry wrapper.
        /// </summary>
        DD.GUI.BaseEntry connectionEntry;
        /// <summary>
        /// Stores the object model wrapper.
        /// </summary>
        DD.GUI.COblectModelWrapper om;

        /// <summary>
        /// Initializes a new instance of the <see cref="SyncCommandRenameConnection" /> class.
        /// </summary>
        /// <param name="om">The object model wrapper.</param>
        /// <param name="connectionEntry">The connection entry.</param>
        /// <param name="connectionName">Name of the connection.</param>
        public SyncCommandRenameConnection(DD.GUI.COblectModelWrapper om, DD.GUI.BaseEntry connectionEntry, string connectionName)
        {
            this.connectionEntry = connectionEntry;
            this.connectionName = connectionName;
            this.om = om;
        }

        /// <summary>
        /// Gets or sets the new connection name.
        /// </summary>
        /// <value>
        /// The new connection name.
        /// </value>
        public string ConnectionName
        {
            get
            {
                return connectionName;
            }

            set
            {
                connectionName = value;
            }
        }

        /// <summary>
        /// Gets or sets the connection entry wrapper.
        /// </summary>
        /// <value>
        /// The connection entry.
        /// </value>
        public DD.GUI.BaseEntry ConnectionEntry
        {
            get
            {
                return connectionEntry;
            }

            set
            {
                connectionEntry = value;
            }
        }

        /// <inheritdoc />
        public void Execute()
        {
            // om is only checked for null here, so a command without an object model does nothing.
            if ((null == connectionEntry) || (null == om))
            {
                return;
            }

            // Uses the property, so a ConnectionName set after construction is the one applied.
            connectionEntry.AccessName = ConnectionName;
        }
    }
}
