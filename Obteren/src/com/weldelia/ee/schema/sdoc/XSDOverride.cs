/*
 * Handles an xs:override element in three phases that must run in order. prepareAttributes loads
 * the referenced schema document, applies the chameleon transformation when that document has no
 * target namespace, then applies the override transformation and validates the result, storing the
 * original schema and the resulting replacement schema in fields. validate reads these fields: it
 * returns early when no original schema was stored, and otherwise reports any component that is
 * overridden twice under the same name. postValidate also reads them: when both schemas are
 * present, it raises the redefinition level of each overriding component above that of the
 * component it replaces, then copies the replacement schema into the enclosing schema.
 */
using System;
using SchemaException = net.sf.saxon.type.SchemaException;

namespace com.weldelia.ee.schema.sdoc {

    /// <summary>
    /// Class to handle the xs:override element. It loads the overridden schema document,
    /// applies the override transformation to it, and adjusts the redefinition levels
    /// of the overriding components.
    /// </summary>
    
    public class XSDOverride : SchemaElement {

        private const int XsAnnotation = 578;
        private const int XsAttribute = 584;
        private const int XsAttributeGroup = 585;
        private const int XsComplexType = 588;
        private const int XsElement = 591;
        private const int XsGroup = 596;
        private const int XsNotation = 611;
        private const int XsSimpleType = 621;

        /**
        * We need to maintain our own references to the original and replacement schemas
        * in order to do the necessary validations which are confined to this element,
        * and not applicable to xs:redefine
        */

        private SingleNamespaceSchema originalSchema;
	    
	    /// <summary>
	    /// Returns the loaded document, or the chameleon-transformed copy when that transformation
	    /// was applied. Returns null when nothing was loaded.
	    /// </summary>
	    public virtual SchemaDocument getOriginalSchemaDocument() {
	        return originalSchemaDocument;
	    }
	    
	    private SchemaDocument originalSchemaDocument;
	    
	    private SingleNamespaceSchema replacementSchema;

        /// <exception cref="SchemaException"/>
        public override void prepareAttributes() {
            // Only an error is reported here. Loading continues, and validate checks the version
            // again and stops.
            if (getXSDSchema().getSchemaCompiler().getLanguageVersion() == 10) {
                error("The xs:override element requires XSD 1.1 to be enabled");
            }

            net.sf.saxon.om.AttributeMap atts = attributes();

            String[] permittedAtts0 = {
                "id", "schemaLocation"
            };
            allowAttributes(atts, permittedAtts0);

            processId();

            string schemaLocation = atts.getValue("", "schemaLocation");
            if (schemaLocation == null) {
                missingAttribute("schemaLocation");
                // Returning leaves both schema fields null, so validate and postValidate do
                // nothing.
                return;
            }
            string baseURI = getBaseURI();
            net.sf.saxon.@event.PipelineConfiguration pipe = getSchemaNodeFactory().getPipelineConfiguration();
            SchemaCompiler compiler = getXSDSchema().getSchemaCompiler();
            javax.xml.transform.Source source = SchemaReader.getSource(baseURI, schemaLocation, pipe, null);
            // This is thrown rather than reported, because the system ID is needed to build the
            // re-entry key below.
            if (source == null || source.getSystemId() == null) {
                throw new SchemaException(
                        "The xsl:override/@schemaLocation resolves to a source with no known system ID");
            }
            // The key joins the source system ID, the referring base URI and this element's number
            // from Navigator.getNumberSimple. For example, with system ID "file:/a/b.xsd", base
            // "file:/a/main.xsd" and number 2, the key is
            // "file:/a/b.xsd?referrer=file:/a/main.xsd;index=2". Overrides from different
            // referrers or positions therefore get different keys.
            net.sf.saxon.tree.util.FastStringBuffer uriBuffer = new net.sf.saxon.tree.util.FastStringBuffer(64);
            uriBuffer.append(source.getSystemId());
            uriBuffer.append("?referrer=");
            uriBuffer.append(baseURI);
            uriBuffer.append(";index=");
            uriBuffer.append(net.sf.saxon.tree.util.Navigator.getNumberSimple(this, null)+"");
            string uri = uriBuffer.ToString();
            // A key already in the being-read set means this same override is being loaded again.
            // Returning with null fields skips the later phases instead of loading it a second
            // time.
            if (compiler.isBeingRead(uri)) {
            //set to no-source mode
                replacementSchema = null;
                return;
            }
            compiler.setBeingRead(uri);

            // The lookup uses the raw schemaLocation and this schema's target namespace. On a
            // match, both fields stay null.
            if (compiler.getExistingSchemaDocument(schemaLocation, getXSDSchema().getTargetNamespace()) != null) {
                error("Saxon can't handle overriding of a schema document that has already been loaded by a different route");
                return;
            }

            try {

                SchemaCompiler sc = getSchemaNodeFactory().getSchemaCompiler();
                SchemaDocument schemaDoc = SchemaReader.buildSchemaDocument(source, sc, pipe, this);
                originalSchemaDocument = schemaDoc;
                originalSchema = schemaDoc.getXSDSchema().getSchema();

                // "The targetNamespace attribute of the reference schema must be absent or have the same
                // value as the corresponding attribute of the enclosing schema element (that is, if the
                // enclosing schema has a targetNamespace attribute, then the reference schema must also
                // have a targetNamespace attribute with the same value; if it doesn't, the reference
                // schema must not have a targetNamespace attribute either)."

                // "If the source schema includes chameleon components, apply the chameleon transformation
                // to them as described by the Treatment of Chameleon Schema Components in Including and
                // Importing Schemas (§4.2.3)." 

                string originalTargetNamespace = schemaDoc.getXSDSchema().getTargetNamespace();
                // A null original namespace never equals this schema's namespace, so it reaches
                // the chameleon branch along with the empty string.
                if (!getSchema().getTargetNamespace().Equals(originalTargetNamespace)) {
                    if (String.IsNullOrEmpty(originalTargetNamespace)) {
                        // The chameleon transformation yields a new document, so the stored
                        // document and schema are both replaced with the transformed ones.
                        originalSchemaDocument = schemaDoc = sc.doChameleonTransformation(schemaDoc.getDocument().getRootNode(), this);
                        originalSchema = schemaDoc.getXSDSchema().getSchema();
                        try {
                            XSDSchema s = schemaDoc.getXSDSchema();
                            s.processAllAttributes();
                            s.validateSubtree(sc);
                        } catch (SchemaException) {
                            // A failure while validating the chameleon copy is downgraded to a
                            // warning, and processing continues with the override transformation.
                            sc.warning("The target of the xs:override is not a valid schema", this);
                        }
                    } else {
                        error("The targetNamespace of the overridden schema document differs from that of the overriding schema document");
                        // With originalSchema null, validate and postValidate return at once. The
                        // replacement built below is therefore never copied into this schema.
                        originalSchema = null;
                    }
                }

                // "The xs:schema element of the source schema must successfully validate against the
                // XML Schema for schemas..."

                SchemaDocument outDoc = sc.doOverrideTransformation(schemaDoc.getDocument().getRootNode(), this);
                // replacementSchema is assigned only if the transformed document passes attribute
                // processing and subtree validation. If either throws, the exception goes to the
                // handler below.
                XSDSchema o = outDoc.getXSDSchema();
                o.processAllAttributes();
                o.validateSubtree(sc);
                replacementSchema = o.getSchema();
            } catch (SchemaException throwable) {
                Exception t = throwable.getException();
                // Only an IOException wrapped in the SchemaException is tolerated. Any other cause
                // is rethrown to the caller.
                if (t is java.io.IOException) {
                    warning("Failed to locate overridden schema document " + schemaLocation);
                    // An empty original schema lets validate still check for duplicate names.
                    // replacementSchema stays null, so postValidate skips the level and copy
                    // steps.
                    originalSchema = new SingleNamespaceSchema((com.weldelia.config.EnterpriseConfiguration)getConfiguration(), "");
                } else {
                    throw throwable;
                }
            }
	    }

        /// <exception cref="SchemaException"/>
        public override void validate(SchemaCompiler compiler) {
            if (compiler.getLanguageVersion() == 10) {
                error("xs:override requires XML Schema 1.1 to be enabled");
                return;
            }
            if (originalSchema == null) {
                return;
            }

            // There is one name set per component kind. HashSet.add returns false when the name is
            // already present, and that signals a duplicate override.
            java.util.HashSet typeUsed = new java.util.HashSet();
            java.util.HashSet agUsed = new java.util.HashSet();
            java.util.HashSet groupUsed = new java.util.HashSet();
            java.util.HashSet elemUsed = new java.util.HashSet();
            java.util.HashSet attUsed = new java.util.HashSet();
            java.util.HashSet notationUsed = new java.util.HashSet();

            java.util.Iterator iterator = children().iterator();
		    while (iterator.hasNext()) {
			    net.sf.saxon.om.NodeInfo child = (net.sf.saxon.om.NodeInfo)(object)iterator.next();
			    int fp = child.getFingerprint();
			    switch (fp) {
				    case XsAnnotation:
				        break;
				    case XsAttribute:
				        string name = child.getAttributeValue("", "name");
				        // Children without a name attribute are not checked. For example, two
				        // xs:attribute children both named "a" give one error, on the second.
				        if (name != null && !attUsed.@add((object)name)) {
				            error("Attempting to override the same attribute declaration more than once");
				        }
				        break;
                    case XsElement:
                        name = child.getAttributeValue("", "name");
				        if (name != null && !elemUsed.@add((object)name)) {
				            error("Attempting to override the same element declaration more than once");
				        }
				        break;
				    case XsAttributeGroup:
                        name = child.getAttributeValue("", "name");
				        if (name != null && !agUsed.@add((object)name)) {
				            error("Attempting to override the same attribute group more than once");
				        }
				        break;
				    // Complex and simple types share a single set, so a complexType and a
				    // simpleType with the same name count as a duplicate.
				    case XsComplexType: case XsSimpleType:
                        name = child.getAttributeValue("", "name");
				        if (name != null && !typeUsed.@add((object)name)) {
				            error("Attempting to override the same type more than once");
				        }
				        break;
				    case XsGroup:
                        name = child.getAttributeValue("", "name");
				        if (name != null && !groupUsed.@add((object)name)) {
				            error("Attempting to override the same named model group more than once");
				        }
				        break;
				    case XsNotation:
                        name = child.getAttributeValue("", "name");
				        if (name != null && !notationUsed.@add((object)name)) {
				            error("Attempting to override the same notation declaration more than once");
				        }
				        break;
				    default:
				        illegalElement(child);
				        continue;
                }
            }
	    }

        /// <exception cref="SchemaException"/>
        public override void postValidate(SchemaCompiler compiler) {
            
            // Set the value of redefinitionLevel >= 1 for each overridden component.
            if (originalSchema == null || replacementSchema == null) {

                // Both schemas are needed: the original for the existing levels and the
                // replacement for the final copy.
                return;
            }

            java.util.Iterator iterator = children().iterator();
		    while (iterator.hasNext()) {
			    net.sf.saxon.om.NodeInfo child = (net.sf.saxon.om.NodeInfo)(object)iterator.next();
			    int fp = child.getFingerprint();
			    switch (fp) {
				    // Each branch finds the component with the same name in the original schema
				    // and sets the overriding component's level one higher. An original at level 0
				    // gives 1, and an original that was itself overridden at level 1 gives 2. A
				    // component with no match in the original keeps its level.
				    case XsAttribute:
					    AttributeDecl attributeDecl = ((XSDAttribute) child).getAttributeDeclaration();
					    if (attributeDecl != null) {
						    AttributeDecl sourceAttributeDecl = originalSchema.getAttributeDecl(attributeDecl.getComponentName());
						    if (sourceAttributeDecl != null) {
							    attributeDecl.setRedefinitionLevel(sourceAttributeDecl.getRedefinitionLevel() + 1);
						    }
					    }
					    break;
                    case XsAttributeGroup:
					    AttributeGroupDecl attributeGroupDecl = ((XSDAttributeGroup) child).getAttributeGroupDecl();
					    if (attributeGroupDecl != null) {
						    AttributeGroupDecl sourceAttributeGroupDecl = originalSchema.getAttributeGroup(attributeGroupDecl.getAttributeGroupName());
						    if (sourceAttributeGroupDecl != null) {
							    attributeGroupDecl.setRedefinitionLevel(sourceAttributeGroupDecl.getRedefinitionLevel() + 1);
						    }
					    }
					    break;
                    case XsComplexType:
					    UserComplexType complexTypeDecl = ((XSDComplexType) child).getComplexType();
					    if (complexTypeDecl != null) {
						    net.sf.saxon.type.SchemaType sourceType = originalSchema.getType(complexTypeDecl.getTypeName());
						    if (sourceType != null) {
							    complexTypeDecl.setRedefinitionLevel(sourceType.getRedefinitionLevel() + 1);
						    }
					    }
					    break;
                    case XsSimpleType:
					    SimpleTypeDefinition simpleType;
					    try {
						    simpleType = ((XSDSimpleType) child).getSimpleTypeDefinition();
					    } catch (SchemaException err) {
						    error(err.getMessage());
						    return;
					    }
					    if (simpleType != null) {
						    net.sf.saxon.type.SimpleType sourceSimpleType = originalSchema.getSimpleType(simpleType.getTypeName());
						    if (sourceSimpleType != null) {
							    simpleType.setRedefinitionLevel(sourceSimpleType.getRedefinitionLevel() + 1);
						    }
					    }
					    break;
                    case XsElement:
					    ElementDecl elementDecl = ((XSDElement) child).getElementDeclaration();
					    if (elementDecl != null) {
						    ElementDecl sourceElementDecl = originalSchema.getElementDecl(elementDecl.getComponentName());
						    if (sourceElementDecl != null) {
							    elementDecl.setRedefinitionLevel(sourceElementDecl.getRedefinitionLevel() + 1);
						    }
					    }
					    break;
				    case XsGroup:
					    ModelGroupDefinition groupDecl = ((XSDGroup) child).getGroupDeclaration();
					    if (groupDecl != null) {
						    ModelGroupDefinition sourceGroup = originalSchema.getGroup(groupDecl.getModelGroupName());
						    if (sourceGroup != null) {
							    groupDecl.setRedefinitionLevel(sourceGroup.getRedefinitionLevel() + 1);
						    }
					    }
					    break;
                    case XsNotation:
					    Notation notation = ((XSDNotation) child).getNotation();
					    if (notation != null) {
						    Notation sourceNotation = originalSchema.getNotation(notation.getNotationName());
						    if (sourceNotation != null) {
							    notation.setRedefinitionLevel(sourceNotation.getRedefinitionLevel() + 1);
						    }
					    }
					    break;
				    default:
					    // Annotations and any unrecognised children have no level to adjust.
					    continue;
                }
            }
            if (replacementSchema != null) {
                // This copy runs only after every overriding component has its level set.
                replacementSchema.copyTo(getSchema(), compiler);
            }
	    }
	    
	    public virtual SingleNamespaceSchema getReplacementSchema() {
	        return replacementSchema;
	    }
	    
	    public virtual SingleNamespaceSchema getOriginalSchema() {
	        return originalSchema;
	    }

	}

}
