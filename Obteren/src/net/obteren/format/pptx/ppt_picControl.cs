/*
 * Turns a pic element into a picture placed in the document. The start creates a picture and wraps
 * it as the current shape. The end stores the captured XML on that shape, assigns a z-index and
 * behind-document flag, and inserts the picture into the root body on normal slides. shapeOn and
 * pictOn are shared parser state set on start and cleared on end, so a nested start would
 * overwrite them.
 */
namespace net.obteren.format.pptx{
	using TemplateParseException = net.obteren.format.TemplateParseException;
	using ElementPict = net.obteren.document.element.ElementPict;
	using ListBody = net.obteren.document.ListBody;
	using ElementTable = net.obteren.document.element.table.ElementTable;
	using TinyDocument = net.obteren.env.xml.TinyDocument;
	using TinyElement = net.obteren.env.xml.TinyElement;
	using XmlElement = net.obteren.util.xml.XmlElement;
	using ikvm.@internal;
	using IKVM.Attributes;
	using System.Runtime.CompilerServices;

	[SourceFile("PptxControl.java")]
	internal class ppt_picControl : PptxControl
	{
		[MethodImpl(MethodImplOptions.NoInlining), SpecialName]
		public static void __clinit()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(443)]
		internal ppt_picControl()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining), Throws(new string[]{
			"net.obteren.format.TemplateParseException"}), LineNumberTable(new byte[]{161, 
			75, 135, 110, 115, 118, 118, 182, 167, 145, 109})]
		internal override void startElement(PptxParser pptxParser, string tagName, OfficeMLParserBase.OfficeMLAttributes attributes)
		{
			startFragment(pptxParser);
			// If the body ends in a table, an empty paragraph and run are appended after it before
			// the picture is created.
			if(pptxParser.posOn().bodyOn != null && pptxParser.posOn().bodyOn.size() > 0 && pptxParser.posOn().bodyOn.getLast() is ElementTable)
			{
				pptxParser.posOn().bodyOn.@add(new net.obteren.document.element.ElementPara());
				pptxParser.posOn().bodyOn.@add(new net.obteren.document.element.ElementChar());
			}
			pptxParser.createPict();
			pptxParser.shapeOn = new Picture(pptxParser.pictOn);
			pptxParser.setProcessControl(PptxParser.ppt_picMap);
		}

		[MethodImpl(MethodImplOptions.NoInlining), Throws(new string[]{
			"net.obteren.format.TemplateParseException"}), LineNumberTable(new byte[]{161, 
			93, 104, 140, 135, 104, 127, 0, 105, 179, 127, 0, 177, 109, 109, 
			110, 148, 191, 5, 103})]
		internal override void endElement(PptxParser pptxParser, string tagName)
		{
			TinyDocument tinyDocument = endFragment(pptxParser);
			pptxParser.shapeOn.setContentDoc(tinyDocument);
			pptxParser.shapeOn = null;
			// With usePicZLevel, indices come from zLevelPic, and the picture goes behind text
			// only while the counter stays negative after the post-increment. For example, -2
			// gives index -2 and leaves -1, so it is behind; -1 gives index -1 and leaves 0, so it
			// is not.
			if(pptxParser.usePicZLevel)
			{
				pptxParser.pictOn.setZIndex(pptxParser.zLevelPic++);
				if(pptxParser.zLevelPic < 0)
				{
					pptxParser.pictOn.getBehindDoc().setValue(true);
				}
			}
			else
			{
				// Otherwise the shared zLevel counter supplies the index, and the picture is
				// always behind text.
				pptxParser.pictOn.setZIndex(pptxParser.zLevel++);
				pptxParser.pictOn.getBehindDoc().setValue(true);
			}
			SlideBase slideBase = pptxParser.slideBaseOn;
			// Only legitimate pictures on normal slides enter the document; any other picture is
			// dropped when pictOn is cleared.
			if(slideBase is SlideNormal && pptxParser.pictOn.isLegit())
			{
				// With tags in scope the picture is appended at the end. Otherwise it goes at
				// pictInsertInd, which advances so that later pictures keep their order.
				if(pptxParser.tagsInScope.size() > 0)
				{
					pptxParser.rootBody().@add(pptxParser.pictOn);
				}
				else
				{
					ListBody rootBody = pptxParser.rootBody();
					rootBody.@add(pptxParser.pictInsertInd++, pptxParser.pictOn);
				}
			}
			pptxParser.pictOn = null;
		}

		static ppt_picControl()
		{
			PptxControl.__clinit();
		}
	}
}
