using System;
using net.sf.saxon;
using net.sf.saxon.@event;
using net.sf.saxon.om;
using net.sf.saxon.trans;
using net.sf.saxon.type;
using net.sf.saxon.value;
using net.sf.saxon.z;
using com.weldelia.ee.schema;
using Location = net.sf.saxon.s9api.Location;

namespace com.weldelia.ee.validate {
	/// <summary> This class represents an ElementValidator for xs:all groups. This includes top-level element declarations, child
	/// elements declared in xs:all model groups, and also global and local element declarations.
	/// </summary>

	public class AllElementValidator:AttributeValidator
	{
		/// <summary>
		/// Open content mode value that means suffix; it is compared against getOpenContentMode to
		/// decide whether later children are restricted.
		/// </summary>
		private const int OpenContentSuffix = 3;

		private UserComplexType type;
		private AllModelGroup allGroup;
		private bool mixed;
		private bool empty = true;
		private bool emptiable;
		/// <summary>
		/// One counter per slot of getMinima. Wildcards take the first slots, in list order, and
		/// declared elements follow. A counter set to Int32.MinValue marks a slot already reported
		/// as excess so that endElement skips it.
		/// </summary>
		private int[] counters;
		private bool ignoreIgnorable;
		/// <summary>
		/// Becomes true once a child matches a suffix-mode open content wildcard; from then on any
		/// declared or group-wildcard child is an error.
		/// </summary>
		private bool inOpenSuffix;
		
		/// <summary> Internal constructor</summary>

        internal AllElementValidator(UserComplexType type, Receiver next)
            : base(next)
        {
			this.type = type;
			mixed = type.isMixedContent();
			setAnnotation(type);
			setAttributeGroup(type.getCombinedAttributeGroup());
			ModelGroupParticle mgp = type.getAllCompositor();
			if (mgp == null) {
				// Can't happen - Saxon would have detected this when building the complex type
				throw new java.lang.IllegalStateException("Calling xs:all validator, cannot find xs:all compositor");
			}
			// The cast is unchecked; the compositor returned by getAllCompositor is assumed to
			// wrap an AllModelGroup.
			allGroup = (AllModelGroup) mgp.getGroup();
			emptiable = mgp.isEmptiable();
			counters = new int[allGroup.getMinima().Length];
		}

		public override void setPipelineConfiguration(PipelineConfiguration pipe)
		{
			base.setPipelineConfiguration(pipe);
			// Whitespace-only text is dropped in element-only content only when some
			// space-stripping rule is in force; otherwise it is passed on unchanged.
			ignoreIgnorable = getConfiguration().getParseOptions().getSpaceStrippingRule() != NoElementsSpaceStrippingRule
                    .getInstance();
		}
		
		/// <summary>
		/// Start of an element.
		/// </summary>
		/// <param name="elemName">the element name
		/// </param>
		/// <param name="suppliedType">The name of the type that the
		/// </param>
		/// <param name="location">an object providing information about the module,
		/// line number, etc where the event originated
		/// </param>
		/// <param name="properties">bit-significant properties of the element node. If there are no special
		/// properties, zero is supplied. The properties that may be present are ReceiverOption.NILLED,
		/// and ReceiverOption.DISABLE_ESCAPING.
		/// </param>
		/// <throws>XPathException if an error occurs</throws>
        public override void startElement(NodeName elemName, SchemaType suppliedType, 
            AttributeMap attributes, NamespaceMap namespaces, Location location,
                                          int properties)
        {
			Configuration config = getConfiguration();
			NamePool pool = config.getNamePool();
			SchemaType actualType = null;
			int fp = elemName.obtainFingerprint(pool);
			empty = false;
			IntToIntMap counterMap = allGroup.getCounterMap();
			// A fingerprint with no declaration in the group maps to the default value, so the
			// comparison below separates declared from undeclared names.
			int mapFP = counterMap.get(fp);
			bool isDeclared = mapFP != counterMap.getDefaultValue();
			bool tryWildcards = !isDeclared;
			if (isDeclared) {
				// The counter is incremented before the check against the maximum. With maxOccurs
				// 1, the second occurrence gives occ 2 > 1, so matching falls back to the
				// wildcards.
				int occ = ++counters[mapFP];
				int max = allGroup.getMaxima()[mapFP];
				// A maximum of -1 means unbounded, so a declared element with that maximum never
				// falls back to the wildcards.
				tryWildcards = max != -1 && occ > max;
			}
			if (tryWildcards) {
				// we didn't match any xs:element decl, so try the wildcards
				java.util.List w = allGroup.getWildcards();
				int j = 0;
				java.util.Iterator iter2 = w.iterator();
				while (iter2.hasNext()) {
					ElementWildcard wild = (ElementWildcard) iter2.next();
					// Only the first matching wildcard is used; later wildcards are never tried
					// for this element.
					if (wild.getWildcard().matches(elemName, true, config, type)) {
						if (inOpenSuffix) {
							reportNotAllowedInSuffix(elemName, location);
						}
						// j is the wildcard's index in the list, which is also its counter slot,
						// because wildcards occupy the leading slots.
						int occ = ++counters[j];
						int max = wild.getMaxOccurs();
						if (max != -1 && occ > max) {
							reportExcess(elemName, location, max);
							// Setting this counter to a negative value means missing child elements will not be reported
							counters[j] = Int32.MinValue;
						}
						actualType = processWildcardTerm(wild.getWildcard(), elemName, location);
						break;
					}
					j++;
				}
				if (actualType == null) {
					// try the open content wildcard, if there is one
					Wildcard owild = type.getOpenContentWildcard();
					if (owild != null && owild.matches(elemName, true, config, type)) {
						actualType = processWildcardTerm(owild, elemName, location);
						// Open content does not increment any counter. Mode suffix turns on the
						// suffix restriction for every later sibling.
						inOpenSuffix = type.getOpenContentMode() == OpenContentSuffix;
					}
				}

				if (actualType == null) {
					// it wasn't matched by a wildcard either
                    if (isDeclared) {
                        // A declared element that is over its maximum and matches no wildcard is
                        // reported as excess, not as not allowed.
                        reportExcess(elemName, location, allGroup.getMaxima()[mapFP]);
                        // Setting this counter to a negative value means missing child elements will not be reported
                        counters[mapFP] = Int32.MinValue;
					} else {
						System.String wildError = "";
						
						// The reason for non-matching is added only when there is exactly one
						// wildcard; with several wildcards there would be no single reason to
						// give.
						if (w.size() == 1) {
							java.util.Iterator iter3 = w.iterator();
							ElementWildcard wild = (ElementWildcard) iter3.next();
							wildError = ". " + wild.getWildcard().reasonForNonMatch(
								elemName, true, config, type);
						}


						reportNotAllowed(elemName, location, wildError);
					}
                    // The child still gets a validator so that its subtree is processed, and it is
                    // annotated as xs:anyType.
                    childValidator = new AnyTypeValidator(getNextReceiver());
                    actualType = AnyType.getInstance();
				}
			} else {
				if (inOpenSuffix) {
					reportNotAllowedInSuffix(elemName, location);
				}
				ElementDecl decl = (ElementDecl) allGroup.getDeclarationMap().get(fp);
				// The declaration is looked up by fingerprint. isDeclared being true ensures an
				// entry exists.
				makeChildValidator(decl, elemName.getStructuredQName(), location, 0);
				// Set by makeChildValidator just above; the child's annotation comes from the
				// declaration's type.
				actualType = childValidator.getAnnotation();
			}
			base.startElement(elemName, actualType, attributes, namespaces, location, properties);
		}

        protected internal override ContentValidator getChildValidator()
        {
            return this.childValidator;
        }
		
		/// <summary>
		/// Character data
		/// </summary>
		/// <param name="chars">The String containing the Character Content
		/// </param>
		/// <param name="locationId">an object providing information about the module,
		/// line number, etc where the event originated
		/// </param>
		/// <param name="properties">Additional information about the text event</param>
		/// <throws>  XPathException if an error occurs </throws>

        public override void characters(java.lang.CharSequence chars, Location locationId, int properties)
        {
            checkNoCharactersWhenNil(locationId);
            // Mixed content passes all text through, and any text, even whitespace, counts as
            // content.
            if (mixed) {
                nextReceiver.characters(chars, locationId, properties);
                empty = false;
            } else if (Whitespace.isWhite(chars)) {
                if (!ignoreIgnorable) {
                    nextReceiver.characters(chars, locationId, properties);
                }
                // otherwise, discard whitespace
            } else {
                ValidationFailure err =
                    new ValidationFailure("The content model for the type " + type.getDescription() +
                                          " does not allow character content");
                err.setConstraintReference(1, "cvc-complex-type", "2.3");
                err.setSchemaType(type);
                reportValidationError(err, true, locationId);
            }
        }

        /// <summary>
        /// End of element
        /// </summary>
        /// <throws>  XPathException if an error occurs </throws>

        public override void endElement()
        {
			// An element with no children at all is accepted without minimum checks when the group
			// is emptiable.
			if (!(empty && emptiable)) {
				// Can trigger minOccurs errors, unless element is nilled

				if (!isNilled()) {
					java.util.List w = allGroup.getWildcards();
					int[] required = allGroup.getMinima();
					int j = w.size();
					// Declared-element slots start after the wildcard slots, so j starts at the
					// wildcard count.
					while (j < counters.Length) {
						int occ = counters[j];
						// A negative counter means an excess was already reported, so no
						// missing-element error is added for it.
						if (occ >= required[j] || occ < 0) {
							j++;
							continue;
						}
						System.String display = allGroup.getNameCodes()[j].getDisplayName();
						System.String parent;
						// With no containing element name, the message names the type's
						// declaration instead.
						if (getContainingElement() == null) {
							if (type.isAnonymousType()) {
								StructuredQName u = type.getContainingDeclarationName();
								parent = "element " + u.getDisplayName();
							}
							else {
								parent = "element of type " + type.getDescription();
							}
						}
						else {
							parent = getContainingElementName();
						}
						System.String msg = "In content of " + parent + ": element " +
                            Err.wrap(display, Err.ELEMENT) + (occ != 0
                                                                             ? " has " + occ + " occurrence" +
                                                                               (occ != 1 ? "s" : "") +
                                                                               " but minOccurs is " +
                                                                               allGroup.getMinima()[j]
                                                                             : " is not present");
						ValidationFailure value = new ValidationFailure(msg);
						value.setConstraintReference(1, "cvc-model-group", "3");
						value.setSchemaType(type);
						reportValidationError(value, true, getContainingElementLocationId());
						j++;
					}
					j = 0;
					java.util.Iterator iter3 = w.iterator();
					while (iter3.hasNext()) {
						ElementWildcard w1 = (ElementWildcard) iter3.next();
						// Wildcards are walked in the same list order as their counter slots,
						// starting at 0.
						int occ = counters[j++];
						int min = w1.getMinOccurs();
						if (occ >= min || occ < 0) {
							continue;
						}
						// With no containing element, the message names the type instead, as in
						// the loop above.
						System.String parent = getContainingElement() == null
							? "element of type " + type.getDescription()
							: Err.wrap(getContainingElement().getDisplayName(), Err.ELEMENT);
						System.String msg = "In content of " + parent +
                            ": " +
                            (occ != 0 ? "Only " + occ : "No") + " child element" + (occ != 1 ? "s" : "") +
                            " found to match element wildcard with minOccurs=" + min;
						ValidationFailure value = new ValidationFailure(msg);
						value.setConstraintReference(1, "cvc-model-group", "3");
						value.setSchemaType(type);
						reportValidationError(value, true, getContainingElementLocationId());
					}
				}
			}
			nextReceiver.endElement();
		}
		
		public override SchemaType getSchemaType()
		{
			return type;
		}
		
		/// <summary>
		/// Report an error that an element is not allowed because the content is specified with open content suffix
		/// </summary>
        /// <param name="elementName">the name of the element that is causing the error</param>
        /// <param name="location">the location of the element that caused the error</param>
		/// <throws>  XPathException if an error is reported by the error handler </throws>

		private void  reportNotAllowedInSuffix(NodeName elementName, Location location)
		{
			ValidationFailure err = new ValidationFailure("Element " + Err.wrap(elementName.getDisplayName(), Err.ELEMENT)
				+ " cannot appear in the content of the xs:all group" + 
				" after an element that matches open content with mode=suffix");
			err.setConstraintReference(1, "cvc-complex-content", "2");
			err.setSchemaType(type);
			reportValidationError(err, true, location);
		}
		
		/// <summary>
		/// Report an error that an element occurs more often than allowed
		/// </summary>
        /// <param name="elementName">the name of the element that is causing the error</param>
        /// <param name="location">the location of the element that caused the error</param>
        /// <param name="max">the maximum number of elements allowed</param>
		/// <throws>  XPathException if an error is reported by the error handler </throws>

		private void  reportExcess(NodeName elementName, Location location, int max)
		{
            ValidationFailure err = new ValidationFailure("Element " + Err.wrap(elementName.getDisplayName(), Err.ELEMENT) +
				                              " exceeds limits defined in xs:all group: maxOccurs is " + max);
			err.setConstraintReference(1, "cvc-model-group", "1");
			err.setSchemaType(type);
			reportValidationError(err, true, location);
		}
		
		/// <summary>
		/// Report an error that an element is not allowed
		/// </summary>
		/// <param name="elementName">the name of the element that is causing the error
		/// </param>
        /// <param name="location">the location of the element that caused the error</param>
		/// <param name="extra">additional explanatory information to be included in the error message
		/// </param>
		/// <throws>  XPathException if an error is reported by the error handler </throws>

		private void reportNotAllowed(NodeName elementName, Location location, System.String extra) {
			ValidationFailure err = new ValidationFailure("Element " + Err.wrap(elementName.getDisplayName(), Err.ELEMENT) +
				" is not allowed in the content of the xs:all group" + extra);
			err.setConstraintReference(1, "cvc-complex-content", "1");
			err.setSchemaType(type);
			reportValidationError(err, true, location);
		}

    }
}
