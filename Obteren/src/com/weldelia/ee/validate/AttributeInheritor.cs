/*
 * Forwards every element event unchanged while keeping one stack entry per open element for its
 * name, its namespace map and the attributes reported to it as inheritable.
 * createSkeletonElementNode uses the top entries to build a standalone untyped copy of the current
 * element in a small TinyTree. That copy carries the element's own attributes plus inherited ones
 * that it does not override.
 */
using com.weldelia.ee.schema;
using net.sf.saxon.expr.parser;
using net.sf.saxon.@event;
using net.sf.saxon.om;
using net.sf.saxon.tree.tiny;
using net.sf.saxon.type;
using net.sf.saxon.value;
using IKVM.Attributes;
using ikvm.@internal;
using java.util;
using com.weldelia.ee.validate;


namespace com.weldelia.ee.validate
{
	public class AttributeInheritor : ProxyReceiver
	{
		[LineNumberTable(new byte[] { 159, 178, 233, 53, 107, 107, 107, 231, 73 })]
		public AttributeInheritor(Receiver next) : base(next)
		{
			this.inheritedAttributeStack = new Stack();
			this.elementNameStack = new Stack();
			this.namespaceMapStack = new Stack();
			this.empty = true;
		}

		[Throws(new string[]
		{
			"net.sf.saxon.trans.XPathException"
		})]
		[LineNumberTable(new byte[]
		{
			71,
			107,
			108,
			113,
			108,
			110,
			103,
			134,
			103,
			104,
			168,
			125,
			48,
			165,
			102,
			140
		})]
		internal virtual NodeInfo createSkeletonElementNode()
		{
			// The node is built lazily and cached until the next startElement, so repeated calls
			// for one element return the same node. It reads the top of the name and namespace
			// stacks and the last start tag's attributes, so it is meant to be called before any
			// child start tag arrives.
			if (this.elementNode == null)
			{
				int num = this.bufferedAttributes.size();
				TinyBuilder.Initialization();
				TinyBuilder tinyBuilder = new TinyBuilder(this.getPipelineConfiguration());
				tinyBuilder.setSystemId(this.systemId);
				Statistics statistics = new Statistics(2, num + 2, 20, 16);
				tinyBuilder.setStatistics(statistics);
				tinyBuilder.open();
				AttributeMap attributes = this.bufferedAttributes;
				if (this.hasInheritedAttributes())
				{
					attributes = this.gatherInheritedAttributes(attributes);
				}
				// The element is annotated Untyped and closed at once, so the tree holds a single
				// empty element with no children.
				tinyBuilder.startElement((NodeName)this.elementNameStack.peek(), Untyped.getInstance(), attributes, (NamespaceMap)this.namespaceMapStack.peek(), net.sf.saxon.expr.parser.Loc.NONE, 0);
				tinyBuilder.endElement();
				this.elementNode = tinyBuilder.getCurrentRoot();
			}
			return this.elementNode;
		}

		[LineNumberTable(new byte[]
		{
			23,
			113,
			118,
			109,
			103
		})]
		public virtual void notifyInheritableAttribute(NodeName nameCode, string value, net.sf.saxon.s9api.Location location, int properties)
		{
			// Pop, put and push replace the innermost open element's map, because put yields a map
			// that must be pushed back in place of the popped one.
			AttributeMap attributeMap = (AttributeMap)this.inheritedAttributeStack.pop();
			attributeMap = attributeMap.put(new AttributeInfo(nameCode, BuiltInAtomicType.STRING, value, location, properties));
			this.inheritedAttributeStack.push(attributeMap);
			this.empty = false;
		}

		public virtual bool hasInheritedAttributes()
		{
			return !this.empty;
		}

		[LineNumberTable(new byte[]
		{
			38,
			117,
			114,
			123,
			104,
			106,
			104,
			120,
			138,
			226,
			55,
			233,
			75
		})]
		public virtual AttributeMap gatherInheritedAttributes(AttributeMap initialAtts)
		{
			// Walks from the innermost map, which belongs to the current element, out to the
			// outermost, adding a name only if it is absent. The element's own attributes
			// therefore win, then the nearest ancestor's. For example, own {a=1}, inner {a=2,b=3}
			// and outer {b=4,c=5} give {a=1,b=3,c=5}, all typed xs:string.
			for (int i = this.inheritedAttributeStack.size() - 1; i >= 0; i--)
			{
				AttributeMap attributeMap = (AttributeMap)this.inheritedAttributeStack.@get(i);
				Iterator enumerator = attributeMap.iterator();
				while (enumerator.hasNext())
				{
					AttributeInfo attributeInfo = (AttributeInfo)enumerator.next();
					NodeName nodeName = attributeInfo.getNodeName();
					if (initialAtts.@get(nodeName) == null)
					{
						AttributeInfo attributeInfo2 = new AttributeInfo(nodeName, BuiltInAtomicType.STRING, attributeInfo.getValue(), attributeInfo.getLocation(), attributeInfo.getProperties());
						initialAtts = initialAtts.put(attributeInfo2);
					}
				}
			}
			return initialAtts;
		}

		[Throws(new string[]
		{
			"net.sf.saxon.trans.XPathException"
		})]
		[LineNumberTable(new byte[]
		{
			159,
			188,
			103,
			113,
			109,
			110,
			103,
			113
		})]
		public override void startElement(NodeName elemName, SchemaType type, AttributeMap attributes, NamespaceMap namespaces, net.sf.saxon.s9api.Location location, int properties)
		{
			this.bufferedAttributes = attributes;
			// Each start tag pushes one entry on all three stacks and endElement pops one from
			// each, keeping them at element depth.
			this.inheritedAttributeStack.push(EmptyAttributeMap.getInstance());
			this.elementNameStack.push(elemName);
			this.namespaceMapStack.push(namespaces);
			// Clears the cached skeleton so the next request builds one for this element.
			this.elementNode = null;
			base.startElement(elemName, type, attributes, namespaces, location, properties);
		}

		[Throws(new string[]
		{
			"net.sf.saxon.trans.XPathException"
		})]
		[LineNumberTable(new byte[]
		{
			9,
			108,
			108,
			108,
			104
		})]
		public override void endElement()
		{
			this.inheritedAttributeStack.pop();
			this.elementNameStack.pop();
			this.namespaceMapStack.pop();
			base.endElement();
		}

		private AttributeMap bufferedAttributes;

		[Signature("Ljava/util/Stack<Lnet/sf/saxon/om/AttributeMap;>;")]
		private Stack inheritedAttributeStack;

		[Signature("Ljava/util/Stack<Lnet/sf/saxon/om/NodeName;>;")]
		private Stack elementNameStack;

		[Signature("Ljava/util/Stack<Lnet/sf/saxon/om/NamespaceMap;>;")]
		private Stack namespaceMapStack;

		/// <summary>
		/// Starts true and is cleared by the first inheritable-attribute notification;
		/// hasInheritedAttributes reports its negation.
		/// </summary>
		private bool empty;

		private NodeInfo elementNode;
	}
}
