/*
 * Tests whether a single atomic value is NaN and returns the answer as an xs:boolean.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using net.sf.saxon;
using net.sf.saxon.expr;
using net.sf.saxon.functions;
using net.sf.saxon.om;
using net.sf.saxon.value;
using System.Runtime.CompilerServices;

namespace com.weldelia.functions.extfn
{
  public class IsNaN : SystemFunction
  {
    [Throws(new string[] {"net.sf.saxon.trans.XPathException"})]
    [LineNumberTable((ushort) 28)]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual BooleanValue call(XPathContext context, Sequence[] arguments)
    {
      // The answer comes from the value's own isNaN method, so it depends on the value's type
      // rather than on any conversion to double.
      return BooleanValue.get(((AtomicValue) arguments[0].head()).isNaN());
    }

    [LineNumberTable(14)]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public IsNaN()
      : base()
    {
    }
  }
}
