/*
 * Event listener with three callbacks, for a message that was delivered, not delivered or
 * partially delivered, and each one takes a TransportEvent.
 */
namespace javax.mail.@event {

    [global::IKVM.Attributes.Implements(new string[] { "java.util.EventListener" })]
    public interface TransportListener : global::java.util.EventListener {
        void messageDelivered(javax.mail.@event.TransportEvent te);

        void messageNotDelivered(javax.mail.@event.TransportEvent te);

        void messagePartiallyDelivered(javax.mail.@event.TransportEvent te);
    }
}
