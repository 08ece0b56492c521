using IKVM.Attributes;
using java.lang;
using net.sf.saxon.@event;
using net.sf.saxon.expr;
using net.sf.saxon.om;
using net.sf.saxon.type;
using System.Runtime.CompilerServices;

namespace com.weldelia.ee.update
{
  /// <summary>Superclass for all updating expressions (XQuery Update 3.0)</summary>
  [SourceFile("BasicUpdatingExpression.java")]
  public abstract class BasicUpdatingExpression : __WorkaroundBaseClass__.com.weldelia.ee.update.BasicUpdatingExpression
  {
    /// <summary>
    /// Empty static method with no body, kept as it stands.
    /// </summary>
    [SpecialName]
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected internal static void akrq()
    {
    }

    /// <summary>Default constructor</summary>
    [LineNumberTable(16)]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public BasicUpdatingExpression()
    {
    }

    /// <summary>This expression is an updating expression</summary>
    public sealed override bool isUpdatingExpression()
    {
      // This override is sealed, so every subclass is always reported as updating. The engine's
      // checks on where updating expressions may appear depend on this answer.
      return true;
    }

    /// <summary>Determine the static cardinality. Default method returns ZERO_OR_MORE</summary>
    protected internal override int computeCardinality()
    {
      // The summary gives this constant as ZERO_OR_MORE. Subclasses that know more about their
      // result can override it.
      return StaticProperty.ALLOWS_ZERO_OR_MORE;
    }

    /// <summary>Determine the data type of the expression</summary>
    /// <returns>
    /// the data type of the expressions, insofar as this is known statically.
    /// The type <code>AnyItemType</code> (not <code>null</code>) should be returned if the
    /// type cannot be predicted.
    /// </returns>
    [LineNumberTable(58)]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override ItemType getItemType()
    {
      // An updating expression returns no items that are used, so no narrower type can be
      // promised.
      return AnyItemType.getInstance();
    }

    /// <summary>
    /// Determine the preferred implementation method for this updating expression.
    /// Normally this is the process method.
    /// </summary>
    public override int getImplementationMethod()
    {
      // The summary gives this code as the process method. The evaluateItem, iterate and process
      // bodies below all throw, so a subclass must override the method it advertises.
      return 64;
    }

    /// <summary>Evaluate the expression as a single item; not supported for updating expressions</summary>
    /// <param name="context">The dynamic context, giving access to the current node,
    /// the current variables, etc.</param>
    /// <returns>never returns normally</returns>
    [LineNumberTable(93)]
    [MethodImpl(MethodImplOptions.NoInlining)]
    [Throws(new string[] {"net.sf.saxon.trans.XPathException"})]
    public override net.sf.saxon.om.Item evaluateItem(XPathContext context)
    {
      string msg = "Cannot evaluate an updating expression";
      // Updating expressions are meant to add to a pending update list, not to produce values.
      // Reaching this method means a caller took the wrong evaluation path.
      throw new UnsupportedOperationException(msg);
    }

    /// <summary>Iterate over the results of the expression; not supported for updating expressions</summary>
    /// <param name="context">The dynamic context, giving access to the current node,
    /// the current variables, etc.</param>
    /// <returns>never returns normally</returns>
    [LineNumberTable(114)]
    [Throws(new string[] {"net.sf.saxon.trans.XPathException"})]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override SequenceIterator iterate(XPathContext context)
    {
      string msg = "Cannot evaluate an updating expression";
      throw new UnsupportedOperationException(msg);
    }

    /// <summary>
    /// Process the instruction, without returning any tail calls.
    /// This default implementation is not supported.
    /// </summary>
    /// <param name="output">for saving pending update actions: should be a PendingUpdateList.</param>
    /// <param name="context">The dynamic context, giving access to the current node,
    /// the current variables, etc.</param>
    [LineNumberTable(126)]
    [MethodImpl(MethodImplOptions.NoInlining)]
    [Throws(new string[] {"net.sf.saxon.trans.XPathException"})]
    public override void process(Outputter output, XPathContext context)
    {
      string msg = "Cannot evaluate an updating expression";
      throw new UnsupportedOperationException(msg);
    }

    [HideFromJava]
    static BasicUpdatingExpression()
    {
      // Runs the base class's static initialisation before this class is used.
      Expression.alqi();
    }
  }
}
