/*
 * Handles xs:list within a simple type. prepareAttributes marks the containing
 * SimpleTypeDefinition as derived by "list", sets an itemType reference, and compiles an optional
 * saxon:separator regex as the token separator. validate checks the children: at most one
 * annotation, placed first; at most one simpleType; no simpleType alongside itemType; and at least
 * one of simpleType or itemType. postValidate points the item type at an inline simpleType's
 * definition, which relies on typeDefinition having been set by prepareAttributes.
 */
using IKVM.Attributes;
using com.weldelia.config;
using com.weldelia.ee.schema;
using net.sf.saxon.om;
using net.sf.saxon.type;

namespace com.weldelia.ee.schema.sdoc
{
	/*
	* The XSDList class corresponds to a xs:list element in a schema document
	*/
	public class XSDList : SchemaElement
	{
		/// <summary>
		/// Shared by all three methods and assigned only in prepareAttributes.
		/// </summary>
		private SimpleTypeDefinition typeDefinition;

		/// <summary>
		/// Set when the itemType attribute is present, and read by validate for its exclusivity and
		/// presence checks.
		/// </summary>
		private bool foundItemType;

		[LineNumberTable(new byte[] { 159, 176, 232, 58, 231, 71 })]
		public XSDList()
		{
			foundItemType = false;
		}

		/// <exception cref="T:net.sf.saxon.type.SchemaException"></exception>
		[LineNumberTable(new byte[] { 159, 187, 108, 144, 103, 119, 168, 166, 113, 102, 167, 221, 226, 61, 98, 109, 129, 144, 127, 13, 216, 159, 11, 116, 205, 114, 103, 135, 159, 26, 127, 1, 139, 127, 1, 104, 98, 191, 2, 2, 98, 191, 7 })]
		public override void prepareAttributes()
		{
			typeDefinition = this.getContainingSimpleType();
			typeDefinition.setDerivationMethodName("list");
			net.sf.saxon.om.AttributeMap attributes = this.attributes();
			this.allowAttributes(attributes, new string[2] { "id", "itemType" });
			this.processId();
			string attributeValue = attributes.getValue("", "itemType");
			if (attributeValue != null)
			{
				foundItemType = true;
				int fingerprint;
				try
				{
					// On a lookup failure the error is reported and the method returns, which also
					// skips separator handling.
					fingerprint = this.getFingerprint(attributeValue, 0);
				}
				catch (SchemaException ex)
				{
					this.error(java.lang.Throwable.instancehelper_getMessage(ex));
					return;
				}
				// Fingerprints 634 and 633 draw only a warning, and 573, 631 and 630 an error. In
				// both cases the reference is still set below, so compilation goes on.
				if (fingerprint == 634 || fingerprint == 633)
				{
					this.warning("Type " + attributeValue + " is recognized by Saxon but is not interoperable");
				}
				else if (fingerprint == 573 || fingerprint == 631 || fingerprint == 630)
				{
					this.error("Type " + attributeValue + " cannot be used as an item type");
				}
				TypeReference typeReference = new TypeReference(fingerprint, (EnterpriseConfiguration)this.getConfiguration(), this);
				typeDefinition.setItemTypeReference(typeReference);
			}
			// The separator attribute is looked up in the Saxon namespace, and nothing more is
			// done when it is absent.
			string attributeValue2 = attributes.getValue("http://saxon.sf.net/", "separator");
			if (attributeValue2 == null)
			{
				return;
			}
			java.util.ArrayList arrayList = new java.util.ArrayList();
			try
			{
				net.sf.saxon.Configuration configuration = this.getConfiguration();
				// The regex is compiled with XSD11 syntax. arrayList collects the compiler's
				// warning messages, which are reported one by one after the compile. A separator
				// matching the empty string is reported as an error but is still set.
				net.sf.saxon.regex.RegularExpression regularExpression = configuration.compileRegularExpression(java.lang.CharSequence.Cast(attributeValue2), "", "XSD11", arrayList);
				if (regularExpression.matches(java.lang.CharSequence.Cast("")))
				{
					this.error("The regular expression in saxon:separator must not be one that matches a zero-length string");
				}
				java.util.Iterator iterator = arrayList.iterator();
				while (iterator.hasNext())
				{
					string text = (string)iterator.next();
					this.warning(text);
				}
				typeDefinition.setTokenSeparator(regularExpression);
			}
			catch (net.sf.saxon.trans.XPathException ex3)
			{
				this.error("Error in saxon:separator regular expression: " + java.lang.Throwable.instancehelper_getMessage(ex3));
			}
		}

		/// <exception cref="T:net.sf.saxon.type.SchemaException"></exception>
		[LineNumberTable(new byte[] { 57, 98, 98, 127, 4, 104, 155, 99, 139, 99, 139, 98, 162, 104, 144, 99, 139, 98, 162, 167, 101, 107, 135, 138 })]
		public override void validate(SchemaCompiler compiler)
		{
			// flag records that an annotation was seen, and flag2 that a simpleType was seen.
			int flag = 0;
			int flag2 = 0;
			java.util.Iterator iterator = this.children().iterator();
			while (iterator.hasNext())
			{
				NodeInfo node = (NodeInfo)iterator.next();
				switch (node.getFingerprint())
				{
					// Children with fingerprint 578 are checked as annotation. Example: children
					// simpleType then annotation trigger mustBeFirstElement; two annotations
					// trigger duplicateElement.
					case 578:
						if (flag2 != 0)
						{
							this.mustBeFirstElement("annotation");
						}
						if (flag != 0)
						{
							this.duplicateElement("annotation");
						}
						flag = 1;
						continue;
					// Fingerprint 621 leaves the switch to reach the simpleType checks below. Any
					// other child is reported as illegal and skipped.
					case 621:
						break;
					default:
						this.illegalElement(node);
						continue;
				}
				if (foundItemType)
				{
					this.mutuallyExclusiveElementAndAttribute("simpleType", "itemType");
				}
				if (flag2 != 0)
				{
					this.duplicateElement("simpleType");
				}
				flag2 = 1;
			}
			// A list with neither an itemType attribute nor a simpleType child has no item type,
			// so it is an error.
			if (!foundItemType && flag2 == 0)
			{
				string message = "A <list> element must either have an @itemType attribute or a <simpleType> child";
				this.error(message);
			}
		}

		/// <exception cref="T:net.sf.saxon.type.SchemaException"></exception>
		[LineNumberTable(new byte[] { 100, 127, 4, 109, 108, 103, 150, 103, 140, 101 })]
		public override void postValidate(SchemaCompiler compiler)
		{
			java.util.Iterator iterator = this.children().iterator();
			while (iterator.hasNext())
			{
				NodeInfo node = (NodeInfo)iterator.next();
				// Each child with fingerprint 621 is cast to XSDSimpleType, and its definition
				// becomes the item type through a reference whose target is set directly. With
				// several such children the last one wins; validate has already reported the
				// duplicates.
				if (node.getFingerprint() == 621)
				{
					SimpleTypeDefinition simpleTypeDefinition = ((XSDSimpleType)node).getSimpleTypeDefinition();
					TypeReference typeReference = new TypeReference(simpleTypeDefinition.getFingerprint(), (EnterpriseConfiguration)this.getConfiguration(), (XSDSimpleType)node);
					typeReference.setTarget(simpleTypeDefinition);
					typeDefinition.setItemTypeReference(typeReference);
				}
			}
		}
	}
}
