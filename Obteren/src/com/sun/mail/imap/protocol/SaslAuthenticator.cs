/*
 * Authentication hook for the IMAP side that takes a string array and four strings, returns
 * success as a bool, and may throw ProtocolException.
 */
namespace com.sun.mail.imap.protocol {

    public interface SaslAuthenticator {
        [global::IKVM.Attributes.Throws(typeof(global::com.sun.mail.iap.ProtocolException))]
        bool authenticate(string[] strarr, string str1, string str2, string str3, string str4);
    }
}
