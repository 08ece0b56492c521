/*
 * Wraps an Assertion as a simple-type facet: atomic and list values are checked by delegating to
 * Assertion.testSimple, while the overloads without conversion rules throw because evaluation
 * needs a validation context. Serialization nests the assertion's own element inside an assert
 * element, and the property function exposes the wrapped assertion as its "value".
 */
#pragma warning disable 109, 1591

using net.sf.saxon;
using net.sf.saxon.expr;
using net.sf.saxon.functions;
using net.sf.saxon.lib;
using net.sf.saxon.om;
using net.sf.saxon.trans;
using net.sf.saxon.type;
using net.sf.saxon.value;


namespace com.weldelia.ee.schema
{
	public class AssertionFacet : Facet
	{
		internal Assertion assertion;

		public override string getName()
		{
			return "assertion";
		}

		/// <summary>
		/// "value" returns the assertion's own component function, letting callers navigate from
		/// facet to assertion; unrecognised names give the empty sequence.
		/// </summary>
		private Sequence getProperty(XPathContext context, Sequence[] arguments)
		{
			string property = arguments[0].head().getStringValue();
			switch (property)
			{
				case "class":
					return new StringValue((java.lang.CharSequence) this.getName());

				case "value":
					return this.assertion.getComponentAsFunction();

				case "implementation":
					return (Sequence) new ObjectValue((object) this);

				default:
					return (Sequence) EmptySequence.getInstance();
			}
		}

		public AssertionFacet(Assertion assertion)
		{
			this.assertion = assertion;
		}

		public override string getConstraintName()
		{
			return "cvc-assertions-valid";
		}

		public override string getValue()
		{
			return this.assertion.getConditionText();
		}

		public override void checkFacetRestriction(UserSimpleType type, net.sf.saxon.type.SimpleType @base, SchemaCompiler compiler)
		{
		}

		/// <summary>
		/// Context-free checks are refused; callers must use the overloads that take
		/// ConversionRules.
		/// </summary>
		public override bool testAtomicValue(AtomicValue value)
		{
			throw new java.lang.UnsupportedOperationException("Validation context required");
		}

		/// <summary>
		/// False means the value violates the assertion, including when evaluation raised an error.
		/// </summary>
		public virtual bool testAtomicValue(AtomicValue value, ConversionRules validationContext)
		{
			return this.assertion.testSimple(value, validationContext);
		}

		public override bool testListValue(AtomicSequence value)
		{
			throw new java.lang.UnsupportedOperationException("Validation context required");
		}

		public virtual bool testListValue(AtomicSequence value, ConversionRules rules)
		{
			return this.assertion.testSimple(value, rules);
		}

		public override void serializeFacet(SchemaModelSerializer serializer)
		{
			serializer.startElement("assert");
			// fixed is written only when set, so its absence reads as not fixed.
			if (this.isFixed())
			{
				serializer.emitAttribute("fixed", "true");
			}

			this.assertion.serialize(serializer);
			serializer.endElement();
		}

		public override net.sf.saxon.om.Function getFacetAsFunctionItem()
		{
			Callable callable = new AssertionFacet.FacetPropertyFunction(this);
			return new CallableFunction(1, callable, net.sf.saxon.type.SchemaComponent.COMPONENT_FUNCTION_TYPE);
		}

		private sealed class FacetPropertyFunction : Callable
		{
			private readonly AssertionFacet facet;

			internal FacetPropertyFunction(AssertionFacet facet)
			{
				this.facet = facet;
			}

			public Sequence call(net.sf.saxon.expr.XPathContext context, Sequence[] arguments)
			{
				return this.facet.getProperty(context, arguments);
			}
		}
	}
}
