/*
 * Forwards validated, type-annotated events like any ContentHandlerProxy, while keeping the type
 * and attributes of the element most recently started. TypeInfoProviderImpl reads those fields
 * live from its outer handler. Its answers therefore describe the latest startElement, not the
 * element that was current when the provider was made.
 */
using com.weldelia.config;
using com.weldelia.ee.jaxp;
using IKVM.Attributes;
using java.lang;
using javax.xml.validation;
using net.sf.saxon.dom;
using net.sf.saxon.expr.parser;
using net.sf.saxon.@event;
using net.sf.saxon.om;
using net.sf.saxon.s9api;
using net.sf.saxon.trans;
using net.sf.saxon.type;
using org.w3c.dom;

namespace com.weldelia.ee.jaxp
{
	/// <summary>A ContentHandlerProxy that records the type annotation and the attributes of the most
	/// recently started element, so that they can be reported through a TypeInfoProvider.
	/// </summary>
	public class TypedContentHandler : ContentHandlerProxy
	{
		/// <summary>
		/// Null until the first startElement, or when an element arrives with a null type;
		/// getElementTypeInfo then reports AnyType.
		/// </summary>
		private SchemaType pendingElementTypeCode;

		/// <summary>
		/// Null until the first startElement, so the attribute queries below depend on one having
		/// happened.
		/// </summary>
		private AttributeMap pendingAttributes;
	
		[LineNumberTable(new byte[]
		{
			159, 167, 104, 103
		})]
		public TypedContentHandler()
		{

			pendingElementTypeCode = null;
			pendingAttributes = null;
		}
	
		[LineNumberTable(new byte[]
		{
			35, 106, 137, 110, 100, 104,
			111, 110, 104
		})]
		public virtual TypeInfoProvider getTypeInfoProvider()
		{
			// Each call creates a new provider, but all of them read the same fields of this
			// handler.
			return new TypeInfoProviderImpl(this);
		}

		public override bool usesTypeAnnotations()
		{
			// Declares that this handler consumes type annotations, which startElement records.
			return true;
		}
	
		[LineNumberTable(new byte[]
		{
			7, 103, 103, 113
		})]
		[Throws(new string[]
		{
			"net.sf.saxon.trans.XPathException"
		})]
		public override void startElement(NodeName elemName, SchemaType type, AttributeMap attributes, NamespaceMap namespaces, Location location, int properties)
		{
			pendingElementTypeCode = type;
			pendingAttributes = attributes;
			// The fields are set before the event is forwarded, so they already hold this
			// element's data while downstream handlers process it.
			base.startElement(elemName, type, attributes, namespaces, location, properties);
		}

		public class TypeInfoProviderImpl : TypeInfoProvider
		{
			internal TypedContentHandler outer;

			[LineNumberTable(new byte[]
			{
				67, 99, 232, 133, 71
			})]
			public TypeInfoProviderImpl(TypedContentHandler outer)
			{
				this.outer = outer;
			}
		
			[LineNumberTable(new byte[]
			{
				31, 109, 152
			})]
			public override TypeInfo getElementTypeInfo()
			{
				if (outer.pendingElementTypeCode == null)
				{
					return new TypeInfoImpl(outer.getConfiguration(), AnyType.getInstance());
				}
				return new TypeInfoImpl(outer.getConfiguration(), outer.pendingElementTypeCode);
			}
		
			[LineNumberTable(new byte[]
			{
				59, 119, 159, 6, 119
			})]
			public override TypeInfo getAttributeTypeInfo(int index)
			{
				// Example: with two attributes, index 2 throws IndexOutOfBoundsException with the
				// message "2".
				if (index < 0 || index >= outer.pendingAttributes.size())
				{
					string message = string.Empty + index;
					throw new java.lang.IndexOutOfBoundsException(message);
				}
				SimpleType schemaType = outer.pendingAttributes.itemAt(index).getType();
				return new TypeInfoImpl(outer.getConfiguration(), schemaType);
			}
		
			[LineNumberTable(new byte[]
			{
				127, 110, 185
			})]
			public override bool isIdAttribute(int index)
			{
				// Reads the ID flag of the attribute at that index among the current element's
				// attributes.
				return outer.pendingAttributes.itemAt(index).isId();
			}
		
			[LineNumberTable(new byte[]
			{
				142, 125, 186, 142
			})]
			public override bool isSpecified(int index)
			{
				// An attribute counts as specified unless its properties include option 8, as
				// tested by ReceiverOption.contains.
				return !ReceiverOption.contains(outer.pendingAttributes.itemAt(index).getProperties(), 8);
			}
		}
	}
}
