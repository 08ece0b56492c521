/*
 * Accepts the restoredTop element and ignores it: startElement does nothing, so its start neither
 * opens a fragment nor changes the child map.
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
	internal class restoredTopControl : PptxControl
	{
		internal override void startElement(PptxParser @object, string text, OfficeMLParserBase.OfficeMLAttributes officeMLAttributes)
		{
		}

		internal restoredTopControl()
		{
		}
	}
}
