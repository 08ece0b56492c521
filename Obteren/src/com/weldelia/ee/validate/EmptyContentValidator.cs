using System;
using net.sf.saxon.type;
using net.sf.saxon.s9api;
using net.sf.saxon.tree.util;
using net.sf.saxon.value;
using net.sf.saxon.expr.parser;
using com.weldelia.ee.schema;
using net.sf.saxon;

namespace com.weldelia.ee.validate 
{
	/// <summary>
	/// Validator for validating the contents of elements with empty content model.
	/// </summary>

    public class EmptyContentValidator : AttributeValidator
    {
	    private bool allowTextNodes;
	    private Location locationId;
	    private FastStringBuffer buffer;
        private SchemaType schemaType;

            /// <summary>
        /// Create an element validator for an element with empty content model.
        /// </summary>
        /// <param name="type">The element type</param>
        /// <param name="next">The validator to receive events when validation has been performed</param>
        /// <exception cref="net.sf.saxon.type.MissingComponentException"></exception>

        public EmptyContentValidator(UserComplexType type, net.sf.saxon.@event.Receiver next) : base(next)
        {
            schemaType = type;
            setAttributeGroup(type.getCombinedAttributeGroup());
		    allowTextNodes = ((ComplexType) type).isMixedContent();
            setAnnotation(type);
        }

            /// <summary>
        /// Get the type against which this element is being validated
        ///
        /// </summary>
        /// <returns> the schema type </returns>

        public override SchemaType getSchemaType()
        {
            return schemaType;
        }

            /// <summary>
        /// Handle an element start tag event
        /// </summary>
        /// <param name="elemName">The name of the element</param>
        /// <param name="type">The type annotation</param>
        /// <param name="attributes">The element attributes</param>
        /// <param name="namespaces">The in-scope namespaces</param>
        /// <param name="location">An object providing information about the module, line, and column</param>
        /// <param name="properties">Additional properties of the element, including nilled</param>
        /// <exception cref="net.sf.saxon.trans.XPathException">if this element is not
        /// permitted to appear at this point, or if another validation error occurs, for example,
        /// an unparseable attribute value</exception>
        public override void startElement(
                net.sf.saxon.om.NodeName elemName, SchemaType type,
                net.sf.saxon.om.AttributeMap attributes, net.sf.saxon.om.NamespaceMap namespaces,
                Location location, int properties)
	    {
            // The location is saved because the supplied Location may be transient; endElement
            // reports the nil/fixed conflict against this saved copy.
            locationId = location.saveLocation();
            ValidationFailure failure = new ValidationFailure(
                    "Invalid child element " + net.sf.saxon.trans.Err.wrap(elemName.getDisplayName(), 1) +
                            ", " + getContainingElementName() + " has an empty content model");
            failure.setConstraintReference(1, "cvc-complex-type", "2.1");
            failure.setSchemaType(getSchemaType());
            reportValidationError(failure, true, location);
            // Clearing the buffer means any text gathered before the child element is ignored, so
            // endElement neither compares it with the fixed value nor supplies the default again
            // for content that has already failed.
            buffer = null;		// to prevent error being reported at end element
            // The child is passed on as xs:anyType, so the invalid subtree is still forwarded and
            // validated by the any-type child validator rather than being dropped.
            base.startElement(elemName, AnyType.getInstance(), attributes, namespaces,
                             location, properties);
	    }

	    /// <summary>
        /// Handle a character data event
        /// </summary>
        /// <param name="chars">Contains the character data</param>
        /// <param name="locationId">An object providing information about the module, line, and column</param>
        /// <param name="properties">Additional information about the text node.  (The method must not
        /// attempt to access the properties via the Location object. The LocalLocation object supplied
        /// may be transient, and may not survive the call.)</param>
        /// <exception cref="net.sf.saxon.trans.XPathException">if this character data is not
        /// permitted to appear at this point, or if another validation error occurs</exception>

        public override void characters(java.lang.CharSequence chars, Location locationId, int properties)
        {
            java.lang.CharSequence ch = chars;

            // The nil check runs first and applies whether or not text is allowed, so a nilled
            // element with text is reported even when the type is mixed.
            checkNoCharactersWhenNil(locationId);
		    if (allowTextNodes) {
                ElementDecl ed = getElementDeclaration();
			    if (ed != null) {
				    // Text is buffered only when the declaration has a fixed or default value,
				    // because endElement needs the buffer only to decide whether to supply that
				    // value or compare it with the content.
				    if (ed.getFixedValue() != null || ed.getDefaultValueLexicalForm() != null) {
					    if (buffer == null) {
						    // The buffer is created on the first text event and reused, so text
						    // split across several events is joined before comparison.
						    buffer = new FastStringBuffer(chars.length());
					    }
					    buffer.cat(ch);
				    }
			    }
		    } else {
			    string s =
					    "Character data is not allowed: " + getContainingElementName() +
							    " has an empty content model";
			    ValidationFailure err = new ValidationFailure(s);
                err.setConstraintReference(1, "cvc-complex-type", "2.1");
                err.setSchemaType(getSchemaType());
			    // The error is reported, yet the text is still forwarded below, so the output
			    // stream stays complete after a failure.
			    reportValidationError(err, true, locationId);
		    }
		    nextReceiver.characters(ch, locationId, properties);
	    }

	    /// <summary>
        /// Get the validator for the (implicit) content model
        ///
        /// </summary>
        /// <returns> a validator suitable for any element type</returns>
        /// <exception cref="net.sf.saxon.type.MissingComponentException"></exception>

        protected internal override ContentValidator getChildValidator()
        {
            // Any child element of an empty-content element has already been reported in
            // startElement, so its content is validated only as xs:anyType.
            return new AnyTypeValidator(getNextReceiver());
        }

	    /// <summary>
        /// Handle an end-of-element event (but leave it to the filter that follows to begin
        /// constructing a tree if it wants to)
        /// </summary>
        /// <exception cref="net.sf.saxon.trans.XPathException">if the content of the element does
        /// not match the content model in the schema, and if the processor is not processing
        /// defensively, </exception>

        public override void endElement()
        {
            string s;
            ValidationFailure err;
            // A fixed value on the declaration conflicts with xsi:nil='true'; this is reported
            // against the location saved at the last child start tag, which is null when the
            // element had no children.
            if (isNilled())
            {
                ElementDecl ed = getElementDeclaration();
                if (ed != null && ed.getFixedValue() != null)
                {
                    s =
                        "An element with xsi:nil='true' must not have a fixed value";
                    err = new ValidationFailure(s);
                    err.setConstraintReference(1, "cvc-elt", "3.2.2");
                    err.setSchemaType(getSchemaType());
                    reportValidationError(err, true, locationId);

                }
            }
            // Add a text node
            if (allowTextNodes)
            {
                ElementDecl ed = getElementDeclaration();
                if (ed != null)
                {
                    string defaultValue = ed.getDefaultValueLexicalForm();
                    string fixedValue = ed.getFixedValueLexicalForm();
                    // The default applies only when no text arrived; any non-empty text, even
                    // whitespace, suppresses it. When both default and fixed exist with empty
                    // content, the default branch is taken.
                    if ((defaultValue != null) && (buffer == null || buffer.isEmpty()))
                    {
                        // The default is forwarded directly to the next receiver, and only when
                        // the element is not nilled.
                        if (!isNilled())
                        {
                            nextReceiver.characters(defaultValue, Loc.NONE, 0);
                        }
                    }
                    else if (fixedValue != null)
                    {
                        if (buffer == null || buffer.isEmpty())
                        {
                            characters(fixedValue, Loc.NONE, 0);
                        }
                        else if (!buffer.toString().Equals(fixedValue))
                        {
                            s =
                                "The content " + net.sf.saxon.trans.Err.wrap(buffer, 4) + " of " + getContainingElementName() +
                                    " does not match the fixed value " + net.sf.saxon.trans.Err.wrap(fixedValue, 4);
                            err = new ValidationFailure(s);
                            err.setConstraintReference(1, "cvc-elt", "5.2.2.2");
                            err.setSchemaType(getSchemaType());
                            reportValidationError(err, true, getContainingElementLocationId());

                        }
                    }
                }
            }
            // The base end-element handling runs last, so any supplied default or fixed text
            // reaches the next receiver before the end tag.
            base.endElement();
        }
    }
}
