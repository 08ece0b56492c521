/*
 * The key kind of identity constraint, whose string "key" names its serialized element and its
 * category property. typeCheck warns for keys when a field may select no nodes.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace com.weldelia.ee.schema
{
public class Key : IdentityConstraint
{
  
  [LineNumberTable((ushort)8)]
  [MethodImpl(MethodImplOptions.NoInlining)]
  public Key()
  {
  }
  
  public override string getConstraintCategory()
  {
    return "key";
  }
}
}
