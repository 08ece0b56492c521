/*
 * Adapts the engine's property set to .NET. Reads pass straight through. Each typed Set turns the
 * engine's java.lang.IllegalArgumentException into an ArgumentException with the same message, so
 * callers catch a .NET type. Other exceptions, and any thrown by the getters, are not translated.
 */
using System;

namespace net.obteren.api.csharp
{
    public class ReportProperties
    {
        /// <summary>
        /// The engine's property object; this wrapper holds the reference and keeps no values of
        /// its own, so every read and write goes to the engine.
        /// </summary>
        private readonly net.obteren.xmlreport.ReportProperties proxy;

        public ReportProperties(net.obteren.xmlreport.ReportProperties proxy)
        {
            this.proxy = proxy;
        }

        public PropertyValue Get(string name)
        {
            return new PropertyValue(proxy.get(name));
        }

        /// <summary>
        /// Same as Get: each call wraps a fresh PropertyValue around the engine's current value.
        /// </summary>
        public PropertyValue this[string key] => new PropertyValue(proxy.get(key));

        public string GetString(string name)
        {
            return proxy.getString(name);
        }

        public int GetInt(string name)
        {
            return proxy.getInt(name);
        }

        public char GetChar(string name)
        {
            return proxy.getChar(name);
        }

        public bool GetBoolean(string name)
        {
            return proxy.getBoolean(name);
        }

        public void Set(string name, string value)
        {
            try
            {
                proxy.set(name, value);
            }
            catch (java.lang.IllegalArgumentException ex)
            {
                // Only the message is kept; the Java exception is not attached as an inner
                // exception.
                throw new ArgumentException(ex.getMessage());
            }
        }

        public void Set(string name, int value)
        {
            try
            {
                proxy.set(name, value);
            }
            catch (java.lang.IllegalArgumentException ex)
            {
                throw new ArgumentException(ex.getMessage());
            }
        }

        public void Set(string name, bool value)
        {
            try
            {
                proxy.set(name, value);
            }
            catch (java.lang.IllegalArgumentException ex)
            {
                throw new ArgumentException(ex.getMessage());
            }
        }

        public void Set(string name, char value)
        {
            try
            {
                proxy.set(name, value);
            }
            catch (java.lang.IllegalArgumentException ex)
            {
                throw new ArgumentException(ex.getMessage());
            }
        }

        public bool IsSet(string name)
        {
            return proxy.isSet(name);
        }
    }
}
