/*
 * Wraps one table definition from a connection and exposes its fields as child CcdbField objects.
 * The child list is built lazily by OpenSchema and kept until Refresh clears the loaded flag, so
 * the next OpenSchema rebuilds it. Visitors reach the table through VisitTable or through a custom
 * visitor that is given the current Children.
 */
using System;
using CCDB;

using DD.GUI.CcsOM.Visitors;

namespace DD.GUI.CcsOM {
    [System.Runtime.InteropServices.ComVisible(false)]
    public class CcdbTable : DbObject {
        IDefTable defTable;
        IConnection connection;
        bool schemaIsOpend;
        string catalog;
        string schema;

        public CcdbTable(IConnection connection, IDefTable table) : base() {
            if(connection == null || table == null) {
                throw new ArgumentNullException();
            }

            this.connection = connection;
            this.defTable = table;
            // The fields are not loaded until OpenSchema is first called.
            this.schemaIsOpend = false;
        }

        public override string Name
        { get { return defTable.Name; } }

        public override void OpenSchema() {
            // A repeated call does nothing until Refresh resets the flag.
            if(schemaIsOpend) {
                return;
            }

            // The list is cleared first so that a reload after Refresh does not leave duplicate
            // fields.
            InternalChildrenList.Clear();
            defTable.OpenSchema();
            for(int i = 0; i < defTable.Fields.Count; i++) {
                InternalChildrenList.Add(new CcdbField(connection, defTable.Fields[i]));
            }
            schemaIsOpend = true;
        }

        public override void Refresh() {
            // Only the flag is reset here, so the old children stay in place until the next
            // OpenSchema replaces them.
            schemaIsOpend = false;
            defTable.Refresh();
        }

        protected override void AcceptThis( DbObjectVisitor visitor ) {
            visitor.VisitTable( this );
        }

        /// <summary>
        /// A null visitor is ignored.
        /// </summary>
        public override void Accept( CcsOM.Visitors.DbObjectCustomVisitor visitor ) {
            if(visitor != null) {
                visitor.Visit( this, Children );
            }
        }
    }
}
