/*
 * Wraps a MySQL data adapter so it can serve as an ElrinexDataAdapter. Fill appends a LIMIT
 * offset,count clause to the select text for paging and fills the unwrapped native table. On
 * failure it tries to repair the connection and fills once more, then wraps the result back into
 * the caller's table. The native adapter's Disposed and FillError events are re-raised with this
 * wrapper as sender, wired once in the constructor.
 */
using System;
using System.Data;
using System.Data.Common;
using ELRINEX.Common;


namespace ELRINEX.MySqlNative
{
    /// <summary>
    /// Определяет обертку для MySqlDataAdapter.
    /// </summary>
    public class MySqlNativeElrinexDataAdapter : ElrinexDataAdapter
    {
        MySql.Data.MySqlClient.MySqlDataAdapter _dataAdapter;

        public MySqlNativeElrinexDataAdapter()
        {
            this._dataAdapter = new MySql.Data.MySqlClient.MySqlDataAdapter();
            this.InitEvents();
        }

        /// <summary>
        /// Disposing the native adapter raises its Disposed event, which the handler forwards to
        /// this wrapper's subscribers.
        /// </summary>
        public override void Dispose()
        {
            this._dataAdapter.Dispose();
        }

        protected override DbDataAdapter Native
        {
            get { return this._dataAdapter; }
        }

        public override event EventHandler Disposed;

        public override event EventHandler FillError;

        /// <summary>
        /// Example: text "SELECT * FROM t;" with startRec 20 and maxRec 10 becomes "SELECT * FROM t
        /// LIMIT 20,10", and the adapter fills from 0. With maxRec 0 the text is unchanged, and the
        /// adapter skips 20 rows and loads the rest.
        /// </summary>
        public override void Fill(int startRec, int maxRec, DataTableEx dataTable)
        {
            if (dataTable == null)
            {
                return;
            }

            if (this.SelectCommand == null)
            {
                return;
            }

            // The paging clause is added only when maxRec is not zero and the text has no "LIMIT"
            // anywhere, in any case, including in identifiers or literals.
            string cmdTxt = this.SelectCommand.CommandText;
            int adapterStartRec = startRec;
            if (maxRec != 0 && cmdTxt.IndexOf("LIMIT", StringComparison.OrdinalIgnoreCase) < 0)
            {
                // The trailing semicolon is removed so the clause lands inside the statement.
                if (cmdTxt.EndsWith(";"))
                {
                    cmdTxt = cmdTxt.Substring(0, cmdTxt.Length - 1);
                }
                cmdTxt += String.Format(" LIMIT {0},{1}", startRec, maxRec);
                adapterStartRec = 0;
            }
            // The rewritten text stays on the native command after the call.
            this._dataAdapter.SelectCommand.CommandText = cmdTxt;

            DataTable dtNative = dataTable.UnWrap();
            
            try
            {
                // The adapter skips startRec rows of the result itself only when no LIMIT was
                // added above.
                this._dataAdapter.Fill(adapterStartRec, maxRec, dtNative);
            }
            catch (Exception)
            {
                if (this._dataAdapter.SelectCommand != null || this.Native.InsertCommand != null)
                {
                    CommonTools.TryToFixConnection(this.Native.SelectCommand.Connection);
                }
                // Second attempt with the same arguments; a failure here propagates to the caller.
                this._dataAdapter.Fill(adapterStartRec, maxRec, dtNative);
            }
            dataTable.Wrap(dtNative);
        }


        private void InitEvents()
        {
            this._dataAdapter.Disposed += new EventHandler(_dataAdapter_Disposed);
            this._dataAdapter.FillError += new FillErrorEventHandler(_dataAdapter_FillError);
        }

        #region events
        /// <summary>
        /// Passes the same event args on, so a handler setting Continue affects the native fill.
        /// </summary>
        void _dataAdapter_FillError(object sender, FillErrorEventArgs e)
        {
            if (this.FillError != null)
            {
                this.FillError((this), e);
            }
        }

        void _dataAdapter_Disposed(object sender, EventArgs e)
        {
            if (this.Disposed != null)
            {
                this.Disposed((this), e);
            }
        }

        #endregion
    }
}
