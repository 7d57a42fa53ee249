/*
 * Holds the parameters of a dialog as named string values. Nine fixed keys, matched exactly and
 * with case, are stored in their own fields, and every other key goes into the DDProperties
 * dictionary. The indexer, the typed properties and Contains all route by the same key constants.
 * Setting a non-fixed key to null removes it from the dictionary, while a fixed key simply stores
 * the null.
 */
using System;
using System.Collections.Generic;

namespace DD.GUI.Dialogs {
    public class DialogParameters
    {
        /// <summary>
        /// This and the constants below are the fixed keys, compared with case-sensitive Equals.
        /// </summary>
        private const string DATASOURCE_FIELD = "datasourcefield";

        string connection = string.Empty;
        string datasource = string.Empty;
        string datasourceCatalog = string.Empty;
        string datasourceSchema = string.Empty;
        string componentName = string.Empty;
        string hrefSource = string.Empty;
        string linkProperties = string.Empty;
        string controlCategory = string.Empty;
        /// <summary>
        /// Unlike the other fields it starts as null, not empty; Clear sets it to an empty string.
        /// </summary>
        private string datasourceField;

        /// <summary>
        /// Holds only the keys that are not fixed.
        /// </summary>
        Dictionary<string, string> ddProperties;
        public Dictionary<string, string> DDProperties
        {
            get { return ddProperties;}
        }

        public string Connection
        {
            get { return connection; }
            set{connection = value;}
        }

        public string Datasource
        {
            get { return datasource; }
            set { datasource = value; }
        }

        public string DatasourceCatalog
        {
            get { return datasourceCatalog; }
            set { datasourceCatalog = value; }
        }

        public string DatasourceSchema
        {
            get { return datasourceSchema; }
            set { datasourceSchema = value; }
        }

        public string DatasourceField
        {
            get { return datasourceField; }
            set { datasourceField = value; }
        }

        public string ComponentName
        {
            get { return componentName; }
            set { componentName = value; }
        }

        public string HrefSource
        {
            get { return hrefSource; }
            set { hrefSource = value; }
        }

        public string LinkProperties
        {
            get { return linkProperties; }
            set { linkProperties = value; }
        }

        public string ControlCategory
        {
            get { return controlCategory; }
            set { controlCategory = value; }
        }

        /// <summary>
        /// Kept in the dictionary under "display_hrefType"; it reads as null until a value is set.
        /// </summary>
        public string DisplayHrefType
        {
            get { return this["display_hrefType"]; }
            set { this["display_hrefType"] = value; }
        }
        public string InputHrefType
        {
            get { return this["input_hrefType"]; }
            set { this["input_hrefType"] = value; }
        }
        
        public DialogParameters()
        {
            ddProperties = new Dictionary<string, string>();
        }

        /// <summary>
        /// Each pair goes through the indexer, so fixed keys land in their fields and other keys
        /// with null values are dropped; a null dictionary throws when enumerated.
        /// </summary>
        public DialogParameters(Dictionary<string, string> dictionary)
        {
            ddProperties = new Dictionary<string, string>();
            foreach (KeyValuePair<string, string> pair in dictionary)
                this[pair.Key] = pair.Value;
        }

        /// <summary>
        /// Clear sets connection to null, while every other field becomes an empty string.
        /// </summary>
        public void Clear()
        {
            ddProperties.Clear();
            connection = null;
            datasource = string.Empty;
            datasourceCatalog = string.Empty;
            datasourceSchema = string.Empty;
            componentName = string.Empty;
            hrefSource = string.Empty;
            linkProperties = string.Empty;
            controlCategory = string.Empty;
            datasourceField = string.Empty;
        }

        /// <summary>
        /// Determines whether the specified key exists.
        /// </summary>
        /// <param name="propName">Name of the prop.</param>
        public bool Contains(string propName)
        {
            // A fixed key counts as present whatever its value, even when that value is null or
            // empty.
            bool result = CONNECTION.Equals(propName)
                   || DATASOUCRE.Equals(propName) || CATALOG.Equals(propName)
                   || SCHEMA.Equals(propName) 
                   || CONTROL_TYPE.Equals(propName)
                   || ADDRESS.Equals(propName) 
                   || JSON.Equals(propName) 
                   || DATASOURCE_FIELD.Equals(propName)
                   || CONTROL_CATEGORY.Equals(propName);

            return result || ddProperties.ContainsKey(propName);
        }
        const string CONNECTION = "connection";
        const string DATASOUCRE = "datasource";
        const string CATALOG = "datasourcecatalog";
        const string SCHEMA = "datasourceschema";
        const string CONTROL_TYPE = "controltype";
        const string ADDRESS = "address";
        const string JSON = "json";
        const string CONTROL_CATEGORY = "controlcategory";

        /// <summary>
        /// A null key or an unknown key reads as null.
        /// </summary>
        public string this[string propName]
        {
            get
            {
                if (CONNECTION.Equals(propName))
                    return connection;

                if (DATASOUCRE.Equals(propName))
                    return datasource;

                if (CATALOG.Equals(propName))
                    return DatasourceCatalog;

                if (SCHEMA.Equals(propName))
                    return datasourceSchema;

                if (CONTROL_TYPE.Equals(propName))
                    return componentName;

                if (ADDRESS.Equals(propName))
                    return hrefSource;

                if (JSON.Equals(propName))
                    return linkProperties;

                if (CONTROL_CATEGORY.Equals(propName))
                    return controlCategory;

                if (DATASOURCE_FIELD.Equals(propName))
                    return datasourceField;

                // The null check comes first because Dictionary.ContainsKey throws on a null key.
                return (propName != null && ddProperties.ContainsKey(propName)) ? ddProperties[propName] : null;
            }
            
            set
            {
                if (CONNECTION.Equals(propName)) {connection = value;return;}
                if (DATASOUCRE.Equals(propName)) { datasource = value; return; }
                // This goes through the DatasourceCatalog property, which stores the value in the
                // same field.
                if (CATALOG.Equals(propName)) { DatasourceCatalog = value; return; }
                if (SCHEMA.Equals(propName)) { datasourceSchema = value; return; }
                if (CONTROL_TYPE.Equals(propName)) { componentName = value; return; }
                if (ADDRESS.Equals(propName)) { hrefSource = value; return; }
                if (JSON.Equals(propName)) { linkProperties = value; return; }
                if (DATASOURCE_FIELD.Equals(propName)) { datasourceField = value; return; }
                if (CONTROL_CATEGORY.Equals(propName)) { controlCategory = value; return; }

                // Null removes a key that is not fixed; a null key that is not fixed reaches the
                // dictionary, which throws ArgumentNullException.
                if (value != null)
                    ddProperties[propName] = value;
                else if (ddProperties.ContainsKey(propName))
                    ddProperties.Remove(propName);

            }
        }
    }
}
