using System;
using net.sf.saxon;
using net.sf.saxon.@event;
using net.sf.saxon.om;
using net.sf.saxon.trans;
using net.sf.saxon.tree.util;
using net.sf.saxon.type;
using net.sf.saxon.value;
using com.weldelia.ee.schema;
using Location = net.sf.saxon.s9api.Location;

namespace com.weldelia.ee.validate {
	/// <summary>
	/// This class represents an AnyElementValidator. This is used when an element is encountered, but the validator
	/// has no knowledge about it (possibly because it's out of context).
	/// </summary>
	public class AnyTypeValidator : LaxValidator {
		/// <summary>
		/// Holds the string value of the declaration's fixed value. When it is non-null, child
		/// elements are reported and the text content must equal it exactly.
		/// </summary>
		internal System.String fixedValue = null;
		internal System.String defaultValue = null;
		
		// used to detect whether anything was present inside the element
		
		internal bool foundChildren = false;
		
		// buffer any characters, as we might need them for xsi:nil handling
		
		internal FastStringBuffer buffer = null;
		
		/// <summary>Constructor for validator to be used without a previous validator where
		/// the consuing receiver has access to the existing schema declarations</summary>
		
		public AnyTypeValidator(Receiver next):base(next){
			
		}
		
		/// <summary> Constructor for validator to be used in conjunction with existing element declarations.</summary>
		
		public AnyTypeValidator(ElementDecl elementDecl, Receiver next):base(next) {
			if (elementDecl != null) {
				AtomicSequence fixedVal = elementDecl.getFixedValue();
				if (fixedVal != null) {
					fixedValue = ((AtomicValue)fixedVal).getStringValue();
				}
				defaultValue = elementDecl.getDefaultValueLexicalForm();
			}
		}
		
		/// <summary>Character data.</summary>

        public override void characters(java.lang.CharSequence chars, Location locationId, int properties)
        {
			if (fixedValue != null || defaultValue != null) {
                if (buffer == null)
                {
                    // The buffer is created lazily, sized to the first chunk of text, and only
                    // when a fixed or default value needs the collected text.
                    buffer = new FastStringBuffer(chars.length());
                }
                buffer.cat(chars);
			}
			// Text is still forwarded even while it is being buffered.
			base.characters(chars, locationId, properties);
		}

        public override void startElement(NodeName elemName, SchemaType type, AttributeMap attributes,
                                          NamespaceMap namespaces, Location location, int properties)
        {
            if (locallyInvalid) {
                // Once this element is locally invalid, its children are skipped rather than
                // validated, and they are annotated as xs:anyType.
                childValidator = new SkipValidator(nextReceiver);
                nextReceiver.startElement(elemName, AnyType.getInstance(), attributes, namespaces, location, properties);
            } else {
                if (fixedValue != null) {
					ValidationFailure err =
						new ValidationFailure("Element " + Err.wrap(elemName.getDisplayName(), Err.ELEMENT) +
						                      " cannot appear here, because the containing " + getContainingElementName() +
						                      " element has fixed content");
					err.setConstraintReference(1, "cvc-elt", "5.2.2.1");
					err.setSchemaType(getSchemaType());
					reportValidationError(err, true, location);
				}
				// Any child element blocks insertion of the default value in endElement.
				foundChildren = true;
				base.startElement(elemName, type, attributes, namespaces, location, properties);
			}
		}
		
		/// <summary>
		/// End of element
		/// </summary>
		/// <throws>  XPathException if an error occurs </throws>

		public override void endElement(){

		    if (fixedValue != null) {
				if (buffer == null || buffer.isEmpty()) {
					// Empty content takes the fixed value. Routing it through characters also
					// appends it to the buffer and forwards it downstream before the end tag.
					characters(fixedValue, net.sf.saxon.expr.parser.Loc.NONE, 0);

				} else if (!(buffer.toString().Equals(fixedValue))) {
					ValidationFailure err = new ValidationFailure(
						"The content of " + getContainingElementName() + " differs from the fixed value defined in the schema. Fixed value is " +
						Err.wrap(fixedValue, Err.VALUE) + ", actual value is " +
						Err.wrap(buffer, Err.VALUE));
					err.setConstraintReference(1, "cvc-elt", "5.2.2.2");
					err.setSchemaType(getSchemaType());
					reportValidationError(err, true, getContainingElementLocationId());
				}
			}
			// The default value is inserted only when the element has neither child elements nor
			// text, and it goes out before base.endElement closes the element.
			if (defaultValue != null && !foundChildren) {
				if (buffer == null || buffer.isEmpty()) {
					characters(defaultValue, net.sf.saxon.expr.parser.Loc.NONE, 0);
				}
			}
			base.endElement();
        }
	}
}
