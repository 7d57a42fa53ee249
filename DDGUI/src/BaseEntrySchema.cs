/*
 * Schema-level entry fixed at tree level 2, so its element is "schema" and LoadFromXml reads its
 * tables and queries; visitors go to VisitSchema.
 */
namespace DD.GUI
{
    using DD.GUI.BaseEntryVisitors;

    [System.Runtime.InteropServices.ComVisible(false)]
    public class BaseEntrySchema : BaseEntry
    {
        private const int DefaultLevel = 2;

        public BaseEntrySchema()
            : base(DefaultLevel)
        {
        }

        private void InitializeEntry()
        {
        }

        public override void AcceptVisitor(IBaseEntryVisitor visitor)
        {
            if (visitor != null)
            {
                visitor.VisitSchema(this, ChildItems);
            }
        }
    }
}
