/*
 * Event listener with one callback each for a folder being created, deleted or renamed, and each
 * receives a FolderEvent.
 */
namespace javax.mail.@event {

    [global::IKVM.Attributes.Implements(new string[] { "java.util.EventListener" })]
    public interface FolderListener : global::java.util.EventListener {
        void folderCreated(javax.mail.@event.FolderEvent fe);

        void folderDeleted(javax.mail.@event.FolderEvent fe);

        void folderRenamed(javax.mail.@event.FolderEvent fe);
    }
}
