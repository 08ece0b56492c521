/*
 * Store capability that reads an array of Quota objects for a string argument and writes back a
 * single Quota.
 */
namespace javax.mail {

    public interface QuotaAwareStore {
        [global::IKVM.Attributes.Throws(typeof(global::javax.mail.MessagingException))]
        javax.mail.Quota[] getQuota(string str);

        [global::IKVM.Attributes.Throws(typeof(global::javax.mail.MessagingException))]
        void setQuota(javax.mail.Quota q);
    }
}
