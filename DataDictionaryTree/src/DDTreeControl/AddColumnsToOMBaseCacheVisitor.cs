/*
 * Copies column metadata from the database cache into the object model. Visiting a table records
 * its path and connection name, loads its columns if needed, and lets the recursive base visit
 * each child. Visiting a column then creates a model entry under the recorded table path and fills
 * its properties. Columns are written only while a table visit is in progress, because the table
 * path is reset to null once the table is done, and nothing happens at all while ObjectModel is
 * null.
 */
using System;
using System.Collections.Generic;
using DataDictionaryTree.Database;
using DD.GUI;

namespace DataDictionaryTree.DDTreeControl
{
    class AddColumnsToOMBaseCacheVisitor : BaseCacheVisitorRecursive
    {
        private string connectionName;
        private string[] tablePath;
        private COblectModelWrapper objectModel;

        public AddColumnsToOMBaseCacheVisitor()
        {
            connectionName = null;
            tablePath = null;
            objectModel = null;
        }

        public AddColumnsToOMBaseCacheVisitor(COblectModelWrapper objectModel)
        {
            connectionName = null;
            tablePath = null;
            this.objectModel = objectModel;
        }

        public COblectModelWrapper ObjectModel
        {
            get { return objectModel; }
            set { objectModel = value; }
        }

        public override void Visit(BaseCacheTable table)
        {
            if (objectModel == null)
                return;
            tablePath = table.GetPath(false);
            connectionName = table.DDConnection.Name;
            // Loads the columns first so that base.Visit has children to recurse into.
            if(!table.ChildrenLoaded)
                table.OpenSchema();
            base.Visit(table);
            // Once the path is cleared, a column visited outside a table visit is skipped;
            // connectionName is not cleared.
            tablePath = null;
        }

        public override void Visit(BaseCacheColumn column)
        {
            if (objectModel == null)
                return;
            if (tablePath == null)
                return;
            if (connectionName == null)
                return;
            // The entry is created under a copy of the table path, then addressed through the
            // column's own path when defaults and properties are set.
            ObjectModel.AddNewEntry(new List<string>(tablePath), column.Name, connectionName, false);
            string[] path = column.GetPath(false);
            List<string> pathWay = new List<string>(path);
            ObjectModel.FillDefaults(pathWay, connectionName, false);
            // ddisrequired receives IsNullable as is, while input_required receives its negation;
            // both are the "True"/"False" text of bool.ToString.
            ObjectModel.ChangeProperty("ddisrequired", pathWay, column.IsNullable.ToString(), connectionName, false);
            ObjectModel.ChangeProperty("input_required", pathWay, (!column.IsNullable).ToString(), connectionName,
                                        false);
            ObjectModel.ChangeProperty("name", pathWay, column.Name, connectionName, false);
            ObjectModel.ChangeProperty("ddsize", pathWay, column.DisplaySize, connectionName, false);
            ObjectModel.ChangeProperty("ddtype", pathWay, column.DataType, connectionName, false);
            // The control size starts at 50, and a type's own measure replaces it only when that
            // measure is not above 50, so 50 is the ceiling. Example: a float with precision 10
            // and scale 2 gives 12, text with MaxLength 255 keeps 50, a boolean gets 1, and any
            // type not listed keeps 50.
            int size = 50;
            switch(column.SimpleType)
            {
                case CCDB.CCParameterTypes.CCInteger:
                    if (column.NumericPrecision <= 50)
                        size = column.NumericPrecision;
                    break;
                case CCDB.CCParameterTypes.CCFloat:
                case CCDB.CCParameterTypes.CCSingle:
                    if (column.NumericPrecision + column.NumericScale <= 50)
                        size = column.NumericPrecision + column.NumericScale;
                    break;
                case CCDB.CCParameterTypes.CCText:
                case CCDB.CCParameterTypes.CCMemo:
                    if (column.MaxLength <= 50)
                        size = column.MaxLength;
                    break;
                case CCDB.CCParameterTypes.CCDateTime:
                case CCDB.CCParameterTypes.CCDate:
                case CCDB.CCParameterTypes.CCTime:
                    if (column.DateTimePrecision <= 50)
                        size = column.DateTimePrecision;
                    break;
                case CCDB.CCParameterTypes.CCBoolean:
                    size = 1;
                    break;
            }
            ObjectModel.ChangeProperty("ddcontrolsize", pathWay, size.ToString(), connectionName,
                                        false);
            // Key flags are lowercased to "true" or "false".
            ObjectModel.ChangeProperty("ddforeignkey", pathWay, column.ForeignKey.ToString().ToLower(), connectionName,
                                        false);
            ObjectModel.ChangeProperty("ddprimarykey", pathWay, column.PrimaryKey.ToString().ToLower(), connectionName,
                                        false);
            base.Visit(column);
        }
    } // class AddColumnsToOMBaseCacheVisitor
} // namespace DataDictionaryTree.DDTreeControl
