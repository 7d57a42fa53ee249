/*
 * Updates the icon of the tree node being visited so that it shows a column's key status; other
 * cache items get no handling because VisitBase is empty. The node comes from the base class's
 * CurrentTreeNode.
 */
using DataDictionaryTree.Database;
using System.Windows.Forms;
using DD.GUI;

namespace DataDictionaryTree.DDTreeControl
{
    class UpdateTreeViewVisitor : TreeViewBaseCacheVisitor
    {
        public UpdateTreeViewVisitor()
            :
                base()
        {
        }

        /// <summary>
        /// Empty override, so items that are not columns trigger no default handling here.
        /// </summary>
        protected override void VisitBase(Database.BaseCacheItem item)
        {
        }

        public override void Visit(BaseCacheColumn column)
        {
            Visit(column, CurrentTreeNode);
            base.Visit(column);
        }

        private void Visit(BaseCacheColumn column, TreeNode treeNode)
        {
            if (column == null)
                return;

            if (treeNode == null)
                return;
            // A foreign key takes precedence over a primary key, so a column that is both shows
            // the foreignkey image; the selected image always matches the normal one.
            if (column.ForeignKey)
            {
                treeNode.ImageKey = "foreignkey";
                treeNode.SelectedImageKey = "foreignkey";
            }
            else if (column.PrimaryKey)
            {
                treeNode.ImageKey = "primarykey";
                treeNode.SelectedImageKey = "primarykey";
            }
            else
            {
                treeNode.ImageKey =
                    "field";
                treeNode.SelectedImageKey = "field";
            }
        }
    } // class UpdateTreeViewVisitor
} // namespace DataDictionaryTree.DDTreeControl
