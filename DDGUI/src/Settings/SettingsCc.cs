/*
 * Keeps string settings in a write-back cache over a backing store, with typed getters and setters
 * that convert to and from strings. Reads check the dictionary first and fall back to the abstract
 * GetValue, caching any non-null result; writes only change the dictionary until FlushCache passes
 * every cached pair to SetValue and empties it. DdSettingsCcOptions supplies the store through a
 * COM options object, keeping every key under one fixed section name.
 */
using System;
using System.Collections.Generic;
using CCOPTIONSLib;

namespace DD.GUI.Settings
{
    internal class DdSettingsCcOptions : DdSettings
    {
        /// <summary>
        /// Section name passed with every key to the options object.
        /// </summary>
        private const string DdDirectory = "DataDictionary";

        private IOptionsData ccOptions;
        public DdSettingsCcOptions()
        {
            ccOptions = new OptionsDataClass();
        }

        public override bool ContainsKey(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                return false;
            }
            // A key counts if it is cached or the store holds a non-empty value for it; the store
            // lookup here does not add to the cache.
            return base.ContainsKey(key) || !string.IsNullOrEmpty(this.GetValue(key));
        }

        public override string GetValue(string key)
        {
            string valor = ccOptions.get_item(DdDirectory, key);
            // An empty stored value is reported as null, so GetStringValue does not cache it and
            // ContainsKey treats it as absent.
            if (string.Empty.Equals(valor))
            {
                return null;
            }
            return valor;
        }

        public override void SetValue(string key, string value)
        {
            if (string.IsNullOrEmpty(key))
            {
                return;
            }
            // Null values are skipped, so a key cached as null by SetStringValue is dropped on
            // FlushCache without any write.
            if (value == null)
            {
                return;
            }
            ccOptions.set_item(DdDirectory, key, value);
        } 
    }

    public abstract class DdSettings : IDdSettings
    {
        /// <summary>
        /// Cache of values read from the store or waiting to be written to it, keyed by setting
        /// name.
        /// </summary>
        protected Dictionary<string, string> optionsKey;

        public DdSettings()
        {
            optionsKey = new Dictionary<string, string>();
        }
        public virtual bool ContainsKey(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                return false;
            }
            return optionsKey.ContainsKey(key);
        }

        public virtual string GetStringValue(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                return null;
            }
            if(optionsKey.ContainsKey(key))
            {
                return optionsKey[key];
            }
            // Cache miss: ask the store, and cache only a non-null answer so that a missing key is
            // asked for again next time.
            string value = this.GetValue(key);
            if (value != null)
            {
                optionsKey.Add(key, value);
            }
            return value;
        }

        public virtual int GetIntergerValue(string key)
        {
            string value = GetStringValue(key);
            return this.ToInt(value);
        }

        public virtual double GetDoubleValue(string key)
        {
            string value = GetStringValue(key);
            return this.ToDouble(value);
        }

        public virtual bool GetBoolValue(string key)
        {
            string value = GetStringValue(key);
            return this.ToBool(value);
        }

        public virtual void SetStringValue(string key, string value)
        {
            if (optionsKey.ContainsKey(key))
            {
                optionsKey[key] = value;
                return;
            }
            optionsKey.Add(key, value);
        }

        public virtual void SetIntegerValue(string key, int value)
        {
            this.SetStringValue(key, value.ToString());
        }

        public virtual void SetDoubleValue(string key, double value)
        {
            this.SetStringValue(key, value.ToString());
        }

        public virtual void SetBoolValue(string key, bool value)
        {
            this.SetStringValue(key, value.ToString());
        }

        /// <summary>
        /// Writes back every cached pair, including ones that were only read, then empties the
        /// cache so later reads go to the store again.
        /// </summary>
        public virtual void FlushCache()
        {
            foreach (KeyValuePair<string, string> keyValue in optionsKey)
            {
                SetValue(keyValue.Key, keyValue.Value);
            }
            optionsKey.Clear();
        }

        private int ToInt(string value)
        {
            int valueRet;
            // Any TryParse failure, including a null value for an unset key, gives 0; so "abc" and
            // a missing key both read as 0.
            if (!int.TryParse(value, out valueRet))
            {
                return 0;
            }
            return valueRet;
        }

        private double ToDouble(string value)
        {
            double valueRet;
            if (!double.TryParse(value, out valueRet))
            {
                return 0.0;
            }
            return valueRet;
        }

        private bool ToBool(string value)
        {
            bool valueRet;
            // Unparsable or missing values read as true, not false; SetBoolValue stores "True" or
            // "False", which parse back to the same value.
            if (!bool.TryParse(value, out valueRet))
            {
                return true;
            }
            return valueRet;
        }

        public abstract string GetValue(string key);
        public abstract void SetValue(string key, string value);
    }
}
