/*
 * Builds and runs a delete updating expression whose single operand holds the target expression.
 * typeCheck checks the target statically against a sequence of nodes, reporting failures with
 * XUTY0007. At run time, evaluatePendingUpdates walks the target's items and adds one DeleteAction
 * per node to the pending update list. Nodes that are not mutable raise SXUP0081, and nodes
 * without a parent are skipped. copy and export both recurse into the target.
 */
using IKVM.Attributes;
using IKVM.Runtime;

#pragma warning disable 109


namespace com.weldelia.ee.update
{
	///
	/// <para>Delete node expression: deletes a set of (non-root) nodes</para>
	/// 
	public class DeleteExpression : BasicUpdatingExpression
	{
		/// <summary>
		/// The target is reached only through this operand, so the getters, the setter and
		/// operands() all see the same child expression.
		/// </summary>
		private net.sf.saxon.expr.Operand operand;

		public DeleteExpression(net.sf.saxon.expr.Expression target)
		{
			operand = new net.sf.saxon.expr.Operand(this, target, net.sf.saxon.expr.OperandRole.SAME_FOCUS_ACTION);
		}

		public virtual global::net.sf.saxon.expr.Expression getTargetExp()
		{
			return operand.getChildExpression();
		}

		public virtual void setTargetExp(net.sf.saxon.expr.Expression targetExp)
		{
			operand.setChildExpression(targetExp);
		}

		public override java.lang.Iterable operands()
		{
			return operandList(new net.sf.saxon.expr.Operand[1] { operand });
		}

		public override net.sf.saxon.expr.Expression typeCheck(net.sf.saxon.expr.parser.ExpressionVisitor visitor, net.sf.saxon.expr.parser.ContextItemStaticInfo contextInfo)
		{
			// Children are checked first so that the static check below works on their already
			// type-checked form.
			typeCheckChildren(visitor, contextInfo);
			net.sf.saxon.expr.parser.RoleDiagnostic role = new net.sf.saxon.expr.parser.RoleDiagnostic(10, "delete", 0);
			role.setErrorCode("XUTY0007");
			// The checked result replaces the target, because the type checker may return a
			// different expression from the one it was given.
			setTargetExp(visitor.getConfiguration().getTypeChecker(false).staticTypeCheck(getTargetExp(), net.sf.saxon.value.SequenceType.NODE_SEQUENCE, role, visitor));
			return this;
		}

		public override net.sf.saxon.expr.Expression copy(net.sf.saxon.expr.parser.RebindingMap rebindings)
		{
			// The copy gets a deep copy of the target under the same rebindings, plus this
			// expression's location.
			DeleteExpression expression = new DeleteExpression(getTargetExp().copy(rebindings));
			net.sf.saxon.expr.parser.ExpressionTool.copyLocationInfo(this, expression);
			return expression;
		}

		public override void export(net.sf.saxon.trace.ExpressionPresenter @out)
		{
			@out.startElement("delete", this);
			getTargetExp().export(@out);
			@out.endElement();
		}

		public override void evaluatePendingUpdates(net.sf.saxon.expr.XPathContext context, net.sf.saxon.expr.PendingUpdateList pul)
		{
			net.sf.saxon.om.SequenceIterator iterator = getTargetExp().iterate(context);
			net.sf.saxon.om.NodeInfo node;
			// The loop ends when next() returns null, so an empty target adds no actions.
			while ((node = (net.sf.saxon.om.NodeInfo)iterator.next()) != null)
			{
				if (!(node is net.sf.saxon.om.MutableNodeInfo))
				{
					net.sf.saxon.trans.XPathException err = new net.sf.saxon.trans.XPathException("Node to be deleted is not an updateable node", "SXUP0081");
					err.setLocation(getLocation());
					throw err;
				}
				// A parentless node is skipped without an error and produces no action.
				if (node.getParent() == null)
				{
					continue;
				}
				try
				{
					DeleteAction action = new DeleteAction(node);
					action.setOriginator(this);
					((PendingUpdateListImpl)pul).add(action);
				}
				catch (net.sf.saxon.trans.XPathException e)
				{
					// Location and context are filled in only if missing, and then the same
					// exception is rethrown.
					e.maybeSetLocation(getLocation());
					e.maybeSetContext(context);
					throw;
				}
			}
		}

		public override string getExpressionName()
		{
			return "delete";
		}
	}
}
