/*
 * Receives callbacks of the file-system event interface and passes each one to the .NET delegate
 * stored for it. Each callback checks its own field and does nothing when that field is null. A
 * sink with only one delegate set therefore ignores every other event. The cookie field holds the
 * value that an owning provider gets from Advise and needs for Unadvise.
 */
using System.Runtime.InteropServices;
namespace CCPROJECTLib
{
	/// <summary>
	/// ClassInterfaceType.None exposes only the implemented event interface to COM, with no
	/// generated class interface; FHidden hides the type in type-library browsers.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
	public sealed class _ICCFileSystemEvents_SinkHelper : _ICCFileSystemEvents
	{
		/// <summary>
		/// Public so that the owning provider can set and compare handlers directly.
		/// </summary>
		public _ICCFileSystemEvents_OnFolderDeletedEventHandler m_OnFolderDeletedDelegate;

		public _ICCFileSystemEvents_OnFolderCreatedEventHandler m_OnFolderCreatedDelegate;

		public _ICCFileSystemEvents_OnFileCreatedEventHandler m_OnFileCreatedDelegate;

		public _ICCFileSystemEvents_OnFileDeletedEventHandler m_OnFileDeletedDelegate;

		public _ICCFileSystemEvents_OnFolderRenamedEventHandler m_OnFolderRenamedDelegate;

		public _ICCFileSystemEvents_OnFileRenamedEventHandler m_OnFileRenamedDelegate;

		public _ICCFileSystemEvents_OnFileMovedEventHandler m_OnFileMovedDelegate;

		/// <summary>
		/// Zero until it is assigned after advising.
		/// </summary>
		public int m_dwCookie;

		/// <summary>
		/// Calls the handler on the same thread as the callback; an exception from the handler goes
		/// back to whoever made the call.
		/// </summary>
		public void OnFolderDeleted(string folderName)
		{
			if (this.m_OnFolderDeletedDelegate != null)
			{
				this.m_OnFolderDeletedDelegate(folderName);
				return;
			}
		}

		public void OnFolderCreated(string folderName, string newParentName)
		{
			if (this.m_OnFolderCreatedDelegate != null)
			{
				this.m_OnFolderCreatedDelegate(folderName, newParentName);
				return;
			}
		}

		public void OnFileCreated(string fileName, string newParentName)
		{
			if (this.m_OnFileCreatedDelegate != null)
			{
				this.m_OnFileCreatedDelegate(fileName, newParentName);
				return;
			}
		}

		public void OnFileDeleted(string fileName)
		{
			if (this.m_OnFileDeletedDelegate != null)
			{
				this.m_OnFileDeletedDelegate(fileName);
				return;
			}
		}

		public void OnFolderRenamed(string oldFolder, string newFolder)
		{
			if (this.m_OnFolderRenamedDelegate != null)
			{
				this.m_OnFolderRenamedDelegate(oldFolder, newFolder);
				return;
			}
		}

		public void OnFileRenamed(string oldName, string newName)
		{
			if (this.m_OnFileRenamedDelegate != null)
			{
				this.m_OnFileRenamedDelegate(oldName, newName);
				return;
			}
		}

		public void OnFileMoved(string fileName, string newParentName)
		{
			if (this.m_OnFileMovedDelegate != null)
			{
				this.m_OnFileMovedDelegate(fileName, newParentName);
				return;
			}
		}

		/// <summary>
		/// Internal, so sinks are created only inside this assembly; every delegate starts null and
		/// the cookie starts at zero.
		/// </summary>
		internal _ICCFileSystemEvents_SinkHelper()
		{
			this.m_dwCookie = 0;
			this.m_OnFolderDeletedDelegate = null;
			this.m_OnFolderCreatedDelegate = null;
			this.m_OnFileCreatedDelegate = null;
			this.m_OnFileDeletedDelegate = null;
			this.m_OnFolderRenamedDelegate = null;
			this.m_OnFileRenamedDelegate = null;
			this.m_OnFileMovedDelegate = null;
		}
	}
}
