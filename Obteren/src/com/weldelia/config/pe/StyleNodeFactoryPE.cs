/*
 * Builds the element nodes of a stylesheet tree and, when the xsltExtensions feature is on, turns
 * elements in namespaces with a registered extension factory into instances of the class that
 * factory names. Elements in the XSLT namespace, children of a DataElement, and every element when
 * extensions are off all go to the base factory. A saxon-namespace element that is not top-level
 * and not declared as an extension namespace is rebuilt as a literal result element, and a warning
 * is reported. isElementAvailable performs the same lookup without building a tree node.
 */
using System;
using IKVM.Attributes;
using com.weldelia.xsltextn;
using ikvm.@internal;
using net.sf.saxon.expr.accum;
using net.sf.saxon.om;
using net.sf.saxon.style;
using net.sf.saxon.tree.linked;
using net.sf.saxon.trans;
using net.sf.saxon.type;
using java = global::java;
namespace com.weldelia.config.pe
{
  [Implements(new string[] {"net.sf.saxon.tree.linked.NodeFactory"})]
  public class StyleNodeFactoryPE : StyleNodeFactory, NodeFactory
  {
    // Read once from the configuration at construction, so later changes to the feature do not
    // affect this factory.
    protected internal bool allowExtensions;
    private static CallerID callerId;

    public StyleNodeFactoryPE(net.sf.saxon.Configuration config, Compilation compilation)
      : base(config, compilation)
    {
      this.allowExtensions = config.getBooleanProperty(net.sf.saxon.lib.Feature.xsltExtensions);
    }

    public override ElementImpl makeElementNode(NodeInfo parent, NodeName elementName, SchemaType elementType, bool isNilled, AttributeMap attlist, NamespaceMap namespaces, net.sf.saxon.@event.PipelineConfiguration pipe, net.sf.saxon.s9api.Location location, int sequence)
    {
      // Captured up front because the saxon-namespace check below treats top-level elements
      // differently.
      bool isTopLevel = parent is XSLModuleRoot;
      if (elementName.hasURI("http://www.w3.org/1999/XSL/Transform") || !this.allowExtensions || parent is DataElement)
        return base.makeElementNode(parent, elementName, elementType, isNilled, attlist, namespaces, pipe, location, sequence);

      java.lang.Class extensionClass = null;
      string uri = elementName.getURI();
      // The cast requires a ProfessionalConfiguration; a namespace with no factory, or a local
      // name the factory does not map, leaves extensionClass null.
      ExtensionElementFactory extensionElementFactory = ((ProfessionalConfiguration) this.config).getExtensionElementFactory(uri);
      if (extensionElementFactory != null)
        extensionClass = extensionElementFactory.getExtensionClass(elementName.getLocalPart());

      if (extensionClass == null)
      {
        ElementImpl element = base.makeElementNode(parent, elementName, elementType, isNilled, attlist, namespaces, pipe, location, sequence);
        // Non-extension elements built by the base factory still need the current compilation
        // attached when they are style elements.
        if (element is StyleElement)
          ((StyleElement) element).setCompilation(this.getCompilation());
        return element;
      }

      string systemId = location.getSystemId();
      int lineNumber = location.getLineNumber();
      int columnNumber = location.getColumnNumber();
      string localName = elementName.getLocalPart();
      java.lang.Class actualClass = extensionClass;
      StyleElement styleElement;
      if (this.allowExtensions)
      {
        try
        {
          // Instantiation failures are rethrown as IllegalStateException, so an unusable
          // registered class stops stylesheet construction.
          styleElement = (StyleElement) extensionClass.newInstance(StyleNodeFactoryPE.GetCallerId());
          styleElement.setCompilation(this.getCompilation());
        }
        catch (java.lang.InstantiationException ex)
        {
          throw new java.lang.IllegalStateException(ex);
        }
        catch (java.lang.IllegalAccessException ex)
        {
          throw new java.lang.IllegalStateException(ex);
        }
      }
      else
      {
        styleElement = new AbsentExtensionElement();
        XmlProcessingIncident processingIncident = new XmlProcessingIncident("Extension instructions are disabled");
        ((AbsentExtensionElement) styleElement).setValidationError(processingIncident, StyleElement.OnFailure.REPORT_STATIC);
        actualClass = ClassLiteral<AbsentExtensionElement>.Value;
      }

      styleElement.setNamespaceMap(namespaces);
      styleElement.initialise(elementName, elementType, attlist, parent, sequence);
      styleElement.setLocation(systemId, lineNumber, columnNumber);
      styleElement.processStandardAttributes("http://www.w3.org/1999/XSL/Transform");
      // Checked only after the standard attributes are processed, so the element's own
      // extension-element-prefixes are in force; for example, a nested saxon:x element without
      // that declaration gets warning SXWN9008 and is rebuilt as a LiteralResultElement.
      if (uri.Equals("http://saxon.sf.net/") && !isTopLevel && !styleElement.isExtensionNamespace("http://saxon.sf.net/"))
      {
        XmlProcessingIncident warning = new XmlProcessingIncident(new java.lang.StringBuilder().append("saxon:").append(localName).append(" is not being treated as an extension instruction because the namespace  http://saxon.sf.net/ has not been declared in extension-element-prefixes").toString(), "SXWN9008", (net.sf.saxon.s9api.Location) styleElement).asWarning();
        pipe.getErrorReporter().report(warning);
        actualClass = ClassLiteral<LiteralResultElement>.Value;
      }

      StyleElement result;
      // When no rebuild was chosen, the configured element is returned as it is; otherwise a fresh
      // instance of actualClass is created and substituteFor is given the already-initialised
      // element.
      if (actualClass == java.lang.Object.instancehelper_getClass(styleElement))
      {
        result = styleElement;
      }
      else
      {
        try
        {
          result = (StyleElement) actualClass.newInstance(StyleNodeFactoryPE.GetCallerId());
        }
        catch (java.lang.InstantiationException ex)
        {
          // Failures here are reported as TransformerFactoryConfigurationError naming the class,
          // unlike the IllegalStateException used for the first instantiation.
          throw new javax.xml.transform.TransformerFactoryConfigurationError(ex, new java.lang.StringBuilder().append("Failed to create instance of ").append(actualClass.getName()).toString());
        }
        catch (java.lang.IllegalAccessException ex)
        {
          throw new javax.xml.transform.TransformerFactoryConfigurationError(ex, new java.lang.StringBuilder().append("Failed to access class ").append(actualClass.getName()).toString());
        }
        result.substituteFor(styleElement);
      }
      return result;
    }

    public override bool isElementAvailable(string uri, string localName, bool instructionsOnly)
    {
      // Standard elements are checked first; extension lookups follow only when the feature is
      // enabled and the namespace has a factory.
      if (base.isElementAvailable(uri, localName, instructionsOnly))
        return true;
      if (!this.allowExtensions)
        return false;
      ExtensionElementFactory extensionElementFactory = ((ProfessionalConfiguration) this.config).getExtensionElementFactory(uri);
      if (extensionElementFactory == null)
        return false;
      try
      {
        java.lang.Class extensionClass = extensionElementFactory.getExtensionClass(localName);
        // A throwaway instance is created only to ask whether it is an instruction; any Java
        // exception from lookup or instantiation means not available.
        StyleElement styleElement = (StyleElement) extensionClass.newInstance(StyleNodeFactoryPE.GetCallerId());
        return !instructionsOnly || styleElement.isInstruction();
      }
      catch (System.Exception ex) when (ikvm.runtime.Util.mapException(ex) is java.lang.Exception)
      {
        return false;
      }
    }

    public override AccumulatorRegistry makeAccumulatorManager()
    {
      return new AccumulatorRegistry();
    }

    // Created lazily on the first call, then reused for every reflective newInstance call in this
    // class.
    internal static CallerID GetCallerId()
    {
      if (StyleNodeFactoryPE.callerId == null)
        StyleNodeFactoryPE.callerId = new CallerIdImpl();
      return StyleNodeFactoryPE.callerId;
    }

    private sealed class CallerIdImpl : CallerID
    {
      internal CallerIdImpl()
      {
      }
    }
  }
}
