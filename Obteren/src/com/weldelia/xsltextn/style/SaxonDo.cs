/*
 * Compiles an extension instruction with a single required action attribute into a DoInstr
 * expression. prepareAttributes parses the attribute, and validate checks the licensed feature and
 * type-checks the parsed expression. compile then wraps the checked expression, so it depends on
 * both earlier steps having stored it.
 */
using System;
using ikvm.@internal;
using ikvm.runtime;

#pragma warning disable 109

namespace com.weldelia.xsltextn.style
{
	public class SaxonDo : net.sf.saxon.style.StyleElement
	{
		/// <summary>
		/// Holds the parsed action attribute; a null value after prepareAttributes means the
		/// attribute was absent.
		/// </summary>
		private net.sf.saxon.expr.Expression action;

		[global::IKVM.Attributes.LineNumberTable(22)]
		public SaxonDo()
		{
		}

		public override bool isInstruction()
		{
			return true;
		}

		protected internal override bool mayContainSequenceConstructor()
		{
			return false;
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 189, 130, 127, 1, 103, 103, 104, 109, 100,
			145, 135, 101
		})]
		protected internal override void prepareAttributes()
		{
			for (global::java.util.Iterator iterator = attributes().iterator(); iterator.hasNext(); )
			{
				net.sf.saxon.om.AttributeInfo attributeInfo = (net.sf.saxon.om.AttributeInfo)iterator.next();
				net.sf.saxon.om.NodeName name = attributeInfo.getNodeName();
				string text = name.getDisplayName();
				string value = attributeInfo.getValue();
				// Only the display name is compared, so a prefixed action attribute is treated as
				// unknown.
				if (text.Equals("action"))
				{
					string actionText = value;
					action = makeExpression(actionText, attributeInfo);
				}
				else
				{
					// The action attribute is required; its absence is reported after the loop.
					checkUnknownAttribute(name);
				}
			}
			if (action == null)
			{
				reportAbsence("action");
			}
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[] { 13, 141, 10, 165, 119 })]
		[global::IKVM.Attributes.Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		public override void validate(net.sf.saxon.style.ComponentDeclaration decl)
		{
			getConfiguration().checkLicensedFeature(8, "saxon:while", getPackageData().getLocalLicenseId());
			// The type-checked result replaces the parsed expression, and compile uses this stored
			// form.
			action = typeCheck("action", action);
		}

		[global::IKVM.Attributes.LineNumberTable(74)]
		[global::IKVM.Attributes.Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		public override net.sf.saxon.expr.Expression compile(net.sf.saxon.style.Compilation exec, net.sf.saxon.style.ComponentDeclaration decl)
		{
			// The element has no content, so the instruction is built from the action expression
			// alone.
			com.weldelia.xsltextn.instruct.DoInstr doInstr = new com.weldelia.xsltextn.instruct.DoInstr(action);
			return doInstr;
		}
	}
}
