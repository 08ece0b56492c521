/*
 * Represents a bookmark tag that has to be self-contained. Construction gives BaseTag the
 * attribute map, the BOOKMARK type and nest level 0, then rejects a tag that isn't self-contained
 * unless errors are ignored. The other members report the fixed type, node name and text forms,
 * and duplicate returns a copy built by the copy constructor.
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
	public class BookmarkTag : BaseTag
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void __clinit()
		{
		}

		[LineNumberTable(new byte[] { 159, 133, 68, 140, 102, 110 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "net.obteren.tags.TagException" })]
		public BookmarkTag(global::java.util.Map map, bool selfContained, bool ignoreErrors)
			: base(map, BaseTag.BOOKMARK, 0)
		{
			// Throws only when both flags are false: selfContained=true passes, and so does
			// ignoreErrors=true. The base constructor has already run, so the exception carries a
			// built tag.
			if (!selfContained && !ignoreErrors)
			{
				throw new TagException(TagException.NOT_SELF_CONTAINED, this);
			}
		}

		[LineNumberTable(new byte[] { 159, 186, 105 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal BookmarkTag(BookmarkTag toClone)
			: base(toClone)
		{
		}

		[LineNumberTable(56)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual BookmarkTag duplicate(int copyProps, int copyBody)
		{
			// copyProps and copyBody are not read; each call yields a copy made by the copy
			// constructor.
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
			return toTagText("<wr:bookmark", BaseTag.BOOKMARK, true, obfuscatePasswords);
		}

		[LineNumberTable(86)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toDisplay(int type)
		{
			return toDisplay(type, "[bookmark]");
		}

		public override int getXmlType()
		{
			return BaseTag.BOOKMARK;
		}

		public override string toString()
		{
			return "<wr:bookmark ... />";
		}

		[LineNumberTable(24)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Bridge | Modifiers.Public)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual Element __nc300ce21ddeb9bdf232e1829(int copyProps, int copyBody)
		{
			// Returns the duplicate typed as Element, so callers that use Element's signature
			// reach this override.
			return duplicate(copyProps, copyBody);
		}

		[HideFromJava]
		static BookmarkTag()
		{
			// Runs BaseTag's static setup before this type is used.
			BaseTag.__clinit();
		}

		[HideFromJava]
		protected BookmarkTag(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
