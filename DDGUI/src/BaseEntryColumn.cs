/*
 * Column-level entry fixed at tree level 4, the leaf level with the element "column". Every new
 * instance starts with the property ddiscustom set to "true", and visitors go to VisitColumn.
 */
namespace DD.GUI
{
    using DD.GUI.BaseEntryVisitors;

    [System.Runtime.InteropServices.ComVisible(false)]
    public class BaseEntryColumn : BaseEntry
    {
        private const int DefaultLevel = 4;

        public BaseEntryColumn()
            : base(DefaultLevel)
        {
            InitializeEntry();
        }

        /// <summary>
        /// Only the value reaches AddValue; the addedBySync setting on the local item is not passed
        /// on.
        /// </summary>
        private void InitializeEntry()
        {
            PropertyCollectionItem ddiscustom = new PropertyCollectionItem();
            ddiscustom.addedBySync = false;
            ddiscustom.value = bool.TrueString.ToLower();
            Properties.AddValue("ddiscustom", ddiscustom.value);
        }

        public override void AcceptVisitor(IBaseEntryVisitor visitor)
        {
            if (visitor != null)
            {
                visitor.VisitColumn(this, ChildItems);
            }
        }
    }
}
