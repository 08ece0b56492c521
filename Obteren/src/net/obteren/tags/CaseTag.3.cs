/*
 * Defines the case tag of a report template: a BaseTag with type code 23. Unlike the bookmark tag,
 * it passes a nesting level from its constructor to the base. The constructor rejects a tag that
 * is not self-contained unless errors are ignored. duplicate copies through the copy constructor.
 * The other members give the node name, the text form via toTagText with code 23, a display prefix
 * and a debug string.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using net.obteren.document.element;
using net.obteren.document.style;
using net.obteren.document.table;
using net.obteren.@unsafe;
using net.obteren.xmlreport;
using net.obteren.xmlreport.xsnv;

namespace net.obteren.tags
{
	[Serializable]
	public class CaseTag : BaseTag
	{
		[LineNumberTable(new byte[] { 159, 131, 165, 108, 102, 110 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "net.obteren.tags.TagException" })]
		public CaseTag(global::java.util.Map map, bool selfContained, int nestLevel, bool ignoreErrors)
			: base(map, 23, nestLevel)
		{
			int num = (selfContained ? 1 : 0);
			int num2 = (ignoreErrors ? 1 : 0);
			// Example: selfContained true and ignoreErrors false give 1 and 0, so no exception is
			// thrown; only both false throws a TagException with code 12.
			if (num == 0 && num2 == 0)
			{
				int num3 = 12;
				CaseTag caseTag = this;
				throw new TagException(num3, caseTag);
			}
		}

		[LineNumberTable(new byte[] { 159, 175, 105 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal CaseTag(CaseTag t)
			: base(t)
		{
		}

		[LineNumberTable(61)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual CaseTag duplicate(int copyProps, int copyBody)
		{
			return new CaseTag(this);
		}

		public override string tagNodeName()
		{
			return "Case";
		}

		[LineNumberTable(81)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "net.obteren.tags.TagException" })]
		protected internal override string toText(bool obfuscatePasswords)
		{
			int num = (obfuscatePasswords ? 1 : 0);
			return toTagText("<wr:case", 23, true, num != 0);
		}

		[LineNumberTable(91)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toDisplay(int type)
		{
			// The prefix has no closing bracket, unlike the bookmark label "[bookmark]"; the
			// inherited two-argument toDisplay receives it as given.
			return toDisplay(type, "[case:");
		}

		public override int getXmlType()
		{
			return 23;
		}

		[LineNumberTable(110)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			// Example: an inherited level of 2 with getNode returning x gives "<wr:case[2]
			// select=x>".
			return new global::java.lang.StringBuilder().append("<wr:case[").append(level).append("] select=").append(getNode()).append(">").toString();
		}

		[LineNumberTable(25)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Modifiers(Modifiers.Public | Modifiers.Synthetic | Modifiers.Bridge)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Element duplicateElement(int copyProps, int copyBody)
		{
			// Exposes duplicate under the Element return type, so callers holding an Element get a
			// CaseTag copy.
			return duplicate(copyProps, copyBody);
		}

		[HideFromJava]
		protected CaseTag(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
