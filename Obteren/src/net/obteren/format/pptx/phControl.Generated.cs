/*
 * Reads the placeholder type and idx attributes and applies them according to the enclosing
 * elements. Inside a graphic frame nothing happens here; inside a picture the current shape gets
 * the values; in any other case the shape gets them and is also added to the current shape tree.
 */
using System.Diagnostics.CodeAnalysis;
using IKVM.Attributes;
using ikvm.@internal;
using ikvm.lang;
using java.io;
using java.lang;
using java.util;
using net.obteren.util.xml;

namespace net.obteren.format.pptx
{
	/// <summary> <b>phControl</b> handles the control of <b>ph</b> a child of nvPr.
	/// </summary>
	[IKVM.Attributes.SourceFile("PptxControl.java")]
	internal class phControl:PptxControl
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][LineNumberTable(2549)]
		internal phControl()
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][LineNumberTable(new byte[]{169, 133, 108, 140, 148, 114, 143, 109, 147})]
		internal override void  startElement(PptxParser pptxParser, string uri, OfficeMLParserBase.OfficeMLAttributes attributes)
		{
			// Both attributes are read before branching, even though the graphic frame branch does
			// not use them.
			string type = attributes.getValue("type");
			string idx = attributes.getValue("idx");
			// containsD searches the element stack, and this check comes first, so a picture
			// nested in a graphic frame also falls into this empty branch.
			if (pptxParser.pptxElemStack.containsD("p:graphicFrame"))
			{
				// doesnt need to worry, set downstream in GraphFrame
			}
			else if (pptxParser.pptxElemStack.containsD("p:pic"))
			{
				// The picture shape gets its placeholder values, but it is not added to the shape
				// tree here.
				pptxParser.shapeOn.setPHTypeIdx(type, idx);
			}
			else
			{
				pptxParser.shapeOn.setPHTypeIdx(type, idx);
				// Only shapes outside graphic frames and pictures are added to the tree at this
				// point.
				pptxParser.shapeTreeOn.addShape(pptxParser.shapeOn);
			}
		}
		
		[HideFromJava]
		static phControl()
		{
			// Runs the shared PptxControl class setup first.
			PptxControl.__clinit();
		}
	}
}
