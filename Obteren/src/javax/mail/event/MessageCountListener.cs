/*
 * Event listener with separate callbacks for messages added and messages removed, and both receive
 * a MessageCountEvent.
 */
namespace javax.mail.@event {

    [global::IKVM.Attributes.Implements(new string[] { "java.util.EventListener" })]
    public interface MessageCountListener : global::java.util.EventListener {
        void messagesAdded(javax.mail.@event.MessageCountEvent mce);

        void messagesRemoved(javax.mail.@event.MessageCountEvent mce);
    }
}
