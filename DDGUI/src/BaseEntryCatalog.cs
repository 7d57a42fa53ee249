/*
 * Catalog-level entry fixed at tree level 1, so its element is "catalog"; it sends visitors to
 * VisitCatalog together with its children.
 */
namespace DD.GUI
{
    using DD.GUI.BaseEntryVisitors;

    [System.Runtime.InteropServices.ComVisible(false)]
    public class BaseEntryCatalog : BaseEntry
    {
        private const int DefaultLevel = 1;

        public BaseEntryCatalog()
            : base(DefaultLevel)
        {
        }

        public override void AcceptVisitor(IBaseEntryVisitor visitor)
        {
            if (visitor != null)
            {
                visitor.VisitCatalog(this, ChildItems);
            }
        }
    }
}
