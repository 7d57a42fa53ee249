/*
 * A composite format pattern: formatting it with "orders" gives "orders_cache.xml".
 */
using System.Xml.Serialization;

namespace CCDB
{
    public static class ElrinexCacheConstants
    {
        public const string CacheFileNamePattern = "{0}_cache.xml";
    }
}
