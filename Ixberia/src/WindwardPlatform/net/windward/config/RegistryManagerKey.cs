using System;
using Microsoft.Win32;

namespace WindwardPlatform.net.windward.config
{
    /// <summary>
    /// One registry key, opened for reading.
    /// </summary>
    public class RegistryManagerKey : IDisposable
    {
        private readonly RegistryKey key;

        internal RegistryManagerKey(RegistryKey key)
        {
            this.key = key;
        }

        /// <summary>
        /// Opens a sub key, or returns null if it does not exist.
        /// </summary>
        public RegistryManagerKey OpenSubKey(string name)
        {
            return OpenSubKey(name, false);
        }

        /// <summary>
        /// Opens a sub key, or returns null if it does not exist.
        /// </summary>
        public RegistryManagerKey OpenSubKey(string name, bool writable)
        {
            RegistryKey sub = key.OpenSubKey(name, writable);
            return sub == null ? null : new RegistryManagerKey(sub);
        }

        public string[] GetValueNames()
        {
            return key.GetValueNames();
        }

        public string[] GetSubKeyNames()
        {
            return key.GetSubKeyNames();
        }

        /// <summary>
        /// Returns the value as a string ("" is the key's default value), or defaultValue if it is not set.
        /// </summary>
        public string GetString(string name, string defaultValue)
        {
            object value = key.GetValue(name);
            return value == null ? defaultValue : value.ToString();
        }

        public void Dispose()
        {
            key.Close();
        }
    }
}
