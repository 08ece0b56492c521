/*
 * Implements the explicitTimezone facet, holding one of three Optionality states parsed from the
 * schema keyword. During schema compilation, checkFacetRestriction compares the facet with the
 * base type's facet and rejects a derived setting that departs from it. At validation time,
 * testAtomicValue checks whether a calendar value carries a timezone. getValue turns the state
 * back into its keyword, and the function item exposes class, implementation, value and fixed
 * through getFacetProperty.
 */
namespace com.weldelia.ee.schema
{
	using System;
	using System.Linq;
	using IKVM.Attributes;
	using IKVM.Runtime;
	using ikvm.@internal;
	using Sequence = net.sf.saxon.om.Sequence;
	using ObjectValue = net.sf.saxon.value.ObjectValue;
	using StringValue = net.sf.saxon.value.StringValue;
	
	
	/// <summary> The facet explicitTimezone="required" when the value must always specify a timezone,
	/// explicitTimeZone=prohibited only allows values without an explicit timezone, and
	/// explicitTimezone=optional allows both timezoned and untimezoned values. This is only
	/// allowed for date, time, and dateTime (and their derived types)
	/// to tell us whether the type has a timezone or not.
	/// </summary>
	public class ExplicitTimezoneFacet : Facet
	{
		/// <summary>
		/// Assigned in setValue; getValue reports any state other than REQUIRED or OPTIONAL as
		/// "prohibited".
		/// </summary>
		private Optionality facetValue;
		
		public ExplicitTimezoneFacet()
		{
		}
		
		public virtual void  setValue(string value)
		{
			// Matching is exact and case-sensitive, so "Required" or " required" falls through to
			// the exception.
			if (value == "required")
			{
				facetValue = Optionality.REQUIRED;
			}
			else if (value == "optional")
			{
				facetValue = Optionality.OPTIONAL;
			}
			else if (value == "prohibited")
			{
				facetValue = Optionality.PROHIBITED;
			}
			else
			{
				throw new net.sf.saxon.type.SchemaException("Value of explicitTimezone facet must be required, optional, or prohibited");
			}
		}
		
		public override string getValue()
		{
			if (facetValue == Optionality.REQUIRED)
			{
				return "required";
			}
			if (facetValue == Optionality.OPTIONAL)
			{
				return "optional";
			}
			return "prohibited";
		}
		
		/// <summary>
		/// "fixed" reports isFixed(); any name other than the four handled gives the empty
		/// sequence.
		/// </summary>
		private Sequence getFacetProperty(net.sf.saxon.expr.XPathContext context, Sequence[] args)
		{
			string property = args[0].head().getStringValue();
			if ("class".Equals(property))
			{
				return new StringValue(java.lang.CharSequence.Cast(getName()));
			}
			if ("implementation".Equals(property))
			{
				return new ObjectValue(this);
			}
			if ("value".Equals(property))
			{
				return new StringValue(java.lang.CharSequence.Cast(getValue()));
			}
			if ("fixed".Equals(property))
			{
				return net.sf.saxon.value.BooleanValue.get(isFixed());
			}
			return net.sf.saxon.value.EmptySequence.getInstance();
		}
		
		public override void  checkFacetRestriction(UserSimpleType type, net.sf.saxon.type.SimpleType @base, SchemaCompiler compiler)
		{
			// Only a user-defined atomic base carries a facet to compare against. When that facet
			// is fixed, any different value is refused; otherwise a PROHIBITED or REQUIRED base
			// must be matched exactly. Example: base optional and not fixed, derived required
			// passes; base required, derived optional throws.
			if (@base is UserAtomicType)
			{
				UserAtomicType baseType = (UserAtomicType) @base;
				ExplicitTimezoneFacet facet = (ExplicitTimezoneFacet) baseType.getFacet(ClassLiteral<ExplicitTimezoneFacet>.Value);
				if (facet != null)
				{
					if (facet.isFixed() && facetValue != facet.facetValue)
					{
						throw new net.sf.saxon.type.SchemaException("The explicitTimezone facet is fixed in the base type and cannot be varied");
					}
					if (facet.facetValue == Optionality.PROHIBITED && facetValue != Optionality.PROHIBITED)
					{
						throw new net.sf.saxon.type.SchemaException("The explicitTimezone is prohibited in the base type so it must be prohibited in the derived type");
					}
					if (facet.facetValue == Optionality.REQUIRED && facetValue != Optionality.REQUIRED)
					{
						throw new net.sf.saxon.type.SchemaException("The explicitTimezone is required in the base type so it must be required in the derived type");
					}
				}
			}
			else if (@base.getFingerprint() == 565 && facetValue != Optionality.REQUIRED)
			{
				// A built-in base with fingerprint 565 accepts only REQUIRED here; other built-in
				// bases impose no constraint in this method.
				throw new net.sf.saxon.type.SchemaException("The explicitTimezone is required in the base type so it must be required in the derived type");
			}
		}
		
		public override bool testAtomicValue(net.sf.saxon.value.AtomicValue value)
		{
			// OPTIONAL accepts every value, calendar or not.
			if (facetValue == Optionality.OPTIONAL)
			{
				return true;
			}
			else if (value is net.sf.saxon.value.CalendarValue)
			{
				// Example: under PROHIBITED, a dateTime with a timezone gives wantTimezone false
				// and hasTimezone true, so it fails; a non-calendar value fails under both
				// REQUIRED and PROHIBITED.
				bool hasTimezone = ((net.sf.saxon.value.CalendarValue) value).hasTimezone();
				bool wantTimezone = facetValue == Optionality.REQUIRED;
				return wantTimezone == hasTimezone;
			}
			else
			{
				return false;
			}
		}
		
		public override net.sf.saxon.om.Function getFacetAsFunctionItem()
		{
			// Arity 1: the single argument is the property name passed on to getFacetProperty.
			net.sf.saxon.expr.Callable rp = new ExplicitTimezoneFacet.FacetPropertyFunction(this);
			return new net.sf.saxon.functions.CallableFunction(1, rp, net.sf.saxon.type.SchemaComponent.COMPONENT_FUNCTION_TYPE);
		}
		
		private sealed class FacetPropertyFunction : net.sf.saxon.expr.Callable
		{
			private readonly ExplicitTimezoneFacet owner;
			internal FacetPropertyFunction(ExplicitTimezoneFacet owner)
			{
				this.owner = owner;
			}
			public net.sf.saxon.om.Sequence call(net.sf.saxon.expr.XPathContext context, net.sf.saxon.om.Sequence[] args)
			{
				return this.owner.getFacetProperty(context, args);
			}
		}
		
		public override string getName()
		{
			return "explicitTimezone";
		}
	}
}
