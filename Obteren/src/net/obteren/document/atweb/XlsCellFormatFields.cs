/*
 * Groups cell format settings as property wrappers: IntProperty fields for fill, font, border,
 * numFormat and styleId, and BoolProperty fields for applyProtection, quotePrefix and
 * applyAlignment. It also holds excel-package protection and alignment objects. Every field starts
 * null, so a wrapper must be assigned before its members are read.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util;
using net.obteren.document.element.excel;

namespace net.obteren.document.atweb
{
	public class XlsCellFormatFields : Object
	{
		public IntProperty fill;

		public IntProperty font;

		public IntProperty border;

		public IntProperty numFormat;

		public IntProperty styleId;

		public BoolProperty applyProtection;

		public BoolProperty quotePrefix;

		public net.obteren.document.element.excel.CellProtectionProperty protection;

		public BoolProperty applyAlignment;

		public net.obteren.document.element.excel.CellAlignmentProperty alignment;

		[LineNumberTable(3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public XlsCellFormatFields()
		{
		}
	}
}
