/*
 * Wraps another element-lookup command and adds selection of the tree root by a base name,
 * resolved through an OMW wrapper. Root, Entry and AccessPath pass straight through to the wrapped
 * command, so both objects share one root. The two-argument getters compare the requested base
 * name with the current root's AccessName and, only when they differ, fetch a new root from OMW
 * before delegating. The one-argument getters and Execute skip the wrapped command and give null
 * or do nothing while Root is null. OMW must be set before any base change, or SetBaseName throws.
 */
using System;
using System.Collections.Generic;

namespace DD.GUI.BaseEntryCommands
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class GetElementFromBaseDecorator : IGetElementCommand, IBaseEntryCommand
    {
        /// <summary>
        /// Command that does the actual lookups and holds Root, Entry and AccessPath.
        /// </summary>
        private IGetElementCommand decorated;
        /// <summary>
        /// Source of root entries by base name; may stay null until a base switch is first needed.
        /// </summary>
        private COblectModelWrapper omw;

        public GetElementFromBaseDecorator(IGetElementCommand decorated)
        {
            if (decorated == null)
            {
                throw new ArgumentNullException();
            }

            this.decorated = decorated;
        }

        /// <summary>
        /// Name of the current base taken from the root entry, null when no root is set; the
        /// two-argument getters compare against it to decide whether to switch.
        /// </summary>
        public string BaseName
        {
            get
            {
                if (Root == null)
                {
                    return null;
                }
                else
                {
                    return Root.AccessName;
                }
            }
        }

        public COblectModelWrapper OMW
        {
            get
            {
                return omw;
            }
            set
            {
                omw = value;
            }
        }

        /// <summary>
        /// Replaces the wrapped command's root with whatever OMW returns for baseName and an empty
        /// list; if that is null, later lookups give null.
        /// </summary>
        public void SetBaseName(string baseName)
        {
            if (omw == null)
            {
                throw new InvalidOperationException();
            }
            Root = omw.GetEntry(baseName, new List<string>());
        }

        public BaseEntry GetEntry(string[] accessPath, string baseName)
        {
            // string.Equals counts two nulls as equal, so with no root and a null baseName no
            // switch happens and the lookup gives null; for example a root named A and baseName B
            // triggers one SetBaseName, and the lookup then runs against B's root.
            if (!string.Equals(BaseName, baseName))
            {
                SetBaseName(baseName);
            }
            return GetEntry(accessPath);
        }

        public BaseEntryCatalog GetCatalog(string[] accessPath, string baseName)
        {
            if (!string.Equals(BaseName, baseName))
            {
                SetBaseName(baseName);
            }
            return GetCatalog(accessPath);
        }


        public BaseEntrySchema GetSchema(string[] accessPath, string baseName)
        {
            if (!string.Equals(BaseName, baseName))
            {
                SetBaseName(baseName);
            }
            return GetSchema(accessPath);
        }

        public BaseEntryTable GetTable(string[] accessPath, string baseName)
        {
            if (!string.Equals(BaseName, baseName))
            {
                SetBaseName(baseName);
            }
            return GetTable(accessPath);
        }

        public BaseEntryColumn GetColumn(string[] accessPath, string baseName)
        {
            if (!string.Equals(BaseName, baseName))
            {
                SetBaseName(baseName);
            }
            return GetColumn(accessPath);
        }
        #region IGetElementEntryCommand Members

        public BaseEntry Root
        {
            get
            {
                return decorated.Root;
            }
            set
            {
                decorated.Root = value;
            }
        }

        public BaseEntry Entry
        {
            get
            {
                return decorated.Entry;
            }
            set
            {
                decorated.Entry = value;
            }
        }

        public string[] AccessPath
        {
            get
            {
                return decorated.AccessPath;
            }
            set
            {
                decorated.AccessPath = value;
            }
        }

        public BaseEntry GetEntry(string[] accessPath)
        {
            // Calls through only when a root is loaded; otherwise returns null without touching
            // the wrapped command.
            if (Root != null)
            {
                return decorated.GetEntry(accessPath);
            }
            else
            {
                return null;
            }
        }

        public BaseEntryCatalog GetCatalog(string[] accessPath)
        {
            if (Root != null)
            {
                return decorated.GetCatalog(accessPath);
            }
            else
            {
                return null;
            }
        }

        public BaseEntrySchema GetSchema(string[] accessPath)
        {
            if (Root != null)
            {
                return decorated.GetSchema(accessPath);
            }
            else
            {
                return null;
            }
        }

        public BaseEntryTable GetTable(string[] accessPath)
        {
            if (Root != null)
            {
                return decorated.GetTable(accessPath);
            }
            else
            {
                return null;
            }
        }

        public BaseEntryColumn GetColumn(string[] accessPath)
        {
            if (Root != null)
            {
                return decorated.GetColumn(accessPath);
            }
            else
            {
                return null;
            }
        }
        #endregion

        #region IBaseEntryDcommand Members



        /// <summary>
        /// Without a root the wrapped command's Execute is not run, so its Entry keeps whatever
        /// value it already had.
        /// </summary>
        public void Execute()
        {
            if (Root != null)
            {
                decorated.Execute();
            }
        }

        #endregion
    }
}
