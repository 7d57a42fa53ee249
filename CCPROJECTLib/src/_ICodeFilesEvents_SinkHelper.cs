/*
 * Receives callbacks of the code-file event interface and forwards each one to its delegate field,
 * doing nothing when that field is null. The event provider creates one sink per handler, sets
 * exactly one field, and stores the Advise cookie in m_dwCookie for later unadvising.
 */
using System.Runtime.InteropServices;
namespace CCPROJECTLib
{
	[ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
	public sealed class _ICodeFilesEvents_SinkHelper : _ICodeFilesEvents
	{
		public _ICodeFilesEvents_OnRemoveEventHandler m_OnRemoveDelegate;

		public _ICodeFilesEvents_navigateToBlockEventHandler m_navigateToBlockDelegate;

		public _ICodeFilesEvents_OnAddEventHandler m_OnAddDelegate;

		public _ICodeFilesEvents_OnOpenEventHandler m_OnOpenDelegate;

		public _ICodeFilesEvents_ObjectStateChangedEventHandler m_ObjectStateChangedDelegate;

		public _ICodeFilesEvents_OnCloseEventHandler m_OnCloseDelegate;

		public int m_dwCookie;

		public void OnRemove(object file)
		{
			if (this.m_OnRemoveDelegate != null)
			{
				this.m_OnRemoveDelegate(file);
				return;
			}
		}

		public void navigateToBlock(object fileBlock, object navService)
		{
			if (this.m_navigateToBlockDelegate != null)
			{
				this.m_navigateToBlockDelegate(fileBlock, navService);
				return;
			}
		}

		public void OnAdd(object file)
		{
			if (this.m_OnAddDelegate != null)
			{
				this.m_OnAddDelegate(file);
				return;
			}
		}

		public void OnOpen(object file)
		{
			if (this.m_OnOpenDelegate != null)
			{
				this.m_OnOpenDelegate(file);
				return;
			}
		}

		public void ObjectStateChanged(ObjectState oldState, ObjectState newState)
		{
			if (this.m_ObjectStateChangedDelegate != null)
			{
				this.m_ObjectStateChangedDelegate(oldState, newState);
				return;
			}
		}

		/// <summary>
		/// Returns false when no handler is set; otherwise it returns the handler's result. Because
		/// &amp;&amp; short-circuits, a null field is never invoked: with a handler returning true
		/// the result is true, and with no handler it is false.
		/// </summary>
		public bool OnClose(object file)
		{
			return this.m_OnCloseDelegate != null && this.m_OnCloseDelegate(file);
		}

		/// <summary>
		/// Internal, so sinks are made only within this assembly, such as by the event provider;
		/// every field starts null or zero.
		/// </summary>
		internal _ICodeFilesEvents_SinkHelper()
		{
			this.m_dwCookie = 0;
			this.m_OnRemoveDelegate = null;
			this.m_navigateToBlockDelegate = null;
			this.m_OnAddDelegate = null;
			this.m_OnOpenDelegate = null;
			this.m_ObjectStateChangedDelegate = null;
			this.m_OnCloseDelegate = null;
		}
	}
}
