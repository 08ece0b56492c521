/*
 * Implements a "for member" expression that binds a variable to each member of an array in turn
 * and evaluates a return action once per member, concatenating the results. The sequence operand
 * is statically checked against an array item type in typeCheck, so each evaluation path can cast
 * its result straight to ArrayItem. All three evaluation paths (lazy iterate, push-mode process
 * and evaluatePendingUpdates) work the same way: they write each member into the expression's
 * local variable slot in the XPathContext and then run the action, which reads the variable from
 * that slot. Most static properties are delegated to the action.
 */
using System.Runtime.CompilerServices;
using com.weldelia.parser;
using net.sf.saxon;
using net.sf.saxon.@event;
using net.sf.saxon.expr;
using net.sf.saxon.expr.parser;
using net.sf.saxon.functions;
using net.sf.saxon.lib;
using net.sf.saxon.ma.arrays;
using net.sf.saxon.om;
using net.sf.saxon.pattern;
using net.sf.saxon.trace;
using net.sf.saxon.type;
using net.sf.saxon.value;
using IKVM.Attributes;

namespace com.weldelia.expr
{
	public class ForMemberExpression : Assignation
	{
		[LineNumberTable(new byte[]
		{
			159,
			174,
			104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ForMemberExpression()
		{
		}

		[Modifiers(Modifiers.Private | Modifiers.Synthetic)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"net.sf.saxon.trans.XPathException"
		})]
		[LineNumberTable(new byte[]
		{
			109,
			116,
			104
		})]
		private SequenceIterator lambda_0(ArrayItem array, XPathContext context, int slot, Item item)
		{
			// Keys come from the zero-based RangeIterator built in iterate, so for a three-member
			// array the keys are 0, 1 and 2, and each is used directly as the array index.
			IntegerValue key = (IntegerValue)item;
			GroundedValue value_ = array.get((int)key.longValue());
			// The member must be stored before the action's iterator is created, because the
			// action reads the range variable from this slot; the iterator is built from whatever
			// value the slot holds at this point.
			context.setLocalVariable(slot, value_);
			return getAction().iterate(context);
		}

		public override string getExpressionName()
		{
			return "forMember";
		}

		[LineNumberTable(new byte[]
		{
			9,
			109,
			110,
			109,
			44,
			166,
			135,
			109,
			137,
			109
		})]
		[Throws(new string[]
		{
			"net.sf.saxon.trans.XPathException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override Expression typeCheck(ExpressionVisitor visitor, ContextItemStaticInfo contextInfo)
		{
			ExpressionVisitor visitor2 = visitor;
			ContextItemStaticInfo contextInfo2 = contextInfo;
			// The operand is type-checked first so that the static type check below works on the
			// checked sequence expression.
			getSequenceOp().typeCheck(visitor2, contextInfo2);
			// The role gives the error message its wording ("'in' clause of for-member") if the
			// array type check fails.
			RoleDiagnostic role = new RoleDiagnostic(20, "'in' clause of for-member", 0);
			Configuration config = visitor.getConfiguration();
			Expression checkedSequence = 
			       config.getTypeChecker(false).
			       staticTypeCheck(
			                getSequence(),
			                net.sf.saxon.ma.arrays.ArrayItemType.velnefen, role, visitor);
			setSequence(checkedSequence);
			// An action that is the empty-sequence literal yields nothing for any member, so the
			// whole expression is replaced by that literal and the action check is skipped.
			if (Literal.isEmptySequence(getAction()))
			{
				return getAction();
			}
			getActionOp().typeCheck(visitor2, contextInfo2);
			return this;
		}

		[LineNumberTable(89)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override IntegerValue[] getIntegerBounds()
		{
			// The bounds come from the action alone, since every result item is produced by the
			// action.
			return getAction().getIntegerBounds();
		}

		[LineNumberTable(new byte[]
		{
			52,
			102,
			103,
			108,
			108,
			146,
			109,
			103,
			108,
			108,
			104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override Expression copy(RebindingMap rebindings)
		{
			ForMemberExpression forMemberExpression2 = new ForMemberExpression();
			ExpressionTool.copyLocationInfo(this, forMemberExpression2);
			forMemberExpression2.setRequiredType(requiredType);
			forMemberExpression2.setVariableQName(variableName);
			forMemberExpression2.setSequence(getSequence().copy(rebindings));
			Expression action2 = getAction().copy(rebindings);
			forMemberExpression2.setAction(action2);
			forMemberExpression2.variableName = variableName;
			forMemberExpression2.slotNumber = slotNumber;
			// Variable references inside the copied action still point at this expression; they
			// are redirected to the copy so that they read the copy's slot.
			ExpressionTool.rebindVariableReferences(action2, this, forMemberExpression2);
			return forMemberExpression2;
		}

		[LineNumberTable(123)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool isVacuousExpression()
		{
			// The expression is vacuous exactly when its action is, because it adds no items of
			// its own.
			return getAction().isVacuousExpression();
		}

		public override int getImplementationMethod()
		{
			return 6;
		}

		[LineNumberTable(new byte[]
		{
			95,
			111
		})]
		[Throws(new string[]
		{
			"net.sf.saxon.trans.XPathException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void checkPermittedContents(SchemaType parentType, bool whole)
		{
			// The action's output is repeated once per member, so a single action result is never
			// the whole content; false is passed for that reason, whatever the caller supplied.
			getAction().checkPermittedContents(parentType, false);
		}

		[LineNumberTable(new byte[]
		{
			104,
			103,
			114,
			103,
			108
		})]
		[Throws(new string[]
		{
			"net.sf.saxon.trans.XPathException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override SequenceIterator iterate(XPathContext context)
		{
			int localSlotNumber = getLocalSlotNumber();
			// The cast depends on the array type check in typeCheck.
			ArrayItem value_ = (ArrayItem)getSequence().evaluateItem(context);
			int len = value_.arrayLength();
			// Both bounds are inclusive, so for a length of 4 the range is 0 to 3, one index per
			// member.
			RangeIterator loop = new RangeIterator(0L, len - 1);
			// The mapping function holds this same context and slot, so each index is turned into
			// an action iterator only when the MappingIterator reaches it.
			return new MappingIterator(loop, new MemberMappingFunction(this, value_, context, localSlotNumber));
		}

		[LineNumberTable(new byte[]
		{
			121,
			103,
			114,
			127,
			1,
			104,
			109,
			98
		})]
		[Throws(new string[]
		{
			"net.sf.saxon.trans.XPathException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void process(Outputter output, XPathContext context)
		{
			int slotNum = getLocalSlotNumber();
			ArrayItem value_ = (ArrayItem)getSequence().evaluateItem(context);
			// Unlike iterate, members are visited directly rather than by index, and the action
			// writes to the output immediately after each slot assignment.
			java.util.Iterator enumerator = value_.members().iterator();
			while (enumerator.hasNext())
			{
				GroundedValue member = (GroundedValue)enumerator.next();
				context.setLocalVariable(slotNum, member);
				getAction().process(output, context);
			}
		}

		[LineNumberTable(new byte[]
		{
			160,
			75,
			103,
			114,
			127,
			1,
			104,
			109,
			98
		})]
		[Throws(new string[]
		{
			"net.sf.saxon.trans.XPathException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void evaluatePendingUpdates(XPathContext context, PendingUpdateList pul)
		{
			int slotNum = getLocalSlotNumber();
			ArrayItem value_ = (ArrayItem)getSequence().evaluateItem(context);
			java.util.Iterator enumerator = value_.members().iterator();
			while (enumerator.hasNext())
			{
				GroundedValue member = (GroundedValue)enumerator.next();
				context.setLocalVariable(slotNum, member);
				// Each member's updates are added to the same pending update list, in member
				// order.
				getAction().evaluatePendingUpdates(context, pul);
			}
		}

		[LineNumberTable(206)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override ItemType getItemType()
		{
			return getAction().getItemType();
		}

		[LineNumberTable(218)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override UType getStaticUType(UType contextItemType)
		{
			return getAction().getStaticUType(contextItemType);
		}

		protected internal override int computeCardinality()
		{
			// Zero or more is declared whatever the action's cardinality, since the array may hold
			// any number of members.
			return StaticProperty.ALLOWS_ZERO_OR_MORE;
		}

		[LineNumberTable(new byte[]
		{
			160,
			124,
			127,
			6,
			127,
			10,
			31,
			6
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			java.lang.StringBuilder sb = new java.lang.StringBuilder();
			sb.append("for member $");
			sb.append(getVariableEQName());
			sb.append(" in ");
			// "(...)" stands in for an operand that has not been set yet, so an expression that is
			// only partly built can still be printed.
			sb.append((getSequence()==null ? "(...)" : getSequence().toString()));
			sb.append(" return ");
			// The action is parenthesized so the printed return clause cannot run into text that
			// follows it.
			sb.append((getAction()==null ? "(...)" : ExpressionTool.parenthesize(getAction())));
			return sb.toString();
		}

		[LineNumberTable(new byte[]
		{
			160,
			131,
			127,
			11,
			127,
			10,
			31,
			6
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toShortString()
		{
			java.lang.StringBuilder sb = new java.lang.StringBuilder();
			sb.append("for member $");
			// Unlike toString, this uses the display name rather than the full EQName.
			sb.append(getVariableQName().getDisplayName());
			sb.append(" in ");
			sb.append((getSequence()==null ? "(...)" : getSequence().toShortString()));
			sb.append(" return ");
			sb.append((getAction()==null ? "(...)" : getAction().toShortString()));
			return sb.toString();
		}

		[LineNumberTable(new byte[]
		{
			160,
			142,
			109,
			113,
			127,
			11,
			107,
			108,
			107,
			108,
			103
		})]
		[Throws(new string[]
		{
			"net.sf.saxon.trans.XPathException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void export(ExpressionPresenter @out)
		{
			@out.startElement("forMember", this);
			@out.emitAttribute("var", getVariableQName());
			// The slot number is written so that the exported form keeps the variable's storage
			// location.
			@out.emitAttribute("slot", "" + getLocalSlotNumber());
			@out.setChildRole("in");
			getSequence().export(@out);
			@out.setChildRole("return");
			getAction().export(@out);
			@out.endElement();
		}

		public override string getStreamerName()
		{
			return "ForMemberExpression";
		}

		/// <summary>
		/// Holds the array, context and slot captured when iterate was called, and maps each index
		/// to the action's iterator for that member by calling lambda_0.
		/// </summary>
		private sealed class MemberMappingFunction : MappingFunction
		{
			private readonly ForMemberExpression expression;

			private readonly ArrayItem array;

			private readonly XPathContext context;

			private readonly int slot;

			internal MemberMappingFunction(ForMemberExpression expression, ArrayItem array, XPathContext context, int slot)
			{
				this.expression = expression;
				this.array = array;
				this.context = context;
				this.slot = slot;
			}

			public SequenceIterator map(Item item)
			{
				return expression.lambda_0(array, context, slot, item);
			}
		}
	}
}
