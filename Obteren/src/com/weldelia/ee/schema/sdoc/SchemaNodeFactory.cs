/*
 * Builds the linked-tree nodes of a schema document while it is parsed, picking a SchemaElement
 * subclass for each element from its name-pool fingerprint and, in one case, its parent's
 * fingerprint. A LinkedTreeBuilder calls makeElementNode and makeTextNode as parse events arrive.
 * Each element node gets a reference back to this factory, so the same instance later serves
 * registerId, getSchemaCompiler and getPipelineConfiguration for that node. The id table lives in
 * the factory, so id uniqueness is checked across the elements built by one factory instance.
 */
namespace com.weldelia.ee.schema.sdoc {
	using global::System;
	using global::System.Collections.Generic;
	using global::System.Text;
	using global::com.weldelia.ee.schema;
	using global::com.weldelia.ee.schema.fsa;
	using global::net.sf.saxon.expr;
	using global::net.sf.saxon.expr.sort;
	using global::net.sf.saxon.om;
	using global::net.sf.saxon.pattern;
	using global::net.sf.saxon.type;
	using global::net.sf.saxon.value;
	using global::net.sf.saxon.tree;
	using global::net.sf.saxon.tree.linked;
	using global::net.sf.saxon.tree.iter;
	using global::net.sf.saxon.tree.util;
	using global::net.sf.saxon.tree.wrapper;
	using global::net.sf.saxon.functions;
	using global::net.sf.saxon.style;
	using global::java.util;
	
	public class SchemaNodeFactory : global::net.sf.saxon.tree.linked.NodeFactory
	{
	
		private net.sf.saxon.@event.PipelineConfiguration pipe;
		// details of the pipeline configuration
	
		private SchemaCompiler compiler;
	
		private com.weldelia.config.EnterpriseConfiguration config;
	
		/// <summary>
		/// Maps each id accepted by registerId to the element that claimed it first; 32 is only an
		/// initial capacity hint.
		/// </summary>
		private java.util.HashMap idTable = new java.util.HashMap(32);
	
		/// <summary>
		/// Handed unchanged to the XSDSchema node when one is created, through setReferrer.
		/// </summary>
		private SchemaElement referrer;

		public net.sf.saxon.@event.PipelineConfiguration getPipelineConfiguration() {
			return pipe;
		}

		/// <summary>
		/// Reports problems by returning the exception rather than throwing it, and null means the
		/// id was stored. An id that is not a valid NCName is rejected before the lookup, so the
		/// table never holds one. If "a1" is registered and then "a1" comes again, the second call
		/// gets the non-unique error and the table still maps "a1" to the first element.
		/// </summary>
		public net.sf.saxon.type.SchemaException registerId(string id, com.weldelia.ee.schema.sdoc.SchemaElement element) {
			if (!net.sf.saxon.om.NameChecker.isValidNCName(id)) {
				return new net.sf.saxon.type.SchemaException("Invalid id value " + net.sf.saxon.trans.Err.wrap(id));
			}
			com.weldelia.ee.schema.sdoc.SchemaElement other = (com.weldelia.ee.schema.sdoc.SchemaElement) idTable.get(id);
			if (other != null) {
				return new net.sf.saxon.type.SchemaException("Non-unique id value " + net.sf.saxon.trans.Err.wrap(id));
			} else {
                idTable.put(id, element);
				return null;
			}
		}

		public SchemaNodeFactory(SchemaCompiler compiler, net.sf.saxon.@event.PipelineConfiguration pipe, SchemaElement referrer) {
			this.compiler = compiler;
			this.pipe = pipe;
			// The constructor needs the pipeline's configuration to be an EnterpriseConfiguration,
			// because the cast fails on any other type.
			this.config = (com.weldelia.config.EnterpriseConfiguration)pipe.getConfiguration();
			this.referrer = referrer;
		}

		/// <summary>
		/// Returns a new, not yet initialised element for a fingerprint; several codes share one
		/// class: XSDCompositor three, XSDIdentityConstraint three, XSDAssert two, XSDFacet many.
		/// An unmatched fingerprint gives UnknownElement, so the result is never null. parentName
		/// only matters for 616.
		/// </summary>
		private SchemaElement makeXSDElement(int nodeName, int parentName) {
			switch (nodeName) {
			case 576:
				return new XSDCompositor();
			case 577:
				return new XSDAlternative();
			case 578:
				return new XSDAnnotation();
			case 579:
				return new XSDAny();
			case 580:
				return new XSDAnyAttribute();
			case 582:
				return new XSDAssert();
			case 583:
				return new XSDAssert();
			case 584:
				return new XSDAttribute();
			case 585:
				return new XSDAttributeGroup();
			case 586:
				return new XSDCompositor();
			case 587:
				return new XSDComplexContent();
			case 588:
				return new XSDComplexType();
			case 589:
				return new XSDDefaultOpenContent();
			case 591:
				return new XSDElement();
			case 593:
				return new XSDExtension();
			case 596:
				return new XSDGroup();
			case 597:
				return new XSDImport();
			case 598:
				return new XSDInclude();
			case 599:
				return new XSDIdentityConstraint();
			case 600:
				return new XSDIdentityConstraint();
			case 602:
				return new XSDList();
			case 611:
				return new XSDNotation();
			case 612:
				return new XSDOpenContent();
			case 613:
				return new XSDOverride();
			case 615:
				return new XSDRedefine();
			case 616:
				// The parent's fingerprint chooses the class: 621, the code this switch maps to
				// XSDSimpleType, gives XSDSimpleTypeRestriction; 620, mapped to XSDSimpleContent,
				// gives XSDSimpleContentRestriction; any other parent gives
				// XSDComplexContentRestriction.
				if (parentName == 621) {
				  return new XSDSimpleTypeRestriction();
				} else if (parentName == 620) {
				  return new XSDSimpleContentRestriction();
				} else {
				  return new XSDComplexContentRestriction();
				}
			case 617:
				// The schema node is the only one that gets the compiler and referrer at creation;
				// other nodes reach the compiler through the factory attached in makeElementNode.
				XSDSchema result = new XSDSchema();
				// avoid NPEs later on by defaulting the schema to the unnamed namespace
				SingleNamespaceSchema schema = new SingleNamespaceSchema(config, "");
				result.setSchema(schema);
				result.setSchemaCompiler(compiler);
				result.setReferrer(referrer);
				return result;
			case 619:
				return new XSDCompositor();
			case 620:
				return new XSDSimpleContent();
			case 621:
				return new XSDSimpleType();
			case 625:
				return new XSDIdentityConstraint();
			case 624:
				return new XSDUnion();
			case 581:
			case 590:
				return new XSDDocumentation();
			case 594:
			case 618:
				return new XSDFieldOrSelector();
			case 278:
			case 279:
			case 531:
			case 592:
			case 595:
			case 601:
			case 603:
			case 604:
			case 605:
			case 606:
			case 607:
			case 608:
			case 609:
			case 610:
			case 614:
			case 622:
			case 623:
			case 626:
				return new XSDFacet();
			case 277:
				return new SaxonPreprocess();
			case 276:
				return new SaxonParam();
			default:
				return new UnknownElement();
			}
		}

		public SchemaCompiler getSchemaCompiler() {
			return compiler;
		}

		/// <summary>
		/// Turns one start-element event into a SchemaElement: it resolves the fingerprint through
		/// the configuration's name pool, lets makeXSDElement choose the class, then attaches the
		/// factory, namespaces, attributes, parent and location.
		/// </summary>
		public net.sf.saxon.tree.linked.ElementImpl makeElementNode(
			net.sf.saxon.om.NodeInfo parent, net.sf.saxon.om.NodeName elemName, net.sf.saxon.type.SchemaType elemType, bool isNilled,
			net.sf.saxon.om.AttributeMap attlist, net.sf.saxon.om.NamespaceMap namespaces, net.sf.saxon.@event.PipelineConfiguration pipe,
			net.sf.saxon.s9api.Location locationId, int sequence)
		{

			String systemId = locationId.getSystemId();
			int lineNumber = locationId.getLineNumber();
			int columnNumber = locationId.getColumnNumber();

			int nodeName = elemName.obtainFingerprint(pipe.getConfiguration().getNamePool());
			SchemaElement node = makeXSDElement(nodeName, parent.getFingerprint());

			if (node is XSDSchema) {
				// The licensed-feature check runs only when an XSDSchema node is created, not for
				// other elements.
				config.checkLicensedFeature(1, "schema processing", -1);
			}
			// The factory and namespace map are attached before initialise receives the name,
			// attributes and parent, so both are already set while it runs.
			node.setSchemaNodeFactory(this);
			node.setNamespaceMap(namespaces);
			node.initialise(elemName, elemType, attlist, parent, sequence);
			node.setLocation(systemId, lineNumber, columnNumber);

			return node;


		}

        /// <summary>
        /// Text content becomes a plain TextImpl, not a schema element; the parent argument is not
        /// used here.
        /// </summary>
        public net.sf.saxon.tree.linked.TextImpl makeTextNode(net.sf.saxon.om.NodeInfo parent, java.lang.CharSequence content)
        {
            return new TextImpl(content.toString());
        }
    } // SchemaNodeFactory
} // namespace com.weldelia.ee.schema.sdoc
