/*
 * Rewrites query and stylesheet expression trees during compilation, on top of the base Saxon
 * optimizer. Value and general comparisons become cheaper forms such as count tests, map lookups,
 * constant comparisons and switch tables. Filters over documents become calls on generated key
 * definitions or indexed filters, predicates are split and reordered, user functions are inlined,
 * and xsl:number becomes an accumulator lookup. The class also checks declared streamability of
 * template rules and functions, prepares trees for streaming, and wraps subexpressions as
 * byte-code candidates. Most overrides return their input, or null, when a rewrite does not apply,
 * and most rewrites are gated by isOptionSet flags.
 */
using net.sf.saxon;
using net.sf.saxon.expr;
using net.sf.saxon.expr.accum;
using net.sf.saxon.expr.compat;
using net.sf.saxon.expr.instruct;
using net.sf.saxon.expr.parser;
using net.sf.saxon.expr.sort;
using net.sf.saxon.functions;
using net.sf.saxon.functions.registry;
using net.sf.saxon.lib;
using net.sf.saxon.ma.map;
using net.sf.saxon.om;
using net.sf.saxon.pattern;
using net.sf.saxon.style;
using net.sf.saxon.trans;
using net.sf.saxon.trans.rules;
using net.sf.saxon.type;
using net.sf.saxon.value;

namespace com.weldelia.ee.optim
{
	/// <summary>
	/// Holds no instance state beyond what the base class keeps. The helpers cooperate only through
	/// their arguments and results, plus the static context's KeyManager, which key rewrites share
	/// under a lock.
	/// </summary>
	public class OptimizerEE : net.sf.saxon.expr.parser.Optimizer
	{
		/// <summary>
		/// Fixed once by the static constructor. When false, the explicit checks below throw
		/// AssertionError on a broken assumption; when true they are skipped.
		/// </summary>
		internal static bool assertionsDisabled;

		static OptimizerEE()
		{
			assertionsDisabled = !ikvm.@internal.ClassLiteral<OptimizerEE>.Value.desiredAssertionStatus();
		}

		/// <summary>
		/// Only forwards the configuration to the base optimizer; no other setup is done here.
		/// </summary>
		public OptimizerEE(Configuration config) : base(config)
		{
		}

		/// <summary>
		/// Rewrites a value comparison between a count() call and an atomic literal. When reversed
		/// is true the count is on the right, and the operator is inverted with Token.inverse so
		/// the rest of the method reads as "count op constant". Returns a replacement, which
		/// optimizeValueComparison optimizes further, or null when no rewrite applies.
		/// </summary>
		private Expression optimizeCount(ValueComparison vc, ExpressionVisitor visitor, bool reversed)
		{
			// The cast relies on the caller having already checked isCallOn(Count) for this side.
			SystemFunctionCall systemFunctionCall = (SystemFunctionCall)(reversed ? vc.getRhsExpression() : vc.getLhsExpression());
			Expression arg = systemFunctionCall.getArg(0);
			// A count does not depend on the order of the counted items, so the argument is asked
			// for its unordered form.
			arg = arg.unordered(true, false);
			// The cast relies on the caller's Literal.isAtomic check on the other side.
			AtomicValue atomicValue = (AtomicValue)((Literal)(reversed ? vc.getLhsExpression() : vc.getRhsExpression())).getValue();
			int op = reversed ? Token.inverse(vc.getOperator()) : vc.getOperator();
			// A count is never negative, so a zero constant settles the form. Codes 50 and 55
			// become empty(arg), codes 51 and 52 become exists(arg), code 54 is constant true, and
			// any other code is constant false.
			if (isZero(atomicValue))
			{
				Expression result;
				if (op == 50 || op == 55)
				{
					result = SystemFunction.makeCall("empty", vc.getRetainedStaticContext(), new Expression[] { arg });
					trace("Rewrite count()=0 as:", result);
					return result;
				}
				if (op == 51 || op == 52)
				{
					result = SystemFunction.makeCall("exists", vc.getRetainedStaticContext(), new Expression[] { arg });
					trace("Rewrite count()>0 as:", result);
					return result;
				}
				if (op == 54)
				{
					return Literal.makeLiteral(BooleanValue.TRUE, vc);
				}
				return Literal.makeLiteral(BooleanValue.FALSE, vc);
			}
			// Integer constants are used as they are; other numeric constants are first reduced to
			// a whole number, or settle the result outright.
			if (atomicValue is NumericValue)
			{
				long num2;
				if (atomicValue is IntegerValue)
				{
					num2 = ((IntegerValue)atomicValue).longValue();
				}
				else
				{
					// A NaN constant gives a constant result: true for code 51 only, false for
					// every other code.
					if (atomicValue.isNaN())
					{
						return Literal.makeLiteral(BooleanValue.get(op == 51), vc);
					}
					if (((NumericValue)atomicValue).isWholeNumber())
					{
						num2 = ((NumericValue)atomicValue).longValue();
					}
					else
					{
						// A fractional constant can never equal a count. Code 50 gives false and
						// code 51 gives true. For codes 52 and 54 the constant is rounded up and
						// the code becomes 54; for any other code it is rounded down and the code
						// becomes 55. For example, 2.5 with code 52 becomes 3 with code 54, and
						// 2.5 with code 53 becomes 2 with code 55.
						if (op == 50)
						{
							return Literal.makeLiteral(BooleanValue.FALSE, vc);
						}
						if (op == 51)
						{
							return Literal.makeLiteral(BooleanValue.TRUE, vc);
						}
						if (op == 52 || op == 54)
						{
							num2 = ((NumericValue)atomicValue).ceiling().longValue();
							op = 54;
						}
						else
						{
							num2 = ((NumericValue)atomicValue).floor().longValue();
							op = 55;
						}
					}
				}
				// A negative whole constant also settles the result: codes 50, 53 and 55 give
				// false, and every other code gives true.
				if (num2 < 0L)
				{
					if (op == 50 || op == 53 || op == 55)
					{
						return Literal.makeLiteral(BooleanValue.FALSE, vc);
					}
					return Literal.makeLiteral(BooleanValue.TRUE, vc);
				}
				// Constants above the int range settle the result: codes 50, 52 and 54 give false,
				// and the others give true.
				if (num2 > 2147483647L)
				{
					switch (op)
					{
					case 50:
					case 52:
					case 54:
						return Literal.makeLiteral(BooleanValue.FALSE, vc);
					default:
						return Literal.makeLiteral(BooleanValue.TRUE, vc);
					}
				}
				// When the argument is already a TailExpression or a two-argument subsequence
				// call, null is returned and no count rewrite is made.
				if (arg is TailExpression || arg.isCallOn(ikvm.@internal.ClassLiteral<Subsequence_2>.Value))
				{
					return null;
				}
				// For these codes at most N+1 items are counted: count(subsequence(arg, 1, N+1))
				// is compared with N through CompareToIntegerConstant. For N = 3, no more than 4
				// items are read.
				switch (op)
				{
				case 50:
				case 51:
				case 53:
				case 55:
				{
					Expression expression = SystemFunction.makeCall("subsequence", vc.getRetainedStaticContext(), new Expression[]
					{
						arg,
						Literal.makeLiteral(Int64Value.PLUS_ONE, vc),
						Literal.makeLiteral(Int64Value.makeIntegerValue(num2 + 1L), vc)
					});
					Expression expression2 = SystemFunction.makeCall("count", vc.getRetainedStaticContext(), new Expression[]
					{
						expression
					});
					CompareToIntegerConstant compareToIntegerConstant = new CompareToIntegerConstant(expression2, op, num2);
					trace("Rewrite count()~N as:", compareToIntegerConstant);
					ExpressionTool.copyLocationInfo(vc, compareToIntegerConstant);
					return compareToIntegerConstant;
				}
				case 52:
				case 54:
				{
					// For code 54 the tail starts at position N, and for code 52 at N+1, and the
					// result is exists() on that tail. For N = 3, code 54 gives start 3 and code
					// 52 gives start 4.
					TailExpression tailExpression = new TailExpression(arg, (op == 54) ? ((int)num2) : ((int)(num2 + 1L)));
					ExpressionTool.copyLocationInfo(vc, tailExpression);
					Expression expression2 = SystemFunction.makeCall("exists", vc.getRetainedStaticContext(), new Expression[]
					{
						tailExpression
					});
					ExpressionTool.copyLocationInfo(vc, expression2);
					trace("Rewrite count()>=N as:", expression2);
					return expression2;
				}
				}
			}
			return null;
		}

		/// <summary>
		/// True only for a numeric value equal to zero. A null or non-numeric argument gives false,
		/// which lets optimizeValueComparison pass the value of a side that is not a literal.
		/// </summary>
		private static bool isZero(Sequence item)
		{
			return item is NumericValue && ((NumericValue)item).compareTo(0L) == 0;
		}

		/// <summary>
		/// Tests the primitive type against three fixed codes; optimizeValueComparison repeats the
		/// same three codes inline.
		/// </summary>
		private bool isStringLike(ItemType type)
		{
			int primitiveType = type.getPrimitiveType();
			return primitiveType == 513 || primitiveType == 529 || primitiveType == 631;
		}

		/// <summary>
		/// Replaces a comparison of operand with a long literal sequence by a lookup in a constant
		/// map whose keys are the literal's items, each mapped to true. Returns the type-checked
		/// and optimized replacement, or null when an item cannot be a key or any step raises
		/// XPathException. The caller then keeps its own rewrite.
		/// </summary>
		private Expression makeMapTest(ExpressionVisitor visitor, Expression operand, Literal literal, ContextItemStaticInfo contextInfo)
		{
			try
			{
				bool allStrings = true;
				// A first pass only checks whether every item is a StringValue; it stops at the
				// first item that is not.
				java.util.Iterator iterator = literal.getValue().asIterable().iterator();
				while (iterator.hasNext())
				{
					Item item = (Item)iterator.next();
					if (!(item is StringValue))
					{
						allStrings = false;
						break;
					}
				}
				GroundedValue map;
				if (allStrings)
				{
					// All-string literals go into a DictionaryMap keyed by each item's string
					// value.
					DictionaryMap dictionaryMap = new DictionaryMap();
					java.util.Iterator iterator2 = literal.getValue().asIterable().iterator();
					while (iterator2.hasNext())
					{
						Item value = (Item)iterator2.next();
						dictionaryMap.initialPut(value.getStringValue(), BooleanValue.TRUE);
					}
					map = (GroundedValue)dictionaryMap;
				}
				else
				{
					HashTrieMap hashTrieMap = new HashTrieMap();
					java.util.Iterator iterator3 = literal.getValue().asIterable().iterator();
					while (iterator3.hasNext())
					{
						// In the general map, each of the item kinds tested below abandons the
						// whole rewrite with null, leaving the caller's comparison unchanged.
						Item item2 = (Item)iterator3.next();
						if (!(item2 is AtomicValue))
						{
							return null;
						}
						if (item2 is CalendarValue && !((CalendarValue)item2).hasTimezone())
						{
							return null;
						}
						if (((AtomicValue)item2).isNaN())
						{
							return null;
						}
						if (item2 is UntypedAtomicValue)
						{
							return null;
						}
						hashTrieMap.initialPut((AtomicValue)item2, BooleanValue.TRUE);
					}
					map = (GroundedValue)hashTrieMap;
				}
				TypeHierarchy typeHierarchy = visitor.getConfiguration().getTypeHierarchy();
				SystemFunction systemFunction;
				// map:contains is used when every key is a string, or when the operand's type can
				// never be untyped atomic. Otherwise the vendor function map-untyped-contains is
				// chosen.
				if (allStrings || typeHierarchy.relationship(operand.getItemType(), BuiltInAtomicType.UNTYPED_ATOMIC) == Affinity.DISJOINT)
				{
					systemFunction = MapFunctionSet.getInstance().makeFunction("contains", 2);
				}
				else
				{
					systemFunction = VendorFunctionSetHE.getInstance().makeFunction("map-untyped-contains", 2);
				}
				Expression expression;
				// When the operand's cardinality code is 16384, the map is called on the operand
				// directly. For any other cardinality, operand is filtered by a contains test on
				// each context item, and exists() of that filter gives the result.
				if (operand.getCardinality() == 16384)
				{
					expression = systemFunction.makeFunctionCall(new Expression[]
					{
						Literal.makeLiteral(map, operand),
						operand
					});
				}
				else
				{
					Expression containsCall = systemFunction.makeFunctionCall(new Expression[]
					{
						Literal.makeLiteral(map, operand),
						new ContextItemExpression()
					});
					FilterExpression filterExpression = new FilterExpression(operand, containsCall);
					expression = SystemFunction.makeCall("exists", operand.getRetainedStaticContext(), new Expression[] { filterExpression });
				}
				if (!assertionsDisabled && expression == null)
				{
					throw new java.lang.AssertionError();
				}
				// The new call takes the operand's retained static context before it is
				// type-checked and optimized with the caller's context-item information.
				expression.setRetainedStaticContext(operand.getRetainedStaticContext());
				expression = expression.typeCheck(visitor, contextInfo);
				expression = expression.optimize(visitor, contextInfo);
				return expression;
			}
			catch (XPathException)
			{
				return null;
			}
		}

		/// <summary>
		/// Reports why saxon:stream() cannot be used, both through trace and as a compile warning
		/// at the select expression's location; callers then return null.
		/// </summary>
		private void streamingNotPossible(string message, Expression select, ExpressionVisitor visitor)
		{
			trace(message, select);
			visitor.issueWarning(message, select.getLocation());
		}

		/// <summary>
		/// Walks down from childOp and wraps chosen child expressions in a CopyOf. Recursion stops
		/// at a wrapped child, at a SimpleStepExpression and at a Fork. Otherwise it continues only
		/// into operands whose usage is TRANSMISSION, with childExpression as the new parent.
		/// </summary>
		public override void makeCopyOperationsExplicit(Expression parent, Operand childOp)
		{
			Expression childExpression = childOp.getChildExpression();
			// Atomic and function item types are excluded from the special-property rule below,
			// but not from the context-item rule.
			bool flag = childExpression.getItemType() is AtomicType || childExpression.getItemType() is FunctionItemType;
			bool flag2 = false;
			if (childExpression is ContextItemExpression)
			{
				flag2 = true;
			}
			if (!flag && childExpression.hasSpecialProperty(1048576))
			{
				flag2 = true;
			}
			// OnEmptyExpr and OnNonEmptyExpr are never wrapped, even when the earlier tests
			// selected them; the walk continues into their operands instead.
			if (childExpression is OnEmptyExpr || childExpression is OnNonEmptyExpr)
			{
				flag2 = false;
			}
			if (flag2)
			{
				CopyOf copyOf = new CopyOf(childExpression, true, 3, null, false);
				childOp.setChildExpression(copyOf);
				return;
			}
			if (childExpression is SimpleStepExpression)
			{
				return;
			}
			if (childExpression is Fork)
			{
				return;
			}
			java.util.Iterator iterator = childExpression.operands().iterator();
			while (iterator.hasNext())
			{
				Operand operand = (Operand)iterator.next();
				if (operand.getOperandRole().getUsage() == OperandUsage.TRANSMISSION)
				{
					makeCopyOperationsExplicit(childExpression, operand);
				}
			}
		}

		/// <summary>
		/// Distributes the first step of a path over the operands of a VennExpression with operator
		/// code 1 in the remaining steps. Nested slash expressions are processed first, from the
		/// inside out. For remaining steps A, B and C, the result is a left-nested chain of code-1
		/// VennExpressions over first/A, first/B and first/C. With fewer than two operands the path
		/// is returned unchanged.
		/// </summary>
		private static Expression promoteUnion(SlashExpression slash)
		{
			Expression firstStep = slash.getFirstStep();
			Expression expression = slash.getRemainingSteps();
			if (expression is SlashExpression)
			{
				expression = promoteUnion((SlashExpression)expression);
			}
			java.util.ArrayList arrayList = new java.util.ArrayList(3);
			gatherUnionOperands(expression, arrayList);
			if (arrayList.size() < 2)
			{
				return slash;
			}
			Expression expression2 = ExpressionTool.makePathExpression(firstStep, (Expression)arrayList.get(0));
			for (int i = 1; i < arrayList.size(); i++)
			{
				// Each branch after the first gets its own copy of the first step, so no two
				// branches share one step object.
				expression2 = new VennExpression(expression2, 1, ExpressionTool.makePathExpression(firstStep.copy(new RebindingMap()), (Expression)arrayList.get(i)));
			}
			return expression2;
		}

		/// <summary>
		/// Flattens nested VennExpressions with operator code 1 into a left-to-right list of their
		/// operands. Any other expression, including a VennExpression with another code, is added
		/// as a single operand.
		/// </summary>
		private static void gatherUnionOperands(Expression exp, java.util.List args)
		{
			if (exp is VennExpression && ((VennExpression)exp).getOperator() == 1)
			{
				VennExpression vennExpression = (VennExpression)exp;
				gatherUnionOperands(vennExpression.getLhsExpression(), args);
				gatherUnionOperands(vennExpression.getRhsExpression(), args);
			}
			else
			{
				args.add(exp);
			}
		}

		/// <summary>
		/// Splits a predicate into its and-components and stacks one FilterExpression per component
		/// on parent, in list order, so a predicate "a and b" on E becomes E[a][b]. The final cast
		/// needs at least one component in the list.
		/// </summary>
		private FilterExpression expandComplexFilter(Expression parent, Expression filter)
		{
			java.util.ArrayList arrayList = new java.util.ArrayList(4);
			BooleanExpression.listAndComponents(filter, arrayList);
			java.util.Iterator iterator = arrayList.iterator();
			while (iterator.hasNext())
			{
				Expression filter2 = (Expression)iterator.next();
				FilterExpression expression = new FilterExpression(parent, filter2);
				ExpressionTool.copyLocationInfo(parent, expression);
				parent = expression;
			}
			trace("Split composite predicate into multiple predicates: ", parent);
			return (FilterExpression)parent;
		}

		/// <summary>
		/// Lifts a predicate that is not positional from the last step of a path to the whole path,
		/// so that a/b/c[p] becomes (a/b/c)[p]. Returns null when the last step is not such a
		/// filter. A boolean predicate is split through expandComplexFilter.
		/// </summary>
		public override FilterExpression convertToFilterExpression(SlashExpression pathExp, TypeHierarchy th)
		{
			Expression expression = pathExp.getFirstStep();
			Expression expression2 = pathExp.getRemainingSteps();
			java.util.ArrayList arrayList = new java.util.ArrayList(3);
			arrayList.add(expression);
			// Collects the first step of every nested slash expression, left to right, until the
			// last step is reached.
			while (expression2 is SlashExpression)
			{
				expression = ((SlashExpression)expression2).getFirstStep();
				arrayList.add(expression);
				expression2 = ((SlashExpression)expression2).getRemainingSteps();
			}
			if (expression2 is FilterExpression && !((FilterExpression)expression2).isPositional(th))
			{
				Expression filter = ((FilterExpression)expression2).getFilter();
				Expression expression3 = ((FilterExpression)expression2).getSelectExpression();
				bool flag = expression3 is FilterExpression;
				// Rebuilding from the last collected step backwards restores the original
				// left-to-right order of the steps around the predicate's select expression.
				for (int i = arrayList.size() - 1; i >= 0; i += -1)
				{
					expression3 = ExpressionTool.makePathExpression((Expression)arrayList.get(i), expression3);
					ExpressionTool.copyLocationInfo(pathExp, expression3);
				}
				// When the select was itself a filter, the rebuilt path is converted again so that
				// stacked predicates are lifted as well; if that fails, the rebuilt path is kept.
				if (expression3 is SlashExpression && flag)
				{
					FilterExpression filterExpression = convertToFilterExpression((SlashExpression)expression3, th);
					if (filterExpression != null)
					{
						expression3 = filterExpression;
					}
				}
				if (filter is BooleanExpression)
				{
					return expandComplexFilter(expression3, filter);
				}
				FilterExpression filterExpression2 = new FilterExpression(expression3, filter);
				ExpressionTool.copyLocationInfo(pathExp, filterExpression2);
				trace("Moved predicate to outer level of path expression: ", filterExpression2);
				return filterExpression2;
			}
			return null;
		}

		/// <summary>
		/// Replaces a filter whose predicate compares a focus-dependent side with a
		/// focus-independent side by a call on a generated key rooted at root. Needs option 32, a
		/// select that passes the dependency and special-property tests, and an indexed side that
		/// can be atomized. A key definition with the same pattern, use expression and collation is
		/// reused; otherwise a new one is registered. Returns the key call, or null.
		/// </summary>
		private Expression convertFilterExpressionToKey(FilterExpression f, ExpressionVisitor visitor, Expression root)
		{
			if (!isOptionSet(32))
			{
				return null;
			}
			// After splitting, f is the outermost filter: its predicate is the last and-component,
			// and the earlier components stay inside its select expression.
			if (f.getFilter() is BooleanExpression)
			{
				f = expandComplexFilter(f.getSelectExpression(), f.getFilter());
			}
			TypeHierarchy typeHierarchy = getConfiguration().getTypeHierarchy();
			RetainedStaticContext retainedStaticContext = f.getRetainedStaticContext();
			// 1 means the left side is indexed, -1 the right side, and 0 neither. With 0, a
			// positional filter is left alone, and otherwise an inner filter may still be
			// converted through tryConvertingInnerPredicate.
			int indexable = isIndexableFilter(f.getFilter());
			if (indexable == 0)
			{
				if (f.isPositional(typeHierarchy))
				{
					return null;
				}
				return tryConvertingInnerPredicate(f, visitor, root);
			}
			bool lhsIsIndexed = indexable > 0;
			Expression select = f.getSelectExpression().copy(new RebindingMap());
			// A select with dependencies outside those the mask leaves out cannot be indexed as a
			// whole, so only the inner predicate is tried.
			if ((select.getDependencies() & -3091) != 0)
			{
				return tryConvertingInnerPredicate(f, visitor, root);
			}
			// A relative path under a root that has dependency bits in mask 30 is anchored at a
			// RootExpression.
			if (select is SlashExpression && !(root is RootExpression) && (root.getDependencies() & 30) != 0)
			{
				select = new SlashExpression(new RootExpression(), select);
			}
			// The comparison is copied, as the select was, so f itself is not changed by the
			// conversions below.
			ComparisonExpression comparison = (ComparisonExpression)f.getFilter().copy(new RebindingMap());
			Expression indexedExpression = lhsIsIndexed ? comparison.getLhsExpression() : comparison.getRhsExpression();
			Expression keyExpression = lhsIsIndexed ? comparison.getRhsExpression() : comparison.getLhsExpression();
			// The indexed side may depend only on what the mask leaves out; anything more abandons
			// the rewrite.
			if ((indexedExpression.getDependencies() & -3075) != 0)
			{
				return null;
			}
			int properties = select.getSpecialProperties();
			// Both special properties must be present on the select. Without property 131072, the
			// select is wrapped in a DocumentSorter before it becomes the key's pattern.
			if ((properties & 8388608) == 0 || (properties & 16777216) == 0)
			{
				return null;
			}
			if ((properties & 131072) == 0)
			{
				DocumentSorter documentSorter = new DocumentSorter(select);
				ExpressionTool.copyLocationInfo(select, documentSorter);
				select = documentSorter;
			}
			NodeSetPattern pattern = new NodeSetPattern(select);
			ItemType indexedType = indexedExpression.getItemType();
			// An indexed side that is not of a plain type is atomized first; a failure there
			// returns null.
			if (!indexedType.isPlainType())
			{
				try
				{
					indexedExpression = Atomizer.makeAtomizer(indexedExpression, null).simplify();
				}
				catch (XPathException)
				{
					return null;
				}
				ExpressionTool.copyLocationInfo(f, indexedExpression);
				indexedType = indexedExpression.getItemType();
			}
			// When the comparison converts untyped values to the other operand's type, and the two
			// types are not both anyAtomicType, an AtomicSequenceConverter may be placed on one
			// side. The indexed side is tried first and the key side only if the indexed side was
			// not converted. Numeric targets become xs:double.
			bool convertUntyped = comparison.convertsUntypedToOther();
			if (convertUntyped)
			{
				PlainType otherType = keyExpression.getItemType().getAtomizedItemType();
				if (!(indexedType.Equals(BuiltInAtomicType.ANY_ATOMIC) && otherType.Equals(BuiltInAtomicType.ANY_ATOMIC)))
				{
					bool converted = false;
					if (indexedType.Equals(BuiltInAtomicType.ANY_ATOMIC) || indexedType.Equals(BuiltInAtomicType.UNTYPED_ATOMIC))
					{
						if (!otherType.Equals(BuiltInAtomicType.UNTYPED_ATOMIC) && !typeHierarchy.isSubType(otherType, BuiltInAtomicType.STRING) && !typeHierarchy.isSubType(otherType, BuiltInAtomicType.ANY_ATOMIC))
						{
							AtomicType targetType = (AtomicType)otherType;
							if (NumericType.isNumericType(targetType))
							{
								targetType = BuiltInAtomicType.DOUBLE;
							}
							indexedExpression = new AtomicSequenceConverter(indexedExpression, targetType);
							((AtomicSequenceConverter)indexedExpression).allocateConverterStatically(config, false);
							converted = true;
						}
					}
					if (!converted && (otherType.Equals(BuiltInAtomicType.ANY_ATOMIC) || otherType.Equals(BuiltInAtomicType.UNTYPED_ATOMIC)))
					{
						if (!indexedType.Equals(BuiltInAtomicType.UNTYPED_ATOMIC) && !typeHierarchy.isSubType(indexedType, BuiltInAtomicType.STRING) && !typeHierarchy.isSubType(indexedType, BuiltInAtomicType.ANY_ATOMIC))
						{
							AtomicType targetType = (AtomicType)indexedType;
							if (NumericType.isNumericType(targetType))
							{
								targetType = BuiltInAtomicType.DOUBLE;
							}
							keyExpression = new AtomicSequenceConverter(keyExpression, targetType);
							((AtomicSequenceConverter)keyExpression).allocateConverterStatically(config, false);
						}
					}
				}
			}
			StaticContext staticContext = visitor.getStaticContext();
			string collationName = staticContext.getDefaultCollationName();
			KeyManager keyManager = staticContext.getKeyManager();
			KeyDefinitionSet keyDefinitionSet;
			StructuredQName keyName;
			// The key manager belongs to the whole static context. Lookup and registration happen
			// under its lock so that the find-then-add sequence runs as one step.
			lock (keyManager)
			{
				keyDefinitionSet = keyManager.findKeyDefinition(pattern, indexedExpression, collationName);
				if (keyDefinitionSet == null)
				{
					Configuration configuration = getConfiguration();
					SlotManager slotManager = configuration.makeSlotManager();
					// Slots are numbered in one frame: the pattern's selection expression takes
					// slots from 0, and the indexed expression continues from the next free slot.
					int nextSlot = ExpressionTool.allocateSlots(pattern.getSelectionExpression(), 0, slotManager);
					ExpressionTool.allocateSlots(indexedExpression, nextSlot, slotManager);
					StringCollator collator;
					try
					{
						collator = configuration.getCollation(collationName);
					}
					catch (XPathException)
					{
						return null;
					}
					// The generated name's local part is "kk" followed by 100 plus the current
					// number of key definitions; with 3 existing definitions it is kk103.
					keyName = new StructuredQName("saxon", "http://saxon.sf.net/", "kk" + (100 + keyManager.getNumberOfKeyDefinitions()));
					SymbolicName symbolicName = new SymbolicName(165, keyName);
					KeyDefinition keyDefinition = new KeyDefinition(symbolicName, pattern, indexedExpression, collationName, collator);
					keyDefinition.setPackageData(f.getPackageData());
					keyDefinition.setIndexedItemType((BuiltInAtomicType)indexedType.getPrimitiveItemType());
					keyDefinition.setConvertUntypedToOther(convertUntyped);
					keyDefinition.setStackFrameMap(slotManager);
					// A ValueComparison predicate marks the key for strict comparison; general
					// comparisons leave it unset.
					if (f.getFilter() is ValueComparison)
					{
						keyDefinition.setStrictComparison(true);
					}
					try
					{
						keyManager.addKeyDefinition(keyName, keyDefinition, true, getConfiguration());
					}
					catch (XPathException ex)
					{
						// A failure to add the definition is raised as AssertionError rather than
						// turned into a null result.
						throw new java.lang.AssertionError(ex);
					}
					keyDefinitionSet = keyManager.getKeyDefinitionSet(keyName);
				}
				else
				{
					keyName = keyDefinitionSet.getKeyName();
				}
			}
			Expression result;
			// When root's cardinality code is not 16384, the key call runs once per root item
			// inside a for-expression. The for-expression's variable ranges over root, sorted by
			// DocumentSorter unless property 131072 holds. The variable's local name is built from
			// the for-expression's hash code.
			if (root.getCardinality() != 16384)
			{
				ForExpression forExpression = new ForExpression();
				forExpression.setRequiredType(SequenceType.makeSequenceType(root.getItemType(), root.getCardinality()));
				forExpression.setVariableQName(new StructuredQName("vv", "http://saxon.sf.net/generated-variable", "dd" + forExpression.GetHashCode()));
				Expression sequence = root;
				if (!sequence.hasSpecialProperty(131072))
				{
					sequence = new DocumentSorter(sequence);
				}
				forExpression.setSequence(sequence);
				LocalVariableReference variableReference = new LocalVariableReference((LocalBinding)forExpression);
				result = KeyFn.internalKeyCall(keyManager, keyDefinitionSet, keyName.getEQName(), keyExpression, variableReference, retainedStaticContext);
				forExpression.setAction(result);
				result = forExpression;
			}
			else
			{
				result = KeyFn.internalKeyCall(keyManager, keyDefinitionSet, keyName.getEQName(), keyExpression, root, retainedStaticContext);
			}
			ExpressionTool.copyLocationInfo(f, result);
			trace("Replaced filter expression with call to key function: ", result);
			return result;
		}

		/// <summary>
		/// Finds the path beneath the filter's select before key conversion. References to
		/// let-bound variables are replaced by a copy of the bound sequence. DocumentSorter
		/// wrappers are removed. A bare axis step is anchored at the root only when
		/// indexOuterExpression is true. The path must then be made absolute and start with a
		/// document node; otherwise null is returned.
		/// </summary>
		private Expression tryToConvertFilterExpressionToKey(FilterExpression f, ExpressionVisitor visitor, bool indexOuterExpression)
		{
			Expression expression = f.getSelectExpression();
			while (!(expression is SlashExpression))
			{
				if (expression is AxisExpression)
				{
					if (indexOuterExpression)
					{
						expression = new SlashExpression(new RootExpression(), expression);
						ExpressionTool.copyLocationInfo(f, (SlashExpression)expression);
					}
					break;
				}
				// Only let bindings can be looked through; any other binding ends the search with
				// null.
				if (expression is VariableReference)
				{
					Binding binding = ((VariableReference)expression).getBinding();
					if (!(binding is LetExpression))
					{
						return null;
					}
					expression = ((LetExpression)binding).getSequence().copy(new RebindingMap());
					continue;
				}
				if (!(expression is DocumentSorter))
				{
					// When an inner predicate is not positional and not indexable, the two
					// predicates are swapped so the indexable one sits directly on the base, and
					// the search restarts on the swapped filter.
					if (expression is FilterExpression)
					{
						FilterExpression filterExpression = (FilterExpression)expression;
						if (!filterExpression.isFilterIsPositional() && isIndexableFilter(filterExpression.getFilter()) == 0)
						{
							Expression selectExpression = filterExpression.getSelectExpression();
							Expression expression2 = filterExpression.getFilter();
							RebindingMap rebindings = new RebindingMap();
							// Both copies share one rebinding map, so variables bound inside the
							// select stay bound consistently in the moved predicate.
							FilterExpression filterExpression2 = new FilterExpression(selectExpression.copy(rebindings), f.getFilter().copy(rebindings));
							FilterExpression filterExpression3 = new FilterExpression(filterExpression2, expression2);
							return tryToConvertFilterExpressionToKey(filterExpression3, visitor, indexOuterExpression);
						}
						return null;
					}
					return null;
				}
				expression = ((DocumentSorter)expression).getBaseExpression();
			}
			TypeHierarchy typeHierarchy = getConfiguration().getTypeHierarchy();
			if (expression is SlashExpression)
			{
				SlashExpression slashExpression = (SlashExpression)expression;
				// A path that cannot be made absolute, or whose first step is not a document node,
				// cannot be keyed.
				SlashExpression slashExpression2 = slashExpression.tryToMakeAbsolute();
				if (slashExpression2 == null)
				{
					return null;
				}
				Expression firstStep = slashExpression2.getFirstStep();
				if (!typeHierarchy.isSubType(firstStep.getItemType(), NodeKindTest.DOCUMENT))
				{
					return null;
				}
				return convertFilterExpressionToKey(f, visitor, firstStep);
			}
			return null;
		}

		/// <summary>
		/// Flattens an and-tree into list in source order. The right side is visited first and each
		/// leaf is inserted at index 0, so "a and b and c" yields a, b, c in front of anything
		/// already in the list. For example, a list holding x becomes a, b, c, x.
		/// </summary>
		private static void addTerms(Expression exp, java.util.List list)
		{
			if (exp is AndExpression)
			{
				addTerms(((AndExpression)exp).getRhsExpression(), list);
				addTerms(((AndExpression)exp).getLhsExpression(), list);
			}
			else
			{
				list.add(0, exp);
			}
		}

		/// <summary>
		/// Only comparisons whose singleton operator code is 50 are considered; anything else gives
		/// 0.
		/// </summary>
		public override int isIndexableFilter(Expression filter)
		{
			return (filter is ComparisonExpression && ((ComparisonExpression)filter).getSingletonOperator() == 50) ? isIndexableComparison((ComparisonExpression)filter) : 0;
		}

		/// <summary>
		/// When the select is itself a filter, converts that inner filter to a key and reapplies
		/// the outer predicate to the key result. Returns null when there is no inner filter or its
		/// conversion fails. Together with convertFilterExpressionToKey, this recurses down a stack
		/// of filters.
		/// </summary>
		private Expression tryConvertingInnerPredicate(FilterExpression f, ExpressionVisitor visitor, Expression root)
		{
			Expression selectExpression = f.getSelectExpression();
			if (selectExpression is FilterExpression)
			{
				Expression filter = f.getFilter();
				Expression expression = convertFilterExpressionToKey((FilterExpression)selectExpression, visitor, root);
				if (expression != null)
				{
					FilterExpression filterExpression = new FilterExpression(expression, filter);
					ExpressionTool.copyLocationInfo(f, filterExpression);
					return filterExpression;
				}
				return null;
			}
			return null;
		}

		/// <summary>
		/// Returns 1 when only the left side depends on focus and it lacks dependency bit 128, -1
		/// for the same case on the right, and 0 otherwise, including when both sides or neither
		/// depend on focus. GeneralComparison10 always gives 0.
		/// </summary>
		private static int isIndexableComparison(ComparisonExpression c)
		{
			if (c is GeneralComparison10)
			{
				return 0;
			}
			Expression lhsExpression = c.getLhsExpression();
			Expression rhsExpression = c.getRhsExpression();
			bool lhsDependsOnFocus = ExpressionTool.dependsOnFocus(lhsExpression);
			bool lhsDependsOnCurrent = (lhsExpression.getDependencies() & 128) != 0;
			bool rhsDependsOnFocus = ExpressionTool.dependsOnFocus(rhsExpression);
			bool rhsDependsOnCurrent = (rhsExpression.getDependencies() & 128) != 0;
			if (lhsDependsOnFocus && !rhsDependsOnFocus && !lhsDependsOnCurrent)
			{
				return 1;
			}
			if (rhsDependsOnFocus && !lhsDependsOnFocus && !rhsDependsOnCurrent)
			{
				return -1;
			}
			return 0;
		}

		/// <summary>
		/// Adds one condition of a choose to the switch table in info; returning false makes
		/// trySwitch keep the original choose. The first accepted leaf fixes the shared left
		/// expression and literal type; later leaves must match both. On success the literal and
		/// the action are appended at the same position in info.values and info.actions.
		/// </summary>
		private bool processSwitchCondition(Expression condition, Expression action, SwitchExpression.SwitchCaseInfo info)
		{
			if (condition is OrExpression)
			{
				// Both halves of an or-condition must be accepted, and each adds its own entry
				// with the same action. For example, a condition "x eq 1 or x eq 2" adds 1 and 2,
				// both leading to one action.
				return processSwitchCondition(((OrExpression)condition).getLhsExpression(), action, info) && processSwitchCondition(((OrExpression)condition).getRhsExpression(), action, info);
			}
			if (!(condition is ComparisonExpression))
			{
				return false;
			}
			if (condition is GeneralComparison)
			{
				return false;
			}
			if (((ComparisonExpression)condition).getSingletonOperator() != 50)
			{
				return false;
			}
			Expression lhsExpression = ((ComparisonExpression)condition).getLhsExpression();
			Expression rhsExpression = ((ComparisonExpression)condition).getRhsExpression();
			if (!Literal.isAtomic(rhsExpression))
			{
				return false;
			}
			if (info.commonlhs == null)
			{
				info.commonlhs = lhsExpression;
				info.commontype = (BuiltInAtomicType)rhsExpression.getItemType().getPrimitiveItemType();
				// The first literal's primitive type must be ordered, or no table is built.
				if (!info.commontype.isOrdered(false))
				{
					return false;
				}
			}
			else
			{
				if (!info.commonlhs.isEqual(lhsExpression))
				{
					return false;
				}
				if (!info.commontype.Equals(rhsExpression.getItemType().getPrimitiveItemType()))
				{
					return false;
				}
			}
			AtomicValue atomicValue = (AtomicValue)((Literal)rhsExpression).getValue();
			// Calendar values are refused even when the types match.
			if (atomicValue is CalendarValue)
			{
				return false;
			}
			info.values.add(atomicValue);
			info.actions.add(action);
			return true;
		}

		/// <summary>
		/// Walks an or-tree left to right and sorts each leaf into one of two collections.
		/// Comparisons with operator code 50 or 6 that pass the type test go to
		/// comparisonExprFixup, which groups them in map by left operand. All other leaves go to
		/// otherExps in walk order. Returns the running count of comparisons that joined an
		/// existing group.
		/// </summary>
		public virtual int gatherOrExpressions(int commonParts, ExpressionVisitor visitor, ContextItemStaticInfo contextItemType, java.util.HashMap map, java.util.List otherExps, Expression expr)
		{
			if (expr is OrExpression)
			{
				OrExpression orExpression = (OrExpression)expr;
				commonParts = gatherOrExpressions(commonParts, visitor, contextItemType, map, otherExps, orExpression.getLhsExpression());
				commonParts = gatherOrExpressions(commonParts, visitor, contextItemType, map, otherExps, orExpression.getRhsExpression());
				return commonParts;
			}
			if (expr is ComparisonExpression)
			{
				ComparisonExpression comparisonExpression = (ComparisonExpression)expr;
				int op;
				if (comparisonExpression is BinaryExpression)
				{
					BinaryExpression binaryExpression = (BinaryExpression)expr;
					op = binaryExpression.getOperator();
				}
				else if (comparisonExpression is CompareToConstant)
				{
					CompareToConstant compareToConstant = (CompareToConstant)expr;
					op = compareToConstant.getSingletonOperator();
				}
				else
				{
					otherExps.add(expr);
					return commonParts;
				}
				Expression lhsExpression = comparisonExpression.getLhsExpression();
				Expression rhsExpression = comparisonExpression.getRhsExpression();
				// A comparison that does not convert untyped values is kept separate when one side
				// may be atomic while the other side is not entirely string-like.
				if (!comparisonExpression.convertsUntypedToOther() && ((lhsExpression.getItemType().getUType().overlaps(UType.ANY_ATOMIC) && !UType.STRING_LIKE.subsumes(rhsExpression.getItemType().getUType())) || (rhsExpression.getItemType().getUType().overlaps(UType.ANY_ATOMIC) && !UType.STRING_LIKE.subsumes(lhsExpression.getItemType().getUType()))))
				{
					otherExps.add(expr);
					return commonParts;
				}
				if (op == 50 || op == 6)
				{
					TypeHierarchy typeHierarchy = getConfiguration().getTypeHierarchy();
					commonParts = comparisonExprFixup(commonParts, map, otherExps, typeHierarchy, expr, lhsExpression, rhsExpression);
					return commonParts;
				}
			}
			otherExps.add(expr);
			return commonParts;
		}

		/// <summary>
		/// Files one comparison either into otherExps or under its left operand in map, keyed by
		/// the map's equals and hashCode on expressions. The two keepSeparate steps test the left
		/// and then the right side, using special property 67108864 and affinities to untypedAtomic
		/// and string; these tests apply only to value comparisons. commonParts rises only when a
		/// later comparison joins an existing group: three comparisons on one left operand give one
		/// group of three and commonParts 2.
		/// </summary>
		private int comparisonExprFixup(int commonParts, java.util.HashMap map, java.util.List otherExps, TypeHierarchy th, Expression expr, Expression lhs, Expression rhs)
		{
			bool isValueComparison = expr is ValueComparison;
			bool keepSeparate = isValueComparison
				&& (lhs.getSpecialProperties() & 67108864) == 0
				&& th.relationship(lhs.getItemType(), BuiltInAtomicType.UNTYPED_ATOMIC) != Affinity.DISJOINT
				&& !(th.relationship(rhs.getItemType(), BuiltInAtomicType.STRING) == Affinity.DISJOINT && th.relationship(rhs.getItemType(), BuiltInAtomicType.UNTYPED_ATOMIC) == Affinity.DISJOINT);
			keepSeparate = isValueComparison && (keepSeparate || !((rhs.getSpecialProperties() & 67108864) != 0
				|| th.relationship(rhs.getItemType(), BuiltInAtomicType.UNTYPED_ATOMIC) == Affinity.DISJOINT
				|| (th.relationship(lhs.getItemType(), BuiltInAtomicType.STRING) == Affinity.DISJOINT && th.relationship(lhs.getItemType(), BuiltInAtomicType.UNTYPED_ATOMIC) == Affinity.DISJOINT)));
			if (keepSeparate)
			{
				otherExps.add(expr);
			}
			else if (!map.containsKey(lhs))
			{
				java.util.ArrayList arrayList = new java.util.ArrayList();
				arrayList.add(rhs);
				map.put(lhs, arrayList);
			}
			else
			{
				((java.util.List)map.get(lhs)).add(rhs);
				commonParts++;
			}
			return commonParts;
		}

		/// <summary>
		/// Applies only when compiling for the "EE" edition and when gc is not already a
		/// GeneralComparisonEE. For operator code 6, with either side expected to hold many items,
		/// gc is replaced by a map test or by a GeneralComparisonEE. All other cases return gc
		/// unchanged.
		/// </summary>
		public override Expression optimizeGeneralComparison(ExpressionVisitor visitor, GeneralComparison gc, bool backwardsCompatible, ContextItemStaticInfo contextItemType)
		{
			if (gc is GeneralComparisonEE)
			{
				return gc;
			}
			if (!"EE".Equals(visitor.getTargetEdition()))
			{
				return gc;
			}
			if (gc.getOperator() == 6)
			{
				Expression lhsExpression = gc.getLhsExpression();
				Expression rhsExpression = gc.getRhsExpression();
				bool multivalued = Cardinality.expectsMany(lhsExpression);
				bool multivalued2 = Cardinality.expectsMany(rhsExpression);
				if (multivalued || multivalued2)
				{
					// The map test is used only with no collator or the codepoint collator. It
					// needs a literal of more than 8 items, and the right side is tried before the
					// left.
					if (gc.getAtomicComparer().getCollator() == null || gc.getAtomicComparer().getCollator() == CodepointCollator.getInstance())
					{
						if (rhsExpression is Literal && ((Literal)rhsExpression).getValue().getLength() > 8)
						{
							Expression expression = makeMapTest(visitor, lhsExpression, (Literal)rhsExpression, contextItemType);
							if (expression != null)
							{
								return expression;
							}
						}
						else if (lhsExpression is Literal && ((Literal)lhsExpression).getValue().getLength() > 8)
						{
							Expression expression = makeMapTest(visitor, rhsExpression, (Literal)lhsExpression, contextItemType);
							if (expression != null)
							{
								return expression;
							}
						}
					}
					// When no map test applies, the comparison is rebuilt as GeneralComparisonEE
					// with the same static context, comparer, comparison cardinality and
					// runtime-check flag.
					GeneralComparisonEE expression2 = new GeneralComparisonEE(lhsExpression, gc.getOperator(), rhsExpression);
					expression2.setRetainedStaticContext(gc.getRetainedStaticContext());
					expression2.setAtomicComparer(gc.getAtomicComparer());
					expression2.setComparisonCardinality(gc.getComparisonCardinality());
					expression2.setNeedsRuntimeCheck(gc.needsRuntimeCheck());
					return expression2;
				}
			}
			return gc;
		}

		/// <summary>
		/// Wraps expr in a ByteCodeCandidate that carries the owner, object name, required
		/// evaluation modes and the configuration's countdown value. With hot-spot monitoring on, a
		/// monitor from the configuration is attached; that cast needs the enterprise configuration
		/// type. expr is returned as it is when option 64 or byte-code generation is off, when the
		/// owner is a declared-streamable template rule, or when expr is a literal, a variable
		/// reference, already compiled, or already a candidate.
		/// </summary>
		public override Expression makeByteCodeCandidate(ExpressionOwner owner, Expression expr, string objectName, int requiredEvaluationModes)
		{
			if (!isOptionSet(64) || !config.getBooleanProperty(Feature.GENERATE_BYTE_CODE))
			{
				return expr;
			}
			if (owner is TemplateRule && ((TemplateRule)owner).isDeclaredStreamable())
			{
				return expr;
			}
			if (expr is com.weldelia.ee.bytecode.CompiledExpression || expr is Literal || expr is VariableReference || expr is com.weldelia.ee.bytecode.ByteCodeCandidate)
			{
				return expr;
			}
			com.weldelia.ee.bytecode.ByteCodeCandidate byteCodeCandidate = new com.weldelia.ee.bytecode.ByteCodeCandidate(owner, expr, objectName, requiredEvaluationModes);
			byteCodeCandidate.setCountDown(config.getCountDown());
			if (config.getBooleanProperty(Feature.MONITOR_HOT_SPOT_BYTE_CODE))
			{
				byteCodeCandidate.setByteCodeMonitor(((com.weldelia.config.EnterpriseConfiguration)config).obtainByteCodeMonitor());
			}
			return byteCodeCandidate;
		}

		/// <summary>
		/// Walks the whole tree when option 64 and byte-code generation are both on, wrapping
		/// chosen operands as byte-code candidates. These are a filter's predicate (evaluation mode
		/// 32), a for-expression's action, a try-catch's try branch and every sort key (mode 0). A
		/// stream instruction stops the walk at that node. After wrapping, the walk continues into
		/// every operand, and existing candidates are then passed through unchanged.
		/// </summary>
		public override void injectByteCodeCandidates(Expression expression)
		{
			if (getOptimizerOptions().isSet(64) && config.getBooleanProperty(Feature.GENERATE_BYTE_CODE))
			{
				Expression expression2;
				Operand operand;
				if (expression is FilterExpression)
				{
					// The filter's predicate is reached as the right operand of the binary
					// expression.
					BinaryExpression binaryExpression = (BinaryExpression)expression;
					operand = binaryExpression.getRhs();
					expression2 = operand.getChildExpression();
					binaryExpression.setRhsExpression(makeByteCodeCandidate((ExpressionOwner)operand, expression2, expression.getExpressionName(), 32));
				}
				else if (expression is ForExpression)
				{
					ForExpression forExpression = (ForExpression)expression;
					operand = forExpression.getActionOp();
					expression2 = operand.getChildExpression();
					forExpression.setAction(makeByteCodeCandidate((ExpressionOwner)operand, expression2, expression.getExpressionName(), 0));
				}
				else if (expression is TryCatch)
				{
					TryCatch tryCatch = (TryCatch)expression;
					operand = tryCatch.getTryOperand();
					expression2 = operand.getChildExpression();
					operand.setChildExpression(makeByteCodeCandidate((ExpressionOwner)operand, expression2, expression.getExpressionName(), 0));
				}
				else if (expression is SortExpression)
				{
					SortKeyDefinitionList sortKeyDefinitionList = ((SortExpression)expression).getSortKeyDefinitionList();
					java.util.Iterator iterator = sortKeyDefinitionList.iterator();
					while (iterator.hasNext())
					{
						SortKeyDefinition sortKeyDefinition = (SortKeyDefinition)iterator.next();
						Operand sortKeyOperand = sortKeyDefinition.getSortKeyOperand();
						sortKeyOperand.setChildExpression(makeByteCodeCandidate((ExpressionOwner)sortKeyOperand, sortKeyOperand.getChildExpression(), expression.getExpressionName(), 0));
					}
				}
				else if (expression is com.weldelia.ee.stream.StreamInstr)
				{
					return;
				}
				java.util.Iterator iterator2 = expression.operands().iterator();
				while (iterator2.hasNext())
				{
					operand = (Operand)iterator2.next();
					injectByteCodeCandidates(operand.getChildExpression());
				}
			}
		}

		/// <summary>
		/// With streaming fallback on, reports the message as an XTSE3430 warning, marks the
		/// function UNCLASSIFIED and switches the compilation to non-streaming. Otherwise it is
		/// reported as an XTSE3430 compile error.
		/// </summary>
		private void unstreamableFunction(XSLFunction fn, UserFunction compiledFn, string message)
		{
			if (config.getBooleanProperty(Feature.STREAMING_FALLBACK))
			{
				message = message + ". Falling back to unstreamed implementation";
				fn.compileWarning(message, "XTSE3430");
				compiledFn.setDeclaredStreamability(FunctionStreamability.UNCLASSIFIED);
				fn.getCompilation().setFallbackToNonStreaming(true);
			}
			else
			{
				fn.compileError(message, "XTSE3430");
			}
		}

		/// <summary>
		/// Orders predicates for reorderPredicates. A predicate whose dependencies lie only in bits
		/// within 30 comes before one that does not. Next, indexable predicates come before those
		/// that are not. Otherwise the lower getCost comes first, and equal costs put op1 first.
		/// The same object compares as 0.
		/// </summary>
		private int comparePredicates(Expression op0, Expression op1)
		{
			if (op0 == op1)
			{
				return 0;
			}
			bool flag = (op0.getDependencies() & -31) == 0;
			bool flag2 = (op1.getDependencies() & -31) == 0;
			if (flag != flag2)
			{
				return (!flag) ? 1 : (-1);
			}
			bool flag3 = isIndexableFilter(op0) != 0;
			bool flag4 = isIndexableFilter(op1) != 0;
			if (flag3 != flag4)
			{
				return (!flag3) ? 1 : (-1);
			}
			return (op0.getCost() < op1.getCost()) ? (-1) : 1;
		}

		/// <summary>
		/// Calls prepareForStreaming on each node visited. It ignores state and always returns
		/// false to the tree walker.
		/// </summary>
		private static bool prepareExpressionForStreaming(Expression e, object state)
		{
			e.prepareForStreaming();
			return false;
		}

		/// <summary>
		/// Tries the base optimizer first, then a series of rewrites, and returns the first that
		/// applies, or vc unchanged. With option 32768, two literal operands are evaluated now.
		/// Every later rewrite needs option 256: count comparisons, string-length against zero, the
		/// empty string, string and integer constants, booleans against a literal, and generate-id
		/// equality.
		/// </summary>
		public override Expression optimizeValueComparison(ValueComparison vc, ExpressionVisitor visitor, ContextItemStaticInfo contextInfo)
		{
			Expression lhs = vc.getLhsExpression();
			Expression rhs = vc.getRhsExpression();
			int op = vc.getOperator();
			AtomicComparer atomicComparer = vc.getAtomicComparer();
			Expression expression = base.optimizeValueComparison(vc, visitor, contextInfo);
			if (expression != null)
			{
				return expression;
			}
			GroundedValue gv = null;
			GroundedValue other = null;
			if (lhs is Literal)
			{
				gv = ((Literal)lhs).getValue();
			}
			if (rhs is Literal)
			{
				other = ((Literal)rhs).getValue();
			}
			if (isOptionSet(32768) && gv != null && other != null)
			{
				try
				{
					// A null result of early evaluation becomes an empty-sequence literal. If
					// evaluation needs a dynamic context, vc is returned as it is and the later
					// rewrites are not tried.
					BooleanValue booleanValue = vc.evaluateItem(visitor.getStaticContext().makeEarlyEvaluationContext());
					GroundedValue value = (booleanValue == null) ? (GroundedValue)EmptySequence.getInstance() : booleanValue;
					return Literal.makeLiteral(value, vc);
				}
				catch (NoDynamicContextException)
				{
					return vc;
				}
			}
			if (!isOptionSet(256))
			{
				return vc;
			}
			// Only one side is tried for count(): when the left side is a count call, the right
			// side is not checked. If optimizeCount returns null, the rewrites below still run.
			if (lhs.isCallOn(ikvm.@internal.ClassLiteral<Count>.Value) && Literal.isAtomic(rhs))
			{
				Expression expression2 = optimizeCount(vc, visitor, false);
				if (expression2 != null)
				{
					return expression2.optimize(visitor, contextInfo);
				}
			}
			else if (rhs.isCallOn(ikvm.@internal.ClassLiteral<Count>.Value) && Literal.isAtomic(lhs))
			{
				Expression expression2 = optimizeCount(vc, visitor, true);
				if (expression2 != null)
				{
					return expression2.optimize(visitor, contextInfo);
				}
			}
			// With zero on the right, string-length(arg) becomes not(arg) for codes 50 and 55,
			// boolean(arg) for 51 and 52, constant true for 54 and constant false for 53. Other
			// codes fall through. Since isZero(null) is false, a right side that is not a literal
			// never matches.
			if (lhs.isCallOn(ikvm.@internal.ClassLiteral<StringLength_1>.Value) && isZero(other))
			{
				if (!assertionsDisabled && !(lhs is SystemFunctionCall))
				{
					throw new java.lang.AssertionError();
				}
				Expression arg = ((SystemFunctionCall)lhs).getArg(0);
				switch (vc.getOperator())
				{
				case 50:
				case 55:
					return SystemFunction.makeCall("not", vc.getRetainedStaticContext(), new Expression[] { arg });
				case 51:
				case 52:
					return SystemFunction.makeCall("boolean", vc.getRetainedStaticContext(), new Expression[] { arg });
				case 54:
					return Literal.makeLiteral(BooleanValue.TRUE, vc);
				case 53:
					return Literal.makeLiteral(BooleanValue.FALSE, vc);
				}
			}
			// With zero on the left, the codes are mirrored: 50 and 54 give not(arg), 51 and 53
			// give boolean(arg), 55 gives true and 52 gives false.
			if (rhs.isCallOn(ikvm.@internal.ClassLiteral<StringLength_1>.Value) && isZero(gv))
			{
				if (!assertionsDisabled && !(rhs is SystemFunctionCall))
				{
					throw new java.lang.AssertionError();
				}
				Expression arg = ((SystemFunctionCall)rhs).getArg(0);
				switch (vc.getOperator())
				{
				case 50:
				case 54:
					return SystemFunction.makeCall("not", vc.getRetainedStaticContext(), new Expression[] { arg });
				case 51:
				case 53:
					return SystemFunction.makeCall("boolean", vc.getRetainedStaticContext(), new Expression[] { arg });
				case 55:
					return Literal.makeLiteral(BooleanValue.TRUE, vc);
				case 52:
					return Literal.makeLiteral(BooleanValue.FALSE, vc);
				}
			}
			// The left side is string-like and is compared with a zero-length string literal under
			// the codepoint comparer, and the comparison does not give true on empty input. In
			// that case codes 51 and 52 become boolean(lhs). Codes 50 and 55 become not(lhs) only
			// when the cardinality code of lhs is 16384; otherwise they fall through.
			int primitiveType = lhs.getItemType().getPrimitiveType();
			if (primitiveType == 513 || primitiveType == 529 || primitiveType == 631)
			{
				if (vc.getResultWhenEmpty() != BooleanValue.TRUE && rhs is Literal && ((Literal)rhs).getValue() is StringValue && ((StringValue)((Literal)rhs).getValue()).isZeroLength() && atomicComparer is CodepointCollatingComparer)
				{
					switch (vc.getOperator())
					{
					case 51:
					case 52:
						return SystemFunction.makeCall("boolean", vc.getRetainedStaticContext(), new Expression[] { lhs });
					case 50:
					case 55:
						if (lhs.getCardinality() == 16384)
						{
							return SystemFunction.makeCall("not", vc.getRetainedStaticContext(), new Expression[] { lhs });
						}
						break;
					}
				}
			}
			// Mirror of the previous rewrite for an empty string on the left, using codes 51 and
			// 53 for boolean() and codes 50 and 54 for not().
			int primitiveType2 = rhs.getItemType().getPrimitiveType();
			if (primitiveType2 == 513 || primitiveType2 == 529 || primitiveType2 == 631)
			{
				if (vc.getResultWhenEmpty() != BooleanValue.TRUE && lhs is Literal && ((Literal)lhs).getValue() is StringValue && ((StringValue)((Literal)lhs).getValue()).isZeroLength() && atomicComparer is CodepointCollatingComparer)
				{
					switch (vc.getOperator())
					{
					case 51:
					case 53:
						return SystemFunction.makeCall("boolean", vc.getRetainedStaticContext(), new Expression[] { rhs });
					case 50:
					case 54:
						if (rhs.getCardinality() == 16384)
						{
							return SystemFunction.makeCall("not", vc.getRetainedStaticContext(), new Expression[] { rhs });
						}
						break;
					}
				}
			}
			// A string-like operand with cardinality code 16384, compared under codepoint
			// collation with a constant string, becomes CompareToStringConstant. When the constant
			// is on the left, the operator is inverted so the operand still comes first.
			if (other is StringValue && lhs.getCardinality() == 16384 && vc.getResultWhenEmpty() != BooleanValue.TRUE && atomicComparer is CodepointCollatingComparer && isStringLike(lhs.getItemType()))
			{
				return new CompareToStringConstant(lhs, vc.getOperator(), ((StringValue)other).getStringValue());
			}
			if (gv is StringValue && rhs.getCardinality() == 16384 && vc.getResultWhenEmpty() != BooleanValue.TRUE && atomicComparer is CodepointCollatingComparer && isStringLike(rhs.getItemType()))
			{
				return new CompareToStringConstant(rhs, Token.inverse(vc.getOperator()), ((StringValue)gv).getStringValue());
			}
			// An integer constant on the right becomes CompareToIntegerConstant when the left side
			// is numeric with cardinality code 16384 and the comparer is the codepoint comparer
			// instance.
			if (other is Int64Value && lhs.getCardinality() == 16384 && atomicComparer == CodepointCollatingComparer.getInstance() && NumericType.isNumericType(lhs.getItemType()))
			{
				return new CompareToIntegerConstant(lhs, vc.getOperator(), ((Int64Value)other).longValue());
			}
			// Constant on the left, with the operator inverted; this guard checks only cardinality
			// and numeric type.
			if (gv is Int64Value && rhs.getCardinality() == 16384 && NumericType.isNumericType(rhs.getItemType()))
			{
				return new CompareToIntegerConstant(rhs, Token.inverse(vc.getOperator()), ((Int64Value)gv).longValue());
			}
			// Both sides must have primitive type code 514 and cardinality code 16384, exactly one
			// side must be a literal, and the code must be 50 or 51. The literal's value is read
			// as a BooleanValue.
			if (primitiveType == 514 && primitiveType2 == 514 && (op == 50 || op == 51) && lhs.getCardinality() == 16384 && rhs.getCardinality() == 16384 && (lhs is Literal || rhs is Literal))
			{
				Literal literal = (Literal)((!(lhs is Literal)) ? rhs : lhs);
				Expression operand = (!(lhs is Literal)) ? lhs : rhs;
				// negate is true when exactly one of "code is 50" and "literal is true" holds.
				// Code 50 with a false literal gives not(operand); code 51 with a false literal
				// gives the operand itself.
				bool negate = (op == 50) != ((BooleanValue)literal.getValue()).getBooleanValue();
				if (negate)
				{
					Expression notCall = SystemFunction.makeCall("not", vc.getRetainedStaticContext(), new Expression[] { operand });
					if (!assertionsDisabled && notCall == null)
					{
						throw new java.lang.AssertionError();
					}
					ExpressionTool.copyLocationInfo(vc, notCall);
					return notCall.optimize(visitor, contextInfo);
				}
				return operand;
			}
			// generate-id(a) compared with generate-id(b) under code 50 becomes an
			// IdentityComparison of a and b with operator code 20, flagged for generate-id
			// emulation. Both arguments must allow at most one item.
			if (lhs.isCallOn(ikvm.@internal.ClassLiteral<GenerateId_1>.Value) && rhs.isCallOn(ikvm.@internal.ClassLiteral<GenerateId_1>.Value))
			{
				if (!assertionsDisabled && !(lhs is SystemFunctionCall))
				{
					throw new java.lang.AssertionError();
				}
				SystemFunctionCall systemFunctionCall = (SystemFunctionCall)lhs;
				if (!assertionsDisabled && !(rhs is SystemFunctionCall))
				{
					throw new java.lang.AssertionError();
				}
				SystemFunctionCall systemFunctionCall2 = (SystemFunctionCall)rhs;
				if (!Cardinality.allowsMany(systemFunctionCall.getArg(0).getCardinality()) && !Cardinality.allowsMany(systemFunctionCall2.getArg(0).getCardinality()) && op == 50)
				{
					IdentityComparison identityComparison = new IdentityComparison(systemFunctionCall.getArg(0), 20, systemFunctionCall2.getArg(0));
					identityComparison.setGenerateIdEmulation(true);
					ExpressionTool.copyLocationInfo(vc, identityComparison);
					return identityComparison.typeCheck(visitor, contextInfo).optimize(visitor, contextInfo);
				}
			}
			return vc;
		}

		/// <summary>
		/// Used only when the base optimizer declines. Multithreading must be allowed, and select
		/// must be a path starting with a one-argument doc or document call. Each refusal issues a
		/// warning and returns null. The remaining steps, wrapped in snapshot(), are run by a
		/// stream instruction over the context item, and a for-each over the document-call argument
		/// drives it.
		/// </summary>
		public override Expression optimizeSaxonStreamFunction(ExpressionVisitor visitor, ContextItemStaticInfo cisi, Expression select)
		{
			Expression expression = base.optimizeSaxonStreamFunction(visitor, cisi, select);
			if (expression != null)
			{
				return expression;
			}
			if (!config.getBooleanProperty(Feature.ALLOW_MULTITHREADING))
			{
				streamingNotPossible("Cannot use saxon:stream(): multithreading is not enabled", select, visitor);
				return null;
			}
			if (!(select is SlashExpression))
			{
				if (select is DocumentSorter)
				{
					streamingNotPossible("Cannot use saxon:stream(): expression is not provably in document order", select, visitor);
				}
				else
				{
					streamingNotPossible("Cannot use saxon:stream(): not a path expression", select, visitor);
				}
				return null;
			}
			SlashExpression slashExpression = (SlashExpression)select;
			Expression firstStep = slashExpression.getFirstStep();
			// The first step must be a call on doc or document with exactly one argument;
			// otherwise streaming is refused.
			if ((!firstStep.isCallOn(ikvm.@internal.ClassLiteral<Doc>.Value) && !firstStep.isCallOn(ikvm.@internal.ClassLiteral<DocumentFn>.Value)) || ((SystemFunctionCall)firstStep).getArity() != 1)
			{
				streamingNotPossible("Cannot use saxon:stream(): path must start with call on doc#1 or document#1", select, visitor);
				return null;
			}
			SystemFunctionCall systemFunctionCall = (SystemFunctionCall)firstStep;
			Expression remainingSteps = slashExpression.getRemainingSteps();
			Expression expression2 = SystemFunction.makeCall("snapshot", select.getRetainedStaticContext(), new Expression[] { remainingSteps });
			java.util.Set applicableAccumulators = java.util.Collections.emptySet();
			// The configuration's parse options are copied, so setting validation mode 4, no
			// top-level type and no accumulators affects only this stream.
			ParseOptions parseOptions = new ParseOptions(config.getParseOptions());
			parseOptions.setSchemaValidationMode(4);
			parseOptions.setTopLevelType(null);
			parseOptions.setApplicableAccumulators(applicableAccumulators);
			com.weldelia.ee.stream.StreamInstr streamInstr = new com.weldelia.ee.stream.StreamInstr(new ContextItemExpression(), expression2, parseOptions);
			trace("Using streaming for saxon:stream", streamInstr);
			ForEach forEach = new ForEach(systemFunctionCall.getArg(0), streamInstr);
			return forEach.optimize(visitor, cisi);
		}

		/// <summary>
		/// Checks only rules declared streamable. The reasons from isActuallyStreamable, or the
		/// disabled-streaming note, are joined into one XTSE3430 message located at the source
		/// template. With streaming fallback, a fallback line is added and the message is issued as
		/// a warning, and the rule is marked not streamable. Otherwise the exception is thrown.
		/// </summary>
		public override void checkStreamability(XSLTemplate sourceTemplate, TemplateRule compiledTemplate)
		{
			if (compiledTemplate.isDeclaredStreamable())
			{
				java.util.ArrayList arrayList = new java.util.ArrayList();
				bool flag = getConfiguration().isStreamabilityEnabled();
				bool flag2;
				if (!flag)
				{
					arrayList.add("Streaming is disabled for this Saxon Configuration");
					flag2 = false;
				}
				else
				{
					// The cast needs compiledTemplate to be the enterprise template-rule type; the
					// reasons are added to arrayList.
					flag2 = ((com.weldelia.ee.trans.TemplateRuleEE)compiledTemplate).isActuallyStreamable(arrayList);
				}
				if (!flag2)
				{
					bool flag3 = getConfiguration().getBooleanProperty(Feature.STREAMING_FALLBACK);
					java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder("Template rule is declared streamable but it does not satisfy the streamability rules. ");
					java.util.Iterator iterator = arrayList.iterator();
					while (iterator.hasNext())
					{
						string text = (string)iterator.next();
						stringBuilder.append("\n  * ").append(text);
					}
					// The exception's text is taken before the fallback line is appended, so a
					// thrown error never includes that line.
					XPathException ex = new XPathException(stringBuilder.toString());
					ex.setErrorCode("XTSE3430");
					ex.setLocator((javax.xml.transform.SourceLocator)sourceTemplate);
					if (flag3)
					{
						stringBuilder.append("\n  * Falling back to non-streaming implementation");
						sourceTemplate.getStaticContext().issueWarning(stringBuilder.toString(), sourceTemplate);
						compiledTemplate.setDeclaredStreamable(false);
					}
					else
					{
						throw ex;
					}
				}
			}
		}

		/// <summary>
		/// Uses the mapping-expression form when Streamability offers one, otherwise returns expr
		/// unchanged.
		/// </summary>
		public override Expression optimizeForExpressionForStreaming(ForExpression expr)
		{
			Expression expression = com.weldelia.ee.stream.Streamability.rewriteForExpressionAsMappingExpression(expr);
			if (expression != null)
			{
				return expression;
			}
			return expr;
		}

		/// <summary>
		/// Uses the filter-expression form when Streamability offers one, otherwise returns expr
		/// unchanged.
		/// </summary>
		public override Expression optimizeQuantifiedExpressionForStreaming(QuantifiedExpression expr)
		{
			Expression expression = com.weldelia.ee.stream.Streamability.rewriteQuantifiedExpressionAsFilterExpression(expr);
			if (expression != null)
			{
				return expression;
			}
			return expr;
		}

		/// <summary>
		/// With option 32, works on an absolute copy of the path, so pathExp is not changed. A
		/// trailing filter, split first if its predicate is boolean, is converted to a key call
		/// rooted at the absolute path's first step. So is a deeper path whose final predicate
		/// convertToFilterExpression can lift. Returns null whenever a step does not apply.
		/// </summary>
		public override Expression convertPathExpressionToKey(SlashExpression pathExp, ExpressionVisitor visitor)
		{
			if (!isOptionSet(32))
			{
				return null;
			}
			TypeHierarchy typeHierarchy = getConfiguration().getTypeHierarchy();
			Expression expression = pathExp.copy(new RebindingMap());
			if (!(expression is SlashExpression))
			{
				return null;
			}
			SlashExpression slashExpression = ((SlashExpression)expression).tryToMakeAbsolute();
			if (slashExpression != null)
			{
				Expression remainingSteps = slashExpression.getRemainingSteps();
				FilterExpression filterExpression = null;
				if (remainingSteps is FilterExpression)
				{
					filterExpression = (FilterExpression)remainingSteps;
					if (filterExpression.getFilter() is BooleanExpression)
					{
						filterExpression = expandComplexFilter(filterExpression.getSelectExpression(), filterExpression.getFilter());
					}
				}
				else if (remainingSteps is SlashExpression)
				{
					filterExpression = convertToFilterExpression((SlashExpression)remainingSteps, typeHierarchy);
				}
				if (filterExpression != null)
				{
					return convertFilterExpressionToKey(filterExpression, visitor, slashExpression.getFirstStep());
				}
			}
			return null;
		}

		/// <summary>
		/// Applies only to the "EE" edition and to a select that may hold many items. Key
		/// conversion is tried first. Otherwise, if the select is a reference to a looping local
		/// binding, or to a global variable that is not a parameter, the variable is marked indexed
		/// and an IndexedFilterExpression is returned. Any other case returns f.
		/// </summary>
		public override Expression tryIndexedFilter(FilterExpression f, ExpressionVisitor visitor, bool indexFirstOperand, bool contextIsDoc)
		{
			if (!"EE".Equals(visitor.getTargetEdition()))
			{
				return f;
			}
			if (!Cardinality.allowsMany(f.getLhsExpression().getCardinality()))
			{
				return f;
			}
			Expression keyCall = tryToConvertFilterExpressionToKey(f, visitor, contextIsDoc);
			if (keyCall != null)
			{
				return keyCall;
			}
			// Parent pointers in f are restored before the variable-reference checks and the
			// possible reuse of f.
			f.restoreParentPointers();
			if (f.getSelectExpression() is VariableReference)
			{
				VariableReference variableReference = (VariableReference)f.getSelectExpression();
				Binding binding = variableReference.getBinding();
				if (binding is LocalBinding && ExpressionTool.isLoopingReference(variableReference, binding))
				{
					((LocalBinding)binding).setIndexedVariable();
					IndexedFilterExpression indexedFilterExpression = new IndexedFilterExpression(variableReference, (ComparisonExpression)f.getFilter(), indexFirstOperand);
					trace("Created indexed filter expression: ", indexedFilterExpression);
					return indexedFilterExpression;
				}
				if (binding is GlobalVariable && !(binding is GlobalParam))
				{
					((GlobalVariable)binding).setIndexedVariable();
					return new IndexedFilterExpression((VariableReference)f.getSelectExpression(), (ComparisonExpression)f.getFilter(), indexFirstOperand);
				}
			}
			return f;
		}

		/// <summary>
		/// Collects the and-components of f's predicate and of each directly nested filter that is
		/// not positional. It sorts them with comparePredicates and rebuilds the stack from the
		/// innermost base, so the first sorted term is applied first. A positional filter stops the
		/// collection and stays in the base, so no predicate moves across it. Returns f when its
		/// base is not a filter.
		/// </summary>
		public override FilterExpression reorderPredicates(FilterExpression f, ExpressionVisitor visitor, ContextItemStaticInfo cisi)
		{
			Expression baseExpression = f.getBase();
			if (!(baseExpression is FilterExpression))
			{
				return f;
			}
			java.util.ArrayList terms = new java.util.ArrayList();
			addTerms(f.getFilter(), terms);
			while (baseExpression is FilterExpression && !((FilterExpression)baseExpression).isFilterIsPositional())
			{
				Expression filter = ((FilterExpression)baseExpression).getFilter();
				addTerms(filter, terms);
				baseExpression = ((FilterExpression)baseExpression).getBase();
			}
			terms.sort(new PredicateComparator(this));
			java.util.Iterator iterator = terms.iterator();
			while (iterator.hasNext())
			{
				Expression term = (Expression)iterator.next();
				baseExpression = new FilterExpression(baseExpression, term);
			}
			return (FilterExpression)baseExpression;
		}

		/// <summary>
		/// Builds the indexed value by passing the iterator to SearchableValue.
		/// </summary>
		public override GroundedValue makeIndexedValue(SequenceIterator iter)
		{
			return SearchableValue.makeSearchableValue(iter);
		}

		/// <summary>
		/// When the pattern selects through a reference to a GlobalVariable, that variable is
		/// marked indexed; the pattern itself is not changed.
		/// </summary>
		public override void optimizeNodeSetPattern(NodeSetPattern pattern)
		{
			Expression selectionExpression = pattern.getSelectionExpression();
			if (selectionExpression is GlobalVariableReference)
			{
				Binding binding = ((GlobalVariableReference)selectionExpression).getBinding();
				if (binding is GlobalVariable)
				{
					((GlobalVariable)binding).setIndexedVariable();
				}
			}
		}

		/// <summary>
		/// Visits the whole tree with PrepareForStreamingAction; the new Object is only the state
		/// argument, which the action ignores.
		/// </summary>
		public override void prepareForStreaming(Expression exp)
		{
			ExpressionTool.processExpressionTree(exp, new java.lang.Object(), new PrepareForStreamingAction());
		}

		/// <summary>
		/// Without known posture and sweep, the base class decides. A grounded argument is
		/// evaluated eagerly, and any other known posture gives an empty sequence.
		/// </summary>
		public override Sequence evaluateStreamingArgument(Expression expr, XPathContext context)
		{
			com.weldelia.ee.stream.PostureAndSweep postureAndSweep = com.weldelia.ee.stream.Streamability.getPostureAndSweepIfKnown(expr);
			if (postureAndSweep == null)
			{
				return base.evaluateStreamingArgument(expr, context);
			}
			if (postureAndSweep.getPosture() == com.weldelia.ee.stream.Posture.GROUNDED)
			{
				return ExpressionTool.eagerEvaluate(expr, context);
			}
			return EmptySequence.getInstance();
		}

		/// <summary>
		/// Decides whether a path needs sorting into document order. An ItemChecker with a node
		/// test on the first step is looked through to find the start. If the start allows at most
		/// one item and the remaining steps have property 131072, the path needs no sorter. If the
		/// start is a variable reference with that property, sorting depends on exists() of its
		/// tail from position 2.
		/// </summary>
		public override Expression makeConditionalDocumentSorter(DocumentSorter sorter, SlashExpression path)
		{
			Expression firstStep = path.getFirstStep();
			Expression start = firstStep;
			if (firstStep is ItemChecker && ((ItemChecker)firstStep).getRequiredType() is NodeTest)
			{
				start = ((ItemChecker)firstStep).getBaseExpression();
			}
			Expression remainingSteps = path.getRemainingSteps();
			int properties = remainingSteps.getSpecialProperties();
			if (!Cardinality.allowsMany(start.getCardinality()) && (properties & 131072) != 0)
			{
				return path;
			}
			if (start is VariableReference && (properties & 131072) != 0)
			{
				Expression copy = firstStep.copy(new RebindingMap());
				TailExpression tailExpression = new TailExpression(copy, 2);
				Expression condition = SystemFunction.makeCall("exists", sorter.getRetainedStaticContext(), new Expression[] { tailExpression });
				return new ConditionalSorter(condition, sorter);
			}
			return sorter;
		}

		/// <summary>
		/// Replaces a call by a copy of the function's body inside one let per parameter. Needs
		/// option 8, no inlining already under way for this call, and unclassified streamability.
		/// The inlinability decision is computed once and cached on the function. Returns the call
		/// unchanged when inlining is refused or re-checking the body raises XPathException.
		/// </summary>
		public override Expression tryInlineFunctionCall(UserFunctionCall functionCall, ExpressionVisitor visitor, ContextItemStaticInfo contextItemType)
		{
			if (!isOptionSet(8))
			{
				return functionCall;
			}
			if (functionCall.isBeingInlined())
			{
				return functionCall;
			}
			UserFunction function = functionCall.getFunction();
			java.lang.Boolean inlineableFlag = function.isInlineable();
			bool inlineable;
			if (function.getDeclaredStreamability() != FunctionStreamability.UNCLASSIFIED)
			{
				inlineable = false;
			}
			else if (inlineableFlag == null)
			{
				// A function with no body yet cannot be assessed; the cached flag stays unset, so
				// a later call tries again.
				if (function.getBody() == null)
				{
					return functionCall;
				}
				java.util.ArrayList calledFunctions = new java.util.ArrayList(10);
				ExpressionTool.gatherCalledFunctions(function.getBody(), calledFunctions);
				// Inlining is refused when the body calls other functions, changes the XSLT
				// context, exceeds the configured size threshold, is a memo function, depends on
				// focus, or belongs to another package than the call.
				inlineable = !(!calledFunctions.isEmpty()
					|| ExpressionTool.changesXsltContext(function.getBody())
					|| ExpressionTool.expressionSize(function.getBody()) > ((java.lang.Integer)config.getConfigurationProperty(Feature.THRESHOLD_FOR_FUNCTION_INLINING)).intValue()
					|| function.isMemoFunction()
					|| ExpressionTool.dependsOnFocus(function.getBody())
					|| functionCall.getRetainedStaticContext().getPackageData() != function.getPackageData());
				function.setInlineable(inlineable);
			}
			else
			{
				inlineable = inlineableFlag.booleanValue();
			}
			if (inlineable)
			{
				functionCall.setBeingInlined(true);
				function.markAsInlined();
				Expression body = function.getBody().copy(new RebindingMap());
				body.setRetainedStaticContext(function.getRetainedStaticContext());
				UserFunctionParameter[] parameters = function.getParameterDefinitions();
				// Parameters are wrapped from last to first, so the first parameter's let ends
				// outermost. For f($a, $b) the result is let $a := arg0 return let $b := arg1
				// return body. References in the body are rebound to each let, and each argument
				// is copied.
				for (int i = parameters.Length - 1; i >= 0; i += -1)
				{
					UserFunctionParameter parameter = parameters[i];
					LetExpression letExpression = new LetExpression();
					letExpression.setRequiredType(parameter.getRequiredType());
					letExpression.setVariableQName(parameter.getVariableQName());
					letExpression.setSequence(functionCall.getArg(i).copy(new RebindingMap()));
					letExpression.setAction(body);
					letExpression.setRetainedStaticContext(function.getRetainedStaticContext());
					ExpressionTool.rebindVariableReferences(body, parameter, letExpression);
					body = letExpression;
				}
				try
				{
					StructuredQName functionName = function.getFunctionName();
					trace("Moved function " + ((functionName != null) ? functionName.getDisplayName() : "(anonymous)") + " inline: ", body);
					body = body.simplify();
					// Warnings are suppressed while the inlined body is simplified, type-checked
					// and optimized, and the previous setting is restored before returning.
					bool suppressWarnings = visitor.isSuppressWarnings();
					visitor.setSuppressWarnings(true);
					body = body.typeCheck(visitor, contextItemType);
					body = ExpressionTool.optimizeComponentBody(body, null, visitor, contextItemType, true);
					// Unless the function's determinism is PROACTIVE, the body gets static
					// property 8388608.
					if (function.getDeterminism() != UserFunction.Determinism.PROACTIVE)
					{
						body.setStaticProperty(8388608);
					}
					visitor.setSuppressWarnings(suppressWarnings);
					functionCall.setBeingInlined(false);
					return body;
				}
				catch (XPathException)
				{
					return functionCall;
				}
			}
			return functionCall;
		}

		/// <summary>
		/// Turns a choose with at least 4 conditions into a SwitchExpression, when compiling for
		/// "EE" with option 512. Every other condition must go through processSwitchCondition under
		/// the choose's default collation. Any mismatch returns choose unchanged, while a failed
		/// makeIndex returns null.
		/// </summary>
		public override Expression trySwitch(Choose choose, ExpressionVisitor visitor)
		{
			if (!"EE".Equals(visitor.getTargetEdition()) || !isOptionSet(512))
			{
				return choose;
			}
			if (choose.getNumberOfConditions() < 4)
			{
				return choose;
			}
			SwitchExpression.SwitchCaseInfo info = new SwitchExpression.SwitchCaseInfo();
			info.commonlhs = null;
			info.commontype = null;
			info.index = new java.util.HashMap(choose.getNumberOfConditions());
			string collationName = choose.getRetainedStaticContext().getDefaultCollationName();
			try
			{
				info.collation = getConfiguration().getCollation(collationName);
			}
			catch (XPathException)
			{
				return choose;
			}
			// Without a final default condition, the switch yields the empty sequence.
			info.defaultAction = Literal.makeEmptySequence();
			int conditions = choose.getNumberOfConditions();
			for (int i = 0; i < conditions; i++)
			{
				Expression condition = choose.getCondition(i);
				// Only the last condition can become the default action, and only when its
				// effective boolean value is statically true; an always-true condition earlier is
				// processed like the rest.
				bool isDefault = i == conditions - 1 && Literal.hasEffectiveBooleanValue(condition, true);
				if (isDefault)
				{
					info.defaultAction = choose.getAction(i);
				}
				else
				{
					// A condition with a different default collation than the choose makes the
					// table unusable.
					if (!collationName.Equals(condition.getRetainedStaticContext().getDefaultCollationName()))
					{
						return choose;
					}
					if (!processSwitchCondition(condition, choose.getAction(i), info))
					{
						return choose;
					}
				}
			}
			if (!info.makeIndex())
			{
				return null;
			}
			return new SwitchExpression(info);
		}

		/// <summary>
		/// Merges or-ed comparisons that share a left operand into one GeneralComparison20 with
		/// operator code 6, whose right side is a block of the grouped right operands. For example,
		/// three comparisons of a with 1, 2 and 3 become one comparison of a against (1, 2, 3). The
		/// result is type-checked and optimized. A result that is a general comparison also goes
		/// through optimizeGeneralComparison.
		/// </summary>
		public override Expression tryGeneralComparison(ExpressionVisitor visitor, ContextItemStaticInfo contextItemType, OrExpression orExpr)
		{
			int commonParts = 0;
			java.util.HashMap map = new java.util.HashMap();
			java.util.ArrayList otherExps = new java.util.ArrayList();
			commonParts = gatherOrExpressions(commonParts, visitor, contextItemType, map, otherExps, orExpr);
			// Two comparisons on one operand give commonParts 1 and are left as they are; three
			// give 2 and are merged.
			if (commonParts <= 1)
			{
				return orExpr;
			}
			Expression result = null;
			Expression current = null;
			RetainedStaticContext retainedStaticContext = orExpr.getRetainedStaticContext();
			// Groups are or-ed in the HashMap's iteration order, which need not match source
			// order; kept-apart leaves follow them.
			java.util.Iterator iterator = map.entrySet().iterator();
			while (iterator.hasNext())
			{
				java.util.Map.Entry entry = (java.util.Map.Entry)iterator.next();
				GeneralComparison20 generalComparison = new GeneralComparison20((Expression)entry.getKey(), 6, Block.makeBlock((java.util.List)entry.getValue()));
				generalComparison.setRetainedStaticContext(retainedStaticContext);
				Expression comparison = generalComparison;
				// A null result from typeCheck keeps the unchecked comparison.
				Expression checkedComparison = generalComparison.typeCheck(visitor, contextItemType);
				if (checkedComparison != null)
				{
					comparison = checkedComparison;
				}
				if (current != null)
				{
					result = new OrExpression(current, comparison);
					current = result;
				}
				else
				{
					current = comparison;
					result = current;
				}
			}
			current = result;
			iterator = otherExps.iterator();
			while (iterator.hasNext())
			{
				Expression otherExpression = (Expression)iterator.next();
				if (current != null)
				{
					result = new OrExpression(current, otherExpression);
					current = result;
				}
				else
				{
					current = otherExpression;
				}
			}
			if (result != null)
			{
				result = result.typeCheck(visitor, contextItemType).optimize(visitor, contextItemType);
				if (result is GeneralComparison)
				{
					return optimizeGeneralComparison(visitor, (GeneralComparison)result, false, contextItemType);
				}
				return result;
			}
			return orExpr;
		}

		/// <summary>
		/// With option 2, GlobalExtractor moves parts of expr into global variables through the
		/// manager and its result is returned; without the option the result is null.
		/// </summary>
		public override Expression promoteExpressionsToGlobal(Expression expr, GlobalVariableManager globalVariableManager, ExpressionVisitor visitor)
		{
			if (isOptionSet(2))
			{
				GlobalExtractor globalExtractor = new GlobalExtractor(expr, globalVariableManager, visitor);
				return globalExtractor.extractGlobals();
			}
			return null;
		}

		/// <summary>
		/// With option 128, CommonSubexpressionPromoter rewrites the expression; otherwise it is
		/// returned as given.
		/// </summary>
		public override Expression eliminateCommonSubexpressions(Expression @in)
		{
			if (isOptionSet(128))
			{
				return new CommonSubexpressionPromoter(this).promoteCommonSubexpressions(@in);
			}
			return @in;
		}

		/// <summary>
		/// When multithreading is allowed, a ForEach becomes a MultithreadedForEach with the same
		/// select, action and thread-count expression, keeping its instruction flag. Anything else
		/// is returned unchanged.
		/// </summary>
		public override Expression generateMultithreadedInstruction(Expression instruction)
		{
			if (instruction is ForEach && config.getBooleanProperty(Feature.ALLOW_MULTITHREADING))
			{
				ForEach forEach = (ForEach)instruction;
				MultithreadedForEach multithreadedForEach = new MultithreadedForEach(forEach.getSelectExpression(), forEach.getActionExpression(), false, forEach.getNumberOfThreadsExpression());
				multithreadedForEach.setInstruction(forEach.isInstruction());
				return multithreadedForEach;
			}
			return instruction;
		}

		/// <summary>
		/// Literals, variable references and compiled expressions are returned as they are.
		/// Otherwise the concrete compiler service compiles expr, and expr itself is returned when
		/// it reports CannotCompileException.
		/// </summary>
		public override Expression compileToByteCode(ICompilerService compilerService, Expression expr, string objectName, int evaluationMethods)
		{
			if (expr is com.weldelia.ee.bytecode.CompiledExpression || expr is Literal || expr is VariableReference)
			{
				return expr;
			}
			try
			{
				return ((com.weldelia.ee.bytecode.util.CompilerService)compilerService).compileToByteCode(expr, objectName, evaluationMethods);
			}
			catch (com.weldelia.ee.bytecode.util.CannotCompileException)
			{
				return expr;
			}
		}

		/// <summary>
		/// Replaces an xsl:number with level code 2 on the context item by a lookup of a generated
		/// accumulator. The count pattern, or a name test from the context type, adds 1, and a from
		/// pattern resets the value to 0. Patterns that contain variables or set current, and
		/// context types that may be attributes or namespaces, give null.
		/// </summary>
		public override Expression optimizeNumberInstruction(NumberInstruction ni, ContextItemStaticInfo contextInfo)
		{
			if (ni.getLevel() != 2 || !(ni.getSelect() is ContextItemExpression))
			{
				return null;
			}
			Pattern pattern = ni.getCount();
			// Without a count pattern, the context item type must be a NameTest, which becomes the
			// pattern.
			if (pattern == null)
			{
				if (!(contextInfo.getItemType() is NameTest))
				{
					return null;
				}
				pattern = new NodeTestPattern((NameTest)contextInfo.getItemType());
			}
			Pattern pattern2 = ni.getFrom();
			if (Pattern.patternContainsVariable(pattern) || Pattern.patternContainsVariable(pattern2))
			{
				return null;
			}
			if (pattern is PatternThatSetsCurrent || pattern2 is PatternThatSetsCurrent)
			{
				return null;
			}
			TypeHierarchy typeHierarchy = getConfiguration().getTypeHierarchy();
			if (typeHierarchy.relationship(contextInfo.getItemType(), NodeKindTest.ATTRIBUTE) != Affinity.DISJOINT)
			{
				return null;
			}
			if (typeHierarchy.relationship(contextInfo.getItemType(), NodeKindTest.NAMESPACE) != Affinity.DISJOINT)
			{
				return null;
			}
			SlotManager slotManager = getConfiguration().makeSlotManager();
			StructuredQName varname = new StructuredQName("", "", "value");
			// The value variable is allocated before any other slot; allocateSlots below starts
			// the rule's own slots at 1.
			slotManager.allocateSlotNumber(varname);
			SuppliedParameterReference left = new SuppliedParameterReference(0);
			ArithmeticExpression arithmeticExpression = new ArithmeticExpression(left, 15, Literal.makeLiteral(Int64Value.PLUS_ONE, ni));
			arithmeticExpression.setCalculator(Calculator.ANY_ANY[0]);
			arithmeticExpression.setRetainedStaticContext(ni.getRetainedStaticContext());
			ExpressionTool.allocateSlots(arithmeticExpression, 1, slotManager);
			AccumulatorRule accumulatorRule = new AccumulatorRule(arithmeticExpression, slotManager, false);
			// The counting rule has rank 0 and priority 0.0, the from rule rank 1 and priority
			// 1.0, and the intersect rule rank 2 and priority 2.0. A node matching both patterns
			// is ranked with the intersect rule, which sets the value to 1.
			Rule rule = new Rule(pattern, (RuleTarget)accumulatorRule, 0, 0, 0.0, 0, 0);
			StructuredQName structuredQName = new StructuredQName("anon", "http://ns.weldelia.com/anonymous-type", "n" + ni.GetHashCode());
			SimpleMode simpleMode = new SimpleMode(structuredQName);
			simpleMode.addRule(pattern, rule);
			if (pattern2 != null)
			{
				accumulatorRule = new AccumulatorRule(Literal.makeLiteral(Int64Value.ZERO, ni), slotManager, false);
				rule = new Rule(pattern2, (RuleTarget)accumulatorRule, 1, 0, 1.0, 0, 0);
				simpleMode.addRule(pattern2, rule);
				// The intersect rule is added only when the count and from item types can overlap.
				if (typeHierarchy.relationship(pattern.getItemType(), pattern2.getItemType()) != Affinity.DISJOINT)
				{
					IntersectPattern intersectPattern = new IntersectPattern(pattern2, pattern);
					accumulatorRule = new AccumulatorRule(Literal.makeLiteral(Int64Value.PLUS_ONE, ni), slotManager, false);
					rule = new Rule(intersectPattern, (RuleTarget)accumulatorRule, 2, 0, 2.0, 0, 0);
					simpleMode.addRule(intersectPattern, rule);
				}
			}
			simpleMode.allocateAllPatternSlots();
			try
			{
				// Rankings are computed once every rule is in the mode; a failure abandons the
				// rewrite with null.
				simpleMode.computeRankings(1);
			}
			catch (XPathException)
			{
				return null;
			}
			Accumulator accumulator = new Accumulator();
			accumulator.setType(SequenceType.SINGLE_INTEGER);
			accumulator.setPreDescentRules(simpleMode);
			accumulator.setAccumulatorName(structuredQName);
			accumulator.setInitialValueExpression(Literal.makeLiteral(Int64Value.ZERO, ni));
			accumulator.setSlotManagerForInitialValueExpression(getConfiguration().makeSlotManager());
			accumulator.setUniversallyApplicable(true);
			// The package data is cast to StylesheetPackage, and the accumulator is registered
			// there as a private component with a universally applicable flag.
			StylesheetPackage stylesheetPackage = (StylesheetPackage)ni.getPackageData();
			AccumulatorRegistry accumulatorRegistry = stylesheetPackage.getAccumulatorRegistry();
			accumulatorRegistry.addAccumulator(accumulator);
			Component component = Component.makeComponent(accumulator, Visibility.PRIVATE, VisibilityProvenance.DEFAULTED, stylesheetPackage, stylesheetPackage);
			accumulator.setDeclaringComponent(component);
			try
			{
				SystemFunction systemFunction = XSLT30FunctionSet.getInstance().makeFunction("accumulator-before", 1);
				systemFunction.setRetainedStaticContext(ni.getRetainedStaticContext());
				Expression[] array = new Expression[1];
				array[0] = new StringLiteral(java.lang.CharSequence.Cast(structuredQName.getEQName()));
				Expression expression = systemFunction.makeFunctionCall(array);
				// The accumulator-before call is filtered with CompareToIntegerConstant on the
				// context item, using code 51 and 0.
				CompareToIntegerConstant receiver = new CompareToIntegerConstant(new ContextItemExpression(), 51, 0L);
				Expression expression2 = new FilterExpression(expression, receiver);
				if (!(ni.getSelect() is ContextItemExpression))
				{
					expression2 = new SlashExpression(ni.getSelect(), (FilterExpression)expression2);
				}
				ExpressionTool.copyLocationInfo(ni, expression2);
				expression2.setRetainedStaticContext(ni.getRetainedStaticContext());
				trace("Replaced xsl:number instruction by accumulator", expression2);
				return expression2;
			}
			catch (XPathException ex)
			{
				// Failure to build the accumulator-before call is raised as AssertionError, not
				// turned into null.
				throw new java.lang.AssertionError(ex);
			}
		}

		/// <summary>
		/// Checks a declared streamability category against the posture and sweep computed for the
		/// body with an absent context item. Each failed check calls unstreamableFunction with a
		/// message, which gives a warning with fallback or a compile error. Only the first failing
		/// check of a category is reported, and UNCLASSIFIED functions are not checked.
		/// </summary>
		public override void assessFunctionStreamability(XSLFunction sourceFunction, UserFunction compiledFunction)
		{
			FunctionStreamability declaredStreamability = compiledFunction.getDeclaredStreamability();
			if (declaredStreamability == FunctionStreamability.UNCLASSIFIED)
			{
				return;
			}
			java.util.ArrayList arrayList = new java.util.ArrayList();
			com.weldelia.ee.stream.PostureAndSweep streamability = com.weldelia.ee.stream.Streamability.getStreamability(compiledFunction.getBody(), com.weldelia.ee.trans.ContextItemStaticInfoEE.ANY_ABSENT, arrayList);
			if (declaredStreamability == FunctionStreamability.ABSORBING)
			{
				// Absorbing needs a body that is neither roaming nor free-ranging, with every
				// collected reason in the message. Beyond that it must also be grounded.
				if (streamability.getPosture() == com.weldelia.ee.stream.Posture.ROAMING || streamability.getSweep() == com.weldelia.ee.stream.Sweep.FREE_RANGING)
				{
					java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder("Function " + compiledFunction.getFunctionName().getDisplayName() + " is not streamable");
					java.util.Iterator iterator = arrayList.iterator();
					while (iterator.hasNext())
					{
						string text = (string)iterator.next();
						stringBuilder.append(". ").append(text);
					}
					unstreamableFunction(sourceFunction, compiledFunction, stringBuilder.toString());
				}
				else if (streamability.getPosture() != com.weldelia.ee.stream.Posture.GROUNDED)
				{
					string message = "A function with streamability=absorbing must return grounded items";
					unstreamableFunction(sourceFunction, compiledFunction, message);
				}
			}
			else if (declaredStreamability == FunctionStreamability.ASCENT)
			{
				// Ascent, filter, inspection and shallow-descent all first require the first
				// parameter to accept at most one item.
				if (Cardinality.allowsMany(compiledFunction.getArgumentType(0).getCardinality()))
				{
					string message2 = "The first argument of a function with streamability=ascent must not accept a sequence of more than one item";
					unstreamableFunction(sourceFunction, compiledFunction, message2);
				}
				else if (streamability.getPosture() != com.weldelia.ee.stream.Posture.GROUNDED && streamability.getPosture() != com.weldelia.ee.stream.Posture.CLIMBING)
				{
					string message3 = "A function with streamability=ascent must return either grounded items or nodes reachable via the ancestor-or-self axis";
					unstreamableFunction(sourceFunction, compiledFunction, message3);
				}
				else if (streamability.getSweep() != com.weldelia.ee.stream.Sweep.MOTIONLESS)
				{
					string message4 = "A function with streamability=ascent must not consume the input stream";
					unstreamableFunction(sourceFunction, compiledFunction, message4);
				}
			}
			else if (declaredStreamability == FunctionStreamability.FILTER)
			{
				if (Cardinality.allowsMany(compiledFunction.getArgumentType(0).getCardinality()))
				{
					string message5 = "The first argument of a function with streamability=filter must not accept a sequence of more than one item";
					unstreamableFunction(sourceFunction, compiledFunction, message5);
				}
				else if (streamability.getPosture() != com.weldelia.ee.stream.Posture.STRIDING)
				{
					string message6 = "A function with streamability=filter must return striding nodes";
					unstreamableFunction(sourceFunction, compiledFunction, message6);
				}
				else if (streamability.getSweep() != com.weldelia.ee.stream.Sweep.MOTIONLESS)
				{
					string message7 = "A function with streamability=filter must not consume the input stream";
					unstreamableFunction(sourceFunction, compiledFunction, message7);
				}
			}
			else if (declaredStreamability == FunctionStreamability.INSPECTION)
			{
				if (Cardinality.allowsMany(compiledFunction.getArgumentType(0).getCardinality()))
				{
					string message8 = "The first argument of a function with streamability=inspection must not accept a sequence of more than one item";
					unstreamableFunction(sourceFunction, compiledFunction, message8);
				}
				else if (streamability.getPosture() != com.weldelia.ee.stream.Posture.GROUNDED)
				{
					string message9 = "A function with streamability=inspection must not return streamed nodes";
					unstreamableFunction(sourceFunction, compiledFunction, message9);
				}
				else if (streamability.getSweep() != com.weldelia.ee.stream.Sweep.MOTIONLESS)
				{
					string message10 = "A function with streamability=inspection must not consume the input stream";
					unstreamableFunction(sourceFunction, compiledFunction, message10);
				}
			}
			else if (declaredStreamability == FunctionStreamability.SHALLOW_DESCENT)
			{
				if (Cardinality.allowsMany(compiledFunction.getArgumentType(0).getCardinality()))
				{
					string message11 = "The first argument of a function with streamability=shallow-descent must not accept a sequence of more than one item";
					unstreamableFunction(sourceFunction, compiledFunction, message11);
				}
				else if (streamability.getPosture() != com.weldelia.ee.stream.Posture.STRIDING)
				{
					string message12 = "A function with streamability=shallow-descent must be striding (that is, must return nodes reachable via the child or attribute axis)";
					unstreamableFunction(sourceFunction, compiledFunction, message12);
				}
				else if (streamability.getSweep() == com.weldelia.ee.stream.Sweep.FREE_RANGING)
				{
					string message13 = "The function body is free-ranging";
					unstreamableFunction(sourceFunction, compiledFunction, message13);
				}
			}
		}

		/// <summary>
		/// Adapts comparePredicates to java.util.Comparator for the sort in reorderPredicates. The
		/// other members forward to the interface's default methods, and equals uses the object's
		/// own Equals.
		/// </summary>
		private sealed class PredicateComparator : java.util.Comparator
		{
			private readonly OptimizerEE optimizer;

			internal PredicateComparator(OptimizerEE optimizer)
			{
				this.optimizer = optimizer;
			}

			public int compare(object first, object second)
			{
				return optimizer.comparePredicates((Expression)first, (Expression)second);
			}

			public java.util.Comparator thenComparing(java.util.Comparator other)
			{
				return java.util.Comparator.__DefaultMethods.thenComparing(this, other);
			}

			public bool equals(object other)
			{
				return Equals(other);
			}

			public java.util.Comparator reversed()
			{
				return java.util.Comparator.__DefaultMethods.reversed(this);
			}

			public java.util.Comparator thenComparing(java.util.function.Function keyExtractor, java.util.Comparator keyComparator)
			{
				return java.util.Comparator.__DefaultMethods.thenComparing(this, keyExtractor, keyComparator);
			}

			public java.util.Comparator thenComparing(java.util.function.Function keyExtractor)
			{
				return java.util.Comparator.__DefaultMethods.thenComparing(this, keyExtractor);
			}

			public java.util.Comparator thenComparingInt(java.util.function.ToIntFunction keyExtractor)
			{
				return java.util.Comparator.__DefaultMethods.thenComparingInt(this, keyExtractor);
			}

			public java.util.Comparator thenComparingLong(java.util.function.ToLongFunction keyExtractor)
			{
				return java.util.Comparator.__DefaultMethods.thenComparingLong(this, keyExtractor);
			}

			public java.util.Comparator thenComparingDouble(java.util.function.ToDoubleFunction keyExtractor)
			{
				return java.util.Comparator.__DefaultMethods.thenComparingDouble(this, keyExtractor);
			}
		}

		/// <summary>
		/// Per-node action used by prepareForStreaming; it forwards each node and the unused state
		/// to prepareExpressionForStreaming.
		/// </summary>
		private sealed class PrepareForStreamingAction : ExpressionAction
		{
			internal PrepareForStreamingAction()
			{
			}

			public bool process(Expression e, object context)
			{
				return prepareExpressionForStreaming(e, context);
			}
		}
	}
}
