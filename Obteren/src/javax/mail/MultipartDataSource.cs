/*
 * A DataSource that also reports a count and gives access to BodyPart objects by int index;
 * getBodyPart may throw MessagingException.
 */
namespace javax.mail {

    [global::IKVM.Attributes.Implements(new string[] { "javax.activation.DataSource" })]
    public interface MultipartDataSource : global::javax.activation.DataSource {
        int getCount();

        [global::IKVM.Attributes.Throws(typeof(global::javax.mail.MessagingException))]
        javax.mail.BodyPart getBodyPart(int i);
    }
}
