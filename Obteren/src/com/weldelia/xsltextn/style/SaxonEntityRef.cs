/*
 * Compiles the saxon:entity-ref extension instruction, which writes an entity reference such as
 * &nbsp; to the output. prepareAttributes stores the trimmed name attribute, and validate requires
 * the element to be empty and checks the licence. compile builds the reference text from the
 * stored name and emits it with output escaping disabled.
 */
using System;
using ikvm.@internal;
using ikvm.runtime;
using IKVM.Attributes;

#pragma warning disable 109

namespace com.weldelia.xsltextn.style
{
	public class SaxonEntityRef : net.sf.saxon.style.StyleElement
	{
		/// <summary>
		/// Holds the trimmed value of the name attribute; null means the attribute was missing.
		/// </summary>
		internal string nameAttribute;

		[LineNumberTable(21)]
		public SaxonEntityRef()
		{
		}

		public override bool isInstruction()
		{
			return true;
		}

		[LineNumberTable(new byte[]
		{
			159, 180, 127, 4, 103, 103, 104, 110, 159, 1,
			135, 133, 104, 141
		})]
		protected internal override void prepareAttributes()
		{
			for (global::java.util.Iterator iterator = attributes().iterator(); iterator.hasNext(); )
			{
				net.sf.saxon.om.AttributeInfo attributeInfo = (net.sf.saxon.om.AttributeInfo)iterator.next();
				net.sf.saxon.om.NodeName name = attributeInfo.getNodeName();
				string value = attributeInfo.getValue();
				// Only the unprefixed display name "name" is accepted, and any other attribute
				// goes to checkUnknownAttribute.
				if (name.getDisplayName().Equals("name"))
				{
					// Surrounding whitespace is trimmed, so name=" nbsp " yields &nbsp;.
					nameAttribute = net.sf.saxon.value.Whitespace.trim((java.lang.CharSequence)value);
				}
				else
				{
					checkUnknownAttribute(name);
				}
			}
			if (nameAttribute == null)
			{
				reportAbsence("name");
			}
		}

		[LineNumberTable(new byte[] { 5, 102, 141, 10, 167 })]
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		public override void validate(net.sf.saxon.style.ComponentDeclaration decl)
		{
			// The element must have no children, since the output comes only from the name
			// attribute.
			checkEmpty();
			getConfiguration().checkLicensedFeature(8, "saxon:entity-ref", getPackageData().getLocalLicenseId());
		}

		[LineNumberTable(62)]
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		public override net.sf.saxon.expr.Expression compile(net.sf.saxon.style.Compilation exec, net.sf.saxon.style.ComponentDeclaration decl)
		{
			// With the name set to lt, the string built is &lt;, made by joining the ampersand,
			// the stored name and a semicolon.
			string obj = global::System.Convert.ToString('&').ToString() + nameAttribute + ";";
			java.lang.CharSequence charSequence = (java.lang.CharSequence)obj;
			// The true flag disables output escaping, so the ampersand is written raw instead of
			// as &amp;.
			net.sf.saxon.expr.Expression result = new net.sf.saxon.expr.instruct.ValueOf(new net.sf.saxon.expr.StringLiteral(charSequence), true, false);
			return result;
		}
	}
}
