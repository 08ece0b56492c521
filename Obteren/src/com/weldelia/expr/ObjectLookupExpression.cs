using System;
namespace com.weldelia.expr
{
	using ExpressionVisitor = net.sf.saxon.expr.parser.ExpressionVisitor;
	using ContextItemStaticInfo = net.sf.saxon.expr.parser.ContextItemStaticInfo;
	using LookupExpression = net.sf.saxon.expr.LookupExpression;
	using RebindingMap = net.sf.saxon.expr.parser.RebindingMap;
	using Function = net.sf.saxon.om.Function;
	using CurriedFunction = net.sf.saxon.functions.hof.CurriedFunction;
	using SequenceType = net.sf.saxon.value.SequenceType;
	using ExpressionTool = net.sf.saxon.expr.parser.ExpressionTool;
	using ItemMappingFunction = net.sf.saxon.expr.ItemMappingFunction;
	using ItemMappingIterator = net.sf.saxon.expr.ItemMappingIterator;
	using RoleDiagnostic = net.sf.saxon.expr.parser.RoleDiagnostic;
	using TypeChecker = net.sf.saxon.expr.parser.TypeChecker;
	using XPathContext = net.sf.saxon.expr.XPathContext;
	using Configuration = net.sf.saxon.Configuration;
	using ObjectMap = com.weldelia.functions.extfn.ObjectMap;
	using GroundedValue = net.sf.saxon.om.GroundedValue;
	using Item = net.sf.saxon.om.Item;
	using Sequence = net.sf.saxon.om.Sequence;
	using SequenceIterator = net.sf.saxon.om.SequenceIterator;
	using Map = java.util.Map;
	using Class = java.lang.Class;
	using AnyItemType = net.sf.saxon.type.AnyItemType;
	using ItemType = net.sf.saxon.type.ItemType;
	using BuiltInAtomicType = net.sf.saxon.type.BuiltInAtomicType;
	using ErrorType = net.sf.saxon.type.ErrorType;
	using JavaExternalObjectType = net.sf.saxon.type.JavaExternalObjectType;
	using XPathException = net.sf.saxon.trans.XPathException;
	using StringLiteral = net.sf.saxon.expr.StringLiteral;
	using ObjectValue = net.sf.saxon.value.ObjectValue;
	using StringValue = net.sf.saxon.value.StringValue;

	/// <summary>
	/// Expression used when a path through a saxon predicate result is an Object
	/// </summary>
	public class ObjectLookupExpression : LookupExpression
	{
		/// <summary>
		/// Set only by typeCheck when the key is a string literal naming a method; while it stays
		/// null, iterate looks the key up at run time for every item.
		/// </summary>
		private Function reflexiveFunction;

		/// <summary>
		/// Constructor 
		/// </summary>
		/// <param name="start">Expression to compute the Object</param>
		/// <param name="step">key attribute used to access map value</param>
		public ObjectLookupExpression(net.sf.saxon.expr.Expression start, net.sf.saxon.expr.Expression step) : base(start, step)
		{
			reflexiveFunction = null;
		}

		/// <summary>
		/// Return a copy of this expression 
		/// </summary>
		/// <param name="rebindings">Rebinding map</param>
		/// <returns>Copy of this expression</returns>
		public override LookupExpression copy(RebindingMap rebindings)
		{
			// Both operands are copied with the rebindings, so the copy shares no subexpression
			// with this one.
			ObjectLookupExpression exp = new ObjectLookupExpression(getLhsExpression().copy(rebindings), getRhsExpression().copy(rebindings));
			ExpressionTool.copyLocationInfo(this, exp);
			// An object lookup is never an array or map lookup, so both flags are cleared on the
			// copy whatever this expression holds.
			exp.isArrayLookup = (false);
			exp.isMapLookup = (false);
			exp.isSingleEntry = (isSingleEntry);
			exp.isSingleContainer = (isSingleContainer);
			return exp;
		}

		private sealed class ReflexiveFunctionMapper : ItemMappingFunction
		{
			private readonly ObjectLookupExpression expression;

			internal ReflexiveFunctionMapper(ObjectLookupExpression expression)
			{
				this.expression = expression;
			}

			public Item mapItem(Item item)
			{
				// Each object on the left side gets its own curried function with that object
				// bound as the first argument.
				return expression.curryReflexiveFunction(item);
			}
		}

		/// <summary>
		/// Evaluate the expression, returning a curried function
		/// </summary>
		/// <param name="item">the object</param>
		/// <returns>function representing curried executing method</returns>
		private Item curryReflexiveFunction(Item item)
		{
			// Only slot 0 is filled; the other slots stay null and are left for the caller to
			// supply when the curried function is applied. An arity of zero would make this
			// assignment throw.
			Sequence[] arguments = new Sequence[reflexiveFunction.getArity()];
			arguments[0] = item;
			return new CurriedFunction(reflexiveFunction, arguments);
		}

		private sealed class ObjectMapMapper : ItemMappingFunction
		{
			private readonly Configuration config;
			private readonly string key;
			private readonly GroundedValue index;

			internal ObjectMapMapper(Configuration config, string key, GroundedValue index)
			{
				this.config = config;
				this.key = key;
				this.index = index;
			}

			public Item mapItem(Item item)
			{
				return ObjectLookupExpression.lookupInObject(config, key, index, item);
			}
		}

		/// <summary>
		/// look up the key in the value and return the Object
		/// </summary>
		/// <param name="config">config Saxon configuration</param>
		/// <param name="key">key in Object</param>
		/// <param name="val">value to lookup</param>
		/// <param name="obj">object to lookup value in</param>
		private static Item lookupInObject(Configuration config, string key, GroundedValue val, Item obj)
		{
			// The casts assume the item is an ObjectValue and the index a single StringValue; any
			// other value throws a cast exception rather than yielding an empty result.
			return (Item)config.externalObjectAsMap((ObjectValue)obj, key).get((StringValue)val);
		}

		/// <summary>
		/// Get the static type of the expression 
		/// </summary>
		/// <returns>
		/// the most specialized static type that this expression can be ascribed (often
		/// an ItemType but in recent times a SequenceType)
		/// </returns>
		public sealed override ItemType getItemType()
		{
			ItemType left = getLhsExpression().getItemType();
			// A static type can be given only when the class is known and the key is a literal;
			// otherwise any item type is possible.
			if (left is JavaExternalObjectType && getRhsExpression() is StringLiteral)
			{
				string field = ((StringLiteral)getRhsExpression()).getStringValue();
				Class javaClass = ((JavaExternalObjectType)left).getJavaClass();
				Map function = getConfiguration().makeMethodMap(javaClass, field);
				ItemType result;
				Function potentialMatch = (Function)function.get(field);

				if (potentialMatch != null)
				{
					result = potentialMatch.getFunctionItemType();
				}
				else
				{
					// No method matches the literal name, so the expression is typed as an error
					// rather than left as any item.
					result = ErrorType.getInstance();
				}
				return result;
			}
			return AnyItemType.getInstance();
		}

		/// <summary>
		/// Type-check the expression 
		/// </summary>
		/// <param name="visitor">visitor</param>
		/// <param name="contextInfo">Information about the context item</param>
		/// <returns>Expression with type checking</returns>
		/// <exception cref="XPathException">Expression error</exception>
		public override net.sf.saxon.expr.Expression typeCheck(ExpressionVisitor visitor, ContextItemStaticInfo contextInfo)
		{
			Configuration config = visitor.getConfiguration();
			//
			// Type check the base expression
			//

			getLhs().typeCheck(visitor, contextInfo);
			// 16384 is compared with the left side's cardinality; when it matches, the left side
			// is a single container, and computeCardinality relies on this flag.
			isSingleContainer = (getLhsExpression().getCardinality() == 16384);

			//
			// Type check the lookup expression
			// Force it to be a string if possible
			//

			getRhs().typeCheck(visitor, contextInfo);
			RoleDiagnostic role = new RoleDiagnostic(1, "?", 1);
			TypeChecker tc = config.getTypeChecker(false);
			SequenceType req = BuiltInAtomicType.STRING.oneOrMore();
			// The key must be one or more strings; a key that cannot be converted fails type
			// checking here.
			setRhsExpression(tc.staticTypeCheck(getRhsExpression(), req, role, visitor));
			// Same cardinality test for the key, so that a single container with a single key can
			// be typed as zero or one.
			isSingleEntry = (getRhsExpression().getCardinality() == 16384);

			//
			// If the lookup is a static string, see if we can lookup the method now
			//
			if (getRhsExpression() is StringLiteral && getLhsExpression().getItemType() is JavaExternalObjectType)
			{
				ItemType left = getLhsExpression().getItemType();
				// The left side is known here to have a Java external object type; any other
				// static type leaves the lookup to run time.
				JavaExternalObjectType jeot = (JavaExternalObjectType)left;
				Class objType = jeot.getJavaClass();
				string lookup = ((StringLiteral)getRhsExpression()).getStringValue();
				// "this" names the object itself, so no method is bound and the lookup goes
				// through the run-time map path.
				if (lookup.Equals("this"))
				{
					return this;
				}

				// The method is resolved once at compile time, so that iterate does not have to
				// build the method map for every item.
				Map function = ObjectMap.makeMethodMap(config, objType, lookup);
				Function potentialMatch = (Function)function.get(lookup);

				if (potentialMatch != null)
				{
					reflexiveFunction = potentialMatch;
				}
				else
				{
					// Both an unknown name and an overloaded name with no unique match lead here,
					// as a static type error.
					XPathException xpe = new XPathException("No unique method " + lookup + " found in class " + objType, "XPTY0004");
					xpe.setIsTypeError(true);
					xpe.setLocation(getLocation());
					throw xpe;
				}
			}
			return this;
		}

		/// <summary>
		/// Compute the cardinality of the lookup
		/// </summary>
		/// <returns>Integer indicating cardinality ALLOWS_ZERO_OR_ONE (single value) otherwise ALLOWS_ZERO_OR_MORE (multiple values)</returns>
		public override int computeCardinality()
		{
			// 24576 only when both the container and the key are single; otherwise 57344.
			return isSingleContainer && isSingleEntry ? 24576 : 57344;
		}

		/// <summary>
		/// Evaluate the expression to return an iterator over the results of the lookup
		/// </summary>
		/// <param name="context">This gets passed down</param>
		/// <returns>Iterator over objects from the lookup</returns>
		/// <exception cref="XPathException">Expression error</exception>
		public override SequenceIterator iterate(XPathContext context)
		{
			Configuration config = context.getConfiguration();
			SequenceIterator iter = getLhsExpression().iterate(context);
			//
			// If the getIndex is a literal, do some static optimization. In particular, create
			// a function once, rather than repeatedly in the lambda expression
			//
			if (reflexiveFunction != null)
			{
				return new ItemMappingIterator(iter, new ObjectLookupExpression.ReflexiveFunctionMapper(this));
			}
			else
			{
				// The key is evaluated once per call to iterate, not once per item, and the same
				// key is used for every object.
				GroundedValue index = getRhsExpression().iterate(context).materialize();
				string key = index.getStringValue();
				return new ItemMappingIterator(iter, new ObjectLookupExpression.ObjectMapMapper(config, key, index));
			}
		}
	}
}
