/*
 * Implements saxon:schema() by dispatching on the argument count. With no arguments it returns the
 * configuration's whole schema as a function item. With two, it looks up one schema component from
 * a string and a QName. Any other count raises an XPathException.
 */
using com.weldelia.functions.extfn;
using net.sf.saxon.expr;
using net.sf.saxon.functions;
using net.sf.saxon.om;
using net.sf.saxon.trans;
using net.sf.saxon.value;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
#pragma warning disable 1717
namespace com.weldelia.ee.extfn{
public class SchemaFn : SystemFunction
{
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [LineNumberTable(new byte[] {159, 186, 100, 110, 101, 105, 109, 10, 198, 159, 0}), Throws(new string[] {"net.sf.saxon.trans.XPathException"})]
    public override Sequence call(XPathContext context, Sequence[] arguments)
    {
        switch (arguments.Length)
        {
        case 0:
            return context.getConfiguration().getSchemaAsFunctionItem();
        case 2:
            // Only the first item of each argument is read. The second argument's head is cast to
            // QNameValue, so the function registration has to supply a QName there.
            Function _function = context.getConfiguration().getSchemaComponentAsFunctionItem(arguments[0].head().getStringValue(), (QNameValue)arguments[1].head());
            Sequence sequence;
            // A lookup that finds no component yields the empty sequence rather than an error.
            if (_function == null)
            {
                sequence = EmptySequence.getInstance();
            }
            else
            {
                sequence = (Sequence)_function;
            }

            return sequence;
        default:
            string message = "Call to saxon:schema() requires either 0 or 2 arguments";
            throw new XPathException(message)
            ;
        }
    }
    
    [LineNumberTable(21)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public SchemaFn() 
    {
    }
}
}
