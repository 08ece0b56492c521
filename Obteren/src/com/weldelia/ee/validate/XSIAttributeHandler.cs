namespace com.weldelia.ee.validate{
using System;
using ValidationFailure = net.sf.saxon.type.ValidationFailure;
using ConversionResult = net.sf.saxon.type.ConversionResult;
using Location = net.sf.saxon.s9api.Location;
using NamespaceResolver = net.sf.saxon.om.NamespaceResolver;
using StringConverter = net.sf.saxon.type.StringConverter;
using InvalidityHandler = net.sf.saxon.lib.InvalidityHandler;
using InvalidityHandlerWrappingErrorReporter = net.sf.saxon.lib.InvalidityHandlerWrappingErrorReporter;
using ErrorReporter = net.sf.saxon.lib.ErrorReporter;
using ParseOptions = net.sf.saxon.lib.ParseOptions;
using NodeName = net.sf.saxon.om.NodeName;
using StandardNames = net.sf.saxon.om.StandardNames;
using PipelineConfiguration = net.sf.saxon.@event.PipelineConfiguration;
using Configuration = net.sf.saxon.Configuration;
using ComplexType = net.sf.saxon.type.ComplexType;
using BuiltInAtomicType = net.sf.saxon.type.BuiltInAtomicType;
using BuiltInListType = net.sf.saxon.type.BuiltInListType;
using SimpleType = net.sf.saxon.type.SimpleType;
using SchemaException = net.sf.saxon.type.SchemaException;
using ResolveURI = net.sf.saxon.functions.ResolveURI;
using XPathException = net.sf.saxon.trans.XPathException;
using XmlProcessingIncident = net.sf.saxon.trans.XmlProcessingIncident;
using XmlProcessingException = net.sf.saxon.trans.XmlProcessingException;
using Err = net.sf.saxon.trans.Err;
using Whitespace = net.sf.saxon.value.Whitespace;
using StructuredQName = net.sf.saxon.om.StructuredQName;
using AttributeInfo = net.sf.saxon.om.AttributeInfo;
using AttributeMap = net.sf.saxon.om.AttributeMap;
using NamespaceMap = net.sf.saxon.om.NamespaceMap;
using SchemaType = net.sf.saxon.type.SchemaType;
using URI = java.net.URI;
using URISyntaxException = java.net.URISyntaxException;
using StringTokenizer = java.util.StringTokenizer;
using ArrayList = java.util.ArrayList;
using HashMap = java.util.HashMap;
using HashSet = java.util.HashSet;
using Iterator = java.util.Iterator;
using List = java.util.List;
using EnterpriseConfiguration = com.weldelia.config.EnterpriseConfiguration;
using SchemaCompiler = com.weldelia.ee.schema.SchemaCompiler;

/// <summary>
/// This class performs the tasks associated with processing attributes defined in the
/// XSI namespace, notably xsi:schemaLocation, xsi:noNamespaceSchemaLocation, xsi:type,
/// and xsi:nil. This class annotates those attributes with their types and passes
/// the information they carry to the ValidationStack for use by the corresponding elements.
/// Schemas appearing in xsi:schemaLocation and xsi:noNamespaceSchemaLocation are
/// loaded as a side-effect of processing the start tag.
/// </summary>

public class XSIAttributeHandler:ValidatingFilter
{

    /// <summary>
    /// Create an XSIAttributeHandler
    /// </summary>
    /// <param name="out">the next Receiver in the pipeline</param>
    public XSIAttributeHandler(ValidationStack @out):base(@out){
        useXsiSchemaLocation = getPipelineConfiguration().getParseOptions().isUseXsiSchemaLocation();
    }

    [IKVM.Attributes.Signature("Ljava/util/HashSet<Ljava/lang/String;>;")]
    private HashSet namespacesEncountered = new HashSet(10);      // namespaces encountered in the instance document
    [IKVM.Attributes.Signature("Ljava/util/HashMap<Ljava/lang/String;Ljava/net/URI;>;")]
    private HashMap schemaDocumentsRead = new HashMap(10);        // locations of schema documents already read
    private bool useXsiSchemaLocation = true;                        // used to override the normal setting
    [IKVM.Attributes.Signature("Ljava/util/List<Lnet/sf/saxon/type/ValidationFailure;>;")]
    private List xsiValidationErrors = new ArrayList(4);

    /// <summary>
    /// Process the contents of an <code>xsi:noNamespaceSchemaLocation</code> attribute
    /// </summary>
    /// <param name="locationAtts">the location to be used for generating
    /// error messages</param>
    /// <param name="value">the value of the <code>xsi:noNamespaceSchemaLocation</code> attribute</param>
    /// <exception cref="XPathException">if a failure occurs loading a schema</exception>
    ///
    private void processXsiNoNamespaceSchemaLocation(Location locationAtts, String value) {
        try {
            URI noNamespaceLocation = ResolveURI.makeAbsolute(value, getSystemId());
            // The empty-string key stands for the no-namespace schema, so a repeat of the same
            // resolved location on a later element is skipped without reloading.
            if (noNamespaceLocation.equals(schemaDocumentsRead.get(""))) {
                // already processed this document
                return;
            }
            schemaDocumentsRead.put("", noNamespaceLocation);
        } catch (URISyntaxException err) {
            // an invalid location is not treated as an error here
        }

        // The order matters: namespacesEncountered is filled only after an element's attributes
        // are processed, so the element carrying this attribute does not count against itself.
        if (namespacesEncountered.contains("")) {
            // a component with no namespace has already been encountered:
            // report this, then load the schema document anyway
            String thisTask = "xsi:noNamespaceSchemaLocation cannot appear after the first no-namespace element or attribute";
            ValidationFailure ve = new ValidationFailure(thisTask);
            ve.setConstraintReference(1, "schema-loc", "4");
            reportValidationError(ve, false, locationAtts);
        }
        // The schema is loaded even after the error is reported, so that later no-namespace
        // elements can still be validated.
        loadSchema(value, "");
    }

    /**
     * Process the contents of an <code>xsi:schemaLocation</code> attribute
     * @param value the value of the <code>xsi:schemaLocation</code> attribute
     * @param locationAtts details for use in generating errors
     * @throws XPathException if a failure occurs loading a schema,
     *     or parsing the schemaLocation attribute
     */
    
    private void processXsiSchemaLocation(String value, Location locationAtts) {
        // The value is read as pairs of tokens, namespace then location, so a namespace token is
        // held in uri until its location arrives. For example, "urn:a a.xsd urn:b b.xsd" loads
        // a.xsd for urn:a and b.xsd for urn:b.
        StringTokenizer st = new StringTokenizer(value, " \t\n\r", false);
        String uri = null;
        while(st.hasMoreTokens()) {
            String token = st.nextToken();
            if (uri == null) {
                uri = token;
            } else {
                bool alreadyRead = false;
                try {
                    // If the location does not resolve, alreadyRead stays false, so the schema is
                    // still loaded using the raw token.
                    URI schemaLocation = ResolveURI.makeAbsolute(token, getSystemId());
                    // already processed this document?
                    alreadyRead = schemaLocation.equals(schemaDocumentsRead.get(uri));
                    // The map holds only the latest location per namespace. A second, different
                    // location for the same namespace is loaded and then replaces the first as the
                    // one to compare against.
                    schemaDocumentsRead.put(uri, schemaLocation);
                } catch (URISyntaxException err) {
                    // an invalid location is not treated as an error here
                }

                if (!alreadyRead) {
                    if (namespacesEncountered.contains(uri)){
                        // we have already encountered a node in the target namespace that was
                        // validated using what we now know to be the wrong schema.
                        if (getConfiguration().getXsdVersion() != Configuration.XSD11) {
                            String thisTask1 = "xsi:schemaLocation namespace " + Err.wrap(uri) + 
                                    " has already appeared earlier in the instance document";
                            ValidationFailure ve1 = new ValidationFailure(thisTask1);
                            ve1.setConstraintReference(1, "schema-loc", "4");
                            reportValidationError(ve1, false, locationAtts);
                        }
                         
                    }
                    loadSchema(token, uri);
                }
                // Resetting uri here means the next token starts a new pair.
                uri = null;
            }
        }
        // A leftover namespace token with no location is reported, and nothing is loaded for it.
        if (uri != null) {
            String thisTask = "xsi:schemaLocation must contain an even number of URIs";
            ValidationFailure ve = new ValidationFailure(thisTask);
            reportValidationError(ve, false, locationAtts);
        }

        // Seal the namespaces named in the schemaLocation attribute

        st = new StringTokenizer(value, " \t\n\r", false);
        uri = null;
        while (st.hasMoreTokens()) {
            String token = st.nextToken();
            if (uri == null) {
                uri = token;
            } else {
                getConfiguration().sealNamespace(uri);
                uri = null;
            }
        }
    }

    /**
     * Process the contents of an <code>xsi:type</code> attribute
     * @param typeName the value of the <code>xsi:type</code> attribute
     * @param nsResolver provides namespaces in scope for resolving QNames
     * @return the schema type, or null if the type name is invalid, unknown or abstract
     */
    
    private SchemaType processXsiType(String typeName, NamespaceResolver nsResolver) {
        Configuration config = getConfiguration();
        try {
            // An unprefixed name takes the default namespace from nsResolver. A lexical error is
            // thrown as XPathException and is recorded below as cvc-elt 4.1.
            StructuredQName qName = StructuredQName.fromLexicalQName(typeName, true, false, nsResolver);
            // test whether the type is known to the schema
            SchemaType schemaType = config.getSchemaType(qName);
            if (schemaType == null) {
                String thisTask = "Unknown type " + Err.wrap(typeName) + " specified in xsi:type attribute";
                ValidationFailure err = new ValidationFailure(thisTask);
                err.setConstraintReference(1, "cvc-elt", "4.2");
                xsiValidationErrors.add(err);
            } else if (schemaType is ComplexType && ((ComplexType)schemaType).isAbstract()) {
                String thisTask = "Type " + Err.wrap(typeName) + " specified in xsi:type attribute is abstract";
                ValidationFailure err = new ValidationFailure(thisTask);
                err.setConstraintReference(1, "cvc-type", "2");
                xsiValidationErrors.add(err);
            } else {
                return schemaType;
            }
        } catch (XPathException err) {
            String thisTask = "Invalid QName " + Err.wrap(typeName) + " specified in xsi:type attribute: " + err.getMessage();
            ValidationFailure ve = new ValidationFailure(thisTask);
            ve.setConstraintReference(1, "cvc-elt", "4.1");
            xsiValidationErrors.add(ve);
        }
        return null;
    }

    /**
     * Process the contents of an <code>xsi:nil</code> attribute
     * @param value the value of the <code>xsi:nil</code> attribute
     * @return true if the value of the xsi:nil attribute is "true", otherwise false.
     *         An invalid value is recorded as a validation error
     */

    private bool processXsiNil(String value) {
        // cvc-elt (3.3.4) : 3
        ConversionResult val = StringConverter.StringToBoolean.INSTANCE.convertString(value);
        if (val is ValidationFailure) {
            String thisTask = "The value of xsi:nil must be a boolean";
            ValidationFailure err = new ValidationFailure(thisTask);
            xsiValidationErrors.add(err);
        }
        // The comparison is by reference with the TRUE singleton. An invalid value therefore gives
        // false, after its error has been recorded.
        return (object)val == (object)net.sf.saxon.value.BooleanValue.TRUE;
    }


    /**
     * Load a schema document and process its contents.
     * @param location an absolute or relative URI of the schema document as written by the user
     * @param targetNamespace the target namespace of the schema document, as written by the user
     * @throws XPathException in the case of failure
     */

    private void loadSchema(String location, String targetNamespace) {
        // Schemas are loaded only when the namespace status is 1 or 2. For any other status the
        // hint is ignored silently.
        int bindingStatus = ((EnterpriseConfiguration)getConfiguration()).getNamespaceStatus(targetNamespace);
        if (bindingStatus != 1 &&
                bindingStatus != 2) {
            return;
        }
        String loc = Whitespace.trim(location);
        String @base = getSystemId();
        try {
            // Using the same PipelineConfiguration causes problems with progress events
            PipelineConfiguration newpipe = new PipelineConfiguration(getPipelineConfiguration());
            InvalidityHandler handler = getValidationContext().getInvalidityHandler();
            // Errors raised while reading the schema go to the same reporter as validation errors,
            // when the handler wraps one.
            if (handler is InvalidityHandlerWrappingErrorReporter) {
                newpipe.setErrorReporter(((InvalidityHandlerWrappingErrorReporter)handler).getErrorReporter());
            }
            EnterpriseConfiguration config = (EnterpriseConfiguration)newpipe.getConfiguration();
            config.readSchema(newpipe, @base, loc, targetNamespace);
        } catch (SchemaException err) {
            // Not a serious problem if we fail to read a schema pointed to in the source document
            try {
                PipelineConfiguration newpipe = new PipelineConfiguration(getPipelineConfiguration());
                EnterpriseConfiguration config = (EnterpriseConfiguration)newpipe.getConfiguration();
                SchemaCompiler sc = config.newSchemaCompiler();
                sc.setPreparedSchema(config.getSuperSchema());
                config.getSuperSchema().validate(sc);

                ErrorReporter reporter = newpipe.getErrorReporter();
                reporter.report(new XmlProcessingException(err).asWarning());
                reporter.report(new XmlProcessingIncident("Validation will continue without the schema at " + location).asWarning());
            } catch (SchemaException e2) {
                throw XPathException.makeXPathException(err);
            }
        }
    }

    /**
     * Set the pipeline configuration
     */
    
    public override void setPipelineConfiguration(PipelineConfiguration pipe) {
        base.setPipelineConfiguration(pipe);
        // This is refreshed here because the constructor reads parse options before the final
        // pipeline is set.
        useXsiSchemaLocation = pipe.getParseOptions().isUseXsiSchemaLocation();
    }

    /**
     * Start of an element node. Here we process the attributes.
     * @param elemName         the name of the element.
     * @param type             the type annotation of the element.
     * @param attributes       The attributes of this element
     * @param namespaces       The in-scope namespaces of this element
     * @param location         provides information such as line number and system ID.
     * @param properties       properties of the element node
     * @throws XPathException
     */
    
    public override void startElement(NodeName elemName, SchemaType type,
                             AttributeMap attributes, NamespaceMap namespaces,
                             Location location, int properties) {
        int nilled = 0;
        // The list is shared with the ValidationStack below, so it is cleared for each element,
        // not replaced.
        xsiValidationErrors.clear();
        SchemaType xsiType = null;

        // determine if there are any XSI attributes to process

        bool XSIattributesFound = false;
        // The quick scan avoids rebuilding the attribute map for elements that have no xsi
        // attributes.
        Iterator atts = attributes.iterator();
        while (atts.hasNext()) {
            AttributeInfo att = (AttributeInfo)atts.next();
            // Namespace URIs are compared by reference, which relies on them being interned.
            if (att.getNodeName().getURI() == net.sf.saxon.lib.NamespaceConstant.XSI) {
                XSIattributesFound = true;
                break;
            }
        }

        // Construct the attribute map to be used downstream
        AttributeMap attributes2 = attributes;
        if (XSIattributesFound) {
            List newAttributes = new ArrayList(attributes.size());
            Iterator iter = attributes.iterator();
            while (iter.hasNext()) {
                AttributeInfo attribute = (AttributeInfo)iter.next();
                NodeName attName = attribute.getNodeName();
                SimpleType attValueType = attribute.getType();
                String uri = attName.getURI();
                if (uri == net.sf.saxon.lib.NamespaceConstant.XSI) {
                    String attValue = attribute.getValue();
                    // Any xsi attribute other than these four keeps its incoming type annotation
                    // but is still copied.
                    int fp = attName.obtainFingerprint(getNamePool());
                    if (fp == StandardNames.XSI_NO_NAMESPACE_SCHEMA_LOCATION) {
                        attValueType = net.sf.saxon.type.BuiltInAtomicType.ANY_URI;
                        if (useXsiSchemaLocation) processXsiNoNamespaceSchemaLocation(location, attValue);
                    } else if (fp == StandardNames.XSI_SCHEMA_LOCATION) {
                        attValueType = net.sf.saxon.type.BuiltInListType.ANY_URIS;
                        if (useXsiSchemaLocation) processXsiSchemaLocation(attValue, location);
                    } else if (fp == StandardNames.XSI_TYPE) {
                        attValueType = net.sf.saxon.type.BuiltInAtomicType.QNAME;
                        xsiType = processXsiType(attValue, namespaces);
                    } else if (fp == StandardNames.XSI_NIL) {
                        attValueType = net.sf.saxon.type.BuiltInAtomicType.BOOLEAN;
                        nilled = processXsiNil(attValue) ? 1 : 0;
                    }
                    newAttributes.add(new AttributeInfo(
                            attribute.getNodeName(), (SimpleType)attValueType, attribute.getValue(), attribute.getLocation(), attribute.getProperties()));        
                } else {
                    newAttributes.add(attribute);
                }
            }
            attributes2 = AttributeMap.fromList(newAttributes);
        }

        // The xsi results are handed down before startElement is forwarded, so the stack can see
        // them when the element starts.
        if (nextReceiver is ValidationStack) {
            ((ValidationStack)nextReceiver).setValidationContext(getValidationContext());
            ((ValidationStack)nextReceiver).setIsNilled(nilled != 0);
            ((ValidationStack)nextReceiver).setXsiValidationErrors(xsiValidationErrors);
        }

        // Namespaces are recorded after processing, so a schemaLocation on an element does not
        // conflict with that element's own namespace.
        namespacesEncountered.add(elemName.getURI());
        Iterator attrib = attributes.iterator();
        while (attrib.hasNext()) {
            AttributeInfo attInfo = (AttributeInfo)attrib.next();
            String uri = attInfo.getNodeName().getURI();
            namespacesEncountered.add(uri);
        }

        // This is set for every element, so a null clears any xsi:type left over from the previous
        // element.
        getValidationContext().setXSIType(xsiType);
        nextReceiver.startElement(elemName, type, attributes2, namespaces, location, properties);
    }

    /**
     * End of the document.
     * @throws XPathException for any failure that occurs while sending events for the document.
     */
    
    public override void endDocument() {
        base.endDocument();
        // Accumulated validation errors are reported only after the whole document has been passed
        // downstream.
        reportIfInvalid();
    }


}
}
