/*
 * At the start of a scale element, switches the parser to the scale child-element map. No fragment
 * is captured and nothing is stored.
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
	internal class scaleControl : PptxControl
	{
		internal override void startElement(PptxParser @object, string text, OfficeMLParserBase.OfficeMLAttributes officeMLAttributes)
		{
			@object.setProcessControl(PptxParser.ppt_scaleMap);
		}

		internal scaleControl()
		{
		}
	}
}
