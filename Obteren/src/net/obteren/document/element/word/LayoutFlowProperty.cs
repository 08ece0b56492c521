/*
 * Holds an immutable text layout flow code (HORIZONTAL, VERTICAL or their ideographic forms) and
 * converts between that code and docx strings. It can be built from a code, copied, or parsed from
 * a string that also accepts the short forms horz, vert and vert270. getDocxLayoutFlow writes only
 * the long names, so a parsed short form reads back as its long name.
 */
using System;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using net.obteren.env;
namespace net.obteren.document.element.word
{
	public sealed class LayoutFlowProperty : java.lang.Object
	{
		public const byte HORIZONTAL = 0;

		public const byte VERTICAL = 1;

		public const byte HORIZONTAL_IDEOGRAPHIC = 2;

		public const byte VERTICAL_IDEOGRAPHIC = 3;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private byte value;

		public byte getValue()
		{
			return value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			132,
			67,
			104,
			103
		})]
		public LayoutFlowProperty(byte value) : base()
		{
			// Stored as given; nothing here checks that it is one of the four codes.
			this.value = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			191,
			104,
			109
		})]
		public LayoutFlowProperty(LayoutFlowProperty src) : base()
		{
			value = src.value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			7,
			168,
			122,
			103,
			129,
			127,
			8,
			103,
			129,
			109,
			103,
			129,
			109,
			103,
			129,
			101,
			103
		})]
		public LayoutFlowProperty(string val) : base()
		{
			// Several spellings share a code, so "vert270" becomes 1 and is later written as
			// "vertical".
			if (java.lang.String.instancehelper_equals(val, "horizontal") || java.lang.String.instancehelper_equals(val, "horz"))
			{
				value = 0;
			}
			else if (java.lang.String.instancehelper_equals(val, "vertical") || java.lang.String.instancehelper_equals(val, "vert") || java.lang.String.instancehelper_equals(val, "vert270"))
			{
				value = 1;
			}
			else if (java.lang.String.instancehelper_equals(val, "horizontal-ideographic"))
			{
				value = 2;
			}
			else if (java.lang.String.instancehelper_equals(val, "vertical-ideographic"))
			{
				value = 3;
			}
			else
			{
				// An unknown string calls TRAP.trap() and falls back to HORIZONTAL.
				TRAP.trap();
				value = 0;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			42,
			158,
			134,
			134,
			134,
			134,
			101
		})]
		public string getDocxLayoutFlow()
		{
			// A code outside 0–3, which only the byte constructor can set, calls TRAP.trap() and
			// is written as "horizontal".
			int flowCode = value;
			string result;
			if (flowCode == 0)
			{
				result = "horizontal";
			}
			else if (flowCode == 1)
			{
				result = "vertical";
			}
			else if (flowCode == 2)
			{
				result = "horizontal-ideographic";
			}
			else if (flowCode == 3)
			{
				result = "vertical-ideographic";
			}
			else
			{
				TRAP.trap();
				result = "horizontal";
			}
			return result;
		}
	}
}
