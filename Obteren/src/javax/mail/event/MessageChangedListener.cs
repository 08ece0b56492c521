/*
 * Event listener with a single method that receives a MessageChangedEvent through messageChanged.
 */
namespace javax.mail.@event {

    [global::IKVM.Attributes.Implements(new string[] { "java.util.EventListener" })]
    public interface MessageChangedListener : global::java.util.EventListener {
        void messageChanged(javax.mail.@event.MessageChangedEvent mce);
    }
}
