/*
 * Counterpart for the SMTP side with the same authenticate signature, but it fails with
 * MessagingException.
 */
namespace com.sun.mail.smtp {

    public interface SaslAuthenticator {
        [global::IKVM.Attributes.Throws(typeof(global::javax.mail.MessagingException))]
        bool authenticate(string[] strarr, string str1, string str2, string str3, string str4);
    }
}
