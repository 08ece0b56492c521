/*
 * Checks that values typed as xs:ENTITY, xs:ENTITIES, or simple types derived from them name
 * unparsed entities recorded through setUnparsedEntity; a name must be recorded before the value
 * using it is checked. startElement looks up an EntityChecker for the element's type and for each
 * attribute's type, building it with allocateChecker and caching it in checkerMap the first time a
 * type appears. Attribute values are checked at once. Element text is gathered in buffer by
 * characters and checked as a whole in endElement. Every event is forwarded unchanged to the next
 * receiver.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using net.sf.saxon.om;
using net.sf.saxon.type;
using net.sf.saxon.s9api;
using net.sf.saxon.tree.util;
using net.sf.saxon.tree.iter;
using net.sf.saxon.value;
using net.sf.saxon.expr.parser;
using net.sf.saxon.expr.instruct;
using com.weldelia.ee.schema;
using net.sf.saxon.trans;
using net.sf.saxon;

namespace com.weldelia.ee.validate
{
	/// <summary>
	/// This class performs validation of ENTITY and ENTITIES references against the
	/// unparsed entities declared in the DTD
	/// </summary>

	public class EntityValidator : ValidatingFilter {

	    /// <summary>
        /// Create an EntityValidator
        /// </summary>
        /// <param name="next">the next receiver in the pipeline</param>
        /// <exception cref="net.sf.saxon.type.MissingComponentException"></exception>

	    public EntityValidator(net.sf.saxon.@event.Receiver next) : base(next)
	    {
            // checkerMap starts empty, so allocateChecker runs only on the first occurrence of
            // each distinct type object.
            declaredEntities = new HashSet<object>(10);
            currentElementChecker = null;
            buffer = new FastStringBuffer(64);
            textLocationId = Loc.NONE;
            checkerMap = new Hashtable(10);
	    }

        /// <summary>
        /// A checker that accepts everything; it stands for every type that cannot hold entity
        /// names.
        /// </summary>
        private sealed class NonIdChecker : EntityChecker
        {
            public void checkValue(java.lang.CharSequence value1, Location locationId)
            {

            }
        }

        /// <summary>
        /// A single shared instance, so startElement can recognise the no-op case by reference
        /// comparison.
        /// </summary>
        private static EntityChecker SINGLETON_NON_ENTITY_CHECKER = new NonIdChecker();

        private sealed class SimpleEntityChecker : EntityChecker 
        {
            private EntityValidator validator;

            internal SimpleEntityChecker(EntityValidator validator)
            {
                this.validator = validator;
            }

            public void checkValue(java.lang.CharSequence value1, Location locationId)
            {
                // Leading and trailing whitespace is removed before the lookup, so " pic1 " is
                // checked as "pic1".
                value1 = Whitespace.trimWhitespace(value1);
                {
                    string v = value1.toString();
                    validator.processEntityRef(v, locationId);

                }
            }
        }

        private sealed class EntityListChecker : EntityChecker
        {
            private EntityValidator validator;

            internal EntityListChecker(EntityValidator validator)
            {
                this.validator = validator;
            }

            public void checkValue(java.lang.CharSequence value1, Location locationId)
            {
                string s = value1.toString();
                // Delimiters are not returned as tokens and runs of separators yield no empty
                // tokens: "a  b" checks "a" and "b", and an all-whitespace value checks nothing.
                java.util.StringTokenizer st = new java.util.StringTokenizer(s, " \t\n\r", false);
                while (st.hasMoreTokens())
                {
                    string token = st.nextToken();
                    validator.processEntityRef(token, locationId);
                }

            }
        }

        private sealed class UnionChecker : EntityChecker
        {
            private SimpleType type;
            private EntityValidator validator;
            
            public UnionChecker(EntityValidator validator, SimpleType type)
            {
                this.validator = validator;
                this.type = type;
            }

            /// <summary>
            /// The lexical value is first converted through the union type, and only atomic values
            /// whose actual type derives from xs:ENTITY are looked up; values of other member types
            /// are skipped.
            /// </summary>
            public void checkValue(java.lang.CharSequence value1, Location locationId)
            {
                Configuration config = validator.getConfiguration();
                TypeHierarchy th = config.getTypeHierarchy();
                AtomicIterator iter =
                        type.getTypedValue(value1, DummyNamespaceResolver.getInstance(), config.getConversionRules()).iterate();
                // Loops until the iterator returns null, which marks the end of the typed value.
                while (true)
                {
                    AtomicValue val;
                    {
                        val = (AtomicValue)iter.next();
                        if (val == null)
                        {
                            break;
                        }
                    }
                    AtomicType itemType = val.getItemType();
                    if (isEntityType(itemType, th))
                    {
                        validator.processEntityRef(val.getStringValue(), locationId);
                    }
                }
            }
        }

	    /// <summary>
	    /// Collection to hold the unparsed entity names
	    /// </summary>

	    private HashSet<object> declaredEntities;
	    private EntityChecker currentElementChecker;
	    private FastStringBuffer buffer;
	    private Location textLocationId;

	    /// <summary>
        /// A map from schema type to the EntityChecker object
        /// which is used to validate the contents of an element or attribute against this type.
        /// </summary>

	    private Hashtable checkerMap;

        private void processEntityRef(string name, Location locationId)
        {
            // An exact, case-sensitive string match against the recorded names; a miss reports a
            // failure and processing continues.
            if (!declaredEntities.Contains(name))
            {
                ValidationFailure err = new ValidationFailure("Value '" + name + "' is not declared in the DTD as an unparsed entity name");
                err.setConstraintReference(1, "cvc-simple-type", "3");
                reportValidationError(err, false, locationId);
		    }

	    }

	    /// <summary>
        /// Allocate a checker for a given schema type
        /// </summary>
        /// <param name="type">the required type</param>
        /// <returns> an EntityChecker that checks values of entities</returns>
        /// <exception cref="net.sf.saxon.type.MissingComponentException"></exception>

        private EntityChecker allocateChecker(SchemaType type)
        {
            int typeFingerprint = type.getFingerprint();
            // The two built-in entity types are matched directly by fingerprint and need no
            // type-hierarchy lookup.
            switch (typeFingerprint)
            {
                case StandardNames.XS_ENTITY:
                {
                    return new SimpleEntityChecker(this);
                }
                case StandardNames.XS_ENTITIES:
                {

                    return new EntityListChecker(this);
                }
            }
            
            // Fingerprints below 1023 are treated as built-in types; since ENTITY and ENTITIES
            // were handled above, none of the rest can contain entity names.
            if (typeFingerprint < 1023)
			        {
				        // all other built-in types are not entities or entity lists
				        return SINGLETON_NON_ENTITY_CHECKER;
			        }

			        // for user-defined simple types, we have to do a bit more work. We need to know
			        // whether the type is a subtype of xs:ENTITY, xs:ENTITIES, or some other type

			        Configuration config = getConfiguration();
                    TypeHierarchy th = config.getTypeHierarchy();

			        // Complex types are never checked here, so their text is not buffered.
			        if (type.isComplexType())
			        {
				        return SINGLETON_NON_ENTITY_CHECKER;
			        }
			        SimpleType st = (SimpleType)type;
			        if (type.isAtomicType())
			        {
				        // A user atomic type gets the single-name checker only when it derives
				        // from xs:ENTITY.
				        if (th.isSubType((AtomicType)type, BuiltInAtomicType.ENTITY))
				        {
					        return new SimpleEntityChecker(this);
				        }
				        else
				        {
					        return SINGLETON_NON_ENTITY_CHECKER;
				        }
			        } else if (st.isListType()) {
                        // A list type gets the tokenising checker when its item type is
                        // entity-derived, as decided recursively by isEntityType.
                        if (isEntityType(st, th))
                        {
                            return new EntityListChecker(this);
                        }
                        else
                        {
                            return SINGLETON_NON_ENTITY_CHECKER;
                        }
			        }
                    else if (isEntityType(st, th))
                    {
                        // The only case left is a union. It gets a UnionChecker when at least one
                        // of its members, at any depth, is entity-related.
                        return new UnionChecker(this, st);
                    }
                    else
                    {
                        return SINGLETON_NON_ENTITY_CHECKER;
                    }
	    }

        /// <summary>
        /// Recursive test. An atomic type is tested by derivation from xs:ENTITY, a list by its
        /// item type, and a union is true if any member is. For example, a union of xs:int and a
        /// list of xs:ENTITY gives true. Any other kind of type gives false.
        /// </summary>
        private static bool isEntityType(SimpleType type, TypeHierarchy th)
        {
            if (type.isAtomicType()) {
                return th.isSubType((AtomicType) type, BuiltInAtomicType.ENTITY);
            } else if (type.isListType()) {
                return isEntityType(((ListType) type).getItemType(), th);
            } else if (type.isUnionType()) {
                UserUnionType ut = (UserUnionType) type;
                java.util.Iterator iter = ut.getMemberTypeReferences().iterator();
                while (iter.hasNext()) {
                    TypeReference comp = (TypeReference) iter.next();
                    SimpleType memberType = (SimpleType) comp.getTarget();
                    if (isEntityType(memberType, th)) {
                        return true;
                    }
                }
                return false;
            } else {
                return false;
            }
        }

        public override void setUnparsedEntity(string name, string uri, string publicId)
        {
            // Only the name is kept; the system and public identifiers play no part in the check.
            declaredEntities.Add(name);
        }

        public override void startElement(net.sf.saxon.om.NodeName elemName, SchemaType type, AttributeMap attributes, NamespaceMap namespaces, Location location, int properties)
	    {
			// A type not yet seen is absent from the Hashtable and yields null, which triggers
			// allocation below.
			currentElementChecker = (EntityChecker)checkerMap[type];
			if (currentElementChecker == null)
            {
				currentElementChecker = allocateChecker(type);
				checkerMap.Add(type, currentElementChecker);
			}

			// Clearing the no-op checker to null stops characters from buffering text and stops
			// endElement from checking it.
			if (currentElementChecker == SINGLETON_NON_ENTITY_CHECKER) {
				currentElementChecker = null;
			}
			java.util.Iterator attIter = attributes.iterator();
			while (true) {
				AttributeInfo att;
				{
					if (!attIter.hasNext()) {
						break;
					}
					att = (AttributeInfo) attIter.next();
				}
				
				// Each attribute is checked with its own type's checker and location, so a bad
				// attribute is reported at the attribute rather than at the element.
				SimpleType attType = att.getType();
				EntityChecker attChecker = (EntityChecker) checkerMap[attType];
				if (attChecker == null) 
                {
					attChecker = allocateChecker(attType);
					checkerMap.Add(attType, attChecker);
				}
				EntityChecker finalAttChecker = attChecker;
                string value = att.getValue();
				Location location1 = att.getLocation();
				finalAttChecker.checkValue(value, location1);
			}
            // The element event is passed on only after all its attributes have been checked.
            nextReceiver.startElement(elemName, type, attributes, namespaces, location, properties);
	    }

        public override void characters(java.lang.CharSequence chars, Location locationId, int properties)
	    {
		    java.lang.CharSequence ch = chars;

		    // Text is collected only when the current element's type needs entity checking.
		    if (currentElementChecker != null) {
                buffer.cat(ch);
		    }
		    nextReceiver.characters(ch, locationId, properties);
		    // The location is overwritten on every text event, so an error in the element's
		    // content points at the last text chunk.
		    textLocationId = locationId.saveLocation();
	    }

        public override void endElement()
	    {
		    if (currentElementChecker != null) {
				// The checker sees the concatenation of all text events, so a value split across
				// several character events is checked as one string.
				currentElementChecker.checkValue(buffer, textLocationId);
			}
		    // The buffer and checker are reset at every end tag, so text never carries over into
		    // the next element.
		    buffer.setLength(0);
		    currentElementChecker = null;
            nextReceiver.endElement();
	    }

        public override bool usesTypeAnnotations()
        {
            // Returns true because the checkers are chosen from the type annotations on elements
            // and attributes.
            return true;
        }

        /// <summary>
        /// A checkValue implementation inspects one lexical value and reports any unrecognised
        /// entity name at the given location.
        /// </summary>
        internal interface EntityChecker
        {
            void checkValue(java.lang.CharSequence value0, Location locationId0);
        }
}
}
