using System;
using java.util;
using com.weldelia.config;
using net.sf.saxon.lib;
using net.sf.saxon.om;
using net.sf.saxon.type;
using net.sf.saxon.value;
using net.sf.saxon.@event;

    /**
 * SchemaModelSerializer writes the schema component model
 * using schema-aware output methods
 */

namespace com.weldelia.ee.schema {

    using Receiver = net.sf.saxon.@event.Receiver;
    public class SchemaModelSerializer : java.lang.Object {

        private EnterpriseConfiguration config;
        private Receiver receiver;
        private ComplexContentOutputter cco;
        private java.util.LinkedList pendingComponents = new java.util.LinkedList();
        private java.util.IdentityHashMap componentToIdMap = new java.util.IdentityHashMap(200);
        private java.util.IdentityHashMap serializedComponents = new java.util.IdentityHashMap(200);
        private int nextComponent = 0;
        private NamespaceMap namespaceMap = NamespaceMap.emptyMap();
        private bool inStartTag = false;

        /// <summary>
        /// The fixed fingerprint lets xml:base share one prebuilt name rather than being built as a
        /// no-namespace name.
        /// </summary>
        private static FingerprintedQName XML_BASE = new FingerprintedQName("xml", NamespaceConstant.XML, "base", 385);

        public SchemaModelSerializer(net.sf.saxon.Configuration config, Receiver outirh) {
            // The licence check runs before the cast to EnterpriseConfiguration, so an unlicensed
            // configuration fails here first.
            config.checkLicensedFeature(1, "schema processing", -1);
        
            this.config = (EnterpriseConfiguration)config;
            NamespaceReducer nr = new NamespaceReducer(outirh);
            // Events pass through the checksum filter before namespace reduction, so the checksum
            // covers every element and attribute written through the outputter.
            receiver = new CheckSumFilter(nr);
            cco = new ComplexContentOutputter(receiver);
        }

        /**
        * Serialize the schema to the output given in the constructor
        * @throws XPathException if serialization fails for any reason
        */

        public virtual void serialize()
        {
            cco.open();
            cco.startDocument(0);
            startElement("schema");

            // The generation timestamp is part of the checksummed content, so two exports of the
            // same schema differ in both attribute and checksum.
            emitAttribute("generatedAt", DateTimeValue.getCurrentDateTime(null).getStringValue());
            String xsdVersion = (String)config.getConfigurationProperty(Feature.XSD_VERSION);
            emitAttribute("xsdVersion", xsdVersion);
            // The configuration is cast again to ProfessionalConfiguration; the dmk attribute is
            // written only when that licence feature has a value.
            String dmk = ((ProfessionalConfiguration)config).getLicenseFeature("DMK");
            if (dmk != null) {
                emitAttribute("dmk", dmk);
            }

            // First pass only outputs the global components. Pending components are those referenced by the global components
            // or by local components, that need further serialization

            PreparedSchema sschema = config.getSuperSchema();
            Iterator iter = sschema.iterateTypes();
            while (iter.hasNext()) {
                SchemaType st = (SchemaType)iter.next();
                if (st is com.weldelia.ee.schema.sdoc.SimpleTypeDefinition) {
                    // A simple type from a schema document is replaced by its working type,
                    // because getId rejects an unresolved SimpleTypeDefinition.
                    st = ((com.weldelia.ee.schema.sdoc.SimpleTypeDefinition)st).getWorkingType();
                }
                // Types that are not serializable components, such as built-in types, are skipped
                // here and referenced by name through getTypeLink.
                if (st is SerializableSchemaComponent) {
                    serializeComponent((SerializableSchemaComponent)st);
                }
            }

            iter = sschema.iterateElementDeclarations();
            while (iter.hasNext()) {
                ElementDecl ed = (ElementDecl)iter.next();
                serializeComponent(ed);
            }

            iter = sschema.iterateAttributeDeclarations();
            while (iter.hasNext()) {
                AttributeDecl ad = (AttributeDecl)iter.next();
                serializeComponent(ad);
            }

            iter = sschema.iterateModelGroups();
            while (iter.hasNext()) {
                ModelGroupDefinition ed = (ModelGroupDefinition)iter.next();
                serializeComponent(ed);
            }

            iter = sschema.iterateAttributeGroups();
            while (iter.hasNext()) {
                AttributeGroupDecl ed = (AttributeGroupDecl)iter.next();
                serializeComponent(ed);
            }

            iter = sschema.iterateNotations();
            while (iter.hasNext()) {
                Notation ed = (Notation)iter.next();
                serializeComponent(ed);
            }

            // Now serialize the pending components, which are all local components

            while (!pendingComponents.isEmpty()) {
                // The head is removed only after serialization; components it appends go to the
                // tail and are handled later.
                SerializableSchemaComponent item = (SerializableSchemaComponent)pendingComponents.getFirst();
                serializeComponent(item);
                pendingComponents.removeFirst();
            }

            endElement();
            // The checksum is taken after the document element closes and written as a processing
            // instruction outside the filter's counted content, holding the sum in hex.
            if (receiver is net.sf.saxon.@event.CheckSumFilter) {
                int sum = ((net.sf.saxon.@event.CheckSumFilter)receiver).getChecksum();
                cco.processingInstruction("Σ", java.lang.Integer.toHexString(sum), net.sf.saxon.expr.parser.Loc.NONE, 0);
            }
            cco.endDocument();
            cco.close();
        }

        /**
         * Start an element
         * @param elementName local name of the element (in the SCM namespace)
         * @throws XPathException
         */
        public virtual void startElement(String elementName)
        {
            // Opening a child while the parent's start tag is still open first closes that tag, so
            // attributes are only allowed before the first child.
            if (inStartTag) {
                // An empty namespace binding is added to the open start tag before its content
                // starts.
                cco.@namespace("", "", 0);
                cco.startContent();
            }
            inStartTag = true;

            FingerprintedQName name = new FingerprintedQName("scm", "http://ns.weldelia.com/schema-component-model", elementName);
            cco.startElement(name, Untyped.getInstance(), net.sf.saxon.expr.parser.Loc.NONE, 0);
        }

        /**
         * End the current element
         * @throws XPathException
         */
        public virtual void endElement()
        {
            if (inStartTag) {
                cco.startContent();
                inStartTag = false;
            }
            // The end event goes through the same outputter used for starting elements.
            cco.endElement();
        }

        /**
         * Add namespace bindings for all the prefixes known to a given NamespaceResolver
         * @param resolver the NamespaceResolver to be used
         */

        public virtual void emitNamespaceContext(NamespaceResolver resolver)
        {
            Iterator iter = resolver.iteratePrefixes();
            while (iter.hasNext()) {
                String prefix = (String)iter.next();
                String uri = resolver.getURIForPrefix(prefix, false);
                namespaceMap = namespaceMap.put(prefix, uri);
                cco.@namespace(prefix, uri, 0);
            }
        }

        /**
         * Emit an attribute on the current element whose value is an XSD type
         * @param attributeName the name of the attribute to be written
         * @param value the value to be emitted
         * @throws XPathException
         */
        public virtual void emitAttribute(String attributeName, String value)
        {
            // Attributes are valid only between startElement and the first child or endElement;
            // otherwise this throws.
            if (!inStartTag) {
                throw new java.lang.IllegalStateException("Attribute emitted when not in start tag");
            }

            NodeName name;
            if (attributeName.Equals("xml:base")) {
                name = XML_BASE;
            } else {
                name = new NoNamespaceName(attributeName);
            }

            cco.attribute(name, BuiltInAtomicType.STRING, value, net.sf.saxon.expr.parser.Loc.NONE, 0);
        }

        /**
         * Get the identifier of a schema component within the schema as a whole
         * @param component the component whose identifier is required
         * @param forSelf true if this is the identifier of the component itself; false if it is a reference to another component.
         *                This doesn't really matter with the current implementation which exports all components globally.
         * @return a string that uniquely identifies the component within the schema
         */
        public virtual String getId(SchemaComponent component, bool forSelf)
        {
            // The component becomes pending only when first met as a reference; when it is first
            // met for itself, the caller is writing it now.
            bool self = forSelf ? true : false;
            if (component is com.weldelia.ee.schema.sdoc.SimpleTypeDefinition) {
                throw new java.lang.IllegalStateException("Unresolved SimpleTypeDefinition found");
            } else if (component is AttributeUse) {
                throw new java.lang.IllegalStateException("AttributeUse has no ID");
            } else if (component is SerializableSchemaComponent) {
                String id = (String)componentToIdMap.get(component);
                if (id != null) {
                    return id;
                } else {
                    // Ids are issued in first-seen order, e.g. C0, C1, C2; the same object,
                    // matched by identity, always gets the same id.
                    id = "C" + (nextComponent++);
                    componentToIdMap.put(component, id);
                    if (self==false) {
                        pendingComponents.add(component);
                    }
                    return id;
                }
            } else {
                throw new java.lang.UnsupportedOperationException(java.lang.Object.instancehelper_getClass(component).getName());
            }
        }

        /**
         * Get a link to the representation of a schema type within the schema as a whole.
         * This is done by name if the type is built-in, by id otherwise.
         * @param type the type whose details are required
         * @return a string that uniquely identifies the type within the schema
         */

        public virtual String getTypeLink(SchemaType type)
        {
            // Only user-defined types get component ids and may be queued; any other type is
            // linked as "#" plus its name.
            if( type is UserSimpleType || type is UserComplexType )
            {
                return getId( type, false );
            }
            return "#" + type.getName();
        }

        /**
         * Declare a namespace binding on the schema document element whose value
         * matches the standard namespace defined for the XSD version
         * @param prefix the prefix to be used in the declaration. For the default namespace, specify "".
         * @param uri the URI to be associated with the prefix (or to be used as the default namespace)
         * @throws XPathException if there is an error declaring the namespace
         */

        public virtual void declareNamespace(String prefix, String uri)
        {
            namespaceMap = namespaceMap.put(prefix, uri);
            cco.@namespace(prefix, uri, 0);
        }

        /**
         * Record that a component has been serialized
         * @param component the component that has been serialized
         */

        public virtual void setIsSerialized(SerializableSchemaComponent component)
        {
            // Marking a component serialized stops serializeComponent from writing it again when
            // it is later met as pending or global.
            serializedComponents.put(component, "");
        }

        private void serializeComponent(SerializableSchemaComponent component) {
            // Identity lookup, so a component met both as global and as pending is written once.
            if (serializedComponents.get(component) == null) {
                component.serialize(this);
                serializedComponents.put(component, "");
            }
        }

        /**
         * Emit the typed value of an element as a nested sequence of typed value instructions in XML form
         * @param value the value to be emitted
         * @throws XPathException
         */

        public virtual void emitTypedValue(AtomicSequence value) {
            Iterator iter = (value.iterator());
            while (iter.hasNext())
            {
                AtomicValue item = (AtomicValue)iter.next();
                startElement("item");
                // The primitive type, not the item's own type, is recorded, so derived atomic
                // values are written with their primitive type name.
                BuiltInAtomicType type = item.getPrimitiveType();
                emitAttribute("type", "#" + type.getName());
                emitAttribute("value", item.getStringValue());
                // QName-like values also carry their namespace URI, since the string value alone
                // does not keep it.
                if (item is QualifiedNameValue) {
                    emitAttribute("namespace", ((QualifiedNameValue)item).getNamespaceURI());
                }
                endElement();
            }
        }
    }
}
