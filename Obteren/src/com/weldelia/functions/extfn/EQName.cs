/*
 * Turns a string into an xs:QName value, accepting either a lexical QName or the Q{uri}local
 * EQName form. Prefixes are resolved against the namespaces in the function's retained static
 * context. An empty argument yields an empty result rather than an error.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using net.sf.saxon;
using net.sf.saxon.expr;
using net.sf.saxon.functions;
using net.sf.saxon.om;
using net.sf.saxon.type;
using net.sf.saxon.value;
using System.Runtime.CompilerServices;

namespace com.weldelia.functions.extfn
{
  public class EQName : SystemFunction
  {
    [Throws(new string[] {"net.sf.saxon.trans.XPathException"})]
    [LineNumberTable(new byte[] {159, 175, 105, 99, 136, 103, 100, 127, 7})]
    [Signature("(Lnet/sf/saxon/expr/XPathContext;[Lnet/sf/saxon/om/Sequence;)Lnet/sf/saxon/om/ZeroOrOne<Lnet/sf/saxon/value/QNameValue;>;")]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual ZeroOrOne call(XPathContext context, Sequence[] arguments)
    {
      Item item = arguments[0].head();
      if (item == null)
        return ZeroOrOne.empty();
      string name = item.getStringValue();
      bool lax = false;
      bool allowEQName = true;
      NamespaceResolver retainedStaticContext = this.getRetainedStaticContext();
      // Non-lax parsing with EQName allowed.
      StructuredQName lexicalQname = StructuredQName.fromLexicalQName(CharSequence.Cast(name), lax, allowEQName, retainedStaticContext);
      // The result is typed explicitly as xs:QName.
      return new ZeroOrOne((Item) new QNameValue(lexicalQname, (AtomicType) BuiltInAtomicType.QNAME));
    }

    [LineNumberTable(21)]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public EQName()
      : base()
    {
    }
  }
}
