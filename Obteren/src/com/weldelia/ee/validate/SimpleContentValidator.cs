using System;
using System.Runtime.CompilerServices;

namespace com.weldelia.ee.validate
{

	using AttributeInfo = net.sf.saxon.om.AttributeInfo;
	using NamespaceResolver = net.sf.saxon.om.NamespaceResolver;
	using FastStringBuffer = net.sf.saxon.tree.util.FastStringBuffer;
	using CharSequence = java.lang.CharSequence;
	using Location = net.sf.saxon.s9api.Location;
	using AttributeMap = net.sf.saxon.om.AttributeMap;
	using AtomicSequence = net.sf.saxon.om.AtomicSequence;
	using NamespaceMap = net.sf.saxon.om.NamespaceMap;
	using NodeName = net.sf.saxon.om.NodeName;
	using Receiver = net.sf.saxon.@event.Receiver;
	using Loc = net.sf.saxon.expr.parser.Loc;
	using ConversionRules = net.sf.saxon.lib.ConversionRules;
	using AnyType = net.sf.saxon.type.AnyType;
	using MissingComponentException = net.sf.saxon.type.MissingComponentException;
	using SchemaType = net.sf.saxon.type.SchemaType;
	using SimpleType = net.sf.saxon.type.SimpleType;
	using ValidationFailure = net.sf.saxon.type.ValidationFailure;
	using Err = net.sf.saxon.trans.Err;
	using ElementDecl = com.weldelia.ee.schema.ElementDecl;
	using ValueConstraint = com.weldelia.ee.schema.ValueConstraint;
	using UserComplexType = com.weldelia.ee.schema.UserComplexType;

	/// <summary>
	/// This class handles validation of an element against a simple content type.
	/// It applies rules for validating attributes and for validating character content.
	/// The content type may be either a simple type (in which case the element is
	/// required to have no attributes), or a complex type with simple content.
	/// </summary>

	public class SimpleContentValidator : AttributeValidator
	{

		/// <summary>
		/// The declared type of the element may differ from this one when xsi:type or a derived
		/// type is in use; it is also the annotation placed on the element.
		/// </summary>
		private net.sf.saxon.type.SchemaType schemaType;
		private net.sf.saxon.type.SimpleType simpleType;// The simple type corresponding to the content of the element
		private ValueConstraint fixedValue = null;      // Fixed value constraint for the element
		private java.lang.CharSequence fixedValueLexicalForm;   // Lexical representation of the fixed value
		private System.IComparable fixedValueComparable;        // Typed representation of the fixed value
		private ValueConstraint defaultValue = null;    // Default value for the element
		private bool needToValidateConstraint = false;  // True if a fixed or default value is to be checked against the type expected of the element
		private net.sf.saxon.tree.util.FastStringBuffer buffer; // Accumulates content


		/// <summary>
		/// Create a SimpleContentValidator
		/// </summary>
		/// <param name="declaration"> the element declaration containing the default or fixed value, if any </param>
		/// <param name="type"> the schema type for which this content validator and attribute
		/// validator are to be used </param>
		/// <param name="next"> the next receiver in the pipeline </param>
		/// <exception cref="MissingComponentException"> if the schema type is a complex type with
		/// complex content </exception>

		public SimpleContentValidator(ElementDecl declaration, SchemaType type, Receiver next) : base(next)
		{
			// Character content is buffered across all characters() calls so the whole text can be
			// checked against the type once, at endElement.
			buffer = new FastStringBuffer(64);
			setSchemaType(type);
			if (declaration != null)
			{
				defaultValue = declaration.getDefaultValueConstraint();
				fixedValue = declaration.getFixedValueConstraint();
				if (fixedValue != null)
				{
					fixedValueLexicalForm = fixedValue.getLexicalForm();
					fixedValueComparable = fixedValue.getComparisonKey();
				}
				setNillability(declaration.isNillable() ? Nillability.CHECK_NIL : Nillability.FIXED_FALSE);
				// A fixed or default value was checked against the declared type when the schema
				// was built; it only needs rechecking here when the element is validated against
				// some other type.
				needToValidateConstraint = type != declaration.getType();
			}
			else
			{
				needToValidateConstraint = false;
			}
		}

		/// <summary>
		/// Supply the schema type associated with this content validator. </summary>
		/// <param name="type"> the schema type for which this content validator and attribute
		/// validator are to be used </param>
		/// <exception cref="MissingComponentException"> if the schema type is a complex type with
		/// complex content </exception>

		public virtual void setSchemaType(net.sf.saxon.type.SchemaType type)
		{
			// A type that is not simple is cast to UserComplexType, so a complex type with complex
			// content must never reach this method.
			schemaType = type;
			if (type.isSimpleType())
			{
				simpleType = (net.sf.saxon.type.SimpleType) type;
			}
			else
			{
				UserComplexType ct = (UserComplexType) type;
				simpleType = ct.getSimpleContentType();
				setAttributeGroup(ct.getCombinedAttributeGroup());
			}
			setAnnotation(schemaType);
			// Set unconditionally; when this is called from the constructor with a declaration,
			// the constructor then replaces the flag by comparing the type with the declared type.
			needToValidateConstraint = true;
		}

		/// <summary>
		/// Output character data
		/// </summary>
		/// <exception cref="net.sf.saxon.trans.XPathException"> if the character data is invalid </exception>

		public override void characters(CharSequence chars, net.sf.saxon.s9api.Location locationId, int properties)
		{
			// This check runs before buffering, so text inside an element with xsi:nil='true' is
			// reported as soon as it arrives rather than only at the end tag.
			checkNoCharactersWhenNil(locationId);
			buffer.cat(chars);
			if (getNillability() == Nillability.CHECK_NIL)
			{
				// The extra option bit is added only when the element may be nilled, so downstream
				// receivers see it only for nillable elements.
				properties |= 512;
			}
			nextReceiver.characters(chars, locationId, properties);
		}

		public override SchemaType getSchemaType()
		{
			return schemaType;
		}

		/// <summary>
		/// Output an element start tag
		/// </summary>

		public override void startElement(NodeName elemName, SchemaType type, AttributeMap attributes, NamespaceMap namespaces, Location location, int properties)
		{
			// Any child element breaks simple content. The error is reported, then the child is
			// passed on annotated as xs:anyType so the pipeline can keep going.
			ValidationFailure err = new ValidationFailure("Invalid child element " + Err.wrap(elemName.getDisplayName(), Err.ELEMENT) + ", " + getContainingElementName() + " must have simple content");
			err.setConstraintReference(1, "cvc-type", "3.1.2");
			err.setSchemaType(schemaType);
			reportValidationError(err, true, location);
			base.startElement(elemName, AnyType.getInstance(), attributes, namespaces, location, properties);
		}

		protected internal override ContentValidator getChildValidator()
		{
			// Each child element gets its own AnyTypeValidator, so its content passes through
			// unchecked after the error above.
			return new AnyTypeValidator(getNextReceiver());
		}

		/// <summary>
		/// Output an element end tag.
		/// <para>On encountering the end tag of an element, it checks that the
		/// content (in the form of the buffered character data) matches the required content type for
		/// the element; if not, it either modifies the buffered character data to comply (in the case
		/// of a fixed or default value), or it throws a ValidationException.</para>
		/// <para>It checks that required attributes have been supplied, and adds any missing attributes
		/// that have default values.</para>
		/// <para>It also adds attributes to define the type annotation of the element. At one time
		/// this was done by wrapping the receiver in a ComplexContentOutputter, but this class is not
		/// used in the case of simple content (because elements using this class are required to have
		/// no child element nodes); instead, it now uses a direct call on the startElement() method of the
		/// outputter.</para>
		/// </summary>
		/// <exception cref="net.sf.saxon.trans.XPathException"> when the content of the element does not match the
		/// required type</exception>

		public override void endElement()
		{
			// Each failing branch calls base.endElement() before it returns, so the end tag is
			// still sent on after an error has been reported.
			if (isNilled())
			{
				// if element is nillable but nilled, there must be no character content and no fixed value
				if (buffer.length() != 0)
				{
					string err = "The " + getContainingElementName() + " has xsi:nil='true' so it cannot have character content";
					ValidationFailure failure = new ValidationFailure(err);
					failure.setSchemaType(schemaType);
					failure.setConstraintReference(1, "cvc-elt", "3.2.1");
					reportValidationError(failure, true, getContainingElementLocationId());
					base.endElement();
					return;
				}
				if (fixedValue != null)
				{
					string err = "The " + getContainingElementName() + " has a fixed value so it must not be nil";
					ValidationFailure failure = new ValidationFailure(err);
					failure.setConstraintReference(1, "cvc-elt", "3.2.2");
					failure.setSchemaType(schemaType);
					reportValidationError(failure, true, getContainingElementLocationId());
					base.endElement();
					return;
				}
			}
			else
			{
				// The default applies only when there is no content at all; whitespace-only
				// content counts as content and is validated in the usual way.
				if (defaultValue != null && buffer.isEmpty())
				{
					if (needToValidateConstraint)
					{
						ValidationFailure fail = simpleType.validateContent(defaultValue.getLexicalForm(), getNamespaceResolver(), getConfiguration().getConversionRules());
						if (fail != null)
						{
							fail.setMessage("The default value " + Err.wrap(defaultValue.getLexicalForm(), Err.VALUE) + " for " + getContainingElementName() + " does not match the type " + simpleType.getDescription() + ": " + fail.getMessage());
							fail.setSchemaType(simpleType);
							fail.setConstraintReference(2, "cvc-datatype-valid", "1");
							reportValidationError(fail, true, getContainingElementLocationId());
							base.endElement();
							return;
						}
					}
					// The default text is sent through characters(), so it is buffered and passed
					// downstream as if it had appeared in the document.
					characters(defaultValue.getLexicalForm(), net.sf.saxon.expr.parser.Loc.NONE, 8);
				}
				else if (fixedValue != null)
				{
					// If the content is empty, the fixed value is supplied; otherwise the content
					// must equal the fixed value in value space, not in lexical form.
					if (buffer.isEmpty())
					{
						if (needToValidateConstraint)
						{
							ValidationFailure fail = simpleType.validateContent(fixedValueLexicalForm, getNamespaceResolver(), getConfiguration().getConversionRules());
							if (fail != null)
							{
								ValidationFailure failure = new ValidationFailure("The fixed value " + Err.wrap(fixedValueLexicalForm, Err.VALUE) + " for " + getContainingElementName() + " does not match the type " + simpleType.getDescription() + ": " + fail.getMessage());
								failure.setSchemaType(simpleType);
								failure.setConstraintReference(2, "cvc-datatype-valid", "1");
								reportValidationError(failure, true, getContainingElementLocationId());
								base.endElement();
								return;
							}
						}
						characters(fixedValueLexicalForm, net.sf.saxon.expr.parser.Loc.NONE, 0);
					}
					else
					{
						// Comparison uses schema comparison keys, so for an integer type "01"
						// matches a fixed value of "1".
						AtomicSequence value = simpleType.getTypedValue(buffer, getNamespaceResolver(), getConfiguration().getConversionRules());
						if (!value.getSchemaComparable().Equals(fixedValueComparable))
						{
							ValidationFailure fail = new ValidationFailure("The content " + Err.wrap(buffer, Err.VALUE) + " of " + getContainingElementName() + " does not match the fixed value " + Err.wrap(fixedValueLexicalForm, Err.VALUE));
							fail.setSchemaType(simpleType);
							fail.setConstraintReference(1, "cvc-elt", "5.2.2.2");
							// This failure does not return early; control falls through to the
							// final base.endElement().
							reportValidationError(fail, true, getContainingElementLocationId());
						}
					}
				}
				else
				{
					//check for lexical errors
					ValidationContext context = getValidationContext();
					// Only this path uses the validation context; the default and fixed checks
					// pass the configuration's conversion rules instead.
					ValidationFailure err = simpleType.validateContent(buffer, getNamespaceResolver(), context);
					if (err != null)
					{
						ValidationFailure failure = new ValidationFailure("The content " + Err.wrap(buffer, Err.VALUE) + " of " + getContainingElementName() + " does not match the required simple type. " + err.getMessage());
						failure.setSchemaType(simpleType);
						failure.setConstraintReference(2, "cvc-datatype-valid", "1");
						reportValidationError(failure, true, getContainingElementLocationId());
						base.endElement();
						return;
					}
				}
			}
			base.endElement();
		}

	}
}
