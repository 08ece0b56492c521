/*
 * Wraps an already built expression together with a GeneratedCode object so that the wrapper can
 * stand in for it in the expression tree. Run-time evaluation through process, iterate,
 * evaluateItem and effectiveBooleanValue goes to the generated code. Static questions such as
 * type, cardinality, dependencies, properties, export, copying and update checks are passed to the
 * original expression, reached through getInterpretedExpression. An XPathException raised by the
 * generated code is given the original's location before it is rethrown.
 */
using System;

namespace com.weldelia.ee.bytecode
{
	
	public class CompiledExpression : net.sf.saxon.expr.Expression
	{
		/// <summary>
		/// Returns the expression the wrapper was built from; every delegating method below reaches
		/// it through this call rather than through the field.
		/// </summary>
		public override net.sf.saxon.expr.Expression getInterpretedExpression()
		{
			return original;
		}
		
		/// <summary>
		/// Only the four evaluation methods call into this object; equals and computeHashCode also
		/// read it.
		/// </summary>
		private GeneratedCode byteCode;
		
		private net.sf.saxon.expr.Expression original;
		
		/// <summary>
		/// Only stored and returned in this class; it stays null until setClassName is called.
		/// </summary>
		private System.String className;
		
		public CompiledExpression(net.sf.saxon.expr.Expression original, GeneratedCode byteCode)
		{
			this.original = original;
			this.byteCode = byteCode;
			// Reads from original at once, so a null original fails here with a
			// NullReferenceException rather than later.
			setRetainedStaticContext(original.getRetainedStaticContext());
		}
		
		public virtual GeneratedCode getGeneratedCode()
		{
			return byteCode;
		}
		
		public virtual void  setClassName(System.String cname)
		{
			className = cname;
		}
		
		public virtual System.String getClassName()
		{
			return className;
		}
		
		public override System.String getExpressionName()
		{
			return getInterpretedExpression().getExpressionName();
		}
		
		public override int getImplementationMethod()
		{
			return getInterpretedExpression().getImplementationMethod();
		}
		
		public override int getCardinality()
		{
			return getInterpretedExpression().getCardinality();
		}
		
		public override net.sf.saxon.type.ItemType getItemType()
		{
			return getInterpretedExpression().getItemType();
		}
		
		public override int getDependencies()
		{
			return getInterpretedExpression().getDependencies();
		}
		
		/// <summary>
		/// Push-mode evaluation; of the four evaluation paths, only this one also attaches the
		/// dynamic context to a failure.
		/// </summary>
		public override void  process(net.sf.saxon.@event.Outputter output, net.sf.saxon.expr.XPathContext context)
		{
			try
			{
				byteCode.process(output, context);
			}
			catch (net.sf.saxon.trans.XPathException e)
			{
				e.maybeSetContext(context);
				// The location comes from the original expression, because the wrapper itself is
				// never given one in this class.
				e.maybeSetLocation(getInterpretedExpression().getLocation());
				// A bare throw rethrows the same exception object and keeps its stack trace.
				throw;
			}
		}
		
		/// <summary>
		/// Pending updates are evaluated by the original expression; the generated code takes no
		/// part in them.
		/// </summary>
		public override void  evaluatePendingUpdates(net.sf.saxon.expr.XPathContext context, net.sf.saxon.expr.PendingUpdateList pul)
		{
			getInterpretedExpression().evaluatePendingUpdates(context, pul);
		}
		
		public override System.String toString()
		{
			return getInterpretedExpression().toString();
		}
		
		public override void  export(net.sf.saxon.trace.ExpressionPresenter @out)
		{
			getInterpretedExpression().export(@out);
		}
		
		public override void  checkPermittedContents(net.sf.saxon.type.SchemaType parentType, bool whole)
		{
			getInterpretedExpression().checkPermittedContents(parentType, whole);
		}
		
		/// <summary>
		/// Uses the original's getCardinality result instead of working it out again from
		/// subexpressions.
		/// </summary>
		protected internal override int computeCardinality()
		{
			return getInterpretedExpression().getCardinality();
		}
		
		protected internal override int computeSpecialProperties()
		{
			return getInterpretedExpression().getSpecialProperties();
		}
		
		public override int computeDependencies()
		{
			return getInterpretedExpression().getDependencies();
		}
		
		public override int getIntrinsicDependencies()
		{
			return getInterpretedExpression().getIntrinsicDependencies();
		}
		
		public override void  checkForUpdatingSubexpressions()
		{
			getInterpretedExpression().checkForUpdatingSubexpressions();
		}
		
		public override bool isUpdatingExpression()
		{
			return getInterpretedExpression().isUpdatingExpression();
		}
		
		public override bool isVacuousExpression()
		{
			return getInterpretedExpression().isVacuousExpression();
		}
		
		/// <summary>
		/// Returns a copy of the original expression, not a new wrapper, so the copy carries no
		/// generated code and is evaluated by interpretation.
		/// </summary>
		public override net.sf.saxon.expr.Expression copy(net.sf.saxon.expr.parser.RebindingMap rebindings)
		{
			return getInterpretedExpression().copy(rebindings);
		}
		
		public override net.sf.saxon.om.StructuredQName getObjectName()
		{
			return getInterpretedExpression().getObjectName();
		}
		
		/// <summary>
		/// Two wrappers are equal only when their originals are equal by isEqual and their
		/// generated code objects are equal by Java equals.
		/// </summary>
		public override bool equals(System.Object other)
		{
			return other is CompiledExpression && ((CompiledExpression) other).getInterpretedExpression().isEqual(getInterpretedExpression()) && java.lang.Object.instancehelper_equals(((CompiledExpression) other).byteCode, byteCode);
		}
		
		protected internal override int computeHashCode()
		{
			int hashSeed = - 2093280608;
			// Adds the seed to both hashes; int addition here wraps around on overflow instead of
			// throwing.
			return hashSeed + getInterpretedExpression().hashCode() + java.lang.Object.instancehelper_hashCode(byteCode);
		}
		
		public override System.Object getProperty(System.String name)
		{
			return getInterpretedExpression().getProperty(name);
		}
		
		public override java.util.Iterator getProperties()
		{
			return getInterpretedExpression().getProperties();
		}
		
		public override net.sf.saxon.expr.parser.PathMap.PathMapNodeSet addToPathMap(net.sf.saxon.expr.parser.PathMap pathMap, net.sf.saxon.expr.parser.PathMap.PathMapNodeSet pathMapNodeSet)
		{
			return getInterpretedExpression().addToPathMap(pathMap, pathMapNodeSet);
		}
		
		public override bool isSubtreeExpression()
		{
			return getInterpretedExpression().isSubtreeExpression();
		}
		
		/// <summary>
		/// Unlike process, only the location is added to a failure; the context is not attached.
		/// </summary>
		public override net.sf.saxon.om.SequenceIterator iterate(net.sf.saxon.expr.XPathContext context)
		{
			try
			{
				return byteCode.iterate(context);
			}
			catch (net.sf.saxon.trans.XPathException e)
			{
				e.maybeSetLocation(getInterpretedExpression().getLocation());
				throw;
			}
		}
		
		public override net.sf.saxon.om.Item evaluateItem(net.sf.saxon.expr.XPathContext context)
		{
			try
			{
				return byteCode.evaluateItem(context);
			}
			catch (net.sf.saxon.trans.XPathException e)
			{
				e.maybeSetLocation(getInterpretedExpression().getLocation());
				throw;
			}
		}
		
		public override bool effectiveBooleanValue(net.sf.saxon.expr.XPathContext context)
		{
			try
			{
				return byteCode.effectiveBooleanValue(context);
			}
			catch (net.sf.saxon.trans.XPathException e)
			{
				e.maybeSetLocation(getInterpretedExpression().getLocation());
				throw;
			}
		}
	}
}
