/*
 * Captures a preset-geometry element as an XML fragment. On end it stores the fragment's root on
 * the current picture only when the parser's element stack reports p:pic; in other contexts the
 * captured fragment is dropped.
 */
using System;
using ikvm.@internal;
using net.obteren;
using net.obteren.env.xml;
using net.obteren.format;
using IKVM.Attributes;
using IKVM.Runtime;
using Class = java.lang.Class;
using Object = java.lang.Object;
using ObjectStreamField = java.io.ObjectStreamField;

namespace net.obteren.format.pptx
{
	internal class prstGeomControl : PptxControl
	{
		[Throws(new string[]{"net.obteren.format.TemplateParseException"})]
		internal override void startElement(PptxParser @object, string text, OfficeMLParserBase.OfficeMLAttributes officeMLAttributes)
		{
			startFragment(@object);
			// Child elements of the preset geometry are handled through ppt_prstGeomMap while the
			// fragment is open.
			@object.setProcessControl(PptxParser.ppt_prstGeomMap);
		}

		[Throws(new string[]{"net.obteren.env.xml.TinyException", "net.obteren.format.TemplateParseException"})]
		internal override void endElement(PptxParser @object, string text)
		{
			net.obteren.env.xml.TinyDocument tinyDocument = endFragment(@object);
			if (@object.pptxElemStack.containsD("p:pic"))
			{
				@object.pictOn.setPrstGeom(tinyDocument.getRootElement());
			}
		}

		internal prstGeomControl()
		{
		}
	}
}
