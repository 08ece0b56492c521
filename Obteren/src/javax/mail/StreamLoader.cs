/*
 * Internal callback that consumes an InputStream in load and may throw IOException.
 */
namespace javax.mail {

    [global::IKVM.Attributes.SourceFile("Session.java")]
    internal interface StreamLoader {
        [global::IKVM.Attributes.Throws(typeof(global::java.io.IOException))]
        void load(global::java.io.InputStream inputStream);
    }
}
