/*
 * Binds the shared adapter logic to an OdbcDataAdapter that is created in the constructor and
 * returned through Native. The native Disposed and FillError events are forwarded, with this
 * wrapper as sender, to handlers registered on the overriding events. The command overrides assign
 * non-null commands the same way the base does and pass null on to the base setter, which throws
 * ArgumentException.
 */
using System;
using System.Runtime.CompilerServices;
using System.Data;
using System.Data.Odbc;
using System.Data.Common;
using ELRINEX.Common;

namespace ELRINEX.Odbc
{
	/// <summary>
	/// Wraps an OdbcDataAdapter so that fills and updates go through the shared ElrinexDataAdapter
	/// logic against the ODBC provider.
	/// </summary>
	internal class OdbcElrinexDataAdapter : ElrinexDataAdapter
	{
		OdbcDataAdapter dataAdapter;

		public OdbcElrinexDataAdapter()
		{
			dataAdapter = new OdbcDataAdapter();
			InitEvents();
		}

		public override void Dispose()
		{
			dataAdapter.Dispose();
		}

		protected override DbDataAdapter Native
		{
			get { return dataAdapter; }
		}

		/// <summary>
		/// Backing delegates for the forwarded events. Their add and remove accessors are
		/// synchronized on the instance.
		/// </summary>
		private event EventHandler disposed;
		public override event EventHandler Disposed
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { disposed += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { disposed -= value; }
		}

		private event EventHandler fillError;
		public override event EventHandler FillError
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { fillError += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { fillError -= value; }
		}

		/// <summary>
		/// Called once from the constructor, so each wrapper subscribes to its own native adapter
		/// exactly once.
		/// </summary>
		private void InitEvents()
		{
			dataAdapter.Disposed += new EventHandler(_dataAdapter_Disposed);
			dataAdapter.FillError += new FillErrorEventHandler(_dataAdapter_FillError);
		}

		/// <summary>
		/// Raised with this wrapper as sender and the native FillErrorEventArgs unchanged. Nothing
		/// happens when no handler is registered.
		/// </summary>
		private void _dataAdapter_FillError(object sender, FillErrorEventArgs e)
		{
			if (fillError != null) fillError(this, e);
		}

		private void _dataAdapter_Disposed(object sender, EventArgs e)
		{
			if (disposed != null) disposed(this, e);
		}

		/// <summary>
		/// A null value falls through to the base setter, so it still ends in ArgumentException.
		/// The other three command overrides follow the same rule.
		/// </summary>
		public override ElrinexCommand SelectCommand
		{
			get { return base.SelectCommand; }
			set
			{
				if (value != null)
				{
					this.Native.SelectCommand = value.Unwrap();
					base._selectCommand = value;
				}
				else { base.SelectCommand = value; }
			}
		}

		public override ElrinexCommand UpdateCommand
		{
			get { return base.UpdateCommand; }
			set
			{
				if (value != null)
				{
					this.Native.UpdateCommand = value.Unwrap();
					base._updateCommand = value;
				}
				else { base.UpdateCommand = value; }
			}
		}

		public override ElrinexCommand DeleteCommand
		{
			get { return base.DeleteCommand; }
			set
			{
				if (value != null)
				{
					this.Native.DeleteCommand = value.Unwrap();
					base._deleteCommand = value;
				}
				else { base.DeleteCommand = value; }
			}
		}

		public override ElrinexCommand InsertCommand
		{
			get { return base.InsertCommand; }
			set
			{
				if (value != null)
				{
					this.Native.InsertCommand = value.Unwrap();
					base._insertCommand = value;
				}
				else { base.InsertCommand = value; }
			}
		}
	}
}
