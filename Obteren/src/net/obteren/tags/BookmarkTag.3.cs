/*
 * Defines the bookmark tag of a report template: a BaseTag with type code 26 and nesting level 0.
 * The constructor accepts only self-contained tags unless errors are ignored. Copies are made
 * through the copy constructor. The remaining members give the node name, the text form built by
 * toTagText with the same code 26, a display label and a fixed string form.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;
using net.obteren.document.element;
using net.obteren.document.style;
using net.obteren.document.table;
using net.obteren.@unsafe;
using net.obteren.xmlreport;
using net.obteren.xmlreport.xsnv;

namespace net.obteren.tags
{
	[Serializable]
	public class BookmarkTag : BaseTag
	{
		[LineNumberTable(new byte[] { 159, 133, 68, 140, 102, 110 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "net.obteren.tags.TagException" })]
		public BookmarkTag(global::java.util.Map map, bool selfContained, bool ignoreErrors)
			: base(map, 26, 0)
		{
			int num = (selfContained ? 1 : 0);
			int num2 = (ignoreErrors ? 1 : 0);
			// Example: selfContained false and ignoreErrors false give 0 and 0, so a TagException
			// with code 12 is thrown; if either flag is true, the tag is kept.
			if (num == 0 && num2 == 0)
			{
				int num3 = 12;
				BookmarkTag bookmarkTag = this;
				throw new TagException(num3, bookmarkTag);
			}
		}

		[LineNumberTable(new byte[] { 159, 186, 105 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal BookmarkTag(BookmarkTag t)
			: base(t)
		{
		}

		[LineNumberTable(56)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual BookmarkTag duplicate(int copyProps, int copyBody)
		{
			return new BookmarkTag(this);
		}

		public override string tagNodeName()
		{
			return "Bookmark";
		}

		[LineNumberTable(76)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "net.obteren.tags.TagException" })]
		protected internal override string toText(bool obfuscatePasswords)
		{
			int num = (obfuscatePasswords ? 1 : 0);
			// The bool is turned into an int and back again, so toTagText gets the same value as
			// the password flag.
			return toTagText("<wr:bookmark", 26, true, num != 0);
		}

		[LineNumberTable(86)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toDisplay(int type)
		{
			return toDisplay(type, "[bookmark]");
		}

		public override int getXmlType()
		{
			return 26;
		}

		public override string toString()
		{
			return "<wr:bookmark ... />";
		}

		[LineNumberTable(24)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Modifiers(Modifiers.Public | Modifiers.Synthetic | Modifiers.Bridge)]
		public virtual Element duplicateElement(int copyProps, int copyBody)
		{
			// Exposes duplicate under the Element return type, so callers holding an Element still
			// get a BookmarkTag copy.
			return duplicate(copyProps, copyBody);
		}

		[HideFromJava]
		protected BookmarkTag(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
