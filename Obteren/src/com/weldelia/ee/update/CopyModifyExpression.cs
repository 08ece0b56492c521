using IKVM.Attributes;
using java.lang;
using java.util;
using net.sf.saxon.@event;
using net.sf.saxon.expr;
using net.sf.saxon.expr.parser;
using net.sf.saxon.lib;
using net.sf.saxon.om;
using net.sf.saxon.trace;
using net.sf.saxon.trans;
using net.sf.saxon.type;
using System.Runtime.CompilerServices;

namespace com.weldelia.ee.update
{
  /// <summary>
  /// An copy-modify expression. These expressions are an extension to the XQuery core; they are allowed
  /// in the XQuery Update specification.
  /// </summary>
  [SourceFile("CopyModifyExpression.java")]
  public class CopyModifyExpression : Expression
  {
    /// <summary>
    /// A validation mode constant, such as Validation.STRICT, that is passed to the pending update
    /// list when the updates are applied.
    /// </summary>
    private int validationMode;
    private Operand updateOp;
    private Operand returnOp;
    private Operand copyBindingsOp;

    [SpecialName]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void akrr()
    {
    }

    /// <summary>Construct a CopyModify expression</summary>
    /// <param name="updateExp">the expression used as the value of the copy variables
    /// and as the "modify" part. Evaluating this expression creates a set of standalone
    /// tree copies and executes any updates against them</param>
    /// <param name="returnExp">the expression that is evaluated under the new variable bindings
    /// to produce the result</param>
    /// <param name="validationMode">for example, Validation.STRICT</param>
    [LineNumberTable(new byte[] {159, 178, 104, 114, 114, 114, 103})]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public CopyModifyExpression(Expression updateExp, Expression returnExp, int validationMode)
    {
      // The copy-bindings operand starts out holding the return expression. It is expected to be
      // replaced through setCopyBindings before evaluation, and copy() does that replacement.
      this.updateOp = new Operand((Expression) this, updateExp, OperandRole.alvk);
      this.returnOp = new Operand((Expression) this, returnExp, OperandRole.alvb);
      this.copyBindingsOp = new Operand((Expression) this, returnExp, OperandRole.alvk);
      this.validationMode = validationMode;
    }

    /// <summary>Set the copy bindings expression. This should be a LetExpression that binds a
    /// variable $saxon:copy to an expression of the form copy-of($saxon:source) where the
    /// source variable is local to the copy-modify expression.</summary>
    /// <param name="copyBindings">the copy expression</param>
    [LineNumberTable(new byte[] {28, 110})]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void setCopyBindings(Expression copyBindings)
    {
      this.copyBindingsOp.setChildExpression(copyBindings);
    }

    /// <summary>Get the final expression (the one following the "return" keyword)</summary>
    /// <returns>the final expression</returns>
    [LineNumberTable(58)]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual Expression getReturnExp()
    {
      return this.returnOp.getChildExpression();
    }

    /// <summary>Get the update expression (the one following the modify keyword</summary>
    /// <returns>the update expression</returns>
    [LineNumberTable(50)]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual Expression getUpdateExp()
    {
      return this.updateOp.getChildExpression();
    }

    /// <summary>Get the copy bindings expression</summary>
    /// <returns>the copy bindings expression</returns>
    [LineNumberTable(66)]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual Expression getCopyBindings()
    {
      return this.copyBindingsOp.getChildExpression();
    }

    /// <summary>
    /// Perform the application of updates, and check that only trees created
    /// during the copy phase have been updated
    /// </summary>
    /// <param name="context">the dynamic context</param>
    [LineNumberTable(new byte[] {160, 147, 108, 109, 141, 102, 124, 110, 139, 107, 108, 103, 135})]
    [MethodImpl(MethodImplOptions.NoInlining)]
    [Throws(new string[] {"net.sf.saxon.trans.XPathException"})]
    private void doUpdates(XPathContext context)
    {
      // Each evaluation uses a new pending update list, so updates from different evaluations
      // never mix.
      PendingUpdateList allPendingUpdates = context.getConfiguration().newPendingUpdateList();
      this.getUpdateExp().evaluatePendingUpdates(context, allPendingUpdates);
      // All updates are applied together after the modify clause has been fully evaluated. The
      // ownership check comes only after the apply step, because getAffectedTrees is read from the
      // list once it has been applied.
      allPendingUpdates.apply(context, this.validationMode);
      HashSet hashSet = new HashSet();
      // Re-evaluating the copy bindings collects the nodes they produce. Every tree the updates
      // touched must be one of them, or the copied trees are not the only things changed.
      this.getCopyBindings().iterate(context).forEachOrFail((ItemConsumer) new CopyModifyExpression.NodeCollector(hashSet));
      // containsAll passes when no tree was affected, so an empty modify clause such as () never
      // raises the error.
      if (!hashSet.containsAll((Collection) allPendingUpdates.getAffectedTrees()))
      {
        XPathException xpathException = new XPathException("A node that was not created during the copy phase has been updated during the modify phase");
        xpathException.setErrorCode("XUDY0014");
        xpathException.setLocation(this.getLocation());
        xpathException.setXPathContext(context);
        throw xpathException;
      }
    }

    /// <summary>
    /// Every item that reaches this method is cast to NodeInfo. A copy binding that yields a
    /// non-node item makes the cast fail instead of adding the item.
    /// </summary>
    [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Synthetic)]
    [LineNumberTable(266)]
    [MethodImpl(MethodImplOptions.NoInlining)]
    [Throws(new string[] {"net.sf.saxon.trans.XPathException"})]
    private static void addNode(Set nodes, Item item)
    {
      nodes.add((object) (NodeInfo) item);
    }

    /// <summary>Get the immediate sub-expressions of this expression, with information about the relationship
    /// of each expression to its parent expression.
    /// </summary>
    /// <returns>an iterator containing the sub-expressions of this expression</returns>
    [LineNumberTable(45)]
    [MethodImpl(MethodImplOptions.NoInlining)]
    [Signature("()Ljava/lang/Iterable<Lnet/sf/saxon/expr/Operand;>;")]
    public override Iterable operands()
    {
      // The order of the operands is update, return, copy bindings. Code that walks the operands
      // sees them in this order.
      return this.operandList(new Operand[3]
      {
        this.updateOp,
        this.returnOp,
        this.copyBindingsOp
      });
    }

    /// <summary>Set the update expression</summary>
    /// <param name="updateExp">the update expression</param>
    [LineNumberTable(new byte[] {4, 110})]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void setUpdateExp(Expression updateExp)
    {
      this.updateOp.setChildExpression(updateExp);
    }

    /// <summary>Set the return expression</summary>
    /// <param name="returnExp">the return expression</param>
    [LineNumberTable(new byte[] {12, 110})]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void setReturnExp(Expression returnExp)
    {
      this.returnOp.setChildExpression(returnExp);
    }

    /// <summary>Determine the static cardinality</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable(94)]
    protected internal override int computeCardinality()
    {
      // The modify phase produces no result of its own, so the cardinality and item type come only
      // from the return clause.
      return this.getReturnExp().getCardinality();
    }

    /// <summary>Determine the data type of the items returned by the returnExp</summary>
    /// <returns>the item type of the returnExp</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable(111)]
    public override ItemType getItemType()
    {
      return this.getReturnExp().getItemType();
    }

    /// <summary>Determine whether this is an updating expression as defined in the XQuery update specification</summary>
    /// <returns>true if this is an updating expression</returns>
    public override bool isUpdatingExpression()
    {
      // The expression changes only the copies it makes itself, so it counts as non-updating and
      // may be used where an ordinary value is expected.
      return false;
    }

    public override string getExpressionName()
    {
      return "copy-modify";
    }

    /// <summary>Check the subexpressions to ensure that they all meet the rules for updating expressions</summary>
    [LineNumberTable(new byte[] {96, 109, 181, 109, 181})]
    [MethodImpl(MethodImplOptions.NoInlining)]
    [Throws(new string[] {"net.sf.saxon.trans.XPathException"})]
    public override void checkForUpdatingSubexpressions()
    {
      // Both clauses are checked here. The modify clause must be updating, or () or error(), and
      // the return clause must not be updating. Each rule has its own error code.
      if (ExpressionTool.isNotAllowedInUpdatingContext(this.getUpdateExp()))
      {
        string msg = "Expression in modify clause must be an updating expression (or () or error())";
        string errorCode = "XUST0002";
        throw new XPathException(msg, errorCode);
      }
      else
      {
        if (!this.getReturnExp().isUpdatingExpression())
          return;
        string msg = "Expression in return clause must not be an updating expression";
        string errorCode = "XUST0001";
        throw new XPathException(msg, errorCode);
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable(new byte[] {115, 97, 127, 4, 103, 114})]
    public override Expression copy(RebindingMap rebindings)
    {
      // The constructor makes the copy-bindings operand from the copied return expression, so the
      // real bindings must be copied and set right after. Without that step the copy would collect
      // the wrong nodes for the ownership check.
      CopyModifyExpression copyModifyExpression = new CopyModifyExpression(this.getUpdateExp().copy(rebindings), this.getReturnExp().copy(rebindings), this.validationMode);
      ExpressionTool.copyLocationInfo((Expression) this, (Expression) copyModifyExpression);
      copyModifyExpression.setCopyBindings(this.getCopyBindings().copy(rebindings));
      return (Expression) copyModifyExpression;
    }

    public override int getImplementationMethod()
    {
      // This constant is a different method set from the process-only code used by
      // BasicUpdatingExpression.
      return 7;
    }

    /// <summary>Diagnostic printing</summary>
    /// <param name="out">an ExpressionPresenter</param>
    [LineNumberTable(new byte[] {160, 79, 109, 118, 107, 108, 107, 108, 107, 108, 103})]
    [MethodImpl(MethodImplOptions.NoInlining)]
    [Throws(new string[] {"net.sf.saxon.trans.XPathException"})]
    public override void export(ExpressionPresenter @out)
    {
      @out.startElement("copyModify", (Expression) this);
      @out.emitAttribute("val", Validation.toString(this.validationMode));
      @out.setChildRole("bindings");
      this.getCopyBindings().export(@out);
      @out.setChildRole("modify");
      this.getUpdateExp().export(@out);
      @out.setChildRole("return");
      this.getReturnExp().export(@out);
      @out.endElement();
    }

    /// <summary>
    /// Apply the updates, then iterate over the result of the return expression
    /// </summary>
    /// <param name="context">The dynamic context, giving access to the current node,
    /// the current variables, etc.</param>
    /// <returns>an iterator over the result of the return expression</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    [Throws(new string[] {"net.sf.saxon.trans.XPathException"})]
    [LineNumberTable(new byte[] {160, 107, 103})]
    public override SequenceIterator iterate(XPathContext context)
    {
      // The updates must be applied before the return clause runs, so that the return clause sees
      // the changed copies. The same order is kept in evaluateItem and process.
      this.doUpdates(context);
      return this.getReturnExp().iterate(context);
    }

    /// <summary>Evaluate as an Item</summary>
    [LineNumberTable(new byte[] {160, 129, 103})]
    [MethodImpl(MethodImplOptions.NoInlining)]
    [Throws(new string[] {"net.sf.saxon.trans.XPathException"})]
    public override Item evaluateItem(XPathContext context)
    {
      this.doUpdates(context);
      return this.getReturnExp().evaluateItem(context);
    }

    /// <summary>Process the instruction, without returning any tail calls</summary>
    /// <param name="output">the destination for the result</param>
    /// <param name="context">The dynamic context, giving access to the current node,
    /// the current variables, etc.</param>
    [LineNumberTable(new byte[] {160, 142, 103, 111})]
    [Throws(new string[] {"net.sf.saxon.trans.XPathException"})]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void process(Outputter output, XPathContext context)
    {
      this.doUpdates(context);
      this.getReturnExp().process(output, context);
    }

    [IKVM.Attributes.HideFromJava]
    static CopyModifyExpression()
    {
      Expression.alqi();
    }

    /// <summary>
    /// Puts every item produced by the copy bindings into the shared set used for the check in
    /// doUpdates.
    /// </summary>
    [SpecialName]
    private sealed class NodeCollector : ItemConsumer
    {
      private readonly Set nodes;

      internal NodeCollector(Set set)
      {
        this.nodes = set;
      }

      public void accept(Item item)
      {
        CopyModifyExpression.addNode(this.nodes, item);
      }
    }
  }
}
