/*
 * Turns the value of one identity-constraint field into a typed atomic value and reports it to the
 * SelectorWatch, using the row array and column index given at construction. The field value comes
 * from either a selected element's text or a selected attribute. The constructor decides once
 * whether the pattern can select elements at all. For elements, startElement records the type and
 * name and clears the buffer, characters collects text, and endElement converts and reports it.
 * Attribute values arrive separately through notifySelectedAttribute, and setNamespaceResolver
 * supplies the resolver that namespace-sensitive types use during conversion.
 */
using System;
using System.Diagnostics;
using com.weldelia.ee.schema;
using com.weldelia.ee.stream.om;
using IKVM.Attributes;
using IKVM.Runtime;
using net.sf.saxon;
using net.sf.saxon.@event;
using net.sf.saxon.lib;
using net.sf.saxon.om;
using net.sf.saxon.pattern;
using net.sf.saxon.s9api;
using net.sf.saxon.trans;
using net.sf.saxon.tree.util;
using net.sf.saxon.type;
using net.sf.saxon.value;
using ikvm.@internal;
using Object = java.lang.Object;

namespace com.weldelia.ee.validate
{
	
	
	public class FieldChecker:AbstractReceiver
	{
		public FieldChecker(SelectorWatch parentWatch, Pattern selection, net.sf.saxon.om.AtomicSequence[] currentRow, int column)

		{
			this.parentWatch = parentWatch;
			this.currentRow = currentRow;
			this.column = column;
			// When the pattern cannot match elements, element events only adjust depth and nothing
			// is collected or reported from them.
			matchElements = selection.getUType().overlaps(net.sf.saxon.type.UType.ELEMENT);
		}
		
		public virtual void  setNamespaceResolver(NamespaceResolver resolver)
		{
			namespaceResolver = resolver;
		}
		
		public override void  startElement(NodeName nameCode, SchemaType typeCode, net.sf.saxon.om.AttributeMap attributes, NamespaceMap namespaces, net.sf.saxon.s9api.Location location, int properties)
		{
			nillableElement = false;
			if (matchElements)
			{
				// The field element itself starts at depth 0, so any start while depth is positive
				// is a child of it, which clause 3 of cvc-identity-constraint forbids.
				if (depth > 0)
				{
					ValidationFailure failure = new ValidationFailure("An element participating as a field in a constraint cannot have child elements");
					failure.setConstraintReference(1, "cvc-identity-constraint", "3");
					throw failure.makeException();
				}
				elementType = typeCode;
				elementName = nameCode;
				active = true;
				// Clearing here stops text left from an earlier matched element from leaking into
				// this one's value.
				buffer.setLength(0);
			}
			depth++;
		}

		public virtual void  notifySelectedAttribute(FleetingNode attribute, net.sf.saxon.s9api.Location locationId)
		{
			Configuration config = getConfiguration();
			ConversionRules rules = config.getConversionRules();
			SimpleType type = (SimpleType) attribute.getSchemaType();
			System.String value = attribute.getStringValue();
			// Quick check for this special case.
			if (Object.instancehelper_equals(type, net.sf.saxon.type.BuiltInAtomicType.UNTYPED_ATOMIC))
			{
				parentWatch.addFieldValue(currentRow, column, (net.sf.saxon.om.AtomicSequence) new UntypedAtomicValue(value), false, locationId);
				return ;
			}
		    object atomicValue;
		    try
		    {
		        if (type.isNamespaceSensitive())
		        {
		            atomicValue = type.getTypedValue(value, namespaceResolver, rules);
		        }
		        else if (type.isAtomicType())
		        {
		            PrimitiveType primitiveType = ((AtomicType) type).getPrimitiveItemType();
		            StringConverter converter = primitiveType.getStringConverter(getConfiguration().getConversionRules());
		            atomicValue = (AtomicValue) converter.convertString(value).asAtomic();
		            // For a user atomic type with an enumeration facet, the converted value is
		            // swapped for the facet's shared instance of it.
		            if (type is UserAtomicType)
		            {
		                EnumerationFacetSet enumFacet = (EnumerationFacetSet) ((UserAtomicType) type).getFacet(ClassLiteral<EnumerationFacetSet>.Value);
		                if (enumFacet != null)
		                {
		                    atomicValue = enumFacet.getSharedInstance((AtomicValue) atomicValue);
		                }
		            }
		        }
		        else
		        {
		            atomicValue = type.getTypedValue(value, namespaceResolver, rules);
		        }
		    }
		    catch (XPathException err)
		    {
		        // Any conversion failure surfaces as a validation error rather than an XPath
		        // error.
		        throw new ValidationException(err);
		    }
		    parentWatch.addFieldValue(currentRow, column, (net.sf.saxon.om.AtomicSequence) atomicValue, false, locationId);
		}
		
		public override void  characters(java.lang.CharSequence chars, net.sf.saxon.s9api.Location locationId, int properties)
		{
			
			if (active && matchElements)
			{
				// Only text directly inside the field element, at depth 1, counts toward its
				// value.
				if (depth == 1)
				{
					buffer.cat(chars);
				}
			}
			// The flag is overwritten by every text event and reset by startElement, so it ends up
			// reflecting the last text event seen before endElement reads it.
			nillableElement = ReceiverOption.contains(properties, 512);
			textLocationId = locationId;
		}
		
		public override void  endElement()
		{
			
			if (active && matchElements)
			{
				if (depth == 1)
				{
					object typedValue;
					SchemaType elemtype = elementType;
					// With no type or any simple type, the collected text is reported untyped,
					// with no conversion.
					if (elemtype == null || elemtype is AnySimpleType)
					{
						typedValue = new UntypedAtomicValue(buffer.toString());
					}
					else
					{
						SchemaType eltype = elemtype;
						if (elemtype is ComplexType)
						{
							if (((ComplexType) elemtype).isSimpleContent())
							{
								eltype = ((ComplexType) elemtype).getSimpleContentType();
							}
							else
							{
								// Complex content with child elements has no single simple value,
								// so it breaks the same constraint clause as a nested child.
								ValidationFailure failure = new ValidationFailure("The value of a field participating in an identity constraint must have a "+"simple type, or a complex type with simple content. Element " + elementName.getDisplayName() + " has type " + elemtype.getDescription());
								failure.setConstraintReference(1, "cvc-identity-constraint", "3");
								throw failure.makeException();
							}
						}
						Debug.Assert(eltype != null);
						// xs:string needs no parsing, so the buffered text is used as it stands.
						if (eltype.getFingerprint() == StandardNames.XS_STRING)
						{
							typedValue = net.sf.saxon.value.StringValue.makeStringValue(buffer.toString());
						}
						else if (((SimpleType) eltype).isNamespaceSensitive())
						{
							typedValue = ((SimpleType) eltype).getTypedValue(buffer, namespaceResolver, getConfiguration().getConversionRules());
						}
						else if (eltype.isAtomicType())
						{
							PrimitiveType primitiveType = ((AtomicType) eltype).getPrimitiveItemType();
							StringConverter converter = primitiveType.getStringConverter(getConfiguration().getConversionRules());
							typedValue = (AtomicValue) converter.convertString(buffer).asAtomic();
							if (eltype is UserAtomicType)
							{
								EnumerationFacetSet enumFacet = (EnumerationFacetSet) ((UserAtomicType) eltype).getFacet(ClassLiteral<EnumerationFacetSet>.Value);
								if (enumFacet != null)
								{
									typedValue = enumFacet.getSharedInstance((AtomicValue) typedValue);
								}
							}
						}
						else
						{
							typedValue = ((SimpleType) eltype).getTypedValue(buffer, namespaceResolver, getConfiguration().getConversionRules());
						}
					}
					parentWatch.addFieldValue(currentRow, column, (net.sf.saxon.om.AtomicSequence) typedValue, nillableElement, textLocationId);
				}
			}
			
			// Every endElement undoes the increment from startElement, so depth returns to 0 after
			// the field element closes.
			depth--;
		}
		
		public override void  close()
		{
			// After close, active is false, so later text and end events report nothing until a
			// new matched element starts.
			active = false;
		}
		
		public override bool usesTypeAnnotations()
		{
			return true;
		}

		private SelectorWatch parentWatch;

		private NamespaceResolver namespaceResolver;

		private net.sf.saxon.om.AtomicSequence[] currentRow;

		private int column;

		private bool matchElements;

		private bool active;

		private bool nillableElement = false;

		private NodeName elementName;

		private SchemaType elementType;

		private FastStringBuffer buffer = new FastStringBuffer(64);

		private net.sf.saxon.s9api.Location textLocationId = null;

		/// <summary>
		/// Counts the elements currently open in the stream this receiver sees, so a value of 1
		/// means the current position is directly inside the field element.
		/// </summary>
		internal int depth = 0;
	}
}
