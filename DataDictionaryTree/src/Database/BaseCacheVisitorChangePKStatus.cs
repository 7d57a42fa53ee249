/*
 * Sets PrimaryKey to pkStatus on a column this visitor is applied to. VisitBase is overridden to
 * do nothing, so any traversal the base class would drive through it stops here.
 */
namespace DataDictionaryTree.Database
{
    /// <summary>
    /// Will change the status of PK all the first level fields
    /// </summary>
    class BaseCacheVisitorChangePKStatus : BaseCacheVisitor
    {
        #region Fields

        bool pkStatus;

        #endregion

        #region Ctor

        /// <summary>
        /// Leaves pkStatus false, so visited columns have the flag cleared.
        /// </summary>
        public BaseCacheVisitorChangePKStatus()
        {

        }

        public BaseCacheVisitorChangePKStatus(bool pkStatus)
        {
            this.pkStatus = pkStatus;
        }

        #endregion //Ctor

        #region Properties

        public bool PkStatus
        {
            get { return pkStatus; }
            set { pkStatus = value; }
        }

        #endregion //Properties

        #region BaseCacheVisitor Members

        protected override void VisitBase(BaseCacheItem item)
        {
        }

        public override void Visit(BaseCacheColumn column)
        {
            if (column != null)
            {
                column.PrimaryKey = pkStatus;
            }

            base.Visit(column);
        }

        #endregion
    }
}
