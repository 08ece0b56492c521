using System;
using System.Text;
using System.Collections.Generic;
using System.IO;

using net.obteren.env;
using net.obteren.env.xml;

namespace net.obteren.format.pptx
{


public class PptxControl : java.lang.Object
{
	internal static net.obteren.env.Logger log = net.obteren.env.Logger.getLogger(typeof(PptxControl));

	/// <summary>
	/// Returns the namespace for the prefix. null no valid mapping.
	/// </summary>
	public static java.util.Map pptxNamespaces;

	internal java.util.Stack tagNameStack;

	static PptxControl()
	{
		// Shared prefix-to-namespace table for all controls, filled once when the type is first
		// used.
		pptxNamespaces = new java.util.HashMap();
		pptxNamespaces.put("a", "http://schemas.openxmlformats.org/drawingml/2006/main");
		pptxNamespaces.put("p", "http://schemas.openxmlformats.org/presentationml/2006/main");
		pptxNamespaces.put("r", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
		pptxNamespaces.put("a14", "http://schemas.microsoft.com/office/drawing/2010/main");
		pptxNamespaces.put("a16", "http://schemas.microsoft.com/office/drawing/2014/main");
		pptxNamespaces.put("p14", "http://schemas.microsoft.com/office/powerpoint/2010/main");
		pptxNamespaces.put("p15", "http://schemas.microsoft.com/office/powerpoint/2012/main");
		pptxNamespaces.put("p16", "http://schemas.microsoft.com/office/powerpoint/2015/main");
		pptxNamespaces.put("thm15", "http://schemas.microsoft.com/office/thememl/2012/main");
		pptxNamespaces.put("mc", "http://schemas.openxmlformats.org/markup-compatibility/2006");
		pptxNamespaces.put("adec", "http://schemas.microsoft.com/office/drawing/2017/decorative");
		pptxNamespaces.put("ahyp", "http://schemas.microsoft.com/office/drawing/2018/hyperlinkcolor");
		pptxNamespaces.put("asvg", "http://schemas.microsoft.com/office/drawing/2016/SVG/main");
		pptxNamespaces.put("we", "http://schemas.microsoft.com/office/webextensions/webextension/2010/11");
		pptxNamespaces.put("pca", "http://schemas.microsoft.com/office/powerpoint/2013/contentapp");
		pptxNamespaces.put("v", "urn:schemas-microsoft-com:vml");
	}

	/// <summary>
	/// Called from the static constructors of the controls so that this class's static setup
	/// (the namespace table) runs first.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public static void __clinit()
	{
	}

	///
	/// <summary>
	/// Creates a new instance of PptxControl
	/// </summary>
	public PptxControl()
	{
		// Each control keeps its own stack, so the start/end check only pairs calls made on the
		// same instance.
		tagNameStack = new java.util.Stack();
	}

	/// <summary>
	/// Empty hook; subclasses override only the events they handle.
	/// </summary>
	internal virtual void startElement(PptxParser parser, string name, OfficeMLParserBase.OfficeMLAttributes atts)
	{
	}

	internal virtual void addText(PptxParser parser, string name, string text)
	{
	}

	///
	/// <summary>
	/// Called when we hit the endElement for a control's main XML tag.
	/// </summary>
	internal virtual void endElement(PptxParser parser, string name)
	{
	}

	///
	/// <summary>
	/// Starts a new document fragment, typically called in startElement().
	/// </summary>
	/// <param name="parser"> </param>
	/// <exception cref="TemplateParseException"> </exception>
	internal virtual void startFragment(PptxParser parser)
	{
		try
		{
			parser.reader.startFragment();
			// Pushed only after the reader starts the fragment; if that throws, nothing is pushed
			// and the later pop stays balanced.
			tagNameStack.push(this.GetType().FullName);
		}
		catch (java.io.IOException e)
		{
			// Reader IO failures are rethrown with the parser's element path and element count to
			// locate the spot in the template.
			throw new TemplateParseException(e, TemplateParseException.TYPE_PARSE_ERROR, parser.getStackPath(), parser.numElements);
		}
	}

	///
	/// <summary>
	/// Ends the current fragment and returns a TinyDocument with it in it.
	/// </summary>
	/// <param name="parser"> </param>
	/// <exception cref="TemplateParseException"> </exception>
	internal virtual TinyDocument endFragment(PptxParser parser)
	{
		try
		{
			string doc = parser.reader.completeFragment();
			// The completed fragment string is turned into UTF-8 bytes and loaded as its own
			// TinyDocument.
			TinyDocument frag = TinyDocument.load(new java.io.ByteArrayInputStream(Encoding.UTF8.GetBytes(doc)));
			// check that we pushed and didn't pop of a another element's fragment
			string shouldBe = (string)tagNameStack.pop();
			// The pushed name must match this instance's type name; a mismatch means an
			// endFragment ran for a control other than the one whose startFragment is innermost,
			// so fragments were nested out of order.
			if (!shouldBe.Equals(this.GetType().FullName))
			{
				throw new TemplateParseException("Fragment popped for unmatching element - " + shouldBe + " vs " + this.GetType().FullName, 0);
			}
			return frag;
		}
		catch (java.io.IOException e)
		{
			throw new TemplateParseException(e, TemplateParseException.TYPE_PARSE_ERROR, parser.getStackPath(), parser.numElements);
		}
	}
}
}
