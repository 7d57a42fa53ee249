/*
 * Wraps a project file object and forwards most properties and calls to it unchanged, adding
 * project-aware behaviour on top. Delete, Move and Probe combine disk operations with confirmation
 * dialogs and with the project's file list. Save and the disk steps of Delete and Move depend on
 * the source-control state read in IsEditable. Reload reads the file from disk into
 * TemplateContent and raises TemplateContentUpdated, and disk errors in these methods are logged
 * instead of thrown. Move replaces the wrapped file object, so a reference taken from CcsFile
 * before a move points to the old file, which is removed from the project.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace DD.GUI
{
    [ComVisible(false)]
    public class CcsFileWrapper : CCPROJECTLib.ICCSFile
    {
        /// <summary>
        /// Replaced by Move, so after a move every forwarding member works on the new file.
        /// </summary>
        private CCPROJECTLib.ICCSFile ccsFile;
        private CCPROJECTLib.ICCProject ccProject;

        private Translations guiTranslations;
        /// <summary>
        /// Used only to fill in the confirmation text shown by Delete.
        /// </summary>
        private String connectionName;
        

        /// <summary>
        /// Raised only by Reload, after the new content is set; the sender is this wrapper and the
        /// event arguments are null.
        /// </summary>
        public event EventHandler TemplateContentUpdated;

        public CcsFileWrapper(CCPROJECTLib.ICCSFile ccsFile, CCPROJECTLib.ICCProject ccProject)
        {
            // Both objects are required, since the members forward to one or the other.
            if (ccsFile == null)
                throw new ArgumentNullException("ccsFile");

            if (ccProject == null)
                throw new ArgumentNullException("ccProject");

            this.ccsFile = ccsFile;
            this.ccProject = ccProject;
            this.connectionName = null;
        }

        public string ConnectionName
        {
            get
            {
                return connectionName;
            }
            set
            {
                connectionName = value;
            }
        }

        public CCPROJECTLib.ICCSFile CcsFile
        {
            get { return ccsFile; }
        }

        public CCPROJECTLib.ICCProject CcProject
        {
            get { return ccProject; }
        }

        public Translations Translations
        {
            get { return guiTranslations; }
            set { guiTranslations = value; }
        }

        #region Implementation of ICCSFile

        public object Application
        {
            get { return ccsFile.Application; }
            set { ccsFile.Application = value; }
        }

        public object CCObject
        {
            get { return ccsFile.CCObject; }
            set { ccsFile.CCObject = value; }
        }

        public bool CanClose
        {
            get { return ccsFile.CanClose; }
        }

        public CCPROJECTLib.DesignMode DesignMode
        {
            get { return ccsFile.DesignMode; }
            set { ccsFile.DesignMode = value; }
        }

        public bool Dirty
        {
            get { return ccsFile.Dirty; }
            set { ccsFile.Dirty = value; }
        }

        public string Encoding
        {
            get { return ccsFile.Encoding; }
            set { ccsFile.Encoding = value; }
        }

        public bool Exists
        {
            get { return ccsFile.Exists; }
        }

        public string Extension
        {
            get { return ccsFile.Extension; }
        }

        /// <summary>
        /// Not silent: prompts the user before removal from disk when Translations is set.
        /// </summary>
        public void Delete()
        {
            Delete(false);
        }

        public void Delete(bool silent)
        {
            // Disk removal is considered only for a file that exists, can close and is editable
            // under source control.
            bool needsToDelete = (Exists) && (CanClose) && (IsEditable);
                
            // When Translations is unset no prompt is shown, so a deletable file is removed
            // without asking.
            if (needsToDelete && !silent && Translations != null)
            {
                DialogResult result = MessageBox.Show(
                    Translations.GetString("ALERT_WOULD_YOU_LIKE_TO_REMOVE_DD_FILE_TOO").GetParametrizedString(connectionName),
                    Translations.GetString("ALERT_REMOVING_CONFIRMATION").ToString(),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

                needsToDelete &= DialogResult.Yes.Equals(result);
            }
            
            if (needsToDelete)
            {
                try
                {
                    System.IO.File.Delete(Path);
                }
                catch (Exception)
                {
                    Logger.Log("Error while removing " + Path);
                }
            }

            // These two steps run whether or not the disk file was deleted, so the file leaves the
            // project even when the user declines.
            ccsFile.TemplateContent = "";
            ccProject.Resources.Files.RemoveFile(ccsFile);
        }

        public string GetRelativePathFrom(string sPath)
        {
            return ccsFile.GetRelativePathFrom(sPath);
        }

        public string GetRelativePathTo(string sPath)
        {
            return ccsFile.GetRelativePathTo(sPath);
        }

        public string Hilight
        {
            get { return ccsFile.Hilight; }
            set { ccsFile.Hilight = value; }
        }

        /// <summary>
        /// Asks the source-control adapter for the file's state. With no adapter the result stays
        /// false, so Save and the disk steps of Delete and Move are skipped.
        /// </summary>
        public bool IsEditable
        {
            get 
            {
                bool bIsLocked = false;
                bool bIsEditable = false;
                CCPROJECTLib.ISCAdapter scAdapter = ccProject.SCAdapter;
                if (scAdapter != null)
                    scAdapter.GetObjectState(ccsFile, ref bIsLocked, ref bIsEditable);

                return bIsEditable;
            }
        }

        public int Icon
        {
            get { return ccsFile.Icon; }
        }

        public void InsertText(int lFrom, int lCount, string bstrText)
        {
            ccsFile.InsertText(lFrom, lCount, bstrText);
        }
        
        public void Move(string newPath)
        {
            Move(newPath, false);
        }

        /// <summary>
        /// Example: the old file exists and is editable, and the user keeps an existing target.
        /// Then renameFile and copyFile are false and deleteFile is true, so the old file is
        /// deleted and the target stays.
        /// </summary>
        public void Move(string newPath, bool silent)
        {
            string oldPath = this.Path;
            // Registering the new path first gives a file object that can be checked for an
            // existing target; if AddFile returns null, nothing else happens.
            CCPROJECTLib.ICCSFile newCCSFile = ccProject.Resources.Files.AddFile(newPath);
            
            if (newCCSFile != null)
            {
                bool existsNoFile = !newCCSFile.Exists;

                // Answering No deletes the target, so the old file can be renamed or copied into
                // its place.
                if (newCCSFile.Exists && !silent)
                {
                    DialogResult result = MessageBox.Show("File already exists. Try to use existing file?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                    if (result == DialogResult.No)
                    {
                        System.IO.File.Delete(newPath);
                        existsNoFile = true;
                    }
                }

                // These flags must be computed before ccsFile is replaced below, because Exists,
                // CanClose and IsEditable read the wrapped file.
                bool renameFile = IsEditable && CanClose && Exists && existsNoFile;
                // A copy is used when the old file exists but is not editable or cannot close; the
                // old file then stays on disk.
                bool copyFile = Exists && existsNoFile;
                // Reached only when the target already existed and is reused, so the old file is
                // simply removed.
                bool deleteFile = IsEditable && CanClose && Exists;
                
                ccsFile.TemplateContent = null;
                ccProject.Resources.Files.RemoveFile(ccsFile);
                ccsFile = newCCSFile;

                if (renameFile)
                {
                    try
                    {
                        System.IO.File.Move(oldPath, newPath);
                    }
                    catch (Exception ex)
                    {
                        Logger.Log("Error while renaming connection:: old connection = '" + oldPath + "' new connection = '" + newPath + "' Error msg = '" + ex.Message + "'");
                    }
                }
                else if (copyFile)
                {
                    try
                    {
                        System.IO.File.Copy(oldPath, newPath);
                    }
                    catch (Exception ex)
                    {
                        Logger.Log("Error while renaming connection:: old connection = '" + oldPath + "' new connection = '" + newPath + "' Error msg = '" + ex.Message + "'");
                    }
                }
                else if (deleteFile)
                {
                    try
                    {
                        System.IO.File.Delete(oldPath);
                    }
                    catch (Exception ex)
                    {
                        Logger.Log("Error while renaming connection:: old connection = '" + oldPath + "' new connection = '" + newPath + "' Error msg = '" + ex.Message + "'");
                    }
                }
                
            }
        }

        public void Load()
        {
            ccsFile.Load();
        }

        public bool ModifiedExternally
        {
            get { return ccsFile.ModifiedExternally; }
        }

        public string Name
        {
            get { return ccsFile.Name; }
        }

        public void Open(string sPath)
        {
            ccsFile.Open(sPath);
        }

        public CCPROJECTLib.FileOpenType OpenType
        {
            get
            {
                return ccsFile.OpenType;
            }
            set
            {
                ccsFile.OpenType = value; 
            }
        }

        private void OnTemplateContentUpdated()
        {
            if (TemplateContentUpdated != null)
            {
                TemplateContentUpdated(this, null);
            }
        }

        public void PasteText(string sText)
        {
            ccsFile.PasteText(sText);
        }

        public string Path
        {
            get { return ccsFile.Path; }
        }

        /// <summary>
        /// Unlike the parameterless Delete and Move, this form is silent, so it does nothing.
        /// </summary>
        public void Probe()
        {
            Probe(true);
        }

        public void Probe(bool silent)
        {
            if (Exists && !silent)
            {
                DialogResult result = MessageBox.Show("File already exists. Try to use existing file?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                // Declining removes the existing file from disk; the wrapped file's content is not
                // changed here.
                if (result == DialogResult.No)
                {
                    System.IO.File.Delete(this.Path);
                }
            }
        }

        /// <summary>
        /// Reload the file from disk.
        /// </summary>
        public void Reload()
        {
            // A missing file leaves the content empty. An unreadable file keeps the current
            // content; the read error is logged and not thrown, and subscribers are not notified.
            string path = Path;
            String content = String.Empty;
            
            try
            {
                if (System.IO.File.Exists(path))
                {
                    content = System.IO.File.ReadAllText(path);
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex);
                return;
            }
            
            // Assigns through the wrapped file directly, so the content is written even when it is
            // unchanged, and subscribers are notified on every successful read.
            ccsFile.TemplateContent = content;
            OnTemplateContentUpdated();
        }

        public void Save()
        {
            // A non-editable file is not saved and no error is reported; SaveTo has no such check.
            if (IsEditable)
            {
                ccsFile.Save(); 
            }
        }

        public void SaveTo(string bstrPath)
        {
            ccsFile.SaveTo(bstrPath);
        }

        public string SelectedText
        {
            get
            {
                return ccsFile.SelectedText;
            }
            set
            {
                ccsFile.SelectedText = value;
            }
        }

        public void SetActiveConnection(ref CCPROJECTLib.ICCSFileEvents pConnection)
        {
            ccsFile.SetActiveConnection(ref pConnection);
        }

        public string TemplateContent
        {
            get
            {
                return ccsFile.TemplateContent;
            }
            set
            {
                // A failed read is logged and treated as empty content, so any non-empty value is
                // then written.
                string localContent = "";
                try
                {
                    localContent = ccsFile.TemplateContent;
                }
                catch (Exception ex)
                {
                    Logger.Log("Read file error::" + ex.Message);
                }
                // Example: if the current content is "abc" and the new value is "abc", nothing is
                // written to the wrapped file.
                if (localContent != value)
                {
                    ccsFile.TemplateContent = value;
                }
            }
        }

        public CCPROJECTLib.FileObjectType Type
        {
            get { return ccsFile.Type; }
        }

        #endregion
    }
}
