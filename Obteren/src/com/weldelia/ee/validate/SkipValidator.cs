using System.Runtime.CompilerServices;

namespace com.weldelia.ee.validate
{
	using AttributeInfo = net.sf.saxon.om.AttributeInfo;
	using NodeInfo = net.sf.saxon.om.NodeInfo;
	using PipelineConfiguration = net.sf.saxon.@event.PipelineConfiguration;
	using Receiver = net.sf.saxon.@event.Receiver;
	using ReceiverOption = net.sf.saxon.@event.ReceiverOption;
	using ConversionRules = net.sf.saxon.lib.ConversionRules;
	using BuiltInAtomicType = net.sf.saxon.type.BuiltInAtomicType;
	using SchemaType = net.sf.saxon.type.SchemaType;
	using SimpleType = net.sf.saxon.type.SimpleType;
	using TypeHierarchy = net.sf.saxon.type.TypeHierarchy;
	using Untyped = net.sf.saxon.type.Untyped;
	using HostLanguage = net.sf.saxon.s9api.HostLanguage;
	using Location = net.sf.saxon.s9api.Location;
	using AttributeMap = net.sf.saxon.om.AttributeMap;
	using Item = net.sf.saxon.om.Item;
	using NamespaceMap = net.sf.saxon.om.NamespaceMap;
	using NodeName = net.sf.saxon.om.NodeName;
	using UncheckedXPathException = net.sf.saxon.trans.UncheckedXPathException;
	using XPathException = net.sf.saxon.trans.XPathException;
	using Function = java.util.function.Function;

	/// <summary>
	/// This ContentValidator is used for untyped elements: it does no validation of
	/// character content. However, it does set the type annotation on the element identifying
	/// it as untyped, and similarly it annotates all attributes as untyped, or as ID/IDREF
	/// where appropriate.
	/// </summary>

	public class SkipValidator : ContentValidator
	{

		/// <summary>
		/// Receiver option bits marking an ID, an IDREF, and that the ID/IDREF check has already
		/// been done.
		/// </summary>
		private const int IdProperty = 2048;
		private const int IdRefProperty = 4096;
		private const int IdCheckedProperty = 8192;

		private bool stripIdProperty;

		private net.sf.saxon.type.TypeHierarchy typeHierarchy;

		/// <summary>
		/// Create an Untyped validator;
		/// </summary>
		/// <param name="next"> The next outputter in the validation chain </param>
		public SkipValidator(Receiver next) : base(next)
		{
			stripIdProperty = false;
		}

		private AttributeInfo analyzeAttribute(int receiverProperties, AttributeInfo att)
		{
			int properties = att.getProperties();

			// The check runs once: after the checked bit is set, receivers further down the
			// pipeline leave the ID/IDREF bits as they are.
			if (!stripIdProperty && !ReceiverOption.contains(receiverProperties, IdCheckedProperty))
			{
				net.sf.saxon.type.SimpleType attType = att.getType();
				if (attType.isIdType())
				{
					properties |= IdProperty;
				}
				else if (attType.isIdRefType())
				{
					properties |= IdRefProperty;
				}

				// but don't do it repeatedly...
				properties |= IdCheckedProperty;
			}

			// When validating an XSD instance, untyped content must not carry ID or IDREF status,
			// so those bits are cleared and the node is marked as checked.
			if (stripIdProperty)
			{
				properties &= ~(IdProperty | IdRefProperty);
				properties |= IdCheckedProperty;
			}

			// The value is kept but the annotation becomes xs:untypedAtomic; only the properties
			// carry ID/IDREF status.
			return new net.sf.saxon.om.AttributeInfo(att.getNodeName(), net.sf.saxon.type.BuiltInAtomicType.UNTYPED_ATOMIC, att.getValue(), att.getLocation(), properties);
		}

		/// <summary>
		/// Set the configuration.
		/// </summary>
		/// <param name="pipe"> the pipeline configuration </param>
		public override void setPipelineConfiguration(net.sf.saxon.@event.PipelineConfiguration pipe)
		{
			base.setPipelineConfiguration(pipe);
			// The host language is only known once the pipeline is attached, so the ID-stripping
			// rule is decided here and not in the constructor.
			stripIdProperty = pipe.getHostLanguage() == net.sf.saxon.s9api.HostLanguage.XSD_INSTANCE;
			typeHierarchy = pipe.getConfiguration().getTypeHierarchy();
		}

		/// <summary>
		/// Get the schema type against which content is validated; there is none.
		/// </summary>
		public override net.sf.saxon.type.SchemaType getSchemaType()
		{
			return null;
		}

		protected internal override ConstraintChecker getConstraintChecker()
		{
			return null;
		}

		/// <summary>
		/// Output an element start tag
		/// </summary>

	   public override void startElement(NodeName elemName, SchemaType type, AttributeMap attributes, NamespaceMap namespaces, Location location, int properties)
		{
			int startProperties = properties;
			// An element already typed as Untyped cannot be an ID or IDREF, so its type is not
			// inspected.
			if (!stripIdProperty && type != net.sf.saxon.type.Untyped.getInstance() && !ReceiverOption.contains(properties, IdCheckedProperty))
			{
				if (type.isIdType())
				{
					startProperties |= IdProperty;
				}
				else if (type.isIdRefType())
				{
					startProperties |= IdRefProperty;
				}
				startProperties |= IdCheckedProperty;
			}

			// This clears one option bit on the element before it is sent on; attributes are
			// analysed using the original properties, not startProperties.
			startProperties &= ~16;

			AttributeMap newAtts;
			try
			{
				newAtts = attributes.apply(new AttributeAnalyzer(this, properties));
			}
			catch (net.sf.saxon.trans.UncheckedXPathException e)
			{
				// Errors raised inside the attribute function have to be unchecked to get through
				// apply(); here the original XPathException is rethrown.
				throw e.getXPathException();
			}

			getNextReceiver().startElement(elemName, net.sf.saxon.type.Untyped.getInstance(), newAtts, namespaces, location, startProperties);
		}

		protected internal override ContentValidator getChildValidator()
		{
			// The same instance handles all descendants, so the whole subtree is untyped.
			return this;
		}

		/// <summary>
		/// Output an item. Nodes are decomposed so that their content passes through this validator;
		/// other items are passed on unchanged.
		/// </summary>
		/// <param name="item"> the node to be output </param>
		/// <param name="locationId"> the location of the instruction that caused the item to be written </param>
		/// <param name="copyNamespaces"> if the item is an element, indicates whether its namespaces need to be copied </param>
		/// <exception cref="net.sf.saxon.trans.XPathException"> if a validation error occurs </exception>
		public override void append(Item item, Location locationId, int copyNamespaces)
		{
			if (item is NodeInfo)
			{
				// Nodes are broken into events so that their elements and attributes pass through
				// startElement and are re-annotated as untyped.
				decompose(item, locationId, copyNamespaces);
			}
			else
			{
				nextReceiver.append(item, locationId, copyNamespaces);
			}
		}

		private sealed class AttributeAnalyzer : java.util.function.Function
		{
			private readonly SkipValidator validator;
			private readonly int receiverProperties;

			internal AttributeAnalyzer(SkipValidator validator, int receiverProperties)
			{
				this.validator = validator;
				this.receiverProperties = receiverProperties;
			}

			public object apply(object att)
			{
				return validator.analyzeAttribute(receiverProperties, (net.sf.saxon.om.AttributeInfo) att);
			}

			public java.util.function.Function compose(java.util.function.Function before)
			{
				return java.util.function.Function.__DefaultMethods.compose(this, before);
			}

			public java.util.function.Function andThen(java.util.function.Function after)
			{
				return java.util.function.Function.__DefaultMethods.andThen(this, after);
			}
		}

	}
}
