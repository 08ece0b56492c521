/*
 * A conversion outcome whose asAtomic returns an AtomicValue and declares ValidationException.
 */
using IKVM.Attributes;

namespace net.sf.saxon.type {
    public interface ConversionResult {

        [Throws(new string[] {"net.sf.saxon.type.ValidationException"})]
        net.sf.saxon.value.AtomicValue asAtomic();
    }
}
