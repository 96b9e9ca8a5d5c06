using JalbeBex.Util;
using System.Collections.Concurrent;
using System.Security.Cryptography;
using System.Text;

namespace JalbeBex.Form
{
    /// <summary>
    /// One store for the whole process, shared by every AppCache instance; keys are prefixed with
    /// IdNameStart so systems sharing it do not collide.
    /// </summary>
    public class AppCache
    {
        private class CacheItem
        {
            public object Value;
            public AppCacheExpiration Expiration;
            public int CacheTime;
            public DateTime ExpireTime = DateTime.MaxValue;
        }

        private static readonly ConcurrentDictionary<string, CacheItem> store = new ConcurrentDictionary<string, CacheItem>();
        private readonly LogUtil logUtil;
        public string IdNameStart = "";

        public AppCache(LogUtil logUtil)
        {
            this.logUtil = logUtil;
        }

        /// <summary>
        /// A short key standing for the given text.
        /// </summary>
        public string GenKey(string key)
        {
            using (var md5 = MD5.Create())
            {
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(key))).Replace("-", "");
            }
        }

        /// <summary>
        /// True while the entry exists and has not expired; a sliding entry is renewed.
        /// </summary>
        public bool IsSet(string key)
        {
            if (!store.TryGetValue(IdNameStart + key, out CacheItem item))
            {
                return false;
            }
            if (item.ExpireTime < DateTime.Now)
            {
                store.TryRemove(IdNameStart + key, out _);
                return false;
            }
            if (item.Expiration == AppCacheExpiration.Sliding && item.CacheTime > 0)
            {
                item.ExpireTime = DateTime.Now.AddSeconds(item.CacheTime);
            }
            return true;
        }

        public object Get(string key)
        {
            return IsSet(key) ? store[IdNameStart + key].Value : null;
        }

        /// <summary>
        /// Keeps the value until it is removed.
        /// </summary>
        public void Set(string key, object value)
        {
            store[IdNameStart + key] = new CacheItem { Value = value };
        }

        /// <summary>
        /// Keeps the value for cacheTime seconds, from now (Absolute) or from the last access (Sliding).
        /// </summary>
        public void Set(string key, object value, AppCacheExpiration expiration, int cacheTime)
        {
            store[IdNameStart + key] = new CacheItem { Value = value, Expiration = expiration, CacheTime = cacheTime, ExpireTime = DateTime.Now.AddSeconds(cacheTime) };
        }

        /// <summary>
        /// Removes every entry of this system whose key contains text.
        /// </summary>
        public void RemoveFind(string text)
        {
            foreach (string key in store.Keys.Where(k => k.StartsWith(IdNameStart) && k.IndexOf(text, IdNameStart.Length) > -1).ToList())
            {
                store.TryRemove(key, out _);
            }
        }
    }
}
