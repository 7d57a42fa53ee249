/*
 * Adapts a wrapped IDdSettings store for document windows. Column widths and visibility are stored
 * under the field name plus a suffix, and the main splitter distance under its own key. Every read
 * and write forwards to the wrapped store; when no store is set, reads return fixed defaults and
 * writes are dropped. It also keeps a list of open documents, so that OnConfigChanged can push a
 * change made in one document to the others.
 */
using System;
using System.Collections.Generic;
using DD.GUI.Dialogs;

namespace DD.GUI.Settings
{
    public class FrmDocumentSettings : IDdSettings
    {
        /// <summary>
        /// Key suffixes: a column "Name" stores its width under "Name_width" and its visibility
        /// under "Name_visible".
        /// </summary>
        const string DdColumnWidthSuffix = "_width";
        const string DdColumnVisibleSuffice = "_visible";
        const string DdMainSplitterDistance = "MainSplitterDistance";

        /// <summary>
        /// Splitter distance returned when the store yields nothing for that key.
        /// </summary>
        const int DefaultSplitterDistacne = 250;

        private IDdSettings ddSettings;
        private int frmDocumentSplitterDistance;
        /// <summary>
        /// Open documents that are told about setting changes; each document appears at most once.
        /// </summary>
        private List<frmDocument> listenFrmDocuments = new List<frmDocument>();

        public FrmDocumentSettings()
        {
            // With no store, reads return defaults and writes are dropped until DdSettings is
            // assigned.
            ddSettings = null;
        }

        public FrmDocumentSettings(IDdSettings ddSettings)
        {
            this.SplitterDistance = FrmDocumentSettings.DefaultSplitterDistacne;
            this.ddSettings = ddSettings;
        }

        public IDdSettings DdSettings
        {
            get { return ddSettings; }
            set { ddSettings = value; }
        }

        public int SplitterDistance
        {
            get 
            {
                // A stored 0 cannot be told apart from a missing value, since both read as 0, so 0
                // always comes back as 250.
                int value = GetIntergerValue(DdMainSplitterDistance);
                if (value != default(int))
                {
                    return value;
                }
                return DefaultSplitterDistacne;
            }
            set
            {
                SetIntegerValue(DdMainSplitterDistance, value);
            }
        }

        public void AddFrmDocument(frmDocument doc)
        {
            if (!listenFrmDocuments.Contains(doc))
            {
                listenFrmDocuments.Add(doc);
            }
        }

        public void RemoveFrmDocument(frmDocument doc)
        {
            if (listenFrmDocuments.Contains(doc))
            {
                listenFrmDocuments.Remove(doc);
            }
        }

        /// <summary>
        /// Calls UpdateSettings on every registered document except the one that made the change,
        /// so that document does not reload its own edit.
        /// </summary>
        public void OnConfigChanged(frmDocument exciter)
        {
            foreach (frmDocument doc in listenFrmDocuments)
            {
                if (exciter != doc)
                {
                    doc.UpdateSettings();
                }
            }
        }

        #region IDdSettings Members

        public bool ContainsWidth(string fieldName)
        {
            if (string.IsNullOrEmpty(fieldName))
            {
                return false;
            }
            string obtainKey = fieldName + FrmDocumentSettings.DdColumnWidthSuffix;
            return ContainsKey(obtainKey);
        }

        /// <summary>
        /// An empty name returns 0 without touching the store.
        /// </summary>
        public int GetWidth(string fieldName)
        {
            if (string.IsNullOrEmpty(fieldName))
            {
                return default(int);
            }
            string obtainKey = fieldName + FrmDocumentSettings.DdColumnWidthSuffix;
            return GetIntergerValue(obtainKey);
        }

        public void SetWidth(string fieldName, int value)
        {
            if (string.IsNullOrEmpty(fieldName))
            {
                return;
            }
            string obtainKey = fieldName + FrmDocumentSettings.DdColumnWidthSuffix;
            SetIntegerValue(obtainKey, value);
        }

        public bool ContainsVisible(string fieldName)
        {
            if (string.IsNullOrEmpty(fieldName))
            {
                return false;
            }
            string obtainKey = fieldName + FrmDocumentSettings.DdColumnVisibleSuffice;
            return ContainsKey(obtainKey);
        }

        /// <summary>
        /// Visibility defaults to true: both an empty name and a missing store give true.
        /// </summary>
        public bool GetVisible(string fieldName)
        {
            if (string.IsNullOrEmpty(fieldName))
            {
                return true;
            }
            string obtainKey = fieldName + FrmDocumentSettings.DdColumnVisibleSuffice;
            return GetBoolValue(obtainKey);
        }

        public void SetVisible(string fieldName, bool value)
        {
            if (string.IsNullOrEmpty(fieldName))
            {
                return;
            }
            string obtainKey = fieldName + FrmDocumentSettings.DdColumnVisibleSuffice;
            SetBoolValue(obtainKey, value);
        }

        #endregion

        #region IProvideSettings Members

        /// <summary>
        /// Each provider member forwards to the wrapped store. With no store, ContainsKey gives
        /// false, strings null, numbers 0 and bools true, and setters do nothing.
        /// </summary>
        public bool ContainsKey(string key)
        {
            if (null == ddSettings)
            {
                return false;
            }
            return ddSettings.ContainsKey(key);
        }

        public string GetStringValue(string key)
        {
            if (null == ddSettings)
            {
                return null;
            }
            return ddSettings.GetStringValue(key);
        }

        public int GetIntergerValue(string key)
        {
            if (null == ddSettings)
            {
                return default(int);
            }
            return ddSettings.GetIntergerValue(key);
        }

        public double GetDoubleValue(string key)
        {
            if (null == ddSettings)
            {
                return default(double);
            }
            return ddSettings.GetDoubleValue(key);
        }

        /// <summary>
        /// Unlike the other getters, this one defaults to true with no store, which keeps columns
        /// visible through GetVisible.
        /// </summary>
        public bool GetBoolValue(string key)
        {
            if (null == ddSettings)
            {
                return true;
            }
            return ddSettings.GetBoolValue(key);
        }

        public void SetStringValue(string key, string value)
        {
            if (null == ddSettings)
            {
                return;
            }
            ddSettings.SetStringValue(key, value);
        }

        public void SetIntegerValue(string key, int value)
        {
            if (null == ddSettings)
            {
                return;
            }
            ddSettings.SetIntegerValue(key, value);
        }

        public void SetDoubleValue(string key, double value)
        {
            if (null == ddSettings)
            {
                return;
            }
            ddSettings.SetDoubleValue(key, value);
        }

        public void SetBoolValue(string key, bool value)
        {
            if (null == ddSettings)
            {
                return;
            }
            ddSettings.SetBoolValue(key, value);
        }

        public void FlushCache()
        {
            if (null == ddSettings)
            {
                return;
            }
            ddSettings.FlushCache();
        }

        #endregion
    }
}
