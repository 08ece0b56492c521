/*
 * OutputStreamWriter subclass whose only constructor hands the stream and charset name to the
 * base, which throws UnsupportedEncodingException for unknown charsets.
 */
using java.io;

namespace net.obteren.env {
    public class MyOutputStreamWriter : OutputStreamWriter {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.ThrowsAttribute(new string[] {
                    "java.io.UnsupportedEncodingException"})]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 165, 106 })]
        public MyOutputStreamWriter(java.io.OutputStream @out, string charsetName) :
                base(@out, charsetName) {
        }
    }
}
