/*
 * Recognises a fixed set of short XPath expressions from their token sequence alone and builds the
 * Saxon expression tree for them directly, returning null for anything else so the full
 * XPathParser handles it. parse tokenizes from the start offset and collects token codes and token
 * values in two parallel lists until the terminator. It packs the codes into a long with key and
 * looks that long up in the static patterns map that the static constructor fills. Each map value
 * is a small ExpressionMaker class that forwards to one static make method, which reads the token
 * values by position, resolves names against the StaticContext and assembles axis steps, literals,
 * variable references, comparisons or bound function calls. A missing key, a null from a maker or
 * an XPathException thrown inside parse all end as a null result.
 */
namespace com.weldelia.ee.optim
{
	/// <summary>
	/// parse is the only instance method, and instances have no fields. Every instance reads the
	/// same static patterns table, so any instance gives the same result for the same tokens and
	/// context.
	/// </summary>
	[global::IKVM.Attributes.SignatureAttribute("Ljava/lang/Object;Lnet/sf/saxon/expr/parser/XPathParser$Accelerator;")]
	public class QuickXPathParser : global::java.lang.Object, global::net.sf.saxon.expr.parser.XPathParser.Accelerator
	{
		/// <summary>
		/// Each key is a packed token-code sequence built by key, and each value is the maker for
		/// that sequence. The map is assigned and filled only in the static constructor, and
		/// afterwards parse only calls get on it. Lookups box the key with Long.valueOf, and
		/// HashMap compares Long keys by value, so a freshly boxed key finds the entry stored at
		/// registration.
		/// </summary>
		[global::IKVM.Attributes.SignatureAttribute("Ljava/util/Map<Ljava/lang/Long;Lcom/weldelia/ee/optim/QuickXPathParser$ExpressionMaker;>;")]
		private static global::java.util.Map patterns;

		/// <summary>
		/// Has an empty body and touches no state. Because the class declares a static constructor,
		/// C# still runs that constructor before this call if it has not run yet, so patterns is
		/// filled once the call returns.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void ajuv()
		{
		}

		/// <summary>
		/// Does nothing itself. C# runs the static constructor before the first instance is
		/// created, so patterns is already filled when parse is first called on any instance.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public QuickXPathParser()
		{
		}

		/// <summary>
		/// Packs the codes that parse collected. An empty list leaves num at 0. parse passes an
		/// empty list when the first token it meets is the terminator, and since every registered
		/// pattern contains a nonzero code, no stored key is 0 and that lookup finds nothing.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.SignatureAttribute("(Ljava/util/List<Ljava/lang/Integer;>;)J")]
		private static long key(global::java.util.List tokens)
		{
			long num = global::System.Convert.ToInt64(0);
			// Walks the list in token order. The shift makes the key depend on position: 201, 2
			// gives 201 * 256 + 2 = 51458, while 2, 201 gives 2 * 256 + 201 = 713.
			global::java.util.Iterator iterator = tokens.iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				// The cast to Integer holds because parse adds only
				// Integer.valueOf(t.currentToken) to this list.
				int num2 = ((global::java.lang.Integer)iterator.next()).intValue();
				// Each token takes 8 bits. Codes above 255 would spill into the previous token's
				// bits and could make two different sequences share a key; every code registered
				// in this class is 215 or less. More than 8 tokens would shift the first ones out
				// of the long, which parse avoids by stopping after 7.
				num = (num << 8) + (long)num2;
			}
			// For a single code the loop runs once and the key equals the code, so the seven
			// one-token patterns are stored under 2, 201, 202, 205, 206, 207 and 209 themselves.
			return num;
		}

		/// <summary>
		/// Resolves element names: an unprefixed name takes env's default element namespace, and a
		/// prefix is looked up through env's namespace resolver. Any XPathException raised while
		/// parsing the name is not caught here; it reaches the catch in parse, which returns null.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(typeof(global::net.sf.saxon.trans.XPathException))]
		internal static global::net.sf.saxon.om.StructuredQName verifyElementQName(string lexicalName, global::net.sf.saxon.expr.StaticContext env)
		{
			// A new QNameParser is built on every call from the resolver env returns at that
			// moment, so names resolve against the context passed to this parse and not one kept
			// between calls.
			global::net.sf.saxon.om.QNameParser qNameParser = new global::net.sf.saxon.om.QNameParser(env.getNamespaceResolver());
			global::net.sf.saxon.om.QNameParser qNameParser2 = qNameParser;
			string text = lexicalName;
			// This default is what separates element names from function names
			// (verifyFunctionQName) and from variable and attribute names (verifyQName). Apart
			// from the default passed to parse, the three methods are the same.
			string defaultElementNamespace = env.getDefaultElementNamespace();
			object obj = text;
			// QNameParser.parse takes a CharSequence, so the string goes through CharSequence.Cast
			// before the call.
			global::java.lang.CharSequence charSequence = global::java.lang.CharSequence.Cast(obj);
			return qNameParser2.parse(charSequence, defaultElementNamespace);
		}

		/// <summary>
		/// Resolves every variable name and every attribute name the makers read. It passes a fixed
		/// default instead of asking env, so its result does not depend on env's default element or
		/// function namespace.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(typeof(global::net.sf.saxon.trans.XPathException))]
		internal static global::net.sf.saxon.om.StructuredQName verifyQName(string lexicalName, global::net.sf.saxon.expr.StaticContext env)
		{
			global::net.sf.saxon.om.QNameParser qNameParser = new global::net.sf.saxon.om.QNameParser(env.getNamespaceResolver());
			string text = lexicalName;
			string defaultNamespace = "";
			object obj = text;
			global::java.lang.CharSequence charSequence = global::java.lang.CharSequence.Cast(obj);
			return qNameParser.parse(charSequence, defaultNamespace);
		}

		/// <summary>
		/// Turns the text of a numeric token into a literal. A NaN result gives null instead of a
		/// literal. makeNumericLiteral hands that null straight back to parse, which then returns
		/// null.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static global::net.sf.saxon.expr.Expression toNumericLiteral(string text)
		{
			global::net.sf.saxon.value.NumericValue numericValue = global::net.sf.saxon.value.NumericValue.parseNumber(text);
			if (numericValue.isNaN())
			{
				return null;
			}
			return global::net.sf.saxon.expr.Literal.makeLiteral(numericValue);
		}

		/// <summary>
		/// Resolves function names for the six function-call makers, with unprefixed names taking
		/// env's default function namespace. The resolved name, together with an arity, forms the
		/// SymbolicName.F handed to the function library.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(typeof(global::net.sf.saxon.trans.XPathException))]
		internal static global::net.sf.saxon.om.StructuredQName verifyFunctionQName(string lexicalName, global::net.sf.saxon.expr.StaticContext env)
		{
			global::net.sf.saxon.om.QNameParser qNameParser = new global::net.sf.saxon.om.QNameParser(env.getNamespaceResolver());
			global::net.sf.saxon.om.QNameParser qNameParser2 = qNameParser;
			string text = lexicalName;
			string defaultFunctionNamespace = env.getDefaultFunctionNamespace();
			object obj = text;
			global::java.lang.CharSequence charSequence = global::java.lang.CharSequence.Cast(obj);
			return qNameParser2.parse(charSequence, defaultFunctionNamespace);
		}

		/// <summary>
		/// Array form of the key, used when registering patterns. It uses the same shift-and-add as
		/// the list form, so a pattern written here matches the same token sequence seen in parse.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static long key(params global::java.lang.Integer[] tokens)
		{
			long num = global::System.Convert.ToInt64(0);
			// The registration side of the key; parse builds its keys with the list overload, and
			// both overloads produce the same long for the same codes in the same order.
			global::java.lang.Integer[] array = tokens;
			int num2 = array.Length;
			int num3 = 0;
			while (true)
			{
				if (num3 >= num2)
				{
					break;
				}
				int num4 = array[num3].intValue();
				// For example, the codes 35, 205, 204 give (35 * 256 + 205) * 256 + 204 = 2346444.
				num = (num << 8) + (long)num4;
				num3++;
			}
			return num;
		}

		/// <summary>
		/// Handles codes 5, 204. It reads neither values nor env, and the result is a literal of
		/// the empty sequence whose location parse sets afterwards.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(typeof(global::net.sf.saxon.trans.XPathException))]
		[global::IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		private static global::net.sf.saxon.expr.Expression makeEmptySequence(global::java.util.List values, global::net.sf.saxon.expr.StaticContext env)
		{
			// A new Literal is made on each call, around the EmptySequence instance that
			// getInstance returns.
			return global::net.sf.saxon.expr.Literal.makeLiteral(global::net.sf.saxon.value.EmptySequence.getInstance());
		}

		/// <summary>
		/// Handles codes 4, 203 and reads neither argument. The literal wraps SimpleArrayItem.aneb,
		/// the same value makeEmptyMapOrArray uses for the name array, so both routes give literals
		/// of one shared item.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(typeof(global::net.sf.saxon.trans.XPathException))]
		[global::IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		private static global::net.sf.saxon.expr.Expression makeEmptyArray(global::java.util.List values, global::net.sf.saxon.expr.StaticContext env)
		{
			return global::net.sf.saxon.expr.Literal.makeLiteral(global::net.sf.saxon.ma.arrays.SimpleArrayItem.aneb);
		}

		/// <summary>
		/// Handles the single code 205. The same code is also the middle token of the 35, 205, 204
		/// pattern; there makeFunctionOfContextItem builds its own ContextItemExpression instead of
		/// calling this method.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(typeof(global::net.sf.saxon.trans.XPathException))]
		[global::IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		private static global::net.sf.saxon.expr.Expression makeContextItem(global::java.util.List values, global::net.sf.saxon.expr.StaticContext env)
		{
			return new global::net.sf.saxon.expr.ContextItemExpression();
		}

		/// <summary>
		/// Handles the single code 206 and reads no values. The step uses axis number 9 with the
		/// any-node test; no other maker in this class uses axis 9.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(typeof(global::net.sf.saxon.trans.XPathException))]
		[global::IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		private static global::net.sf.saxon.expr.Expression makeParentNode(global::java.util.List values, global::net.sf.saxon.expr.StaticContext env)
		{
			// This static call precedes every AxisExpression construction in this class. Keep it
			// before the constructor when adding new axis steps.
			global::net.sf.saxon.expr.AxisExpression.almf();
			// AnyNodeTest.getInstance() is also the test makeKindTest chooses for the name node,
			// but there it is paired with axis 3, not 9.
			return new global::net.sf.saxon.expr.AxisExpression(9, global::net.sf.saxon.pattern.AnyNodeTest.getInstance());
		}

		/// <summary>
		/// Handles the single code 207. After code 3, the same code forms the 3, 207 pattern of
		/// makeAnyAttribute instead, which uses axis 2 and NodeKindTest.aomu. The keys stay apart:
		/// 207 against 3 * 256 + 207 = 975.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(typeof(global::net.sf.saxon.trans.XPathException))]
		[global::IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		private static global::net.sf.saxon.expr.Expression makeChildElements(global::java.util.List values, global::net.sf.saxon.expr.StaticContext env)
		{
			global::net.sf.saxon.expr.AxisExpression.almf();
			// The same axis number and node test as makeKindTest uses for the name "element".
			return new global::net.sf.saxon.expr.AxisExpression(3, global::net.sf.saxon.pattern.NodeKindTest.aomt);
		}

		/// <summary>
		/// Handles the single code 202. Value 0 is the token value as the tokenizer produced it; it
		/// becomes a string literal with no further processing here.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(typeof(global::net.sf.saxon.trans.XPathException))]
		[global::IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		private static global::net.sf.saxon.expr.Expression makeStringLiteral(global::java.util.List values, global::net.sf.saxon.expr.StaticContext env)
		{
			// The list holds exactly one value, because the pattern for this maker has one token.
			object obj = values.get(0);
			global::java.lang.CharSequence charSequence = global::java.lang.CharSequence.Cast(obj);
			return global::net.sf.saxon.expr.Literal.makeLiteral(global::net.sf.saxon.value.StringValue.makeStringValue(charSequence));
		}

		/// <summary>
		/// Handles the single code 209. A null from toNumericLiteral is returned as is, so parse
		/// returns null as well.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(typeof(global::net.sf.saxon.trans.XPathException))]
		[global::IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		private static global::net.sf.saxon.expr.Expression makeNumericLiteral(global::java.util.List values, global::net.sf.saxon.expr.StaticContext env)
		{
			return QuickXPathParser.toNumericLiteral((string)values.get(0));
		}

		/// <summary>
		/// Handles the single code 2. The same code is the middle token of the path patterns 201,
		/// 2, 201 and 201, 2, 3, 201. Whole-sequence keys keep them apart: a lone 2 packs to 2 and
		/// the three-token path packs to 13173449.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(typeof(global::net.sf.saxon.trans.XPathException))]
		[global::IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		private static global::net.sf.saxon.expr.Expression makeRoot(global::java.util.List values, global::net.sf.saxon.expr.StaticContext env)
		{
			return new global::net.sf.saxon.expr.RootExpression();
		}

		/// <summary>
		/// Handles codes 69, 204. Value 0 is the text of the first token; value 1 is not read.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(typeof(global::net.sf.saxon.trans.XPathException))]
		[global::IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		private static global::net.sf.saxon.expr.Expression makeKindTest(global::java.util.List values, global::net.sf.saxon.expr.StaticContext env)
		{
			// The first token value picks the node test. A name not listed here returns null, so
			// other kind tests fall back to the full parser.
			string text = (string)values.get(0);
			string text2 = text;
			// Stays -1 when none of the five comparisons matches. For example, the name attribute
			// leaves it at -1, and the switch sends that to its default branch.
			int num = -1;
			// The comparisons use String.equals, so they are exact and case-sensitive: Node does
			// not match node.
			if (global::java.lang.String.instancehelper_equals(text2, "node"))
			{
				num = 0;
			}
			else if (global::java.lang.String.instancehelper_equals(text2, "element"))
			{
				num = 1;
			}
			else if (global::java.lang.String.instancehelper_equals(text2, "text"))
			{
				num = 2;
			}
			else if (global::java.lang.String.instancehelper_equals(text2, "comment"))
			{
				num = 3;
			}
			else if (global::java.lang.String.instancehelper_equals(text2, "processing-instruction"))
			{
				num = 4;
			}
			global::net.sf.saxon.pattern.NodeTest nodeTest;
			switch (num)
			{
			case 0:
				nodeTest = global::net.sf.saxon.pattern.AnyNodeTest.getInstance();
				break;
			case 1:
				// aomt is also the test makeChildElements uses. The name element here and the
				// single code 207 therefore give steps with the same axis number and node test.
				nodeTest = global::net.sf.saxon.pattern.NodeKindTest.aomt;
				break;
			case 2:
				nodeTest = global::net.sf.saxon.pattern.NodeKindTest.aomv;
				break;
			case 3:
				nodeTest = global::net.sf.saxon.pattern.NodeKindTest.aomw;
				break;
			case 4:
				nodeTest = global::net.sf.saxon.pattern.NodeKindTest.aomx;
				break;
			default:
				// Returns before any AxisExpression is built, so an unlisted name creates nothing.
				return null;
			}
			// Every kind test built here uses the same axis number, 3, as the other child steps in
			// this class.
			return new global::net.sf.saxon.expr.AxisExpression(3, nodeTest);
		}

		/// <summary>
		/// Handles codes 21, 201.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(typeof(global::net.sf.saxon.trans.XPathException))]
		[global::IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		private static global::net.sf.saxon.expr.Expression makeVariable(global::java.util.List values, global::net.sf.saxon.expr.StaticContext env)
		{
			// values.get(1) is the value of the second token of the pattern; index 0 belongs to
			// the first token, which carries no name here.
			global::net.sf.saxon.om.StructuredQName structuredQName = QuickXPathParser.verifyQName((string)values.get(1), env);
			// bindVariable throws XPathException for an undeclared variable; parse catches it and
			// falls back.
			return env.bindVariable(structuredQName);
		}

		/// <summary>
		/// Handles codes 3, 201. Value 1 is the attribute name; value 0, which belongs to code 3,
		/// is not read.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(typeof(global::net.sf.saxon.trans.XPathException))]
		[global::IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		private static global::net.sf.saxon.expr.Expression makeAttribute(global::java.util.List values, global::net.sf.saxon.expr.StaticContext env)
		{
			global::net.sf.saxon.om.StructuredQName structuredQName = QuickXPathParser.verifyQName((string)values.get(1), env);
			global::net.sf.saxon.expr.AxisExpression.almf();
			// Attribute names are resolved with verifyQName, so the default element namespace
			// never applies to them. The name test uses the configuration's name pool.
			return new global::net.sf.saxon.expr.AxisExpression(2, new global::net.sf.saxon.pattern.NameTest(2, structuredQName.getURI(), structuredQName.getLocalPart(), env.getConfiguration().getNamePool()));
		}

		/// <summary>
		/// Handles codes 3, 207 and reads neither values nor names. It is the only maker that uses
		/// NodeKindTest.aomu, and it pairs it with axis 2, as the named attribute steps do.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(typeof(global::net.sf.saxon.trans.XPathException))]
		[global::IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		private static global::net.sf.saxon.expr.Expression makeAnyAttribute(global::java.util.List values, global::net.sf.saxon.expr.StaticContext env)
		{
			global::net.sf.saxon.expr.AxisExpression.almf();
			return new global::net.sf.saxon.expr.AxisExpression(2, global::net.sf.saxon.pattern.NodeKindTest.aomu);
		}

		/// <summary>
		/// Handles the single code 201. The key can match and the policy check below can still
		/// decline, so a lone name takes the quick path only under the one policy compared against.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(typeof(global::net.sf.saxon.trans.XPathException))]
		[global::IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		private static global::net.sf.saxon.expr.Expression makeChildElement(global::java.util.List values, global::net.sf.saxon.expr.StaticContext env)
		{
			// Names are only resolved here under this one matching policy. Under any other policy
			// null is returned, so the full parser decides how an unprefixed element name matches.
			if (env.getUnprefixedElementMatchingPolicy() != global::net.sf.saxon.s9api.UnprefixedElementMatchingPolicy.apbr)
			{
				return null;
			}
			// values.get(0) is the name, since this pattern has a single token.
			global::net.sf.saxon.om.StructuredQName structuredQName = QuickXPathParser.verifyElementQName((string)values.get(0), env);
			global::net.sf.saxon.expr.AxisExpression.almf();
			// Every element-name step in this class passes 1 as the first NameTest argument, and
			// every attribute-name step passes 2 with axis 2. The URI and local part come from the
			// resolved name, and the name pool from env's configuration.
			return new global::net.sf.saxon.expr.AxisExpression(3, new global::net.sf.saxon.pattern.NameTest(1, structuredQName.getURI(), structuredQName.getLocalPart(), env.getConfiguration().getNamePool()));
		}

		/// <summary>
		/// Handles codes 60, 215, with value 0 compared as a name. Code 215 is also the token on
		/// which parse calls lookAhead, and the terminator that lifts the 30-character limit in
		/// parse.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(typeof(global::net.sf.saxon.trans.XPathException))]
		[global::IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		private static global::net.sf.saxon.expr.Expression makeEmptyMapOrArray(global::java.util.List values, global::net.sf.saxon.expr.StaticContext env)
		{
			// The same token pattern serves both "map" and "array"; the value tells them apart.
			// Any other name returns null rather than building something.
			string text = (string)values.get(0);
			string text2 = text;
			// The match is exact and case-sensitive, so Map or ARRAY fall through to the final
			// null.
			if (global::java.lang.String.instancehelper_equals(text2, "map"))
			{
				// A new empty map is created on each call; the empty array instead uses a shared
				// static value.
				return global::net.sf.saxon.expr.Literal.makeLiteral(new global::net.sf.saxon.ma.map.HashTrieMap());
			}
			if (global::java.lang.String.instancehelper_equals(text2, "array"))
			{
				return global::net.sf.saxon.expr.Literal.makeLiteral(global::net.sf.saxon.ma.arrays.SimpleArrayItem.aneb);
			}
			return null;
		}

		/// <summary>
		/// Handles codes 35, 204. Value 0 is the function name; value 1, the closing token's value,
		/// is not read.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(typeof(global::net.sf.saxon.trans.XPathException))]
		[global::IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		private static global::net.sf.saxon.expr.Expression makeFunctionCall(global::java.util.List values, global::net.sf.saxon.expr.StaticContext env)
		{
			// Binds a zero-argument call. The arity, 0, must agree with the empty argument array,
			// or the function library looks up a different function.
			global::net.sf.saxon.om.StructuredQName structuredQName = QuickXPathParser.verifyFunctionQName((string)values.get(0), env);
			// A fresh list is made on each call, so reasons from one binding never mix with those
			// of another.
			global::java.util.ArrayList reasons = new global::java.util.ArrayList();
			// The reasons list collects why binding failed but is never read. A null result from
			// bind is passed up and makes parse return null.
			return env.getFunctionLibrary().bind(new global::net.sf.saxon.trans.SymbolicName.F(structuredQName, 0), new global::net.sf.saxon.expr.Expression[0], env, reasons);
		}

		/// <summary>
		/// Handles codes 35, 205, 204. Only value 0, the function name, is read, since the argument
		/// is always the context item.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(typeof(global::net.sf.saxon.trans.XPathException))]
		[global::IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		private static global::net.sf.saxon.expr.Expression makeFunctionOfContextItem(global::java.util.List values, global::net.sf.saxon.expr.StaticContext env)
		{
			// Binds a one-argument call whose argument is the context item. The argument gets its
			// location before binding so the bound call carries it.
			global::net.sf.saxon.om.StructuredQName structuredQName = QuickXPathParser.verifyFunctionQName((string)values.get(0), env);
			global::java.util.ArrayList reasons = new global::java.util.ArrayList();
			// Built here, not through makeContextItem, so that setLocation can be applied before
			// the argument is handed to bind.
			global::net.sf.saxon.expr.ContextItemExpression contextItemExpression = new global::net.sf.saxon.expr.ContextItemExpression();
			contextItemExpression.setLocation(env.getContainingLocation());
			// The arity 1 in SymbolicName.F matches the one-element argument array.
			return env.getFunctionLibrary().bind(new global::net.sf.saxon.trans.SymbolicName.F(structuredQName, 1), new global::net.sf.saxon.expr.Expression[]
			{
				contextItemExpression
			}, env, reasons);
		}

		/// <summary>
		/// Handles codes 35, 201, 204. The policy check comes first, so under any other policy
		/// neither name is resolved.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(typeof(global::net.sf.saxon.trans.XPathException))]
		[global::IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		private static global::net.sf.saxon.expr.Expression makeFunctionOfChild(global::java.util.List values, global::net.sf.saxon.expr.StaticContext env)
		{
			// The function name is values.get(0) and the child element name is values.get(1); a
			// name token between the function and its closing token supplies the second.
			if (env.getUnprefixedElementMatchingPolicy() != global::net.sf.saxon.s9api.UnprefixedElementMatchingPolicy.apbr)
			{
				return null;
			}
			// The two names use different defaults: the function name takes env's default function
			// namespace and the child name env's default element namespace.
			global::net.sf.saxon.om.StructuredQName structuredQName = QuickXPathParser.verifyFunctionQName((string)values.get(0), env);
			global::net.sf.saxon.om.StructuredQName structuredQName2 = QuickXPathParser.verifyElementQName((string)values.get(1), env);
			global::java.util.ArrayList reasons = new global::java.util.ArrayList();
			global::net.sf.saxon.expr.AxisExpression.almf();
			// The argument is a child step with a name test. As in makeChildElement, it is only
			// built under the one unprefixed-element matching policy checked above.
			global::net.sf.saxon.expr.AxisExpression axisExpression = new global::net.sf.saxon.expr.AxisExpression(3, new global::net.sf.saxon.pattern.NameTest(1, structuredQName2.getURI(), structuredQName2.getLocalPart(), env.getConfiguration().getNamePool()));
			// The argument carries env's containing location before binding. The call that bind
			// returns gets the same location again from parse.
			axisExpression.setLocation(env.getContainingLocation());
			return env.getFunctionLibrary().bind(new global::net.sf.saxon.trans.SymbolicName.F(structuredQName, 1), new global::net.sf.saxon.expr.Expression[]
			{
				axisExpression
			}, env, reasons);
		}

		/// <summary>
		/// Handles codes 35, 21, 201, 204.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(typeof(global::net.sf.saxon.trans.XPathException))]
		[global::IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		private static global::net.sf.saxon.expr.Expression makeFunctionOfVariable(global::java.util.List values, global::net.sf.saxon.expr.StaticContext env)
		{
			// values.get(2) is the variable name: the pattern is function name, a token at index
			// 1, the name, then the closing token. The variable is bound before the function name
			// is resolved, so an unknown variable is reported first.
			global::net.sf.saxon.om.StructuredQName structuredQName = QuickXPathParser.verifyQName((string)values.get(2), env);
			global::net.sf.saxon.expr.Expression expression = env.bindVariable(structuredQName);
			// The variable reference returned by bindVariable gets its location before it becomes
			// the function argument.
			expression.setLocation(env.getContainingLocation());
			global::net.sf.saxon.om.StructuredQName structuredQName2 = QuickXPathParser.verifyFunctionQName((string)values.get(0), env);
			global::java.util.ArrayList reasons = new global::java.util.ArrayList();
			// Arity 1 and a single argument, as in the other one-argument makers.
			return env.getFunctionLibrary().bind(new global::net.sf.saxon.trans.SymbolicName.F(structuredQName2, 1), new global::net.sf.saxon.expr.Expression[]
			{
				expression
			}, env, reasons);
		}

		/// <summary>
		/// Handles codes 35, 3, 201, 204. Unlike makeFunctionOfChild it has no matching-policy
		/// check; its argument is an attribute step whose name is resolved with verifyQName.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(typeof(global::net.sf.saxon.trans.XPathException))]
		[global::IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		private static global::net.sf.saxon.expr.Expression makeFunctionOfAttribute(global::java.util.List values, global::net.sf.saxon.expr.StaticContext env)
		{
			// values.get(2) is the attribute name, after the function name and the token at index
			// 1. The attribute name gets no default namespace.
			global::net.sf.saxon.om.StructuredQName structuredQName = QuickXPathParser.verifyQName((string)values.get(2), env);
			global::net.sf.saxon.expr.AxisExpression.almf();
			// Axis 2 with 2 as the first NameTest argument, the same pairing makeAttribute builds
			// for a bare attribute name.
			global::net.sf.saxon.expr.AxisExpression axisExpression = new global::net.sf.saxon.expr.AxisExpression(2, new global::net.sf.saxon.pattern.NameTest(2, structuredQName.getURI(), structuredQName.getLocalPart(), env.getConfiguration().getNamePool()));
			axisExpression.setLocation(env.getContainingLocation());
			global::net.sf.saxon.om.StructuredQName structuredQName2 = QuickXPathParser.verifyFunctionQName((string)values.get(0), env);
			global::java.util.ArrayList reasons = new global::java.util.ArrayList();
			return env.getFunctionLibrary().bind(new global::net.sf.saxon.trans.SymbolicName.F(structuredQName2, 1), new global::net.sf.saxon.expr.Expression[]
			{
				axisExpression
			}, env, reasons);
		}

		/// <summary>
		/// Handles codes 35, 202, 204. The literal is built and located before the function name is
		/// resolved.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(typeof(global::net.sf.saxon.trans.XPathException))]
		[global::IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		private static global::net.sf.saxon.expr.Expression makeFunctionOfString(global::java.util.List values, global::net.sf.saxon.expr.StaticContext env)
		{
			// values.get(1) is the string argument, taken as the token value without further
			// processing.
			object obj = values.get(1);
			global::java.lang.CharSequence charSequence = global::java.lang.CharSequence.Cast(obj);
			global::net.sf.saxon.expr.Literal literal = global::net.sf.saxon.expr.Literal.makeLiteral(global::net.sf.saxon.value.StringValue.makeStringValue(charSequence));
			literal.setLocation(env.getContainingLocation());
			global::net.sf.saxon.om.StructuredQName structuredQName = QuickXPathParser.verifyFunctionQName((string)values.get(0), env);
			global::java.util.ArrayList reasons = new global::java.util.ArrayList();
			return env.getFunctionLibrary().bind(new global::net.sf.saxon.trans.SymbolicName.F(structuredQName, 1), new global::net.sf.saxon.expr.Expression[]
			{
				literal
			}, env, reasons);
		}

		/// <summary>
		/// Handles codes 201, 2, 201. Value 1, the value of code 2, is not read.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(typeof(global::net.sf.saxon.trans.XPathException))]
		[global::IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		private static global::net.sf.saxon.expr.Expression makeChildPath(global::java.util.List values, global::net.sf.saxon.expr.StaticContext env)
		{
			// Same policy rule as makeChildElement; both steps would depend on it, so the whole
			// path falls back.
			if (env.getUnprefixedElementMatchingPolicy() != global::net.sf.saxon.s9api.UnprefixedElementMatchingPolicy.apbr)
			{
				return null;
			}
			// values.get(0) and values.get(2) are the two names; index 1 is the token between
			// them.
			global::net.sf.saxon.om.StructuredQName structuredQName = QuickXPathParser.verifyElementQName((string)values.get(0), env);
			// Each step is built with its own almf call and gets its own location before the two
			// are joined.
			global::net.sf.saxon.expr.AxisExpression.almf();
			global::net.sf.saxon.expr.AxisExpression axisExpression = new global::net.sf.saxon.expr.AxisExpression(3, new global::net.sf.saxon.pattern.NameTest(1, structuredQName.getURI(), structuredQName.getLocalPart(), env.getConfiguration().getNamePool()));
			axisExpression.setLocation(env.getContainingLocation());
			global::net.sf.saxon.om.StructuredQName structuredQName2 = QuickXPathParser.verifyElementQName((string)values.get(2), env);
			global::net.sf.saxon.expr.AxisExpression.almf();
			global::net.sf.saxon.expr.AxisExpression axisExpression2 = new global::net.sf.saxon.expr.AxisExpression(3, new global::net.sf.saxon.pattern.NameTest(1, structuredQName2.getURI(), structuredQName2.getLocalPart(), env.getConfiguration().getNamePool()));
			axisExpression2.setLocation(env.getContainingLocation());
			// The first step becomes the start of the path and the second is evaluated relative to
			// it; swapping the arguments changes the result.
			return new global::net.sf.saxon.expr.SlashExpression(axisExpression, axisExpression2);
		}

		/// <summary>
		/// Handles codes 201, 1, 201. Its key differs from makeChildPath's only in the middle code,
		/// 1 against 2, so the two keys are 256 apart: 13173193 and 13173449.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(typeof(global::net.sf.saxon.trans.XPathException))]
		[global::IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		private static global::net.sf.saxon.expr.Expression makeChildUnion(global::java.util.List values, global::net.sf.saxon.expr.StaticContext env)
		{
			// Same policy rule as makeChildElement; both operands are element names.
			if (env.getUnprefixedElementMatchingPolicy() != global::net.sf.saxon.s9api.UnprefixedElementMatchingPolicy.apbr)
			{
				return null;
			}
			// The operands are built in token order, so the left operand of the union is the first
			// name.
			global::net.sf.saxon.om.StructuredQName structuredQName = QuickXPathParser.verifyElementQName((string)values.get(0), env);
			global::net.sf.saxon.expr.AxisExpression.almf();
			global::net.sf.saxon.expr.AxisExpression axisExpression = new global::net.sf.saxon.expr.AxisExpression(3, new global::net.sf.saxon.pattern.NameTest(1, structuredQName.getURI(), structuredQName.getLocalPart(), env.getConfiguration().getNamePool()));
			axisExpression.setLocation(env.getContainingLocation());
			global::net.sf.saxon.om.StructuredQName structuredQName2 = QuickXPathParser.verifyElementQName((string)values.get(2), env);
			global::net.sf.saxon.expr.AxisExpression.almf();
			global::net.sf.saxon.expr.AxisExpression axisExpression2 = new global::net.sf.saxon.expr.AxisExpression(3, new global::net.sf.saxon.pattern.NameTest(1, structuredQName2.getURI(), structuredQName2.getLocalPart(), env.getConfiguration().getNamePool()));
			axisExpression2.setLocation(env.getContainingLocation());
			// The operator code 1 passed to the union is the same code as the middle token of the
			// registered pattern.
			return new global::net.sf.saxon.expr.VennExpression(axisExpression, 1, axisExpression2);
		}

		/// <summary>
		/// Handles codes 201, 2, 3, 201. Values 1 and 2 are not read.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(typeof(global::net.sf.saxon.trans.XPathException))]
		[global::IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		private static global::net.sf.saxon.expr.Expression makeChildAttributePath(global::java.util.List values, global::net.sf.saxon.expr.StaticContext env)
		{
			// Same policy rule as makeChildElement; only the first step is an element name, but
			// the whole path falls back.
			if (env.getUnprefixedElementMatchingPolicy() != global::net.sf.saxon.s9api.UnprefixedElementMatchingPolicy.apbr)
			{
				return null;
			}
			global::net.sf.saxon.om.StructuredQName structuredQName = QuickXPathParser.verifyElementQName((string)values.get(0), env);
			global::net.sf.saxon.expr.AxisExpression.almf();
			global::net.sf.saxon.expr.AxisExpression axisExpression = new global::net.sf.saxon.expr.AxisExpression(3, new global::net.sf.saxon.pattern.NameTest(1, structuredQName.getURI(), structuredQName.getLocalPart(), env.getConfiguration().getNamePool()));
			axisExpression.setLocation(env.getContainingLocation());
			// values.get(3) is the attribute name, after the element name and the two tokens
			// between them. It is resolved with verifyQName, so no default namespace applies.
			global::net.sf.saxon.om.StructuredQName structuredQName2 = QuickXPathParser.verifyQName((string)values.get(3), env);
			global::net.sf.saxon.expr.AxisExpression.almf();
			global::net.sf.saxon.expr.AxisExpression axisExpression2 = new global::net.sf.saxon.expr.AxisExpression(2, new global::net.sf.saxon.pattern.NameTest(2, structuredQName2.getURI(), structuredQName2.getLocalPart(), env.getConfiguration().getNamePool()));
			axisExpression2.setLocation(env.getContainingLocation());
			return new global::net.sf.saxon.expr.SlashExpression(axisExpression, axisExpression2);
		}

		/// <summary>
		/// Handles codes 21, 201, 2, 3, 201. The variable is bound and located before the attribute
		/// name is resolved.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(typeof(global::net.sf.saxon.trans.XPathException))]
		[global::IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		private static global::net.sf.saxon.expr.Expression makeVariableAttributePath(global::java.util.List values, global::net.sf.saxon.expr.StaticContext env)
		{
			// values.get(1) is the variable name and values.get(4) the attribute name, matching
			// the five-token pattern registered for this maker.
			global::net.sf.saxon.om.StructuredQName structuredQName = QuickXPathParser.verifyQName((string)values.get(1), env);
			global::net.sf.saxon.expr.Expression expression = env.bindVariable(structuredQName);
			expression.setLocation(env.getContainingLocation());
			global::net.sf.saxon.om.StructuredQName structuredQName2 = QuickXPathParser.verifyQName((string)values.get(4), env);
			global::net.sf.saxon.expr.AxisExpression.almf();
			global::net.sf.saxon.expr.AxisExpression axisExpression = new global::net.sf.saxon.expr.AxisExpression(2, new global::net.sf.saxon.pattern.NameTest(2, structuredQName2.getURI(), structuredQName2.getLocalPart(), env.getConfiguration().getNamePool()));
			axisExpression.setLocation(env.getContainingLocation());
			// The variable reference is the first operand, so the attribute step is evaluated
			// relative to the variable's value.
			return new global::net.sf.saxon.expr.SlashExpression(expression, axisExpression);
		}

		/// <summary>
		/// Handles codes 21, 201, 4, 209, 203. Value 1 is the variable name.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(typeof(global::net.sf.saxon.trans.XPathException))]
		[global::IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		private static global::net.sf.saxon.expr.Expression makeVariableFilter(global::java.util.List values, global::net.sf.saxon.expr.StaticContext env)
		{
			// values.get(3) is the value of the numeric token inside the brackets.
			global::net.sf.saxon.om.StructuredQName structuredQName = QuickXPathParser.verifyQName((string)values.get(1), env);
			global::net.sf.saxon.expr.Expression expression = env.bindVariable(structuredQName);
			expression.setLocation(env.getContainingLocation());
			// The exact text "1" uses the first-item form. Other spellings of the same number,
			// such as "1.0", go through the general filter below.
			if (global::java.lang.String.instancehelper_equals((string)values.get(3), "1"))
			{
				return global::net.sf.saxon.expr.FirstItemExpression.makeFirstItemExpression(expression);
			}
			// For example, the text 2 gives a FilterExpression of the variable with a literal of
			// 2; the text 1 never reaches this line.
			global::net.sf.saxon.expr.Expression expression2 = QuickXPathParser.toNumericLiteral((string)values.get(3));
			expression2.setLocation(env.getContainingLocation());
			return new global::net.sf.saxon.expr.FilterExpression(expression, expression2);
		}

		/// <summary>
		/// Handles codes 21, 201, 213, 201. Value 1 is the variable name.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(typeof(global::net.sf.saxon.trans.XPathException))]
		[global::IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		private static global::net.sf.saxon.expr.Expression makeVariableLookup(global::java.util.List values, global::net.sf.saxon.expr.StaticContext env)
		{
			// values.get(3) is the key after the lookup token. It must be a valid NCName; anything
			// else returns null and the full parser handles the lookup.
			global::net.sf.saxon.om.StructuredQName structuredQName = QuickXPathParser.verifyQName((string)values.get(1), env);
			global::net.sf.saxon.expr.Expression expression = env.bindVariable(structuredQName);
			expression.setLocation(env.getContainingLocation());
			object obj = values.get(3);
			global::java.lang.CharSequence charSequence = global::java.lang.CharSequence.Cast(obj);
			// For example, p:x contains a colon and fails this check, giving null even though the
			// key matched; x passes. The variable has already been bound by this point.
			if (!global::net.sf.saxon.om.NameChecker.isValidNCName(charSequence))
			{
				return null;
			}
			// Same ordering rule as for AxisExpression: these static calls come before the
			// constructors that follow them.
			global::net.sf.saxon.expr.LookupExpression.alup();
			global::net.sf.saxon.expr.Expression baseExpression = expression;
			global::net.sf.saxon.expr.StringLiteral.alzz();
			// The key text is read again from the same list entry and becomes the StringLiteral
			// that LookupExpression uses as its key.
			object obj3 = values.get(3);
			charSequence = global::java.lang.CharSequence.Cast(obj3);
			return new global::net.sf.saxon.expr.LookupExpression(baseExpression, new global::net.sf.saxon.expr.StringLiteral(charSequence));
		}

		/// <summary>
		/// Handles codes 21, 201, 6, 202. Value 1 is the variable name and value 3 the string text.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(typeof(global::net.sf.saxon.trans.XPathException))]
		[global::IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		private static global::net.sf.saxon.expr.Expression makeVariableEqualsString(global::java.util.List values, global::net.sf.saxon.expr.StaticContext env)
		{
			// In backwards-compatible mode comparisons and arithmetic follow other rules, so these
			// patterns are only handled outside it; the same check opens the next four makers.
			if (env.isInBackwardsCompatibleMode())
			{
				return null;
			}
			global::net.sf.saxon.om.StructuredQName structuredQName = QuickXPathParser.verifyQName((string)values.get(1), env);
			global::net.sf.saxon.expr.Expression expression = env.bindVariable(structuredQName);
			expression.setLocation(env.getContainingLocation());
			global::net.sf.saxon.expr.StringLiteral.alzz();
			object obj = values.get(3);
			global::java.lang.CharSequence charSequence = global::java.lang.CharSequence.Cast(obj);
			// The string literal gets its location here; parse sets the comparison's location
			// after the maker returns.
			global::net.sf.saxon.expr.StringLiteral stringLiteral = new global::net.sf.saxon.expr.StringLiteral(charSequence);
			stringLiteral.setLocation(env.getContainingLocation());
			// The operator code passed here matches the operator token of the registered pattern,
			// 6, and the not-equal variant uses 22 in the same way.
			return new global::net.sf.saxon.expr.GeneralComparison20(expression, 6, stringLiteral);
		}

		/// <summary>
		/// Handles codes 21, 201, 22, 202. It repeats makeVariableEqualsString apart from operator
		/// code 22. The operator is the third of four codes, so the two keys differ by (22 - 6) *
		/// 256 = 4096.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(typeof(global::net.sf.saxon.trans.XPathException))]
		[global::IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		private static global::net.sf.saxon.expr.Expression makeVariableNotEqualsString(global::java.util.List values, global::net.sf.saxon.expr.StaticContext env)
		{
			if (env.isInBackwardsCompatibleMode())
			{
				return null;
			}
			global::net.sf.saxon.om.StructuredQName structuredQName = QuickXPathParser.verifyQName((string)values.get(1), env);
			global::net.sf.saxon.expr.Expression expression = env.bindVariable(structuredQName);
			expression.setLocation(env.getContainingLocation());
			global::net.sf.saxon.expr.StringLiteral.alzz();
			object obj = values.get(3);
			global::java.lang.CharSequence charSequence = global::java.lang.CharSequence.Cast(obj);
			global::net.sf.saxon.expr.StringLiteral stringLiteral = new global::net.sf.saxon.expr.StringLiteral(charSequence);
			stringLiteral.setLocation(env.getContainingLocation());
			return new global::net.sf.saxon.expr.GeneralComparison20(expression, 22, stringLiteral);
		}

		/// <summary>
		/// Handles codes 21, 201, 6, 209. It shares its first three codes with
		/// makeVariableEqualsString. Only the last code differs, 209 against 202, so the keys
		/// differ by 7.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(typeof(global::net.sf.saxon.trans.XPathException))]
		[global::IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		private static global::net.sf.saxon.expr.Expression makeVariableEqualsNumber(global::java.util.List values, global::net.sf.saxon.expr.StaticContext env)
		{
			if (env.isInBackwardsCompatibleMode())
			{
				return null;
			}
			global::net.sf.saxon.om.StructuredQName structuredQName = QuickXPathParser.verifyQName((string)values.get(1), env);
			global::net.sf.saxon.expr.Expression expression = env.bindVariable(structuredQName);
			expression.setLocation(env.getContainingLocation());
			// values.get(3) is the numeric token's text.
			global::net.sf.saxon.expr.Expression expression2 = QuickXPathParser.toNumericLiteral((string)values.get(3));
			expression2.setLocation(env.getContainingLocation());
			return new global::net.sf.saxon.expr.GeneralComparison20(expression, 6, expression2);
		}

		/// <summary>
		/// Handles codes 21, 201, 22, 209, the same shape as makeVariableEqualsNumber with operator
		/// code 22.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(typeof(global::net.sf.saxon.trans.XPathException))]
		[global::IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		private static global::net.sf.saxon.expr.Expression makeVariableNotEqualsNumber(global::java.util.List values, global::net.sf.saxon.expr.StaticContext env)
		{
			if (env.isInBackwardsCompatibleMode())
			{
				return null;
			}
			global::net.sf.saxon.om.StructuredQName structuredQName = QuickXPathParser.verifyQName((string)values.get(1), env);
			global::net.sf.saxon.expr.Expression expression = env.bindVariable(structuredQName);
			expression.setLocation(env.getContainingLocation());
			global::net.sf.saxon.expr.Expression expression2 = QuickXPathParser.toNumericLiteral((string)values.get(3));
			expression2.setLocation(env.getContainingLocation());
			// Operator code 22, as in makeVariableNotEqualsString.
			return new global::net.sf.saxon.expr.GeneralComparison20(expression, 22, expression2);
		}

		/// <summary>
		/// Handles codes 21, 201, 15, 209. The same backwards-compatible check applies here as in
		/// the four comparison makers before it.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(typeof(global::net.sf.saxon.trans.XPathException))]
		[global::IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		private static global::net.sf.saxon.expr.Expression makeVariablePlusNumber(global::java.util.List values, global::net.sf.saxon.expr.StaticContext env)
		{
			if (env.isInBackwardsCompatibleMode())
			{
				return null;
			}
			global::net.sf.saxon.om.StructuredQName structuredQName = QuickXPathParser.verifyQName((string)values.get(1), env);
			global::net.sf.saxon.expr.Expression expression = env.bindVariable(structuredQName);
			expression.setLocation(env.getContainingLocation());
			global::net.sf.saxon.expr.Expression expression2 = QuickXPathParser.toNumericLiteral((string)values.get(3));
			expression2.setLocation(env.getContainingLocation());
			// The operator code, 15, is the same as the operator token in the registered pattern.
			return new global::net.sf.saxon.expr.ArithmeticExpression(expression, 15, expression2);
		}

		/// <summary>
		/// Handles codes 36, 201. Value 0 is the axis name and value 1 the node name.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(typeof(global::net.sf.saxon.trans.XPathException))]
		[global::IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		private static global::net.sf.saxon.expr.Expression makeAxisStep(global::java.util.List values, global::net.sf.saxon.expr.StaticContext env)
		{
			// The first token value names the axis. Only axes marked true in the forward table are
			// accepted, and the axis numbers 2 and 8 are refused as well; all of these return null
			// so the full parser handles them.
			int axisNumber = global::net.sf.saxon.om.AxisInfo.getAxisNumber((string)values.get(0));
			// anis is read at the axis number getAxisNumber returned; a false entry makes
			// notForward 1 and the step is declined.
			int notForward = global::net.sf.saxon.om.AxisInfo.anis[axisNumber] ? 0 : 1;
			if (notForward != 0 || axisNumber == 2 || axisNumber == 8)
			{
				return null;
			}
			// The name is always resolved as an element name, so an unprefixed name takes the
			// default element namespace whatever the axis.
			global::net.sf.saxon.om.StructuredQName structuredQName = QuickXPathParser.verifyElementQName((string)values.get(1), env);
			global::net.sf.saxon.expr.AxisExpression.almf();
			// The axis is whatever number passed the check. This is the one maker whose axis
			// number comes from the token text rather than a constant.
			return new global::net.sf.saxon.expr.AxisExpression(axisNumber, new global::net.sf.saxon.pattern.NameTest(1, structuredQName.getURI(), structuredQName.getLocalPart(), env.getConfiguration().getNamePool()));
		}

		/// <summary>
		/// t is advanced in place and is left wherever reading stopped, whatever the result.
		/// terminator is compared against token codes, not characters, and start is both the offset
		/// handed to tokenize and the base of the length check.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual global::net.sf.saxon.expr.Expression parse(global::net.sf.saxon.expr.parser.Tokenizer t, global::net.sf.saxon.expr.StaticContext env, string expression, int start, int terminator)
		{
			// Only short expressions are tried here: more than 30 characters from start are handed
			// straight back to the full parser, unless the terminator is token code 215. Returning
			// null from this method always means "not recognised", never "invalid".
			if (global::java.lang.String.instancehelper_length(expression) - start > 30 && terminator != 215)
			{
				// For example, a 31-character expression with start 0 returns here at once unless
				// terminator is 215. With start 10, the same text counts as 21 characters and goes
				// on to tokenizing.
				return null;
			}
			// Only XPathException is caught; any other exception propagates to the caller.
			try
			{
				// Tokenizing starts at start, so any text before it is ignored; the collected
				// tokens cover only the part of the expression up to the terminator.
				t.tokenize(expression, start, -1);
				// Two parallel lists: arrayList holds the token codes used to build the pattern
				// key, arrayList2 holds the matching token values, so index i in one always pairs
				// with index i in the other. The makers read the values by position on that basis.
				global::java.util.ArrayList arrayList = new global::java.util.ArrayList();
				// Holds t.currentTokenValue for each token; the makers cast these entries to
				// string or CharSequence.
				global::java.util.ArrayList arrayList2 = new global::java.util.ArrayList();
				// Stops at token 0 or at the terminator. Because of this, a token code of 0 is
				// never put into the key, which matters because a leading 0 would add nothing to a
				// shifted key.
				while (t.currentToken != 0 && t.currentToken != terminator)
				{
					// The check runs before each add, so up to 7 tokens can be collected before
					// bailing out. Seven 8-bit codes use 56 bits, which still fits in the long
					// key. The longest registered pattern has 5 tokens, so a 6- or 7-token
					// sequence never finds a maker and falls through to the null return below.
					if (((global::java.util.List)arrayList).size() > 6)
					{
						// For example, with eight tokens before the terminator, the eighth pass
						// sees size 7, which is greater than 6, and returns here without adding
						// it.
						return null;
					}
					((global::java.util.List)arrayList).add(global::java.lang.Integer.valueOf(t.currentToken));
					((global::java.util.List)arrayList2).add(t.currentTokenValue);
					// Moves to the next token before the loop condition is tested again, so the
					// terminator itself is never added to either list.
					t.next();
					// After a token with code 215 the tokenizer is asked to look ahead before the
					// loop tests the next token, so the following token is classified in that
					// context.
					if (t.currentToken == 215)
					{
						t.lookAhead();
					}
				}
				// The loop can also end on token 0 at the end of the text; unless that is the
				// terminator, the expression ran past what this parser expects and is rejected.
				if (t.currentToken != terminator)
				{
					return null;
				}
				// The token codes are packed into one long, 8 bits per token, first token in the
				// highest bits. For example, the codes 21, 201 give 21 * 256 + 201 = 5577.
				long key = QuickXPathParser.key((global::java.util.List)arrayList);
				// With codes 21, 201 the key is 5577, the key registered for VariableMaker, so
				// that sequence reaches makeVariable.
				global::com.weldelia.ee.optim.QuickXPathParser.ExpressionMaker expressionMaker = (global::com.weldelia.ee.optim.QuickXPathParser.ExpressionMaker)global::com.weldelia.ee.optim.QuickXPathParser.patterns.get(global::java.lang.Long.valueOf(key));
				// No pattern registered for this exact token sequence, so the full parser takes
				// over.
				if (expressionMaker == null)
				{
					return null;
				}
				// A maker may still return null after the key matched, when the token values or
				// the static context rule the quick path out; that null is passed back unchanged.
				global::net.sf.saxon.expr.Expression expression2 = expressionMaker.make((global::java.util.List)arrayList2, env);
				if (expression2 != null)
				{
					// Gives the built expression the location of the containing construct, as the
					// makers also do for the subexpressions they create.
					expression2.setLocation(env.getContainingLocation());
				}
				return expression2;
			}
			catch (global::net.sf.saxon.trans.XPathException)
			{
			}
			// Reached only after an XPathException from a call in the try block, such as
			// tokenizing, name resolution, variable binding or function binding. The exception is
			// dropped, and the caller sees the same null as for an unrecognised expression.
			return null;
		}

		/// <summary>
		/// Fills the pattern table once. Each key is the exact token-code sequence of a whole
		/// expression, with no terminator, and every code must stay at or below 255 for the keys to
		/// remain distinct. A second put with the same key replaces the earlier maker.
		/// </summary>
		static QuickXPathParser()
		{
			// A plain HashMap. Each put below stores one maker instance, which every later parse
			// call then shares.
			global::com.weldelia.ee.optim.QuickXPathParser.patterns = new global::java.util.HashMap();
			// The value list passed to a maker has one entry per token in this order, so the
			// indexes used in each make method depend on the token order written here.
			global::com.weldelia.ee.optim.QuickXPathParser.patterns.put(global::java.lang.Long.valueOf(global::com.weldelia.ee.optim.QuickXPathParser.key(new global::java.lang.Integer[]
			{
				global::java.lang.Integer.valueOf(5),
				global::java.lang.Integer.valueOf(204)
			})), new global::com.weldelia.ee.optim.QuickXPathParser.EmptySequenceMaker());
			// Key 4 * 256 + 203 = 1227.
			global::com.weldelia.ee.optim.QuickXPathParser.patterns.put(global::java.lang.Long.valueOf(global::com.weldelia.ee.optim.QuickXPathParser.key(new global::java.lang.Integer[]
			{
				global::java.lang.Integer.valueOf(4),
				global::java.lang.Integer.valueOf(203)
			})), new global::com.weldelia.ee.optim.QuickXPathParser.EmptyArrayMaker());
			// A single code packs to itself, so this entry's key is 205.
			global::com.weldelia.ee.optim.QuickXPathParser.patterns.put(global::java.lang.Long.valueOf(global::com.weldelia.ee.optim.QuickXPathParser.key(new global::java.lang.Integer[]
			{
				global::java.lang.Integer.valueOf(205)
			})), new global::com.weldelia.ee.optim.QuickXPathParser.ContextItemMaker());
			global::com.weldelia.ee.optim.QuickXPathParser.patterns.put(global::java.lang.Long.valueOf(global::com.weldelia.ee.optim.QuickXPathParser.key(new global::java.lang.Integer[]
			{
				global::java.lang.Integer.valueOf(206)
			})), new global::com.weldelia.ee.optim.QuickXPathParser.ParentNodeMaker());
			global::com.weldelia.ee.optim.QuickXPathParser.patterns.put(global::java.lang.Long.valueOf(global::com.weldelia.ee.optim.QuickXPathParser.key(new global::java.lang.Integer[]
			{
				global::java.lang.Integer.valueOf(207)
			})), new global::com.weldelia.ee.optim.QuickXPathParser.ChildElementsMaker());
			global::com.weldelia.ee.optim.QuickXPathParser.patterns.put(global::java.lang.Long.valueOf(global::com.weldelia.ee.optim.QuickXPathParser.key(new global::java.lang.Integer[]
			{
				global::java.lang.Integer.valueOf(202)
			})), new global::com.weldelia.ee.optim.QuickXPathParser.StringLiteralMaker());
			global::com.weldelia.ee.optim.QuickXPathParser.patterns.put(global::java.lang.Long.valueOf(global::com.weldelia.ee.optim.QuickXPathParser.key(new global::java.lang.Integer[]
			{
				global::java.lang.Integer.valueOf(209)
			})), new global::com.weldelia.ee.optim.QuickXPathParser.NumericLiteralMaker());
			global::com.weldelia.ee.optim.QuickXPathParser.patterns.put(global::java.lang.Long.valueOf(global::com.weldelia.ee.optim.QuickXPathParser.key(new global::java.lang.Integer[]
			{
				global::java.lang.Integer.valueOf(2)
			})), new global::com.weldelia.ee.optim.QuickXPathParser.RootMaker());
			// Key 69 * 256 + 204 = 17868.
			global::com.weldelia.ee.optim.QuickXPathParser.patterns.put(global::java.lang.Long.valueOf(global::com.weldelia.ee.optim.QuickXPathParser.key(new global::java.lang.Integer[]
			{
				global::java.lang.Integer.valueOf(69),
				global::java.lang.Integer.valueOf(204)
			})), new global::com.weldelia.ee.optim.QuickXPathParser.KindTestMaker());
			global::com.weldelia.ee.optim.QuickXPathParser.patterns.put(global::java.lang.Long.valueOf(global::com.weldelia.ee.optim.QuickXPathParser.key(new global::java.lang.Integer[]
			{
				global::java.lang.Integer.valueOf(21),
				global::java.lang.Integer.valueOf(201)
			})), new global::com.weldelia.ee.optim.QuickXPathParser.VariableMaker());
			// Key 3 * 256 + 201 = 969; the entry after it, 3, 207, gets 975.
			global::com.weldelia.ee.optim.QuickXPathParser.patterns.put(global::java.lang.Long.valueOf(global::com.weldelia.ee.optim.QuickXPathParser.key(new global::java.lang.Integer[]
			{
				global::java.lang.Integer.valueOf(3),
				global::java.lang.Integer.valueOf(201)
			})), new global::com.weldelia.ee.optim.QuickXPathParser.AttributeMaker());
			global::com.weldelia.ee.optim.QuickXPathParser.patterns.put(global::java.lang.Long.valueOf(global::com.weldelia.ee.optim.QuickXPathParser.key(new global::java.lang.Integer[]
			{
				global::java.lang.Integer.valueOf(3),
				global::java.lang.Integer.valueOf(207)
			})), new global::com.weldelia.ee.optim.QuickXPathParser.AnyAttributeMaker());
			// A single token with code 201, handled by makeChildElement, which returns null under
			// any policy other than the one it checks.
			global::com.weldelia.ee.optim.QuickXPathParser.patterns.put(global::java.lang.Long.valueOf(global::com.weldelia.ee.optim.QuickXPathParser.key(new global::java.lang.Integer[]
			{
				global::java.lang.Integer.valueOf(201)
			})), new global::com.weldelia.ee.optim.QuickXPathParser.ChildElementMaker());
			global::com.weldelia.ee.optim.QuickXPathParser.patterns.put(global::java.lang.Long.valueOf(global::com.weldelia.ee.optim.QuickXPathParser.key(new global::java.lang.Integer[]
			{
				global::java.lang.Integer.valueOf(60),
				global::java.lang.Integer.valueOf(215)
			})), new global::com.weldelia.ee.optim.QuickXPathParser.EmptyMapOrArrayMaker());
			// Key 35 * 256 + 204 = 9164. The function-call patterns after it all start with 35 and
			// end with 204, differing only in the codes between.
			global::com.weldelia.ee.optim.QuickXPathParser.patterns.put(global::java.lang.Long.valueOf(global::com.weldelia.ee.optim.QuickXPathParser.key(new global::java.lang.Integer[]
			{
				global::java.lang.Integer.valueOf(35),
				global::java.lang.Integer.valueOf(204)
			})), new global::com.weldelia.ee.optim.QuickXPathParser.FunctionCallMaker());
			global::com.weldelia.ee.optim.QuickXPathParser.patterns.put(global::java.lang.Long.valueOf(global::com.weldelia.ee.optim.QuickXPathParser.key(new global::java.lang.Integer[]
			{
				global::java.lang.Integer.valueOf(35),
				global::java.lang.Integer.valueOf(205),
				global::java.lang.Integer.valueOf(204)
			})), new global::com.weldelia.ee.optim.QuickXPathParser.FunctionOfContextItemMaker());
			// Key (35 * 256 + 201) * 256 + 204 = 2345420, which differs from the 35, 205, 204 key
			// above by 4 * 256 = 1024.
			global::com.weldelia.ee.optim.QuickXPathParser.patterns.put(global::java.lang.Long.valueOf(global::com.weldelia.ee.optim.QuickXPathParser.key(new global::java.lang.Integer[]
			{
				global::java.lang.Integer.valueOf(35),
				global::java.lang.Integer.valueOf(201),
				global::java.lang.Integer.valueOf(204)
			})), new global::com.weldelia.ee.optim.QuickXPathParser.FunctionOfChildMaker());
			// With every code between 1 and 255, an n-code key lies from 256^(n-1) up to below
			// 256^n, so patterns of different lengths can never share a key. This four-code
			// pattern packs to 588630476.
			global::com.weldelia.ee.optim.QuickXPathParser.patterns.put(global::java.lang.Long.valueOf(global::com.weldelia.ee.optim.QuickXPathParser.key(new global::java.lang.Integer[]
			{
				global::java.lang.Integer.valueOf(35),
				global::java.lang.Integer.valueOf(21),
				global::java.lang.Integer.valueOf(201),
				global::java.lang.Integer.valueOf(204)
			})), new global::com.weldelia.ee.optim.QuickXPathParser.FunctionOfVariableMaker());
			// Key 587450828. It differs from the previous entry only in the second code, 3 against
			// 21, which is weighted by 256 * 256.
			global::com.weldelia.ee.optim.QuickXPathParser.patterns.put(global::java.lang.Long.valueOf(global::com.weldelia.ee.optim.QuickXPathParser.key(new global::java.lang.Integer[]
			{
				global::java.lang.Integer.valueOf(35),
				global::java.lang.Integer.valueOf(3),
				global::java.lang.Integer.valueOf(201),
				global::java.lang.Integer.valueOf(204)
			})), new global::com.weldelia.ee.optim.QuickXPathParser.FunctionOfAttributeMaker());
			// Key (35 * 256 + 202) * 256 + 204 = 2345676.
			global::com.weldelia.ee.optim.QuickXPathParser.patterns.put(global::java.lang.Long.valueOf(global::com.weldelia.ee.optim.QuickXPathParser.key(new global::java.lang.Integer[]
			{
				global::java.lang.Integer.valueOf(35),
				global::java.lang.Integer.valueOf(202),
				global::java.lang.Integer.valueOf(204)
			})), new global::com.weldelia.ee.optim.QuickXPathParser.FunctionOfStringMaker());
			// Key (201 * 256 + 2) * 256 + 201 = 13173449.
			global::com.weldelia.ee.optim.QuickXPathParser.patterns.put(global::java.lang.Long.valueOf(global::com.weldelia.ee.optim.QuickXPathParser.key(new global::java.lang.Integer[]
			{
				global::java.lang.Integer.valueOf(201),
				global::java.lang.Integer.valueOf(2),
				global::java.lang.Integer.valueOf(201)
			})), new global::com.weldelia.ee.optim.QuickXPathParser.ChildPathMaker());
			global::com.weldelia.ee.optim.QuickXPathParser.patterns.put(global::java.lang.Long.valueOf(global::com.weldelia.ee.optim.QuickXPathParser.key(new global::java.lang.Integer[]
			{
				global::java.lang.Integer.valueOf(201),
				global::java.lang.Integer.valueOf(1),
				global::java.lang.Integer.valueOf(201)
			})), new global::com.weldelia.ee.optim.QuickXPathParser.ChildUnionMaker());
			// Key 3372352457. It starts with the same 201, 2 as the previous entry but has four
			// codes, so it cannot equal any three-code key.
			global::com.weldelia.ee.optim.QuickXPathParser.patterns.put(global::java.lang.Long.valueOf(global::com.weldelia.ee.optim.QuickXPathParser.key(new global::java.lang.Integer[]
			{
				global::java.lang.Integer.valueOf(201),
				global::java.lang.Integer.valueOf(2),
				global::java.lang.Integer.valueOf(3),
				global::java.lang.Integer.valueOf(201)
			})), new global::com.weldelia.ee.optim.QuickXPathParser.ChildAttributePathMaker());
			// Key 93566665673. Five codes fit in 37 of the 64 bits, well inside the 56-bit bound
			// that parse's seven-token limit keeps.
			global::com.weldelia.ee.optim.QuickXPathParser.patterns.put(global::java.lang.Long.valueOf(global::com.weldelia.ee.optim.QuickXPathParser.key(new global::java.lang.Integer[]
			{
				global::java.lang.Integer.valueOf(21),
				global::java.lang.Integer.valueOf(201),
				global::java.lang.Integer.valueOf(2),
				global::java.lang.Integer.valueOf(3),
				global::java.lang.Integer.valueOf(201)
			})), new global::com.weldelia.ee.optim.QuickXPathParser.VariableAttributePathMaker());
			// Five tokens: the variable name is value 1 and the filter number is value 3.
			global::com.weldelia.ee.optim.QuickXPathParser.patterns.put(global::java.lang.Long.valueOf(global::com.weldelia.ee.optim.QuickXPathParser.key(new global::java.lang.Integer[]
			{
				global::java.lang.Integer.valueOf(21),
				global::java.lang.Integer.valueOf(201),
				global::java.lang.Integer.valueOf(4),
				global::java.lang.Integer.valueOf(209),
				global::java.lang.Integer.valueOf(203)
			})), new global::com.weldelia.ee.optim.QuickXPathParser.VariableFilterMaker());
			// The key for the lookup must also pass the NCName check in makeVariableLookup.
			global::com.weldelia.ee.optim.QuickXPathParser.patterns.put(global::java.lang.Long.valueOf(global::com.weldelia.ee.optim.QuickXPathParser.key(new global::java.lang.Integer[]
			{
				global::java.lang.Integer.valueOf(21),
				global::java.lang.Integer.valueOf(201),
				global::java.lang.Integer.valueOf(213),
				global::java.lang.Integer.valueOf(201)
			})), new global::com.weldelia.ee.optim.QuickXPathParser.VariableLookupMaker());
			// Key ((21 * 256 + 201) * 256 + 6) * 256 + 202 = 365496010.
			global::com.weldelia.ee.optim.QuickXPathParser.patterns.put(global::java.lang.Long.valueOf(global::com.weldelia.ee.optim.QuickXPathParser.key(new global::java.lang.Integer[]
			{
				global::java.lang.Integer.valueOf(21),
				global::java.lang.Integer.valueOf(201),
				global::java.lang.Integer.valueOf(6),
				global::java.lang.Integer.valueOf(202)
			})), new global::com.weldelia.ee.optim.QuickXPathParser.VariableEqualsStringMaker());
			// Key 365500106, which is 4096 above the equals-string entry because only the third
			// code changed.
			global::com.weldelia.ee.optim.QuickXPathParser.patterns.put(global::java.lang.Long.valueOf(global::com.weldelia.ee.optim.QuickXPathParser.key(new global::java.lang.Integer[]
			{
				global::java.lang.Integer.valueOf(21),
				global::java.lang.Integer.valueOf(201),
				global::java.lang.Integer.valueOf(22),
				global::java.lang.Integer.valueOf(202)
			})), new global::com.weldelia.ee.optim.QuickXPathParser.VariableNotEqualsStringMaker());
			// Key 365496017, which is 7 above the equals-string entry because only the last code
			// changed.
			global::com.weldelia.ee.optim.QuickXPathParser.patterns.put(global::java.lang.Long.valueOf(global::com.weldelia.ee.optim.QuickXPathParser.key(new global::java.lang.Integer[]
			{
				global::java.lang.Integer.valueOf(21),
				global::java.lang.Integer.valueOf(201),
				global::java.lang.Integer.valueOf(6),
				global::java.lang.Integer.valueOf(209)
			})), new global::com.weldelia.ee.optim.QuickXPathParser.VariableEqualsNumberMaker());
			// Key 365500113.
			global::com.weldelia.ee.optim.QuickXPathParser.patterns.put(global::java.lang.Long.valueOf(global::com.weldelia.ee.optim.QuickXPathParser.key(new global::java.lang.Integer[]
			{
				global::java.lang.Integer.valueOf(21),
				global::java.lang.Integer.valueOf(201),
				global::java.lang.Integer.valueOf(22),
				global::java.lang.Integer.valueOf(209)
			})), new global::com.weldelia.ee.optim.QuickXPathParser.VariableNotEqualsNumberMaker());
			// Key 365498321; operator code 15 sits between the 6 and the 22 of the comparison
			// entries.
			global::com.weldelia.ee.optim.QuickXPathParser.patterns.put(global::java.lang.Long.valueOf(global::com.weldelia.ee.optim.QuickXPathParser.key(new global::java.lang.Integer[]
			{
				global::java.lang.Integer.valueOf(21),
				global::java.lang.Integer.valueOf(201),
				global::java.lang.Integer.valueOf(15),
				global::java.lang.Integer.valueOf(209)
			})), new global::com.weldelia.ee.optim.QuickXPathParser.VariablePlusNumberMaker());
			// Key 36 * 256 + 201 = 9417.
			global::com.weldelia.ee.optim.QuickXPathParser.patterns.put(global::java.lang.Long.valueOf(global::com.weldelia.ee.optim.QuickXPathParser.key(new global::java.lang.Integer[]
			{
				global::java.lang.Integer.valueOf(36),
				global::java.lang.Integer.valueOf(201)
			})), new global::com.weldelia.ee.optim.QuickXPathParser.AxisStepMaker());
		}

		/// <summary>
		/// Stored under key 1484. Like every nested maker below, it has no fields and only forwards
		/// make to one static method, so the one instance in patterns serves every call.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		private sealed class EmptySequenceMaker : global::com.weldelia.ee.optim.QuickXPathParser.ExpressionMaker
		{
			internal EmptySequenceMaker()
			{
			}

			public global::net.sf.saxon.expr.Expression make(global::java.util.List values, global::net.sf.saxon.expr.StaticContext env)
			{
				return global::com.weldelia.ee.optim.QuickXPathParser.makeEmptySequence(values, env);
			}
		}

		/// <summary>
		/// Stored under key 1227; make passes values and env unchanged to makeEmptyArray.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		private sealed class EmptyArrayMaker : global::com.weldelia.ee.optim.QuickXPathParser.ExpressionMaker
		{
			internal EmptyArrayMaker()
			{
			}

			public global::net.sf.saxon.expr.Expression make(global::java.util.List values, global::net.sf.saxon.expr.StaticContext env)
			{
				return global::com.weldelia.ee.optim.QuickXPathParser.makeEmptyArray(values, env);
			}
		}

		/// <summary>
		/// Stored under key 205.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		private sealed class ContextItemMaker : global::com.weldelia.ee.optim.QuickXPathParser.ExpressionMaker
		{
			internal ContextItemMaker()
			{
			}

			public global::net.sf.saxon.expr.Expression make(global::java.util.List values, global::net.sf.saxon.expr.StaticContext env)
			{
				return global::com.weldelia.ee.optim.QuickXPathParser.makeContextItem(values, env);
			}
		}

		/// <summary>
		/// Stored under key 206.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		private sealed class ParentNodeMaker : global::com.weldelia.ee.optim.QuickXPathParser.ExpressionMaker
		{
			internal ParentNodeMaker()
			{
			}

			public global::net.sf.saxon.expr.Expression make(global::java.util.List values, global::net.sf.saxon.expr.StaticContext env)
			{
				return global::com.weldelia.ee.optim.QuickXPathParser.makeParentNode(values, env);
			}
		}

		/// <summary>
		/// Stored under key 207; the same code behind code 3 reaches AnyAttributeMaker instead.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		private sealed class ChildElementsMaker : global::com.weldelia.ee.optim.QuickXPathParser.ExpressionMaker
		{
			internal ChildElementsMaker()
			{
			}

			public global::net.sf.saxon.expr.Expression make(global::java.util.List values, global::net.sf.saxon.expr.StaticContext env)
			{
				return global::com.weldelia.ee.optim.QuickXPathParser.makeChildElements(values, env);
			}
		}

		/// <summary>
		/// Stored under key 202.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		private sealed class StringLiteralMaker : global::com.weldelia.ee.optim.QuickXPathParser.ExpressionMaker
		{
			internal StringLiteralMaker()
			{
			}

			public global::net.sf.saxon.expr.Expression make(global::java.util.List values, global::net.sf.saxon.expr.StaticContext env)
			{
				return global::com.weldelia.ee.optim.QuickXPathParser.makeStringLiteral(values, env);
			}
		}

		/// <summary>
		/// Stored under key 209; its result can be null when the number parses to NaN.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		private sealed class NumericLiteralMaker : global::com.weldelia.ee.optim.QuickXPathParser.ExpressionMaker
		{
			internal NumericLiteralMaker()
			{
			}

			public global::net.sf.saxon.expr.Expression make(global::java.util.List values, global::net.sf.saxon.expr.StaticContext env)
			{
				return global::com.weldelia.ee.optim.QuickXPathParser.makeNumericLiteral(values, env);
			}
		}

		/// <summary>
		/// Stored under key 2.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		private sealed class RootMaker : global::com.weldelia.ee.optim.QuickXPathParser.ExpressionMaker
		{
			internal RootMaker()
			{
			}

			public global::net.sf.saxon.expr.Expression make(global::java.util.List values, global::net.sf.saxon.expr.StaticContext env)
			{
				return global::com.weldelia.ee.optim.QuickXPathParser.makeRoot(values, env);
			}
		}

		/// <summary>
		/// Stored under key 17868; it declines every name other than the five that makeKindTest
		/// lists.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		private sealed class KindTestMaker : global::com.weldelia.ee.optim.QuickXPathParser.ExpressionMaker
		{
			internal KindTestMaker()
			{
			}

			public global::net.sf.saxon.expr.Expression make(global::java.util.List values, global::net.sf.saxon.expr.StaticContext env)
			{
				return global::com.weldelia.ee.optim.QuickXPathParser.makeKindTest(values, env);
			}
		}

		/// <summary>
		/// Stored under key 5577.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		private sealed class VariableMaker : global::com.weldelia.ee.optim.QuickXPathParser.ExpressionMaker
		{
			internal VariableMaker()
			{
			}

			public global::net.sf.saxon.expr.Expression make(global::java.util.List values, global::net.sf.saxon.expr.StaticContext env)
			{
				return global::com.weldelia.ee.optim.QuickXPathParser.makeVariable(values, env);
			}
		}

		/// <summary>
		/// Stored under key 969.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		private sealed class AttributeMaker : global::com.weldelia.ee.optim.QuickXPathParser.ExpressionMaker
		{
			internal AttributeMaker()
			{
			}

			public global::net.sf.saxon.expr.Expression make(global::java.util.List values, global::net.sf.saxon.expr.StaticContext env)
			{
				return global::com.weldelia.ee.optim.QuickXPathParser.makeAttribute(values, env);
			}
		}

		/// <summary>
		/// Stored under key 975.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		private sealed class AnyAttributeMaker : global::com.weldelia.ee.optim.QuickXPathParser.ExpressionMaker
		{
			internal AnyAttributeMaker()
			{
			}

			public global::net.sf.saxon.expr.Expression make(global::java.util.List values, global::net.sf.saxon.expr.StaticContext env)
			{
				return global::com.weldelia.ee.optim.QuickXPathParser.makeAnyAttribute(values, env);
			}
		}

		/// <summary>
		/// Stored under key 201; it declines under any unprefixed-element matching policy other
		/// than the one makeChildElement checks.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		private sealed class ChildElementMaker : global::com.weldelia.ee.optim.QuickXPathParser.ExpressionMaker
		{
			internal ChildElementMaker()
			{
			}

			public global::net.sf.saxon.expr.Expression make(global::java.util.List values, global::net.sf.saxon.expr.StaticContext env)
			{
				return global::com.weldelia.ee.optim.QuickXPathParser.makeChildElement(values, env);
			}
		}

		/// <summary>
		/// Stored under key 15575. The one instance serves both the map and the array names.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		private sealed class EmptyMapOrArrayMaker : global::com.weldelia.ee.optim.QuickXPathParser.ExpressionMaker
		{
			internal EmptyMapOrArrayMaker()
			{
			}

			public global::net.sf.saxon.expr.Expression make(global::java.util.List values, global::net.sf.saxon.expr.StaticContext env)
			{
				return global::com.weldelia.ee.optim.QuickXPathParser.makeEmptyMapOrArray(values, env);
			}
		}

		/// <summary>
		/// Stored under key 9164.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		private sealed class FunctionCallMaker : global::com.weldelia.ee.optim.QuickXPathParser.ExpressionMaker
		{
			internal FunctionCallMaker()
			{
			}

			public global::net.sf.saxon.expr.Expression make(global::java.util.List values, global::net.sf.saxon.expr.StaticContext env)
			{
				return global::com.weldelia.ee.optim.QuickXPathParser.makeFunctionCall(values, env);
			}
		}

		/// <summary>
		/// Stored under key 2346444.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		private sealed class FunctionOfContextItemMaker : global::com.weldelia.ee.optim.QuickXPathParser.ExpressionMaker
		{
			internal FunctionOfContextItemMaker()
			{
			}

			public global::net.sf.saxon.expr.Expression make(global::java.util.List values, global::net.sf.saxon.expr.StaticContext env)
			{
				return global::com.weldelia.ee.optim.QuickXPathParser.makeFunctionOfContextItem(values, env);
			}
		}

		/// <summary>
		/// Stored under key 2345420.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		private sealed class FunctionOfChildMaker : global::com.weldelia.ee.optim.QuickXPathParser.ExpressionMaker
		{
			internal FunctionOfChildMaker()
			{
			}

			public global::net.sf.saxon.expr.Expression make(global::java.util.List values, global::net.sf.saxon.expr.StaticContext env)
			{
				return global::com.weldelia.ee.optim.QuickXPathParser.makeFunctionOfChild(values, env);
			}
		}

		/// <summary>
		/// Stored under key 588630476.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		private sealed class FunctionOfVariableMaker : global::com.weldelia.ee.optim.QuickXPathParser.ExpressionMaker
		{
			internal FunctionOfVariableMaker()
			{
			}

			public global::net.sf.saxon.expr.Expression make(global::java.util.List values, global::net.sf.saxon.expr.StaticContext env)
			{
				return global::com.weldelia.ee.optim.QuickXPathParser.makeFunctionOfVariable(values, env);
			}
		}

		/// <summary>
		/// Stored under key 587450828.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		private sealed class FunctionOfAttributeMaker : global::com.weldelia.ee.optim.QuickXPathParser.ExpressionMaker
		{
			internal FunctionOfAttributeMaker()
			{
			}

			public global::net.sf.saxon.expr.Expression make(global::java.util.List values, global::net.sf.saxon.expr.StaticContext env)
			{
				return global::com.weldelia.ee.optim.QuickXPathParser.makeFunctionOfAttribute(values, env);
			}
		}

		/// <summary>
		/// Stored under key 2345676.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		private sealed class FunctionOfStringMaker : global::com.weldelia.ee.optim.QuickXPathParser.ExpressionMaker
		{
			internal FunctionOfStringMaker()
			{
			}

			public global::net.sf.saxon.expr.Expression make(global::java.util.List values, global::net.sf.saxon.expr.StaticContext env)
			{
				return global::com.weldelia.ee.optim.QuickXPathParser.makeFunctionOfString(values, env);
			}
		}

		/// <summary>
		/// Stored under key 13173449.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		private sealed class ChildPathMaker : global::com.weldelia.ee.optim.QuickXPathParser.ExpressionMaker
		{
			internal ChildPathMaker()
			{
			}

			public global::net.sf.saxon.expr.Expression make(global::java.util.List values, global::net.sf.saxon.expr.StaticContext env)
			{
				return global::com.weldelia.ee.optim.QuickXPathParser.makeChildPath(values, env);
			}
		}

		/// <summary>
		/// Stored under key 13173193.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		private sealed class ChildUnionMaker : global::com.weldelia.ee.optim.QuickXPathParser.ExpressionMaker
		{
			internal ChildUnionMaker()
			{
			}

			public global::net.sf.saxon.expr.Expression make(global::java.util.List values, global::net.sf.saxon.expr.StaticContext env)
			{
				return global::com.weldelia.ee.optim.QuickXPathParser.makeChildUnion(values, env);
			}
		}

		/// <summary>
		/// Stored under key 3372352457.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		private sealed class ChildAttributePathMaker : global::com.weldelia.ee.optim.QuickXPathParser.ExpressionMaker
		{
			internal ChildAttributePathMaker()
			{
			}

			public global::net.sf.saxon.expr.Expression make(global::java.util.List values, global::net.sf.saxon.expr.StaticContext env)
			{
				return global::com.weldelia.ee.optim.QuickXPathParser.makeChildAttributePath(values, env);
			}
		}

		/// <summary>
		/// Stored under key 93566665673.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		private sealed class VariableAttributePathMaker : global::com.weldelia.ee.optim.QuickXPathParser.ExpressionMaker
		{
			internal VariableAttributePathMaker()
			{
			}

			public global::net.sf.saxon.expr.Expression make(global::java.util.List values, global::net.sf.saxon.expr.StaticContext env)
			{
				return global::com.weldelia.ee.optim.QuickXPathParser.makeVariableAttributePath(values, env);
			}
		}

		/// <summary>
		/// Stored under key 93566849483, the largest key in the table.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		private sealed class VariableFilterMaker : global::com.weldelia.ee.optim.QuickXPathParser.ExpressionMaker
		{
			internal VariableFilterMaker()
			{
			}

			public global::net.sf.saxon.expr.Expression make(global::java.util.List values, global::net.sf.saxon.expr.StaticContext env)
			{
				return global::com.weldelia.ee.optim.QuickXPathParser.makeVariableFilter(values, env);
			}
		}

		/// <summary>
		/// Stored under key 365549001.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		private sealed class VariableLookupMaker : global::com.weldelia.ee.optim.QuickXPathParser.ExpressionMaker
		{
			internal VariableLookupMaker()
			{
			}

			public global::net.sf.saxon.expr.Expression make(global::java.util.List values, global::net.sf.saxon.expr.StaticContext env)
			{
				return global::com.weldelia.ee.optim.QuickXPathParser.makeVariableLookup(values, env);
			}
		}

		/// <summary>
		/// Stored under key 365496010.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		private sealed class VariableEqualsStringMaker : global::com.weldelia.ee.optim.QuickXPathParser.ExpressionMaker
		{
			internal VariableEqualsStringMaker()
			{
			}

			public global::net.sf.saxon.expr.Expression make(global::java.util.List values, global::net.sf.saxon.expr.StaticContext env)
			{
				return global::com.weldelia.ee.optim.QuickXPathParser.makeVariableEqualsString(values, env);
			}
		}

		/// <summary>
		/// Stored under key 365500106.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		private sealed class VariableNotEqualsStringMaker : global::com.weldelia.ee.optim.QuickXPathParser.ExpressionMaker
		{
			internal VariableNotEqualsStringMaker()
			{
			}

			public global::net.sf.saxon.expr.Expression make(global::java.util.List values, global::net.sf.saxon.expr.StaticContext env)
			{
				return global::com.weldelia.ee.optim.QuickXPathParser.makeVariableNotEqualsString(values, env);
			}
		}

		/// <summary>
		/// Stored under key 365496017.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		private sealed class VariableEqualsNumberMaker : global::com.weldelia.ee.optim.QuickXPathParser.ExpressionMaker
		{
			internal VariableEqualsNumberMaker()
			{
			}

			public global::net.sf.saxon.expr.Expression make(global::java.util.List values, global::net.sf.saxon.expr.StaticContext env)
			{
				return global::com.weldelia.ee.optim.QuickXPathParser.makeVariableEqualsNumber(values, env);
			}
		}

		/// <summary>
		/// Stored under key 365500113.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		private sealed class VariableNotEqualsNumberMaker : global::com.weldelia.ee.optim.QuickXPathParser.ExpressionMaker
		{
			internal VariableNotEqualsNumberMaker()
			{
			}

			public global::net.sf.saxon.expr.Expression make(global::java.util.List values, global::net.sf.saxon.expr.StaticContext env)
			{
				return global::com.weldelia.ee.optim.QuickXPathParser.makeVariableNotEqualsNumber(values, env);
			}
		}

		/// <summary>
		/// Stored under key 365498321.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		private sealed class VariablePlusNumberMaker : global::com.weldelia.ee.optim.QuickXPathParser.ExpressionMaker
		{
			internal VariablePlusNumberMaker()
			{
			}

			public global::net.sf.saxon.expr.Expression make(global::java.util.List values, global::net.sf.saxon.expr.StaticContext env)
			{
				return global::com.weldelia.ee.optim.QuickXPathParser.makeVariablePlusNumber(values, env);
			}
		}

		/// <summary>
		/// Stored under key 9417.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		private sealed class AxisStepMaker : global::com.weldelia.ee.optim.QuickXPathParser.ExpressionMaker
		{
			internal AxisStepMaker()
			{
			}

			public global::net.sf.saxon.expr.Expression make(global::java.util.List values, global::net.sf.saxon.expr.StaticContext env)
			{
				return global::com.weldelia.ee.optim.QuickXPathParser.makeAxisStep(values, env);
			}
		}

		/// <summary>
		/// The contract for every entry in patterns: make receives one value per token of the
		/// matched key, in token order, together with the env given to parse. Returning null
		/// declines the expression, and parse returns null. A thrown XPathException is caught by
		/// parse with the same outcome. None of the implementations here holds state, so one
		/// instance per pattern is reused.
		/// </summary>
		[global::IKVM.Attributes.InnerClassAttribute((string)null, IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Abstract | IKVM.Attributes.Modifiers.Interface)]
		[global::java.lang.FunctionalInterfaceAttribute]
		internal interface ExpressionMaker
		{
			/// <summary>
			/// Implementations must read only indexes below the pattern's token count.
			/// java.util.List.get past the end throws an IndexOutOfBoundsException, which is not an
			/// XPathException and so is not caught in parse.
			/// </summary>
			[global::IKVM.Attributes.ThrowsAttribute(typeof(global::net.sf.saxon.trans.XPathException))]
			[global::IKVM.Attributes.SignatureAttribute("(Ljava/util/List<Ljava/lang/String;>;Lnet/sf/saxon/expr/StaticContext;)Lnet/sf/saxon/expr/Expression;")]
			global::net.sf.saxon.expr.Expression make(global::java.util.List values, global::net.sf.saxon.expr.StaticContext env);
		}
	}
}
