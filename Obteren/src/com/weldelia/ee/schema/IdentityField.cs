/*
 * Holds one field XPath of an identity constraint together with facts learned during type
 * checking: the built-in atomic base type of the selected value and whether that value is a list.
 * Both are set in a single call and read back when the schema is serialized. An ascending flag is
 * also stored.
 */
using System.Runtime.CompilerServices;
using net.sf.saxon.expr.parser;
using net.sf.saxon.type;
using IKVM.Attributes;

namespace com.weldelia.ee.schema
{
public class IdentityField : FieldOrSelector
{
  /// <summary>
  /// Stays null unless type checking finds an atomic type; serialization writes a type attribute
  /// only when it is non-null.
  /// </summary>
  private BuiltInAtomicType builtInBaseType;
  private bool listValued;
  private bool ascending;

  [LineNumberTable(new byte[] { 11, 110, 103, 106 })]
  [Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
  [MethodImpl(MethodImplOptions.NoInlining)]
  public virtual int getCardinality(ExpressionVisitor visitor, ContextItemStaticInfo contextItemType)
  {
    // The stored expression is replaced by its simplified, type-checked and optimised form, so
    // this call changes the field as well as returning a value.
    selectExpression = selectExpression.simplify().typeCheck(visitor, contextItemType).optimize(visitor, contextItemType);
    return selectExpression.getCardinality();
  }
  
  public virtual void setBuiltInBaseType(BuiltInAtomicType builtInBaseType, bool listValued)
  {
    this.builtInBaseType = builtInBaseType;
    this.listValued = listValued;
  }

  public virtual BuiltInAtomicType getBuiltInBaseType()
  {
    return builtInBaseType;
  }

  public virtual bool isListValued()
  {
    return listValued;
  }

  [LineNumberTable(new byte[] { 159, 166, 104, 105 })]
  [MethodImpl(MethodImplOptions.NoInlining)]
  public IdentityField(string xpath)
  {
    setXPath(xpath);
  }
  
  public virtual void setAscending(bool upwards)
  {
    ascending = upwards;
  }
  
  public virtual bool isAscending()
  {
    return ascending;
  }
}
}
