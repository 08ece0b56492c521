/*
 * Builds the pending updates for an XQuery Update replace-node expression. typeCheck checks the
 * target operand statically. evaluatePendingUpdates evaluates the target to a single node and
 * rejects namespace, document, parentless and non-mutable targets. For an attribute target it
 * queues a ReplaceAttributeAction that carries an AttributeMap built from the replacement
 * attributes. For any other target it queues a ReplaceNodeAction whose nodes are first copied into
 * a temporary tree made by the parent's builder. No tree changes here: actions are only added to
 * the pending update list, and constructionMode, which copy and export keep, decides whether
 * replacements keep their types.
 */
using com.weldelia.ee.validate;
using ikvm.@lang;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;
using net.sf.saxon;
using net.sf.saxon.expr;
using net.sf.saxon.expr.parser;
using net.sf.saxon.@event;
using net.sf.saxon.om;
using net.sf.saxon.trace;
using net.sf.saxon.trans;
using net.sf.saxon.tree.iter;
using net.sf.saxon.tree.linked;
using net.sf.saxon.type;
using net.sf.saxon.value;
using System;
using System.Runtime.CompilerServices;

namespace com.weldelia.ee.update
{
	public class ReplaceNodeExpression : BasicUpdatingExpression
	{
		/// <summary>
		/// getTargetExp and setTargetExp read and write through this Operand, so typeCheck can swap
		/// in a checked expression while operands() still reports the same Operand.
		/// </summary>
		private Operand targetOp;

		private Operand replacementOp;

		/// <summary>
		/// copy and export carry this value unchanged. In evaluatePendingUpdates, the value 4 or an
		/// untyped parent makes the replacements lose their types.
		/// </summary>
		private int constructionMode;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void akrx()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Expression getTargetExp()
		{
			return targetOp.getChildExpression();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setTargetExp(Expression targetExpression)
		{
			targetOp.setChildExpression(targetExpression);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Expression getReplacementExp()
		{
			return replacementOp.getChildExpression();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setReplacementExp(Expression replacement)
		{
			replacementOp.setChildExpression(replacement);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override Iterable operands()
		{
			// Both operands are reported, target first, so generic tree walks such as
			// typeCheckChildren visit both.
			return operandList(new Operand[2]
			{
				targetOp,
				replacementOp
			});
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override Expression typeCheck(ExpressionVisitor visitor, ContextItemStaticInfo contextInfo)
		{
			// The children are checked first, so the two static checks below run on an already
			// checked target.
			typeCheckChildren(visitor, contextInfo);
			TypeChecker typeChecker = visitor.getConfiguration().getTypeChecker(false);
			// Each static check wraps the target with its own RoleDiagnostic so that a failure
			// reports that check's error code. The second check runs on the expression returned by
			// the first.
			RoleDiagnostic roleDiagnostic = new RoleDiagnostic(10, "replace", 0);
			roleDiagnostic.setErrorCode("XUDY0027");
			setTargetExp(typeChecker.staticTypeCheck(getTargetExp(), SequenceType.aqqk, roleDiagnostic, visitor));
			roleDiagnostic = new RoleDiagnostic(10, "replace", 0);
			roleDiagnostic.setErrorCode("XUTY0008");
			setTargetExp(typeChecker.staticTypeCheck(getTargetExp(), SequenceType.aqqb, roleDiagnostic, visitor));
			// The replacement operand gets no static check here; its items are checked only during
			// evaluation.
			return this;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override Expression copy(RebindingMap rebindings)
		{
			// Both operands are copied with the same rebindings, the construction mode is carried
			// over and the location info is copied onto the new expression.
			ReplaceNodeExpression replaceNodeExpression = new ReplaceNodeExpression(getTargetExp().copy(rebindings), getReplacementExp().copy(rebindings), constructionMode);
			ExpressionTool.copyLocationInfo(this, replaceNodeExpression);
			return replaceNodeExpression;
		}

		[LineNumberTable(new byte[]
		{
			159, 186, 104, 114, 114, 103
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ReplaceNodeExpression(Expression target, Expression replacement, int constructionMode)
		{
			targetOp = new Operand(this, target, OperandRole.alve);
			replacementOp = new Operand(this, replacement, OperandRole.alvk);
			this.constructionMode = constructionMode;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			100,
			109,
			127,
			11,
			108,
			108,
			103
		})]
		[Throws(new string[]
		{
			"net.sf.saxon.trans.XPathException"
		})]
		public override void export(ExpressionPresenter @out)
		{
			@out.startElement("replaceNodes", this);
			// The mode is written as its decimal string; for example, 4 becomes "4".
			@out.emitAttribute("constructionMode", new StringBuilder().append(constructionMode).append("").toString());
			getTargetExp().export(@out);
			getReplacementExp().export(@out);
			@out.endElement();
		}

		[LineNumberTable(new byte[]
		{
			118,
			102,
			114,
			99,
			112,
			108,
			135,
			103,
			101,
			145,
			109,
			136,
			101,
			145,
			109,
			136,
			104,
			100,
			145,
			109,
			136,
			105,
			145,
			109,
			136,
			103,
			110,
			135,
			111,
			126,
			100,
			177,
			109,
			168,
			137,
			99,
			124,
			137,
			110,
			127,
			16,
			138,
			105,
			202,
			159,
			60,
			133,
			127,
			0,
			104,
			141,
			133,
			142,
			108,
			120,
			177,
			109,
			136,
			171,
			139,
			115,
			104,
			255,
			2,
			69,
			229,
			60,
			98,
			109,
			104,
			232,
			69,
			110,
			104,
			147,
			105,
			104,
			114,
			137,
			132,
			124,
			174,
			124,
			137,
			103,
			136,
			122,
			105,
			115,
			130,
			103,
			135,
			105,
			106,
			105,
			105,
			105,
			105,
			51,
			200,
			111,
			104,
			255,
			2,
			69,
			226,
			60,
			98,
			109,
			104,
			200
		})]
		[Throws(new string[]
		{
			"net.sf.saxon.trans.XPathException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void evaluatePendingUpdates(XPathContext context, PendingUpdateList pul)
		{
			// Collects the non-attribute replacement items; it is filled only on the non-attribute
			// branch.
			ArrayList arrayList = new ArrayList();

			// An empty target yields null here, which is reported as XUDY0027.
			NodeInfo nodeInfo = (NodeInfo)getTargetExp().evaluateItem(context);
			if (nodeInfo == null)
			{
				XPathException ex = new XPathException("Target of replace expression must not be empty", "XUDY0027");
				ex.setLocation(getLocation());
				throw ex;
			}
			switch (nodeInfo.getNodeKind())
			{
			case 13:
				XPathException ex4 = new XPathException("Target of replace expression must not be a namespace node", "XUTY0008");
				ex4.setLocation(getLocation());
				throw ex4;
			case 9:
				XPathException ex3 = new XPathException("Target of replace expression must not be a document node", "XUTY0008");
				ex3.setLocation(getLocation());
				throw ex3;
			default:
			{
				// The parent supplies the builder for new nodes and the owner for
				// ReplaceAttributeAction. A missing parent fails with XUDY0009, and a parent that
				// is not MutableNodeInfo fails with SXUP0081.
				NodeInfo parent = nodeInfo.getParent();
				if (parent == null)
				{
					XPathException ex2 = new XPathException("Target node of replace expression has no parent", "XUDY0009");
					ex2.setLocation(getLocation());
					throw ex2;
				}
				if (!(parent is MutableNodeInfo))
				{
					XPathException ex = new XPathException("Target node of replace expression is not updateable", "SXUP0081");
					ex.setLocation(getLocation());
					throw ex;
				}
				// Every replacement item for an attribute target must be an attribute node, else
				// XUTY0011. put returns the map to use next, so the result is reassigned on each
				// pass.
				if (nodeInfo.getNodeKind() == 2)
				{
					SequenceIterator sequenceIterator = getReplacementExp().iterate(context);
					object attributes = EmptyAttributeMap.getInstance();
					Item item;
					while ((item = sequenceIterator.next()) != null)
					{
						bool num = item is NodeInfo && ((NodeInfo)item).getNodeKind() == 2;
						if (!num)
						{
							XPathException ex = new XPathException("The replacement nodes for an attribute must all be attributes", "XUTY0011");
							ex.setLocation(getLocation());
							throw ex;
						}
						NodeInfo nodeInfo2 = (NodeInfo)item;
						// The flags stay zero unless the attribute's type is kept below.
						int num2 = 0;
						SimpleType simpleType;
						// Types are kept only when the mode is not 4 and the parent is typed. In
						// that case ID attributes, including xml:id, get 0x800 and IDREF
						// attributes get 0x1000. Example: an untyped parent gives type aqbn and
						// flags 0, whatever the attribute's own type.
						if (constructionMode != 4 && !Untyped.getInstance().equals(parent.getSchemaType()))
						{
							simpleType = (SimpleType)nodeInfo2.getSchemaType();
							if (nodeInfo2.isId() || (string.Equals(nodeInfo2.getLocalPart(), "id") && string.Equals(nodeInfo2.getURI(), "http://www.w3.org/XML/1998/namespace")))
							{
								num2 |= 0x800;
							}
							if (nodeInfo2.isIdref())
							{
								num2 |= 0x1000;
							}
						}
						else
						{
							simpleType = BuiltInAtomicType.aqbn;
						}
						// Each attribute is rebuilt from its name, string value and chosen type
						// with no location; the replacement node itself is not put in the map.
						attributes = ((AttributeMap)attributes).put(new AttributeInfo(NameOfNode.makeName(nodeInfo2), simpleType, nodeInfo2.getStringValue(), Loc.NONE, num2));
					}
					// One action takes the whole map for the target attribute, so an empty
					// replacement sequence yields an empty map.
					ReplaceAttributeAction replaceAttributeAction = new ReplaceAttributeAction((NodeInfo)parent, nodeInfo, (AttributeMap)attributes);
					replaceAttributeAction.setOriginator(this);
					((PendingUpdateListImpl)pul).add(replaceAttributeAction);
				}
				else
				{
					SequenceIterator sequenceIterator = getReplacementExp().iterate(context);
					Item item;
					while ((item = sequenceIterator.next()) != null)
					{
						// Attribute items are rejected with XUTY0010; all other items, atomic
						// values included, are kept for building.
						if (item is NodeInfo && ((NodeInfo)item).getNodeKind() == 2)
						{
							XPathException ex = new XPathException("An attribute node cannot replace a node that is not itself an attribute", "XUTY0010");
							ex.setLocation(getLocation());
							throw ex;
						}
						arrayList.add(item);
					}
					// An empty replacement skips tree building and queues an action with an empty
					// node array.
					if (arrayList.isEmpty())
					{
						try
						{
							ReplaceNodeAction replaceNodeAction = new ReplaceNodeAction(new NodeImpl[0], (MutableNodeInfo)nodeInfo);
							replaceNodeAction.setOriginator(this);
							((PendingUpdateListImpl)pul).add(replaceNodeAction);
						}
						catch (XPathException ex)
						{
							// Errors raised while building the action get this expression's
							// location and the dynamic context only if they lack them, and are
							// then rethrown.
							ex.maybeSetLocation(getLocation());
							ex.maybeSetContext(context);
							throw;
						}
						return;
					}
					// The replacements are copied into a new tree from the parent's own builder,
					// so the resulting nodes are of the mutable kind the action takes. Line
					// numbering follows the configuration.
					Builder builder = ((MutableNodeInfo)parent).newBuilder();
					Controller controller = context.getController();
					builder.setLineNumbering(controller.getConfiguration().isLineNumbering());
					PipelineConfiguration pipelineConfiguration = controller.makePipelineConfiguration();
					pipelineConfiguration.setXPathContext(context);
					pipelineConfiguration.setHostLanguage(getPackageData().getHostLanguage());
					builder.setPipelineConfiguration(pipelineConfiguration);
					object obj = builder;
					// With mode 4 or an untyped parent, a SkipValidator wraps the builder;
					// otherwise the builder receives the events directly.
					if (constructionMode == 4 || Untyped.getInstance().equals(parent.getSchemaType()))
					{
						obj = new SkipValidator((Builder)obj);
					}
					TreeReceiver treeReceiver = new TreeReceiver((Receiver)obj);
					treeReceiver.setPipelineConfiguration(pipelineConfiguration);
					treeReceiver.open();
					// All items are appended in order inside one document, so adjacent atomic
					// values and nodes end up together in one temporary tree.
					treeReceiver.startDocument(0);
					Iterator iterator = arrayList.iterator();
					while (iterator.hasNext())
					{
						object current = iterator.next();
						Item item2 = (Item)current;
						treeReceiver.append(item2, Loc.NONE, 524288);
					}
					treeReceiver.endDocument();
					treeReceiver.close();
					NodeInfo currentRoot = builder.getCurrentRoot();
					// The temporary root's nodes on axis 3 are gathered into a SequenceExtent to
					// get a count, then copied into the NodeInfo array that ReplaceNodeAction
					// takes.
					AxisIterator axisIterator = currentRoot.iterateAxis(3);
					object obj2 = new SequenceExtent(axisIterator);
					int length = ((SequenceExtent)obj2).getLength();
					NodeInfo[] array = new NodeInfo[length];
					int num3 = 0;
					while (num3 < length)
					{
						array[num3] = (NodeInfo)((SequenceExtent)obj2).itemAt(num3);
						num3++;
					}
					try
					{
						ReplaceNodeAction replaceNodeAction = new ReplaceNodeAction(array, (MutableNodeInfo)nodeInfo);
						replaceNodeAction.setOriginator(this);
						((PendingUpdateListImpl)pul).add(replaceNodeAction);
					}
					catch (XPathException ex)
					{
						ex.maybeSetLocation(getLocation());
						ex.maybeSetContext(context);
						throw;
					}
				}
				break;
			}
			}
		}

		public override string getExpressionName()
		{
			return "replaceNode";
		}

		[HideFromJava]
		static ReplaceNodeExpression()
		{
			BasicUpdatingExpression.akrq();
		}
	}
}
