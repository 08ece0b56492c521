/*
 * Returns all the namespaces in scope for a node as a map from each prefix to its namespace URI,
 * held as a string value. The map is filled from the node's namespace bindings; a node that
 * reports no namespace map at all yields an empty result instead of an empty map.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;
using net.sf.saxon;
using net.sf.saxon.expr;
using net.sf.saxon.functions;
using net.sf.saxon.ma.map;
using net.sf.saxon.om;
using net.sf.saxon.value;
using System.Runtime.CompilerServices;

namespace com.weldelia.functions.extfn
{
  public class InScopeNamespacesFn : SystemFunction
  {
    [Throws(new string[] {"net.sf.saxon.trans.XPathException"})]
    [LineNumberTable(new byte[] {159, 165, 110, 103, 99, 136, 102, 124, 127, 17, 98})]
    [Signature("(Lnet/sf/saxon/expr/XPathContext;[Lnet/sf/saxon/om/Sequence;)Lnet/sf/saxon/om/ZeroOrOne<Lnet/sf/saxon/ma/map/MapItem;>;")]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual ZeroOrOne call(XPathContext context, Sequence[] arguments)
    {
      // The first argument is cast straight to a node; no empty or non-node check is made before
      // the namespaces are read.
      NodeInfo nodeInfo = (NodeInfo) arguments[0].head();
      NamespaceMap allNamespaces = nodeInfo.getAllNamespaces();
      // Null here means the node has no namespace map to report, which is different from an empty
      // set of bindings.
      if (object.ReferenceEquals((object) allNamespaces, (object) null))
        return ZeroOrOne.empty();
      DictionaryMap dictionaryMap = new DictionaryMap();
      Iterator iterator = allNamespaces.iterator();
      while (iterator.hasNext())
      {
        NamespaceBinding namespaceBinding = (NamespaceBinding) iterator.next();
        string prefix = namespaceBinding.getPrefix();
        StringValue stringValue = new StringValue(CharSequence.Cast(namespaceBinding.getURI()));
        // initialPut fills the map while it is being built, one entry per binding.
        dictionaryMap.initialPut(prefix, (GroundedValue) stringValue);
      }
      return new ZeroOrOne((Item) dictionaryMap);
    }

    [LineNumberTable(19)]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public InScopeNamespacesFn()
      : base()
    {
    }
  }
}
