/*
 * Represents a case tag that has to be self-contained, at a given nest level. The constructor
 * gives BaseTag the attribute map, the CASE type and nestLevel, then throws unless the tag is
 * self-contained or errors are ignored. duplicate copies through the copy constructor, and the
 * text, display and toString forms are built from the CASE type and fixed prefixes.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using net.obteren.document.element;

namespace net.obteren.tags
{
	[Serializable]
	public class CaseTag : BaseTag
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void __clinit()
		{
		}

		[LineNumberTable(new byte[] { 159, 131, 165, 108, 102, 110 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "net.obteren.tags.TagException" })]
		public CaseTag(global::java.util.Map map, bool selfContained, int nestLevel, bool ignoreErrors)
			: base(map, BaseTag.CASE, nestLevel)
		{
			// Only selfContained=false together with ignoreErrors=false throws NOT_SELF_CONTAINED;
			// any other combination passes.
			if (!selfContained && !ignoreErrors)
			{
				throw new TagException(TagException.NOT_SELF_CONTAINED, this);
			}
		}

		[LineNumberTable(new byte[] { 159, 175, 105 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal CaseTag(CaseTag toClone)
			: base(toClone)
		{
		}

		[LineNumberTable(61)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual CaseTag duplicate(int copyProps, int copyBody)
		{
			// Both arguments are ignored; the copy always comes from the copy constructor.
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
			return toTagText("<wr:case", BaseTag.CASE, true, obfuscatePasswords);
		}

		[LineNumberTable(91)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toDisplay(int type)
		{
			return toDisplay(type, "[case:");
		}

		public override int getXmlType()
		{
			return BaseTag.CASE;
		}

		[LineNumberTable(110)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			// With level 2 and getNode returning x, this yields <wr:case[2] select=x>.
			return new global::java.lang.StringBuilder().append("<wr:case[").append(level).append("] select=")
				.append(getNode())
				.append(">")
				.toString();
		}

		[LineNumberTable(25)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Bridge | Modifiers.Public)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual Element __nc300ce21ddeb9bdf232e1829(int copyProps, int copyBody)
		{
			// Exposes duplicate under an Element return type.
			return duplicate(copyProps, copyBody);
		}

		[HideFromJava]
		static CaseTag()
		{
			// Makes BaseTag's static setup run first.
			BaseTag.__clinit();
		}

		[HideFromJava]
		protected CaseTag(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
