/*
 * Holds an enumeration facet. Each value added during schema compilation is stored twice: as a
 * typed value in a hash map keyed by its schema-comparable form, and as its lexical string in a
 * list kept in the order added. Validation looks up a value's comparable key, so membership
 * follows schema comparison rather than string equality. The map drives the comma-joined text form
 * and the serialized enumeration elements. The list feeds the "value" property of the facet's
 * function item and the string form of getSharedInstance.
 */
namespace com.weldelia.ee.schema
{
	using System;
	using System.Collections;
	using System.Linq;
	using System.Collections.Generic;
	using IKVM.Attributes;
	using IKVM.Runtime;
	using ikvm.@internal;
	using Sequence = net.sf.saxon.om.Sequence;
	using ObjectValue = net.sf.saxon.value.ObjectValue;
	using SequenceExtent = net.sf.saxon.value.SequenceExtent;
	using StringValue = net.sf.saxon.value.StringValue;
	
	
	/// <summary>A set of enumerated values. The set retains all the initial values specified in the schema, so that these
	/// can be reported in a schema component: the <code>typedValues</code> map holds the typed values, keyed by their
	/// schema comparable form, and the <code>stringValues</code> list contains the string values in the order they were added
	/// </summary>
	public class EnumerationFacetSet : Facet
	{
		/// <summary>
		/// Keyed by getSchemaComparable(), so values that compare equal under schema rules share
		/// one entry and a later equal value replaces the earlier one; iteration follows hash
		/// order, not insertion order.
		/// </summary>
		private java.util.HashMap typedValues;
		/// <summary>
		/// Keeps every lexical form in the order added, including those whose typed values collapse
		/// to a single entry in typedValues.
		/// </summary>
		private java.util.List stringValues;
		
		/// <summary>
		/// Serves the facet function item, where args[0] names the property. "value" returns the
		/// stored strings as a sequence in insertion order, "typed-value" wraps the map's values in
		/// an array, and any other name yields the empty sequence.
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
				java.util.ArrayList val = new java.util.ArrayList();
				java.util.Iterator iter = stringValues.iterator();
				while (iter.hasNext())
				{
					string st = (string) iter.next();
					val.add(new StringValue(java.lang.CharSequence.Cast(st)));
				}
				return SequenceExtent.makeSequenceExtent(val);
			}
			if ("typed-value".Equals(property))
			{
				java.util.ArrayList typed = new java.util.ArrayList(typedValues.values());
				return new net.sf.saxon.ma.arrays.SimpleArrayItem(typed);
			}
			return net.sf.saxon.value.EmptySequence.getInstance();
		}
		
		public EnumerationFacetSet()
		{
			this.typedValues = new java.util.HashMap(20);
			this.stringValues = new java.util.ArrayList(20);
		}
		
		public virtual void  addEnumerationValue(net.sf.saxon.om.AtomicSequence val, string stringValue)
		{
			// Plain string values are rewrapped as CompactStringValue before storage, and the map
			// key is taken from the rewrapped value.
			if (val is net.sf.saxon.value.StringValue)
			{
				val = new com.weldelia.ee.validate.CompactStringValue(val.getStringValue());
			}
			typedValues.put(val.getSchemaComparable(), val);
			stringValues.add(stringValue);
		}
		
		/// <summary>
		/// Appends each typed value followed by ", ", then cuts the last two characters to drop the
		/// trailing separator; with values a and b in the map the result is "a, b", in hash order.
		/// </summary>
		public override string getValue()
		{
			net.sf.saxon.tree.util.FastStringBuffer fsb = new net.sf.saxon.tree.util.FastStringBuffer(64);
			java.util.Iterator iter = typedValues.values().iterator();
			while (iter.hasNext())
			{
				net.sf.saxon.om.AtomicSequence val = (net.sf.saxon.om.AtomicSequence) iter.next();
				fsb.append(val.getStringValue());
				fsb.append(", ");
			}
			fsb.setLength(fsb.length() - 2);
			return fsb.toString();
		}
		
		public override void  checkFacetRestriction(UserSimpleType type, net.sf.saxon.type.SimpleType @base, SchemaCompiler compiler)
		{
		}
		
		public override bool testAtomicValue(net.sf.saxon.value.AtomicValue value)
		{
			// A value passes when its comparable key matches an enumerated value, even if its
			// lexical form differs from the one written in the schema.
			return typedValues.containsKey(value.getSchemaComparable());
		}
		
		public override bool testListValue(net.sf.saxon.om.AtomicSequence value)
		{
			return typedValues.containsKey(value.getSchemaComparable());
		}
		
		/// <summary>
		/// Scans stringValues linearly and returns the stored string equal to value, so callers can
		/// reuse one instance; when nothing matches, the argument itself comes back.
		/// </summary>
		public virtual string getSharedInstance(string value)
		{
			java.util.Iterator iter = stringValues.iterator();
			while (iter.hasNext())
			{
				string existing = (string) iter.next();
				if (existing.Equals(value))
				{
					return existing;
				}
			}
			return value;
		}
		
		public virtual net.sf.saxon.om.AtomicSequence getSharedInstance(net.sf.saxon.om.AtomicSequence value)
		{
			// java.util.HashMap.get returns null when no stored value has the same comparable key.
			return (net.sf.saxon.om.AtomicSequence) typedValues.get(value.getSchemaComparable());
		}
		
		public override void  serializeFacet(SchemaModelSerializer serializer)
		{
			java.util.Iterator iter = typedValues.values().iterator();
			while (iter.hasNext())
			{
				net.sf.saxon.om.AtomicSequence st = (net.sf.saxon.om.AtomicSequence) iter.next();
				serializer.startElement("enumeration");
				// Set when any item of the value is a QualifiedNameValue; its prefix and URI are
				// declared on the element before the value attribute is written.
				bool hasNamespaceQNames = false;
				java.util.Iterator iter2 = st.iterator();
				while (iter2.hasNext())
				{
					net.sf.saxon.value.AtomicValue av = (net.sf.saxon.value.AtomicValue) iter2.next();
					if (av is net.sf.saxon.value.QualifiedNameValue)
					{
						string prefix = ((net.sf.saxon.value.QualifiedNameValue) av).getPrefix();
						string uri = ((net.sf.saxon.value.QualifiedNameValue) av).getNamespaceURI();
						serializer.declareNamespace(prefix, uri);
						hasNamespaceQNames = true;
					}
				}
				serializer.emitAttribute("value", st.getStringValue());
				if (hasNamespaceQNames)
				{
					serializer.emitAttribute("namespaceSensitive", "true");
				}
				serializer.endElement();
			}
		}
		
		public override net.sf.saxon.om.Function getFacetAsFunctionItem()
		{
			// Arity 1: the single argument is the property name handled by getFacetProperty.
			net.sf.saxon.expr.Callable rp = new EnumerationFacetSet.FacetPropertyFunction(this);
			return new net.sf.saxon.functions.CallableFunction(1, rp, net.sf.saxon.type.SchemaComponent.COMPONENT_FUNCTION_TYPE);
		}
		
		public virtual java.util.List getStringValues()
		{
			return this.stringValues;
		}
		
		private sealed class FacetPropertyFunction : net.sf.saxon.expr.Callable
		{
			private readonly EnumerationFacetSet owner;
			internal FacetPropertyFunction(EnumerationFacetSet owner)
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
			return "enumeration";
		}
	}
}
