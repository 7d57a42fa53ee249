using System;

namespace DD.GUI.CcsOM
{
    /// <summary>
    /// Representative or a CodeCharge DefSchema object for use in the DbObject Model
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class CcdbSchema:DbObject
    {
        /// <summary>
        /// False until OpenSchema loads the children; Refresh sets it back.
        /// </summary>
        private bool schemaIsOpend;
        
        private CCDB.IDefSchema schema;
        private CCDB.IConnection connection;
        /// <summary>
        /// Construct a <see cref="CcdbSchema"/> object
        /// </summary>
        /// <param name="connection">CCDB.IConnection connection object</param>
        /// <param name="schema">CCDB.IDefSchema object to represent in the object model</param>
        public CcdbSchema(CCDB.IConnection connection, CCDB.IDefSchema schema):base()
        {
            // Both objects are required, because Name and OpenSchema use them without checks.
            if (connection == null || schema == null)
            {
                throw new ArgumentNullException();
            }
            this.schema = schema;
            this.connection = connection;
            this.schemaIsOpend = false;
        }

        /// <summary>
        /// The name of the object
        /// </summary>
        public override string Name
        {
            get
            {
                return schema.Name;
            }
        }

        /// <summary>
        /// Opens the schema and creates the child objects based on the schema
        /// If the schema is already opend this method has no effect.
        /// </summary>
        public override void OpenSchema()
        {
            if (this.schemaIsOpend)
            {
                return;
            }
            // Loads every table of the connection, but only tables whose catalog and schema both
            // equal this schema's become children.
            connection.OpenSchema(CCDB.OpenSchemaType.DBSchemaTables);
            for (int i = 0; i < connection.Tables.Count; i++)
            {
                CCDB.IDBObject obj = connection.Tables[i];
                if (obj is CCDB.IDefTable)
                {
                    CCDB.IDefTable table = obj as CCDB.IDefTable;
                    if (table.Catalog.Equals(schema.Catalog) && table.Schema.Equals(schema.Name))
                    {
                        this.InternalChildrenList.Add(new CcdbTable(connection, table));
                    }
                }
            }
            schemaIsOpend = true;
        }

        /// <summary>
        /// Removes the child objects in the <see cref="DbObject.Children"/> collection and
        /// prepares the object for a reload of the schema.
        /// </summary>
        public override void Refresh()
        {
            // Clearing the children together with the flag keeps the next OpenSchema from adding
            // the same tables twice.
            InternalChildrenList.Clear();
            schemaIsOpend = false;
        }

        protected override void AcceptThis(DbObjectVisitor visitor)
        {
            visitor.VisitSchema(this);                        
        }

        /// <summary>
        /// Unlike Accept(DbObjectVisitor), this does not open the schema, so Children stays empty
        /// until OpenSchema has run. A null visitor is ignored.
        /// </summary>
        public override void Accept(DD.GUI.CcsOM.Visitors.DbObjectCustomVisitor visitor)
        {
            if (visitor != null)
            {
                visitor.Visit(this, Children);
            }
        }
    }
}
