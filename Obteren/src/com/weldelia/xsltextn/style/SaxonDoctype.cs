/*
 * Compiles the saxon:doctype extension instruction, whose content comes from its child sequence
 * constructor rather than from attributes. Every attribute is passed to checkUnknownAttribute,
 * validate checks only the licensed feature, and compile turns the child content into a Doctype
 * instruction.
 */
using ikvm.@internal;
using ikvm.runtime;

#pragma warning disable 109

namespace com.weldelia.xsltextn.style
{
	public class SaxonDoctype : net.sf.saxon.style.StyleElement
	{
		[global::IKVM.Attributes.LineNumberTable(18)]
		public SaxonDoctype()
		{
		}

		public override bool isInstruction()
		{
			return true;
		}

		/// <summary>
		/// Returns true because the doctype content is taken from the element's children.
		/// </summary>
		protected internal override bool mayContainSequenceConstructor()
		{
			return true;
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 184, 127, 1, 103, 103, 103, 130
		})]
		protected internal override void prepareAttributes()
		{
			// No attribute name is recognised here, so each one goes to checkUnknownAttribute.
			for (global::java.util.Iterator iterator = attributes().iterator(); iterator.hasNext(); )
			{
				net.sf.saxon.om.AttributeInfo attributeInfo = (net.sf.saxon.om.AttributeInfo)iterator.next();
				net.sf.saxon.om.NodeName name = attributeInfo.getNodeName();
				name.getDisplayName();
				checkUnknownAttribute(name);
			}
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[] { 1, 141, 10, 167 })]
		[global::IKVM.Attributes.Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		public override void validate(net.sf.saxon.style.ComponentDeclaration decl)
		{
			// Only the licence is checked here, because there are no attribute expressions to
			// type-check.
			getConfiguration().checkLicensedFeature(8, "saxon:doctype", getPackageData().getLocalLicenseId());
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			7, 106, 99, 134, 103
		})]
		[global::IKVM.Attributes.Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		public override net.sf.saxon.expr.Expression compile(net.sf.saxon.style.Compilation exec, net.sf.saxon.style.ComponentDeclaration decl)
		{
			net.sf.saxon.expr.Expression expression = compileSequenceConstructor(exec, decl, true);
			// An element with no content yields null here, and an empty-sequence literal takes its
			// place so that Doctype always receives an expression.
			if (expression == null)
			{
				expression = net.sf.saxon.expr.Literal.makeEmptySequence();
			}
			net.sf.saxon.expr.instruct.Doctype doctype = new net.sf.saxon.expr.instruct.Doctype(expression);
			return doctype;
		}
	}
}
