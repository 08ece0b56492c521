/*
 * Event listener with three callbacks, opened, disconnected and closed, and each one receives a
 * ConnectionEvent.
 */
namespace javax.mail.@event {

    [global::IKVM.Attributes.Implements(new string[] { "java.util.EventListener" })]
    public interface ConnectionListener : global::java.util.EventListener {
        void opened(javax.mail.@event.ConnectionEvent ce);

        void disconnected(javax.mail.@event.ConnectionEvent ce);

        void closed(javax.mail.@event.ConnectionEvent ce);
    }
}
