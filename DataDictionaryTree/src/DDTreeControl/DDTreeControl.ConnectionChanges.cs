/*
 * Keeps a per-connection cache, each connection's data dictionary XML file in the project, and the
 * tree view in step with notifications from the project's connection collection: insert, rename,
 * property change, removal and selection. The lastUsedConnection field works as a one-entry lookup
 * cache: each handler checks it by name first and falls back to scanning connections. A rename
 * takes two calls in order: Connection_BeforeChangeName finds the connection under its old name
 * and stores it in connectionForRename, then Connection_ChangeName reads it. When a connection
 * raises ConnectionRefreshed, the work is bracketed by RefreshStarted and RefreshFinished; it
 * reloads externally edited XML, then reloads the current base or merges database tables and
 * fields into the cache through AddNewTablesFromBase and MergeFields.
 */
namespace DataDictionaryTree.DDTreeControl
{
	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;

	using CCDB;
	using CCPROJECTLib;
	using DataDictionaryTree.Database;
	using DD.GUI;

	public partial class DDTreeControl: System.Windows.Forms.UserControl, DataDictionaryTree.DDTreeControl._DDTreeControl
	{
		/// <summary>
		/// Returns true only when a new path was applied. A null connection or a path equal to the
		/// existing one returns false. When no path was set yet, the new one is applied without
		/// asking. Otherwise the user confirms the move unless silent is set.
		/// </summary>
		private bool SetXMLPathVerbose(BaseCacheConnection connection, string newXmlPath)
		{
			Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.SetXMLPathVerbose(BaseCacheConnection, string)");
			if (connection == null)
			{
				return false;
			}
			if (!string.IsNullOrEmpty(connection.XmlPath))
			{
				if (string.Equals(connection.XmlPath, newXmlPath))
				{
					return false;
				}
				// Defaults to Yes so that in silent mode the move goes ahead as if confirmed.
				DialogResult dlg = DialogResult.Yes;
				if (!this.silent)
				{
					string msg = string.Format((string) this._translations.GetString("ALERT_MOVE_DD_XML_MSG"), connectionForRename.XmlPath, newXmlPath);
					string caption = (string) this._translations.GetString("DATA_DICTIONARY");
					dlg = MessageBox.Show(msg, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				}
				if (dlg == DialogResult.Yes)
				{
					SetXMLPath(connectionForRename, newXmlPath);
					return true;
				}
				return false;
			}
			SetXMLPath(connectionForRename, newXmlPath);
			return true;
		}

		/// <summary>
		/// Does nothing on a null connection, an empty path, an unchanged path or no open project.
		/// XmlPath is written last, so the equality guard always compares against the previous
		/// value.
		/// </summary>
		private void SetXMLPath(BaseCacheConnection connection, string path)
		{
			Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.SetXMLPath(BaseCacheConnection, string)");
			if (connection == null)
			{
				return;
			}
			if (string.IsNullOrEmpty(path))
			{
				return;
			}
			if (string.Equals(connection.XmlPath, path))
			{
				return;
			}
			if (this._currentProject == null)
			{
				return;
			}
			// The old file is removed from the project's resources only when it exists on disk;
			// otherwise the old wrapper is just replaced below.
			if (connection.DDFile != null && connection.DDFile.Exists)
			{
				this._currentProject.Resources.Files.RemoveFile(connection.DDFile.CcsFile);
				connection.DDFile = null;
			}
			ICCSFile newFile = _currentProject.Resources.Files.AddFile(path);
			connection.DDFile = new CcsFileWrapper(newFile, this._currentProject);
			connection.XmlPath = path;
		}

		/// <summary>
		/// When true, renames apply the new XML path without the confirmation dialog.
		/// </summary>
		public bool Silent
		{
			get
			{
				return silent;
			}
			set
			{
				silent = value;
			}
		}

		/// <summary>
		/// Rooted and empty paths come back unchanged; a relative one is joined to the project
		/// directory, so "dd/x.xml" becomes that directory plus "dd/x.xml". Any exception from the
		/// path calls is logged and the input is returned as given.
		/// </summary>
		private string GetAbsolutePath(string path)
		{
			Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.GetAbsolutePath(string)");
			try
			{
				if (string.IsNullOrEmpty(path))
				{
					return path;
				}
				if (System.IO.Path.IsPathRooted(path))
				{
					return path;
				}
				if (CCSProject != null && CCSProject.directory != null && CCSProject.directory.Path != null)
				{
					return System.IO.Path.Combine(CCSProject.directory.Path, path);
				}
				return path;
			}
			catch (Exception exception)
			{
				Logger.Write(exception);
				return path;
			}
		}

		/// <summary>
		/// connectionName is only checked for null. The result is false for a missing file, a file
		/// that fails to parse, or a file with the wrong root element.
		/// </summary>
		public bool ValidateXmlPath(string connectionName, string xmlPath)
		{
			Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.ValidateXmlPath(string, string)");
			if (connectionName == null)
			{
				return false;
			}
			string absolutePath = GetAbsolutePath(xmlPath);
			if (!System.IO.File.Exists(absolutePath))
			{
				return false;
			}
			try
			{
				System.Xml.XmlDocument xml = new System.Xml.XmlDocument();
				// With no resolver, Load does not fetch external DTDs or entities that the file
				// refers to.
				xml.XmlResolver = null;
				xml.Load(absolutePath);
				// A file counts as a data dictionary only when its root element is named
				// DataDictionary.
				if (xml.DocumentElement == null || !xml.DocumentElement.Name.Equals("DataDictionary"))
				{
					return false;
				}
			}
			catch
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Acts only when the connection's DDFile reports an external change. It reloads the file
		/// and loads its content into the object model, selecting the connection's base for the
		/// load if needed.
		/// </summary>
		private void RefreshDataDictionaryXML(string connectionName)
		{
			Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.RefreshDataDictionaryXML(string)");
			BaseCacheConnection connectionForRefresh = null;
			if (lastUsedConnection != null && lastUsedConnection.Name.Equals(connectionName))
			{
				connectionForRefresh = lastUsedConnection;
			}
			else
			{
				foreach (BaseCacheConnection connection in connections)
				{
					if (connection.Name.Equals(connectionName))
					{
						connectionForRefresh = connection;
						break;
					}
				}
			}
			if (connectionForRefresh != null && connectionForRefresh.DDFile != null)
			{
				if (connectionForRefresh.DDFile.ModifiedExternally)
				{
					COblectModelWrapper omw = OMWrapper;
					connectionForRefresh.DDFile.Reload();
					connectionForRefresh.DdFileLoaded = true;
					// The selected base is remembered so the finally block can switch back to it
					// even when loading throws.
					string omwConnection = omw.DataDictionaryBase.Name;
					try
					{
						if (!omw.DataDictionaryBase.Name.Equals(connectionName))
						{
							omw.SelectBase(connectionName, false);
						}
						// In-memory template content wins over the file on disk; the file is read
						// only when it exists.
						if (connectionForRefresh.DDFile.TemplateContent != null)
						{
							OMWrapper.LoadXML(connectionForRefresh.DDFile.TemplateContent);
						}
						else if (connectionForRefresh.DDFile.Name != null && connectionForRefresh.DDFile.Exists)
						{
							OMWrapper.Load(connectionForRefresh.DDFile.Name);
						}
					}
					finally
					{
						if (!omw.DataDictionaryBase.Name.Equals(omwConnection))
						{
							omw.SelectBase(omwConnection, false);
						}
					}
				}
			}
		}

		/// <summary>
		/// Reacts to property edits on a connection. A change of connection string, login, password
		/// or XML path reloads the base. A name that matches no cached connection clears
		/// lastUsedConnection.
		/// </summary>
		private void Connection_RegularChange(ICCBase ccbaseObj, CCCollection ccBaseParent)
		{
			Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.Connection_RegularChange(ICCBase, CCCollection)");
			if (ccbaseObj == null)
			{
				return;
			}
			if (ccBaseParent == null)
			{
				return;
			}
			if (string.IsNullOrEmpty(ccbaseObj.Name))
			{
				return;
			}
			bool flag = (lastUsedConnection != null && lastUsedConnection.Name.Equals(ccbaseObj.Name));
			if (!flag)
			{
				foreach (BaseCacheConnection baseConn in connections)
				{
					// The assignment inside the condition both sets flag and picks the match to
					// remember.
					if (flag = baseConn.Name.Equals(ccbaseObj.Name))
					{
						lastUsedConnection = baseConn;
						break;
					}
				}
			}
			if (flag)
			{
				bool modified = false;
				string connectionString = ccbaseObj.getProperty("connectionString");
				string userName = ccbaseObj.getProperty("login");
				string password = ccbaseObj.getProperty("password");

				// The static string.Equals treats two nulls as equal, so an unset property
				// matching an unset field is not a change.
				modified = !string.Equals(lastUsedConnection.ConnectionString, connectionString)
						|| !string.Equals(lastUsedConnection.UserID, userName)
						|| !string.Equals(lastUsedConnection.Password, password);

				// The project property can hold a relative path, while XmlPath holds the resolved
				// one, so it is resolved before comparing.
				string xmlPath = GetAbsolutePath(ccbaseObj.getProperty("ddXMLPath"));
				if (!string.Equals(lastUsedConnection.XmlPath, xmlPath))
				{
					SetXMLPath(lastUsedConnection, xmlPath);
					modified = true;
				}
				if (modified)
				{
					BaseCacheConnection currentBase = GetCurrentBase();
					// The base shown in the tree is reloaded through LoadCurrentBase; any other
					// connection goes through LoadBase.
					if (currentBase != null && currentBase.Name.Equals(ccbaseObj.Name))
					{
						LoadCurrentBase(lastUsedConnection, true);
					}
					else
					{
						LoadBase(lastUsedConnection, true);
					}
				}
			}
			else
			{
				lastUsedConnection = null;
			}
		}

		/// <summary>
		/// A new lookup runs when no connection is remembered or the names differ. An empty name
		/// keeps the remembered connection. The match then has its XML file deleted and its cache
		/// entry dropped, and it is removed from connections. When it is the base in the tree, the
		/// tree is cleared first.
		/// </summary>
		private void Connection_Removed(ICCBase ccbaseObj, CCCollection ccBaseParent)
		{
			Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.Connection_Removed(ICCBase, CCCollection)");
			if (lastUsedConnection == null || (!string.IsNullOrEmpty(ccbaseObj.Name) && !lastUsedConnection.Name.Equals(ccbaseObj.Name)))
			{
				lastUsedConnection = null;
				foreach (BaseCacheConnection baseConn in connections)
				{
					if (baseConn.Name.Equals(ccbaseObj.Name))
					{
						lastUsedConnection = baseConn;
					}
				}
			}
			if (lastUsedConnection != null)
			{
				if (lastUsedConnection.DDFile != null)
				{
					lastUsedConnection.DDFile.Translations = this._translations;
					// True only for a connection created in the builder whose name is still empty.
					bool isAlwaysAsk = lastUsedConnection.CreateInBuilder && string.Empty.Equals(ccbaseObj.Name);
					lastUsedConnection.DDFile.Delete(isAlwaysAsk);
				}
				BaseCacheConnection currentBase = GetCurrentBase();
				if (currentBase != null && currentBase.Name.Equals(lastUsedConnection.Name))
				{
					treeView.Nodes.Clear();
					CurrentConnection = null;
					OMWrapper.CloseCurrentProject(false);
				}
				OMWrapper.RemoveInCache(lastUsedConnection.Name);
				connections.Remove(lastUsedConnection);
				lastUsedConnection = null;
			}
		}

		/// <summary>
		/// Depends on Connection_BeforeChangeName having stored the renamed connection, and returns
		/// when it did not. The XML path is derived from the new name. It is written back to the
		/// project property only when it was applied.
		/// </summary>
		private void Connection_ChangeName(ICCBase ccbaseObj, CCCollection ccBaseParent)
		{
			Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.Connection_ChangeName(ICCBase, CCCollection)");
			if (ccbaseObj == null || ccBaseParent == null)
			{
				return;
			}
			if (connectionForRename == null)
			{
				return;
			}
			string oldName = connectionForRename.Name;
			string newName = ccbaseObj.Name;
			connectionForRename.Name = ccbaseObj.Name;
			OMWrapper.RenameInCache(oldName, ccbaseObj.Name);
			lastUsedConnection.CreateInBuilder = string.Equals("Builder", ccbaseObj.getProperty("whereConnectionCreated"));
			string newXmlPath = GetNewXmlPath(newName);
			bool modified = false;
			// A first naming of a builder-created connection (old name empty) takes the new path
			// without asking, the same as silent mode.
			if (silent || (string.IsNullOrEmpty(oldName) && connectionForRename.CreateInBuilder))
			{
				SetXMLPath(connectionForRename, GetAbsolutePath(newXmlPath));
				modified = true;
			}
			else
			{
				modified = SetXMLPathVerbose(connectionForRename, GetAbsolutePath(newXmlPath));
			}
			if (modified)
			{
				// The property gets the unresolved path from GetNewXmlPath, while the connection
				// keeps the absolute one.
				ccbaseObj.putProperty("ddXMLPath", newXmlPath);
			}
			bool isConnectionEqual = string.Equals(CurrentConnection, oldName);
			// Only when the renamed connection is the one shown is the tree's root node renamed to
			// match.
			if (isConnectionEqual)
			{
				_currentConnection = ccbaseObj.Name;
				if (treeView != null)
				{
					treeView.BeginUpdate();
					if(treeView.Nodes.Count > 0)
					{
						treeView.Nodes[0].Name = newName;
						treeView.Nodes[0].Text = newName;
					}
					treeView.EndUpdate();
				}
			}
			lastUsedConnection = connectionForRename;
		}

		/// <summary>
		/// Only unknown names create a cache entry; a name already cached leaves everything
		/// unchanged. The new connection becomes the current one and is loaded when no base is
		/// current; otherwise it is loaded with false.
		/// </summary>
		private void Connection_InsertConnection(ICCBase ccbaseObj, CCCollection ccBaseParent)
		{
			Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.Connection_InsertConnection(ICCBase, CCCollection)");
			if (ccbaseObj == null || ccBaseParent == null)
			{
				return;
			}
			if (this.connections == null)
			{
				return;
			}
			bool flag = (this.lastUsedConnection != null && this.lastUsedConnection.Name.Equals(ccbaseObj.Name));
			if (!flag)
			{
				foreach (BaseCacheConnection baseConnection in this.connections)
				{
					if (flag = baseConnection.Name.Equals(ccbaseObj.Name))
					{
						this.lastUsedConnection = baseConnection;
						break;
					}
				}
			}
			if (!flag)
			{
				this.lastUsedConnection = new BaseCacheConnection();
				lastUsedConnection.Name = ccbaseObj.Name;
				lastUsedConnection.Project = _currentProject;
				// An unnamed connection gets no XML path and no DDFile.
				if (!string.IsNullOrEmpty(ccbaseObj.Name))
				{
					lastUsedConnection.XmlPath = GetAbsolutePath(ccbaseObj.getProperty("ddXMLPath"));
					// Without a stored path, one is generated from the name and written back to
					// the project property.
					if (string.IsNullOrEmpty(lastUsedConnection.XmlPath))
					{
						string newXmlPath = GetNewXmlPath(ccbaseObj.Name);
						lastUsedConnection.XmlPath = GetAbsolutePath(newXmlPath);
						ccbaseObj.putProperty("ddXMLPath", newXmlPath);
					}
					ICCSFile newFile = this._currentProject.Resources.Files.AddFile(lastUsedConnection.XmlPath);
					lastUsedConnection.DDFile = new CcsFileWrapper(newFile, this._currentProject);
				}
				// Subscribing here routes this connection's refreshes to
				// connection_ConnectionRefreshed.
				lastUsedConnection.ConnectionRefreshed += new EventHandler(this.connection_ConnectionRefreshed);
				this.connections.Add(lastUsedConnection);
				BaseCacheConnection dialogBase = GetCurrentBase();
				if (dialogBase == null)
				{
					this._currentConnection = lastUsedConnection.Name;
					LoadCurrentBase(lastUsedConnection, true);
				}
				else
				{
					LoadBase(lastUsedConnection, false);
				}
			}
		}

		/// <summary>
		/// Must run before Connection_ChangeName: after the rename the object no longer carries the
		/// old name, so the lookup has to happen here. With no match, connectionForRename becomes
		/// null and the rename handler does nothing.
		/// </summary>
		private void Connection_BeforeChangeName(ICCBase ccbaseObj, CCCollection ccBaseParent)
		{
			Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.Connection_BeforeChangeName(ICCBase, CCCollection)");
			if (ccbaseObj == null || ccBaseParent == null)
			{
				return;
			}
			if (lastUsedConnection == null || !lastUsedConnection.Name.Equals(ccbaseObj.Name))
			{
				lastUsedConnection = null;
				foreach (BaseCacheConnection baseConn in connections)
				{
					if (baseConn.Name.Equals(ccbaseObj.Name))
					{
						lastUsedConnection = baseConn;
					}
				}
			}
			connectionForRename = lastUsedConnection;
		}

		/// <summary>
		/// Shows a known connection in the tree through a visitor. The control's load routine runs
		/// first when the tree has no image list yet.
		/// </summary>
		private void Connection_Select(ICCBase ccbaseObj, CCCollection ccBaseParent)
		{
			Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.Connection_Select(ICCBase, CCCollection)");
			if (ccbaseObj == null || ccBaseParent == null)
			{
				return;
			}
			bool flag = (lastUsedConnection != null && lastUsedConnection.Name.Equals(ccbaseObj.Name));
			if (!flag)
			{
				foreach (BaseCacheItem item in connections)
				{
					if (item.DDConnection.Name.Equals(ccbaseObj.Name))
					{
						lastUsedConnection = item.DDConnection;
						flag = true;
						break;
					}
				}
			}
			if (flag)
			{
				if (treeView.ImageList == null)
				{
					DDTreeControl_Load(null, null);
				}
				BaseCacheVisitorShowTree visitor = new BaseCacheVisitorShowTree(treeView);
				lastUsedConnection.Accept(visitor);
			}
		}

		/// <summary>
		/// The order matters: the XML file is refreshed before the object model refreshes the
		/// connection. The current base is then reloaded in full, while other bases are
		/// synchronised and get their XML changes pushed back.
		/// </summary>
		private void connection_ConnectionRefreshed(object sender, EventArgs e)
		{
			Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.connection_ConnectionRefreshed(object, EventArgs)");
			RefreshStarted();
			if (sender is BaseCacheConnection)
			{
				BaseCacheConnection connection = sender as BaseCacheConnection;
				// The current base is captured before the refresh, which can change object model
				// state.
				BaseCacheConnection currentBase = GetCurrentBase();
				RefreshDataDictionaryXML(connection.Name);
				OMWrapper.RefreshConnection(connection.Name);
				if(currentBase != null && connection.Name.Equals(currentBase.Name))
				{
					LoadCurrentBase(connection.Name, false);
				}
				else
				{
					PerformSyncMoveRemove(connection);
					System.Xml.XmlDocument xml = OMWrapper.GetXMLForBase(connection.Name);
					connection.SetDataDictionaryChanges(xml.OuterXml);
				}
			}
			RefreshFinished();
			Logger.Log("connection_ConnectionRefreshed::End");
		}

		/// <summary>
		/// Paired with RefreshFinished: sets _refreshing, shows the wait cursor and notifies the
		/// object model.
		/// </summary>
		private void RefreshStarted()
		{
			Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.RefreshStarted()");
			this._refreshing = true;
			SetWaitCursor();
			OMWrapper.BeforeConnectionRefresh();
		}

		/// <summary>
		/// Undoes RefreshStarted's flag and cursor, and tells the object model the refresh is over.
		/// </summary>
		private void RefreshFinished()
		{
			Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.RefreshFinished()");
			this._refreshing = false;
			this.SetDefaultCursor();
			OMWrapper.AfterConnectionRefresh();
		}

		/// <summary>
		/// Merges every non-query table of the connection into the base's catalog/schema/table
		/// cache. A missing schema or catalog becomes "undefined". When isCurrent is set and the
		/// tree has nodes, missing table nodes are also added to the tree.
		/// </summary>
		private void AddNewTablesFromBase(DataDictionaryTree.BaseCacheItem baseItem, bool isCurrent)
		{
			Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.AddNewTablesFromBase(BaseCacheItem, bool)");
			CCDB.IConnection con = baseItem.Connection;
			CCDB.IDefTables tables = con.Tables;
			for (int i = 0; i < tables.Count; i++)
			{
				CCDB.IDefTable table = (CCDB.IDefTable)tables[i];
				// The type is upper-cased here, so "Query" and "QUERY" are both skipped.
				if (table.Type.ToUpper() == "QUERY")
				{
					continue;
				}
				DataDictionaryTree.BaseCacheItem item = new DataDictionaryTree.BaseCacheItem();
				item.Name = Undelimiter(table.Name, con.FieldLeftDelimiter, con.FieldRightDelimiter);
				item.Schema = (string.IsNullOrEmpty(table.Schema) ? "undefined" : Undelimiter(table.Schema, con.FieldLeftDelimiter, con.FieldRightDelimiter));
				item.Catalog = (string.IsNullOrEmpty(table.Catalog) ? "undefined" :
					Undelimiter(table.Catalog, con.FieldLeftDelimiter, con.FieldRightDelimiter));
				if (item.Properties == null)
				{
					item.Properties = new Dictionary<string, string>();
				}
				DataDictionaryTree.BaseCacheItem catalogItem = AddNewCatalog(baseItem, item.Catalog);
				DataDictionaryTree.BaseCacheItem schemaItem = AddNewScheme(item.Schema, catalogItem);
				if (schemaItem.ChildItems == null)
				{
					schemaItem.ChildItems = new List<DataDictionaryTree.BaseCacheItem>();
				}
				// When a cached entry with the same undelimited name exists, it replaces the new
				// item, so the properties set below update it.
				bool isExist = false;
				string tableKey = Undelimiter(table.Name, con.FieldLeftDelimiter, con.FieldRightDelimiter);
				foreach (DataDictionaryTree.BaseCacheItem baseCacheTableItem in schemaItem.ChildItems)
				{
					string tableName = Undelimiter(table.Name, con.FieldLeftDelimiter, con.FieldRightDelimiter);
					if (baseCacheTableItem.Name == tableName)
					{
						isExist = true;
						tableKey = baseCacheTableItem.Name;
						item = baseCacheTableItem;
						break;
					}
				}
				if (!item.Properties.ContainsKey("ddtabletype"))
				{
					item.Properties.Add("ddtabletype", table.Type);
				}
				else
				{
					item.Properties["ddtabletype"] = table.Type;
				}
				// The existing entry is removed before it is appended again, so the schema keeps
				// one entry for the table.
				if (isExist)
				{
					schemaItem.ChildItems.Remove(item);
				}
				schemaItem.ChildItems.Add(item);
				if (isCurrent && treeView.Nodes.Count != 0)
				{
					List<string> tablePath = COblectModelWrapper.AccessPath(item.Catalog, item.Schema, item.Name);
					TreeNode findedTableNode = GetNode(tablePath);
					if (findedTableNode == null)
					{
						TreeNode schemaNode = AddCatalogSchemaToTree(baseItem, item.Catalog, item.Schema);
						// Views and system tables or views are shown only when the connection's
						// matching flag is nonzero.
						if (table.Type == "TABLE" ||
							table.Type == "Query" ||
							(table.Type == "VIEW" && con.IsVeiw != 0) ||
							(table.Type == "SYSTEM TABLE" && con.IsSystem != 0) ||
							(table.Type == "SYSTEM VIEW" && con.IsSystemView != 0))
						{
							TreeNode groupNode = AddGroup(table.Type, schemaNode, item.Catalog, item.Schema);
							if (groupNode != null)
							{
                                if (table.Type == "TABLE")
                                {
                                    groupNode.ContextMenuStrip = this._cmRootStrip;
                                }
                                else if (table.Type == "Query")
                                {
                                    groupNode.ContextMenuStrip = this.mnuQueriesGroup;
                                }
                                if (!groupNode.Nodes.ContainsKey(tableKey))
								{
									TreeNode baseNode = groupNode.Nodes.Add(tableKey, OMWrapper.NormaliseName(tableKey, false), table.Type, table.Type);
									if (table.Type == "Query")
									{
										baseNode.ContextMenuStrip = this.mnuQueryItem;
									}
									else
									{
										baseNode.ContextMenuStrip = this._cmTableNode;
									}
									// The placeholder child gives the node an expand glyph before
									// its fields are loaded.
									baseNode.Nodes.Add("Loading...", "Loading...");
								}
							}
						}
					}
				}
				// Only tables already cached with children are merged, so newly added tables skip
				// key and field syncing.
				if (isExist && item.ChildItems != null)
				{
					SyncTableKeys(item, table);
					MergeFields(item, table, isCurrent, baseItem.Name);
				}
			}
		}

		/// <summary>
		/// Works in two passes. First, non-custom cached fields no longer in the database are
		/// removed from the tree node, the cache item and the object model cache. Then each
		/// database field is either updated where it is stored or inserted.
		/// </summary>
		private void MergeFields(DataDictionaryTree.BaseCacheItem tableItem, CCDB.IDefTable tableCur, bool isCurrent, string baseName)
		{
			Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.MergeFields(BaseCacheItem, IDefTable, bool, string)");
			if (tableItem.ChildItems == null)
			{
				return;
			}
			tableCur.OpenSchemaUnsort();
			CCDB.IDefFields fields = tableCur.Fields;
			TreeNode tableNode = null;
			if (isCurrent)
			{
				tableNode = GetNode(COblectModelWrapper.AccessPath(tableItem.Catalog, tableItem.Schema, tableCur.Name));
			}
			// Stale names are collected first because removing from ChildItems while enumerating
			// it would throw.
			List<string> skeys = new List<string>();
			foreach (DataDictionaryTree.BaseCacheItem fieldItem in tableItem.ChildItems)
			{
				if (!fields.Contains(fieldItem.Name))
				{
					if(!DataDictionaryTree.BaseCacheItem.IsCustom(fieldItem))
						skeys.Add(fieldItem.Name);
				}
			}
			foreach (string skey in skeys)
			{
				if (tableNode != null && tableNode.Nodes.ContainsKey(skey))
				{
					tableNode.Nodes.RemoveByKey(skey);
				}
				tableItem.RemoveChildItem(skey);
				OMWrapper.RemoveItemInCache(baseName, COblectModelWrapper.AccessPath(tableItem.Catalog, tableItem.Schema, tableCur.Name, skey));
			}
			for (int i = 0; i < fields.Count; i++)
			{
				CCDB.IDefField field = fields[i];
				DataDictionaryTree.BaseCacheItem cacheFieldItem = null;
				foreach (DataDictionaryTree.BaseCacheItem fieldCache in tableItem.ChildItems)
				{
					if (fieldCache.Name == field.Name)
					{
						cacheFieldItem = fieldCache;
						break;
					}
				}
				List<string> tablePath = COblectModelWrapper.AccessPath(tableItem.Catalog, tableItem.Schema, tableCur.Name);
				if (cacheFieldItem != null)
				{
					List<string> fieldAccessPath = COblectModelWrapper.AccessPath(tablePath, field.Name);
					// A field already in the object model cache is updated there; otherwise its
					// cache item is updated.
					if (OMWrapper.GetEntry(baseName, fieldAccessPath) != null)
					{
						ApplyPropertiesToOMWEntry(tableItem, field, fieldAccessPath, baseName);
					}
					else
					{
						ApplyPropertiesToFieldCacheItem(cacheFieldItem, field, tableItem);
					}
				}
				else
				{
					// A non-current base only updates the child item. For the current base, a null
					// insert result adds the field to the cache and tree, but only when the table
					// node's children are already loaded.
					BaseEntry item = OMWrapper.InsertItemToCache(baseName, tablePath, field.Name);
					if (!isCurrent)
					{
						DataDictionaryTree.BaseCacheItem cacheItem = tableItem.GetChildItem(field.Name);
						ApplyPropertiesToFieldCacheItem(cacheItem, field, tableItem);
					}
					else if (item == null)
					{
						if (tableNode != null && !ChildNodesIsNotLoaded(tableNode))
						{
							AddNewFieldItemToCurrentBaseCache(tableItem, field, tablePath);
							SingleAddFieldNodeToTree(tableItem, tableNode, field, tablePath);
						}
					}
					else
					{
						List<string> fieldAccessPath = COblectModelWrapper.AccessPath(tablePath, field.Name);
						ApplyPropertiesToOMWEntry(tableItem, field, fieldAccessPath, baseName);
					}
				}
			}
		}

		/// <summary>
		/// Keys are looked up by lower-cased field name, matching how SyncTableKeys stores them.
		/// IsNullAble of 0 makes the field required.
		/// </summary>
		private void ApplyPropertiesToOMWEntry(DataDictionaryTree.BaseCacheItem tableItem, CCDB.IDefField field, List<string> fieldAccessPath, string baseName)
		{
			Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.ApplyPropertiesToOMWEntry(BaseCacheItem, IDefField, List<string>, string)");
			OMWrapper.ChangeProperty("ddisrequired", fieldAccessPath, field.IsNullAble == 0 ? "true" : "false", baseName, true);
			OMWrapper.ChangeProperty("ddprimarykey", fieldAccessPath, tableItem.PrimaryKeys.ContainsKey(field.Name.ToLower()) ? "true" : "false", baseName, true);
			OMWrapper.ChangeProperty("ddsize", fieldAccessPath, field.Size.ToString(), baseName, true);
			OMWrapper.ChangeProperty("ddtype", fieldAccessPath, GetType(field.SimpleType), baseName, true);
			OMWrapper.ChangeProperty(XmlAttributeName, fieldAccessPath, field.Name, baseName, true);
			OMWrapper.ChangeProperty("ddforeignkey", fieldAccessPath, tableItem.ForeignKeys.ContainsKey(field.Name.ToLower()) ? "true" : "false", baseName, true);
		}

		/// <summary>
		/// The image key is the table's ddtabletype, default "TABLE", unless the path has three or
		/// more parts. For example, a catalog/schema/table path has count 3 and gets "field".
		/// </summary>
		private void SingleAddFieldNodeToTree(DataDictionaryTree.BaseCacheItem tableItem, TreeNode tableNode, CCDB.IDefField field, List<string> tablePath)
		{
			Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.SingleAddFieldNodeToTree(BaseCacheItem, TreeNode, IDefField, List<string>)");
			string nodeName = "TABLE";
			if (tableItem.Properties != null && tableItem.Properties.ContainsKey("ddtabletype"))
			{
				nodeName = tableItem.Properties["ddtabletype"];
			}
			string fieldNodeName = (tablePath.Count < 3 ? nodeName : "field");
			TreeNode nsNode = tableNode.Nodes.Add(field.Name, OMWrapper.NormaliseName(OMWrapper.DataDictionaryBase.Name, field.Name, false), fieldNodeName, fieldNodeName);
			nsNode.ContextMenuStrip = this._cmTableNode;
		}

		private void AddNewFieldItemToCurrentBaseCache(DataDictionaryTree.BaseCacheItem tableItem, CCDB.IDefField field, List<string> tablePath)
		{
			Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.AddNewFieldItemToCurrentBaseCache(BaseCacheItem, IDefField, List<string>)");
			DataDictionaryTree.BaseCacheItem cacheItem = new DataDictionaryTree.BaseCacheItem();
			cacheItem.ChildItems = new List<DataDictionaryTree.BaseCacheItem>();
			cacheItem.Name = field.Name;
			cacheItem.Properties = new Dictionary<string, string>();
			cacheItem.ForeignKeys = new Dictionary<string, CCDB.IDefForeignKey>();
			cacheItem.PrimaryKeys = new Dictionary<string, CCDB.IDefForeignKey>();
			// Catalog and schema are copied only from a two-part path.
			if (tablePath.Count == 2)
			{
				cacheItem.Catalog = tablePath[0];
				cacheItem.Schema = tablePath[1];
			}
			ApplyPropertiesToFieldCacheItem(cacheItem, field, tableItem);
			tableItem.ChildItems.Add(cacheItem);
		}

		/// <summary>
		/// Returns at once on a null item or field. Otherwise it writes the field's type, size,
		/// required, key and control-size properties onto the cache item.
		/// </summary>
		private static void ApplyPropertiesToFieldCacheItem(DataDictionaryTree.BaseCacheItem cacheFieldItem, CCDB.IDefField field, DataDictionaryTree.BaseCacheItem tableItem)
		{
			Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.ApplyPropertiesToFieldCacheItem(BaseCacheItem, IDefField, BaseCacheItem)");
			if (cacheFieldItem == null || field == null)
			{
				return;
			}
			cacheFieldItem.Name = field.Name;
			cacheFieldItem.SetProperty("ddisrequired", field.IsNullAble == 0 ? "true" : "false");
			cacheFieldItem.SetProperty("input_required", field.IsNullAble == 0 ? "true" : "false");
			cacheFieldItem.SetProperty("ddsize", field.Size.ToString());
			cacheFieldItem.SetProperty("ddtype", GetType(field.SimpleType));
			cacheFieldItem.SetProperty(XmlAttributeName, field.Name);
			// The control size defaults to 50 and takes the type's own width only when it is 50 or
			// less. For example, Float with precision 10 and scale 2 gives 12, Text with MaxLength
			// 255 stays 50, Boolean gives 1, and other types keep 50.
			int size = 50;
			switch (field.SimpleType)
			{
				case CCParameterTypes.CCBoolean:
					size = 1;
					break;
				case CCParameterTypes.CCDateTime:
				case CCParameterTypes.CCDate:
				case CCParameterTypes.CCTime:
					if (field.DateTimePrecision <= 50)
					{
						size = field.DateTimePrecision;
					}
					break;
				case CCParameterTypes.CCInteger:
					if (field.NumericPrecision <= 50)
					{
						size = field.NumericPrecision;
					}
					break;
				case CCParameterTypes.CCFloat:
				case CCParameterTypes.CCSingle:
					if (field.NumericPrecision + field.NumericScale <= 50)
					{
						size = field.NumericPrecision + field.NumericScale;
					}
					break;
				case CCParameterTypes.CCText:
				case CCParameterTypes.CCMemo:
					if (field.MaxLength <= 50)
					{
						size = field.MaxLength;
					}
					break;
				default:
					break;
			}
			cacheFieldItem.SetProperty("ddcontrolsize", size.ToString());
			cacheFieldItem.SetProperty("ddforeignkey", tableItem != null && tableItem.ForeignKeys.ContainsKey(field.Name.ToLower()) ? "true" : "false");
			cacheFieldItem.SetProperty("ddprimarykey", tableItem != null && tableItem.PrimaryKeys.ContainsKey(field.Name.ToLower()) ? "true" : "false");
		}

		/// <summary>
		/// Does nothing for a table with no child list. Otherwise it fetches foreign and then
		/// primary keys and adds any that are missing to the table's maps, creating the maps when
		/// null.
		/// </summary>
		private void SyncTableKeys(DataDictionaryTree.BaseCacheItem tableItem, CCDB.IDefTable defTable)
		{
			Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.SyncTableKeys(BaseCacheItem, IDefTable)");
			if (tableItem.ChildItems != null)
			{
				defTable.FetchForeignKeys();
				if (tableItem.ForeignKeys == null)
				{
					tableItem.ForeignKeys = new Dictionary<string, CCDB.IDefForeignKey>();
				}
				for (int i = 0; i < defTable.ForeignKeys.Count; i++)
				{
					CCDB.IDefForeignKey foreignKey = defTable.ForeignKeys[i];
					// Keys are only added, never removed, so a key dropped from the database stays
					// in the map; both maps are keyed by lower-cased column name.
					if (!tableItem.ForeignKeys.ContainsKey(foreignKey.FKColumnName.ToLower()))
					{
						tableItem.ForeignKeys.Add(foreignKey.FKColumnName.ToLower(), foreignKey);
					}
				}
				defTable.FetchPrimaryKeys();
				if (tableItem.PrimaryKeys == null)
				{
					tableItem.PrimaryKeys = new Dictionary<string, CCDB.IDefForeignKey>();
				}
				for (int i = 0; i < defTable.PrimaryKeys.Count; i++)
				{
					CCDB.IDefForeignKey primaryKey = defTable.PrimaryKeys[i];
					if (!tableItem.PrimaryKeys.ContainsKey(primaryKey.PKColumnName.ToLower()))
					{
						tableItem.PrimaryKeys.Add(primaryKey.PKColumnName.ToLower(), primaryKey);
					}
				}
			}
		}
	}

}
