/*
 * Models an image tag that is built like an output tag but always typed as a bitmap. Its XML type
 * switches between direct and indirect according to its reference attribute, and that type also
 * drives how the tag is written out.
 */
using System;
using System.Runtime.CompilerServices;

using net.obteren.xmlreport;

namespace net.obteren.tags
{
	[Serializable]
	public class ImageTag : OutTag
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int getXmlType()
		{

			// Direct is the default: a missing reference attribute, or one equal to DIRECT, gives
			// IMAGE_DIRECT, and any other value gives IMAGE_INDIRECT.
			if (!containsAttribute(PROP_REFERENCE) || DIRECT.Equals(this.getAttribute(PROP_REFERENCE)))
			{
				return BaseTag.IMAGE_DIRECT;
			}
			return BaseTag.IMAGE_INDIRECT;
		}

		public ImageTag(java.util.Map map, bool selfContained, bool ignoreErrors) : base(map, selfContained, ignoreErrors)
		{
			// Runs after the base constructor and replaces any type given in the map with BITMAP.
			attributes.put("type", "BITMAP");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ImageTag(ImageTag src) : base(src)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ImageTag duplicate(int copyProps, int copyBody)
		{
			ImageTag result = new ImageTag(this);
			return result;
		}

		public override string tagNodeName()
		{
			return "Image";
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override string toText(bool obfuscatePasswords)
		{
			bool impl = obfuscatePasswords;
			// Passes getXmlType rather than a fixed constant, so the written type follows the
			// reference attribute.
			string result = toTagText("<wr:imageBitmap", getXmlType(), true, impl);
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toDisplay(int type)
		{
			return toDisplay(type, "[imageBitmap]");
		}

		public override string toString()
		{
			return "<wr:imageBitmap ... />";
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string textTagInObject()
		{
			// The reduction runs on a new tag built by the copy constructor, not on this one.
			ImageTag tag = new ImageTag(this);
			tag.reduceToObjectAttributes();
			return tag.getFullTag();
		}
	}
}
