/*
 * Describes a literal that can report its size as an int and write itself to an output stream,
 * which may throw IOException.
 */
namespace com.sun.mail.iap {

    public interface Literal {
        int size();

        [global::IKVM.Attributes.Throws(typeof(global::java.io.IOException))]
        void writeTo(global::java.io.OutputStream os);
    }
}
