/*
 * Declares a string-keyed settings store with typed getters and setters for string, int, double
 * and bool values, plus a key check and a cache flush.
 */
namespace DD.GUI.Settings
{
    public interface IDdSettings
    {
        string GetStringValue(string key);
        int GetIntergerValue(string key);
        double GetDoubleValue(string key);
        bool GetBoolValue(string key);

        void SetStringValue(string key, string value);
        void SetIntegerValue(string key, int value);
        void SetDoubleValue(string key, double value);
        void SetBoolValue(string key, bool value);

        bool ContainsKey(string key);

        void FlushCache();
    }
}
