/*
 * Receives application events through the interface it implements and forwards each one to the
 * matching public delegate field, doing nothing when that field is null. Callers attach handlers
 * by assigning those fields directly.
 */
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace CCPROJECTLib
{
    #region _IApplicationEvents_SinkHelper

	// Helper class to attach Connection Point events to delegates.
	[ClassInterface(ClassInterfaceType.None)]
	[TypeLibType((short)(TypeLibTypeFlags.FHidden))]
	public sealed class _IApplicationEvents_SinkHelper : _IApplicationEvents 
	{
		#region _IApplicationEvents Members

		public  _IApplicationEvents_PageShowModeEventHandler m_PageShowModeDelegate;
		public void PageShowMode (object Page, DesignMode Mode)
		{
			if ( m_PageShowModeDelegate != null )
			{
				m_PageShowModeDelegate(Page, Mode);
			}
		}

		public  _IApplicationEvents_RequestFileOperationEventHandler m_RequestFileOperationDelegate;
		/// <summary>
		/// Returns the handler's result, or false when no handler is attached.
		/// </summary>
		public bool RequestFileOperation (FileOperationType eType, object component, string path)
		{
			if ( m_RequestFileOperationDelegate != null )
			{
				return m_RequestFileOperationDelegate(eType, component, path);
			}
			return false;
		}

		public  _IApplicationEvents_OnOpenFileEventHandler m_OnOpenFileDelegate;
		public void OnOpenFile (string path, FileOpenType eType, string createFromPath)
		{
			if ( m_OnOpenFileDelegate != null )
			{
				m_OnOpenFileDelegate(path, eType, createFromPath);
			}
		}

		public  _IApplicationEvents_DestroyEventHandler m_DestroyDelegate;
		public void Destroy (int bSave)
		{
			if ( m_DestroyDelegate != null )
			{
				m_DestroyDelegate(bSave);
			}
		}

		#endregion

		/// <summary>
		/// Starts at 0 and is never read in this class; any other value must be assigned from
		/// outside.
		/// </summary>
		public int m_dwCookie;

		// Constructor.
		internal _IApplicationEvents_SinkHelper ()
		{
			// Every delegate starts null, so each event is ignored until a handler is assigned.
			m_dwCookie = 0;
			m_PageShowModeDelegate = null;
			m_RequestFileOperationDelegate = null;
			m_OnOpenFileDelegate = null;
			m_DestroyDelegate = null;
		}
	}

    #endregion

}
