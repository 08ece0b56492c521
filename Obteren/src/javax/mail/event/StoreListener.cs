/*
 * Event listener with one notification callback that receives a StoreEvent.
 */
namespace javax.mail.@event {

    [global::IKVM.Attributes.Implements(new string[] { "java.util.EventListener" })]
    public interface StoreListener : global::java.util.EventListener {
        void notification(javax.mail.@event.StoreEvent se);
    }
}
