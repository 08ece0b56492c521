/*
 * Represents an XML Schema pattern facet. setValue stores the pattern string as a StringValue.
 * compile turns it into a Saxon RegularExpression using the configuration's XSD version and the
 * current flags. testAtomicValue then matches each value's canonical lexical form against that
 * expression. addBranch widens the facet by rewriting the stored pattern as an alternation and
 * recompiling it. getFacetAsFunctionItem exposes the facet as a one-argument function whose calls
 * pass through the nested Callable to getFacetProperty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using net.sf.saxon;
using net.sf.saxon.expr;
using net.sf.saxon.functions;
using net.sf.saxon.om;
using net.sf.saxon.regex;
using net.sf.saxon.trans;
using net.sf.saxon.type;
using net.sf.saxon.value;

namespace com.weldelia.ee.schema
{


	public class PatternFacet : Facet
	{
		internal Configuration config;

		internal StringValue requiredValue;

		internal RegularExpression regex;

		/// <summary>
		/// The constructor sets this to an empty string. A later setFlags value takes effect only
		/// at the next compile.
		/// </summary>
		internal string flags;

		internal bool noMerge;

		public virtual RegularExpression getRegularExpression()
		{
			return this.regex;
		}

		public virtual string getFlags()
		{
			return this.flags;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			178,
			232,
			55,
			235,
			74,
			103
		})]
		public PatternFacet(Configuration config)
		{
			this.flags = "";
			this.config = config;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			3,
			124
		})]
		public virtual void setValue(string value)
		{
			this.requiredValue = StringValue.makeStringValue(CharSequence.Cast(value));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(45)]
		public override string getValue()
		{
			return this.requiredValue.getStringValue();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "net.sf.saxon.type.SchemaException" })]
		[Signature("(Ljava/util/List<Ljava/lang/String;>;)V")]
		[LineNumberTable(new byte[]
		{
			35,
			124,
			191,
			44,
			2,
			98,
			146
		})]
		public virtual void compile(java.util.List warnings)
		{
			try
			{
				// Any version other than 11 selects XSD 1.0 regex syntax; for example, 10 yields
				// XSD10.
				string xsdVersion = this.config.getXsdVersion() != 11 ? "XSD10" : "XSD11";
				CharSequence pattern = CharSequence.Cast(this.getValue());
				// Replaces any earlier compiled expression; warnings may be null, as addBranch
				// passes it.
				this.regex = this.config.compileRegularExpression(pattern, this.flags, xsdVersion, warnings);
			}
			catch (XPathException ex)
			{
				// Compilation errors reach callers as a SchemaException carrying only the original
				// message.
				string message = ex.getMessage();
				ex.printStackTrace();
				throw new SchemaException(message);
			}
		}

		public override string getName()
		{
			return "pattern";
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		[Modifiers(Modifiers.Private | Modifiers.Synthetic)]
		[LineNumberTable(new byte[]
		{
			93,
			110,
			159,
			84,
			159,
			4,
			137,
			135
		})]
		private Sequence getFacetProperty(XPathContext context, Sequence[] arguments)
		{
			// Dispatches on the string value of the first item of the first argument; an unknown
			// name returns the empty sequence rather than failing.
			switch (arguments[0].head().getStringValue())
			{
			case "class":
				StringValue.aqqs();
				return new StringValue(CharSequence.Cast(this.getName()));
			case "implementation":
				return new ObjectValue(this);
			case "value":
				return this.requiredValue;
			default:
				return EmptySequence.getInstance();
			}
		}

		public virtual void setFlags(string flags)
		{
			this.flags = flags;
		}

		public virtual void setDoNotMerge(bool dont)
		{
			int flag = dont ? 1 : 0;
			this.noMerge = (flag != 0);
		}

		public virtual bool isDoNotMerge()
		{
			return this.noMerge;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			59,
			127,
			26,
			185,
			2,
			97,
			140
		})]
		public virtual void addBranch(string pat)
		{
			try
			{
				// Example: a stored pattern a+ and the branch b becomes (a+)|(b). The grouping
				// keeps any | inside either pattern from mixing with the new alternation.
				this.setValue(new java.lang.StringBuilder().append('(').append(this.getValue()).append(")|(").append(pat).append(')').toString());
				// Recompiles immediately so regex matches the widened pattern. A failure becomes
				// an unchecked AssertionError, so addBranch declares no checked exception.
				this.compile(null);
			}
			catch (SchemaException ex)
			{
				ex.printStackTrace();
				throw new java.lang.AssertionError((object)ex);
			}
		}

		public override void checkFacetRestriction(UserSimpleType type, SimpleType @base, SchemaCompiler
			 compiler)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(136)]
		public override bool testAtomicValue(AtomicValue value)
		{
			// compile must have run first, because regex stays null until then.
			RegularExpression regex = this.regex;
			// Matching uses the canonical form, so a decimal written 01.50 is tested as 1.5.
			return regex.matches(value.getCanonicalLexicalRepresentation());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			92,
			236,
			77
		})]
		public override Function getFacetAsFunctionItem()
		{
			Callable value = new PatternFacet.FacetPropertyFunction(this);
			// Arity 1: the single argument is the property name that getFacetProperty looks up.
			return new CallableFunction(1, value, SchemaComponent.COMPONENT_FUNCTION_TYPE);
		}

		/// <summary>
		/// Adapts Callable to the private getFacetProperty so the function item can reach it.
		/// </summary>
		[SpecialName]
		private sealed class FacetPropertyFunction : Callable
		{
			private readonly PatternFacet facet;

			internal FacetPropertyFunction(PatternFacet facet)
			{
				this.facet = facet;
			}

			public Sequence call(XPathContext context, Sequence[] arguments)
			{
				return this.facet.getFacetProperty(context, arguments);
			}
		}
	}
}
