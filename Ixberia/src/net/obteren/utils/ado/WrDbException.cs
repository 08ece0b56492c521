using System;

namespace net.obteren.utils.ado
{
    /// <summary>
    /// A database error of this layer.
    /// </summary>
    public class WrDbException : Exception
    {
        public WrDbException(string message)
            : base(message)
        {
        }

        public WrDbException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
