/*
 * Exposes the index of a named key as a map that is limited to a range of string keys. The key
 * name is resolved as a QName or EQName against the retained static context and looked up in the
 * package's key manager. A key that is missing, or that is not a codepoint-collated range key with
 * string-typed values, raises an XPathException. Otherwise the index for the tree containing the
 * given node is built or fetched, and its underlying sorted map is wrapped, together with the
 * optional minimum and maximum, in a RangeKey view.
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
using net.sf.saxon.trans;
using net.sf.saxon.type;
using net.sf.saxon.value;
using System;
using System.Runtime.CompilerServices;

namespace com.weldelia.functions.extfn
{
  public class KeyMap : SystemFunction
  {
    [LineNumberTable(new byte[] {5, 122, 159, 16, 104, 159, 16, 127, 4, 108, 119, 103, 159, 16, 101})]
    [MethodImpl(MethodImplOptions.NoInlining)]
    [Throws(new string[] {"net.sf.saxon.trans.XPathException"})]
    private static void checkKeyDefinition(TypeHierarchy th, KeyDefinitionSet kd, string name)
    {
      // A key with no collation name passes this test; only an explicit collation other than the
      // codepoint collation is rejected.
      if (!object.ReferenceEquals((object) kd.getCollationName(), (object) null) && !java.lang.String.instancehelper_equals(kd.getCollationName(), (object) "http://www.w3.org/2005/xpath-functions/collation/codepoint"))
        throw new XPathException("Key definition " + name + " does not use codepoint collation");
      if (!kd.isRangeKey())
        throw new XPathException("Key definition " + name + " is not defined as a range key");
      // Every definition in the set is checked, so a single non-string use expression rejects the
      // whole key. For example, xs:token passes as a subtype of xs:string, while an xs:integer key
      // fails.
      Iterator iterator = kd.getKeyDefinitions().iterator();
      while (iterator.hasNext())
      {
        ItemType itemType = ((KeyDefinition) iterator.next()).getUse().getItemType();
        if ((object) itemType != (object) BuiltInAtomicType.UNTYPED_ATOMIC && (object) itemType != (object) BuiltInAtomicType.STRING && !th.isSubType(itemType, (ItemType) BuiltInAtomicType.STRING))
          throw new XPathException("Key definition " + name + " has non-string key values");
      }
    }

    [LineNumberTable(new byte[] {159, 172, 110, 110, 110, 110, 141, 104, 101, 37, 191, 6, 114, 107, 100, 159, 21, 111, 110, 110, 114, 102, 49})]
    [MethodImpl(MethodImplOptions.NoInlining)]
    [Throws(new string[] {"net.sf.saxon.trans.XPathException"})]
    public virtual MapItem call(XPathContext context, Sequence[] arguments)
    {
      StringValue keyName = (StringValue) arguments[0].head();
      NodeInfo node = (NodeInfo) arguments[1].head();
      StringValue minArgument = (StringValue) arguments[2].head();
      StringValue maxArgument = (StringValue) arguments[3].head();
      TypeHierarchy typeHierarchy = context.getConfiguration().getTypeHierarchy();
      string name = keyName.getStringValue();
      bool lax = false;
      bool allowEQName = true;
      NamespaceResolver retainedStaticContext = this.getRetainedStaticContext();
      StructuredQName lexicalQname = StructuredQName.fromLexicalQName(CharSequence.Cast(name), lax, allowEQName, retainedStaticContext);
      // The key manager is fetched again from the retained static context, the same context used
      // above to resolve the name.
      KeyManager keyManager = this.getRetainedStaticContext().getPackageData().getKeyManager();
      KeyDefinitionSet keyDefinitionSet = keyManager.getKeyDefinitionSet(lexicalQname);
      // The error message quotes the name as the caller wrote it, not in its resolved form.
      if (object.ReferenceEquals((object) keyDefinitionSet, (object) null))
        throw new XPathException("Key definition " + keyName.getStringValue() + " not found");
      KeyMap.checkKeyDefinition(typeHierarchy, keyDefinitionSet, keyName.getStringValue());
      // An empty third or fourth argument reaches RangeKey as null for that bound.
      string min = object.ReferenceEquals((object) minArgument, (object) null) ? (string) null : minArgument.getStringValue();
      string max = object.ReferenceEquals((object) maxArgument, (object) null) ? (string) null : maxArgument.getStringValue();
      // The index belongs to the whole tree that contains the node, not to the node's own subtree.
      KeyIndex keyIndex = keyManager.obtainIndex(keyDefinitionSet, node.getTreeInfo(), context);
      // The index's underlying map is cast to TreeMap, so RangeKey receives a sorted map over
      // which the bounds can be applied.
      return (MapItem) new RangeKey(min, max, (TreeMap) keyIndex.getUnderlyingMap());
    }

    [LineNumberTable(26)]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public KeyMap()
      : base()
    {
    }
  }
}
