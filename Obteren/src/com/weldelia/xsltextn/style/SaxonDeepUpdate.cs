/*
 * Compiles a saxon:deep-update extension instruction from three required XPath attributes: root,
 * select and action. prepareAttributes parses each attribute into an Expression field. validate
 * checks the licence and replaces each field with its type-checked form. compile passes the three
 * fields to a DeepUpdate instruction, so they must be filled in that order first.
 */
using System;
using ikvm.@internal;
using ikvm.runtime;

#pragma warning disable 109

namespace com.weldelia.xsltextn.style
{
	public class SaxonDeepUpdate : net.sf.saxon.style.StyleElement
	{
		/// <summary>
		/// Holds the parsed root attribute. It stays null if the attribute is missing, which
		/// prepareAttributes reports.
		/// </summary>
		private net.sf.saxon.expr.Expression root;

		private net.sf.saxon.expr.Expression select;

		private net.sf.saxon.expr.Expression action;

		[global::IKVM.Attributes.LineNumberTable(18)]
		public SaxonDeepUpdate()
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
			159, 187, 127, 4, 103, 103, 104, 159, 94, 111, 
			130, 111, 130, 111, 130, 167, 133, 104, 139, 104, 
			139, 104, 141
		})]
		protected internal override void prepareAttributes()
		{
			for (global::java.util.Iterator iterator = attributes().iterator(); iterator.hasNext(); )
			{
				net.sf.saxon.om.AttributeInfo attributeInfo = (net.sf.saxon.om.AttributeInfo)iterator.next();
				net.sf.saxon.om.NodeName name = attributeInfo.getNodeName();
				string localName = name.getDisplayName();
				string value = attributeInfo.getValue();
				string text = localName;
				// Maps the attribute name to a case number, where -1 means no known name and sends
				// the switch to its default. Only the display name is compared, so a prefixed name
				// such as x:root counts as unknown.
				int num = -1;
				if (text.Equals("root"))
				{
					num = 0;
				}
				else if (text.Equals("select"))
				{
					num = 1;
				}
				else if (text.Equals("action"))
				{
					num = 2;
				}
				switch (num)
				{
				case 0:
					root = makeExpression(value, attributeInfo);
					break;
				case 1:
					select = makeExpression(value, attributeInfo);
					break;
				case 2:
					action = makeExpression(value, attributeInfo);
					break;
				default:
					checkUnknownAttribute(name);
					break;
				}
			}
			// Each missing required attribute is reported on its own, after every attribute has
			// been seen.
			if (root == null)
			{
				reportAbsence("root");
			}
			if (select == null)
			{
				reportAbsence("select");
			}
			if (action == null)
			{
				reportAbsence("action");
			}
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[] { 27, 141, 10, 165, 119, 119, 119 })]
		[global::IKVM.Attributes.Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		public override void validate(net.sf.saxon.style.ComponentDeclaration decl)
		{
			getConfiguration().checkLicensedFeature(8, "saxon:deep-update", getPackageData().getLocalLicenseId());
			// Each check returns an expression that may be rewritten, so the result is stored back
			// for compile to use.
			root = typeCheck("root", root);
			select = typeCheck("select", select);
			action = typeCheck("action", action);
		}

		[global::IKVM.Attributes.LineNumberTable(86)]
		[global::IKVM.Attributes.Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		public override net.sf.saxon.expr.Expression compile(net.sf.saxon.style.Compilation exec, net.sf.saxon.style.ComponentDeclaration decl)
		{
			com.weldelia.xsltextn.instruct.DeepUpdate deepUpdate = new com.weldelia.xsltextn.instruct.DeepUpdate(root, select, action);
			return deepUpdate;
		}
	}
}
