/*
 * Holds the location of a schema component (system ID, line number, a node-path ID and the schema
 * document URI), its fixup and validation status, its configuration and its redefinition level. It
 * also gives empty default versions of the compile steps lookForCycles, fixup and elaborate, which
 * subclasses may override. makeXPathExpressionPropertyRecord wraps an XPath expression as a
 * one-argument function item. Calling that item with a property name goes through
 * ExpressionPropertyFunction to getExpressionProperty. That method can in turn return
 * NamespaceBindingFunction items, which answer through getNamespaceBindingProperty.
 */
using com.weldelia.config;
using net.sf.saxon.expr;
using net.sf.saxon.functions;
using net.sf.saxon.lib;
using net.sf.saxon.om;
using net.sf.saxon.trans;
using net.sf.saxon.type;
using net.sf.saxon.value;

namespace com.weldelia.ee.schema
{
    using System;
    using javax.xml.transform;
    using org.xml.sax;

    /// <summary> Internal abstract class to represent schema components at a low level of abstraction during
    /// schema processing.</summary>
    public abstract class SchemaStructure : java.lang.Object, SourceLocator, Locator, net.sf.saxon.s9api.Location
    {
        /// <summary>
        /// Returns whatever setConfiguration last stored, so it is null until that has been called.
        /// </summary>
        public virtual EnterpriseConfiguration getConfiguration()
        {
            return this.config;
        }

        private string systemId;
        private int lineNumber;
        /// <summary>
        /// Holds the node path that setLocator builds when the locator is a NodeInfo.
        /// hasSameLocation compares these paths when either side has a negative line number.
        /// </summary>
        private string generatedId;
        private string schemaDocumentURI;
        /// <summary>
        /// The fixup status and the validation status are tracked separately, and both start as
        /// UNVALIDATED.
        /// </summary>
        private SchemaComponent.ValidationStatus fixupStatus = SchemaComponent.ValidationStatus.UNVALIDATED;
        private SchemaComponent.ValidationStatus validationStatus = SchemaComponent.ValidationStatus.UNVALIDATED;
        private EnterpriseConfiguration config;
        private int redefinitionLevel = 0;

        public virtual String getSystemId()
        {
            return systemId;
        }

        public virtual int getLineNumber()
        {
            return lineNumber;
        }

        /// <summary>
        /// Column numbers are not tracked, so the column test in hasSameLocation compares -1 with
        /// -1 and only the line number matters.
        /// </summary>
        public virtual int getColumnNumber()
        {
            return -1;
        }

        public virtual String getPublicId()
        {
            return null;
        }

        /// <summary>
        /// Returns this object itself, so later setSystemId or setLineNumber calls change any
        /// location already saved from it.
        /// </summary>
        public virtual net.sf.saxon.s9api.Location saveLocation()
        {
            return this;
        }

        public virtual void setLocator(SourceLocator locator)
        {
            // A null locator leaves every field as it was. A locator that is not a NodeInfo
            // updates only the system ID and the line number, and keeps any earlier generatedId.
            if (locator != null)
            {
                systemId = locator.getSystemId();
                lineNumber = locator.getLineNumber();
                if (locator is NodeInfo)
                {
                    generatedId = net.sf.saxon.tree.util.Navigator.getPath((NodeInfo)locator);
                }
            }
        }

        public virtual void setSystemId(String systemId)
        {
            this.systemId = systemId;
        }

        public virtual void setLineNumber(int lineNumber)
        {
            this.lineNumber = lineNumber;
        }

        public virtual void setSchemaDocumentURI(String uri)
        {
            this.schemaDocumentURI = uri;
        }

        public virtual String getSchemaDocumentURI()
        {
            return schemaDocumentURI;
        }

        public virtual void setGeneratedId(String generatedId)
        {
            this.generatedId = generatedId;
        }

        public virtual String getGeneratedId()
        {
            return generatedId;
        }

        public virtual  SchemaComponent.ValidationStatus getValidationStatus()
        {
            return validationStatus;
        }

        public virtual bool isValidationNeeded()
        {
            // Only UNVALIDATED counts as needing validation; every other status returns false.
            return validationStatus == SchemaComponent.ValidationStatus.UNVALIDATED;
        }

        public virtual void setValidationStatus(SchemaComponent.ValidationStatus status)
        {
            this.validationStatus = status;
        }

        public virtual SchemaComponent.ValidationStatus getFixupStatus()
        {
            return fixupStatus;
        }

        public virtual void setFixupStatus(SchemaComponent.ValidationStatus status)
        {
            this.fixupStatus = status;
        }

        /// <summary>
        /// Set the Configuration in which this SchemaStructure is to be held
        /// </summary>
        /// <param name="config">the Configuration</param>
        public virtual void setConfiguration(EnterpriseConfiguration config)
        {
            this.config = config;
        }

        public virtual void setRedefinitionLevel(int level)
        {
            this.redefinitionLevel = level;
        }

        public virtual int getRedefinitionLevel()
        {
            return redefinitionLevel;
        }

        /// <summary>
        /// Build a stack of dependencies while checking for cycles
        /// </summary>
        /// <param name="references">a stack recording the objects currently being visited</param>
        /// <exception cref="net.sf.saxon.type.SchemaException">if a cycle is found</exception>
        public virtual void lookForCycles(java.util.Stack references, SchemaCompiler compiler)
        {
        }

        /// <summary>
        /// Resolve all references to other components within the scope of the containing top-level component
        /// </summary>
        /// <exception cref="net.sf.saxon.type.SchemaException">if any problems are found, such as missing components</exception>
        public virtual bool fixup(SchemaCompiler compiler)
        {
            // The default has nothing to resolve and reports success; components with references
            // override it.
            return true;
        }


        /// <summary>
        /// Build an elaborated version of the object. For objects that can be referenced before they are declared,
        /// this must be done after all fixups are complete. </summary>
        /// <param name="compiler">the SchemaCompiler, used to access the schema object model</param>
        /// <exception cref="net.sf.saxon.type.SchemaException">if schema validity errors are found</exception>
        public virtual void elaborate(SchemaCompiler compiler)
        {
        }

        /// <summary>
        /// Create a function record describing an XPath expression
        /// </summary>
        /// <param name="conditionText">the XPath expression text</param>
        /// <param name="nsResolver">the static namespace resolver</param>
        /// <param name="baseURI">the static base URI</param>
        /// <returns>the constructed FunctionItem record</returns>
        protected internal static Function makeXPathExpressionPropertyRecord(String conditionText,
                                                  NamespaceResolver nsResolver,
                                                  String baseURI)
        {
            // The closure keeps the resolver, base URI and expression text as they are at
            // creation. The arity of 1 is for the single property-name argument that
            // getExpressionProperty reads.
            Callable fn = new ExpressionPropertyFunction(nsResolver, baseURI, conditionText);

                return new CallableFunction(1, fn, SchemaComponent.COMPONENT_FUNCTION_TYPE);
        }

        public virtual bool hasSameLocation(SchemaStructure other)
        {
            // Components from different documents never match, whatever their line numbers.
            if (!UserDefinedType.isSameURI(getSystemId(), other.getSystemId())) {
                return false;
            }
            if (getLineNumber() >= 0 && other.getLineNumber() >= 0) {
                return (getLineNumber() == other.getLineNumber() && getColumnNumber() == other.getColumnNumber());
            } else {
                return generatedId != null && other.generatedId != null && generatedId.Equals(other.generatedId);
            }
        }

        private static Sequence getExpressionProperty(NamespaceResolver namespaceResolver, string baseURI, string conditionText, XPathContext context, Sequence[] arguments)
        {
            // The first item of the first argument names the property to return.
            string propertyName = arguments[0].head().getStringValue();
            switch (propertyName)
            {
                case "namespace bindings":
                {
                    // Builds one function item per prefix the resolver reports, so the result has
                    // as many items as there are prefixes. Each item looks up its own prefix
                    // later, on call.
                    java.util.ArrayList list = new java.util.ArrayList();
                    java.util.Iterator iterator = namespaceResolver.iteratePrefixes();
                    while (iterator.hasNext())
                    {
                        string prefix = (string)iterator.next();
                        Callable fn = new NamespaceBindingFunction(prefix, namespaceResolver);
                        CallableFunction function = new CallableFunction(1, fn, SchemaComponent.COMPONENT_FUNCTION_TYPE);
                        list.add(function);
                    }
                    return SequenceExtent.makeSequenceExtent(list);
                }
                case "default namespace":
                    // Passing true lets the resolver return the default namespace for the empty
                    // prefix.
                    string defaultNamespace = namespaceResolver.getURIForPrefix("", true);
                    return new AnyURIValue(defaultNamespace);

                case "base URI":
                    return new AnyURIValue(baseURI);

                case "expression":
                    return new StringValue(conditionText);

                // An unknown property name returns an empty sequence rather than raising an error.
                default:
                    return EmptySequence.getInstance();
            }
        }

        private static Sequence getNamespaceBindingProperty(string prefix, NamespaceResolver namespaceResolver, XPathContext context, Sequence[] arguments)
        {
            // Reads the property name the same way as getExpressionProperty. Only "prefix" and
            // "namespace" give a value.
            string propertyName = arguments[0].head().getStringValue();
            switch (propertyName)
            {
                case "prefix":
                    return new StringValue(prefix);

                case "namespace":
                {
                    // Unlike "default namespace", this lookup passes false, so the empty prefix is
                    // not resolved to the default namespace here.
                    string uRIForPrefix = namespaceResolver.getURIForPrefix(prefix, false);
                    return new AnyURIValue(uRIForPrefix);
                }

                default:
                    return EmptySequence.getInstance();
            }
        }

        public SchemaStructure()
        {
            // These assignments repeat the field initializers, so a new structure starts
            // unvalidated, unfixed and at level 0.
            fixupStatus = SchemaComponent.ValidationStatus.UNVALIDATED;
            validationStatus = SchemaComponent.ValidationStatus.UNVALIDATED;
            redefinitionLevel = 0;
        }

        /// <summary>
        /// Ties one expression's resolver, base URI and text to getExpressionProperty. Its call
        /// method passes the context and arguments through, and the callee does not use the
        /// context.
        /// </summary>
        private sealed class ExpressionPropertyFunction : Callable
        {
            internal ExpressionPropertyFunction(NamespaceResolver namespaceResolver, string baseURI, string conditionText)
            {
                this.namespaceResolver = namespaceResolver;
                this.baseURI = baseURI;
                this.conditionText = conditionText;
            }

            public Sequence call(XPathContext context, Sequence[] arguments)
            {
                return getExpressionProperty(namespaceResolver, baseURI, conditionText, context, arguments);
            }

            private readonly NamespaceResolver namespaceResolver;
            private readonly string baseURI;
            private readonly string conditionText;
        }

        /// <summary>
        /// Ties one prefix to its resolver, so each item in a "namespace bindings" result answers
        /// "prefix" and "namespace" for its own binding.
        /// </summary>
        private sealed class NamespaceBindingFunction : Callable
        {
            internal NamespaceBindingFunction(string prefix, NamespaceResolver namespaceResolver)
            {
                this.prefix = prefix;
                this.namespaceResolver = namespaceResolver;
            }

            public Sequence call(XPathContext context, Sequence[] arguments)
            {
                return getNamespaceBindingProperty(prefix, namespaceResolver, context, arguments);
            }

            private readonly string prefix;
            private readonly NamespaceResolver namespaceResolver;
        }
    }
}
