/*
 * Wraps an OleDbDataAdapter behind the ElrinexDataAdapter base and exposes it through Native. The
 * constructor creates the inner adapter and subscribes to its Disposed and FillError events, which
 * are re-raised with this wrapper as sender. Dispose passes to the inner adapter, whose own
 * Disposed event then reaches the wrapper's subscribers.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.Common;


namespace ELRINEX.OleDb
{
    /// <summary>
    /// Represents an OleDb adapter that implements the 
    /// <see cref="ElrinexDataAdapter">ElrinexDataAdapter</see> class.
    /// </summary>
    internal class OleDbElrinexDataAdapter : ElrinexDataAdapter
    {
        private OleDbDataAdapter adapter;


        public OleDbElrinexDataAdapter()
        {
            adapter = new OleDbDataAdapter();

            // This must run after the adapter is created, because the subscriptions dereference
            // it.
            InitEvents();
        }


        public override void Dispose()
        {
            adapter.Dispose();
        }


        protected override DbDataAdapter Native
        {
            get
            {
                return adapter;
            }
        }


        public override event EventHandler Disposed;
        public override event EventHandler FillError;
        

        private void InitEvents()
        {
            adapter.Disposed += _dataAdapter_Disposed;
            adapter.FillError += _dataAdapter_FillError;
        }


        #region Event Handlers

        private void _dataAdapter_FillError(object sender, FillErrorEventArgs e)
        {
            // The null check skips raising when nothing is subscribed. Handlers receive the
            // wrapper, not the inner adapter, as sender.
            if (FillError != null)
                FillError(this, e);
        }


        private void _dataAdapter_Disposed(object sender, EventArgs e)
        {
            if (Disposed != null)
                Disposed(this, e);
        }

        #endregion
    }
}
