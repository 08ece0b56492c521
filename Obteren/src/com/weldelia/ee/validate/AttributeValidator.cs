/*
 * Validates one element's attributes against a complex type's attribute group, and picks the child
 * validator for elements matched by a wildcard. validateAttributes looks up each incoming
 * attribute by its name-pool fingerprint among the declared attribute uses and falls back to the
 * attribute wildcard. It checks the value against the declared simple type and any fixed-value
 * constraints, and builds a new annotated attribute map. It then reports missing required
 * attributes and may add default values, recording any namespace bindings it invents in the
 * caller's list. setAttributeGroup must run first to fill declaredAttributes, attributeCounterMap
 * and found; startElement resets the per-element ID count.
 */
using System;
using System.Collections.Generic;
using System.Text;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.weldelia.ee.validate
{
	#region Classes
	/// <summary>
	/// The nil flags, pendingMessages, childValidator, nextReceiver and the error reporting used
	/// here are not declared in this class and come from ContentValidator.
	/// </summary>
	public abstract class AttributeValidator : ContentValidator
	{
		/// <summary>
		/// Maps an attribute-name fingerprint to its AttributeUse. It stays null until
		/// setAttributeGroup receives a non-null group, and while null every attribute is treated
		/// as undeclared.
		/// </summary>
		[Signature("Lnet/sf/saxon/z/IntHashMap<Lcom/weldelia/ee/schema/AttributeUse;>;")]
		private global::net.sf.saxon.z.IntHashMap declaredAttributes;
		/// <summary>
		/// Maps a declared attribute's fingerprint to its slot in found; getDefaultValue() marks a
		/// fingerprint with no slot.
		/// </summary>
		private global::net.sf.saxon.z.IntToIntMap attributeCounterMap;
		/// <summary>
		/// One flag per counter-map entry, set as declared attributes are seen, then read after the
		/// loop to detect required attributes that are missing or that need defaults.
		/// </summary>
		private bool[] found;
		/// <summary>
		/// When null, any undeclared attribute that is not one of the exempt fingerprints is
		/// reported as not allowed.
		/// </summary>
		private global::com.weldelia.ee.schema.AttributeWildcard attributeWildcard;
		/// <summary>
		/// Counts attributes whose declared type has a built-in base type with fingerprint 560; it
		/// is reset at each startElement.
		/// </summary>
		private int idAttributes;
		/// <summary>
		/// Declared type of the last attribute that had a declaration, exposed through
		/// getMostRecentAttributeType.
		/// </summary>
		internal global::net.sf.saxon.type.SimpleType latestAttributeType;

		/// <summary>
		/// Raised during the attribute scan, before any value test, whenever the element's
		/// nillability is NOT_NILLABLE.
		/// </summary>
		[ThrowsAttribute(new string[] { "net.sf.saxon.trans.XPathException" })]
		private void reportNotNillable(global::net.sf.saxon.om.NodeName attName, global::net.sf.saxon.s9api.Location location)
		{
			string message = "The element is not nillable, so xsi:nil must not be present";
			global::net.sf.saxon.type.ValidationFailure failure = new global::net.sf.saxon.type.ValidationFailure(message);
			failure.setConstraintReference(1, "cvc-elt", "3.1");
			failure.setSchemaType(getSchemaType());
			reportValidationError(failure, true, makeAttributeLocation(attName, location));
		}

		/// <summary>
		/// Only reached when attributeWildcard is non-null; the wildcard's own explanation of the
		/// mismatch is appended to the message.
		/// </summary>
		[ThrowsAttribute(new string[] { "net.sf.saxon.trans.XPathException" })]
		private void attributeDoesNotMatchWildcard(global::net.sf.saxon.om.NodeName attName, global::net.sf.saxon.s9api.Location location)
		{
			string reason = attributeWildcard.getWildcard().reasonForNonMatch(attName, false, getConfiguration(), null);
			string message = new global::java.lang.StringBuilder().append("Attribute ")
				.append(global::net.sf.saxon.trans.Err.wrap(global::java.lang.CharSequence.Cast(attName.getDisplayName()), 2))
				.append(" is not allowed on ").append(getContainingElementName()).append(". ")
				.append(reason).toString();
			global::net.sf.saxon.type.ValidationFailure failure = new global::net.sf.saxon.type.ValidationFailure(message);
			failure.setConstraintReference(1, "cvc-complex-type", "3.2.1");
			failure.setSchemaType(getSchemaType());
			reportValidationError(failure, false, makeAttributeLocation(attName, location));
		}

		/// <summary>
		/// Used for a strict wildcard match when the configuration holds no global declaration for
		/// the attribute's name.
		/// </summary>
		[ThrowsAttribute(new string[] { "net.sf.saxon.trans.XPathException" })]
		private void noAttributeDeclarationAvailable(global::net.sf.saxon.om.NodeName attName, global::net.sf.saxon.s9api.Location location)
		{
			string message = new global::java.lang.StringBuilder().append("The <xs:anyAttribute> that matches attribute ")
				.append(global::net.sf.saxon.trans.Err.wrap(global::java.lang.CharSequence.Cast(attName.getDisplayName()), 2))
				.append(" requires strict validation, but no attribute declaration is available").toString();
			global::net.sf.saxon.type.ValidationFailure failure = new global::net.sf.saxon.type.ValidationFailure(message);
			failure.setConstraintReference(1, "cvc-wildcard", "2");
			failure.setSchemaType(getSchemaType());
			reportValidationError(failure, false, makeAttributeLocation(attName, location));
		}

		/// <summary>
		/// Builds a hint from the first declared use whose local name equals the attribute's local
		/// name, ignoring namespaces. Example: an attribute {urn:a}code, where the group declares a
		/// no-namespace code, yields " (it would be allowed in no namespace)".
		/// </summary>
		[ThrowsAttribute(new string[] { "net.sf.saxon.trans.XPathException" })]
		private void attributeIsNotAllowed(global::net.sf.saxon.om.NodeName attName, global::net.sf.saxon.s9api.Location location)
		{
			string hint = "";
			if (declaredAttributes != null)
			{
				global::java.util.Iterator uses = declaredAttributes.valueIterator();
				while (uses.hasNext())
				{
					global::com.weldelia.ee.schema.AttributeUse use = (global::com.weldelia.ee.schema.AttributeUse)uses.next();
					if (global::java.lang.String.instancehelper_equals(use.getTargetComponentName().getLocalPart(), attName.getLocalPart()))
					{
						string uri = use.getTargetComponentName().getURI();
						if (global::java.lang.String.instancehelper_isEmpty(uri))
						{
							hint = " (it would be allowed in no namespace)";
						}
						else
						{
							hint = new global::java.lang.StringBuilder().append(" (it would be allowed in namespace ").append(uri).append(")").toString();
						}
						break;
					}
				}
			}
			string message = new global::java.lang.StringBuilder().append("Attribute ")
				.append(global::net.sf.saxon.trans.Err.wrap(global::java.lang.CharSequence.Cast(attName.getDisplayName()), 2))
				.append(" is not allowed on ").append(getContainingElementName())
				.append(hint).toString();
			global::net.sf.saxon.type.ValidationFailure failure = new global::net.sf.saxon.type.ValidationFailure(message);
			failure.setConstraintReference(1, "cvc-complex-type", "3");
			failure.setSchemaType(getSchemaType());
			reportValidationError(failure, true, makeAttributeLocation(attName, location));
		}

		/// <summary>
		/// validateAttributes calls this only when the count reaches exactly 2, so a third such
		/// attribute adds no further error.
		/// </summary>
		[ThrowsAttribute(new string[] { "net.sf.saxon.trans.XPathException" })]
		private void multipleIdAttributes(global::net.sf.saxon.om.NodeName attName, global::net.sf.saxon.s9api.Location location)
		{
			string message = "Element has more than one ID attribute";
			global::net.sf.saxon.type.ValidationFailure failure = new global::net.sf.saxon.type.ValidationFailure(message);
			failure.setConstraintReference(1, "cvc-complex-type", "5");
			failure.setSchemaType(getSchemaType());
			reportValidationError(failure, false, makeAttributeLocation(attName, location));
		}

		/// <summary>
		/// Uses the plain location rather than an attribute location, so the error is not tied to a
		/// particular attribute name.
		/// </summary>
		[ThrowsAttribute(new string[] { "net.sf.saxon.trans.XPathException" })]
		private void notationIsAbstract(global::net.sf.saxon.s9api.Location location)
		{
			string message = "Cannot validate against type xs:NOTATION (only against a subtype defining an enumeration of values)";
			global::net.sf.saxon.type.ValidationFailure failure = new global::net.sf.saxon.type.ValidationFailure(message);
			failure.setConstraintReference(1, "enumeration-required-notation", "0");
			failure.setSchemaType(getSchemaType());
			reportValidationError(failure, false, location);
		}

		/// <summary>
		/// Combines the containing element, the attribute's qualified name and the parser location,
		/// so that errors point at the attribute itself.
		/// </summary>
		private global::net.sf.saxon.tree.AttributeLocation makeAttributeLocation(global::net.sf.saxon.om.NodeName attName, global::net.sf.saxon.s9api.Location location)
		{
			return new global::net.sf.saxon.tree.AttributeLocation(getContainingElement(), attName.getStructuredQName(), location);
		}

		/// <summary>
		/// The fixed value quoted comes from attUse whenever one exists, even if it was the
		/// declaration's constraint that failed; otherwise it comes from attDecl.
		/// </summary>
		[ThrowsAttribute(new string[] { "net.sf.saxon.trans.XPathException" })]
		private void mismatchWithFixedValue(global::net.sf.saxon.om.NodeName attName, string value, global::net.sf.saxon.s9api.Location location, global::com.weldelia.ee.schema.AttributeUse attUse, global::com.weldelia.ee.schema.AttributeDecl attDecl)
		{
			global::net.sf.saxon.om.AtomicSequence fixedValue;
			if (attUse != null)
			{
				fixedValue = attUse.getUnderlyingFixedValue();
			}
			else
			{
				fixedValue = attDecl.getFixedValue();
			}
			global::java.lang.StringBuilder sb = new global::java.lang.StringBuilder().append("The actual value ")
				.append(global::net.sf.saxon.trans.Err.wrap(global::java.lang.CharSequence.Cast(value), 4))
				.append(" of attribute ")
				.append(global::net.sf.saxon.trans.Err.wrap(global::java.lang.CharSequence.Cast(attName.getDisplayName()), 2))
				.append(" does not match the required fixed value ");
			string required;
			// If the fixed value is null or is not a single AtomicValue, the message ends without
			// quoting a required value.
			if (fixedValue is global::net.sf.saxon.value.AtomicValue)
			{
				required = global::net.sf.saxon.trans.Err.wrap(global::java.lang.CharSequence.Cast(fixedValue.getStringValue()), 4);
			}
			else
			{
				required = "";
			}
			string message = sb.append(required).toString();
			global::net.sf.saxon.type.ValidationFailure failure = new global::net.sf.saxon.type.ValidationFailure(message);
			failure.setConstraintReference(1, "cvc-au", "0");
			failure.setSchemaType(getSchemaType());
			reportValidationError(failure, false, makeAttributeLocation(attName, location));
		}

		/// <summary>
		/// Revalidates default text against the current namespace resolver, because a
		/// namespace-sensitive value such as a QName depends on the prefixes in scope where the
		/// default is inserted. A null result from validateContent means the value is valid.
		/// </summary>
		[ThrowsAttribute(new string[] { "net.sf.saxon.trans.XPathException" })]
		private void checkNamespaceSensitiveDefaultValue(global::com.weldelia.ee.schema.AttributeUse attUse, string value)
		{
			global::net.sf.saxon.type.SimpleType simpleType = attUse.getAttributeDeclaration().getSimpleType();
			global::net.sf.saxon.type.ValidationFailure isValid = simpleType.validateContent(
				global::java.lang.CharSequence.Cast(value),
				getNamespaceResolver(),
				getConfiguration().getConversionRules());
			if (isValid != null)
			{
				string message = "The namespace-sensitive default value is invalid in the namespace context where it is being used";
				global::net.sf.saxon.type.ValidationFailure invalid = new global::net.sf.saxon.type.ValidationFailure(message);
				invalid.setSchemaType(getSchemaType());
				reportValidationError(invalid, true, getContainingElementLocationId());
			}
		}

		/// <summary>
		/// declaredAttributes, attributeCounterMap and found stay null until setAttributeGroup
		/// supplies a group.
		/// </summary>
		public AttributeValidator(global::net.sf.saxon.@event.Receiver next) : base(next)
		{
			attributeWildcard = null;
			idAttributes = 0;
			latestAttributeType = null;
		}

		/// <summary>
		/// A null group leaves the existing state untouched. found is reallocated to match the size
		/// of the new counter map.
		/// </summary>
		public virtual void setAttributeGroup(global::com.weldelia.ee.schema.AttributeGroupDecl attributeGroup)
		{
			if (attributeGroup != null)
			{
				attributeWildcard = attributeGroup.getAttributeWildcard((global::com.weldelia.ee.schema.SchemaCompiler)null);
				declaredAttributes = attributeGroup.getDeclaredAttributes();
				attributeCounterMap = attributeGroup.getCounterMap();
				found = new bool[attributeCounterMap.size()];
			}
		}

		[ThrowsAttribute(new string[] { "net.sf.saxon.trans.XPathException" })]
		[Signature("(Lnet/sf/saxon/om/AttributeMap;Ljava/util/List<Lnet/sf/saxon/om/NamespaceBinding;>;)Lnet/sf/saxon/om/AttributeMap;")]
		public override global::net.sf.saxon.om.AttributeMap validateAttributes(global::net.sf.saxon.om.AttributeMap @in, global::java.util.List additionalNamespaces)
		{
			global::net.sf.saxon.@event.PipelineConfiguration pipe = getPipelineConfiguration();
			global::net.sf.saxon.om.AttributeMap result = global::net.sf.saxon.om.EmptyAttributeMap.getInstance();
			global::java.util.Iterator attributes = @in.iterator();
			while (attributes.hasNext())
			{
				global::net.sf.saxon.om.AttributeInfo att = (global::net.sf.saxon.om.AttributeInfo)attributes.next();
				global::net.sf.saxon.om.NodeName attName = att.getNodeName();
				string value = att.getValue();
				global::net.sf.saxon.s9api.Location location = att.getLocation();
				global::net.sf.saxon.type.SimpleType type = att.getType();
				int properties = att.getProperties();
				// This fingerprint is the key into both declaredAttributes and
				// attributeCounterMap.
				int fingerprint = attName.obtainFingerprint(getNamePool());

				// The attribute with fingerprint 642 gets a nillability check first, and then goes
				// through the normal declaration lookup below like any other attribute.
				if (fingerprint == 642)
				{
					if (getNillability() == ContentValidator.Nillability.NOT_NILLABLE)
					{
						reportNotNillable(attName, location);
					}
					// Surrounding whitespace is ignored, so " 1 " or "true" sets nilled, while
					// "false" or "0" leaves it unchanged. When nillability is UNDETERMINED, nilled
					// is never set here.
					string trimmed = global::net.sf.saxon.value.Whitespace.trim(global::java.lang.CharSequence.Cast(value));
					if (getNillability() != ContentValidator.Nillability.UNDETERMINED)
					{
						if (global::java.lang.String.instancehelper_equals(trimmed, "true") || global::java.lang.String.instancehelper_equals(trimmed, "1"))
						{
							nilled = true;
						}
					}
				}

				// The incoming type is kept unless a declared type later validates the value.
				global::net.sf.saxon.type.SimpleType annotation = type;
				global::com.weldelia.ee.schema.AttributeUse attUse = declaredAttributes != null
					? (global::com.weldelia.ee.schema.AttributeUse)declaredAttributes.get(fingerprint)
					: null;
				global::com.weldelia.ee.schema.AttributeDecl attDecl = null;

				// A prohibited use is handled as if undeclared, so it falls through to the
				// wildcard or not-allowed path.
				if (attUse != null && !attUse.isProhibited())
				{
					attDecl = (global::com.weldelia.ee.schema.AttributeDecl)attUse.getTarget();
					// A fingerprint without a slot is still validated but is not marked in found.
					int index = attributeCounterMap.get(fingerprint);
					if (index != attributeCounterMap.getDefaultValue())
					{
						found[index] = true;
					}
				}
				else
				{
					// Attributes in the namespace compared below whose fingerprint is 641 to 644
					// skip both the wildcard and the not-allowed checks. They are copied with
					// their original annotation.
					bool isXsiAttribute = false;
					string uri = attName.getURI();
					if (global::java.lang.String.instancehelper_equals(uri, "http://www.w3.org/2001/XMLSchema-instance"))
					{
						if (fingerprint == 641 || fingerprint == 642 || fingerprint == 643 || fingerprint == 644)
						{
							isXsiAttribute = true;
						}
					}
					if (!isXsiAttribute)
					{
						if (attributeWildcard != null)
						{
							// A mismatch is reported but processing continues; attDecl stays null,
							// so the attribute keeps its incoming annotation.
							bool matchesWildcard = attributeWildcard.getWildcard().matches(attName, false, getConfiguration(), (global::com.weldelia.ee.schema.UserComplexType)null);
							if (!matchesWildcard)
							{
								attributeDoesNotMatchWildcard(attName, location);
							}
							// With "skip" no declaration is looked up. With "lax" a missing
							// declaration is accepted. With "strict" a missing declaration is
							// reported.
							string processContents = attributeWildcard.getWildcard().getProcessContents();
							if (matchesWildcard && !global::java.lang.String.instancehelper_equals(processContents, "skip"))
							{
								attDecl = (global::com.weldelia.ee.schema.AttributeDecl)getConfiguration().getAttributeDeclaration(attName.getStructuredQName());
								if (attDecl == null && global::java.lang.String.instancehelper_equals(processContents, "strict"))
								{
									noAttributeDeclarationAvailable(attName, location);
								}
							}
						}
						else
						{
							attributeIsNotAllowed(attName, location);
						}
					}
				}

				// attDecl comes either from a declared, non-prohibited use or from a global
				// declaration found through the wildcard.
				if (attDecl != null)
				{
					global::net.sf.saxon.type.SimpleType declaredType = attDecl.getSimpleType();
					latestAttributeType = declaredType;
					// ID counting happens before the value is checked, so an attribute with an
					// invalid value still counts.
					if (declaredType.getBuiltInBaseType().getFingerprint() == 560)
					{
						idAttributes++;
						// Only XSD version 10 reports a second ID attribute; under other versions
						// the counter still grows, but nothing is reported.
						if (idAttributes == 2 && getConfiguration().getXsdVersion() == 10)
						{
							multipleIdAttributes(attName, location);
						}
					}
					if (declaredType.getFingerprint() == 531)
					{
						notationIsAbstract(location);
					}
					global::net.sf.saxon.type.ValidationFailure err = declaredType.validateContent(
						global::java.lang.CharSequence.Cast(value),
						getNamespaceResolver(),
						getConfiguration().getConversionRules());
					// On failure the annotation stays as the incoming type, and the fixed-value
					// tests are skipped.
					if (err != null)
					{
						err.setConstraintReference(2, "cvc-complex-type", "3");
						reportValidationError(err, false, makeAttributeLocation(attName, location));
					}
					else
					{
						if (declaredType is global::com.weldelia.ee.schema.UserAtomicType)
						{
							// The shared instance replaces value for every later step, including
							// the fixed-value tests, the inherited-attribute notice and the output
							// map.
							value = ((global::com.weldelia.ee.schema.UserAtomicType)declaredType).getSharedInstance(value);
						}
						annotation = declaredType;
						// Both the use's and the declaration's constraints must pass. The && skips
						// the declaration's test once the use's test has failed.
						bool matchesFixed = true;
						if (attUse != null && attUse.getFixedValueConstraint() != null)
						{
							matchesFixed = attUse.getFixedValueConstraint().testFixedValue(
								getConfiguration(), global::java.lang.CharSequence.Cast(value), declaredType, getNamespaceResolver());
						}
						if (attDecl.getFixedValueConstraint() != null)
						{
							matchesFixed = matchesFixed && attDecl.getFixedValueConstraint().testFixedValue(
								getConfiguration(), global::java.lang.CharSequence.Cast(value), declaredType, getNamespaceResolver());
						}
						if (!matchesFixed)
						{
							mismatchWithFixedValue(attName, value, location, attUse, attDecl);
						}
					}
				}

				// When a use exists, its inheritable flag alone decides; the declaration's flag is
				// consulted only for attributes that matched the wildcard. The notice is sent even
				// if the value failed validation.
				if ((attUse != null && attUse.isInheritable()) || (attUse == null && attDecl != null && attDecl.isInheritable()))
				{
					getAttributeInheritor().notifyInheritableAttribute(attName, value, location, properties);
				}
				result = result.put(new global::net.sf.saxon.om.AttributeInfo(attName, annotation, value, location, properties));
			}

			// After the scan, each declared use not marked in found is either reported as missing
			// or considered for defaulting.
			if (declaredAttributes != null)
			{
				global::net.sf.saxon.z.IntIterator keys = declaredAttributes.keyIterator();
				while (keys.hasNext())
				{
					int key = keys.next();
					int index = attributeCounterMap.get(key);
					if (!found[index])
					{
						global::com.weldelia.ee.schema.AttributeUse attUse = (global::com.weldelia.ee.schema.AttributeUse)declaredAttributes.get(key);
						// Required means an error. An optional attribute is defaulted only when
						// the parse options ask for attribute defaults to be expanded.
						if (attUse.isRequired())
						{
							string name = attUse.getTargetComponentName().getEQName();
							string message = new global::java.lang.StringBuilder().append("Required attribute ")
								.append(global::net.sf.saxon.trans.Err.wrap(global::java.lang.CharSequence.Cast(name), 2))
								.append(" is missing on ").append(getContainingElementName()).toString();
							global::net.sf.saxon.type.ValidationFailure failure = new global::net.sf.saxon.type.ValidationFailure(message);
							failure.setConstraintReference(1, "cvc-complex-type", "4");
							failure.setSchemaType(getSchemaType());
							reportValidationError(failure, true, getContainingElementLocationId());
						}
						else if (pipe.getParseOptions().isExpandAttributeDefaults())
						{
							// If there is no default value, the fixed value's string is used; if
							// there is neither, nothing is added.
							string defaultValue = attUse.getUnderlyingDefaultValue();
							if (defaultValue == null)
							{
								global::net.sf.saxon.om.AtomicSequence fixedValue = attUse.getUnderlyingFixedValue();
								defaultValue = fixedValue != null ? fixedValue.getStringValue() : null;
							}
							if (defaultValue != null)
							{
								if (attUse.getAttributeDeclaration().getSimpleType().isNamespaceSensitive())
								{
									checkNamespaceSensitiveDefaultValue(attUse, defaultValue);
								}
								global::net.sf.saxon.om.NamePool pool = getNamePool();
								string uri = attUse.getTargetComponentName().getURI();
								string prefix = null;
								// A name in no namespace takes the empty prefix and needs no new
								// binding.
								if (global::java.lang.String.instancehelper_isEmpty(uri))
								{
									prefix = "";
								}
								else
								{
									// Reuses any non-empty in-scope prefix already bound to the
									// URI. The empty prefix is skipped because a default namespace
									// never applies to attributes.
									global::net.sf.saxon.om.NamespaceResolver resolver = getNamespaceResolver();
									global::java.util.Iterator prefixes = resolver.iteratePrefixes();
									while (prefixes.hasNext())
									{
										string candidate = (string)prefixes.next();
										if (!global::java.lang.String.instancehelper_isEmpty(candidate)
											&& global::java.lang.String.instancehelper_equals(uri, resolver.getURIForPrefix(candidate, false)))
										{
											prefix = candidate;
											break;
										}
									}
									// Candidate order: the declared name's own prefix, then the
									// name pool's suggestion, then "ns".
									if (prefix == null)
									{
										prefix = attUse.getTargetComponentName().getPrefix();
										if (global::java.lang.String.instancehelper_isEmpty(prefix))
										{
											prefix = pool.suggestPrefixForURI(uri);
										}
										if (prefix == null)
										{
											prefix = "ns";
										}
										// "1" is appended until the prefix is unbound or already
										// bound to the same URI. Example: if "ns" is bound to
										// another URI, the candidates become "ns1", then "ns11".
										while (true)
										{
											string existing = getNamespaceResolver().getURIForPrefix(prefix, false);
											if (existing == null || global::java.lang.String.instancehelper_equals(existing, uri))
											{
												break;
											}
											prefix = prefix + "1";
										}
										// The caller receives the new binding so that the output
										// element can declare it.
										additionalNamespaces.add(new global::net.sf.saxon.om.NamespaceBinding(prefix, uri));
									}
								}
								// The defaulted attribute is named from the key fingerprint with
								// the chosen prefix, annotated with the declared simple type, and
								// given no source location.
								result = result.put(new global::net.sf.saxon.om.AttributeInfo(
									new global::net.sf.saxon.om.CodedName(key, prefix, getNamePool()),
									attUse.getAttributeDeclaration().getSimpleType(),
									defaultValue,
									global::net.sf.saxon.expr.parser.Loc.NONE,
									8));
							}
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Returns null until an attribute with a declaration has been processed; startElement does
		/// not reset it.
		/// </summary>
		public virtual global::net.sf.saxon.type.SimpleType getMostRecentAttributeType()
		{
			return latestAttributeType;
		}

		[ThrowsAttribute(new string[] { "net.sf.saxon.trans.XPathException" })]
		public override void startElement(global::net.sf.saxon.om.NodeName elemName, global::net.sf.saxon.type.SchemaType type, global::net.sf.saxon.om.AttributeMap attributes, global::net.sf.saxon.om.NamespaceMap namespaces, global::net.sf.saxon.s9api.Location location, int properties)
		{
			// ID attributes are counted per element, so the count must restart before this
			// element's attributes are validated.
			idAttributes = 0;
			checkNoChildrenWhenNil(location);
			getPipelineConfiguration();
			base.startElement(elemName, type, attributes, namespaces, location, properties);
			// Pending messages are forwarded as comments only when the element has been marked
			// locally invalid.
			if (locallyInvalid && pendingMessages != null)
			{
				global::java.util.Iterator messages = pendingMessages.iterator();
				while (messages.hasNext())
				{
					string message = (string)messages.next();
					nextReceiver.comment(global::java.lang.CharSequence.Cast(message), global::net.sf.saxon.expr.parser.Loc.NONE, 0);
				}
			}
		}

		[ThrowsAttribute(new string[] { "net.sf.saxon.trans.XPathException" })]
		public override void characters(global::java.lang.CharSequence chars, global::net.sf.saxon.s9api.Location locationId, int properties)
		{
			// The nil check runs first, then the text is passed on unchanged.
			checkNoCharactersWhenNil(locationId);
			nextReceiver.characters(chars, locationId, properties);
		}

		/// <summary>
		/// Returns the type annotation for an element matched by a wildcard, and leaves
		/// childValidator set for that element's content, except on the strict error path.
		/// </summary>
		[ThrowsAttribute(new string[] { "net.sf.saxon.trans.XPathException" })]
		protected internal virtual global::net.sf.saxon.type.SchemaType processWildcardTerm(global::com.weldelia.ee.schema.Wildcard card, global::net.sf.saxon.om.NodeName elementName, global::net.sf.saxon.s9api.Location locationId)
		{
			global::net.sf.saxon.om.StructuredQName name = elementName.getStructuredQName();
			int fingerprint = elementName.getFingerprint();
			global::net.sf.saxon.Configuration config = getConfiguration();
			global::net.sf.saxon.@event.PipelineConfiguration pipe = getPipelineConfiguration();
			string processContents = card.getProcessContents();
			global::net.sf.saxon.type.SchemaType xsiType = getValidationContext().getXSIType();
			global::net.sf.saxon.type.SchemaType annotation;

			if (global::java.lang.String.instancehelper_equals(processContents, "strict"))
			{
				global::com.weldelia.ee.schema.ElementDecl decl = (global::com.weldelia.ee.schema.ElementDecl)getConfiguration().getElementDeclaration(fingerprint);
				if (decl == null)
				{
					// With a strict wildcard, having neither a declaration nor an xsi type is an
					// error. The method returns AnyType at once and does not assign
					// childValidator.
					if (xsiType == null)
					{
						string message = new global::java.lang.StringBuilder().append("No element declaration found for element ")
							.append(global::net.sf.saxon.trans.Err.wrap(global::java.lang.CharSequence.Cast(elementName.getDisplayName()), 1))
							.toString();
						if (getContainingElement() != null)
						{
							message = new global::java.lang.StringBuilder().append("In content of ").append(getContainingElementName())
								.append(": ").append(message).toString();
						}
						global::net.sf.saxon.type.ValidationFailure failure = new global::net.sf.saxon.type.ValidationFailure(message);
						failure.setConstraintReference(1, "cvc-wildcard", "2");
						failure.setSchemaType(getSchemaType());
						reportValidationError(failure, true, locationId);
						return global::net.sf.saxon.type.AnyType.getInstance();
					}
					// An xsi type with no declaration still builds a child validator, with a null
					// declaration.
					makeChildValidator(null, name, locationId, 0);
				}
				else
				{
					makeChildValidator(decl, name, locationId, 0);
				}
				childValidator.setContainingElement(elementName.getStructuredQName(), locationId);
				annotation = childValidator.getAnnotation();
			}
			else if (global::java.lang.String.instancehelper_equals(processContents, "lax"))
			{
				global::com.weldelia.ee.schema.ElementDecl decl = (global::com.weldelia.ee.schema.ElementDecl)getConfiguration().getElementDeclaration(fingerprint);
				if (decl == null)
				{
					// Under lax processing, construction errors are collected instead of thrown.
					// Only the first one is reported, and validation then falls back to skipping
					// the element's content.
					if (xsiType != null)
					{
						global::java.util.ArrayList errors = new global::java.util.ArrayList(1);
						childValidator = ContentValidator.makeValidator(null, name, locationId, getValidationContext(), xsiType, 0, pipe, getNextReceiver(), errors);
						if (!errors.isEmpty())
						{
							reportValidationError((global::net.sf.saxon.type.ValidationFailure)errors.get(0), true, locationId);
							childValidator = new SkipValidator(getNextReceiver());
							annotation = global::net.sf.saxon.type.AnyType.getInstance();
						}
						else
						{
							annotation = childValidator.getAnnotation();
						}
					}
					else
					{
						// Lax processing with no declaration and no xsi type hands the content to
						// a LaxValidator annotated as AnyType.
						childValidator = new LaxValidator(getNextReceiver());
						childValidator.setContainingElement(name, locationId);
						annotation = global::net.sf.saxon.type.AnyType.getInstance();
					}
				}
				else
				{
					makeChildValidator(decl, name, locationId, 0);
					childValidator.setContainingElement(name, locationId);
					annotation = childValidator.getAnnotation();
				}
			}
			else
			{
				// For "skip" or any other processContents value, the content is passed through
				// unvalidated, but the validation context is shared.
				annotation = global::net.sf.saxon.type.AnyType.getInstance();
				childValidator = new SkipValidator(getNextReceiver());
				childValidator.setValidationContext(getValidationContext());
			}

			// The context-determined type check applies only to validated children and only when
			// the parent type's language version is not 10. The cast expects the current schema
			// type to be a UserComplexType.
			if (!(childValidator is SkipValidator))
			{
				global::com.weldelia.ee.schema.UserComplexType parentType = (global::com.weldelia.ee.schema.UserComplexType)getSchemaType();
				if (parentType.getLanguageVersion() != 10)
				{
					global::net.sf.saxon.type.SchemaType contextType = parentType.getContextDeterminedTypeForElement(name);
					global::net.sf.saxon.type.SchemaType actualType = childValidator.getSchemaType();
					if (contextType != null && actualType != null)
					{
						try
						{
							// If the child's actual type cannot be derived from the
							// context-determined type, the SchemaException is turned into a
							// cvc-complex-type 5 validation failure carrying its message.
							config.checkTypeDerivationIsOK(actualType, contextType, 0);
						}
						catch (global::net.sf.saxon.type.SchemaException e)
						{
							string message = new global::java.lang.StringBuilder().append("The governing type (").append(actualType.getDescription())
								.append(") of the ")
								.append(global::net.sf.saxon.trans.Err.wrap(global::java.lang.CharSequence.Cast(elementName.getDisplayName()), 1))
								.append(" element which matches against a wildcard is not substitutable for the context-determined type of the element particle named ")
								.append(elementName.getDisplayName())
								.append(" within the content model of type ").append(parentType.getDescription())
								.append(". ").append(global::java.lang.Throwable.instancehelper_getMessage(e)).toString();
							global::net.sf.saxon.type.ValidationFailure failure = new global::net.sf.saxon.type.ValidationFailure(message);
							failure.setConstraintReference(1, "cvc-complex-type", "5");
							failure.setSchemaType(getSchemaType());
							reportValidationError(failure, true, locationId);
						}
					}
				}
			}
			return annotation;
		}
	}
	#endregion
}
