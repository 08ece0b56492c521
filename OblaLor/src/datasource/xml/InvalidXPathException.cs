/*
 * Signals an unusable XPath, carrying the expression in the message and the underlying cause.
 */
using System;

namespace OblaLor.net.obteren.datasource.xml
{
    public class InvalidXPathException : java.lang.IllegalArgumentException
    {
        public InvalidXPathException(string xpath, Exception cause) : base("Illegal xpath: " + xpath, cause)
        {
        }
    }
}
