/*
 * Holds the selector XPath of an identity constraint, storing the expression text through
 * setXPath; no further state is added.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace com.weldelia.ee.schema
{
public class IdentitySelector : FieldOrSelector
{

  [LineNumberTable(new byte[] { 159, 160, 104, 105 })]
  [Throws(new string[] { "net.sf.saxon.type.SchemaException" })]
  [MethodImpl(MethodImplOptions.NoInlining)]
  public IdentitySelector(string xpath)
  {
    setXPath(xpath);
  }
}
}
