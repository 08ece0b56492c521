/*
 * Lets an implementer hand out a MessageContext through a single getter.
 */
namespace javax.mail {

    public interface MessageAware {
        javax.mail.MessageContext getMessageContext();
    }
}
